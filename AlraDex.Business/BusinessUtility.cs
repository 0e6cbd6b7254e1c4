/*
 * Builds the name of a .doc file from a base name and a mode string. Modes First, MT and QA only
 * add a prefix naming the next stage. Every other mode, including Sup, both upload modes and any
 * unknown value, treats the base name as a job number and fetches that job's record through
 * sp_SelFinalFileUploadFormat. It then joins the record's fields with underscores, reorders dates
 * with the local DateConverter, and cleans and camel-cases name fields by chaining three
 * CommonUtility helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace AlraDex.Business
{
    public class BusinessUtility
    {
        /// <summary>
        /// The prefix is one stage ahead of the mode: renamedFileName("1234", "MT") gives
        /// "QA_1234.doc", and "First" gives "MT_1234.doc". Matching is exact and case-sensitive, so
        /// "mt" falls to the default branch.
        /// </summary>
        public string renamedFileName(string fileName, string userMode)
        {
            switch (userMode)
            {
                case "MT":
                    return getQAFileName(fileName);

                case "QA":
                    return getSupFileName(fileName);

                case "Sup":
                    return finalFileName(fileName);

                case "First":
                    return getMTFileName(fileName);

                case "MT Upload":
                    return finalFileName(fileName);

                case "QA Upload":
                    return finalFileName(fileName);

                default:
                    return finalFileName(fileName);
            }
        }

        private string getMTFileName(string fileName)
        {
            fileName = "MT_" + fileName + ".doc";
            return fileName;
        }


        private string getQAFileName(string fileName)
        {
            fileName = "QA_" + fileName + ".doc";
            return fileName;
        }

        private string getSupFileName(string fileName)
        {
            fileName = "Sup_" + fileName + ".doc";
            return fileName;
        }

        private string finalFileName(string fileName)
        {
            try
            {
                DataSet dsGetFileFormat = new DataSet();
                dsGetFileFormat = GetDataForFinalFileName(fileName);
                // Fields are used only when exactly one row comes back. With none or several, the
                // job number is kept and only ".doc" is appended.
                if (dsGetFileFormat.Tables[0].Rows.Count == 1)
                {
                    // A column whose text equals DBNull.Value.ToString() counts as missing and
                    // adds only the separator. Otherwise MPN replaces the job number outright, so
                    // the job number itself never reaches the name built from a found record.
                    if (dsGetFileFormat.Tables[0].Rows[0]["MPN"].ToString() == System.DBNull.Value.ToString())
                        fileName = "_";
                    else
                        fileName = dsGetFileFormat.Tables[0].Rows[0]["MPN"].ToString() + "_";

                    // The text is compared literally, so the 1/1/1900 value is caught only in
                    // these two spellings. A value such as "3/15/2021" becomes "2021315".
                    if (dsGetFileFormat.Tables[0].Rows[0]["DOV"].ToString() == System.DBNull.Value.ToString() || dsGetFileFormat.Tables[0].Rows[0]["DOV"].ToString() == "01/01/1900" || dsGetFileFormat.Tables[0].Rows[0]["DOV"].ToString() == "1/1/1900")
                        fileName = fileName + "_";
                    else
                        fileName = fileName + DateConverter(dsGetFileFormat.Tables[0].Rows[0]["DOV"].ToString()) + "_";

                    if (dsGetFileFormat.Tables[0].Rows[0]["DOD"].ToString() == System.DBNull.Value.ToString() || dsGetFileFormat.Tables[0].Rows[0]["DOD"].ToString() == "01/01/1900" || dsGetFileFormat.Tables[0].Rows[0]["DOD"].ToString() == "1/1/1900")
                        fileName = fileName + "_";
                    else
                        fileName = fileName + DateConverter(dsGetFileFormat.Tables[0].Rows[0]["DOD"].ToString()) + "_";

                    // Name parts pass through three helpers in order: "de la cruz" loses no
                    // characters, becomes "De La Cruz", then "DeLaCruz". In full, MPN "A12", DOV
                    // "3/15/2021", DOD and MName missing, LName "de la cruz", FName "ann" and
                    // WorkType "OP" give "A12_2021315__DeLaCruz__Ann_OP.doc".
                    if (dsGetFileFormat.Tables[0].Rows[0]["LName"].ToString() == System.DBNull.Value.ToString())
                        fileName = fileName + "_";
                    else
                    {
                        string strLName = "";
                        strLName = CommonUtility.RemoveSpecialCharsFromString(dsGetFileFormat.Tables[0].Rows[0]["LName"].ToString());
                        strLName = CommonUtility.WordsWithUpper(strLName);
                        strLName = CommonUtility.CombineWords(strLName);
                        fileName = fileName + strLName + "_";
                    }

                    if (dsGetFileFormat.Tables[0].Rows[0]["MName"].ToString() == System.DBNull.Value.ToString())
                        fileName = fileName + "_";
                    else
                    {
                        string strMName = "";
                        strMName = CommonUtility.RemoveSpecialCharsFromString(dsGetFileFormat.Tables[0].Rows[0]["MName"].ToString());
                        strMName = CommonUtility.WordsWithUpper(strMName);
                        strMName = CommonUtility.CombineWords(strMName);
                        fileName = fileName + strMName + "_";
                    }

                    if (dsGetFileFormat.Tables[0].Rows[0]["FName"].ToString() == System.DBNull.Value.ToString())
                        fileName = fileName + "_";
                    else
                    {
                        string strFName = "";
                        strFName = CommonUtility.RemoveSpecialCharsFromString(dsGetFileFormat.Tables[0].Rows[0]["FName"].ToString());
                        strFName = CommonUtility.WordsWithUpper(strFName);
                        strFName = CommonUtility.CombineWords(strFName);
                        fileName = fileName + strFName + "_";
                    }

                    // WorkType is appended raw, with no cleaning and no trailing separator. When
                    // it is missing, the name ends in "_" before ".doc".
                    if (dsGetFileFormat.Tables[0].Rows[0]["WorkType"].ToString() != System.DBNull.Value.ToString())
                        fileName = fileName + dsGetFileFormat.Tables[0].Rows[0]["WorkType"].ToString();
                }
                else
                {
                }
                return fileName + ".doc";
            }
            catch (Exception ex)
            {
                // Only this message gives a fallback name. Any other exception reaches the caller.
                if(ex.Message == "Cannot find table 0.")
                {
                    // Table 0 is read before any field is applied, so fileName here is still the
                    // unchanged job number.
                    fileName = fileName + ".doc";
                    return fileName;
                }
                throw ex;
            }
            return fileName;
        }

        /// <summary>
        /// Reorders a slash-separated month/day/year string into year, month, day with no
        /// separators and no zero padding, so "12/5/2020" gives "2020125". Fewer than three parts
        /// throw IndexOutOfRangeException, which is rethrown.
        /// </summary>
        private string DateConverter(string date)
        {
            try
            {
                char cDelim = '/';
                string[] strDate = date.Split(cDelim);
                date = strDate[2] + strDate[0] + strDate[1];
            }
            catch (Exception ex)
            {

                throw ex;
            }

            return date;
        }

        private void GetFinalFileFormat(string jobNo)
        {
            DataSet dsfilenameFormat = new DataSet();
            SqlCommand objCmd = new SqlCommand();
            SqlParameter objParam;
        }
        
        private DataSet GetDataForFinalFileName(string jobN0)
        {
              
            DataSet output = new DataSet();
            SqlCommand objCmd = new SqlCommand();
            try
            {
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "sp_SelFinalFileUploadFormat";

                SqlParameter objParam;
                AlraDex.Data.Generic generic = new Data.Generic();

                objParam = objCmd.Parameters.Add("@jobNo", SqlDbType.VarChar, 50);
                objParam.Value = jobN0;

                output = generic.Get(objCmd);

                return output;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
