using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace GalvoLin.Tests
{
	/// <summary>
	/// Makes destination databases in the SQL Server stand-in that run.sh starts.
	/// </summary>
	internal static class Destination
	{
		public static readonly string Server = Environment.GetEnvironmentVariable("SQL_STANDIN_SERVER");

		public static void Create(string name, params string[] statements)
		{
			File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("SQL_STANDIN_FOLDER"), name + ".db"), "");
			using (SqlConnection connection = new SqlConnection("Data Source=" + Server + ";Initial Catalog=" + name + ";Integrated Security=SSPI;"))
			{
				connection.Open();
				foreach (string statement in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/schema.sql")).Split(';').Concat(statements).Where(s => s.Trim() != ""))
				{
					new SqlCommand(statement, connection).ExecuteNonQuery();
				}
			}
		}

		public static frmMain Open(string database)
		{
			frmMain form = new frmMain();
			form.Show();
			form.txtDestSql.Text = Server;
			form.txtDestDatabase.Text = database;
			return form;
		}
	}
}
