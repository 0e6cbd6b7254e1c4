/*
 * Builds stored procedure calls for employee accounts and hands each to the Generic data helper:
 * reads go through Get and come back as a DataSet, and writes go through InsertUserDetails.
 * Several methods switch on PropertyMain.condition to choose a procedure, and the same number
 * means different things in different methods. The write methods and chechForDuplictaion build on
 * the cmdSqlCommand field, each starting it anew, while the read methods each make a local command.
 * Every catch rethrows, so all errors reach the caller.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using AlraDex.Data;

namespace AlraDex.Business
{
    public class CreateUser
    {
        /// <summary>
        /// Used by DeleteEmployee, RestoreEmployee, updatePassword, insertCreateUser and
        /// chechForDuplictaion, each of which assigns a new SqlCommand to this field before use.
        /// </summary>
        SqlCommand cmdSqlCommand = new SqlCommand();
        /// <summary>
        /// Scratch holder, reassigned to each parameter just added so its Value can be set; it
        /// carries no meaning between calls.
        /// </summary>
        SqlParameter prmSql;
        SqlDataAdapter dAObj = new SqlDataAdapter();
        /// <summary>
        /// The single data helper this class uses; every method passes its finished command to Get
        /// or InsertUserDetails.
        /// </summary>
        Generic objDataComm = new Generic();

        //For Delete
        public int DeleteEmployee(PropertyMain objPropInsert1)
        {
            // Calls sp_Del_Emp with eid and lid as Int parameters and returns the int from
            // InsertUserDetails without looking at it.
            try
            {
                int i;
                SqlCommand cmd = new SqlCommand();

                // A new command, so no parameter from an earlier call on this instance is sent.
                cmdSqlCommand = new SqlCommand();
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;
                cmdSqlCommand.CommandText = "sp_Del_Emp";
                prmSql = cmdSqlCommand.Parameters.Add("@Eid", SqlDbType.Int);
                prmSql.Value = objPropInsert1.eid;
                prmSql = cmdSqlCommand.Parameters.Add("@lid", SqlDbType.Int);
                prmSql.Value = objPropInsert1.lid;

                i = objDataComm.InsertUserDetails(cmdSqlCommand);

                return i;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //For Restore
        public void RestoreEmployee(PropertyMain objPropInsert2)
        {
            // Calls sp_Restore_Emp with only eid as @Eid and discards the result of
            // InsertUserDetails, so the caller gets nothing back.
            try
            {
                SqlCommand cmd = new SqlCommand(); 

                cmdSqlCommand = new SqlCommand();
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;
                cmdSqlCommand.CommandText = "sp_Restore_Emp";
                prmSql = cmdSqlCommand.Parameters.Add("@Eid", SqlDbType.Int);
                prmSql.Value = objPropInsert2.eid;
                
                objDataComm.InsertUserDetails(cmdSqlCommand);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //For Update
        public void updatePassword(PropertyMain objPropInsert)
        {
            try
            {
                // Sends eid as VarChar(100) here, though DeleteEmployee sends it as Int. The
                // create and update dates are also declared VarChar(100) rather than a date type.
                cmdSqlCommand = new SqlCommand();
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;
                cmdSqlCommand.CommandText = "sp_update_pwd";
                prmSql = cmdSqlCommand.Parameters.Add("@Eid", SqlDbType.VarChar, 100);
                prmSql.Value = objPropInsert.eid;
                prmSql = cmdSqlCommand.Parameters.Add("@pwd", SqlDbType.VarChar, 100);
                prmSql.Value = objPropInsert.password;
                prmSql = cmdSqlCommand.Parameters.Add("@cdate", SqlDbType.VarChar, 100);
                prmSql.Value = objPropInsert.createdate;
                prmSql = cmdSqlCommand.Parameters.Add("@udate", SqlDbType.VarChar, 100);
                prmSql.Value = objPropInsert.updatedate;

                objDataComm.InsertUserDetails(cmdSqlCommand);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        //For Check Duplctaion
        public DataSet chechForDuplictaion(PropertyMain objPropInsert)
        {
            DataSet dsCheckDup = new DataSet();
            // Replaces the shared command with a new one, so nothing set by an earlier write call
            // carries into this lookup.
            cmdSqlCommand = new SqlCommand();
            prmSql = new SqlParameter();
            SqlDataAdapter dAObjChk = new SqlDataAdapter();
            cmdSqlCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // condition picks the check: 1 looks up employeeID with sp_checkDuplicateEmpId, 2
                // looks up empCode with sp_checkDuplicateEmpCode, and 3 looks up initials with
                // sp_checkDuplicateInitial. The three ifs test distinct values, so at most one
                // runs.
                if (objPropInsert.condition == 1)
                {
                    cmdSqlCommand.CommandText = "sp_checkDuplicateEmpId";
                    prmSql = cmdSqlCommand.Parameters.Add("@Empid", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.employeeID;
                }

                if (objPropInsert.condition == 2)
                {
                    cmdSqlCommand.CommandText = "sp_checkDuplicateEmpCode";
                    prmSql = cmdSqlCommand.Parameters.Add("@Ecode", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.empCode;
                }
                if (objPropInsert.condition == 3)
                {
                    cmdSqlCommand.CommandText = "sp_checkDuplicateInitial";
                    // No size is given for @Initial, so SqlClient sizes it from the value at run
                    // time; the same holds in insertCreateUser.
                    prmSql = cmdSqlCommand.Parameters.Add("@Initial", SqlDbType.VarChar);
                    prmSql.Value = objPropInsert.initials;
                }

                // The rows come back unread; deciding whether a duplicate exists is left to the
                // caller.
                dsCheckDup = objDataComm.Get(cmdSqlCommand);

                return dsCheckDup;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }



        //For Insert
        public void insertCreateUser(PropertyMain objPropInsert)
        {
            try
            {
                // condition here picks the write and is numbered differently from
                // chechForDuplictaion: 3 runs sp_AddUpdEmployee_Others, 2 runs sp_Upd_Employee and
                // 1 runs sp_Add_Employee1, each with its own extra parameters.
                cmdSqlCommand = new SqlCommand();
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;

                if (objPropInsert.condition == 3)
                {
                    // Condition 3 adds employeeID, empCode, initials and uploadright, but no
                    // userid or password.
                    cmdSqlCommand.CommandText = "sp_AddUpdEmployee_Others";
                    prmSql = cmdSqlCommand.Parameters.Add("@Empid", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.employeeID;
                    prmSql = cmdSqlCommand.Parameters.Add("@Ecode", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.empCode;
                    prmSql = cmdSqlCommand.Parameters.Add("@Initial", SqlDbType.VarChar);
                    prmSql.Value = objPropInsert.initials;
                    prmSql = cmdSqlCommand.Parameters.Add("@uploadright", SqlDbType.Int);
                    prmSql.Value = objPropInsert.uploadright;

                }
                if (objPropInsert.condition == 2)
                {
                    // Condition 2 sends rtncode, password, userid and uploadright, but not
                    // employeeID, empCode or initials.
                    cmdSqlCommand.CommandText = "sp_Upd_Employee";
                    prmSql = cmdSqlCommand.Parameters.Add("@rtncode", SqlDbType.Int);
                    prmSql.Value = objPropInsert.rtncode;
                    prmSql = cmdSqlCommand.Parameters.Add("@pwd", SqlDbType.VarChar, 100);
                    prmSql.Value = objPropInsert.password;
                    prmSql = cmdSqlCommand.Parameters.Add("@userid", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.userid;
                    prmSql = cmdSqlCommand.Parameters.Add("@uploadright", SqlDbType.Int);
                    prmSql.Value = objPropInsert.uploadright;
                    
                 }
                if (objPropInsert.condition == 1)
                {
                    // Condition 1 sends every extra value that conditions 2 and 3 send, plus cuid.
                    cmdSqlCommand.CommandText = "sp_Add_Employee1";
                    prmSql = cmdSqlCommand.Parameters.Add("@rtncode", SqlDbType.Int);
                    prmSql.Value = objPropInsert.rtncode;
                    prmSql = cmdSqlCommand.Parameters.Add("@cuid", SqlDbType.Int);
                    prmSql.Value = objPropInsert.cuid;
                    prmSql = cmdSqlCommand.Parameters.Add("@pwd", SqlDbType.VarChar, 100);
                    prmSql.Value = objPropInsert.password;
                    prmSql = cmdSqlCommand.Parameters.Add("@userid", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.userid;
                    prmSql = cmdSqlCommand.Parameters.Add("@Empid", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.employeeID;
                    prmSql = cmdSqlCommand.Parameters.Add("@Ecode", SqlDbType.VarChar, 200);
                    prmSql.Value = objPropInsert.empCode;
                    prmSql = cmdSqlCommand.Parameters.Add("@Initial", SqlDbType.VarChar);
                    prmSql.Value = objPropInsert.initials;
                    prmSql = cmdSqlCommand.Parameters.Add("@uploadright", SqlDbType.Int);
                    prmSql.Value = objPropInsert.uploadright;
                    
                }
                // These sixteen are added after the branch for every condition, with eid going as
                // VarChar(200). With condition 2 the command carries 4 branch parameters plus
                // these 16, 20 in all; condition 1 gives 8 plus 16, 24 in all.
                prmSql = cmdSqlCommand.Parameters.Add("@EId", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.eid;
                prmSql = cmdSqlCommand.Parameters.Add("@Fname", SqlDbType.VarChar, 500);
                prmSql.Value = objPropInsert.firstName;
                prmSql = cmdSqlCommand.Parameters.Add("@Lname", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.lastName;
                prmSql = cmdSqlCommand.Parameters.Add("@Utype", SqlDbType.Int);
                prmSql.Value = objPropInsert.userType;
                // @desig is filled from department, so the parameter and property names differ.
                prmSql = cmdSqlCommand.Parameters.Add("@desig", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.department;
                prmSql = cmdSqlCommand.Parameters.Add("@Address", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.address;
                prmSql = cmdSqlCommand.Parameters.Add("@Gender", SqlDbType.Int);
                prmSql.Value = objPropInsert.gender;
                prmSql = cmdSqlCommand.Parameters.Add("@MaritalStatus", SqlDbType.Int);
                prmSql.Value = objPropInsert.maritalStatus;
                prmSql = cmdSqlCommand.Parameters.Add("@phone", SqlDbType.VarChar, 100);
                prmSql.Value = objPropInsert.phone;
                // @Dob is typed as SQL datetime, whose range is narrower than .NET DateTime, so a
                // dob left at DateTime.MinValue makes the call throw.
                prmSql = cmdSqlCommand.Parameters.Add("@Dob", SqlDbType.DateTime);
                prmSql.Value = objPropInsert.dob;
                prmSql = cmdSqlCommand.Parameters.Add("@Nationality", SqlDbType.VarChar, 500);
                prmSql.Value = objPropInsert.nationality;
                prmSql = cmdSqlCommand.Parameters.Add("@Email", SqlDbType.VarChar, 500);
                prmSql.Value = objPropInsert.eMail;
                prmSql = cmdSqlCommand.Parameters.Add("@Qualif", SqlDbType.VarChar, 50);
                prmSql.Value = objPropInsert.qualif;
                // @Contactperson uses the Text type and takes ePersonName.
                prmSql = cmdSqlCommand.Parameters.Add("@Contactperson", SqlDbType.Text);
                prmSql.Value = objPropInsert.ePersonName;
                // workstn feeds @workstation here, @type in BindGridView and @utype in
                // BindDeletedData.
                prmSql = cmdSqlCommand.Parameters.Add("@workstation", SqlDbType.Int);
                prmSql.Value = objPropInsert.workstn;

                prmSql = cmdSqlCommand.Parameters.Add("@UpdateUid", SqlDbType.Int);
                prmSql.Value = objPropInsert.updatedUID;

                // The int from InsertUserDetails is dropped, so failures reach the caller only as
                // exceptions.
                objDataComm.InsertUserDetails(cmdSqlCommand);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //For View
        public DataSet BindGridView(PropertyMain objProp)
        {
            DataSet dsUserEmp = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // condition 1 lists all employees with no parameters, and 2 lists them by workstn
                // passed as @type; only those two values pick a procedure.
                if (objProp.condition == 1)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_AllEmployee";
                }
                if (objProp.condition == 2)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_AllEmployee_WorkType";
                    prmSql = cmd.Parameters.Add("@type", SqlDbType.Int);
                    prmSql.Value = objProp.workstn;
                }
                dsUserEmp = objDataComm.Get(cmd);
                return dsUserEmp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet BindGridViewBySerch(PropertyMain objPropBind)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlParameter prms;
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_AllEmployee_BySearch";
                prms = cmd.Parameters.Add("@fname", SqlDbType.VarChar, 100);
                prms.Value = objPropBind.firstName;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet BindDeletedData(PropertyMain objProp)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_AllDeletedEmpl";
                prmSql = cmd.Parameters.Add("@utype", SqlDbType.Int);
                prmSql.Value = objProp.workstn;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //For Add Combo Box
        public DataSet BindWorkStation()
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // Takes no input; the DataSet holds whatever sp_SelWork returns.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_SelWork";
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet BindUserType()
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // Takes no input and runs sp_ddlcreateuser_test, returning its rows as they come.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_ddlcreateuser_test";
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //For Edit - Binging to controls
        public DataSet BindTextBox(PropertyMain objPropInsert)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // @Eid here is filled from employeeID, unlike DeleteEmployee and RestoreEmployee,
                // which fill @Eid from eid.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_SelOneEmp";
                prmSql = cmd.Parameters.Add("@Eid", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.employeeID;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet SelByUID(PropertyMain objPropInsert)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_sel_userid";
                prmSql = cmd.Parameters.Add("@uid", SqlDbType.VarChar, 200);
                prmSql.Value = objPropInsert.userid;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet BindUserMode(PropertyMain objProp)
        {
            DataSet dsRecord = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Bind_UserMode";
                prmSql = cmd.Parameters.Add("@umode", SqlDbType.VarChar, 100);
                prmSql.Value = objProp.userid;
                dsRecord = objDataComm.Get(cmd);
                return dsRecord;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataSet TotalTimeAndLineCount(PropertyMain objp)
        {
            DataSet ds=new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_TotalTimeAndLineCount";
                prmSql = cmd.Parameters.Add("@userid", SqlDbType.Int);
                prmSql.Value = objp.lid;
                ds = objDataComm.Get(cmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet CountOfAssigedJobs(PropertyMain objProp)
        {
            DataSet ds = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_countOfAssignedJobs";
                prmSql = cmd.Parameters.Add("@lid", SqlDbType.Int);
                prmSql.Value = objProp.lid;
                ds = objDataComm.Get(cmd);
                return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
