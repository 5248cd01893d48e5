using System.Data.SqlClient;
using Microsoft.VisualBasic.CompilerServices;

namespace CSA.Titles
{
	internal static class modConversion
	{
		// The DepartmentID of the department with that name, or 0 when there is none.
		public static int GetDepartmentID(SqlConnection conDest, string department)
		{
			SqlCommand sqlCommand = new SqlCommand("SELECT DepartmentID FROM Departments WHERE DepartmentName = @DepartmentName", conDest);
			sqlCommand.Parameters.AddWithValue("@DepartmentName", department);
			int result = Conversions.ToInteger(sqlCommand.ExecuteScalar());
			sqlCommand.Dispose();
			return result;
		}
	}
}
