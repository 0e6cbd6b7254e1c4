/*
 * Fetches the upload and download history by running sp_UploadedHistory and returning a data
 * reader. GetUpDownloadHistory gets an unopened connection from GetConnectionObject, opens it, and
 * runs a command that GetCommand creates on that connection, without parameters.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace AlraDex.Data
{
    /// <summary>
    /// The returned reader keeps its connection open until the caller closes the reader.
    /// </summary>
    public class UploadDownloadHistory
    {
        #region private variables
        /// <summary>
        /// Replaced on each call; the catch block closes the connection through this field when the
        /// reader cannot be created.
        /// </summary>
        private SqlConnection objConnection = null;
        private SqlCommand objCommand = new SqlCommand();
        #endregion

        #region privateMethods
        public SqlCommand GetCommand(SqlConnection objDbConnection)
        {
            SqlCommand objCommand = objDbConnection.CreateCommand();
            return objCommand;
        }
        #endregion

        #region public methods
        public SqlConnection GetConnectionObject()
        {
            string strconnectionstring;
            SqlConnection objConnection = null;
            objConnection = new SqlConnection();
            strconnectionstring = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
            objConnection = new SqlConnection(strconnectionstring);
            return objConnection;
        }

        //retrieve up and download history
        public IDataReader GetUpDownloadHistory()
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_UploadedHistory";


                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception e)
            {
                // Only the failure path closes the connection here, because without a reader
                // nothing else would close it.
                this.objConnection.Close();
                throw e;
            }
        }
        #endregion
    }
}
