using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Tools
{
    /// <summary>
    /// SQL Server access for the program's classes; the connection string is "CenterDepot" in the
    /// config file.
    /// </summary>
    public static class SqlHelper
    {
        private static SqlConnection Open()
        {
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["CenterDepot"].ConnectionString);
            conn.Open();
            return conn;
        }

        public static DataTable ExecuteDt(string sql)
        {
            using (SqlConnection conn = Open())
            {
                DataTable dt = new DataTable();
                new SqlDataAdapter(new SqlCommand(sql, conn)).Fill(dt);
                return dt;
            }
        }

        public static int ExecuteSql(string sql)
        {
            using (SqlConnection conn = Open())
            {
                return new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The picture's bytes are bound as @image.
        /// </summary>
        public static int ExecuteSql(string sql, byte[] image)
        {
            using (SqlConnection conn = Open())
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("@image", SqlDbType.VarBinary, -1).Value = image;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// First column of the first row as text; null when there is no row or the value is NULL.
        /// </summary>
        public static string ExecuteScalar(string sql)
        {
            using (SqlConnection conn = Open())
            {
                object value = new SqlCommand(sql, conn).ExecuteScalar();
                return value == null || value is System.DBNull ? null : value.ToString();
            }
        }

        /// <summary>
        /// Closing the reader closes its connection.
        /// </summary>
        public static SqlDataReader ExecuteReader(string sql)
        {
            return new SqlCommand(sql, Open()).ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Runs the statements in one transaction: all of them, or, when one fails, none.
        /// </summary>
        public static void ExecTran(string[] sqls)
        {
            using (SqlConnection conn = Open())
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                foreach (string sql in sqls)
                {
                    new SqlCommand(sql, conn, tran).ExecuteNonQuery();
                }
                tran.Commit();
            }
        }
    }
}
