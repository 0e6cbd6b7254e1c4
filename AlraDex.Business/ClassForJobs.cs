/*
 * Builds stored-procedure SqlCommands from the property objects passed in, then hands each command
 * to one shared Generic instance to run. Query methods return the DataSet that Generic.Get
 * produces. Write methods call InsertUserDetails and return nothing. In several methods a
 * condition value on the input picks the procedure name and which parameters are bound.
 * jobFlowJobs, TemplateSelect and ChangeUserModeWhenSignouts store their command, parameter or
 * result in instance fields rather than locals, so an instance's fields hold whatever the last
 * such call built. Caught exceptions are rethrown to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;


using AlraDex.Data;
namespace AlraDex.Business
{
    public class ClassForJobs
    {
        /// <summary>
        /// The single executor for this class: the three select methods run their commands through
        /// its Get, and the write methods run theirs through its InsertUserDetails. No connection
        /// is opened here.
        /// </summary>
        Generic objDataComm = new Generic();    
        /// <summary>
        /// jobFlowJobs and TemplateSelect replace this command at the start of each call, so it
        /// only reflects the most recent of those calls.
        /// </summary>
        SqlCommand cmdSqlCommand1 = new SqlCommand();
        SqlCommand cmdSql = new SqlCommand();
        /// <summary>
        /// This parameter field is reassigned by jobFlowJobs, TemplateSelect and
        /// ChangeUserModeWhenSignouts. Two calls running at once on the same instance would
        /// therefore overwrite it for each other.
        /// </summary>
        SqlParameter prmSql1;
        SqlDataAdapter dAObj1 = new SqlDataAdapter();
        /// <summary>
        /// jobFlowJobs replaces this with a new DataSet and then with Get's result, so after a call
        /// it holds that call's result.
        /// </summary>
        DataSet SET1 = new DataSet();

        /// <summary>
        /// Lists jobs either by login type or by employee id, depending on objPropBind.condition.
        /// Each branch binds one Int parameter taken from userType or eid.
        /// </summary>
        public DataSet jobFlowJobs(PropertyMain objPropBind)
        {
            SET1 = new DataSet();
            cmdSqlCommand1 = new SqlCommand();
            prmSql1 = new SqlParameter();
            SqlDataAdapter dAObj1 = new SqlDataAdapter();
            try
            {
                // These checks are not chained with else. Whichever selectionClauses value
                // condition equals supplies the procedure name and its parameter. If condition
                // equals neither value, Get receives a command with no CommandText and no
                // parameters.
                if (objPropBind.condition == (int)ApplicationSettings.selectionClauses.SelectJobsByUserType)
                {
                    cmdSqlCommand1.CommandType = CommandType.StoredProcedure;
                    cmdSqlCommand1.CommandText = "sp_SelectJobs_ByUserType";
                    prmSql1 = cmdSqlCommand1.Parameters.Add("@logintype", SqlDbType.Int);
                    prmSql1.Value = objPropBind.userType;
                }
                if (objPropBind.condition == (int)ApplicationSettings.selectionClauses.SelectJobsByUserID)
                {
                    cmdSqlCommand1.CommandType = CommandType.StoredProcedure;
                    cmdSqlCommand1.CommandText  = "sp_SelectJobs_ByUserID";
                    prmSql1 = cmdSqlCommand1.Parameters.Add("@eid", SqlDbType.Int);
                    prmSql1.Value = objPropBind.eid;
                }
                SET1 = objDataComm.Get(cmdSqlCommand1);
                return SET1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Looks up a job's patient data by job number and lid. It uses only locals, so it does not
        /// touch the shared instance fields.
        /// </summary>
        public DataSet PatientInfoSelect(PropertyMain objPropBind)
        {
            DataSet Dset = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlParameter prm = new SqlParameter();
            SqlDataAdapter dAObj = new SqlDataAdapter();
            try
            {
                // The parameters are bound only when condition is PatientInfoselect. For any other
                // value the command reaches Get with no text set.
                if (objPropBind.condition == (int)ApplicationSettings.selectionClauses.PatientInfoselect)
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_PatientInfo_Selection";
                    prm = cmd.Parameters.Add("@jobno", SqlDbType.VarChar,100);
                    prm.Value = objPropBind.jobno ;
                    prm = cmd.Parameters.Add("@lid", SqlDbType.Int);
                    prm.Value = objPropBind.lid;
                }

                Dset = objDataComm.Get(cmd);
                return Dset;
            }
            catch (Exception objException)
            {
                throw objException;
            }

        }

        /// <summary>
        /// Fetches a template by name. It reuses the cmdSqlCommand1 and prmSql1 fields, but keeps
        /// its result in a local DataSet rather than SET1.
        /// </summary>
        public DataSet TemplateSelect(PropertyMain objPropBind)
        {
            DataSet SET = new DataSet();
            cmdSqlCommand1 = new SqlCommand();
            prmSql1 = new SqlParameter();
            SqlDataAdapter dAObj = new SqlDataAdapter();
            try
            {
                // TemplateNameselection is the only condition that sets a procedure. The template
                // name is sent as VarChar with size 100.
                if (objPropBind.condition == (int)ApplicationSettings.selectionClauses.TemplateNameselection)
                {
                    cmdSqlCommand1.CommandType = CommandType.StoredProcedure;
                    cmdSqlCommand1.CommandText = "sp_templateSelect";
                    prmSql1 = cmdSqlCommand1.Parameters.Add("@tempnam", SqlDbType.VarChar,100);
                    prmSql1.Value = objPropBind.templatename;
                }
                SET = objDataComm.Get(cmdSqlCommand1);
                return SET;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Updates a job's status. The branch is chosen from ApplicationSettings.operators, not
        /// selectionClauses. The JobpickingStatus path identifies the job by its job-number string,
        /// and every other value identifies it by the Int jlid.
        /// </summary>
        public void ChangeStatus(PropertyMain objPropInsert)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                
                SqlParameter prm;
                SqlDataAdapter dAObj = new SqlDataAdapter();
                cmd.CommandType = CommandType.StoredProcedure;
                if (objPropInsert.condition == (int)ApplicationSettings.operators.JobpickingStatus)
                {
                    cmd.CommandText = "sp_Status_change_whilePickingJobs";
                    prm = cmd.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                    prm.Value = objPropInsert.jobno;
                }
                else
                {
                    cmd.CommandText = "sp_changestatus";
                    prm = cmd.Parameters.Add("@jlid", SqlDbType.Int);
                    prm.Value = objPropInsert.jlid;
                }
                // Added after the if/else, so both procedures receive @uid (set from updatedUID)
                // as their second parameter.
                prm = cmd.Parameters.Add("@uid", SqlDbType.Int);
                prm.Value = objPropInsert.updatedUID;
                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Records a direct upload for a job together with its text statistics taken from
        /// objProbWd. Each count is converted with Convert.ToInt32 before it is bound.
        /// </summary>
        public void UploadingByAll(PropertyMain objPropInsert, propertyWord objProbWd)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {

                SqlParameter prm;
                SqlDataAdapter dAObj = new SqlDataAdapter();
                cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_direct_Uploading_byuser";
                    prm = cmd.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                    prm.Value = objPropInsert.jobno;
                
                // Parameter names differ from the property names: @lid carries updatedUID and
                // @umode carries userid.
                prm = cmd.Parameters.Add("@lid", SqlDbType.Int);
                prm.Value = objPropInsert.updatedUID;
                prm = cmd.Parameters.Add("@umode", SqlDbType.VarChar,100);
                prm.Value = objPropInsert.userid;
                prm = cmd.Parameters.Add("@charnospacecount", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intCharCount);
                prm = cmd.Parameters.Add("@CharWithSpace", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intCharWithSpace);
                prm = cmd.Parameters.Add("@lineCount", SqlDbType.Float);
                // The quotient is computed as a decimal, so a fractional result is kept. For
                // example, 110 words gives 10, and 25 words gives about 2.2727. The value is then
                // bound to a Float parameter.
                decimal wds = Convert.ToDecimal(objProbWd.intWordCount) / 11;
                prm.Value = wds;
                prm = cmd.Parameters.Add("@WordCount", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intWordCount);
                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void StatusChangeWhileUploading(PropertyMain objPropInsert, propertyWord objProbWd)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {

                SqlParameter prm;
                SqlDataAdapter dAObj = new SqlDataAdapter();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_statusChangeWhileUploading";
                    prm = cmd.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                    prm.Value = objPropInsert.jobno;

                prm = cmd.Parameters.Add("@lid", SqlDbType.Int);
                prm.Value = objPropInsert.updatedUID;
                prm = cmd.Parameters.Add("@charnospacecount", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intCharCount);
                prm = cmd.Parameters.Add("@CharWithSpace", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intCharWithSpace);
                prm = cmd.Parameters.Add("@lineCount", SqlDbType.Float);
                // The line count is derived the same way as in UploadingByAll. For example, 44
                // words gives 4.
                decimal wds = Convert.ToDecimal(objProbWd.intWordCount) / 11;
                prm.Value = wds;
                prm = cmd.Parameters.Add("@WordCount", SqlDbType.Int);
                prm.Value = Convert.ToInt32(objProbWd.intWordCount);
                objDataComm.InsertUserDetails(cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void QAJobsPick(PropertyMain objPropInsert)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {

                if (objPropInsert.condition == (int)ApplicationSettings.operators.Jobpicking)
                {
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends the user-mode string and lid to the sign-out procedure. The command itself is
        /// local, but the parameters are assigned through the shared prmSql1 field.
        /// </summary>
        public void ChangeUserModeWhenSignouts(PropertyMain objPropAssign)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_signout_usermodechange";
                prmSql1 = cmd.Parameters.Add("@Utype", SqlDbType.VarChar, 100);
                prmSql1.Value = objPropAssign.userid;
                prmSql1 = cmd.Parameters.Add("@lid", SqlDbType.Int);
                prmSql1.Value = objPropAssign.lid;

                objDataComm.InsertUserDetails(cmd);
            }

            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Writes patient details for a job from a TemplateClass. Its conditions field chooses
        /// between reinserting the record and updating it.
        /// </summary>
        public void insertPatientInfo(TemplateClass objPropString)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlParameter prm;
                SqlDataAdapter dAObj = new SqlDataAdapter();
                cmd.CommandType = CommandType.StoredProcedure;
                // The two checks are independent. If conditions matches neither operator value,
                // CommandText stays unset, yet all the parameters below are still added.
                if (objPropString.conditions == (int)ApplicationSettings.operators.Reinserting)
                {
                    cmd.CommandText = "sp_patientinfo_test";
                }
                if (objPropString.conditions == (int)ApplicationSettings.operators.UpdatingworkTimeJobs)
                {
                    cmd.CommandText = "sp_update_patientInfo";
                }
                // Both procedures receive an identical parameter list, bound in the same order
                // whichever branch ran. The eight dates come first, followed by the VarChar
                // identity and physician fields.
                prm = cmd.Parameters.Add("@dob", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfBirth;
                prm = cmd.Parameters.Add("@doinj", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfInjury;
                prm = cmd.Parameters.Add("@dot", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfTranscription;
                prm = cmd.Parameters.Add("@visit", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfVisit;
                prm = cmd.Parameters.Add("@admission", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfAdmission;
                prm = cmd.Parameters.Add("@dictation", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfDictation;
                prm = cmd.Parameters.Add("@discharge", SqlDbType.DateTime, 100);
                prm.Value = objPropString.DateOfDischarge;
                prm = cmd.Parameters.Add("@operation", SqlDbType.DateTime, 100);
                prm.Value = objPropString.dtDateOfOperation;
                prm = cmd.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                prm.Value = objPropString.jobno;
                prm = cmd.Parameters.Add("@subset", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strSubSet;
                prm = cmd.Parameters.Add("@pfnam", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strPatientFirstName1;
                prm = cmd.Parameters.Add("@plnam", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strPatientLastName1;
                prm = cmd.Parameters.Add("@pmnam", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strPatientMidName1;
                prm = cmd.Parameters.Add("@accnumber", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strAccNumber;
                prm = cmd.Parameters.Add("@ssn", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strSSN;
                prm = cmd.Parameters.Add("@roomno", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strRoomNumber;
                prm = cmd.Parameters.Add("@attnphy", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strAttendingPhysician;
                prm = cmd.Parameters.Add("@refphy", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strRefPhysician;
                prm = cmd.Parameters.Add("@mrNumber", SqlDbType.VarChar, 100);
                prm.Value = objPropString.strMRNumber;

                // The three Int parameters close the list: mtInitial, the template id tid, and
                // intLid bound as @lid.
                prm = cmd.Parameters.Add("@mtInitial", SqlDbType.Int);
                prm.Value = objPropString.mtInitial;
                prm = cmd.Parameters.Add("@tid", SqlDbType.Int);
                prm.Value = objPropString.tid;
                prm = cmd.Parameters.Add("@lid", SqlDbType.Int);
                prm.Value = objPropString.intLid;

                // Uses the same write path as the status methods. Nothing is returned, so the
                // caller learns of a failure only through the rethrown exception.
                objDataComm.InsertUserDetails(cmd);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
