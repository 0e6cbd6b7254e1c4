/*
 * Covers the upload, feedback, download-list, history and report classes against a live database,
 * using clients, doctors, employees and jobs made through Seed for each test. Col drains a data
 * reader into a list of one column's values, the form most assertions compare. ClientWithDoctor
 * gives the upload tests a client with one doctor, plus that doctor's CUMID and name as the upload
 * screen reads them. One test reads the private objConnection field through reflection to check
 * that each data call leaves its connection closed. Another switches the current culture to en-GB
 * and restores it in a finally block.
 */
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using AlraDex.Business;
using Generic = AlraDex.Data.Generic;
using Xunit;

namespace AlraDex.Tests
{
    // Dictation uploads, upload lookups, feedback, download list, reports and history against the
    // database stand-in; each test makes its own client, doctor, employees and jobs.
    public class FileReportTests
    {
        /// <summary>
        /// Disposes the reader once the rows are read. Values keep their database types, so an int
        /// CUID compares equal to an int.
        /// </summary>
        static List<object> Col(IDataReader r, string name)
        {
            var l = new List<object>();
            using (r) while (r.Read()) l.Add(r[name]);
            return l;
        }

        // A client with doctor Ann Lee; the doctor's CUMID and name as the upload screen gets them.
        static (Seed.Client C, int Cumid, string Doctor) ClientWithDoctor()
        {
            var c = Seed.NewClient();
            Seed.AddDoctor(c.Cuid, "Ann", "Lee");
            var f = new FileUpload();
            // _GetCUMID fills the FileUpload itself, which behaves as a list; the single doctor
            // gives one item.
            f._GetCUMID(c.Cuid);
            Assert.Single(f);
            // Items are typed ClsGetCUIMD, and CUMID is cast to int.
            int cumid = (int)((ClsGetCUIMD)f[0]).CUMID;
            // GetDoctor is expected to return one row whose DoctorName joins first and last name
            // ("Ann Lee").
            return (c, cumid, (string)Col(f.GetDoctor(cumid), "DoctorName").Single());
        }

        [Fact]
        public void UploadLookups()
        {
            var (c, cumid, doctor) = ClientWithDoctor();
            Assert.Contains(c.Company, Col(new FileUpload().GetHospitals(), "Company"));
            Assert.Equal(new object[] { c.Cuid }, Col(new FileUpload().GetDepartment(c.Cid), "CUID"));
            Assert.Equal(new object[] { cumid }, Col(new FileUpload().GetCUMID(c.Cuid), "CUMID"));
            Assert.Equal("Ann Lee", doctor);
        }

        [Fact]
        public void UploadsAssignJobNumbers()
        {
            var (c, cumid, doctor) = ClientWithDoctor();
            string name = Seed.Unique("D");
            // The first upload of a name keeps the base name as its job number. A second upload of
            // the same name gets the base name plus an underscore suffix.
            Assert.Equal(name, new FileUpload().Getfilename(name + ".wav", c.Cuid, c.Lid, doctor));
            string again = new FileUpload().Getfilename(name + ".wav", c.Cuid, c.Lid, doctor);
            Assert.StartsWith(name + "_", again);
            string admin = Seed.Unique("A");
            // GetFinalfilename takes 1 and the doctor's CUMID where Getfilename takes the
            // uploader's LID and the doctor's name; a new name is again kept as it is.
            Assert.Equal(admin, new FileUpload().GetFinalfilename(admin + ".wav", c.Cuid, 1, cumid));
            var list = new WordDocumentdownload();
            list.loadFile(doctor, c.Cuid);
            // loadFile lists the department's files for that doctor in reverse order of creation,
            // each with the ".wav" extension.
            Assert.Equal(new[] { admin + ".wav", again + ".wav", name + ".wav" },
                list.Cast<WordDocumentdownload_Properties>().Select(p => p.FileName));
            Assert.Equal(admin + ".wav", list[0].FileName);
            // A department that is gone: the procedure's error reaches the caller.
            Assert.ThrowsAny<Exception>(() => new FileUpload().Getfilename(name + ".wav", 0, c.Lid, doctor));
            Assert.ThrowsAny<Exception>(() => new FileUpload().GetFinalfilename(admin + ".wav", 0, 1, cumid));
        }

        // The state of the connection a data object used last.
        static ConnectionState Last(object data) => ((SqlConnection)data.GetType()
            .GetField("objConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data)).State;

        [Fact]
        public void UploadCallsCloseTheirConnections()
        {
            var (c, cumid, doctor) = ClientWithDoctor();
            var d = new AlraDex.Data.DataFileUpload();
            // Each reader call is read to the end and disposed before the check, so its connection
            // has to be closed once the reader is done.
            foreach (Func<IDataReader> read in new Func<IDataReader>[] { d.GetHospitals, () => d.GetDepartment(c.Cid),
                () => d.GetDoctor(cumid), () => d.GetCUMID(c.Cuid), () => d.Getfildetails(doctor, c.Cuid) })
            {
                using (var r = read()) while (r.Read()) { }
                Assert.Equal(ConnectionState.Closed, Last(d));
            }
            string name = Seed.Unique("D");
            // The calls that return no reader are checked one at a time, straight after each
            // returns.
            d.Getfilename(name + ".wav", name, c.Cuid, c.Lid, doctor);
            Assert.Equal(ConnectionState.Closed, Last(d));
            d.GetFinalfilename(name + "a.wav", name + "a", c.Cuid, 1, cumid);
            Assert.Equal(ConnectionState.Closed, Last(d));
            // The feedback arguments here are placeholders for a job that has no row; the test
            // checks only that the connection is closed afterwards.
            d.Insertfeedback(1, 0, 0, 0, 90, "x", name, 1, "QA");
            Assert.Equal(ConnectionState.Closed, Last(d));
            d.Feedbackcheck(name, 1, "QA");
            Assert.Equal(ConnectionState.Closed, Last(d));
            var h = new AlraDex.Data.UploadDownloadHistory();
            // History lives in a separate data class; its private connection is checked the same
            // way.
            Col(h.GetUpDownloadHistory(), "CUUID");
            Assert.Equal(ConnectionState.Closed, Last(h));
        }

        [Fact]
        public void UploadedDictationShowsInHistoryAndDownloadList()
        {
            var (c, _, doctor) = ClientWithDoctor();
            // A unique temp folder ending in "/", because the upload paths are joined by string
            // concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Seed.Unique("alradex-up")) + "/";
            Directory.CreateDirectory(dir + "in");
            string file = Seed.Unique("T") + ".wav";
            File.WriteAllText(dir + "in/" + file, "voice");
            string jobno = new FileUpload().Getfilename(file, c.Cuid, c.Lid, doctor);
            // Copies the file from in/ to store/ under the job number that Getfilename returned.
            new FileUpload().Uploadfiles(dir + "in/", dir + "store/", jobno, file);

            var hist = new UploadDownloadHistory();
            hist._Getuploaddownloaddetails();
            var h = hist.Cast<UploadDownloadHistory_Properties>().Single(p => p.FileName == jobno + ".wav");
            // SrNo is one-based and equals the item's position in the list plus one.
            Assert.Same(h, hist[h.SrNo - 1]);
            // UpdatedUId holds the uploader's LID as text.
            Assert.Equal(("Uploaded", c.Lid.ToString()), (h.Status, h.UpdatedUId));
            Assert.Contains(jobno + ".wav", Col(new UploadDownloadHistory().Getuploaddownloaddetails(), "FileName"));

            var list = new WordDocumentdownload();
            list.loadFile(doctor, c.Cuid);
            var row = list.Cast<WordDocumentdownload_Properties>().Single();
            Assert.Equal((jobno + ".wav", "Uploaded"), (row.FileName, row.Status));
            // Filedownload copies the stored file to a fixed download folder. The test reads it
            // back there, through Path.GetFullPath, and expects the content "voice".
            list.Filedownload(dir + "store/" + row.FileName, row.FileName);
            Assert.Equal("voice", File.ReadAllText(Path.Combine(Path.GetFullPath("C:\\Downloadedfiles\\"), row.FileName)));
            // Only the temp folder is removed; the downloaded copy is left in place.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FeedbackAndItsCheck()
        {
            string job = Seed.ClientWithJobs(1).Jobs[0];
            var f = new FileUpload();
            // Feedbackcheck returns the text "True" or "False". It gives "False" before any
            // feedback and "True" once Insertfeedback succeeds for the same job, user and mode;
            // the mode "Sup" still gives "False".
            Assert.Equal("False", f.Feedbackcheck(job, "1", "QA"));
            Assert.Equal("True", f.Insertfeedback(1, 2, 0, 1, 97.5f, "check spelling", job, "1", "QA"));
            Assert.Equal("True", f.Feedbackcheck(job, "1", "QA"));
            Assert.Equal("False", f.Feedbackcheck(job, "1", "Sup"));
        }

        [Fact]
        public void FeedbackForAnUnknownJobIsFalse()
        {
            // For a job number that matches no job, Insertfeedback returns "False" and does not
            // throw.
            Assert.Equal("False", new FileUpload().Insertfeedback(1, 0, 0, 0, 90, "x", Seed.Unique("NoJob"), "1", "QA"));
        }

        // An MT picks and submits a job with 110 words (10 lines).
        static void Work(Seed.Employee e, string job)
        {
            var jobs = new ClassForJobs();
            // The employee's LID goes as updatedUID in both calls, which ties the job to that user
            // in the report.
            jobs.ChangeStatus(new PropertyMain { condition = 1, jobno = job, updatedUID = e.Lid });
            jobs.StatusChangeWhileUploading(new PropertyMain { jobno = job, updatedUID = e.Lid },
                new propertyWord { intWordCount = 110, intCharCount = 500, intCharWithSpace = 600 });
        }

        [Fact]
        public void PerformanceReportForOneUser()
        {
            var (c, jobs) = Seed.ClientWithJobs(2);
            Seed.Employee mt = Seed.NewEmployee(2), other = Seed.NewEmployee(2);
            Work(mt, jobs[0]);
            Work(other, jobs[1]);
            new FileUpload().Insertfeedback(1, 2, 3, 4, 95.5f, "good", jobs[0], "1", "QA");
            // Sets the final file name that the report must show for the first job.
            new Generic().UpdateFinalFileName(jobs[0], "/final/" + jobs[0] + ".doc");

            var r = new PerformenceReport();
            // Filters by mode MT, user ID and company over yesterday to tomorrow; exactly one row,
            // the first job, is expected.
            r.GetReport("MT", mt.UserId, c.Company, "", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), 1);
            var p = r.Cast<PerformenceReport_Properties>().Single();
            Assert.Same(p, r[0]);
            // Department "Radiology" and the 10 lines come from the seeded client and from Work.
            Assert.Equal((mt.UserId, "MT", jobs[0], "/final/" + jobs[0] + ".doc", "Radiology", "10", "10"),
                (p.UserID, p.Usermode, p.JobNo, p.FinalFileName, p.Department, p.LineCount, p.TotalLineCount));
            Assert.Equal(("95.5", "1", "2", "3", "4", "good"),
                (p.Accuracy, p.CriticalError, p.NonCriticalErr, p.BlankErr, p.OmissionErr, p.Feedback));
            // With empty mode and company, and today for both dates, the other employee's report
            // holds only the second job.
            Assert.Equal(new object[] { jobs[1] },
                Col(r.GetReportReader("", other.UserId, "", "", DateTime.Today, DateTime.Today, 0), "JobNo"));
            // The same user under mode QA has no rows, since the work was done as MT.
            r.GetReport("QA", mt.UserId, "", "", DateTime.Today, DateTime.Today, 0);
            Assert.Empty(r);
        }

        [Fact]
        public void PatientDemographicReport()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            // 1 January 1900 is passed for every date that is not set.
            DateTime none = new DateTime(1900, 1, 1), dict = new DateTime(2024, 3, 5, 10, 0, 0);
            new ClassForJobs().insertPatientInfo(new TemplateClass
            {
                conditions = 1, jobno = jobs[0], strPatientFirstName1 = "Pat", strPatientLastName1 = "Doe",
                dtDateOfDictation = dict, dtDateOfBirth = none, dtDateOfInjury = none, dtDateOfTranscription = none,
                dtDateOfVisit = none, dtDateOfAdmission = none, DateOfDischarge = none, dtDateOfOperation = none
            });
            // Both fields carry the dictation day without its time.
            var t = new TemplateClass { dictation = dict.Date, dtDateOfDictation = dict.Date };
            // Searches by company and the first-name prefix "Pa", with the dictation day as the
            // date.
            var rows = new PerformenceReport().BindGridView(new PropertyMain { company = c.Company, jobno = "", firstName = "Pa", lastName = "" }, t).Tables[0].Rows;
            Assert.Equal((jobs[0], "Doe"), ((string)rows[0]["JobNo"], (string)rows[0]["PLName"]));
            // Export by company, job number and last name from the day before up to the dictation
            // day.
            Assert.Equal(new object[] { jobs[0] }, Col(new PerformenceReport().GridViewExport("sp_patient_demographic_report",
                c.Company, jobs[0], "", "Doe", dict.Date.AddDays(-1), dict.Date), "JobNo"));
            // Starting the day after the dictation, with 1900 as the second date, finds nothing.
            Assert.Empty(Col(new PerformenceReport().GridViewExport("sp_patient_demographic_report",
                c.Company, "", "", "", dict.Date.AddDays(1), none), "JobNo"));
            // The dates go as dates, so a day-first culture finds the same job.
            var culture = CultureInfo.CurrentCulture;
            // en-GB reads "3/5/2024" as 3 May, so a date sent as text would miss the job. The
            // finally block puts the culture back for the other tests.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                Assert.Equal(new object[] { jobs[0] }, Col(new PerformenceReport().GridViewExport("sp_patient_demographic_report",
                    c.Company, jobs[0], "", "", dict.Date, dict.Date), "JobNo"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AuthorAndCompanyOfAHospital()
        {
            var c = Seed.NewClient();
            // Two entries in this order: the author, "Author " plus the company, then the company
            // plus " Inc".
            Assert.Equal(new[] { "Author " + c.Company, c.Company + " Inc" }, new Generic().GetAuthorAndCompany(c.Company));
        }
    }
}
