/*
 * Checks that every control field sits on the form, that the menus nest as built, and that Browse
 * copies the chosen folder into the image folder box.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GalvoLin.Tests
{
	public class WindowTests
	{
		[Fact]
		public void WindowOpensWithItsControlsAndMenus()
		{
			using (frmMain form = new frmMain())
			{
				form.Show();
				Application.DoEvents();
				foreach (FieldInfo field in typeof(frmMain).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Internal fields count as NonPublic for reflection; menu items are not
					// Controls and pass the is test.
					Assert.True(!(field.GetValue(form) is Control control) || control.FindForm() == form, field.Name);
				}
				Assert.Equal("Test Connection", form.DestinationToolStripMenuItem.OwnerItem.Text);
				Assert.Equal("Reports", form.ConversionStatsToolStripMenuItem.OwnerItem.Text);
				form.radCopySkip.Checked = true;
				// radSrc stays checked because radio buttons exclude only siblings in the same
				// parent, and radCopySkip sits in the Images group box.
				Assert.True(form.radSrc.Checked);
			}
		}

		[Fact]
		public void BrowsePutsTheChosenFolderIntoTheImageFolderBox()
		{
			using (frmMain form = new frmMain())
			{
				form.Show();
				string folder = Path.GetTempPath().TrimEnd('/');
				form.dlgFolder.SelectedPath = folder;
				// Dialogs closes the folder dialog with OK, so the preset SelectedPath comes back
				// as the choice.
				Dialogs dialogs = new Dialogs();
				form.btnImageBrowse.PerformClick();
				Assert.NotNull(dialogs.Caption);
				Assert.Equal(folder, form.txtSrcImages.Text);
			}
		}
	}
}
