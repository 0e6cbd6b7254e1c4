/*
 * Loads upload and download history rows from the data layer in one of two ways.
 * Getuploaddownloaddetails returns the open reader as is, while _Getuploaddownloaddetails reads
 * every row into this collection as UploadDownloadHistory_Properties objects numbered from 1. Each
 * row's columns become strings on its object.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace AlraDex.Business
{
    public class UploadDownloadHistory : CollectionBase
    {
        /// <summary>
        /// The data-layer class shares this class's name, so it is referred to by its full
        /// namespace.
        /// </summary>
        AlraDex.Data.UploadDownloadHistory objDAL = new AlraDex.Data.UploadDownloadHistory();
        public UploadDownloadHistory_Properties this[int Index]
        {
            get { return (UploadDownloadHistory_Properties)List[Index]; }
        }
        
        public IDataReader Getuploaddownloaddetails()
        {
            // The reader is neither read nor closed here, so closing it falls to the caller.
            IDataReader io = null;
                io = objDAL.GetUpDownloadHistory();
                return io;

        }

        public void _Getuploaddownloaddetails()
        {

            IDataReader idr = null;
            try
            {
                // Clearing first means each call replaces the list rather than adding to what an
                // earlier call loaded.
                List.Clear();
                idr = objDAL.GetUpDownloadHistory();
                // Sno counts rows in read order, so three rows get SrNo 1, 2 and 3 whatever their
                // ids.
                int Sno = 0;
                while (idr.Read())
                {
                    Sno = Sno + 1;
                    UploadDownloadHistory_Properties objgetuploaddownloadhistory = new UploadDownloadHistory_Properties();
                    objgetuploaddownloadhistory.SrNo = Sno;
                    // Columns are fetched by name, and ToString turns a null column into an empty
                    // string and dates into text in the current culture's format.
                    objgetuploaddownloadhistory.CUUID = idr["CUUID"].ToString();
                    objgetuploaddownloadhistory.JLID = idr["JLID"].ToString();
                    objgetuploaddownloadhistory.FileName = idr["FileName"].ToString();
                    objgetuploaddownloadhistory.Status = idr["Status"].ToString();
                    objgetuploaddownloadhistory.CreatedDate = idr["CreatedDate"].ToString();
                    objgetuploaddownloadhistory.UpdatedDate = idr["UpdatedDate"].ToString();
                    objgetuploaddownloadhistory.UpdatedUId = idr["UpdatedUId"].ToString();
                    
                    List.Add(objgetuploaddownloadhistory);
                }
                idr.Close();

            }
            catch (Exception p)
            {
                if (idr != null) idr.Close();
                throw p;
            }

        }

    }

    /// <summary>
    /// One history row as loaded by _Getuploaddownloaddetails; every value is a string except the
    /// serial number SrNo.
    /// </summary>
    public class UploadDownloadHistory_Properties
    {


          private int IntSrNo;
          public int SrNo
        {
            get { return IntSrNo; }
            set { IntSrNo = value; }
        }

        private string _CUUID;
        public string CUUID
        {
            get { return _CUUID; }
            set { _CUUID = value; }
        }

        private string _JLID;
        public string JLID
        {
            get { return _JLID; }
            set { _JLID = value; }
        }

        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _CreatedDate;
        public string CreatedDate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; }
        }

        private string _UpdatedDate;
        public string UpdatedDate
        {
            get { return _UpdatedDate; }
            set { _UpdatedDate = value; }
        }

        private string _UpdatedUId;
        public string UpdatedUId
        {
            get { return _UpdatedUId; }
            set { _UpdatedUId = value; }
        }

    }
}
