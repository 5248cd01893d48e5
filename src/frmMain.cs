/*
 * Moves or copies every file from a chosen folder into the destination database's image folder,
 * and records each file through Images.StoreImage. It also tests source and destination
 * connections and shows a count of stored images. btnConvert_Click opens an ODBC source by DSN
 * name and a SQL Server destination, and points Images.Connection at the destination. It then runs
 * ConvertImages and closes both connections. mWarning is the only state passed between them:
 * ConvertImages sets it to stop the completion message. The department list is filled from the
 * destination whenever the database box loses focus.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ConversionStorage.DataController;
using ConversionStorage.Domain;
using CSA.Titles;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GalvoLin
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Reset at the start of each ConvertImages run and set true only when no department is
		/// chosen, so btnConvert_Click can skip "Conversion complete".
		/// </summary>
		private bool mWarning;

		/// <summary>
		/// Appends one timestamped line to ConversionLog.txt beside the executable, creating the
		/// file on first use; the time text follows the current culture's date format.
		/// </summary>
		private void WriteLogEntry(string entry)
		{
			File.AppendAllText(Path.Combine(Application.StartupPath, "ConversionLog.txt"), Conversions.ToString(DateTime.Now) + " " + entry + Environment.NewLine);
		}

		private SqlConnection OpenDestination()
		{
			// Each Strings.Replace call replaces every placeholder (start 1, count -1) with
			// case-sensitive matching, using integrated Windows security rather than a stored
			// password.
			SqlConnection sqlConnection = new SqlConnection(Strings.Replace(Strings.Replace("Data Source=[server];Initial Catalog=[database];Integrated Security=SSPI;", "[database]", txtDestDatabase.Text, 1, -1, CompareMethod.Binary), "[server]", txtDestSql.Text, 1, -1, CompareMethod.Binary));
			sqlConnection.Open();
			return sqlConnection;
		}

		/// <summary>
		/// Clears the combo before querying so repeated focus changes do not duplicate entries; the
		/// names come back alphabetically.
		/// </summary>
		private void LoadDepartments()
		{
			cboDepartments.Items.Clear();
			using (SqlConnection sqlConnection = OpenDestination())
			using (SqlDataReader sqlDataReader = new SqlCommand("SELECT DepartmentName FROM Departments ORDER BY DepartmentName", sqlConnection).ExecuteReader())
			{
				while (sqlDataReader.Read())
				{
					cboDepartments.Items.Add(sqlDataReader.GetString(0));
				}
			}
		}

		private void CreateConversionReport()
		{
			using (SqlConnection sqlConnection = OpenDestination())
			{
				// Counts every row in Images, not only those added by the latest run or
				// department.
				object count = new SqlCommand("SELECT COUNT(*) FROM Images", sqlConnection).ExecuteScalar();
				MessageBox.Show("Images converted: " + Conversions.ToString(count), "Conversion stats");
			}
		}

		public void ConvertImages(OdbcConnection conSrc, SqlConnection conDest)
		{
			// docID, pageNumber and hashKey are not assigned later in this method, so each stored
			// Image gets their default values and the not-found log line starts with an empty
			// prefix.
			int docID = default(int);
			int pageNumber = default(int);
			string hashKey = default(string);
			SearchOption searchOption = default(SearchOption);
			string filename = default(string);
			string relativePath = default(string);
			OdbcCommand odbcCommand = new OdbcCommand();
			SqlCommand sqlCommand;
			sqlCommand = new SqlCommand();
			DirectoryInfo directoryInfo = default(DirectoryInfo);
			OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter();
			DataTable dataTable = new DataTable();
			odbcCommand.Connection = conSrc;
			sqlCommand.Connection = conDest;
			string department;
			mWarning = false;
			int departmentID = default(int);
			string commandText;
			string imagesPath;
			string imageFolder = txtSrcImages.Text;
			if (!imageFolder.EndsWith("\\"))
			{
				imageFolder += "\\";
			}
			commandText = "SELECT OptionValue FROM Options WHERE OptionKey = 'resource_path'";
			sqlCommand.CommandText = commandText;
			// The target folder is the resource_path option followed by \Images\; for example,
			// "D:\Res" becomes "D:\Res\Images\", and TrimEnd on the next line yields
			// "D:\Res\Images" for path joining.
			imagesPath = Conversions.ToString(Operators.ConcatenateObject(sqlCommand.ExecuteScalar(), "\\Images\\"));
			relativePath = imagesPath.TrimEnd('\\');
			// Appending "" turns a null Text into an empty string, so the emptiness check below
			// catches both cases.
			department = cboDepartments.Text + "";
			if (string.IsNullOrEmpty(department))
			{
				MessageBox.Show("Please select a department from the list.");
				mWarning = true;
				return;
			}
			// The department is looked up only after the selection check; without a department the
			// method returns before touching any file.
			departmentID = modConversion.GetDepartmentID(conDest, department);
			directoryInfo = new DirectoryInfo(imageFolder);
			if (chkSearch.Checked)
			{
				searchOption = SearchOption.AllDirectories;
			}
			else
			{
				searchOption = SearchOption.TopDirectoryOnly;
			}
			// "*.*" matches every file, and with AllDirectories files from subfolders all land
			// directly in the single target folder by name, so same-named files collide.
			FileInfo[] files = directoryInfo.GetFiles("*.*", searchOption);
			for (int index = 0; index < files.Length; index++)
			{
				FileInfo fileInfo = files[index];
				filename = fileInfo.Name;
				// Guards against a file removed between enumeration and processing.
				if (File.Exists(fileInfo.FullName))
				{
					// Copy mode always overwrites; the two branches differ only in the log text
					// written when the copy fails.
					if (radCopy.Checked)
					{
						if (File.Exists(relativePath + "\\" + filename))
						{
							try
							{
								File.Copy(fileInfo.FullName, relativePath + "\\" + filename, true);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								WriteLogEntry("Overwriting file " + filename);
								ProjectData.ClearProjectError();
							}
						}
						else
						{
							try
							{
								File.Copy(fileInfo.FullName, relativePath + "\\" + filename, true);
							}
							catch (Exception ex6)
							{
								ProjectData.SetProjectError(ex6);
								WriteLogEntry(filename + " exception occurred copying image: " + ex6.Message);
								ProjectData.ClearProjectError();
							}
						}
					}
					else if (radCopySkip.Checked)
					{
						// Without the overwrite flag, File.Copy throws when the target exists, so
						// existing images are left untouched and logged.
						try
						{
							File.Copy(fileInfo.FullName, relativePath + "\\" + filename);
						}
						catch (Exception ex2)
						{
							ProjectData.SetProjectError(ex2);
							WriteLogEntry(filename + " image file already exists");
							ProjectData.ClearProjectError();
						}
					}
					else
					{
						try
						{
							// Move mode removes the source; File.Move throws if the target name
							// already exists, leaving the source in place.
							File.Move(fileInfo.FullName, relativePath + "\\" + filename);
						}
						catch (Exception ex3)
						{
							ProjectData.SetProjectError(ex3);
							WriteLogEntry(filename + " image file already exists");
							ProjectData.ClearProjectError();
						}
					}
				}
				else
				{
					WriteLogEntry(hashKey + "> File not found: " + fileInfo.FullName);
				}
				// The record is stored whether or not the copy or move succeeded, or the file was
				// missing; only StoreImage failures are logged here.
				try
				{
					Image image = new Image();
					image.DocID = docID;
					image.RelativePath = relativePath;
					image.FileName = filename;
					image.PageNumber = pageNumber;
					Images.StoreImage(image);
				}
				catch (Exception ex4)
				{
					ProjectData.SetProjectError(ex4);
					WriteLogEntry(filename + " exception occurred working with image: " + ex4.Message);
					ProjectData.ClearProjectError();
				}
			}
			odbcCommand.Dispose();
			sqlCommand.Dispose();
		}

		private void btnConvert_Click(object sender, EventArgs e)
		{
			// txtSrcData is used here as an ODBC DSN name, while the connection tests treat the
			// same box as a catalog name.
			OdbcConnection conSrc = new OdbcConnection("DSN=" + txtSrcData.Text);
			conSrc.Open();
			SqlConnection conDest = OpenDestination();
			// Images stores records through this static connection, so it must be set before
			// ConvertImages runs; it keeps the reference after conDest is closed.
			Images.Connection = conDest;
			ConvertImages(conSrc, conDest);
			conSrc.Close();
			conDest.Close();
			// An exception thrown from ConvertImages leaves both connections open and no message
			// shown.
			if (!mWarning)
			{
				MessageBox.Show("Conversion complete");
			}
		}

		private void txtDestDatabase_Leave(object sender, EventArgs e)
		{
			try
			{
				// Loading errors, such as a wrong server or database name, are swallowed, leaving
				// the combo empty.
				LoadDepartments();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void btnImageBrowse_Click(object sender, EventArgs e)
		{
			if (dlgFolder.ShowDialog() == DialogResult.OK)
			{
				txtSrcImages.Text = dlgFolder.SelectedPath;
			}
		}

		private void radMove_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
			// Disabled for the duration of the test and re-enabled at the end, after either
			// message box closes.
			btnTest.Enabled = false;
			bool flag = default(bool);
			// radSrc selects the source test over OLE DB; otherwise the destination is tested with
			// the same connection string OpenDestination builds.
			if (radSrc.Checked)
			{
				string text = txtSrcServer.Text;
				string text2 = txtSrcData.Text;
				string text3;
				// chkSql2000 chooses between the plain SQLOLEDB provider and the versioned
				// SQLOLEDB.1 string; both use integrated security.
				if (chkSql2000.Checked)
				{
					text3 = "Provider=SQLOLEDB;Data Source=[server];Initial Catalog=[database];Integrated Security=SSPI;";
				}
				else
				{
					text3 = "Provider=SQLOLEDB.1;Persist Security Info=False;Integrated Security=SSPI;Initial Catalog=[database];Data Source=[server];";
				}
				text3 = Strings.Replace(Strings.Replace(text3, "[database]", text2, 1, -1, CompareMethod.Binary), "[server]", text, 1, -1, CompareMethod.Binary);
				OleDbConnection oleDbConnection = new OleDbConnection();
				oleDbConnection.ConnectionString = text3;
				try
				{
					// Success means only that a connection could be opened; no query is run.
					oleDbConnection.Open();
					oleDbConnection.Close();
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					flag = true;
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				string text = txtDestSql.Text;
				string text2 = txtDestDatabase.Text;
				string text3 = Strings.Replace(Strings.Replace("Data Source=[server];Initial Catalog=[database];Integrated Security=SSPI;", "[database]", text2, 1, -1, CompareMethod.Binary), "[server]", text, 1, -1, CompareMethod.Binary);
				SqlConnection sqlConnection = new SqlConnection();
				sqlConnection.ConnectionString = text3;
				try
				{
					sqlConnection.Open();
					sqlConnection.Close();
				}
				catch (Exception ex3)
				{
					ProjectData.SetProjectError(ex3);
					flag = true;
					ProjectData.ClearProjectError();
				}
			}
			if (flag)
			{
				MessageBox.Show("Could not connect to database", "Database or server not found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				MessageBox.Show("Successfully connected to database", "Connection successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			btnTest.Enabled = true;
		}

		private void btnReport_Click(object sender, EventArgs e)
		{
			CreateConversionReport();
		}

		private void ConversionStatsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CreateConversionReport();
		}

		private void SourceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Repeats the source branch of btnTest_Click without disabling btnTest first; it still
			// sets btnTest.Enabled to true at the end.
			bool flag = default(bool);
			string text = txtSrcServer.Text;
			string text2 = txtSrcData.Text;
			string text3;
			if (chkSql2000.Checked)
			{
				text3 = "Provider=SQLOLEDB;Data Source=[server];Initial Catalog=[database];Integrated Security=SSPI;";
			}
			else
			{
				text3 = "Provider=SQLOLEDB.1;Persist Security Info=False;Integrated Security=SSPI;Initial Catalog=[database];Data Source=[server];";
			}
			text3 = Strings.Replace(Strings.Replace(text3, "[database]", text2, 1, -1, CompareMethod.Binary), "[server]", text, 1, -1, CompareMethod.Binary);
			OleDbConnection oleDbConnection = new OleDbConnection();
			oleDbConnection.ConnectionString = text3;
			try
			{
				oleDbConnection.Open();
				oleDbConnection.Close();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				flag = true;
				ProjectData.ClearProjectError();
			}
			if (flag)
			{
				MessageBox.Show("Could not connect to database", "Database or server not found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				MessageBox.Show("Successfully connected to database", "Connection successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			btnTest.Enabled = true;
		}

		private void DestinationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Repeats the destination branch of btnTest_Click with the same connection string as
			// OpenDestination.
			bool flag = default(bool);
			string text = txtDestSql.Text;
			string text2 = txtDestDatabase.Text;
			string text3 = Strings.Replace(Strings.Replace("Data Source=[server];Initial Catalog=[database];Integrated Security=SSPI;", "[database]", text2, 1, -1, CompareMethod.Binary), "[server]", text, 1, -1, CompareMethod.Binary);
			SqlConnection sqlConnection = new SqlConnection();
			sqlConnection.ConnectionString = text3;
			try
			{
				sqlConnection.Open();
				sqlConnection.Close();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				flag = true;
				ProjectData.ClearProjectError();
			}
			if (flag)
			{
				MessageBox.Show("Could not connect to database", "Database or server not found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				MessageBox.Show("Successfully connected to database", "Connection successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			btnTest.Enabled = true;
		}
	}
}
