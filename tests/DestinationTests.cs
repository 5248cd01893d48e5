/*
 * Checks the destination side of frmMain against databases made by Destination.Create. The Test
 * button and menu item must report whether the database opens, leaving the database box must
 * reload the department list, and Report must show the Images row count.
 */
using System.Linq;
using Xunit;

namespace GalvoLin.Tests
{
	public class DestinationTests
	{
		[Fact]
		public void TestSaysWhetherTheDestinationDatabaseOpens()
		{
			Destination.Create("tested");
			using (frmMain form = Destination.Open("tested"))
			{
				form.radDest.Checked = true;
				Dialogs dialogs = new Dialogs();
				form.btnTest.PerformClick();
				Assert.Equal("Successfully connected to database", dialogs.Message);
				form.txtDestDatabase.Text = "missing";
				// A fresh Dialogs is needed because each one stops its timer after closing one
				// window.
				dialogs = new Dialogs();
				form.DestinationToolStripMenuItem.PerformClick();
				Assert.Equal("Could not connect to database", dialogs.Message);
			}
		}

		[Fact]
		public void LeavingTheDatabaseBoxListsItsDepartments()
		{
			Destination.Create("departments", "INSERT INTO Departments VALUES (2, 'Sales')", "INSERT INTO Departments VALUES (1, 'Accounts')");
			using (frmMain form = Destination.Open("departments"))
			{
				// This stale entry must be gone after the reload.
				form.cboDepartments.Items.Add("Old");
				form.txtDestDatabase.Focus();
				// Moving focus away raises Leave on txtDestDatabase; Destination.Open already
				// showed the form, so Focus can take effect.
				form.txtSrcImages.Focus();
				// Accounts before Sales matches both name order and DepartmentID order, but not
				// insertion order.
				Assert.Equal(new[] { "Accounts", "Sales" }, form.cboDepartments.Items.Cast<string>());
			}
		}

		[Fact]
		public void ReportShowsTheNumberOfImages()
		{
			Destination.Create("stats", "INSERT INTO Images VALUES (1, 'a', 'a.jpg', 1)", "INSERT INTO Images VALUES (2, 'b', 'b.jpg', 1)");
			using (frmMain form = Destination.Open("stats"))
			{
				Dialogs dialogs = new Dialogs();
				form.btnReport.PerformClick();
				Assert.Equal("Conversion stats", dialogs.Caption);
				Assert.Equal("Images converted: 2", dialogs.Message);
			}
		}
	}
}
