/*
 * Wraps stored procedure calls on the ConnString database for file uploads, feedback, and
 * hospital, department and doctor lookups. Each public call gets a fresh connection from
 * GetConnectionObject, opens it, takes a command bound to it from GetCommand, adds typed
 * parameters and runs the procedure. Getfilename, GetFinalfilename, Insertfeedback and
 * Feedbackcheck close the connection in a finally block and return a trimmed output parameter or a
 * True/False string. The reader methods pass the open connection to the returned reader through
 * CommandBehavior.CloseConnection. The connection, command and parameter fields are overwritten by
 * every call, so they only describe the latest call on the instance.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace AlraDex.Data
{
   public class DataFileUpload
    {
        
        #region private variables
        /// <summary>
        /// Set by each public method to the connection it opened; the catch and finally blocks
        /// close it through this field.
        /// </summary>
        private SqlConnection objConnection = null;
        /// <summary>
        /// This initial command is never run, because every method replaces it with one from
        /// GetCommand before use.
        /// </summary>
        private SqlCommand objCommand = new SqlCommand();
        /// <summary>
        /// Scratch slot reused for each parameter while a command is being built.
        /// </summary>
        private SqlParameter parameter;
        /// <summary>
        /// Holds the untrimmed output file name from the last Getfilename or GetFinalfilename call.
        /// </summary>
        private string returnfilename;

        #endregion

       #region private Methods
       /// <summary>
       /// The command is created from the connection itself, so it is already attached to that
       /// connection and needs no separate Connection assignment.
       /// </summary>
       public SqlCommand GetCommand(SqlConnection objDbConnection)
       {
           SqlCommand objCommand = objDbConnection.CreateCommand();
           return objCommand;
       }
       #endregion

       #region Public methods

       public string Getfilename(string _fileame,string _fileameWOExt, int _CUID,int _updatedUID,string Doctorname)
        {
            try
            {
                this.objConnection = GetConnectionObject();
                objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "SP_uploadfileinsert";

                // The size of 500 bounds both the name sent in @JobNo and the value the procedure
                // can hand back through it.
                parameter = objCommand.Parameters.Add("@JobNo", SqlDbType.VarChar, 500);
                parameter.Value = _fileame;
                parameter.Direction = ParameterDirection.InputOutput;
                parameter = objCommand.Parameters.Add("@JobNoWOExt", SqlDbType.VarChar, 500);
                parameter.Value = _fileameWOExt;
                parameter = objCommand.Parameters.Add("@CUID", SqlDbType.Int);
                parameter.Value = _CUID;
                parameter = objCommand.Parameters.Add("@UpdatedUId", SqlDbType.Int);
                parameter.Value = _updatedUID;
                parameter = objCommand.Parameters.Add("@Doctorname", SqlDbType.VarChar, 500);
                parameter.Value = Doctorname;

                // Output parameters are filled only once the procedure has finished, which is why
                // @JobNo is read after this call.
                objCommand.ExecuteNonQuery();
               
                
                
            }
            catch (Exception ex)
            { 
                throw ex;
            }
            finally
            {
                objConnection.Close();
            }
            // This read still works after the finally block has closed the connection, because the
            // output value stays on the parameter object. Trim strips padding, so "JOB12.doc   "
            // becomes "JOB12.doc". A null output arrives as DBNull, and the string cast then
            // throws.
            this.returnfilename = (string)objCommand.Parameters["@JobNo"].Value;
             return this.returnfilename.Trim();
        }

        /// <summary>
        /// Returns a new, unopened connection built from ConnString; the caller opens it and must
        /// close it, either directly or through a reader.
        /// </summary>
        public SqlConnection GetConnectionObject()
        {
            string strconnectionstring;
            SqlConnection objConnection = null;
            objConnection = new SqlConnection();
            strconnectionstring = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
            objConnection = new SqlConnection(strconnectionstring);
            return objConnection;
        }

        /// <summary>
        /// Leaves the connection open and hands it to the returned reader. The caller must close
        /// the reader, and closing the reader closes the connection.
        /// </summary>
        public IDataReader Getfildetails(string doctorename, int CUID)
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_Getfieldetails";

                // The doctor name passed in is bound to the procedure's @strwhere parameter.
                parameter = objCommand.Parameters.Add("@strwhere", SqlDbType.VarChar, 500);
                parameter.Value = doctorename;
                parameter = objCommand.Parameters.Add("@CUID", SqlDbType.Int);
                parameter.Value = CUID;



                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception exp)
            {
                // Closing here matters because, on failure, no reader exists to take ownership of
                // the open connection.
                this.objConnection.Close();
                throw exp;
            }
        }

        /// <summary>
        /// CUID arrives as a long but is bound as a 32-bit Int, so its value must fit the int
        /// range.
        /// </summary>
        public IDataReader GetCUMID( long CUID)
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "SP_GetCUMID";

                parameter = objCommand.Parameters.Add("@CUID", SqlDbType.Int);
                parameter.Value = CUID;



                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception e)
            {
                this.objConnection.Close();
                throw e;
            }
        }


        /// <summary>
        /// Stores the error figures, percentage and feedback text for a job through
        /// SP_Insertfeedback, and reports the outcome as the string True or False instead of
        /// throwing.
        /// </summary>
        public string Insertfeedback(float _criticalerror, float _ncriticalerror, float _blank, float _omissiom, float _percentage, string _feedback, string _JobNumber, int _UpdatedUID, string _usermode)
        {
            try
            {
                this.objConnection = GetConnectionObject();
                objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "SP_Insertfeedback";
                parameter = objCommand.Parameters.Add("@criticalerror", SqlDbType.Float);
                parameter.Value = _criticalerror;
                parameter = objCommand.Parameters.Add("@ncriticalerror", SqlDbType.Float);
                parameter.Value = _ncriticalerror;
                parameter = objCommand.Parameters.Add("@blank", SqlDbType.Float);
                parameter.Value = _blank;
                parameter = objCommand.Parameters.Add("@omissiom", SqlDbType.Float);
                parameter.Value = _omissiom;
                parameter = objCommand.Parameters.Add("@percentage", SqlDbType.Float);
                parameter.Value = _percentage;
                // The feedback parameter is sized 1000, so longer text is cut to 1000 characters
                // before it is sent.
                parameter = objCommand.Parameters.Add("@feedback", SqlDbType.VarChar, 1000);
                parameter.Value = _feedback;
                parameter = objCommand.Parameters.Add("@Jobno", SqlDbType.VarChar, 50);
                parameter.Value = _JobNumber;
                parameter = objCommand.Parameters.Add("@UpdatedUId", SqlDbType.Int);
                parameter.Value = _UpdatedUID;
                parameter = objCommand.Parameters.Add("@usermode", SqlDbType.VarChar, 50);
                parameter.Value = _usermode;
                objCommand.ExecuteNonQuery();
             }
            catch (Exception e)
            {
                // Any exception, including a failure to open the connection, ends here, so callers
                // see only False and get no error detail.
                return "False";
            }
            finally
            {
                objConnection.Close();
            }

            // Reached only when the procedure ran without an exception; the row count is not
            // checked, so a call that changes nothing still returns True.
            return "True";
        }

        public string Feedbackcheck(string _JobNumber,int _UpdatedUID,string _usermode)
        {
            try
            {
                this.objConnection = GetConnectionObject();
                objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "SP_Feedbackverification";
                parameter = objCommand.Parameters.Add("@Jobno", SqlDbType.VarChar, 50);
                parameter.Value = _JobNumber;
                parameter.Direction = ParameterDirection.InputOutput;
                parameter = objCommand.Parameters.Add("@UpdatedUId", SqlDbType.Int);
                parameter.Value = _UpdatedUID;
                parameter = objCommand.Parameters.Add("@usermode", SqlDbType.VarChar, 50);
                parameter.Value = _usermode;
                objCommand.ExecuteNonQuery();
                // A null output comes back as DBNull, and the cast then throws inside the try, so
                // that case also returns False.
                string messagereturn = (string)objCommand.Parameters["@JobNo"].Value;
                return messagereturn.Trim();
            }
            catch (Exception e)
            {
                return "False";
            }
            finally
            {
                // Runs after either return, so the connection is closed whether the check succeeds
                // or fails.
                objConnection.Close();
            }
           
        }

        /// <summary>
        /// As with the other reader methods, the open connection stays with the returned reader
        /// until the caller closes it.
        /// </summary>
        public IDataReader GetHospitals()
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_GetHospital";


                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception e)
            {
                this.objConnection.Close();
                throw e;
            }
        }

        /// <summary>
        /// As with GetCUMID, the long CID is sent as a 32-bit Int and must fit that range.
        /// </summary>
        public IDataReader GetDepartment(long CID)
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_GetDepartment";

                parameter = objCommand.Parameters.Add("@CID", SqlDbType.Int);
                parameter.Value = CID;



                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception e)
            {
                this.objConnection.Close();
                throw e;
            }
        }

        /// <summary>
        /// CUMID is likewise narrowed to a 32-bit Int parameter.
        /// </summary>
        public IDataReader GetDoctor(long CUMID)
        {
            try
            {
                this.objConnection = this.GetConnectionObject();
                this.objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_GetDoctor";

                parameter = objCommand.Parameters.Add("@CUMID", SqlDbType.Int);
                parameter.Value = CUMID;



                IDataReader objDataReader = null;
                objDataReader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;
            }
            catch (Exception e)
            {
                this.objConnection.Close();
                throw e;
            }
        }


        public string GetFinalfilename( string _fileame, string _fileameWOExt, int _CUID,int _updatedUID,int _CUMID)
        {
            try
            {
                this.objConnection = GetConnectionObject();
                objConnection.Open();
                this.objCommand = GetCommand(this.objConnection);
                objCommand.CommandType = CommandType.StoredProcedure;
                objCommand.CommandText = "sp_Fileupload_Admin";
                parameter = objCommand.Parameters.Add("@JobNo", SqlDbType.VarChar, 500);
                parameter.Value = _fileame;
                parameter.Direction = ParameterDirection.InputOutput;
                parameter = objCommand.Parameters.Add("@JobNoWOExt", SqlDbType.VarChar, 500);
                parameter.Value = _fileameWOExt;
                parameter = objCommand.Parameters.Add("@CUID", SqlDbType.Int);
                parameter.Value = _CUID;
                parameter = objCommand.Parameters.Add("@UpdatedUId", SqlDbType.Int);
                parameter.Value = _updatedUID;
                parameter = objCommand.Parameters.Add("@CUMID", SqlDbType.Int);
                parameter.Value = _CUMID;
                objCommand.ExecuteNonQuery();
            }
            catch (Exception exp)
            {
                string strMessage = exp.Message;
                throw exp;
            }
            finally
            {
                objConnection.Close();
            }
            this.returnfilename = (string)objCommand.Parameters["@JobNo"].Value;
            return this.returnfilename.Trim();
        }

        #endregion
    }
}
