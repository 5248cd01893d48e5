using System.Data.SqlClient;
using Microsoft.VisualBasic.CompilerServices;

namespace CSA.Titles
{
	internal static class modConversion
	{
		/// <summary>
		/// The DepartmentID of the Departments row with the given DepartmentName, or 0 when there is none.
		/// </summary>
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
