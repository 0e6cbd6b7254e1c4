/*
 * Tests CreateJobs, together with parts of ClassForJobs and CreateClient, against a live database.
 * J holds the shared helpers. Rows turns a DataSet, a table or a reader into a row array. Job
 * finds one job's row by its exact number. X calls BindGridViewX with the condition, return code
 * and filters that pick among its many lists. JobTests builds its own clients, jobs and employees
 * through Seed. JobImportTests runs alone because both of its tests read the static
 * CreateJobs.rCount, which every import sets.
 */
using System.Data;
using AlraDex.Business;
using Xunit;

namespace AlraDex.Tests
{
    static class J
    {
        /// <summary>
        /// Always reads the first table.
        /// </summary>
        public static DataRow[] Rows(DataSet ds) => Rows(ds.Tables[0]);
        public static DataRow[] Rows(DataTable t) => t.Rows.Cast<DataRow>().ToArray();
        /// <summary>
        /// DataTable.Load reads the whole reader before the using block disposes it, so the rows
        /// outlive the connection.
        /// </summary>
        public static DataRow[] Rows(IDataReader r) { var t = new DataTable(); using (r) t.Load(r); return t.Rows.Cast<DataRow>().ToArray(); }
        /// <summary>
        /// Compares through ToString, so ints, strings and DBNull all match by their text.
        /// </summary>
        public static bool Has(DataRow[] rows, string col, object v) => rows.Any(r => r[col].ToString() == v.ToString());
        /// <summary>
        /// The search can also return numbered copies such as "_1"; Single keeps the exact number
        /// and throws when it is missing.
        /// </summary>
        public static DataRow Job(string jobno) => Rows(new CreateJobs().BindGridViewJobsBySearch(new PropertyMain { jobno = jobno })).Single(r => (string)r["JobNo"] == jobno);
        /// <summary>
        /// mode is passed in userid, which is where the employee lists take the user mode text.
        /// </summary>
        public static DataRow[] X(int condition, int rtncode = 0, int cuid = 0, int cid = 0, string jobno = "", int lid = 0, string mode = "", int utype = 0, int jlid = 0) =>
            Rows(new CreateJobs().BindGridViewX(new PropertyMain { condition = condition, rtncode = rtncode, cuid = cuid, cid = cid, jobno = jobno, lid = lid, userid = mode, userType = utype, jlid = jlid }));
    }

    // CreateJobs' job lists, assignments, deletes and lookups against the database stand-in.
    public class JobTests
    {
        [Fact]
        public void AssignedJobShowsInEmployeeListsUntilUnassigned()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            var e = Seed.NewEmployee(2);
            int jlid = (int)J.Job(jobs[0])["JLID"];
            var cj = new CreateJobs();
            // Assigning one JLID returns 1 and moves JStatus to 4. Unassigning it later brings
            // JStatus back to 3.
            Assert.Equal(1, cj.AssignJobs(new[] { jlid.ToString() }, e.Eid, 1));
            Assert.Equal(4, (int)J.Job(jobs[0])["JStatus"]);
            // condition 3 with the employee's LID lists the jobs assigned to that employee.
            Assert.True(J.Has(J.X(3, lid: e.Lid), "JobNo", jobs[0]));
            var flow = new ClassForJobs();
            Assert.True(J.Has(J.Rows(flow.jobFlowJobs(new PropertyMain { condition = 1, eid = e.Eid })), "JobNo", jobs[0]));
            // jobFlowJobs finds the job by the employee's EID with condition 1, and by user type 2
            // with condition 0.
            Assert.True(J.Has(J.Rows(flow.jobFlowJobs(new PropertyMain { condition = 0, userType = 2 })), "JobNo", jobs[0]));
            Assert.True(J.Has(J.X(0, 100, c.Cuid, c.Cid, jobs[0]), "AssignedTo", e.Eid));
            // The waiting-jobs export finds the job under status 4 with the EID, and not under
            // status 3.
            Assert.Single(J.Rows(new CreateClient().JobflowGridViewExport("sp_ListWaitingJobs_FinalMarch28", 4, e.Eid, jobs[0], 0, c.Cid, c.Cuid)));
            Assert.Empty(J.Rows(new CreateClient().JobflowGridViewExport("sp_ListWaitingJobs_FinalMarch28", 3, 0, jobs[0], 0, 0, 0)));

            cj.Unassignjobs(new PropertyMain { jlid = jlid, updatedUID = 1 });
            Assert.False(J.Has(J.X(3, lid: e.Lid), "JobNo", jobs[0]));
            Assert.False(J.Has(J.Rows(flow.jobFlowJobs(new PropertyMain { condition = 1, eid = e.Eid })), "JobNo", jobs[0]));
            Assert.Equal(3, (int)J.Job(jobs[0])["JStatus"]);
        }

        [Fact]
        public void KillJobsPutsAJobBackToWaitingForNobody()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            int jlid = (int)J.Job(jobs[0])["JLID"];
            // The job is first given to a new employee so that KillJobs has an assignment to
            // clear.
            new CreateJobs().AssignJobsEmployees(new PropertyMain { jlid = jlid, eid = Seed.NewEmployee().Eid, updatedUID = 1 });
            new CreateJobs().KillJobs(new PropertyMain { jlid = jlid, updatedUID = 1 });
            var r = J.Job(jobs[0]);
            Assert.Equal(3, (int)r["JStatus"]);
            Assert.Equal(DBNull.Value, r["AssignedTo"]);
        }

        [Fact]
        public void DeletedJobLeavesWaitingListAndShowsAmongDeletedUntilRestored()
        {
            var (c, jobs) = Seed.ClientWithJobs(2);
            int jlid = (int)J.Job(jobs[0])["JLID"];
            var cj = new CreateJobs();
            // deleteJobs with rtncode 0 deletes the job; rtncode 1 restores it.
            cj.deleteJobs(new PropertyMain { rtncode = 0, jlid = jlid, updatedUID = 1 });
            // Waiting lists 6 and 121 now hold only the other job.
            Assert.Equal(new[] { jobs[1] }, J.X(6, cuid: c.Cuid).Select(r => (string)r["JobNo"]));
            Assert.Equal(new[] { jobs[1] }, J.X(121, cuid: c.Cuid).Select(r => (string)r["JobNo"]));
            // The client's job list (7 with return code 1) drops the deleted job. The deleted
            // lists under condition 100 show it, all of them or filtered by CUID or job number.
            Assert.False(J.Has(J.X(7, 1, cid: c.Cid), "JobNo", jobs[0]));
            Assert.True(J.Has(J.X(100, 1), "JobNo", jobs[0]));
            Assert.Equal(new[] { jobs[0] }, J.X(100, 2, c.Cuid).Select(r => (string)r["JobNo"]));
            Assert.Single(J.X(100, 3, c.Cuid, jobno: jobs[0]));
            Assert.Single(J.Rows(cj.SearchByJobwithDepartment(new PropertyMain { condition = 100, rtncode = 32, cuid = c.Cuid, jobno = jobs[0] })));
            // The search with rtncode 1 leaves deleted jobs out.
            Assert.Empty(J.Rows(cj.BindGridViewBySerch(new PropertyMain { rtncode = 1, jobno = jobs[0] })));

            cj.deleteJobs(new PropertyMain { rtncode = 1, jlid = jlid, updatedUID = 1 });
            Assert.Equal(2, J.X(6, cuid: c.Cuid).Length);
            // After the restore, the job is back in the waiting list and the CUID's deleted list
            // is empty.
            Assert.Empty(J.X(100, 2, c.Cuid));
        }

        [Fact]
        public void DuplicateJobsAddsNumberedWaitingCopies()
        {
            var (_, jobs) = Seed.ClientWithJobs(1);
            // mark 2 adds two copies, numbered "_1" and "_2", and all three jobs wait with JStatus
            // 3.
            new CreateJobs().DuplicateJobs(new PropertyMain { mark = 2, jlid = (int)J.Job(jobs[0])["JLID"], lid = 1 });
            var rows = J.Rows(new CreateJobs().BindGridViewJobsBySearch(new PropertyMain { jobno = jobs[0] }));
            Assert.Equal(new[] { jobs[0], jobs[0] + "_1", jobs[0] + "_2" }, rows.Select(r => (string)r["JobNo"]));
            Assert.All(rows, r => Assert.Equal(3, (int)r["JStatus"]));
            // Copies that exist already: two give the duplicate-key text, which is passed over;
            // one gives another text, which reaches the caller.
            new CreateJobs().DuplicateJobs(new PropertyMain { mark = 2, jlid = (int)J.Job(jobs[0])["JLID"], lid = 1 });
            Assert.ThrowsAny<Exception>(() => new CreateJobs().DuplicateJobs(new PropertyMain { mark = 1, jlid = (int)J.Job(jobs[0])["JLID"], lid = 1 }));
            // Still three rows, so neither repeat added a copy.
            Assert.Equal(3, J.Rows(new CreateJobs().BindGridViewJobsBySearch(new PropertyMain { jobno = jobs[0] })).Length);
        }

        [Fact]
        public void DoctorUploadedJobJoinsTheWaitingLists()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            string jobno = Seed.Unique("D");
            // diid takes the CUMID of the seeded job's doctor, so the new job gets the same
            // dictator.
            new CreateJobs().insertDrUploadJobs(new PropertyMain { cuid = c.Cuid, jobno = jobno, diid = (int)J.Job(jobs[0])["CUMID"], updatedUID = 1 });
            var r = J.Rows(new CreateJobs().BindGridViewBySerch(new PropertyMain { rtncode = 0, jobno = jobno })).Single();
            // The seeded doctor is shown as "JOHN SMITH".
            Assert.Equal("JOHN SMITH", r["Dictator"]);
            Assert.Equal(c.Company, r["Company"]);
            Assert.True(J.Has(J.X(0), "JobNo", jobno));
            Assert.Single(J.Rows(new CreateClient().GridViewExport("sp_ListWaitingJobsExport", jobno, "")));
        }

        [Fact]
        public void JobListsFindTheClientsJobs()
        {
            var (c, jobs) = Seed.ClientWithJobs(2);
            var cj = new CreateJobs();
            Assert.True(J.Has(J.Rows(cj.BindGridView()), "JobNo", jobs[1]));
            // List 7 with return code 1 gives both jobs in creation order; with return code 2 it
            // gives the client's single CUID.
            Assert.Equal(jobs, J.X(7, 1, cid: c.Cid).Select(r => (string)r["JobNo"]));
            Assert.Equal(new[] { c.Cuid }, J.X(7, 2, cid: c.Cid).Select(r => (int)r["CUID"]));
            Assert.Single(J.X(6, 1, c.Cuid, jobno: jobs[0]));
            Assert.Equal(2, J.X(0, 100, cid: c.Cid).Length);
            Assert.True(J.Has(J.X(100, 9), "JobNo", jobs[0]));
            Assert.Single(J.Rows(cj.BindGridViewBySerch(new PropertyMain { rtncode = 1, jobno = jobs[0] })));
            // No job of this client is being worked on (picking is another job's call).
            foreach (var rows in new[] { J.X(10), J.X(2), J.X(11, 1, utype: 2), J.X(11, 0, jlid: (int)J.Job(jobs[0])["JLID"]) })
                Assert.False(J.Has(rows, "CID", c.Cid));
        }

        [Fact]
        public void EmployeeListsFindAnEmployeeByModeAndUserId()
        {
            var e = Seed.NewEmployee(3);
            var cj = new CreateJobs();
            // List 500 finds employees by mode text. List 555 checks one LID against a mode and
            // returns a row only when they match.
            Assert.True(J.Has(J.X(500, mode: "QA"), "EID", e.Eid));
            Assert.False(J.Has(J.X(500, mode: "MT"), "EID", e.Eid));
            Assert.Single(J.X(555, lid: e.Lid, mode: "QA"));
            Assert.Empty(J.X(555, lid: e.Lid, mode: "MT"));
            Assert.True(J.Has(J.X(1), "EID", e.Eid));
            Assert.Single(J.Rows(cj.EmployeesBySerch(new PropertyMain { userid = e.UserId, shortname = "QA" })));
            // The employee search export filters by mode and user ID: found under "QA", not under
            // "Sup".
            Assert.Single(J.Rows(new CreateClient().GridViewExport("sp_Assign_EmployeeBySearch", "QA", e.UserId)));
            Assert.Empty(J.Rows(new CreateClient().GridViewExport("sp_Assign_EmployeeBySearch", "Sup", e.UserId)));
            Assert.True(J.Has(J.Rows(cj.LoginBindBasedOnUser(new PropertyMain { eid = 3 })), "EID", e.Eid));
            // The type-3 employee is expected to have UploadRight 1.
            Assert.Equal(1, Convert.ToInt32(J.Rows(cj.uploadPower(new PropertyMain { lid = e.Lid })).Single()["UploadRight"]));
        }

        [Fact]
        public void EmployeeDepartmentPairIsAddedRemovedAndAddedAgain()
        {
            var c = Seed.NewClient();
            var e = Seed.NewEmployee(3);
            var cj = new CreateJobs();
            var pair = new PropertyMain { eid = e.Eid, cuid = c.Cuid, updatedUID = 1 };
            // Local helpers bound to this pair's CUID and EID. utype defaults to 3, the employee's
            // type.
            DataRow[] Box(int condition, int rtncode = 0, int utype = 3) =>
                J.Rows(cj.BindListBox(new PropertyMain { condition = condition, rtncode = rtncode, cuid = c.Cuid, eid = e.Eid, userType = utype }));
            DataRow[] BoxTest(int condition) => J.Rows(cj.BindListBoxTest(new PropertyMain { condition = condition, cuid = c.Cuid, userMode = 3 }));

            // Before pairing, condition 0 lists the employee as free. After pairing, condition 2
            // shows the department and condition 0 no longer lists the employee.
            Assert.True(J.Has(Box(0), "EID", e.Eid));
            cj.assignJobsAndEmployees(pair);
            Assert.Equal(new[] { c.Cuid }, Box(2).Select(r => (int)r["CUID"]));
            Assert.False(J.Has(Box(0), "EID", e.Eid));
            Assert.Single(Box(1, 5));
            Assert.Single(Box(1));
            // With user type 2 in place of 3 the paired list is empty.
            Assert.Empty(Box(1, 0, 2));
            Assert.Single(BoxTest(1));
            Assert.Single(BoxTest(2));
            Assert.True(J.Has(BoxTest(0), "CUID", c.Cuid));

            // updateassignJobs removes the pair, which empties both the department list and the
            // rtncode 5 list.
            cj.updateassignJobs(pair);
            Assert.Empty(Box(2));
            Assert.Empty(Box(1, 5));
            cj.assignJobsAndEmployees(pair); // the pair exists: sp_update_EmployeeClients revives it
            Assert.Single(Box(2));
        }

        [Fact]
        public void LookupsListDepartmentsTypesAndStatuses()
        {
            var c = Seed.NewClient();
            var cj = new CreateJobs();
            Assert.True(J.Has(J.Rows(cj.BindDropdown()), "Company", c.Company));
            Assert.Equal(new[] { "MT", "QA", "Sup" }, J.Rows(cj.BindUserType()).Select(r => (string)r["TypeName"]));
            // Nine rows are expected for resetting a job's status.
            Assert.Equal(9, J.Rows(cj.ResetJobBind()).Length);
            // Only the presence of a LineCount column in the performance set is checked.
            Assert.Contains("LineCount", cj.performance().Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName));
        }
    }

    /// <summary>
    /// DisableParallelization stops this collection from running alongside any other test, so no
    /// other import can change rCount mid-test.
    /// </summary>
    [CollectionDefinition("rCount", DisableParallelization = true)]
    public class RCountCollection { }

    // The importers count into the static CreateJobs.rCount, so these run alone.
    [Collection("rCount")]
    public class JobImportTests
    {
        [Fact]
        public void HtmlImportSortsRejectedRowsAndCountsTheGoodOnes()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            string good = Seed.Unique("J"), unknownDoc = Seed.Unique("J"), unknownDept = Seed.Unique("J");
            var cj = new CreateJobs();
            // Four rows: a good one whose dictator has ", MD" after the name, an existing job, an
            // unknown doctor and an unknown department. Only the first is counted.
            var set = cj.HTMLDataInsert(Seed.JobList((good, c.Company, "John Smith, MD", c.Department),
                (jobs[0], c.Company, "John Smith", c.Department), (unknownDoc, c.Company, "Jane Doe", c.Department),
                (unknownDept, c.Company, "John Smith", "Nowhere")), c.Cid, 1);
            Assert.Equal(1, CreateJobs.rCount);
            // Rejected rows come back in tables Job, Dicta and Dept; Dept holds the row's company,
            // not the unknown department.
            Assert.Equal(new[] { jobs[0] }, J.Rows(set.Tables["Job"]).Select(r => r[0]));
            Assert.Equal(new[] { "Jane Doe" }, J.Rows(set.Tables["Dicta"]).Select(r => r[0]));
            Assert.Equal(new[] { c.Company }, J.Rows(set.Tables["Dept"]).Select(r => r[0]));
            var r = J.Job(good);
            Assert.Equal(3, (int)r["JStatus"]);
            // CreateTime is taken from the row's dictation time.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0), r["CreateTime"]);
            Assert.Empty(J.Rows(new CreateJobs().BindGridViewJobsBySearch(new PropertyMain { jobno = unknownDoc })));

            // A second list on the same instance gets a result of its own.
            var again = cj.HTMLDataInsert(Seed.JobList((good, c.Company, "John Smith", c.Department)), c.Cid, 1);
            Assert.Equal(new[] { good }, J.Rows(again.Tables["Job"]).Select(r => r[0]));
            Assert.Empty(again.Tables["Dicta"].Rows);
            // A row the database cannot take stops the import with its error.
            var bad = Seed.JobList((Seed.Unique("J"), c.Company, "John Smith", c.Department));
            // Year 1024 is earlier than SQL Server's datetime range, which starts in 1753, so the
            // insert fails.
            bad.Tables[0].Rows[0]["Time"] = "3/5/1024 10:15 EST";
            Assert.ThrowsAny<Exception>(() => cj.HTMLDataInsert(bad, c.Cid, 1));
        }

        [Fact]
        public void SpreadsheetImportReadsNbspHeadersAndLastFirstNames()
        {
            var c = Seed.NewClient();
            Seed.AddDoctor(c.Cuid, "JOHN", "SMITH", "A");
            var t = new DataTable();
            // The headers carry no-break spaces that the importer must look past. "Smith,A,John"
            // gives last, middle and first name, which matches the doctor added above.
            foreach (string h in new[] { "\u00A0Job\u00A0Number\u00A0", "\u00A0Company\u00A0", "\u00A0Dictator\u00A0", "\u00A0Dept#\u00A0", "Date Of Dictation", "Length" }) t.Columns.Add(h);
            string good = Seed.Unique("J");
            // Rejected: an unknown department, and a name without the middle initial that matches
            // no doctor. The third row is good.
            t.Rows.Add(Seed.Unique("J"), c.Company, "Smith,A,John", "Nowhere", "", "2");
            t.Rows.Add(Seed.Unique("J"), c.Company, "Smith, John", c.Department, "", "2");
            t.Rows.Add(good, c.Company, "Smith,A,John", c.Department, "3/5/2024", "x");
            var ds = new DataSet();
            ds.Tables.Add(t);
            var cj = new CreateJobs();
            // An earlier import on the same instance, with an unknown doctor. rCount 1 and a Dicta
            // table holding only "Smith, John" show that the second import starts afresh.
            cj.HTMLDataInsert(Seed.JobList((Seed.Unique("J"), c.Company, "Jane Doe", c.Department)), c.Cid, 1);
            var set = cj.getDataForInsertJobs(ds, c.Cid, 1);
            Assert.Equal(1, CreateJobs.rCount);
            Assert.Equal(new[] { "Smith, John" }, J.Rows(set.Tables["Dicta"]).Select(r => r[0]));
            Assert.Equal(new[] { c.Company }, J.Rows(set.Tables["Dept"]).Select(r => r[0]));
            var r = J.Job(good);
            // The non-numeric length "x" is stored as 1.
            Assert.Equal(1.0, Convert.ToDouble(r["Length"]));
            // A date without a time gives midnight.
            Assert.Equal(new DateTime(2024, 3, 5), r["CreateTime"]);
        }
    }
}
