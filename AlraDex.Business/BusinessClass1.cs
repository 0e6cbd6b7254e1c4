/*
 * Prepares stored-procedure commands and passes them to the data layer's Generic object. One
 * returns the DataSet it gets back; the other sends a single integer login id and returns nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace AlraDex.Business
{
    public class BusinessClass1
    {
        public DataSet toCallData()
        {
            DataSet dsLogin = new DataSet();
            SqlCommand objCmd = new SqlCommand();
            SqlDataAdapter objAdapter = new SqlDataAdapter();

            try
            {

                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "ts_selectTest";


                AlraDex.Data.Generic data_obj = new Data.Generic();

                // The command has no connection set here, so running it is left entirely to
                // Generic.Get, and its DataSet is returned without checks.
                dsLogin = data_obj.Get(objCmd); 

                return dsLogin;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void toDeleteLogin(PropertyClass objProp)
        {
            SqlCommand objCmd = new SqlCommand();
            SqlDataAdapter objAdapter = new SqlDataAdapter();
            try
            {

                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "ts_insert";

                SqlParameter objParam;

                AlraDex.Data.Generic data_obj = new Data.Generic();

                // The value is read from objProp.LoginId, so a null objProp raises a
                // NullReferenceException that the catch rethrows.
                objParam = objCmd.Parameters.Add("@loginId", SqlDbType.Int);
                objParam.Value = objProp.LoginId;

                data_obj.InsertUserDetails(objCmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
