/*
 * Static string helpers: a best-effort log writer, removal of a fixed set of punctuation,
 * reformatting of slash-separated month/day/year text into six layouts, and capitalizing or
 * joining words. DateConverter and MonthFormat share the thread-static dmyDate. DateConverter must
 * store its input there before calling MonthFormat, because MonthFormat re-splits dmyDate and
 * ignores its string argument. BusinessUtility chains RemoveSpecialCharsFromString, WordsWithUpper
 * and CombineWords to turn a name field into one camel-cased token.
 */
using System;
using System.IO;


namespace AlraDex.Business
{
    public static class CommonUtility
    {
        /// <summary>
        /// DateConverter stores its input here and MonthFormat reads it back. Each thread has its
        /// own copy, so calls running at the same time do not mix up each other's dates.
        /// </summary>
        [ThreadStatic]
        static string dmyDate;

        /// <summary>
        /// Appends one line of time, file, method and message to a file under C:\ whose name embeds
        /// the current time text with its punctuation stripped, so the target file changes whenever
        /// that text changes. Empty or null messages are skipped, and any failure, such as a denied
        /// path, is swallowed.
        /// </summary>
        public static void WriteLogFile(string fileName, string methodName, string message)
        {
            try
            {
                if (!string.IsNullOrEmpty(message))
                {
                    using (FileStream lxFileStream = new FileStream("C:\\AlraDexClient " + RemoveSpecialCharsFromString(DateTime.Now.ToString()) + ".txt", FileMode.Append, FileAccess.Write))
                    {
                        StreamWriter lxStreamWriter = new StreamWriter(lxFileStream);
                        lxStreamWriter.WriteLine(DateTime.Now + " - " + fileName + " - " + methodName + " - " + message);
                        // Closing the writer flushes its buffer to the stream. Without it, the
                        // using block would dispose the stream with the line possibly unwritten.
                        lxStreamWriter.Close();
                    }
                }
            }
            catch 
            {
            }
        }

        

        /// <summary>
        /// Removes every occurrence of each listed character and keeps spaces, letters and digits,
        /// so "a.b/c-d e!" becomes "abcd e". A null str throws NullReferenceException.
        /// </summary>
        public static string RemoveSpecialCharsFromString(string str)
        {
            string[] chars = new string[] { ",", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*","'","\\",";","-","_","(",")",":","|","[","]","\"" };

            for (int i = 0; i < chars.Length; i++)
            {
                if (str.Contains(chars[i]))
                {
                    str = str.Replace(chars[i], "");
                }
            }
            return str;
        }

        /// <summary>
        /// Expects at least three slash-separated parts, month first, with a third part of at least
        /// four characters. For "3/5/2021 12:00:00 AM", DATEM1 gives "03-05-2021", DATEM2 "Mar
        /// 5,2021", DATEM3 "03/05/2021", DATEM4 "03/05/21", DATEM5 "03-05-21" and DATEM6 "Mar
        /// 05,2021". An unknown format returns an empty string, and malformed input throws and is
        /// rethrown.
        /// </summary>
        public static string DateConverter(string date, string format)
        {
            try
            {
               
                // This must happen before the branches, since MonthFormat reads dmyDate rather
                // than the text passed to it.
                dmyDate = date;
                  
                string changedDate = "";
                char cDelim = '/';
                string[] strDate;
                string strTemp;
                if (format == "DATEM1")
                {
                    strDate = dmyDate.Split(cDelim);

                    if (strDate[0].Length == 1)
                    {
                        strDate[0] = "0" + strDate[0];
                    }
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }

                    // Substring(0, 4) keeps the year and drops anything after it, such as a time.
                    // It throws if the third part is shorter than four characters.
                    changedDate = strDate[0] + "-" + strDate[1] + "-" + strDate[2].Substring(0, 4);
                }
                if (format == "DATEM2")
                {
                    strDate = dmyDate.Split(cDelim);
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                    changedDate = MonthFormat(changedDate,1);
                }

                if (format == "DATEM3")
                {
                    strDate = dmyDate.Split(cDelim);
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                    if (strDate[0].Length == 1)
                    {
                        strDate[0] = "0" + strDate[0];
                    }
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                }
                if (format == "DATEM4")
                {
                    strDate = dmyDate.Split(cDelim);
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                    if (strDate[0].Length == 1)
                    {
                        strDate[0] = "0" + strDate[0];
                    }
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }
                    // Substring(2, 2) keeps the last two digits of a four-digit year, so "2021"
                    // becomes "21".
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(2, 2);
                }

                if (format == "DATEM5")
                {
                    strDate = dmyDate.Split(cDelim);
                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                    if (strDate[0].Length == 1)
                    {
                        strDate[0] = "0" + strDate[0];
                    }
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }
                    changedDate = strDate[0] + "-" + strDate[1] + "-" + strDate[2].Substring(2, 2);
                }

                if (format == "DATEM6")
                {
                    strDate = dmyDate.Split(cDelim);
                    strTemp = "";
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }

                    changedDate = strDate[0] + "/" + strDate[1] + "/" + strDate[2].Substring(0, 4);
                    changedDate = MonthFormat(changedDate, 2);
                    
                }
              

                
                return changedDate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the date from dmyDate, maps the month number to a name and formats it as "Mon
        /// D,YYYY" with no space after the comma. An i of 1 leaves the day as written; any other
        /// value pads a one-digit day. A month outside 01 to 12 leaves the name blank, so
        /// "13/5/2021" gives " 5,2021". June and July are spelled in full.
        /// </summary>
        private static string MonthFormat(string m,int i )
        {
            char cDelim = '/';
            
                string[] strDate = dmyDate.Split(cDelim);
                string AlpDate;
                string strTemp;

                AlpDate = "";
                strTemp = "";

                if (i == 1)
                {
                    strDate[1] = strDate[1];
                }
                else
                {
                    if (strDate[1].Length == 1)
                    {
                        strDate[1] = "0" + strDate[1];
                    }
                }

                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }

                if (strDate[0] == "01")
                {
                    AlpDate = "Jan";
                }

                if (strDate[0] == "02")
                {
                    AlpDate = "Feb";
                }
                if (strDate[0] == "03")
                {
                    AlpDate = "Mar";
                }
                if (strDate[0] == "04")
                {
                    AlpDate = "Apr";
                }
                if (strDate[0] == "05")
                {
                    AlpDate = "May";
                }
                if (strDate[0] == "06")
                {
                    AlpDate = "June";
                }
                if (strDate[0] == "07")
                {
                    AlpDate = "July";
                }
                if (strDate[0] == "08")
                {
                    AlpDate = "Aug";
                }
                if (strDate[0] == "09")
                {
                    AlpDate = "Sep";
                }
                if (strDate[0] == "10")
                {
                    AlpDate = "Oct";
                }
                if (strDate[0] == "11")
                {
                    AlpDate = "Nov";
                }
                if (strDate[0] == "12")
                {
                    AlpDate = "Dec";
                }

                // The year again comes from the first four characters of the third part, so a
                // trailing time is dropped here too.
                m = AlpDate + " " + strDate[1] + "," + strDate[2].Substring(0, 4);
                return m;
        }
               
       
        /// <summary>
        /// Lower-cases the whole text, capitalizes the first letter of each word and rejoins the
        /// words with single spaces. Empty pieces from repeated spaces are skipped, so "bIG  RED"
        /// becomes "Big Red".
        /// </summary>
        public static string WordsWithUpper(string strString)
      {
            strString = strString.ToLower();
            string[] words = strString.Split(' ');
            string result = string.Empty;
            foreach (string vWord in words)
            {
                if (vWord != "")
                {
                    string uCase = vWord.Trim().Substring(0, 1).ToUpper();
                    string lCase = vWord.Trim().Substring(1, vWord.Length - 1);
                    string vWord1 = uCase + lCase;
                    result = result + vWord1 + " ";
                } 
            }
            return result.Trim();
        }

         /// <summary>
         /// Capitalizes each word's first letter without lowering the rest and joins the words with
         /// no separator. "Big Red" gives "BigRed" and "de la" gives "DeLa", which is why it runs
         /// after WordsWithUpper to produce a single token.
         /// </summary>
         public static string CombineWords(string strString)
         {
             string trimString = strString.Trim();
             string[] words = trimString.Split(' ');
             string result = string.Empty;
             foreach (string vWord in words)
             {
                 if (vWord != "")
                 {
                 string uCase = vWord.Trim().Substring(0, 1).ToUpper();
                 string lCase = vWord.Trim().Substring(1, vWord.Length - 1);
                 string vWord1 = uCase + lCase;
                 result += vWord1;
                 }
             }
             return result;
         }
    }
}
