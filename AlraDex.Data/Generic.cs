using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using AlraDex.Data;

namespace AlraDex.Data
{
    /// <summary>
    /// This class is responsible for serving the functionality which is common in all the modules.
    /// </summary>
    public class Generic
    {
       /// <summary>
       /// Read from the "ConnString" entry of the configuration, as the other data classes do.
       /// </summary>
       private string myConn = ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;

        /// <summary>
        /// This property retrieves the connection string used to connect to the database.
        /// </summary>
        public string ConnectionString
        {
            get
            {
              return this.myConn;
            }
        }

        /// <summary>
        /// This Method is used to execute stored procedure using SqlCommand object with Out Put Parameter.
        /// </summary>
        /// <param name="objDataCmd"></param>
        /// <returns>int associated with the success and failure of stored procedure execution</returns>
        public int InsertUserDetailsUsingOutPutParameter(SqlCommand objDataCmd)
        {
            int rowsAffected;
            SqlConnection objConnection = new SqlConnection();
            objConnection.ConnectionString = this.ConnectionString;
            try
            {
                objConnection.Open();
                objDataCmd.Connection = objConnection;
                rowsAffected = objDataCmd.ExecuteNonQuery();
                // ExecuteNonQuery returns -1 when the procedure uses SET NOCOUNT ON, which also
                // sends the code to the "@Test" value.
                if(rowsAffected<1)
                {
                    rowsAffected = (int)objDataCmd.Parameters["@Test"].Value;
                    return rowsAffected;
                }
               return rowsAffected;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns a two-element array. Only the last row read counts, and if there are no rows
        /// both entries stay null.
        /// </summary>
        public string[] GetAuthorAndCompany(string hospital)
        {
            SqlConnection objConnection = new SqlConnection();
            SqlCommand objDataCmd = new SqlCommand();
            objConnection.ConnectionString = this.ConnectionString;
            SqlParameter storedParameter;
            string[] authorCompany;
            SqlDataReader dataReader;

            try
            {
                authorCompany = new string[2];
                objConnection.Open();
                objDataCmd.Connection = objConnection;
                objDataCmd.CommandType = CommandType.StoredProcedure;
                objDataCmd.CommandText = "sp_Select_Author_Company";
                storedParameter = objDataCmd.Parameters.Add("@hospital", SqlDbType.VarChar, 100);
                storedParameter.Value = hospital;
                dataReader = null;
                dataReader = objDataCmd.ExecuteReader();
                while (dataReader.Read())
                {
                    // If either of the first two columns is null, both values become empty
                    // strings.
                    if (!(dataReader.IsDBNull(0) || dataReader.IsDBNull(1)))
                    {
                        authorCompany[0] = dataReader["WdAuthor"].ToString();
                        authorCompany[1] = dataReader["WdCompany"].ToString();
                    }
                    else
                    {
                        authorCompany[0] = "";
                        authorCompany[1] = "";
                    }
                }
                return authorCompany;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }

        }	
        /// <summary>
        /// Runs through InsertUserDetails and discards the row count.
        /// </summary>
        public void UpdateFinalFileName(String jobNo, String fileName)
        {

            SqlCommand objDataCmd = new SqlCommand();
            try
            {
                objDataCmd.CommandType = CommandType.StoredProcedure;
                objDataCmd.CommandText = "sp_UpdateFiinalFileName";
                SqlParameter storedParameter;

                storedParameter = objDataCmd.Parameters.Add("@jobno", SqlDbType.VarChar, 300);
                storedParameter.Value = jobNo;
                storedParameter = objDataCmd.Parameters.Add("@filename", SqlDbType.VarChar, 500);
                storedParameter.Value = fileName;
                this.InsertUserDetails(objDataCmd);
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }


	   /// <summary>
	   /// This Method is used to execute stored procedure using SqlCommand object.
	   /// </summary>
	   /// <param name="objDataCmd"></param>
	   /// <returns></returns>
		public int InsertUserDetails(SqlCommand objDataCmd)
        {
            int rowsAffected;
            SqlConnection objConnection = new SqlConnection();
            objConnection.ConnectionString = this.ConnectionString;
            try
            {
                objConnection.Open();
                objDataCmd.Connection = objConnection;
                rowsAffected = objDataCmd.ExecuteNonQuery();
                return rowsAffected;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }


       /// <summary>
       /// This Method is used to execute stored procedure using SqlCommand object. Creates SqlDataAdapter object using SqlCommand Object, fill the SqlDataAdapter object into DataSet object.
       /// </summary>
       /// <param name="com"></param>
       /// <returns></returns>
        public DataSet Get(SqlCommand com)
        {
            SqlDataAdapter myCommand;
            SqlConnection objConnection = new SqlConnection();
            objConnection.ConnectionString = this.ConnectionString;
            DataSet myDataSet = new DataSet();
            try
            {
                objConnection.Open();

                com.Connection = objConnection;
                myCommand = new SqlDataAdapter(com);
                myCommand.Fill(myDataSet);
                objConnection.Close();
                return myDataSet;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }
            }
        }

        /// <summary>
        /// The connection stays open with the returned reader, so the caller must close the reader,
        /// which closes the connection.
        /// </summary>
        public IDataReader GetGridToExport(SqlCommand com)
        {
            SqlConnection objConnection = new SqlConnection();
            objConnection.ConnectionString = this.ConnectionString;
            IDataReader objDataReader = null;

            try
            {

                // A newly created connection is never open, so this check never closes anything.
                if (objConnection.State == ConnectionState.Open)
                {
                    objConnection.Close();
                }

                objConnection.Open();
                com.Connection = objConnection;
                objDataReader = com.ExecuteReader(CommandBehavior.CloseConnection);
                return objDataReader;

            }
            catch (Exception exp)
            {
                objConnection.Close();
                throw exp;
            }
        }
    }
}
