/*
 * Builds performance report rows and patient demographic results by running stored procedures
 * through data-layer helpers. GetReport first asks one procedure for a total line count, then
 * reads the main report and fills the inherited list with numbered PerformenceReport_Properties
 * rows that all carry that total; the typed indexer reads them back. GetReportReader hands out the
 * same main report as an unread reader instead. GridViewExport and BindGridView both run the
 * demographic procedure with hospital, job, name and date-range filters, returning a reader and a
 * DataSet respectively.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using AlraDex.Data;

namespace AlraDex.Business
{
    public class PerformenceReport : CollectionBase
    {
        SqlCommand cmdSqlCommand = new SqlCommand();
        SqlDataAdapter dAObj = new SqlDataAdapter();
        Generic objDataComm = new Generic();
        DataPerformenceReport objReport = new DataPerformenceReport();
        SqlParameter prmSql;

        public IDataReader GridViewExport(string spName, string hospital, string jobno, string firstName, string lastname, DateTime dictation, DateTime dtDateOfDictation)
        {
            SqlCommand cmdSqlCommand = new SqlCommand();
            SqlParameter prmSql;
            IDataReader dReadeer = null;
            try
            {
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;
                cmdSqlCommand.CommandText = spName;

                // The comparison is exact and case-sensitive, so a name differing only in case
                // gets no parameters.
                if (spName == "sp_patient_demographic_report")
                {
                    prmSql = cmdSqlCommand.Parameters.Add("@hospital", SqlDbType.VarChar, 100);
                    prmSql.Value = hospital;

                    prmSql = cmdSqlCommand.Parameters.Add("@jobno", SqlDbType.VarChar, 100);
                    prmSql.Value = jobno;

                    prmSql = cmdSqlCommand.Parameters.Add("@firstname", SqlDbType.VarChar, 100);
                    prmSql.Value = firstName;

                    prmSql = cmdSqlCommand.Parameters.Add("@lastname", SqlDbType.VarChar, 100);
                    prmSql.Value = lastname;

                    prmSql = cmdSqlCommand.Parameters.Add("@dtFrom", SqlDbType.DateTime);
                    prmSql.Value = dictation;

                    prmSql = cmdSqlCommand.Parameters.Add("@dtTo", SqlDbType.DateTime);
                    prmSql.Value = dtDateOfDictation;


                }
                dReadeer = objDataComm.GetGridToExport(cmdSqlCommand);

                return dReadeer;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Fills the same six parameters as GridViewExport but takes them from two objects:
        /// hospital from objProp.company, job and names from objProp, and the date range from
        /// objTemp. Text parameters are declared 200 characters wide here, against 100 in
        /// GridViewExport. prmSql here is the class field, not a local.
        /// </summary>
        public DataSet BindGridView(PropertyMain objProp, TemplateClass objTemp)
        {
            // This empty DataSet is replaced by whatever Get returns.
            DataSet dSet = new DataSet();
            SqlCommand cmdSqlCommand = new SqlCommand();
            SqlDataAdapter dAObj = new SqlDataAdapter();
            try
            {
                cmdSqlCommand.CommandType = CommandType.StoredProcedure;
                cmdSqlCommand.CommandText = "sp_patient_demographic_report";

                prmSql = cmdSqlCommand.Parameters.Add("@hospital", SqlDbType.VarChar, 200);
                prmSql.Value = objProp.company;

                prmSql = cmdSqlCommand.Parameters.Add("@jobno", SqlDbType.VarChar, 200);
                prmSql.Value = objProp.jobno;

                prmSql = cmdSqlCommand.Parameters.Add("@firstname", SqlDbType.VarChar, 200);
                prmSql.Value = objProp.firstName;

                prmSql = cmdSqlCommand.Parameters.Add("@lastname", SqlDbType.VarChar, 200);
                prmSql.Value = objProp.lastName;

                prmSql = cmdSqlCommand.Parameters.Add("@dtFrom", SqlDbType.DateTime);
                prmSql.Value = objTemp.dictation;

                prmSql = cmdSqlCommand.Parameters.Add("@dtTo", SqlDbType.DateTime);
                prmSql.Value = objTemp.dtDateOfDictation;

                dSet = objDataComm.Get(cmdSqlCommand);
                return dSet;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the collection's contents with one row per record of the main report. The same
        /// filters go unchanged to both procedure calls, so the total and the rows come from the
        /// same selection.
        /// </summary>
        public void GetReport(string Process, string Users, string Clients, string Search, DateTime FromDate, DateTime ToDate, int mark)
        {
            IDataReader dr = null;
            IDataReader c = null;
            int count = 0;
            // Stays "0" when the count procedure returns no rows.
            string strLdtCount = "0";
            try
            {
                List.Clear();

                c = objReport.GetReportData("sp_Performancereport_Linecount", Process, Users, Clients, Search, FromDate, ToDate, mark);

                // If several rows come back, each overwrites the previous value, so the last row's
                // TotalLineCount is the one kept.
                while (c.Read())
                {
                    strLdtCount = c["TotalLineCount"].ToString();
                }
                // The count reader is closed before the second query opens its reader.
                c.Close();

                dr = objReport.GetReportData("sp_Performancereport", Process, Users, Clients, Search, FromDate, ToDate, mark);
                count = 0;
                while (dr.Read())
                {
                    // SrNo is the 1-based position in the procedure's result order: the third row
                    // read gets 3.
                    count += 1;
                    PerformenceReport_Properties objProp = new PerformenceReport_Properties();

                    objProp.SrNo = count;
                    objProp.UserID = dr["UserID"].ToString();
                    objProp.Name = dr["Name"].ToString();
                    objProp.Usermode = dr["Usermode"].ToString();
                    objProp.JobNo = dr["JobNo"].ToString();
                    objProp.FinalFileName = dr["FinalFileName"].ToString();
                    objProp.Department = dr["Department"].ToString();
                    objProp.LineCount = dr["LineCount"].ToString();
                    objProp.LPD = dr["LPD"].ToString();
                    objProp.Accuracy = dr["Accuracy"].ToString();
                    objProp.CriticalError = dr["CriticalError"].ToString();
                    objProp.NonCriticalErr = dr["NonCriticalErr"].ToString();
                    objProp.BlankErr = dr["BlankErr"].ToString();
                    objProp.OmissionErr = dr["OmissionErr"].ToString();
                    objProp.StartTime = dr["StartTime"].ToString();
                    objProp.EndTime = dr["EndTime"].ToString();
                    objProp.Timetaken = dr["Timetaken"].ToString();
                    objProp.Feedback = dr["Feedback"].ToString();
                    objProp.Dictator = dr["Dictator"].ToString();
                    // Every row carries the same total; a count of "1250" appears on all rows
                    // alike.
                    objProp.TotalLineCount = strLdtCount;

                    List.Add(objProp);
                }

                dr.Close();
            }
            catch (Exception ex)
            {
                // Whichever readers were opened are closed before the exception is passed up; the
                // list keeps any rows added before the failure.
                if (c != null) c.Close();
                if (dr != null) dr.Close();
                throw ex;
            }

        }

        /// <summary>
        /// Indexes outside 0 to Count-1 throw from the inner list. Items are cast back to
        /// PerformenceReport_Properties, the only type GetReport adds.
        /// </summary>
        public new PerformenceReport_Properties this[int Index]
        {
            get
            {
                return ((PerformenceReport_Properties)(List[Index]));
            }
        }

        /// <summary>
        /// Runs the same main procedure with the same filters as GetReport, but without the
        /// line-count query, numbering or list filling; the caller reads and closes the reader.
        /// </summary>
        public IDataReader GetReportReader(string Process, string Users, string Clients, string Search, DateTime FromDate, DateTime ToDate, int mark)
        {
            IDataReader dr = null;
            dr = objReport.GetReportData("sp_Performancereport", Process, Users, Clients, Search, FromDate, ToDate, mark);
            return dr;

        }

    }

    /// <summary>
    /// One report row. Apart from SrNo, every value is the ToString of a reader column, so numbers
    /// and dates arrive already formatted as text and a DBNull column becomes an empty string.
    /// </summary>
    public class PerformenceReport_Properties
    {
        private int IntSrNo;
        private string strUserID;
        private string strName;
        private string strUsermode;
        private string strJobNo;
        private string strFinalFileName;
        private string strDepartment;
        private string strLineCount;
        private string strLPD;
        private string strAccuracy;
        private string strCriticalError;
        private string strNonCriticalErr;
        private string strBlankErr;
        private string strOmissionErr;
        private string strStartTime;
        private string strEndTime;
        private string strTimetaken;
        private string strFeedback;
        private string strDictator;
        private string strTotalLineCount;


        public int SrNo { get { return IntSrNo; } set { IntSrNo = value; } }
        public string UserID { get { return strUserID; } set { strUserID = value; } }
        public string Name { get { return strName; } set { strName = value; } }
        public string Usermode { get { return strUsermode; } set { strUsermode = value; } }
        public string JobNo { get { return strJobNo; } set { strJobNo = value; } }
        public string FinalFileName { get { return strFinalFileName; } set { strFinalFileName = value; } }
        public string Department { get { return strDepartment; } set { strDepartment = value; } }
        public string LineCount { get { return strLineCount; } set { strLineCount = value; } }
        public string LPD { get { return strLPD; } set { strLPD = value; } }
        public string Accuracy { get { return strAccuracy; } set { strAccuracy = value; } }
        public string CriticalError { get { return strCriticalError; } set { strCriticalError = value; } }
        public string NonCriticalErr { get { return strNonCriticalErr; } set { strNonCriticalErr = value; } }
        public string BlankErr { get { return strBlankErr; } set { strBlankErr = value; } }
        public string OmissionErr { get { return strOmissionErr; } set { strOmissionErr = value; } }
        public string StartTime { get { return strStartTime; } set { strStartTime = value; } }
        public string EndTime { get { return strEndTime; } set { strEndTime = value; } }
        public string Timetaken { get { return strTimetaken; } set { strTimetaken = value; } }
        public string Feedback { get { return strFeedback; } set { strFeedback = value; } }
        public string Dictator { get { return strDictator; } set { strDictator = value; } }
        public string TotalLineCount { get { return strTotalLineCount; } set { strTotalLineCount = value; } }

    }



}
