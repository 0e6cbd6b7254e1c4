/*
 * Exercises template, patient-detail, status and file-name methods end to end. Each test seeds its
 * own client, jobs or employee through Seed, calls the business method, then reads the stored row
 * back to check its columns. Dates a test does not care about use None. Several tests depend on
 * order: a template must exist before patient details refer to its TID, and a job must be picked
 * or assigned before its status is changed back.
 */
using System.Data;
using AlraDex.Business;
using Xunit;

namespace AlraDex.Tests
{
    // Templates, patient details, status records and final file names against the database stand-in.
    public class TemplateStatusTests
    {
        /// <summary>
        /// 1900-01-01 marks a date as not given; the file-name test expects such a visit date to
        /// leave an empty part in the name.
        /// </summary>
        static readonly DateTime None = new DateTime(1900, 1, 1);

        /// <summary>
        /// Builds patient details with first name "john", MR number M1 and dictation date
        /// 2024-03-06; conditions chooses the operation the insert performs.
        /// </summary>
        static TemplateClass Patient(string job, int conditions, string last, string middle, DateTime visit, int tid = 0) => new TemplateClass
        {
            conditions = conditions, jobno = job, tid = tid, strPatientFirstName1 = "john", strPatientLastName1 = last,
            strPatientMidName1 = middle, strMRNumber = "M1", strSubSet = "", dtDateOfVisit = visit, dtDateOfDictation = new DateTime(2024, 3, 6),
            dtDateOfBirth = None, dtDateOfInjury = None, dtDateOfTranscription = None, dtDateOfAdmission = None, DateOfDischarge = None, dtDateOfOperation = None
        };

        /// <summary>
        /// Creates a template for the client and finds its TID by name, so the name must be unique
        /// or Rows[0] could be another template.
        /// </summary>
        static int NewTemplate(int cuid, string name)
        {
            new CreateJobs().insertTemplate(new TemplateClass { cuid = cuid, tempname = name, temppath = "/t/", worktype = "XR", uid = 1, pfname = 1 });
            return (int)new ClassForJobs().TemplateSelect(new PropertyMain
            { condition = (int)ApplicationSettings.selectionClauses.TemplateNameselection, templatename = name }).Tables[0].Rows[0]["TID"];
        }

        static DataRow Job(string job) => J.Job(job);

        [Fact]
        public void InsertTemplateAddsThenUpdatesWhatBindMTTemplateShows()
        {
            var c = Seed.NewClient();
            string name = Seed.Unique("T");
            int tid = NewTemplate(c.Cuid, name);
            var cj = new CreateJobs();
            // rtncode 1 lists the templates of a CUID; a new client has only this one, so Single
            // holds.
            Assert.Equal(name, (string)Assert.Single(J.Rows(cj.BindMTTemplate(new TemplateClass { rtncode = 1, cuid = c.Cuid })))["TName"]);
            // With rtncode 1 and the existing tid, this call updates instead of inserting. pfname
            // is not set here, so after the update PFName reads 0 while HDOVisit reads 1.
            cj.insertTemplate(new TemplateClass { rtncode = 1, tid = tid, cuid = c.Cuid, tempname = name, temppath = "/u/", worktype = "CT", uid = 1, hdovisit = 1 });
            DataRow t = Assert.Single(J.Rows(cj.BindMTTemplate(new TemplateClass { rtncode = 2, tid = tid })));
            Assert.Equal(("/u/", "CT", 0, 1), ((string)t["TPath"], (string)t["WorkType"], (int)t["PFName"], (int)t["HDOVisit"]));
        }

        [Fact]
        public void BindTemplateGivesTheEmployeesTemplatesAndPool()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            string name = Seed.Unique("T");
            NewTemplate(c.Cuid, name);
            var e = Seed.NewEmployee(2, c.Cuid);
            // Condition 1 asks for templates, while 0 and 2 ask for jobs; the mode string travels
            // in userid.
            DataRow[] Bind(int condition, string mode) => J.Rows(new CreateJobs().BindTemplate(new PropertyMain { condition = condition, lid = e.Lid, userid = mode }));
            Assert.Equal(name, (string)Assert.Single(Bind(1, "MT"))["TName"]);
            Assert.Equal(jobs[0], (string)Assert.Single(Bind(0, "MT"))["JobNo"]);
            Assert.Equal(jobs[0], (string)Assert.Single(Bind(2, "MT"))["JobNo"]);
            Assert.Empty(Bind(0, "QA"));
        }

        [Fact]
        public void PatientInfoIsReinsertedUpdatedAndSelected()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            int tid = NewTemplate(c.Cuid, Seed.Unique("T"));
            var cfj = new ClassForJobs();
            DataRow[] Select() => J.Rows(cfj.PatientInfoSelect(new PropertyMain { condition = (int)ApplicationSettings.selectionClauses.PatientInfoselect, jobno = jobs[0] }));
            cfj.insertPatientInfo(Patient(jobs[0], (int)ApplicationSettings.operators.Reinserting, "Doe", "", None, tid));
            // Reinserting a second time still leaves one row, now holding Roe, so a reinsert
            // replaces rather than adds.
            cfj.insertPatientInfo(Patient(jobs[0], (int)ApplicationSettings.operators.Reinserting, "Roe", "", None, tid));
            DataRow p = Assert.Single(Select());
            Assert.Equal(("john", "Roe", tid), ((string)p["PFName"], (string)p["PLName"], (int)p["TID"]));
            // The update operation changes the last name, middle name and visit date in place on
            // that same row.
            cfj.insertPatientInfo(Patient(jobs[0], (int)ApplicationSettings.operators.UpdatingworkTimeJobs, "Poe", "Q", new DateTime(2024, 3, 5), tid));
            p = Assert.Single(Select());
            Assert.Equal(("Poe", "Q", new DateTime(2024, 3, 5)), ((string)p["PLName"], (string)p["PMName"], (DateTime)p["DOVisit"]));
        }

        [Fact]
        public void FinalFileNameComesFromTheJobAndAnEmptyPartKeepsItsUnderscore()
        {
            var (c, jobs) = Seed.ClientWithJobs(2);
            int tid = NewTemplate(c.Cuid, Seed.Unique("T"));
            var cfj = new ClassForJobs();
            cfj.insertPatientInfo(Patient(jobs[0], 1, "smith", "", new DateTime(2024, 3, 5), tid));
            cfj.insertPatientInfo(Patient(jobs[1], 1, "o'neil jr.", "", None, tid));
            var bu = new BusinessUtility();
            // Trace: 123 is the doctor's MPN from AddDoctor, then visit 20240305, dictation
            // 20240306, last name Smith with its first letter raised, an empty part giving the
            // double underscore, John, and the template worktype XR.
            Assert.Equal("123_20240305_20240306_Smith__John_XR.doc", bu.renamedFileName(jobs[0], "Sup"));
            // With the 1900 visit date, the date part is empty; "o'neil jr." loses its punctuation
            // and becomes OneilJr.
            Assert.Equal("123__20240306_OneilJr__John_XR.doc", bu.renamedFileName(jobs[1], "QA Upload"));
            // A job number with no record gives just that number plus .doc.
            Assert.Equal("NOJOB.doc", bu.renamedFileName("NOJOB", "Sup"));
            // The path is stored as given in the job's FinalFileName column.
            new AlraDex.Data.Generic().UpdateFinalFileName(jobs[0], "/f/x.doc");
            Assert.Equal("/f/x.doc", (string)Job(jobs[0])["FinalFileName"]);
        }

        [Fact]
        public void PickedJobShowsInTheEmployeesJobsAndSubmitStoresItsCounts()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            var e = Seed.NewEmployee(2);
            var cfj = new ClassForJobs();
            // updatedUID carries the employee's LID. Picking sets JStatus 5 and lists the job
            // under that employee when queried with condition 1 by EID.
            cfj.ChangeStatus(new PropertyMain { condition = (int)ApplicationSettings.operators.JobpickingStatus, jobno = jobs[0], updatedUID = e.Lid });
            DataRow r = J.Rows(cfj.jobFlowJobs(new PropertyMain { condition = 1, eid = e.Eid })).Single(x => (string)x["JobNo"] == jobs[0]);
            Assert.Equal(5, (int)r["JStatus"]);
            cfj.StatusChangeWhileUploading(new PropertyMain { jobno = jobs[0], updatedUID = e.Lid },
                new propertyWord { intWordCount = 220, intCharCount = 900, intCharWithSpace = 1100 });
            // Uploading sets status 6 and stores 20 lines for 220 words, 900 characters and 1100
            // characters with spaces.
            Assert.Equal((6, 20.0), ((int)Job(jobs[0])["JStatus"], (double)Job(jobs[0])["LineCount"]));
            // The same 20 lines are added to the employee's totals, looked up by LID.
            Assert.Equal(20.0, Convert.ToDouble(new CreateUser().TotalTimeAndLineCount(new PropertyMain { lid = e.Lid }).Tables[0].Rows[0]["LineCount"]));
        }

        [Fact]
        public void ChangeStatusByJobListIdTakesTheJobBack()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            int jlid = (int)Job(jobs[0])["JLID"];
            new CreateJobs().AssignJobsEmployees(new PropertyMain { jlid = jlid, eid = Seed.NewEmployee().Eid, updatedUID = 1 });
            // Picking by JLID after the assignment above sets status 3 and clears AssignedTo to
            // DBNull.
            new ClassForJobs().ChangeStatus(new PropertyMain { condition = (int)ApplicationSettings.operators.Jobpicking, jlid = jlid, updatedUID = 1 });
            Assert.Equal((3, DBNull.Value), ((int)Job(jobs[0])["JStatus"], Job(jobs[0])["AssignedTo"]));
        }

        [Fact]
        public void UploadingByAllCompletesTheJobWithItsCounts()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            var e = Seed.NewEmployee(2);
            new ClassForJobs().UploadingByAll(new PropertyMain { jobno = jobs[0], updatedUID = e.Lid, userid = "MT" },
                new propertyWord { intWordCount = 110, intCharCount = 500, intCharWithSpace = 600 });
            // Uploading in MT mode sets status 2 and stores 10 lines for 110 words, 500 characters
            // and 600 with spaces.
            Assert.Equal((2, 10.0), ((int)Job(jobs[0])["JStatus"], (double)Job(jobs[0])["LineCount"]));
            Assert.Equal(10.0, Convert.ToDouble(new CreateUser().TotalTimeAndLineCount(new PropertyMain { lid = e.Lid }).Tables[0].Rows[0]["LineCount"]));
        }

        [Fact]
        public void ChangeUserModeAndSignOutSetTheLoginsMode()
        {
            var e = Seed.NewEmployee(2);
            string Mode() => (string)new LogClass().IsUserAuthenticated(new PropLogin { username = e.UserId, password = e.Pwd }).Tables[0].Rows[0]["UserMode"];
            // userMode 3 reads back as QA, the same numbering as the user types in Seed; signing
            // out in MT mode then restores MT.
            new CreateJobs().changeUserMode(new PropertyMain { userMode = 3, lid = e.Lid });
            Assert.Equal("QA", Mode());
            new ClassForJobs().ChangeUserModeWhenSignouts(new PropertyMain { userid = "MT", lid = e.Lid });
            Assert.Equal("MT", Mode());
        }

        [Fact]
        public void ShowFeedbackGivesTheJobsFeedbackInThatMode()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            // Insertfeedback answers with the string "True" on success; the feedback is stored
            // under MT mode, so asking in QA mode lists nothing.
            Assert.Equal("True", new FileUpload().Insertfeedback(1, 2, 0, 0, 95, "typos", jobs[0], "1", "MT"));
            DataRow[] Show(string mode) => J.Rows(new CreateJobs().ShowFeedback(new PropertyMain { userid = mode, jobno = jobs[0] }));
            Assert.Equal("typos", (string)Assert.Single(Show("MT"))["Feedback"]);
            Assert.Empty(Show("QA"));
        }

        [Fact]
        public void TestTableTakesALoginAndListsIt()
        {
            // A random id of at least 1,000,000 keeps this login apart from small ids; the test
            // expects toDeleteLogin to leave the id listed by toCallData.
            int id = Random.Shared.Next(1000000, int.MaxValue);
            new BusinessClass1().toDeleteLogin(new PropertyClass { LoginId = id });
            Assert.True(J.Has(J.Rows(new BusinessClass1().toCallData()), "LoginID", id));
        }
    }
}
