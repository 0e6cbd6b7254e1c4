/*
 * Business-layer collection that moves files on disk and forwards job, hospital, department,
 * doctor and feedback queries to one DataFileUpload instance. On the file side it copies a chosen
 * file into a destination folder under a new name, or packs it alone into a zip through a scratch
 * TempZipFile folder. It also gzip-compresses and decompresses single files. The inherited list is
 * filled in two ways: Getfiles appends wav listings and _GetCUMID clears the list and loads CUMID
 * rows. Callers read the items back through the indexer as objects, and the item type depends on
 * which loader ran.
 */
using System;
using System.Collections;
using AlraDex.Data;
using System.IO;
using System.Data;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;

namespace AlraDex.Business
{
    public class FileUpload : System.Collections.CollectionBase
    {
        /// <summary>
        /// Data-layer object reused by every database call in this class; it is created with the
        /// instance, so each FileUpload has its own.
        /// </summary>
        DataFileUpload objDataFileUpload = new DataFileUpload();
        /// <summary>
        /// Passes the data layer the name twice, whole and with its last four characters cut off,
        /// so "scan.doc" sends both "scan.doc" and "scan"; the returned string comes straight from
        /// the data layer.
        /// </summary>
        public string Getfilename(string fileame,  int CUID,int updatedUID,string Doctorname)
        {
            try
            {
                return objDataFileUpload.Getfilename(fileame, GetfilenameWOExtension(fileame), CUID, updatedUID,Doctorname);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Drops the last four characters whatever they are, which matches a dot plus a
        /// three-letter extension: "note.wav" becomes "note", but "a.docx" becomes "a.". Names
        /// shorter than four characters make Remove throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetfilenameWOExtension(string fileameWOExt)
        {
            int len = fileameWOExt.Length;
            fileameWOExt = fileameWOExt.Remove(len - 4, 4);
            return fileameWOExt;
        }

        public string FilenameVerification(string sourceDirectory, string fileName)
        {
            try
            {
                // The DirectoryInfo is built even for a folder that doesn't exist; CheckFolder
                // tests existence itself and answers "False".
                DirectoryInfo source = new DirectoryInfo(sourceDirectory);
                return CheckFolder(source, fileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one of three strings. It gives "False" when the name doesn't end in DOC in any
        /// case, or when the folder is missing. It gives "True" when the folder already holds a
        /// file of that name, compared case-insensitively, and otherwise the name passed in. For
        /// example, "Report.doc" against a folder holding "REPORT.DOC" gives "True", and against an
        /// empty folder gives "Report.doc". "x.docx" ends in "OCX" and gives "False". Names under
        /// three characters make Substring throw, and that exception is rethrown.
        /// </summary>
        public string CheckFolder(DirectoryInfo source, string FileName)
        {
            string strres = FileName;
            string fileex;
            int len = FileName.Length;
            fileex = FileName.Substring(len - 3, 3);
            try
            {
                if (fileex.ToUpper() == "DOC")
                {
                    if (!Directory.Exists(source.FullName))
                    {
                        return "False";
                    }

                    FileInfo f;
                    FileInfo[] files = source.GetFiles();
                    for (int j = 0; j < files.Length; j++)
                    {
                        f = files[j];
                        if (FileName.ToUpper() == f.Name.ToUpper())
                        {
                            return "True";
                        }
                    }
                    return strres;
                }
                else
                {
                    return "False";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Copies one file, source plus firstname, into a fresh TempZipFile folder under
        /// Destination and packs every file in that folder into files plus ".zip" at compression
        /// level 9. On success it returns an empty string; otherwise it returns a message, and an
        /// invalid zip name throws instead. source needs its own trailing separator, because
        /// firstname is appended to it directly.
        /// </summary>
        public string ZipFolder(string source, string Destination, string files, string firstname)
        {
            string structure = "";


            if (files.Length < 1)
            {
                return structure = "Please select files";
            }



            if (Destination == string.Empty)
            {
                // Destination is empty here, so the message is just ": Folder not found".
                return structure = Destination + ": Folder not found";
            }


            string[] splitPath = Destination.Split('\\');



            string zipFileName = files;

            // A name holding a directory separator or any other invalid file-name character is
            // rejected, so the archive is written directly inside Destination.
            if (!IsPlainFileName(zipFileName + ".zip"))
            {
                throw new ArgumentException("Invalid file name", "files");
            }

            FileInfo resfolderPath = new FileInfo(Destination + Path.DirectorySeparatorChar + zipFileName + ".zip");

            // Files left in TempZipFile by an earlier run that failed are not packed again.
            if (Directory.Exists(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar))
            {
                Directory.Delete(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar, true);
            }
            // The folder is recreated empty on each call, so the archive holds only the file
            // copied below.
            Directory.CreateDirectory(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar);

            string tempSource = Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar;
            string filepath = source + firstname;
            FileInfo destFile = new FileInfo(filepath);

            try
            {
                destFile.CopyTo(tempSource + destFile.Name, true);

            }
            catch (Exception )
            {
                // If the copy fails, the still-empty folder is removed. Directory.GetFiles below
                // then throws DirectoryNotFoundException, the catch reports "Files not
                // downloaded", and no zip is created because File.Create comes after GetFiles.
                Directory.Delete(tempSource);
            }


            try
            {
          
                string[] filenames = Directory.GetFiles(tempSource);
                using (var s = new ZipOutputStream(File.Create(Destination + Path.DirectorySeparatorChar + zipFileName + ".zip")))
                {
                    s.SetLevel(9);
                    // Each file is streamed through a 4096-byte buffer, so memory use doesn't grow
                    // with file size; the final zero-byte Write at end of file adds nothing.
                    byte[] buffer = new byte[4096];
                    foreach (string filePath in filenames)
                    {
                        var entry = new ZipEntry(Path.GetFileName(filePath));
                        entry.DateTime = DateTime.Now;
                        s.PutNextEntry(entry);
                        using (FileStream fs = File.OpenRead(filePath))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                s.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    // Finish writes the zip's central directory. The scratch folder is deleted
                    // only after the archive is complete, so a failure leaves it for the next call
                    // to clear.
                    s.Finish();
                    s.Close();
                }
                Directory.Delete(Destination + Path.DirectorySeparatorChar + "TempZipFile" + Path.DirectorySeparatorChar, true);
            }
            catch (Exception )
            {
                // Any error while packing becomes this message instead of an exception.
                structure = "Files not downloaded";
            }
            finally
            {

            }

            return structure;

        }

        /// <summary>
        /// Copies source plus firstname into Destination, named files plus the last three
        /// characters of firstname as extension, and returns an empty string on success.
        /// Destination is created if missing. It is joined to the name without a separator, so it
        /// must end with one.
        /// </summary>
        public string Uploadfiles(string source, string Destination, string files, string firstname)
        {
            string structure = "";


            if (files.Length < 1)
            {
                return structure = "Please select files";
            }



            if (Destination == string.Empty)
            {
                return structure = Destination + ": Folder not found";
            }

            if (!Directory.Exists(Destination))
            {
                Directory.CreateDirectory(Destination);

            }

            string tempSource = Destination;
            string filepath = source + firstname;
            FileInfo destFile = new FileInfo(filepath);

            try
            {
                // For files "JOB17" and firstname "take1.wav" the target is "JOB17.wav"; a
                // firstname shorter than three characters throws here.
                string targetName = files + "." + firstname.Substring(firstname.Length - 3, 3);
                // Rejecting invalid file-name characters, which include the directory separator,
                // keeps the copy directly inside Destination.
                if (!IsPlainFileName(targetName))
                {
                    throw new ArgumentException("Invalid file name", "files");
                }
                destFile.CopyTo(tempSource + targetName, true);

            }
            catch (Exception )
            {
                // Errors, including the ArgumentException above and any copy failure, reach the
                // caller unchanged, unlike ZipFolder, which turns packing errors into a message.
                throw;
            }

            return structure;

        }

        /// <summary>
        /// True only when the name has none of the platform's invalid file-name characters and
        /// isn't a bare "." or "..".
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name != "." && name != "..";
        }

        /// <summary>
        /// Writes gzip data, not a zip archive, to destinationFile with ".ZIP" appended. The whole
        /// source is first read into one array, so memory use equals the file size. A missing
        /// source throws FileNotFoundException before any stream is opened.
        /// </summary>
        public void CompressFile(string sourceFile, string destinationFile)
        {
            // Make sure the source file exist
              if (!File.Exists(sourceFile))
                   throw new FileNotFoundException();

            byte[] sourceBytes = null;
            FileStream inFile = null;
            FileStream outFile = null;
            GZipStream compStream = null;
            try
            {
                inFile = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                sourceBytes = new byte[inFile.Length];
                int bytesRead = inFile.Read(sourceBytes, 0, sourceBytes.Length);

                // A single Read may return fewer bytes than requested. A short read throws
                // ApplicationException, which the catch below swallows, so the call returns
                // without ever creating the output file.
                if (bytesRead != sourceBytes.Length)
                {
                    throw new ApplicationException();
                }

                outFile =
                new FileStream(destinationFile + ".ZIP", FileMode.Create, FileAccess.Write);

                // leaveOpen is true, so closing compStream doesn't close outFile. The finally
                // closes compStream before outFile, so the gzip trailer is flushed into the file
                // before it is closed.
                compStream = new GZipStream(outFile,
                        CompressionMode.Compress, true);

                // Do the actual compression
                compStream.Write(sourceBytes, 0, sourceBytes.Length);


            }
            catch (ApplicationException)
            {
            }
            finally
            {
                if (inFile != null) inFile.Close();
                if (compStream != null) compStream.Close();
                if (outFile != null) outFile.Close();
            }

        }

        /// <summary>
        /// Restores one gzip file into destinationFile. The buffer is sized from the uncompressed
        /// length that the gzip format keeps, modulo 2^32, in its last four bytes; those bytes are
        /// read here with BitConverter.
        /// </summary>
        public void DecompressFile(
           string sourceFile, string destinationFile)
        {
            // Make sure the source file exist
            if (!File.Exists(sourceFile))
                throw new FileNotFoundException();

            FileStream inFile = null;
            FileStream outFile = null;
            GZipStream decompStream = null;
            byte[] buf = null;

            try
            {
                inFile = new FileStream(sourceFile, FileMode.Open);

                decompStream =
                  new GZipStream(inFile, CompressionMode.Decompress, true);

                // The size of the decompressed file is fixed
                // and appended to the end of the input file
                buf = new byte[4];
                // For a 1,000-byte gzip file the length comes from bytes 996 to 999. The position
                // is then reset to 0 so the decompressor starts at the gzip header.
                int origFileSize = (int)inFile.Length - 4;
                inFile.Position = origFileSize;
                inFile.Read(buf, 0, 4);
                inFile.Position = 0;
                int bytesToRead = BitConverter.ToInt32(buf, 0);

                // Decompress in 100 bytes large blocks
                buf = new byte[bytesToRead + 100];
                // The 100 spare bytes leave room for the last Read at offset bytesToRead, which
                // asks for 100 bytes and gets 0. For example, a 5,000-byte original gets a
                // 5,100-byte buffer. offset and totalBytesRead always advance together.
                int offset = 0;
                int totalBytesRead = 0;
                while (true)
                {
                    int bytesRead = decompStream.Read(buf, offset, 100);
                    if (bytesRead == 0)
                        break;
                    offset += bytesRead;
                    totalBytesRead += bytesRead;
                }

                // Write the file


                outFile = new FileStream(destinationFile, FileMode.Create);
                // Only the bytes actually decompressed are written, not the spare tail of the
                // buffer.
                outFile.Write(buf, 0, totalBytesRead);
                outFile.Flush();


            }
            catch (ApplicationException)
            {
            }
            finally
            {
                if (inFile != null) inFile.Close();
                if (decompStream != null) decompStream.Close();
                if (outFile != null) outFile.Close();
            }

        }
        /// <summary>
        /// Items come back as object: FilesfromFolder entries after Getfiles, ClsGetCUIMD entries
        /// after _GetCUMID, and the caller casts them.
        /// </summary>
        public object this[int Index]
        {
            get { return List[Index]; }
        }

        public void GetFilefromFolder(string Directory)
        {
            try
            {
                // A missing folder surfaces as DirectoryNotFoundException from GetFiles inside
                // Getfiles and is rethrown here.
                DirectoryInfo source = new DirectoryInfo(Directory);
                Getfiles(source);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Appends one entry for each file whose name ends in lowercase "wav", numbering SrNo from
        /// 1 in the order GetFiles returns. The list isn't cleared, so a second call adds more
        /// entries, with numbering restarting at 1. For a.wav, b.WAV and c.wav, the list gains a as
        /// 1 and c as 2. Names under three characters make Substring throw.
        /// </summary>
        public void Getfiles(DirectoryInfo source)
        {
            int intcount = 0;
            FilesfromFolder objbnew;
            try
            {

                FileInfo f;
                FileInfo[] files = source.GetFiles();
                for (int j = 0; j < files.Length; j++)
                {
                    f = files[j];
                    if (f.Name.Substring(f.Name.Length - 3, 3) == "wav")
                    {
                        intcount = intcount + 1;
                        objbnew = new FilesfromFolder();
                        objbnew.SrNo = intcount;
                        objbnew.filename = f.Name;
                        objbnew.size = f.Length;
                        List.Add(objbnew);
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Replaces the list contents with ClsGetCUIMD rows. The reader is closed if a row fails to
        /// convert.
        /// </summary>
        public void _GetCUMID(Int64 CUID)
        {
            IDataReader _dr = null;
            try
            {
                // Clearing first drops any wav entries, so afterwards the indexer yields only
                // ClsGetCUIMD items.
                List.Clear();
                _dr = objDataFileUpload.GetCUMID(CUID);
                while (_dr.Read())
                {
                    ClsGetCUIMD _dept = new ClsGetCUIMD();
                    _dept.CUMID = Convert.ToInt64(_dr["CUMID"]);
                    List.Add(_dept);
                }

                _dr.Close();

            }
            catch (Exception ex)
            {
                if (_dr != null) _dr.Close();
                throw ex;
            }

        }

        /// <summary>
        /// Unlike _GetCUMID, this hands back the open reader; the caller must read it and close it.
        /// </summary>
        public IDataReader GetCUMID(Int64 CUID)
        {
            System.Data.IDataReader _dr = null;
            _dr = objDataFileUpload.GetCUMID(CUID);
            return _dr;
        }

        /// <summary>
        /// Any failure, including an UpdatedUID that isn't a whole number, comes back as "False"
        /// rather than as an exception.
        /// </summary>
        public string Insertfeedback(float criticalerror, float ncriticalerror, float blank, float omissiom, float percentage, string feedback, string JobNumber, string UpdatedUID,string usermode)
        {
            try
            {
                return objDataFileUpload.Insertfeedback(criticalerror, ncriticalerror, blank, omissiom, percentage, feedback, JobNumber, Convert.ToInt32(UpdatedUID), usermode);
            }
            catch (Exception )
            {
                return "False";

            }


        }

        public string Feedbackcheck(string JobNumber, string UpdatedUID, string usermode)
        {
            try
            {
                // UpdatedUID goes through Convert.ToInt32, so a non-numeric value throws
                // FormatException, which is rethrown.
                return objDataFileUpload.Feedbackcheck(JobNumber,Convert.ToInt32(UpdatedUID),usermode);
            }
            catch (Exception ex)
            {
                throw ex;

            }


        }

        /// <summary>
        /// Returns the data layer's open reader; closing it is left to the caller, as with
        /// GetDepartment and GetDoctor.
        /// </summary>
        public IDataReader GetHospitals()
        {
            System.Data.IDataReader _dr = null;
            _dr = objDataFileUpload.GetHospitals();
            return _dr;
        }

        public IDataReader GetDepartment(long CID)
        {
            System.Data.IDataReader _dr = null;
            _dr = objDataFileUpload.GetDepartment(CID);
            return _dr;
        }

        public IDataReader GetDoctor(long CUMID)
        {
            System.Data.IDataReader _dr = null;
            _dr = objDataFileUpload.GetDoctor(CUMID);
            return _dr;
        }

        /// <summary>
        /// Like Getfilename, passes the name both whole and without its last four characters, with
        /// a CUMID in place of a doctor name.
        /// </summary>
        public string GetFinalfilename(string fileame,int CUID, int updatedUID,int CUMID)
        {
            try
            {
                return objDataFileUpload.GetFinalfilename(fileame, GetfilenameWOExtension(fileame), CUID, updatedUID, CUMID);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }


    /// <summary>
    /// One row of the wav listing built by Getfiles: its 1-based position, the file name and the
    /// length in bytes.
    /// </summary>
    public class FilesfromFolder
    {
        Int64 intsize;
        int intSrNo;
        string strfilename;

        public int SrNo
        {
            get { return intSrNo; }
            set { intSrNo = value; }
        }
        public string filename
        {
            get { return strfilename; }
            set { strfilename = value; }
        }

        public Int64 size
        {
            get { return intsize; }
            set { intsize = value; }
        }
    }

    /// <summary>
    /// Holds one CUMID value read by _GetCUMID.
    /// </summary>
    public class ClsGetCUIMD
    {
        private Int64 intCUMID;

        public Int64 CUMID
        {
            get { return intCUMID; }
            set { intCUMID = value; }
        }
    }
}
