/*
 * Sends a login attempt to the sp_To_login stored procedure and hands back the rows it returns.
 * The caller decides from those rows whether the login matched. Errors from the data layer are
 * rethrown to the caller.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using AlraDex.Data;

namespace AlraDex.Business
{
    public class LogClass
    {
        SqlCommand cmdSqlCommand = new SqlCommand();
        SqlParameter prmSql;
        SqlDataAdapter dAObj = new SqlDataAdapter();
        Generic objDataComm = new Generic();


        public DataSet IsUserAuthenticated(PropLogin propLog)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_To_login";
                // @userId is VarChar(50) and @pwd is VarChar(100), so longer values are cut to
                // those sizes when sent.
                prmSql = cmd.Parameters.Add("@userId", SqlDbType.VarChar, 50);
                prmSql.Value = propLog.username;
                prmSql = cmd.Parameters.Add("@pwd", SqlDbType.VarChar, 100);
                prmSql.Value = propLog.password;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
