/*
 * Copies files on disk for download and lists uploaded documents. Filedownload makes sure a fixed
 * local download folder exists, reads a whole source file into memory through DownloadFile and
 * writes it under that folder, refusing names that would land outside it. loadFile fills the
 * inherited list with numbered rows of date, name and status from the data layer, read back
 * through the typed indexer. ZipFolder copies chosen files into a scratch folder under the
 * destination, packs that folder into one zip named after the destination, and reports problems
 * through its returned string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using AlraDex.Data;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Word;

namespace AlraDex.Business
{
    public class WordDocumentdownload : CollectionBase
    {
        DataFileUpload objDAL = new DataFileUpload();
              
        public void addAddress()
        { }

        /// <summary>
        /// Example: fileName "report.doc" resolves to C:\Downloadedfiles\report.doc, while
        /// "..\report.doc" resolves to C:\report.doc, fails the prefix check and throws before the
        /// source is read. The folder is created first, so it exists even when the name is
        /// rejected.
        /// </summary>
        public void Filedownload(string filepath, string fileName)
        {            
            Createfolder(filepath, fileName);
            // GetFullPath keeps the trailing backslash, so the prefix check also rejects a sibling
            // folder such as C:\DownloadedfilesX.
            string downloadFolder = Path.GetFullPath("C:\\Downloadedfiles\\");
            string targetPath = Path.GetFullPath(Path.Combine(downloadFolder, fileName));
            if (!targetPath.StartsWith(downloadFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must refer to a file inside the download folder.", "fileName");
            }
            FileStream stream = null;
            byte[] DocumentForDownload = null;
            DocumentForDownload = DownloadFile(filepath);
            // FileMode.Create replaces any existing file of that name.
            stream = new FileStream(targetPath, FileMode.Create);
            try
            {
                stream.Write(DocumentForDownload, 0, DocumentForDownload.Length);
            }
            finally
            {
                stream.Close();
            }
            stream = null;
        }

        /// <summary>
        /// Both parameters are ignored; the folder is always the same fixed path Filedownload
        /// writes into.
        /// </summary>
        public void Createfolder(string filepath, string fileName)
        {
            if (!Directory.Exists("C:\\Downloadedfiles\\"))
            {
                Directory.CreateDirectory("C:\\Downloadedfiles\\");
            }
        }

        /// <summary>
        /// Loads the whole file into one array sized from the stream length. If File.Open throws,
        /// no stream exists yet and nothing needs closing.
        /// </summary>
        public byte[] DownloadFile(string FName)
        {
            FileStream stream = null;
            stream = File.Open(FName, FileMode.Open, FileAccess.Read);
            byte[] buf = new byte[stream.Length];
            try
            {
                stream.Read(buf, 0, (int)stream.Length);
            }
            finally
            {
                stream.Close();
            }
            return buf;
        }

        public new WordDocumentdownload_Properties this[int Index]
        {
            get
            {
                return ((WordDocumentdownload_Properties)(List[Index]));
            }
        }

        /// <summary>
        /// Replaces the list with one row per reader record, numbered from 1 in reader order; on
        /// failure the reader is closed and the exception passed up.
        /// </summary>
        public void loadFile(string doctorname,int CUID)
        {
            IDataReader DR = null;
            try
            {

                List.Clear();
                DR = objDAL.Getfildetails( doctorname, CUID);
                int count = 0;
                while (DR.Read())
                {
                    count += 1;
                    WordDocumentdownload_Properties objProps = new WordDocumentdownload_Properties();
                    objProps.SrNo = count;
                    objProps.UpdatedDate = DR["UpdatedDate"].ToString();
                    objProps.FileName = DR["FileName"].ToString();
                    objProps.Status = DR["Status"].ToString();


                    List.Add(objProps);
                }
                DR.Close();
            }
            catch (Exception ex)
            {
                if (DR != null) DR.Close();
                throw ex;
            }
        }

        /// <summary>
        /// An empty return means every listed file was found and zipped; a sentence means the
        /// operation failed; otherwise it lists missing files, each prefixed with a backslash, e.g.
        /// "\b.doc" when b.doc is absent, while the zip still holds the files that exist.
        /// </summary>
        public string ZipFolder(string source, string Destination, string[] files)
        {
            string filepath = "";

            if (files.Length < 1)
            {
                return filepath = "Please select files";
            }
            if (Destination == string.Empty)
            {
                return filepath = Destination + ": Folder not found";
            }

            string[] BufferName;
            // The zip is named after the last path segment: "D:\out\batch" gives
            // D:\out\batch\batch.zip. A trailing separator leaves an empty last segment and a file
            // named ".zip".
            BufferName = Destination.Split(Path.DirectorySeparatorChar);
            string FileName = BufferName[BufferName.Length - 1];

            FileInfo zipFile = new FileInfo(Destination + Path.DirectorySeparatorChar + FileName + ".zip");

            // Files left in TempZipFile by an earlier run that failed are not packed again.
            if (Directory.Exists(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar))
            {
                Directory.Delete(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar, true);
            }
            Directory.CreateDirectory(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar);
            string temp = Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar;
            for (int i = 0; i < files.Length; i++)
            {
                // source is joined to the name without a separator, so it must end with one, as in
                // "C:\src\" plus "a.doc".
                string t = source + files[i].ToString();

                FileInfo file1 = new FileInfo(t);
                if (file1.Exists)
                {
                    try
                    {
                        // Overwrite is on, so two entries with the same file name leave only the
                        // later copy in the zip.
                        file1.CopyTo(temp + file1.Name, true);
                    }
                    catch
                    {
                        // A failed copy removes the scratch folder and returns before any zip is
                        // written.
                        Directory.Delete(temp, true);

                        return filepath = "Files not downloaded";
                    }
                }
                else
                {
                    filepath += "\\" + files[i];
                }
            }
            try
            {
                // Packs whatever the scratch folder now holds, which is the set of files copied
                // above.
                string[] filenames = Directory.GetFiles(temp);

                using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream s =
                    new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(Destination + Path.DirectorySeparatorChar + FileName + ".zip")))
                {

                    s.SetLevel(9); // 0 - store only to 9 - means best compression

                    byte[] buffer = new byte[4096];

                    foreach (string file in filenames)
                    {

                        // Entries hold only the file name, with no folders, and are stamped with
                        // the current time instead of the file's own.
                        ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(file));

                        entry.DateTime = DateTime.Now;

                        s.PutNextEntry(entry);

                        using (FileStream fs = File.OpenRead(file))
                        {
                            int sourceBytes;

                            do
                            {
                                // The loop stops after a read returns 0; the final Write of zero
                                // bytes adds nothing.
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                s.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }

                    s.Finish();
                    s.Close();
                }
                // Reached only on success; if zipping throws, the scratch folder stays and the
                // message replaces any missing-file list.
                Directory.Delete(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar, true);
            }
            catch (Exception ex)
            {
                filepath = "Files not downloaded";
            }

            return filepath;

        }
    }

    /// <summary>
    /// One row from loadFile; SrNo is its 1-based position and the other values are text from the
    /// reader.
    /// </summary>
    public class WordDocumentdownload_Properties
    {
        private int IntSrNo;
        private string strUpdatedDate;
        private string strfilename;
        private string strstatus;

        public int SrNo { get { return IntSrNo; } set { IntSrNo = value; } }
        public string UpdatedDate { get { return strUpdatedDate; } set { strUpdatedDate = value; } }
        public string FileName { get { return strfilename; } set { strfilename = value; } }
        public string Status { get { return strstatus; } set { strstatus = value; } }

    }
}
