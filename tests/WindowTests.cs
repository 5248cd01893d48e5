using System.IO;
using System.Linq;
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
				foreach (Control control in new Control[] { form.txtSrcServer, form.txtSrcData, form.chkSql2000, form.txtDestSql, form.txtDestDatabase, form.radSrc, form.radDest, form.btnTest, form.txtSrcImages, form.btnImageBrowse, form.cboDepartments, form.chkSearch, form.radCopy, form.radCopySkip, form.RadioButton1, form.btnReport })
				{
					Assert.True(control.Visible, control.Text);
				}
				Assert.Equal(new[] { "Test Connection", "Reports" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text));
				Assert.Equal("Conversion Stats", form.ConversionStatsToolStripMenuItem.Text);
				form.radCopySkip.Checked = true;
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
				Dialogs dialogs = new Dialogs();
				form.btnImageBrowse.PerformClick();
				Assert.NotNull(dialogs.Caption);
				Assert.Equal(folder, form.txtSrcImages.Text);
			}
		}
	}
}
