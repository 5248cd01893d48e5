/*
 * Runs image conversion through frmMain. Open builds a destination database and folders, and
 * Convert clicks Convert Images and returns the text of the message box that the click raises.
 * Each test then checks the files and Images rows left behind. Every test uses its own database
 * name and, since xUnit makes a new instance per test, its own random root folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalvoLin.Tests
{
	public class ConvertTests
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		// A destination whose resource_path is root, and a source folder with a.jpg, b.jpg and sub/c.jpg.
		private frmMain Open(string database)
		{
			Directory.CreateDirectory(root + "/Images");
			Directory.CreateDirectory(root + "/source/sub");
			foreach (string name in new[] { "a.jpg", "b.jpg", "sub/c.jpg" })
			{
				File.WriteAllText(root + "/source/" + name, name);
			}
			// The resource_path option points at root, so converted files are expected under
			// root/Images; Sales gets DepartmentID 1.
			Destination.Create(database, "INSERT INTO Options VALUES ('resource_path', '" + root + "')", "INSERT INTO Departments VALUES (1, 'Sales')");
			frmMain form = Destination.Open(database);
			form.txtSrcData.Text = "GalvoLin";
			form.txtSrcImages.Text = root + "/source";
			form.cboDepartments.Items.Add("Sales");
			return form;
		}

		private static string Convert(frmMain form)
		{
			// Dialogs must be created before the click so its timer is already polling when the
			// modal message box blocks inside PerformClick.
			Dialogs dialogs = new Dialogs();
			form.btnConvert.PerformClick();
			return dialogs.Message;
		}

		[Fact]
		public void CopyPutsTheFolderIntoImagesAndRegistersEachFile()
		{
			using (frmMain form = Open("copy"))
			{
				form.cboDepartments.SelectedIndex = 0;
				Assert.Equal("Conversion complete", Convert(form));
				Assert.Equal(new[] { root + "/Images/a.jpg", root + "/Images/b.jpg" }, Directory.GetFiles(root + "/Images").OrderBy(file => file));
				Assert.Equal(2L, Destination.Scalar("copy", "SELECT COUNT(*) FROM Images WHERE RelativePath = '" + root + "\\Images' AND FileName IN ('a.jpg', 'b.jpg')"));
				// With the Images folder deleted, a second conversion must still end in Conversion
				// complete.
				Directory.Delete(root + "/Images", true);
				Assert.Equal("Conversion complete", Convert(form));
			}
		}

		[Fact]
		public void WithoutDepartmentNothingIsConverted()
		{
			using (frmMain form = Open("nodepartment"))
			{
				Assert.Equal("Please select a department from the list.", Convert(form));
				Assert.Empty(Directory.GetFiles(root + "/Images"));
				Assert.Equal(0L, Destination.Scalar("nodepartment", "SELECT COUNT(*) FROM Images"));
			}
		}

		[Fact]
		public void MoveEmptiesTheSourceAndCopySkipKeepsExistingFiles()
		{
			using (frmMain form = Open("move"))
			{
				form.cboDepartments.SelectedIndex = 0;
				form.chkSearch.Checked = true;
				form.radMove.Checked = true;
				Convert(form);
				Assert.Empty(Directory.GetFiles(root + "/source", "*", SearchOption.AllDirectories));
				string log = Path.Combine(Application.StartupPath, "ConversionLog.txt");
				// Deleting the log first means the later check sees only lines written by the
				// copy-skip run.
				File.Delete(log);
				File.WriteAllText(root + "/source/a.jpg", "new");
				form.radCopySkip.Checked = true;
				Convert(form);
				// The file still holds the text a.jpg rather than the new source text, so the
				// existing file was skipped.
				Assert.Equal("a.jpg", File.ReadAllText(root + "/Images/a.jpg"));
				Assert.Contains("a.jpg image file already exists", File.ReadAllText(log));
			}
		}
	}
}
