/*
 * Builds, queries and opens destination databases for the tests. Create writes an empty catalog
 * file into the folder named by an environment variable, then runs src/schema.sql split at every
 * semicolon, followed by any extra statements, each through Scalar on a fresh connection. Open
 * shows a frmMain aimed at that database.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace GalvoLin.Tests
{
	// Destination databases in the SQL Server stand-in that run.sh starts.
	internal static class Destination
	{
		public static readonly string Server = Environment.GetEnvironmentVariable("SQL_STANDIN_SERVER");

		public static void Create(string name, params string[] statements)
		{
			File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("SQL_STANDIN_FOLDER"), name + ".db"), "");
			// Blank pieces between or after semicolons are dropped, so only real statements are
			// executed.
			foreach (string statement in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/schema.sql")).Split(';').Concat(statements).Where(s => s.Trim() != ""))
			{
				Scalar(name, statement);
			}
		}

		public static object Scalar(string name, string statement)
		{
			using (SqlConnection connection = new SqlConnection("Data Source=" + Server + ";Initial Catalog=" + name + ";Integrated Security=SSPI;"))
			{
				connection.Open();
				return new SqlCommand(statement, connection).ExecuteScalar();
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
