/*
 * Runs the application's stored procedures for clients, client users (departments), doctors,
 * passwords and grid exports. Each method builds a fresh SqlCommand of type StoredProcedure and
 * fills named parameters from a PropertyMain, a TemplateClass or plain arguments. It then hands
 * the command to the shared Generic instance: InsertUserDetails for writes (some methods return
 * its int result), Get for a DataSet, or GetGridToExport for an IDataReader. The rtncode and
 * condition flags on the input object choose which procedure runs and which fields are sent. Every
 * catch block rethrows, so database errors reach the caller.
 */
using System;
using AlraDex.Data;
using System.Data.SqlClient;
using System.Data;
namespace AlraDex.Business
{
    /// <summary>
    /// Holds no state besides objDataComm, so the methods are independent and can be called in any
    /// order; what the database ends up holding depends on the stored procedures each one runs.
    /// </summary>
    public class CreateClient
    {
        /// <summary>
        /// One Generic instance per CreateClient, shared by every method. Commands are built here
        /// without a connection and all execution goes through this object.
        /// </summary>
        Generic objDataComm = new Generic();//object for class Generic in AlraDex.
        
              
        
        //after change password DB Action
        public int changePassword(TemplateClass objPropInsert)
        {
            // Builds the password-change call from a TemplateClass rather than PropertyMain and
            // returns whatever int InsertUserDetails yields, so callers can branch on the
            // procedure's outcome.
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlDataAdapter da = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_changepassword";
                // The user key and the client IP go with both passwords, so the procedure gets
                // everything it needs in one call; any check of the old password happens inside
                // sp_changepassword, not here.
                SqlParameter par = cmd.Parameters.Add("@uid", SqlDbType.Int);
                par.Value = objPropInsert.uid;

                par = cmd.Parameters.Add("@newpwd", SqlDbType.VarChar, 100);
                par.Value = objPropInsert.newPwd;

                par = cmd.Parameters.Add("@oldpwd", SqlDbType.VarChar, 100);
                par.Value = objPropInsert.oldpwd;

                par = cmd.Parameters.Add("@ip", SqlDbType.VarChar, 100);
                par.Value = objPropInsert.ipAddress;

                int id = objDataComm.InsertUserDetails(cmd);
                return id;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }




        //New ID generate for both accountID and abbreviation ID
        public void insertnewID(PropertyMain objPropInsert)
        {
            // One method serves two ID kinds: rtncode picks the procedure, and both branches bind
            // a single parameter under the same name @id.
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlDataAdapter da = new SqlDataAdapter();

                #region AccountID
                cmd.CommandType = CommandType.StoredProcedure;


                // rtncode 1 sends accountid1 to sp_new_accountId; for example, rtncode = 1 with
                // accountid1 = "A10" runs that procedure with @id = "A10".
                if (objPropInsert.rtncode == 1)
                {

                    cmd.CommandText = "sp_new_accountId";
                    SqlParameter par = cmd.Parameters.Add("@id", SqlDbType.VarChar);
                    par.Value = objPropInsert.accountid1;
                }
                #endregion

                #region abbreviation ID
                // rtncode 2 sends abbreviation1 to sp_new_abbreviationId instead; because the
                // checks are separate ifs on one value, at most one branch fires.
                if (objPropInsert.rtncode == 2)
                {

                    cmd.CommandText = "sp_new_abbreviationId";
                    SqlParameter par = cmd.Parameters.Add("@id", SqlDbType.VarChar);
                    par.Value = objPropInsert.abbreviation1;
                }
                #endregion region



                // The int result of InsertUserDetails is discarded, so callers learn of a problem
                // only through an exception.
                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        //Insert Doctors 
        public void insertDoctorDetails(PropertyMain objPropInsertdOC)
        {
            // rtncode 1 means edit an existing doctor, and any other value means add a new one;
            // the two branches send different key sets.
            try
            {
                SqlDataAdapter da = new SqlDataAdapter();
                SqlCommand cmd = new SqlCommand();

                cmd.CommandType = CommandType.StoredProcedure;

                if (objPropInsertdOC.rtncode == 1)
                {
                    // The update path identifies the doctor row by cumid and also sends the owning
                    // cuid. It does not send @uid, so the editing user is not recorded through
                    // this call.
                    cmd.CommandText = "sp_update_doctors";
                    SqlParameter par2 = cmd.Parameters.Add("@cumid", SqlDbType.Int);
                    par2.Value = objPropInsertdOC.cumid;

                    par2 = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                    par2.Value = objPropInsertdOC.cuid;

                    par2 = cmd.Parameters.Add("@fname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.firstName;

                    par2 = cmd.Parameters.Add("@lname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.lastName;

                    par2 = cmd.Parameters.Add("@mname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.middlename;

                    par2 = cmd.Parameters.Add("@desig", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.designationcp;

                    par2 = cmd.Parameters.Add("@mpn", SqlDbType.VarChar, 100);
                    par2.Value = objPropInsertdOC.mpnNumber;

                }

                else
                {
                    // The add path has no cumid, since the row does not exist yet. It sends the
                    // owning client user cuid plus updatedUID as @uid.
                    cmd.CommandText = "sp_AddDoctors";
                    // Names and designation go as VarChar(200) and the mpn number as VarChar(100);
                    // longer values are limited by these declared sizes before they reach the
                    // procedure.
                    SqlParameter par2 = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                    par2.Value = objPropInsertdOC.cuid;

                    par2 = cmd.Parameters.Add("@fname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.firstName;

                    par2 = cmd.Parameters.Add("@lname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.lastName;

                    par2 = cmd.Parameters.Add("@mname", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.middlename;

                    par2 = cmd.Parameters.Add("@desig", SqlDbType.VarChar, 200);
                    par2.Value = objPropInsertdOC.designationcp;

                    par2 = cmd.Parameters.Add("@mpn", SqlDbType.VarChar, 100);
                    par2.Value = objPropInsertdOC.mpnNumber;

                    par2 = cmd.Parameters.Add("@uid", SqlDbType.Int);
                    par2.Value = objPropInsertdOC.updatedUID;


                }
                objDataComm.InsertUserDetails(cmd);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //bind Departments /only database calling
        public DataSet BindDepartment(PropertyMain objPropBind)
        {
            // Lists departments and doctors for one company name passed as @company VarChar(100).
            DataSet bindDepartments = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlParameter par;

            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Department_Doctors";

                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
                par.Value = objPropBind.company;

                // The same command, parameters intact, is passed first to InsertUserDetails and
                // then to Get, so sp_Department_Doctors is executed twice; only the DataSet from
                // Get is returned.
                objDataComm.InsertUserDetails(cmd);
                bindDepartments = objDataComm.Get(cmd);
                return bindDepartments;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //action to bind dataset


        public DataSet AllUserUserIdPassword(PropertyMain objPropInsert)
        {
            // Returns the user IDs and passwords of the users under one hospital, selected by cid.
            DataSet dsIdPass = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlParameter par;
            SqlCommand cmd1 = new SqlCommand();

            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_showUserIdPassword_UnderHospitals";

                par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                par.Value = objPropInsert.cid;

                // Get returns the DataSet the caller receives; the empty DataSet created above is
                // replaced and serves only as the initial value.
                dsIdPass = objDataComm.Get(cmd);
                return dsIdPass;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same listing as AllUserUserIdPassword but through sp_showUserIdPassword with no
        /// parameters, so the result is not narrowed to one cid.
        /// </summary>
        public DataSet AllUsersUnderHospital()
        {
            DataSet dsIdPass = new DataSet();
            SqlCommand cmd = new SqlCommand();

            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_showUserIdPassword";

                dsIdPass = objDataComm.Get(cmd);
                return dsIdPass;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //to bind grid view
        public DataSet BindClient()
        {
            // Fills the client and doctor grid through sp_Client_Doctors with no parameters.
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Client_Doctors ";

                

                insertChildData = objDataComm.Get(cmd);
                return insertChildData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //stored proceduer call for insert
        public void insertCreateClient(PropertyMain objPropInsert)
        {
            // Creates a client through one procedure call that carries company, contact, file
            // settings, paths, login and first department together.
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlParameter par;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Insert_Client_User_Login";



                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.company;

                // rtncode and condition are passed through as plain ints for the procedure to act
                // on; this method does not branch on them itself.
                par = cmd.Parameters.Add("@rtncode", SqlDbType.Int);
                par.Value = objPropInsert.rtncode;

                par = cmd.Parameters.Add("@condition", SqlDbType.Int);
                par.Value = objPropInsert.condition;

                // createNewCompany and createNewAuthor travel as @WdCompany and @WdAuthor
                // alongside the regular company name.
                par = cmd.Parameters.Add("@WdCompany", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.createNewCompany;

                par = cmd.Parameters.Add("@WdAuthor", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.createNewAuthor;


                par = cmd.Parameters.Add("@addrs", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.address;

                 par = cmd.Parameters.Add("@contactp", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.ePersonName;

                par = cmd.Parameters.Add("@desigcp", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.designationcp;
                

                par = cmd.Parameters.Add("@phone", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.phone;

                par = cmd.Parameters.Add("@fax", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.fax;

                par = cmd.Parameters.Add("@email", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.eMail;
                
                // linecount is sent as @lcmode and fileformat as @fileformat, both Int.
                par = cmd.Parameters.Add("@lcmode", SqlDbType.Int);
                par.Value = objPropInsert.linecount;
                
                par = cmd.Parameters.Add("@fileformat", SqlDbType.Int);
                par.Value = objPropInsert.fileformat;
                
                par = cmd.Parameters.Add("@vpath", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.voicepath;

                par = cmd.Parameters.Add("@upath", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.uploadpath;

                par = cmd.Parameters.Add("@updateduid", SqlDbType.Int);
                par.Value = objPropInsert.updatedUID;

                // The login goes as VarChar(50), narrower than the 200 used for the other text
                // fields.
                par = cmd.Parameters.Add("@login", SqlDbType.VarChar, 50);
                par.Value = objPropInsert.userid;

                // eid, shortname and department go with the client, so the first client user is
                // described in the same call.
                par = cmd.Parameters.Add("@eid", SqlDbType.Int);
                par.Value = objPropInsert.eid;

                par = cmd.Parameters.Add("@sname", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.shortname;

                par = cmd.Parameters.Add("@department", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.department;

                // This reads ipaddress on PropertyMain, while changePassword reads ipAddress on
                // TemplateClass.
                par = cmd.Parameters.Add("@ip", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.ipaddress;



                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Returns the full client list from sp_all_client2 for the main grid, with no filter.
        /// </summary>
        public DataSet BindGridView()
        {
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_all_client2";


                insertChildData = objDataComm.Get(cmd);
                return insertChildData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists clients that have been removed, for the restore grid; restoreClient with condition
        /// other than 1 brings one of them back by cid.
        /// </summary>
        public DataSet gvRestoreBind()
        {
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_all_delete_clients ";

                insertChildData = objDataComm.Get(cmd);
                return insertChildData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //restore gird for departments!!
        public DataSet gvRestoreBindForDepartments(PropertyMain objPropInsert)
        {
            // The restore grid for departments is scoped by company name, unlike gvRestoreBind
            // which takes no parameter.
            SqlParameter par;
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.CommandText = "sp_select_deleted_Departments";

                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
                par.Value = objPropInsert.company;
                insertChildData = objDataComm.Get(cmd);
                return insertChildData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataSet NumberOfDeptNChildGrid(PropertyMain objPropInsert)
        {
            SqlParameter par;
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.CommandText = "sp_Number_Department";

                par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                par.Value = objPropInsert.cid;
                insertChildData = objDataComm.Get(cmd);
                return insertChildData;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public DataSet GridViewDoctor()
        {
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_all_doctors";

                insertChildData = objDataComm.Get(cmd);
                return insertChildData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataSet BindGridViewChild(PropertyMain objPropInsert)
        {
            // Chooses the query from two flags. rtncode 2 or 1 wins and returns at once; otherwise
            // condition picks among three department queries, which run at the end.
            SqlParameter par;
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                // condition 1 prepares sp_Departments_ByAdd with @cid. This setup is overwritten
                // if rtncode then matches 1 or 2.
                if (objPropInsert.condition == 1)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    
                    cmd.CommandText = "sp_Departments_ByAdd";
                    par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                    par.Value = objPropInsert.cid;
                }

                //display of the doctors and departments
                if (objPropInsert.rtncode == 2)
                {
                    // Clear drops the @cid that the condition-1 branch may have added, so
                    // sp_all_doctors gets only @cuid. For example, condition = 1 with rtncode = 2
                    // runs sp_all_doctors with @cuid alone.
                    cmd.Parameters.Clear();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_all_doctors";

                    par = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                    par.Value = objPropInsert.cuid;

                    // Returns here, so rtncode 2 skips every condition branch below.
                    insertChildData = objDataComm.Get(cmd);
                    return insertChildData;

                }

                if (objPropInsert.rtncode == 1)
                {
                    // Clearing is needed for the same reason. For example, condition = 1 with
                    // rtncode = 1 ends with one @cid bound to sp_Number_Department, not two.
                    cmd.Parameters.Clear();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_Number_Department";
               
                    par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                    par.Value = objPropInsert.cid;

                    insertChildData = objDataComm.Get(cmd);
                    return insertChildData;

                }




                // Reached only when rtncode is neither 1 nor 2. condition 0 selects departments by
                // company name; 0, 1 and 100 are exclusive, so no clear is needed among these
                // branches.
                if (objPropInsert.condition == 0)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_all_Departments";


                    par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 200);
                    par.Value = objPropInsert.company;


                }
                // condition 100 selects a hospital's departments by cuid.
                if (objPropInsert.condition == 100)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_Departments_hospital";

                    par = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                    par.Value = objPropInsert.cuid;

                }
                // Runs whatever the condition branches left in cmd. For example, condition = 1
                // with rtncode = 0 executes sp_Departments_ByAdd with @cid.
                insertChildData = objDataComm.Get(cmd);
                return insertChildData;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //doctors edit
        public DataSet DoctorsEdit(PropertyMain objPropInsert)
        {
            // Loads a single doctor by cumid to fill the edit form; the same key identifies the
            // row when insertDoctorDetails runs with rtncode 1.
            SqlParameter par;
            DataSet insertChildData = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_select_doctor";

                par = cmd.Parameters.Add("@cumid", SqlDbType.Int);
                par.Value = objPropInsert.cumid;

                insertChildData = objDataComm.Get(cmd);
                return insertChildData;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Loads one client by cid, whose values fill the client edit fields.
        /// </summary>
        public DataSet BindTextBox(PropertyMain objPropInsert)
        {
            SqlParameter par;
            DataSet select = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Select_client";

                par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                par.Value = objPropInsert.cid;

                select = objDataComm.Get(cmd);
                return select;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        //sp for update
        public void updateCreateClient(PropertyMain objPropInsert)
        {
            // Updates a client keyed by cid. It sends the same contact and file fields as
            // insertCreateClient but not @login, @eid, @sname, @department or @ip, so the
            // procedure gets no values for those here.
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlParameter par;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_CLIENT_UPDATE";


                // rtncode and condition are forwarded to sp_CLIENT_UPDATE unchanged; any branching
                // on them happens in the procedure.
                par = cmd.Parameters.Add("@rtncode", SqlDbType.Int);
                par.Value = objPropInsert.rtncode;


                par = cmd.Parameters.Add("@condition", SqlDbType.Int);
                par.Value = objPropInsert.condition;


                par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                par.Value = objPropInsert.cid;

                par = cmd.Parameters.Add("@WdCompany", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.createNewCompany;

                par = cmd.Parameters.Add("@WdAuthor", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.createNewAuthor;

                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.company;


                par = cmd.Parameters.Add("@addrs", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.address;



                par = cmd.Parameters.Add("@contactp", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.ePersonName;

                par = cmd.Parameters.Add("@desigcp", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.designationcp;

                par = cmd.Parameters.Add("@phone", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.phone;

                par = cmd.Parameters.Add("@fax", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.fax;

                par = cmd.Parameters.Add("@email", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.eMail;


                par = cmd.Parameters.Add("@lcmode", SqlDbType.Int);
                par.Value = objPropInsert.linecount;


                par = cmd.Parameters.Add("@vpath", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.voicepath;

                par = cmd.Parameters.Add("@upath", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.uploadpath;


                par = cmd.Parameters.Add("@updateduid", SqlDbType.Int);
                par.Value = objPropInsert.updatedUID;

                // Parameters are bound by name on a stored-procedure command, so the order they
                // are added in (fileformat last here, after updateduid) does not have to match
                // insertCreateClient.
                par = cmd.Parameters.Add("@fileformat", SqlDbType.Int);
                par.Value = objPropInsert.fileformat;

                objDataComm.InsertUserDetails(cmd);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        //for Delete the rowr in client user + login using scope identity..
        //this function is for the client user 
        public int deleteClientuser(PropertyMain objPropInsert)
        {
            // The command is created before the try so both branches fill the same object; the
            // chosen procedure's InsertUserDetails result is returned.
            SqlCommand cmd = new SqlCommand();


            try
            {
                SqlParameter par;
                int id;
                // rtncode 1 removes a doctor by cumid; any other value removes a client user by
                // cuid.
                if (objPropInsert.rtncode == 1)
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandText = "sp_delete_doctor";

                    par = cmd.Parameters.Add("@cumid", SqlDbType.Int);                 
                    par.Value = objPropInsert.cumid;

                   // id is assigned in both branches, which the compiler requires before the
                   // return below.
                   id = objDataComm.InsertUserDetails(cmd);
                }
                else
                {
                    SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.CommandText = "sp_delete_clientuser";

                    par = cmd.Parameters.Add("@cuid", SqlDbType.Int);                 
                    par.Value = objPropInsert.cuid;

                   id = objDataComm.InsertUserDetails(cmd);

                }
                return id;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //delete for the main client with login and dept..
        public int deleteClient(PropertyMain objPropInsert)
        {
            // Removing a main client runs sp_status_update by cid. gvRestoreBind lists the clients
            // affected and restoreClient reverses it.
            SqlCommand cmd = new SqlCommand();


            try
            {
                SqlParameter par;
                int id;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.CommandText = "sp_status_update";

                par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                par.Value = objPropInsert.cid;

                // Returns the int from InsertUserDetails so the caller can act on the outcome.
                id = objDataComm.InsertUserDetails(cmd);
                return id;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        public void restoreClient(PropertyMain objPropInsert1)
        {

            SqlCommand cmd = new SqlCommand();


            try
            {

                SqlParameter par;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;


                // condition 1 restores a client user by cuid; any other value restores a whole
                // client by cid.
                if (objPropInsert1.condition == 1)
                {
                    cmd.CommandText = "sp_Restore_ClientsUsers";

                   par = cmd.Parameters.Add("@cuid", SqlDbType.Int);                 
                    par.Value = objPropInsert1.cuid;
                }
                else
                {
                    cmd.CommandText = "sp_Restore_Clients ";
                    par = cmd.Parameters.Add("@cid", SqlDbType.Int);
                    par.Value = objPropInsert1.cid;
                }

          
                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }





        //frm client use
        public void Addclientuser(PropertyMain objPropInsert)
        {
            // Adds a department as a client user together with its login, password, IP and the
            // updating user's ID.
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlParameter par;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_adding_departments";





                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.company;

                par = cmd.Parameters.Add("@sname", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.shortname;

                par = cmd.Parameters.Add("@department", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.department;

                par = cmd.Parameters.Add("@login", SqlDbType.VarChar, 50);
                par.Value = objPropInsert.userid;

                par = cmd.Parameters.Add("@pwd", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.password;

                par = cmd.Parameters.Add("@ip", SqlDbType.VarChar, 200);
                par.Value = objPropInsert.ipaddress;

                par = cmd.Parameters.Add("@updateduid", SqlDbType.Int);
                par.Value = objPropInsert.updatedUID;



                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                // The message is compared as exact text, including the embedded \r\n separators,
                // so any change in wording or spacing stops a match.
                if (ex.Message == "Violation of UNIQUE KEY constraint 'UQ_login_userid'. Cannot insert duplicate key in object 'Login'.The statement has been terminated.")
                {
                    // Each matched message rethrows the same exception, and so does the
                    // fall-through throw at the end, so every failure reaches the caller whatever
                    // its text.
                    throw ex;
                }
                if (ex.Message == "Violation of UNIQUE KEY constraint 'UN_clientuser_cid_department'. Cannot insert duplicate key in object 'ClientUser'.\r\nViolation of UNIQUE KEY constraint 'UN_login_refid_reftable'. Cannot insert duplicate key in object 'Login'.\r\nThe statement has been terminated.\r\nThe statement has been terminated.")
                {
                    throw ex;
                }
                if (ex.Message == "Violation of UNIQUE KEY constraint 'UQ_clientuser_shortname'. Cannot insert duplicate key in object 'ClientUser'.\r\nViolation of UNIQUE KEY constraint 'UN_login_refid_reftable'. Cannot insert duplicate key in object 'Login'.\r\nThe statement has been terminated.\r\nThe statement has been terminated.")
                {
                    throw ex;
                }
                throw ex;
            }

        }


        //frm client use update on 13/sep/07
        public void updateuserClient(PropertyMain objPropInsert)
        {
            try
            {
                // The inner catch rethrows and the outer finally is empty, so errors pass to the
                // caller as in the other methods.
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_update_clientuserX";



                    // The client user is keyed by cuid. Short name, department, login and password
                    // are sent with the dates as they are.
                    SqlParameter par = cmd.Parameters.Add("@sname", SqlDbType.VarChar, 200);
                    par.Value = objPropInsert.shortname;

                    par = cmd.Parameters.Add("@department", SqlDbType.VarChar, 200);
                    par.Value = objPropInsert.department;

                    par = cmd.Parameters.Add("@login", SqlDbType.VarChar, 50);
                    par.Value = objPropInsert.userid;

                    par = cmd.Parameters.Add("@pwd", SqlDbType.VarChar, 200);
                    par.Value = objPropInsert.password;

                    par = cmd.Parameters.Add("@cuid", SqlDbType.Int);
                    par.Value = objPropInsert.cuid;

                    // createdate and updatedate go as DateTime parameters exactly as set on the
                    // input object; nothing is filled in here.
                    par = cmd.Parameters.Add("@cdate", SqlDbType.DateTime);
                    par.Value = objPropInsert.createdate;

                    par = cmd.Parameters.Add("@udate", SqlDbType.DateTime);
                    par.Value = objPropInsert.updatedate;


                    objDataComm.InsertUserDetails(cmd);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            finally
            {
            }

        }


        //bind department dataset
        public DataSet BindGridViewBySerch(PropertyMain objPropBind)
        {
            // Searches clients by company text through sp_Company_BySearch, returning a DataSet
            // for the grid.
            DataSet bindDepartments = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlParameter par;

            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter();

            try
            {

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_Company_BySearch";

                par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
                par.Value = objPropBind.company;

                bindDepartments = objDataComm.Get(cmd);
                return bindDepartments;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

      


        /// <summary>
        /// The procedure name picks which parameters are bound, and the two strings change roles by
        /// procedure: parameter is the main filter and parameter1 is the second value where one is
        /// needed.
        /// </summary>
        public IDataReader GridViewExport(string spName, string parameter, string parameter1)
        {

            SqlCommand cmd = new SqlCommand();
            SqlParameter par;
            IDataReader s = null;
            try
            {

                cmd.CommandType = CommandType.StoredProcedure;


                // spName is used as given for the command text; the branches below only decide
                // which parameters accompany it.
                cmd.CommandText = spName;

                // For the company export only parameter is used, as @company VarChar(100);
                // parameter1 is ignored.
                if (spName == "sp_Company_BySearch_Export")
                {
                    par = cmd.Parameters.Add("@company", SqlDbType.VarChar, 100);
                    par.Value = parameter;

                }
                else if (spName == "sp_AllEmployee_BySearch_Export")
                {
                    // For the employee export parameter becomes @fname and parameter1 becomes
                    // @worktype.
                    par = cmd.Parameters.Add("@fname", SqlDbType.VarChar, 100);
                    par.Value = parameter;
                    par = cmd.Parameters.Add("@worktype", SqlDbType.VarChar, 100);
                    par.Value = parameter1;


                }
                else if (spName == "sp_Assign_EmployeeBySearch")
                {
                    // Here the roles reverse: parameter1 becomes @uid and parameter becomes
                    // @umode. For example, ("sp_Assign_EmployeeBySearch", "2", "15") binds @uid =
                    // "15" and @umode = "2".
                    par = cmd.Parameters.Add("@uid", SqlDbType.VarChar, 100);
                    par.Value = parameter1;

                    par = cmd.Parameters.Add("@umode", SqlDbType.VarChar, 100);
                    par.Value = parameter;

                }
                else if (spName == "sp_ListWaitingJobsExport")
                {
                    // The waiting-jobs export uses only parameter, as @jobno.
                    par = cmd.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                    par.Value = parameter;
                    
                }


                // Any other spName falls through with no parameters bound. The IDataReader is
                // returned straight to the caller, and since IDataReader is IDisposable, disposing
                // it falls to the caller.
                s = objDataComm.GetGridToExport(cmd);
                return s;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Every procedure name receives the same six parameters, so spName must be a procedure
        /// that accepts all of them.
        /// </summary>
        public IDataReader JobflowGridViewExport(string spName, int status_Export, int EID_Export, string Jobno_Export, int mark_Export, int cid_Export, int cuid_Export)
        {

            SqlCommand cmd = new SqlCommand();
            SqlParameter par;
            IDataReader s = null;
            try
            {

                cmd.CommandType = CommandType.StoredProcedure;


                cmd.CommandText = spName;


                // The size 0 given to the Int parameters has no effect, because SqlDbType.Int is
                // fixed-length.
                par = cmd.Parameters.Add("@status", SqlDbType.Int, 0);
                par.Value = status_Export;


                // EID, cid and cuid arrive as ints but are bound as VarChar(100) text via
                // Convert.ToString; for example, EID_Export = 42 is sent as "42".
                par = cmd.Parameters.Add("@EID", SqlDbType.VarChar, 100);
                par.Value = Convert.ToString(EID_Export);

                par = cmd.Parameters.Add("@Jobno", SqlDbType.VarChar, 100);
                par.Value = Jobno_Export;

                par = cmd.Parameters.Add("@mark", SqlDbType.Int, 0);
                par.Value = mark_Export;


                par = cmd.Parameters.Add("@cid", SqlDbType.VarChar, 100);
                par.Value = Convert.ToString(cid_Export);

                par = cmd.Parameters.Add("@cuid", SqlDbType.VarChar, 100);
                par.Value = Convert.ToString(cuid_Export);

                // As in GridViewExport, the reader from GetGridToExport is handed directly to the
                // caller, who must dispose it.
                s = objDataComm.GetGridToExport(cmd);
                return s;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }












    }
}
