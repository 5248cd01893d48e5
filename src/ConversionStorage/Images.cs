/*
 * Inserts one Images row per StoreImage call through the shared static Connection, which callers
 * must set and open beforehand because the command uses it as it is. Each Image property goes into
 * a named parameter, so no value is spliced into the SQL text.
 */
using System.Data.SqlClient;
using ConversionStorage.Domain;

namespace ConversionStorage.DataController
{
    // Stores images on the open destination connection handed to Connection.
    public static class Images
    {
        public static SqlConnection Connection;

        public static void StoreImage(Image image)
        {
            SqlCommand sqlCommand = new SqlCommand("INSERT INTO Images (DocID, RelativePath, FileName, PageNumber) VALUES (@DocID, @RelativePath, @FileName, @PageNumber)", Connection);
            sqlCommand.Parameters.AddWithValue("@DocID", image.DocID);
            sqlCommand.Parameters.AddWithValue("@RelativePath", image.RelativePath);
            sqlCommand.Parameters.AddWithValue("@FileName", image.FileName);
            sqlCommand.Parameters.AddWithValue("@PageNumber", image.PageNumber);
            sqlCommand.ExecuteNonQuery();
            sqlCommand.Dispose();
        }
    }
}
