/*
 * Drives one Word instance through COM interop. The constructor starts Word, Open or Open() loads
 * or creates the document kept in oDoc, and most later calls read or change that document's
 * built-in and custom properties, bookmarks, revisions and text. Property collections are reached
 * by name through reflection's InvokeMember. ReadCustDocProp and the QA and MT update methods use
 * GetCustDocPropValue to read back custom properties that CreateCustDocProperty adds. A date of 1
 * January 1900 stands for no date: it is written as an empty property value, and an empty value is
 * read back as that date. CompareDocuments, Close, CloseAll and Quit end the Word instance, so
 * they must come last.
 */
using System; 
using ICSharpCode.SharpZipLib.Zip; 
using System.IO;
using Word = Microsoft.Office.Interop.Word; 
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Reflection;

namespace AlraDex.Business
{
    public class WordApp
    {
        /// <summary>
        /// CheckDate sets this to the date string it was given, and MonthFormat reads it, splitting
        /// it on '/' instead of using its own argument. The two must therefore run in that order on
        /// the same instance.
        /// </summary>
        private String dmyDate;

        #region Public Object
        /// <summary>
        /// The single Word application created in the constructor. Every document operation here
        /// goes through it, including the Selection used by the find-and-replace methods and the
        /// ActiveDocument used by the track-changes methods.
        /// </summary>
        private Word.Application oWordAppl = null;
        /// <summary>
        /// The current document, set by both Open overloads. Save, SaveAs, the property methods
        /// that take no document parameter and GetCustDocPropValue(String) all act on it, and they
        /// throw NullReferenceException if neither Open has run.
        /// </summary>
        private Word.Document oDoc = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Each WordApp starts its own Word application through COM. It stays running until Quit,
        /// Close, CloseAll or CompareDocuments quits it.
        /// </summary>
        public WordApp() { oWordAppl = new Microsoft.Office.Interop.Word.Application(); }

        /// <summary>
        /// Opens Filename1, saves it as Comparedfile, runs Word's compare against Filename2 on that
        /// copy and saves again. Returns true on success and false on any exception. Word is quit
        /// in every case, so this call must be the last use of the instance.
        /// </summary>
        public bool CompareDocuments(String Filename1, String Filename2, String Comparedfile)
        {
            // Missing.Value in a ref object slot tells the COM call to use that parameter's
            // default.
            Object missing = System.Reflection.Missing.Value;
            try
            {
                // This value goes into the ReadOnly position of Documents.Open, so the file is
                // opened for editing. Only the file name and this flag are given; the rest are
                // defaults.
                Object wfilename1 = false;
                Object Oldfilename = Filename1;
                Word.Document docOriginal = oWordAppl.Documents.Open(ref Oldfilename, ref missing, ref wfilename1,
                                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing);
                Object Newfilename = Comparedfile;
                // A protected document is unprotected without a password, and its existing
                // revisions are accepted, so the saved copy starts with no pending revisions.
                if (docOriginal.ProtectionType != Word.WdProtectionType.wdNoProtection)
                {
                    docOriginal.Unprotect(ref missing);
                    docOriginal.AcceptAllRevisions();
                }
                // The copy is saved before the compare, so the comparison goes into Comparedfile
                // and Filename1 stays as it was.
                docOriginal.SaveAs(ref Newfilename, ref missing, ref missing, ref missing, ref missing,
                             ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                docOriginal.TrackRevisions = false;
                docOriginal.ShowRevisions = true;
                docOriginal.PrintRevisions = true;
                // Compare receives only the second file's name; all its other options are left at
                // Word's defaults.
                docOriginal.Compare(Filename2);
                // SaveAs rebound docOriginal to Comparedfile, so this Save writes there rather
                // than to Filename1.
                docOriginal.Save();
                docOriginal.Close(ref missing, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                // Any failure, from opening the file to saving, lands here. The exception itself
                // is discarded, so the caller learns only false, and the finally block still quits
                // Word before the return.
                return false;
            }
            finally
            {
                // Runs on success and failure alike. After CompareDocuments, oWordAppl refers to a
                // Word application that has quit, and no other member can use it.
                oWordAppl.Quit(ref missing, ref missing, ref missing);
            }
            return true;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// open the specified file
        /// </summary>
        /// <param name="strFileName"></param>
        public Word.Document Open(string strFileName)
        {
            try
            {
                // Opens the file with ReadOnly false and the last argument, Visible, set to true;
                // all other options are left to Word. The document becomes oDoc and is also
                // returned, so the caller and later members share one document object.
                oDoc = oWordAppl.Documents.Open(strFileName,
                        Missing.Value,
                        false,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        Missing.Value,
                        true);
            }
            catch (Exception ex)
            {
                // Logs the message under this class's name, then rethrows. Because the assignment
                // did not happen, oDoc keeps whatever document it held before.
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex2:", ex.Message);
                throw ex;
            }
            finally
            {}
                       
            return oDoc;
        }

        /// <summary>
        /// Creates a new blank document from Word's default template and makes it oDoc. It has no
        /// file name until SaveAs is called.
        /// </summary>
        public void Open()
        {
            Object missing = System.Reflection.Missing.Value;
            oDoc = oWordAppl.Documents.Add(ref missing, ref missing, ref missing, ref missing);
        }

        /// <summary>
        /// dispose Word
        /// </summary>
        public void Quit()
        {
            // Quits Word without closing documents first; SaveChanges is left missing, so Word's
            // own default for unsaved documents applies.
            Object missing = System.Reflection.Missing.Value;
            oWordAppl.Application.Quit(ref missing, ref missing, ref missing);
        }

        /// <summary>
        /// Closes every open document in this Word instance, not only oDoc, and then quits Word.
        /// </summary>
        public void Close()
        {
            Object missing = System.Reflection.Missing.Value;
            //close document
            oWordAppl.Documents.Close(ref missing, ref missing, ref missing);

            //quit word
            oWordAppl.Quit(ref missing, ref missing, ref missing);
        }

        /// <summary>
        /// oWordAppl.Application returns the same application object, so this does the same as
        /// Close.
        /// </summary>
        public void CloseAll()
        {
            Object missing = System.Reflection.Missing.Value;

            //close document
            oWordAppl.Documents.Close(ref missing, ref missing, ref missing);

            //quit word
            oWordAppl.Application.Quit(ref missing, ref missing, ref missing);
        }

        /// <summary>
        /// Save document
        /// </summary>
        public void Save()
        {
            // Saves oDoc to the file it was opened from, or to the name last given to SaveAs.
            oDoc.Save();
        }

        public void SaveAs(string strFileName)
        {
            Object missing = System.Reflection.Missing.Value;
            Object FileName = strFileName;
            // After SaveAs, oDoc refers to strFileName, so a later Save writes there. Only the
            // file name is given; the format and other options are Word's defaults.
            oDoc.SaveAs(ref FileName, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing);
        }

        /// <summary>
        /// Track the changes of word
        /// </summary>
        public void TrackChangesOn()
        {
            try
            {
                // Acts on Word's active document, which is oDoc only when oDoc is the document in
                // the active window. Save and the property methods use oDoc directly.
                oWordAppl.Application.ActiveDocument.TrackRevisions = true;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace unchanged.
                throw;
            }
        }

        public void TrackChangesOff()
        {
            try
            {
                oWordAppl.Application.ActiveDocument.TrackRevisions = false;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes four built-in properties of oDoc through CreateDocProperty: Category and Keywords
        /// get empty strings, and Author and Company get the arguments. The first failing write
        /// stops the rest, and its exception reaches the caller.
        /// </summary>
        public void DeleteDocProperty(String author, String company)
        {
            try
            {
                CreateDocProperty("Category", "");
                CreateDocProperty("Author", author);
                CreateDocProperty("Company", company);
                CreateDocProperty("Keywords", "");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the built-in Category property of oDoc to fileUser; UpdateDocPropertyComments does
        /// the same write.
        /// </summary>
        public void ChangeDocProperty(String fileUser)
        {
            try
            {
                // BuiltInDocumentProperties comes back as a plain object, so its indexed Item is
                // set by name through reflection. The argument array holds the property name, then
                // the new value.
                object oDp = oDoc.BuiltInDocumentProperties;
                Type oDpType = oDp.GetType();
                object[] oArgs = { "Category" , fileUser };

                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// index must name a built-in document property of oDoc. Any error Word raises for the
        /// write reaches the caller through the rethrow.
        /// </summary>
        public void CreateDocProperty(String index, String value)
        {
            try
            {
                object oDp = oDoc.BuiltInDocumentProperties;
                Type oDpType = oDp.GetType();
                object[] oArgs = { index, value };

                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Each recognised Format must match exactly, case and spacing included; the two mixed-case
        /// formats contain two spaces. Any other Format, null included, falls through to the
        /// mixed-case last-first form. RemoveSpecialCharsFromString is applied to each part before
        /// joining.
        /// </summary>
        public string SubjectNameFormat(String Firstname, String Lastname, String Format)
        {
            // Stays empty if building the name throws, because the catch block ignores the
            // exception. The caller then gets an empty string rather than an error.
            String name = "";
            
            try
            {
                    // Example: Firstname "John", Lastname "Smith" gives "Smith, John" here. The
                    // two first-last formats join the parts with a space, giving "John Smith"
                    // or "JOHN SMITH".
                    if (Format == "LastName,  FirstName")
                    name = CommonUtility.RemoveSpecialCharsFromString(Lastname) + ", " +
                                CommonUtility.RemoveSpecialCharsFromString(Firstname);

                    else if (Format == "FirstName  LastName")
                    name = CommonUtility.RemoveSpecialCharsFromString(Firstname) + " " +
                                CommonUtility.RemoveSpecialCharsFromString(Lastname);
                else if (Format == "LASTNAME, FIRSTNAME")
                    name = (CommonUtility.RemoveSpecialCharsFromString(Lastname)).ToUpper() + ", " +
                                (CommonUtility.RemoveSpecialCharsFromString(Firstname)).ToUpper();
                else if (Format == "FIRSTNAME LASTNAME")
                    name = (CommonUtility.RemoveSpecialCharsFromString(Firstname)).ToUpper() + " " +
                               (CommonUtility.RemoveSpecialCharsFromString(Lastname)).ToUpper();

                else name = CommonUtility.RemoveSpecialCharsFromString(Lastname) + ", " +
                                CommonUtility.RemoveSpecialCharsFromString(Firstname);
            }
            catch (Exception ex)
            {
               
            }
           
            return name;
        }

        /// <summary>
        /// Fills oDoc's built-in properties from objTemp: Author is strUserId, Subject is the name
        /// from SubjectNameFormat, Category is "MT File" and Keywords is strKeyField. Comments is
        /// then built from strMTInitial, strMRNumber and the date of birth. Comments is set up to
        /// three times, and the date-of-birth branch always writes last, so its value is the one
        /// kept.
        /// </summary>
        public void CreateDocProperty(TemplateClass objTemp, String strUserId)
        {
            Type oType;
            String sName="";
            // The collection is fetched once and reused for every write below. No try block
            // surrounds them, so the first failing write propagates and leaves the later
            // properties unchanged.
            object oDp = oDoc.BuiltInDocumentProperties;
            oType = oDp.GetType();
             // Formats the patient's first and last name by strSubjectNameFormat.
             // SubjectNameFormat returns an empty string on any error, so Subject may end up
             // empty.
             sName = SubjectNameFormat(objTemp.strPatientFirstName1,objTemp.strPatientLastName1, objTemp.strSubjectNameFormat);
            
            object[] oArgs1 = { "Author", strUserId };
            oType.InvokeMember("Item", BindingFlags.SetProperty,
              null, oDp, oArgs1);
            object[] oArgs2 = { "Subject", sName};
            oType.InvokeMember("Item", BindingFlags.SetProperty,
              null, oDp, oArgs2);
            object[] oArgs3 = { "Category", "MT File" };
            oType.InvokeMember("Item", BindingFlags.SetProperty,
              null, oDp, oArgs3);
            object[] oArgs4 = { "Keywords", objTemp.strKeyField };
            oType.InvokeMember("Item", BindingFlags.SetProperty,
              null, oDp, oArgs4);
            // strMTInitial is lower-cased, so it must not be null. The two pipes after it leave an
            // empty slot that UpdateCustDocProperty later fills with the QA initial.
            object[] oArgs5 = { "Comments", "E0|M0|BH0|Mc0|TP0+"+ objTemp.strMTInitial.ToLower() 
                              +"||MR|DOB" };
            oType.InvokeMember("Item", BindingFlags.SetProperty,
              null, oDp, oArgs5);
            // Both branches below append strMRNumber as well, so an empty number gives "|MR|" in
            // the final value.
            if (objTemp.strMRNumber != "")
            {
                object[] oArgs5m = { "Comments", "E0|M0|BH0|Mc0|TP0+"+ objTemp.strMTInitial.ToLower()
                                  +"||MR"+objTemp.strMRNumber+"|DOB" }; 
                oType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs5m);
            }
            // 1 January 1900 marks "no date", whatever the culture.
            if (objTemp.dtDateOfBirth == new DateTime(1900, 1, 1))
            {
                object[] oArgs5d = { "Comments", "E0|M0|BH0|Mc0|TP0+"+ objTemp.strMTInitial.ToLower()
                                  +"||MR"+objTemp.strMRNumber+"|DOB" }; 
                oType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs5d);
            }
            else
            {
                // Example: MT initial "AB", MR number "123" and a birth date of 5 June 1970 under
                // the en-US culture leave Comments as "E0|M0|BH0|Mc0|TP0+ab||MR123|DOB6/5/1970".
                // With the 1900 date, the value ends at "DOB".
                object[] oArgs5d = { "Comments", "E0|M0|BH0|Mc0|TP0+"+ objTemp.strMTInitial.ToLower()
                                  +"||MR"+objTemp.strMRNumber+"|DOB"+ 
                                  objTemp.dtDateOfBirth.ToShortDateString() }; 
                oType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs5d);
            }
        }

        /// <summary>
        /// Adds the custom properties that ReadCustDocProp and GetCustDocPropValue read back, each
        /// as a string not linked to content. Only some values come from objTemp; the patient,
        /// physician-id, cc, QA and supervisor slots start empty. The properties are added one
        /// after another, so an exception from any Add stops the rest and propagates, except in the
        /// final AGE step, which catches its own errors.
        /// </summary>
        public void CreateCustDocProperty(TemplateClass objTemp)
        {
            object oDp = oDoc.CustomDocumentProperties;
            Type oDpType = oDp.GetType();
            //file length
            object[] oArgs01 = { "lengthFile",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strLength};
            // The argument order is name, LinkToContent, type and value, matching the Add method
            // of the Office custom property collection.
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs01);
            //client
            object[] oArgs20 = { "client",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strShortName  };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs20);
            //job number
            object[] oArgs1 ={ "jobNumber" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.jobno};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs1);
            //sub set
            object[] oArgs2 = { "subset" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.strSubSet };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs2);
            //patient's first name
            object[] oArgs3 = { "patFName" , false,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs3);
            //patient's middle name
            object[] oArgs4 = { "patMName" ,false,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs4);
             //patient's Last name
            object[] oArgs5 = { "patLName" ,false,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs5);
            //MR number
            object[] oArgs6 = { "mrNum",false ,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs6);
            //Patient Acc Number
            object[] oArgs7 = { "pAccNum" ,false,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs7);
            //Social Security Number
            object[] oArgs8 ={ "pSSNum" ,false,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs8);
            //Room Number
            object[] oArgs9 = { "pRoomNum",false ,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs9);
            //Attending Physician
            object[] oArgs10 = { "attenPhy" ,false,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs10);
             //Attending Physician id
            object[] oArgs11 ={ "attenPhyId" ,false,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs11);
            //referral physician name
            object[] oArgs12 = { "referPhy",false ,MsoDocProperties.msoPropertyTypeString,""}; 
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs12);
            //referral physician id
            object[] oArgs13 = { "referPhyId" ,false,MsoDocProperties.msoPropertyTypeString,""}; 
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs13);
            //Dictating Physician name
            object[] oArgs14 = { "dictPhy",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strDictatePhysician };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs14);
            //Dictating Physician id
            object[] oArgs15 = { "dictPhyId" ,false,MsoDocProperties.msoPropertyTypeString,"" }; 
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs15);
            //cc
            object[] oArgs16 = { "cc1",false ,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs16);
            object[] oArgs16a = { "cc2" ,false,MsoDocProperties.msoPropertyTypeString,"" }; 
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs16a);
            object[] oArgs16b = { "cc3" ,false,MsoDocProperties.msoPropertyTypeString,"" }; 
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs16b);
            //MT initial
            object[] oArgs17 = { "mtIni" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.strMTInitial};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs17);
            //QA initial
            object[] oArgs18 = { "qaIni",false ,MsoDocProperties.msoPropertyTypeString,"" };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs18);
            //Sup initial
            object[] oArgs25 = { "supIni" ,false,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs25);
            //Dictate initial
            object[] oArgs19 ={ "dictIni" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.strDictatorInitial };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs19);
            //date of admission
            if(objTemp.dtDateOfAdmission.ToShortDateString()   == "1/1/1900" ||
               objTemp.dtDateOfAdmission.ToShortDateString()   == "01/01/1900" ||
               objTemp.dtDateOfAdmission.ToShortDateString()   == "01-01-00")
            {
                object[] oArgs29={ "dateOfAdm",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs29);
            }
            else
            {
                object[] oArgs29 ={ "dateOfAdm",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs29);
            }
            //date of birth
            if (objTemp.dtDateOfBirth.ToString() == "1/1/1900 12:00:00 AM" ||
                objTemp.dtDateOfBirth.ToString() == "01/01/1900 12:00:00 AM")
            {
                object[] oArgs21 ={ "dateOfBir" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs21);
            }
            else
            {
                object[] oArgs21 ={ "dateOfBir" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs21);
            }
            //date of dictation
            if(objTemp.dtDateOfDictation.ToString()=="1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfDictation.ToString()=="01/01/1900 12:00:00 AM")
            {
                // The date of dictation is compared as ToString formats it in the current culture.
                // The two listed strings match the 1900 date only where that culture prints it
                // that way; elsewhere the else branch stores that date's short date string.
                object[] oArgs22 ={ "dateOfDict",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs22);
            }
            else
            {
                object[] oArgs22 ={ "dateOfDict" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.dtDateOfDictation.ToShortDateString()};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs22);
            }
            //date of discharge
            if(objTemp.dtDateOfDischarge.ToString() == "1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfDischarge.ToString()=="01/01/1900 12:00:00 AM")
            {
                object[] oArgs23 ={ "dateOfDis" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs23);
            }
            else
            {
                object[] oArgs23 ={ "dateOfDis",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs23);
            }
            //date of injury
            if(objTemp.dtDateOfInjury.ToString() == "1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfInjury.ToString()=="01/01/1900 12:00:00 AM")
            {
                object[] oArgs24 ={ "dateOfInjury",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs24);
            }
            else
            {
                object[] oArgs24 ={ "dateOfInjury" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs24);
            }
            //date of transcription
            if(objTemp.dtDateOfTranscription.ToString()=="1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfTranscription.ToString()=="01/01/1900 12:00:00 AM")
            {
                object[] oArgs26 ={ "dateOfTrans",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs26);
            }
            else
            {
                // A real transcription date is stored as its short date string, which
                // ReadCustDocProp later parses back with Convert.ToDateTime in the current
                // culture.
                object[] oArgs26 ={ "dateOfTrans",false ,MsoDocProperties.msoPropertyTypeString,
                objTemp.dtDateOfTranscription.ToShortDateString()};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs26);
            }
            //date of visit
            if(objTemp.dtDateOfVisit.ToString()=="1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfVisit.ToString()=="01/01/1900 12:00:00 AM")
            {
                object[] oArgs27 ={ "dateOfVisit" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs27);
            }
            else
            {
                object[] oArgs27 ={ "dateOfVisit" , false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs27);
            }
            //date of operation
            if(objTemp.dtDateOfOperation.ToString()=="1/1/1900 12:00:00 AM" || 
                objTemp.dtDateOfOperation.ToString()=="01/01/1900 12:00:00 AM")
            {
                object[] oArgs28 = { "dateOfOper",false ,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs28);
            }
            else
            {
                object[] oArgs28 ={ "dateOfOper" ,false,MsoDocProperties.msoPropertyTypeString,""};
                oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs28);
            }

            // patSex and patAge are added empty; the computed age goes into the separate AGE
            // property below.
            object[] oArgs30 ={ "patSex" ,false,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs30);

            //Age
            object[] oArgs31 ={ "patAge",false ,MsoDocProperties.msoPropertyTypeString,""};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs31);

            //Rep title
            object[] oArgs32 = { "repTitle",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strTitle};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs32);
            //dept search word
            object[] oArgs33 = { "location",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strLocation};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs33);
            
            object[] oArgs34 = { "expCosign",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strExpCos};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs34);

            object[] oArgs35 = { "cReqNo",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strCreqNo};
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs35);
            object[] oArgs36 ={ "Credentials" ,false,MsoDocProperties.msoPropertyTypeString,objTemp.strCredential };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs36);
            object[] oArgs37 = { "DictatorId",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strDictatorId };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs37);
            // Stores the same format string that CreateDocProperty passes to SubjectNameFormat.
            object[] oArgs38 = { "SubjectFormat",false ,MsoDocProperties.msoPropertyTypeString,objTemp.strSubjectNameFormat };
            oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs38);

            // The age counts whole years: born December 1980 and run in January 2020 gives 39,
            // since the birthday has not yet come.
            try
            {
                // An exception in this block, such as a failing Add, is caught and dropped. The
                // properties added above stay in place and the method returns normally.
                System.DateTime DateOfBirth = objTemp.dtDateOfBirth;
                int Age = System.DateTime.Now.Year - DateOfBirth.Year;
                // AddYears(-Age) moves today back by Age years. A birth date after that point
                // means this year's birthday is still ahead, so one is taken off.
                if (DateOfBirth.Date > System.DateTime.Today.AddYears(-Age)) Age--;
                // An age of zero or less (a birth date less than a year ago or in the future) and
                // the 1 January 1900 "no date" value store an empty AGE.
                if (Age > 0 && DateOfBirth != new System.DateTime(1900, 1, 1))
                {
                    // AGE holds the whole-year count as text, for example "39".
                    object[] oArgs39 = { "AGE", false, MsoDocProperties.msoPropertyTypeString, Age.ToString() };
                    oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs39);
                }
                else
                {
                    object[] oArgs39 = { "AGE", false, MsoDocProperties.msoPropertyTypeString, "" };
                    oDpType.InvokeMember("Add", BindingFlags.InvokeMethod, null, oDp, oArgs39);
                }
            }
            catch (Exception ex)
            {
                
            }

        }
        /// <summary>
        /// Deletes the custom property mrNum from oDoc. If the property is not there, the lookup
        /// fails and the exception is rethrown to the caller.
        /// </summary>
        public void RemoveCustomProperties ()
        {
            object oDp = oDoc.CustomDocumentProperties;
            Type oDpType = oDp.GetType();
            try
            {                
                
                // Reading Item with GetProperty returns the property object itself, whose Delete
                // method is then invoked with no arguments.
                object p = oDpType.InvokeMember("Item", BindingFlags.GetProperty, null, oDp, new object[] { "mrNum" });
                Type oDpType2 = p.GetType();
                oDpType2.InvokeMember("Delete", BindingFlags.InvokeMethod, null, p, new object[] { });
                    
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sets oDoc's Author to init. For the exact modes "QA" or "Sup", it also records init as
        /// the QA or supervisor initial and changes Category. Any other userMode, including another
        /// casing, changes only Author. The QA path needs the custom properties mtIni, mrNum and
        /// dateOfBir to exist, since GetCustDocPropValue throws when one is missing.
        /// </summary>
        public void UpdateCustDocProperty(String init, String userMode)
        {
            try
            {
                object oDp = oDoc.BuiltInDocumentProperties;
                Type oDpType = oDp.GetType();
                object[] oArgs = { "Author", init };
                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs);

                if (userMode == "QA".Trim())
                {
                    string tdic = GetCustDocPropValue("mtIni");
                    string tmr = GetCustDocPropValue("mrNum");                     
                    string tdbr = GetCustDocPropValue("dateOfBir");
                    // Example: mtIni "AB", init "CD", mrNum "123" and an empty dateOfBir give
                    // Comments "E0|M0|BH0|Mc0|TP0+ab|CD|MR123|DOB". Here init keeps its case,
                    // unlike in UpdateCustDocPropertyForMT.
                    object[] oArgs5 = { "Comments", "E0|M0|BH0|Mc0|TP0+" + tdic.ToLower() + "|" + init
                                                + "|MR" + tmr + "|DOB"+tdbr };
                    oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                      null, oDp, oArgs5);
                    object obj = oDoc.CustomDocumentProperties;
                    Type objType;
                    objType = obj.GetType();
                    Object[] args;
                    args = new object[] { "qaIni", init };
                    // qaIni is expected to exist already, as CreateCustDocProperty adds it with an
                    // empty value.
                    objType.InvokeMember("Item", BindingFlags.SetProperty, null, obj, args);
                    //modify property category in doc
                    UpdateDocPropertyComments("QA File");
                }
                // userMode cannot equal both strings, so at most one of the two blocks runs.
                if (userMode == "Sup".Trim())
                {
                    object obj = oDoc.CustomDocumentProperties;
                    Type objType;
                    objType = obj.GetType();
                    Object[] args;
                    args = new object[] { "supIni", init };
                    objType.InvokeMember("Item", BindingFlags.SetProperty, null, obj, args);
                    UpdateDocPropertyComments("Sup File");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The oDoc parameter hides the field of the same name. Author and Comments go to the
        /// passed document, and the three reads below come from it too.
        /// </summary>
        public void UpdateCustDocPropertyForMT(Word.Document oDoc, String init)
        {
            try
            {
                object oDp = oDoc.BuiltInDocumentProperties;
                Type oDpType = oDp.GetType();
                // Author gets init as given, while Comments below uses the lower-cased init.
                object[] oArgs = { "Author", init };
                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs);

              
                // Example: mtIni "AB", init "CD", mrNum "123" and an empty dateOfBir give Comments
                // "E0|M0|BH0|Mc0|TP0+ab|cd|MR123|DOB".
                string tdic = GetCustDocPropValue(oDoc, "mtIni");
                string tmr = GetCustDocPropValue(oDoc, "mrNum");
                string tdbr = GetCustDocPropValue(oDoc, "dateOfBir");
                object[] oArgs5 = { "Comments", "E0|M0|BH0|Mc0|TP0+" + tdic.ToLower() + "|" + init.ToLower()
                                                + "|MR" + tmr + "|DOB"+tdbr };
                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs5);
                          
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes Category, not Comments, on oDoc. UpdateCustDocProperty uses it to set "QA File"
        /// or "Sup File".
        /// </summary>
        public void UpdateDocPropertyComments(String fileUser)
        {
            try
            {
                object oDp = oDoc.BuiltInDocumentProperties;
                Type oDpType = oDp.GetType();
                object[] oArgs = { "Category" , fileUser };

                oDpType.InvokeMember("Item", BindingFlags.SetProperty,
                  null, oDp, oArgs);

            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Reads demographic custom properties from wdDoc into a new TemplateClass, marks it with
        /// the Reinserting condition and tID, and passes it to ClassForJobs.insertPatientInfo.
        /// Every property read here must exist in wdDoc. A missing one makes GetCustDocPropValue
        /// log and throw, the failure is logged again here, and nothing is inserted.
        /// </summary>
        public void ReadCustDocProp(Word.Document wdDoc, int mtInitial, int tID)
        {
            try
            {

                string sJobNumber = "jobNumber";
                string sSubSet = "subset";
                string sPatFName = "patFName";
                string sPatLName = "patLName";
                string sPatMName = "patMName";
                string sMrNum = "mrNum";
                string sPatAccNum = "pAccNum";
                string sSSnum = "pSSNum";
                string sRoomNum = "pRoomNum";
                string sAttenPhy = "attenPhy";
                string sReferPhy = "referPhy";
                string sMTIni = "mtIni";
                string strLength = "lengthFile";
                string sDateOfAdm = "dateOfAdm";
                string sDateOfBir = "dateOfBir";
                string sDateOfDict = "dateOfDict";
                string sDateOfDis = "dateOfDis";
                string sDateOfInj = "dateOfInjury";
                string sDateOfTrans = "dateOfTrans";
                string sDateOfVis = "dateOfVisit";
                string sDateOfOper = "dateOfOper";

                TemplateClass propDemogTemp = new TemplateClass();
                // hospital is filled from the lengthFile property, which CreateCustDocProperty
                // writes from strLength.
                propDemogTemp.hospital = GetCustDocPropValue(wdDoc, strLength);
                propDemogTemp.jobno = GetCustDocPropValue(wdDoc, sJobNumber);
                propDemogTemp.strSubSet = GetCustDocPropValue(wdDoc, sSubSet);
                propDemogTemp.strPatientFirstName1 = GetCustDocPropValue(wdDoc, sPatFName);
                propDemogTemp.strPatientLastName1 = GetCustDocPropValue(wdDoc, sPatLName);
                propDemogTemp.strPatientMidName1 = GetCustDocPropValue(wdDoc, sPatMName);
                propDemogTemp.strMRNumber = GetCustDocPropValue(wdDoc, sMrNum);
                propDemogTemp.strAccNumber = GetCustDocPropValue(wdDoc, sPatAccNum);
                propDemogTemp.strSSN = GetCustDocPropValue(wdDoc, sSSnum);
                propDemogTemp.strRoomNumber = GetCustDocPropValue(wdDoc, sRoomNum);
                propDemogTemp.strAttendingPhysician = GetCustDocPropValue(wdDoc, sAttenPhy);
                propDemogTemp.mtInitial = mtInitial;
                propDemogTemp.strRefPhysician = GetCustDocPropValue(wdDoc, sReferPhy);
                // Each date property is read twice, once to test for empty and once to parse.
                // Empty maps to 1 January 1900, which Convert.ToDateTime("01/01/1900") gives
                // whether the current culture puts day or month first. A non-empty value is parsed
                // in the current culture, and a string it cannot read throws FormatException.
                if (GetCustDocPropValue(wdDoc, sDateOfTrans) == "")
                    propDemogTemp.dtDateOfTranscription = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfTranscription = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfTrans));
                if (GetCustDocPropValue(wdDoc, sDateOfInj) == "")
                    propDemogTemp.dtDateOfInjury = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfInjury = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfInj));
                if (GetCustDocPropValue(wdDoc, sDateOfBir) == "") propDemogTemp.dtDateOfBirth = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfBirth = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfBir));
                if (GetCustDocPropValue(wdDoc, sDateOfVis) == "")
                    propDemogTemp.dtDateOfVisit = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfVisit = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfVis));
                if (GetCustDocPropValue(wdDoc, sDateOfAdm) == "")
                    propDemogTemp.dtDateOfAdmission = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfAdmission = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfAdm));
                if (GetCustDocPropValue(wdDoc, sDateOfDict) == "")
                    propDemogTemp.dtDateOfDictation = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfDictation = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfDict));
                if (GetCustDocPropValue(wdDoc, sDateOfDis) == "")
                    propDemogTemp.DateOfDischarge = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.DateOfDischarge = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfDis));
                if (GetCustDocPropValue(wdDoc, sDateOfOper) == "") propDemogTemp.dtDateOfOperation = Convert.ToDateTime("01/01/1900");
                else
                    propDemogTemp.dtDateOfOperation = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfOper));
                propDemogTemp.conditions = (int)ApplicationSettings.operators.Reinserting;
                ClassForJobs cfj = new ClassForJobs();
                propDemogTemp.tid = tID;
                // Runs only after every read and parse above has succeeded.
                cfj.insertPatientInfo(propDemogTemp);

            }
            catch (Exception ex)
            {
                // Errors from GetCustDocPropValue arrive here already logged once, so one failure
                // writes two log lines before the rethrow.
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex3:", ex.Message);
                throw ex;
            }
        }



        /// <summary>
        /// Fills the caller's objPropTemp from wdDoc's custom properties, like the overload above,
        /// and also copies mtIni into strMTInitial. It does not set jobno or tid and inserts
        /// nothing. Missing properties and unreadable dates throw in the same way, and fields set
        /// before the failure keep their new values.
        /// </summary>
        public void ReadCustDocProp(Word.Document wdDoc, int mtInitial, int tID,TemplateClass objPropTemp)
        {
            try
            {
                string sJobNumber = "jobNumber";
                string sSubSet = "subset";
                string sPatFName = "patFName";
                string sPatLName = "patLName";
                string sPatMName = "patMName";
                string sMrNum = "mrNum";
                string sPatAccNum = "pAccNum";
                string sSSnum = "pSSNum";
                string sRoomNum = "pRoomNum";
                string sAttenPhy = "attenPhy";
                string sReferPhy = "referPhy";
                string sMTIni = "mtIni";
                string strLength = "lengthFile";
                string sDateOfAdm = "dateOfAdm";
                string sDateOfBir = "dateOfBir";
                string sDateOfDict = "dateOfDict";
                string sDateOfDis = "dateOfDis";
                string sDateOfInj = "dateOfInjury";
                string sDateOfTrans = "dateOfTrans";
                string sDateOfVis = "dateOfVisit";
                string sDateOfOper = "dateOfOper";

                objPropTemp.hospital = GetCustDocPropValue(wdDoc, strLength);
                objPropTemp.strSubSet = GetCustDocPropValue(wdDoc, sSubSet);
                objPropTemp.strPatientFirstName1 = GetCustDocPropValue(wdDoc, sPatFName);
                objPropTemp.strPatientLastName1 = GetCustDocPropValue(wdDoc, sPatLName);
                objPropTemp.strPatientMidName1 = GetCustDocPropValue(wdDoc, sPatMName);
                objPropTemp.strMRNumber = GetCustDocPropValue(wdDoc, sMrNum);
                objPropTemp.strAccNumber = GetCustDocPropValue(wdDoc, sPatAccNum);
                objPropTemp.strSSN = GetCustDocPropValue(wdDoc, sSSnum);
                objPropTemp.strRoomNumber = GetCustDocPropValue(wdDoc, sRoomNum);
                objPropTemp.strAttendingPhysician = GetCustDocPropValue(wdDoc, sAttenPhy);
                objPropTemp.mtInitial = mtInitial;
                objPropTemp.strMTInitial = GetCustDocPropValue(wdDoc, sMTIni);
                objPropTemp.strRefPhysician = GetCustDocPropValue(wdDoc, sReferPhy);
                if (GetCustDocPropValue(wdDoc, sDateOfTrans) == "")
                    objPropTemp.dtDateOfTranscription = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfTranscription = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfTrans));
                if (GetCustDocPropValue(wdDoc, sDateOfInj) == "")
                    objPropTemp.dtDateOfInjury = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfInjury = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfInj));
                if (GetCustDocPropValue(wdDoc, sDateOfBir) == "")
                    objPropTemp.dtDateOfBirth = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfBirth = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfBir));
                if (GetCustDocPropValue(wdDoc, sDateOfVis) == "")
                    objPropTemp.dtDateOfVisit = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfVisit = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfVis));
                if (GetCustDocPropValue(wdDoc, sDateOfAdm) == "")
                    objPropTemp.dtDateOfAdmission = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfAdmission = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfAdm));
                if (GetCustDocPropValue(wdDoc, sDateOfDict) == "")
                    objPropTemp.dtDateOfDictation = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfDictation = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfDict));
                if (GetCustDocPropValue(wdDoc, sDateOfDis) == "")
                    objPropTemp.DateOfDischarge = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.DateOfDischarge = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfDis));
                if (GetCustDocPropValue(wdDoc, sDateOfOper) == "")
                    objPropTemp.dtDateOfOperation = Convert.ToDateTime("01/01/1900");
                else
                    objPropTemp.dtDateOfOperation = Convert.ToDateTime(GetCustDocPropValue(wdDoc, sDateOfOper));
                objPropTemp.conditions = (int)ApplicationSettings.operators.Reinserting;
                ClassForJobs cfj = new ClassForJobs();

            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex3:", ex.Message);
                throw ex;
            }
        }


       
        /// <summary>
        /// Returns the named custom property's value from Doc as a string. Both the collection and
        /// the property object are late-bound: Item fetches the property by name, then its Value is
        /// read and converted with ToString. A missing name makes the lookup fail; the message is
        /// logged and the exception rethrown.
        /// </summary>
        private String GetCustDocPropValue(Word.Document Doc, String property) 
        {
            try
            {
                object obj = Doc.CustomDocumentProperties;
                Type objType;
                objType = obj.GetType();
                object p = objType.InvokeMember("Item", BindingFlags.GetProperty, null, obj, new object[] { property });
                Type pType = p.GetType();
                return pType.InvokeMember("Value", BindingFlags.GetProperty, null, p, new object[] { }).ToString();
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex4:",ex.Message);
                throw ex;
            }
        }
         


        /// <summary>
        /// Same lookup as the overload above but on oDoc, so Open must have run first;
        /// UpdateCustDocProperty relies on it.
        /// </summary>
        private String GetCustDocPropValue(String property)
        {
            try
            {
                object obj = oDoc.CustomDocumentProperties;
                Type objType;
                objType = obj.GetType();
                object p = objType.InvokeMember("Item", BindingFlags.GetProperty, null, obj, new object[] { property });
                Type pType = p.GetType();
                return pType.InvokeMember("Value", BindingFlags.GetProperty, null, p, new object[] { }).ToString();
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex5:",ex.Message);
                throw ex;
            }
        }

        public void DeleteCustDocProp(Word.Document objDoc)
        {
            
            object obj = objDoc.CustomDocumentProperties;
            Type objType;
            objType = obj.GetType();
            String parmName = "foo";
            Object[] args;
            args = new Object[] { parmName };

            try
            {
            }
            catch (Exception ex)
            {
            }
        }

        public void GetDocProperty()
        {
            try
            {
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// for document statistics
        /// </summary>
        /// <param name="Doc">document object</param>
        public propertyWord GetWordSatistics(Word.Document Doc)
        {
            // Asks Word for four statistics of Doc: words, lines, characters without spaces and
            // characters with spaces. The same Missing value is passed each time as the
            // footnotes-and-endnotes argument, leaving it at Word's default.
            propertyWord oPropWord = new propertyWord(); 
            object wordCount = Missing.Value;

            oPropWord.intWordCount = Doc.ComputeStatistics(
                Microsoft.Office.Interop.Word.WdStatistic.wdStatisticWords, ref wordCount);
            
            oPropWord.intLineCount = Doc.ComputeStatistics(
                Microsoft.Office.Interop.Word.WdStatistic.wdStatisticLines, ref wordCount);

            oPropWord.intCharCount= Doc.ComputeStatistics(
                Microsoft.Office.Interop.Word.WdStatistic.wdStatisticCharacters, ref wordCount);
            
            oPropWord.intCharWithSpace = Doc.ComputeStatistics(
                Microsoft.Office.Interop.Word.WdStatistic.wdStatisticCharactersWithSpaces, ref wordCount);

            return oPropWord;
        }

        public void UpdateWdCommentsWithQA()
        {
        }

        /// <summary>
        /// remove all section breaks from the document
        /// </summary>
        public void ClearAllFromDoc(Word.Document objDoc)
        {
            // Replaces every Word section-break mark "^b" with nothing, working through
            // oWordAppl.Selection, so objDoc must be the active document. objDoc itself is only
            // used to set its window to print view at 100% zoom before the replace.
            try
            {
                Object missing = System.Reflection.Missing.Value;
                Object oReplace = Word.WdReplace.wdReplaceAll;

                oWordAppl.Selection.WholeStory();
                oWordAppl.Selection.Find.ClearFormatting();
                oWordAppl.Selection.Find.Replacement.ClearFormatting();
                oWordAppl.Selection.Find.Text = "^b";
                oWordAppl.Selection.Find.Replacement.Text = "";
                // Start the search at the beginning of the document. 
                oWordAppl.Selection.Find.Forward = true;

                // Wrap is set to continue, so the search does not stop at the end of the
                // selection.
                oWordAppl.Selection.Find.Wrap = Word.WdFindWrap.wdFindContinue;
                oWordAppl.Selection.Find.Format = false;

                // Turn off Match case. 
                oWordAppl.Selection.Find.MatchCase = false;

                // Turn off Match whole word only. 
                oWordAppl.Selection.Find.MatchWholeWord = false;

                // Turn off Match wildcards. 
                oWordAppl.Selection.Find.MatchWildcards = false;

                // Turn off Match sounds like. 
                oWordAppl.Selection.Find.MatchSoundsLike = false;

                // Turn off Match all word forms. 
                oWordAppl.Selection.Find.MatchAllWordForms = false;

                objDoc.ActiveWindow.View.Type = Word.WdViewType.wdPrintView;
                objDoc.ActiveWindow.ActivePane.View.Zoom.Percentage = 100;

                // All of Execute's arguments are missing except Replace, so the text and options
                // set on Find above are the ones used. wdReplaceAll changes every match in one
                // call.
                oWordAppl.Selection.Find.Execute(ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing,
                     ref oReplace, ref missing, ref missing,
                     ref missing, ref missing);

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// search and replace all the text in doc. 
        /// </summary>
        /// <param name="strFind">Old value</param>
        /// <param name="strReplace">New value</param>
        public void FindAndReplacement(string strFind, string strReplace)
        {
            try
            {
                object unit;
                object movementType = Type.Missing;
                movementType = Microsoft.Office.Interop.Word.WdMovementType.wdExtend;
                unit = Microsoft.Office.Interop.Word.WdUnits.wdStory;
                // HomeKey with wdStory and wdExtend extends the selection from wherever it is back
                // to the start of the story. Find options such as case and wildcards are not set
                // here, so they keep whatever values the Selection's Find last had, for example
                // from ClearAllFromDoc.
                oWordAppl.Selection.HomeKey(ref unit, ref movementType);

                // The strings go into Find unchanged, so any Word special characters in them, such
                // as "^p", keep their Word meaning.
                oWordAppl.Selection.Find.Text = strFind;
                oWordAppl.Selection.Find.Replacement.Text = strReplace;

                object missing = System.Reflection.Missing.Value;
                object Replace = Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;

                oWordAppl.Selection.Find.Execute(ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing,
                     ref Replace, ref missing, ref missing,
                     ref missing, ref missing);
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex6:", ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Collect the names of the bookmarks to fill for the template
        /// </summary> 
        public string fillWordBookmarks(Word.Document objWordDoc, TemplateClass propDemogTemp,
                                           WordAppProp propIsBookmark)
        {
            // Builds a list of bookmark names as one string. It starts with a "Dept<name>::" head
            // holding the template name, then adds one semicolon-ended name for each flag set in
            // propIsBookmark, in a fixed order, with AGE always included. The document is not
            // changed. Example: TemplateName "Cardio" with only isPFName and isMRNumber set gives
            // "Dept<Cardio>::PFNAME;AGE;MRNUM;". A null TemplateName keeps the literal
            // "Dept<TemplateName>::" head.
            String bookName = "Dept<TemplateName>::";
            string name = null;
            string pDate = null;
            try
            {
                System.DateTime DateOfBirth = propDemogTemp.dtDateOfBirth;
                int Age = System.DateTime.Now.Year - DateOfBirth.Year;
                if (Age > 0)
                {
                }
                else
                {
                }

                if (propIsBookmark.TemplateName != null)
                {
                    bookName = "Dept<" + propIsBookmark.TemplateName + ">::";
                }

                if (propIsBookmark.isPFName)
                {
                    bookName = bookName + "PFNAME;";
                }
                // AGE is appended for every template, between PFNAME and PLNAME, whatever the
                // flags hold.
                bookName = bookName + "AGE;";
                if (propIsBookmark.isPLName)
                {
                    bookName = bookName + "PLNAME;";
                }
                
                if (propIsBookmark.isMRNumber)
                {
                    bookName = bookName + "MRNUM;";
                    
                }
                if (propIsBookmark.isSocialSN)
                {
                    bookName = bookName + "PSSNUM;";
                }
                if (propIsBookmark.isRoomNumber)
                {
                    bookName = bookName + "ROOMNUM;";
                }
                if (propIsBookmark.isAttendingPhysician)
                {
                    bookName = bookName + "ATTENPHY;";
                }
                if (propIsBookmark.isRefPhysician)
                {
                    bookName = bookName + "REFERPHY;";
                }
                if (propIsBookmark.isPatientAccNo)
                {
                    bookName = bookName + "PACCNUM;";
                }

                // strDictatePhysician must not be null, or Split throws and the exception reaches
                // the caller.
                string[] dName = propDemogTemp.strDictatePhysician.Split('*');
                if (propIsBookmark.isDictatePhysician)
                {
                    if (propIsBookmark.isCredential)
                    {
                    }
                    else
                    {
                    }

                    // A dictating physician adds three names together, whatever isCredential
                    // holds.
                    bookName = bookName +  "DICTPHY;";
                    bookName = bookName +  "DICTPHYF;";
                    bookName = bookName +  "DICTPHYL;";

                }
                if (propIsBookmark.isMtInitial)
                {
                    bookName = bookName + "MTINI;";
                }
                if (propIsBookmark.isQaInitial)
                {
                    bookName = bookName + "QAINI;";
                }
                if (propIsBookmark.isSupInitial)
                {
                    bookName = bookName + "SUPINI;";
                }
                if (propIsBookmark.isDicInitial)
                {
                    bookName = bookName + "DICTINI;";
                }
                if (propIsBookmark.isCredential)
                {
                    bookName = bookName + "Credentials;";
                }
                if (propIsBookmark.isDictatorid)
                {
                    bookName = bookName + "DictatorId;";
                }
                if (propIsBookmark.isSubSet)
                {
                    bookName = bookName + "Subset;";
                }
                //working type
                if (propIsBookmark.isWorkType)
                {
                }

                if (propIsBookmark.isDateOfAdmission)
                {
                    pDate = propDemogTemp.dtDateOfAdmission.ToShortDateString();
                    if (pDate == "1/1/1900" || pDate == "01/01/1900")
                    {
                    }
                    else
                    {
                    }
                    bookName = bookName + "DATEADM;";
                }
                if (propIsBookmark.isDateOfBirth)
                {
                    bookName = bookName + "DATEBIR;";
                }
                if (propIsBookmark.isDateOfDictation)
                {
                    bookName = bookName + "DATEDICT;";
                }
                if (propIsBookmark.isDateOfDischarge)
                {
                    bookName = bookName + "DATEDIS;";
                }
                if (propIsBookmark.isDateOfInjury)
                {
                    bookName = bookName + "DATEINJ;"; 
                }
                if (propIsBookmark.isDateOfOperation)
                {
                    bookName = bookName + "DATEOPER;";
                }
                if (propIsBookmark.isDateOfTranscription)
                {
                    bookName = bookName + "DATETRANS;"; 
                }
                if (propIsBookmark.isDateOfVisit)
                {
                    bookName = bookName + "DATEVIS;"; 
                }

                //header
                if (propIsBookmark.isPatientAccNo1)
                {
                }
                if (propIsBookmark.isSocialSN1)
                {
                }
                if (propIsBookmark.isRoomNumber1)
                {
                }
                if (propIsBookmark.isPFName1)
                {
                }
                if (propIsBookmark.isPLName1)
                {
                }
                if (propIsBookmark.isDateOfAdmission1)
                {
                }
                if (propIsBookmark.isDateOfBirth1)
                {
                }
                if (propIsBookmark.isDateOfDictation1)
                {
                }
                if (propIsBookmark.isDateOfDischarge1)
                {
                }
                if (propIsBookmark.isDateOfInjury1)
                {
                }
                if (propIsBookmark.isDateOfOperation1)
                {
                }
                if (propIsBookmark.isDateOfTranscription1)
                {
                }
                if (propIsBookmark.isDateOfVisit1)
                {
                }
            }

            catch (Exception ex)
            {
                ex.ToString();
                throw;
            }
            
            // Splitting the part after "::" on ';' gives the names in the order they were
            // appended, plus an empty last piece after the final ';'.
            return bookName;
        }
        
        /// <summary>
        /// specific bookmark filling
        /// </summary>
        public void editBookmark(Word.Document objWordDocument, string strBookmark, string bookmarkValue)
        {
            // Replace values in the bookmarks with the user entered values.
            if (objWordDocument.Bookmarks.Exists(strBookmark))
            {
                // Create an object that represents the specified Bookmark,
                object name = strBookmark;
                // Assigning Text replaces the bookmark's content, and Word drops a bookmark when
                // its whole range is overwritten. The Add below therefore recreates it under the
                // same name around the new text; without it, a second call for the same name would
                // find no bookmark and do nothing. A name that does not exist is skipped silently.
                Word.Range wrdRng = objWordDocument.Bookmarks.get_Item(ref name).Range;
                //Insert the user input into the Bookmark Range
                wrdRng.Text = bookmarkValue;

                // Create an object that references the Bookmark range. This allows Word
                // to update the bookmark based on the user's selection.
                object range = wrdRng;

                //Add the Bookmark to the Word document, based on the user's selection.
                objWordDocument.Bookmarks.Add(strBookmark, ref range);
            }
        }

        /// <summary>
        /// Turns the '/'-separated date in dmyDate into "Month D, YYYY". The m argument is
        /// overwritten and only dmyDate is read, so CheckDate must set it first. i == 1 keeps the
        /// day as given, and any other i pads it to two digits. With dmyDate "3/7/2020 12:00:00
        /// AM", i = 1 gives "March 7, 2020" and i = 2 gives "March 07, 2020".
        /// </summary>
        protected String MonthFormat(String m, int i)
        {
            char ch = '/';
            // If CheckDate has not run on this instance, dmyDate is null and Split throws.
            string[] dVal = dmyDate.Split(ch);
            string Mth = "";
            string year = "";
            if (i == 1)
            {
                dVal[1] = dVal[1];
            }
            else
            {
                if (dVal[1].Length == 1)
                {
                    dVal[1] = "0" + dVal[1];
                }
            }
            // Padding the month first lets the twelve tests compare two-digit strings. A month
            // outside 01 to 12 leaves Mth empty, and the result then starts with a space.
            if (dVal[0].Length == 1) { dVal[0] = "0" + dVal[0]; }
            if (dVal[0] == "01") { Mth = "January"; }
            if (dVal[0] == "02") { Mth = "February"; }
            if (dVal[0] == "03") { Mth = "March"; }
            if (dVal[0] == "04") { Mth = "April"; }
            if (dVal[0] == "05") { Mth = "May"; }
            if (dVal[0] == "06") { Mth = "June"; }
            if (dVal[0] == "07") { Mth = "July"; }
            if (dVal[0] == "08") { Mth = "August"; }
            if (dVal[0] == "09") { Mth = "September"; }
            if (dVal[0] == "10") { Mth = "October"; }
            if (dVal[0] == "11") { Mth = "November"; }
            if (dVal[0] == "12") { Mth = "December"; }

            // Substring(0, 4) keeps only the year from the third part and drops any time. A third
            // part shorter than four characters throws ArgumentOutOfRangeException, and fewer than
            // three parts throws IndexOutOfRangeException.
            m = Mth + " " + dVal[1] + ", " + dVal[2].Substring(0, 4);
            return m;
        }
        /// <summary>
        /// Formats a month/day/year date string according to the code in format. The input must
        /// split on '/' into month, day and year, with the first four characters of the year part
        /// being the full year, as an en-US short or full DateTime string is. An unknown format
        /// returns an empty string, and any exception is logged and rethrown.
        /// </summary>
        protected String CheckDate(String date, String format)
        {
            try
            {
                // Stored in the field for MonthFormat, which the DATEM2 and DATEM6 branches call.
                dmyDate = date;
                String retdate = "";
                // Example: "3/7/2020 12:00:00 AM" gives "03-07-2020".
                if (format == "DATEM1") // MM-DD-YYYY
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    if (dVal[0].Length == 1) { dVal[0] = "0" + dVal[0]; }
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    retdate = dVal[0] + "-" + dVal[1] + "-" + dVal[2].Substring(0, 4);
                }
                // The rebuilt retdate is passed to MonthFormat, which reads dmyDate instead.
                // "3/7/2020" gives "March 7, 2020", with the day unpadded because i is 1.
                if (format == "DATEM2") // Month D, YYYY
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                    retdate = MonthFormat(retdate, 1);
                }
                // Example: "3/7/2020" gives "03/07/2020".
                if (format == "DATEM3") //MM/DD/YYYY
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                    if (dVal[0].Length == 1) { dVal[0] = "0" + dVal[0]; }
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                }
                // Substring(2, 2) takes the last two digits of the year, so "3/7/2020" gives
                // "03/07/20".
                if (format == "DATEM4") // MM/DD/YY
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                    if (dVal[0].Length == 1) { dVal[0] = "0" + dVal[0]; }
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(2, 2);
                }
                // Same as DATEM4 but with dashes: "3/7/2020" gives "03-07-20".
                if (format == "DATEM5") // MM-DD-YY
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                    if (dVal[0].Length == 1) { dVal[0] = "0" + dVal[0]; }
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    retdate = dVal[0] + "-" + dVal[1] + "-" + dVal[2].Substring(2, 2);
                }
                // MonthFormat pads the day because i is 2, so "3/7/2020" gives "March 07, 2020".
                if (format == "DATEM6") //Month, Day, Year 
                {
                    char ch = '/';
                    string[] dVal = dmyDate.Split(ch);
                    string Mth = "";
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    if (dVal[1].Length == 1) { dVal[1] = "0" + dVal[1]; }
                    retdate = dVal[0] + "/" + dVal[1] + "/" + dVal[2].Substring(0, 4);
                    retdate = MonthFormat(retdate, 2);
                }
                // The format codes differ from one another, so at most one block sets retdate, and
                // an unknown code leaves it empty.
                return retdate;
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex7:",ex.Message);
                throw ex;
            }
        }
        #endregion
    }
}
