/*
 * Drives Word through a WordApp wrapper to carry a job document through its stages. A new job's
 * document is built from a template, with bookmarks and properties filled in. The document is then
 * reopened and saved again after the MT, QA and Sup submissions, and each of those returns
 * statistics in a propertyWord. Folder paths come from application settings read when the instance
 * is built, and file names come from BusinessUtility.renamedFileName with a stage suffix. Most
 * methods open a file on the single WordApp instance, edit it, save it and close it before
 * returning; most also log a failure with a tagged message and rethrow it.
 */
using System;
using System.Configuration;
using AlraDex.Data;
using Word = Microsoft.Office.Interop.Word;



namespace AlraDex.Business
{
    public class WordAppTrigger
    {
        /// <summary>
        /// Each setting is joined to a file name without a separator, so every configured folder
        /// needs a trailing one.
        /// </summary>
        string TemplatePath = ConfigurationManager.AppSettings["WordMod"];
        string DocumentPath = ConfigurationManager.AppSettings["WordDoc"];
        string DocumentPathQA = ConfigurationManager.AppSettings["WordDocQA"];
        string DocumentPathSUP = ConfigurationManager.AppSettings["WordDocSup"];
        string DocumentPathCompleted = ConfigurationManager.AppSettings["wordDocFinal"];
        /// <summary>
        /// Set by getNewWord and kept between calls; when neither branch there sets it, the
        /// previous value, or null on a first call, is returned.
        /// </summary>
        string newFileName;

        /// <summary>
        /// One wrapper per trigger. Its Save, SaveAs and property calls take no document, so a
        /// method has to finish with one file before it opens the next.
        /// </summary>
        WordApp wordApp = new WordApp();

        public WordAppTrigger( string documentPath)
        {
        }



        /// <summary>
        /// Opens fileName and saves it as finalFileName, leaving fileName as it was, then closes
        /// every document on the wrapper.
        /// </summary>
        public void UpdateTemplate(string fileName, string finalFileName)
        {

            wordApp.Open(fileName);
            wordApp.SaveAs(finalFileName);

            wordApp.CloseAll();
        }

        /// <summary>
        /// Copies CommonTemp.dot in the template folder to a new .dot named after tempname and
        /// returns the new template's path.
        /// </summary>
        public string SaveTemplateAs(TemplateClass propDemogTemp)
        {
            Word.Document wdDoc;
            string tempPath = string.Empty;

            try
            {
                tempPath = TemplatePath + "CommonTemp.dot";
                wdDoc = wordApp.Open(tempPath);
                wordApp.SaveAs(TemplatePath + propDemogTemp.tempname + ".dot");
                wordApp.Close();
            }
            catch (Exception ex)
            {
                // The ex8 tag identifies this method in the log; ex9 to ex13 tag the later
                // methods.
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex8:", ex.Message);
                throw ex;
            }
            return TemplatePath + propDemogTemp.tempname + ".dot";
        }

        /// <summary>
        /// Removes the custom properties while the document is unprotected, then protects it again
        /// allowing only form-field entry. Missing.Value as the password means neither call uses a
        /// password.
        /// </summary>
        public void RemoveDocumentProperties(string filename)
        {
            Word.Document wdDoc;
            object Password = System.Reflection.Missing.Value;
            wdDoc = wordApp.Open(filename);
            wdDoc.Unprotect(ref Password);
            wordApp.RemoveCustomProperties();
            wdDoc.Protect(Word.WdProtectionType.wdAllowOnlyFormFields, ref Password, ref Password);
        }

        /// <summary>
        /// Sets the custom property named by the lower-cased init to uMode. It then accepts all
        /// revisions and hides revision marks before it protects, saves and closes the document.
        /// Unprotect runs only when some protection is set, because Word raises an error when
        /// Unprotect is called on an unprotected document.
        /// </summary>
        public void PreDownloadDoc(string init, string file, string uMode)
        {

            try
            {
                object Password = System.Reflection.Missing.Value;
                Word.Document wdDoc;
                wdDoc = wordApp.Open(file);
                wordApp.UpdateCustDocProperty(init.ToLower(), uMode);
                if (wdDoc.ProtectionType != Word.WdProtectionType.wdNoProtection)
                {
                    wdDoc.Unprotect(ref Password);
                }
                // Tracking is switched on before AcceptAllRevisions, so existing revisions are
                // merged into the text while any later edits are recorded.
                wdDoc.TrackRevisions = true;
                wdDoc.AcceptAllRevisions();
                if (wdDoc.ShowRevisions == true)
                {
                    wdDoc.ShowRevisions = false;
                }
                wdDoc.Protect(Word.WdProtectionType.wdAllowOnlyFormFields, ref Password, ref Password);
                wordApp.Save();
                wordApp.CloseAll();
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex9:", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Opens the MT-named copy in the QA folder and reads its custom properties for the MT
        /// initial and tid. It then accepts all revisions, protects the document and stamps it "QA
        /// File" before saving. The returned statistics are taken after the revisions are accepted.
        /// </summary>
        public propertyWord SaveFileAfterMtSubmission(TemplateClass propDemogTemp, WordAppProp propIsBookmark)
        {
            propertyWord objWord = new propertyWord();
            try
            {
                string strAppendUser = "QA File";
                object Password = System.Reflection.Missing.Value;

                Word.Document wdDoc;

                BusinessUtility objsplitMod = new BusinessUtility();
                string strfileex = objsplitMod.renamedFileName(propIsBookmark.JobNumber, "MT");
                wdDoc = wordApp.Open(DocumentPathQA + strfileex);

                wordApp.ReadCustDocProp(wdDoc, propDemogTemp.mtInitial, propDemogTemp.tid);
                // Unprotect here is unconditional, so the file must already be protected; an
                // unprotected one raises an error that is logged and rethrown.
                wdDoc.Unprotect(ref Password);
                wdDoc.TrackRevisions = true;
                wdDoc.AcceptAllRevisions();
                // The QA copy hides the revisions, however the file was saved.
                wdDoc.ShowRevisions = false;

                wdDoc.Protect(Word.WdProtectionType.wdAllowOnlyFormFields, ref Password, ref Password);
                
                objWord = wordApp.GetWordSatistics(wdDoc);
                
                wordApp.ChangeDocProperty(strAppendUser);
                wordApp.Save();
                wordApp.CloseAll();

            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex10:", ex.Message);
                throw ex;
            }

            return objWord;
        }

        /// <summary>
        /// Opens the QA-named copy in the Sup folder and stamps it "Sup File". Unlike the MT step,
        /// it neither unprotects nor hides revisions, and the statistics are taken before
        /// AcceptAllRevisions. The returned object also carries the file's full path, set after the
        /// document is closed.
        /// </summary>
        public propertyWord SaveFileAfterQaSubmition(TemplateClass propDemogTemp, WordAppProp propIsBookmark)
        {
            propertyWord objWord = new propertyWord();
            try
            {


                string strAppendUser = "Sup File";
                object Password = System.Reflection.Missing.Value;

                Word.Document wdDoc;
                BusinessUtility objsplitMod = new BusinessUtility();
                string strfileex = objsplitMod.renamedFileName(propIsBookmark.JobNumber, "QA");
                wdDoc = wordApp.Open(DocumentPathSUP + strfileex);

                wordApp.ReadCustDocProp(wdDoc, propDemogTemp.mtInitial, propDemogTemp.tid);
                
                objWord = wordApp.GetWordSatistics(wdDoc);
                
                wordApp.ChangeDocProperty(strAppendUser);
                wdDoc.AcceptAllRevisions () ;
                wordApp.Save();
                wordApp.CloseAll();
                objWord.strFileName = DocumentPathSUP + strfileex;
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex11:", ex.Message);
                throw ex;
            }

            return objWord;
        }

        /// <summary>
        /// Final step: opens the file whose full path is in JobNumberTemp and takes statistics
        /// first. It then accepts revisions, runs ClearAllFromDoc and deletes the author and
        /// company properties. The result is saved into the final folder for the job's Hospital and
        /// Dictator, and the database is told the new path.
        /// </summary>
        public propertyWord SaveFileAfterSupSubmission(TemplateClass propDemogTemp, WordAppProp propIsBookmark)
        {
            propertyWord objWord = new propertyWord();
            try
            {
                object Password = System.Reflection.Missing.Value;

                Word.Document wdDoc;
                wdDoc = wordApp.Open(propIsBookmark.JobNumberTemp);

                BusinessUtility objsplitMod = new BusinessUtility();
                wordApp.ReadCustDocProp(wdDoc, propDemogTemp.mtInitial, propDemogTemp.tid);
                objWord = wordApp.GetWordSatistics(wdDoc);
                wdDoc.Unprotect(ref Password);
                // Tracking is switched off so that the changes made below are not recorded as new
                // revisions in the final copy.
                wdDoc.TrackRevisions = false;

                wdDoc.AcceptAllRevisions();
                wordApp.ClearAllFromDoc(wdDoc);
                wordApp.DeleteDocProperty(propIsBookmark.strWdAuthor, propIsBookmark.strWdCompany);

                string strautoTr = objsplitMod.renamedFileName(propIsBookmark.JobNumber, propDemogTemp.StrAppendUser);

                CreateJobs objcJ = new CreateJobs();
                // CheckFolderOrCreate yields the folder under the wordDocFinal setting for this
                // hospital and dictator; finalFile then turns that folder plus the renamed file
                // into the path that is saved.
                string folName = objcJ.CheckFolderOrCreate(ConfigurationManager.AppSettings["wordDocFinal"], propIsBookmark.Hospital, propIsBookmark.Dictator);
                folName = objcJ.finalFile(folName + strautoTr);

                wordApp.SaveAs(folName);
                    wordApp.CloseAll();

                    AlraDex.Data.Generic objFileUpload = new AlraDex.Data.Generic();
                    // The database is updated only after SaveAs and CloseAll succeed, so the
                    // stored final name is the path the file was written to.
                    objFileUpload.UpdateFinalFileName(propIsBookmark.JobNumber, folName);

       
                    objWord.strFileName = folName;
          
            }
            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex12:", ex.Message);
                throw ex;
            }
            return objWord;
        }



        private WordAppProp GetWdAuthorCompany(string hospital)
        {
            try
            {
                string[] WdAuthorCompany = new string[2];
                WordAppProp propOb = new WordAppProp();
                if ((WdAuthorCompany[0].ToString() != null) && (WdAuthorCompany[1].ToString() != null))
                {
                    propOb.strWdAuthor = WdAuthorCompany[0].ToString();
                    propOb.strWdCompany = WdAuthorCompany[1].ToString();
                    if (WdAuthorCompany[0].ToString() == "Default")
                    {
                        propOb.strWdAuthor = "";
                    }
                    if (WdAuthorCompany[1].ToString() == "Default")
                    {
                        propOb.strWdCompany = "";
                    }
                    if (WdAuthorCompany[0].ToString() == "")
                    {
                        propOb.strWdAuthor = "";
                    }
                    if (WdAuthorCompany[1].ToString() == "")
                    {
                        propOb.strWdCompany = "";
                    }
                }
                return propOb;
            }

            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message ex13:", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the path of the job's working file. When TemplateName differs from JobNumber, a
        /// new document is built from TemplatePath plus TemplateName plus ".doc" and saved in the
        /// DocumentPath folder under the "First" name. Otherwise no file is opened, and
        /// StrAppendUser picks the path of the existing stage copy.
        /// </summary>
        public string getNewWord(TemplateClass propDemogTemp, WordAppProp propIsBookmark, string strUserId)
        {
            Word.Document wrdDoc;
            string pathWithFile = propIsBookmark.TemplatePath + propIsBookmark.TemplateName + ".doc";
            string strAppendUser;

            try
            {
                object Password = System.Reflection.Missing.Value;
                if (propIsBookmark.TemplateName != propIsBookmark.JobNumber)
                {
                    wrdDoc = wordApp.Open(pathWithFile);
                    BusinessUtility objsplitMod = new BusinessUtility();
                    strAppendUser = objsplitMod.renamedFileName(propIsBookmark.JobNumber,"First");

                    wrdDoc.Unprotect(ref Password);
                    // Bookmarks are filled while protection is off. The returned value is stored
                    // in strKeyField on the caller's TemplateClass, so the property calls below
                    // receive it.
                    propDemogTemp.strKeyField = wordApp.fillWordBookmarks(wrdDoc, propDemogTemp, propIsBookmark);
                    wrdDoc.Protect(Word.WdProtectionType.wdAllowOnlyFormFields, ref Password, ref Password);
                    wordApp.CreateDocProperty(propDemogTemp, strUserId);
                    wordApp.CreateCustDocProperty(propDemogTemp);
                    wordApp.SaveAs(DocumentPath + strAppendUser);
                    object objJobNo = propIsBookmark.JobNumber;
                    wordApp.CloseAll();
                    newFileName = DocumentPath  + strAppendUser;
                }
                else
                {
                    BusinessUtility objsplitMod = new BusinessUtility();
                    // "QA" picks the MT-named file in the QA folder, and "Sup" picks the QA-named
                    // file in the Sup folder; any other value leaves newFileName unchanged.
                    if (propDemogTemp.StrAppendUser == "QA")
                    {
                        strAppendUser = objsplitMod.renamedFileName(propIsBookmark.JobNumber, "MT");
                        newFileName = DocumentPathQA + strAppendUser ;
                    }
                    if (propDemogTemp.StrAppendUser == "Sup")
                    {
                        strAppendUser = objsplitMod.renamedFileName(propIsBookmark.JobNumber, "QA");
                        newFileName = DocumentPathSUP + strAppendUser ;
                    }
                    // This branch opens no document and ends the Word session with Quit.
                    wordApp.Quit();
                    
                }
       }

            catch (Exception ex)
            {
                CommonUtility.WriteLogFile(this.GetType().Name, "Err Message:", ex.StackTrace);
               // Every exception is logged with its stack trace and rethrown.
               if (ex.Message == "This file could not be found." + "Try one or more of the following:" + "* Check the spelling of the name of the document." + "* Try a different file name." + " (D:\\AlraDexData\\Template\\Temp02.dot)")
                {
                }
                else
                {
                    String lblSavemsg = ex.Message;
                    String lblMessagestack = ex.StackTrace;
                }

                if (ex.Message == "The Unprotect method or property is not available because the document is already unprotected.")
                {
                    throw ex;
                }
                throw ex;
            }

            return newFileName;

        }
    }

/// <summary>
/// Carries the counts that GetWordSatistics returns, plus the saved file's path, which the QA and
/// Sup steps fill in.
/// </summary>
public class propertyWord
{
    int wordCountInt, lineCountInt, charCountInt, charWithSpaceInt;
    string fileName;

    public int intWordCount
    {
        get { return wordCountInt; }
        set { wordCountInt = value; }
    }

    public int intLineCount
    {
        get { return lineCountInt; }
        set { lineCountInt = value; }
    }

    public int intCharCount
    {
        get { return charCountInt; }
        set { charCountInt = value; }
    }
    
    public int intCharWithSpace
    {
        get { return charWithSpaceInt; }
        set { charWithSpaceInt = value; }
    }

    public string strFileName
    {
        get { return fileName; }
        set { fileName = value; }
    }
}
}
