/*
 * Reads the ConnString connection string once at construction, opens a new connection on each
 * getConnection call and closes the most recent one when asked.
 */
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace AlraDex.Data
{
    class DataBaseAccess
    {
        private SqlConnection con;
        private string strConnectionString;
        public DataBaseAccess()
        {
            strConnectionString = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
        }

        public SqlConnection getConnection()
        {
            // Each call overwrites con, so closeConnection can only reach the connection opened
            // last.
            con = new SqlConnection(strConnectionString);
            con.Open();
            return con;
        }

        public void closeConnection()
        {
            if (con != null && con.State == ConnectionState.Open)
            {
                con.Close();
            }
        }


    }
}
