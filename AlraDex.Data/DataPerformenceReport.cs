/*
 * Runs a report stored procedure chosen by the caller with a fixed set of filter parameters and
 * returns its rows as a reader. GetReportData gets a fresh connection from GetConnectionObject and
 * a command bound to it from GetCommand. It then hands the open connection to the reader through
 * CommandBehavior.CloseConnection, so when the caller closes the reader, the connection closes
 * too.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace AlraDex.Data
{
    public class DataPerformenceReport
    {
        #region private variables
        /// <summary>
        /// Overwritten on each GetReportData call, and used in the catch block to close the
        /// connection when no reader could be returned.
        /// </summary>
        private SqlConnection objConnection = null;
        private SqlCommand objCommand = new SqlCommand();
        private SqlParameter parameter;
        #endregion

        #region Public methods
        /// <summary>
        /// to get all data from the database 
        /// </summary>
        /// <param name="SP_Name"></param>
        /// <param name="Process"></param>
        /// <param name="Users"></param>
        /// <param name="Clients"></param>
        /// <param name="Search"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="mark"></param>
        /// <returns></returns>
        public IDataReader GetReportData(string SP_Name, string Process, string Users, string Clients, String Search, DateTime FromDate, DateTime ToDate, int mark)
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                // The procedure name comes straight from SP_Name, so any procedure that accepts
                // these seven parameters can be run; with CommandType.StoredProcedure the text is
                // treated as a procedure name, not as SQL.
                objCommand.CommandText = SP_Name;
                // The four text filters are sized 50, so longer strings are cut to 50 characters
                // before they reach the procedure.
                parameter = objCommand.Parameters.Add("@process", SqlDbType.VarChar, 50);
                parameter.Value = Process;
                parameter = objCommand.Parameters.Add("@user", SqlDbType.VarChar, 50);
                parameter.Value = Users;
                parameter = objCommand.Parameters.Add("@client", SqlDbType.VarChar, 50);
                parameter.Value = Clients;
                parameter = objCommand.Parameters.Add("@bysearch", SqlDbType.VarChar, 50);
                parameter.Value = Search;
                // Both dates are sent as SQL datetime, so a value earlier than the year 1753, such
                // as an unset DateTime, is outside that range and fails at execution.
                parameter = objCommand.Parameters.Add("@dtFrom", SqlDbType.DateTime, 100);
                parameter.Value = FromDate;
                parameter = objCommand.Parameters.Add("@dtTo", SqlDbType.DateTime, 100);
                parameter.Value = ToDate;
                parameter = objCommand.Parameters.Add("@Mark", SqlDbType.Int);
                parameter.Value = mark;
                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception exp)
            {
                // The connection is closed only on failure, since on success the reader owns it.
                this.objConnection.Close();
                throw exp;
            }
        }

        /// <summary>
        /// returns a connection object built from the configured connection string
        /// </summary>
        /// <returns></returns>
        public SqlConnection GetConnectionObject()
        {
            string strconnectionstring;
            SqlConnection objConnection = null;
            objConnection = new SqlConnection();
            strconnectionstring = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
            objConnection = new SqlConnection(strconnectionstring);
            return objConnection;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// returns a command for the given connection
        /// </summary>
        /// <param name="objDbConnection"></param>
        /// <returns></returns>
        public SqlCommand GetCommand(SqlConnection objDbConnection)
        {
            SqlCommand objCommand = objDbConnection.CreateCommand();
            return objCommand;
        }
        #endregion
    }
}
