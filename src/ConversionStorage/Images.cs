using System.Data.SqlClient;
using ConversionStorage.Domain;

namespace ConversionStorage.DataController
{
    /// <summary>
    /// Stores images in the destination's Images table, on the open connection handed to Connection.
    /// </summary>
    public static class Images
    {
        private static SqlConnection _connection;

        public static SqlConnection Connection
        {
            get => _connection;
            set => _connection = value;
        }

        public static void StoreImage(Image image)
        {
            SqlCommand sqlCommand = new SqlCommand("INSERT INTO Images (DocID, RelativePath, FileName, PageNumber) VALUES (@DocID, @RelativePath, @FileName, @PageNumber)", _connection);
            sqlCommand.Parameters.AddWithValue("@DocID", image.DocID);
            sqlCommand.Parameters.AddWithValue("@RelativePath", image.RelativePath);
            sqlCommand.Parameters.AddWithValue("@FileName", image.FileName);
            sqlCommand.Parameters.AddWithValue("@PageNumber", image.PageNumber);
            sqlCommand.ExecuteNonQuery();
            sqlCommand.Dispose();
        }
    }
}
