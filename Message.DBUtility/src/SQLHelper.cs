using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Message.DBUtility
{
    /// <summary>
    /// Runs the DAL's SQL against the database named by the connection string "Conn".
    /// </summary>
    public abstract class SQLHelper
    {
        public static readonly string Conn = ConfigurationManager.ConnectionStrings["Conn"].ConnectionString;

        /// <summary>
        /// Returns an open reader; closing it closes its connection.
        /// </summary>
        public static SqlDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            SqlConnection conn = new SqlConnection(connString);
            try
            {
                return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Returns the number of rows affected.
        /// </summary>
        public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
            }
        }

        private static SqlCommand PrepareCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            cmd.Parameters.AddRange(cmdParms);
            return cmd;
        }
    }
}
