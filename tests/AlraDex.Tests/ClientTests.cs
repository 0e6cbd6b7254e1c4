/*
 * Exercises CreateClient against a live database, with LogClass sign-in as the check that logins
 * were written. Each test builds its own client through NewClient and reads the results back
 * through the class's list, search and bind calls. Every name carries the per-instance suffix s,
 * and xUnit builds a new ClientTests for each test, so a test's rows are told apart from those of
 * other tests and earlier runs by the suffix, not by cleanup. Row and Rows always read the first
 * table of the returned DataSet. Cuid turns a department's short name into the CUID that the
 * department and doctor calls need.
 */
using System.Data;
using AlraDex.Business;
using Xunit;

namespace AlraDex.Tests
{
    // CreateClient's jobs against the SQL Server stand-in (stubs/db-start.sh must be running).
    public class ClientTests
    {
        /// <summary>
        /// Shared by all calls within one test; each test gets its own, since xUnit creates the
        /// class anew for every test.
        /// </summary>
        readonly CreateClient cc = new CreateClient();
        /// <summary>
        /// The first eight hex digits of a new GUID. For example, s = "3f9a0c1b" gives company
        /// "H3f9a0c1b", short name "sn3f9a0c1b" and login "lg3f9a0c1b".
        /// </summary>
        readonly string s = Guid.NewGuid().ToString("N").Substring(0, 8);

        static DataRowCollection Rows(DataSet ds) => ds.Tables[0].Rows;
        /// <summary>
        /// Matches through ToString on both sides, so an int CID finds a numeric column and text
        /// finds text. SingleOrDefault returns null when no row matches, which the Null assertions
        /// rely on, and throws if two rows match.
        /// </summary>
        static DataRow Row(DataSet ds, string col, object val) => Rows(ds).Cast<DataRow>().SingleOrDefault(r => r[col].ToString() == val.ToString());

        // A client "H<s>" with department "Dept<s>" (short name "sn<s>", login "lg<s>"); returns its CID.
        int NewClient()
        {
            // Company, login, short name and department all carry the suffix, so the unique keys
            // on them do not clash with other tests. The first test reads createNewAuthor and
            // fileformat back.
            cc.insertCreateClient(new PropertyMain { company = "H" + s, createNewCompany = "WdC", createNewAuthor = "WdA", address = "1 Road",
                ePersonName = "Ann", designationcp = "Head", phone = "555", fax = "556", eMail = "h@x.org", linecount = 1, fileformat = 2,
                voicepath = "v/", uploadpath = "u/", updatedUID = 1, userid = "lg" + s, eid = 1, shortname = "sn" + s, department = "Dept" + s, ipaddress = "127.0.0.1" });
            // A search by the full company name is expected to put this client in the first row;
            // that row's CID identifies the client for the rest of the test.
            return Convert.ToInt32(Rows(cc.BindGridViewBySerch(new PropertyMain { company = "H" + s }))[0]["CID"]);
        }

        /// <summary>
        /// Lists the company's departments with condition 0 and returns the CUID of the one whose
        /// ShortName matches. If none matches, Row gives null and the indexer throws
        /// NullReferenceException.
        /// </summary>
        int Cuid(string sname, string company) => Convert.ToInt32(Row(cc.BindGridViewChild(new PropertyMain { condition = 0, company = company }), "ShortName", sname)["CUID"]);

        [Fact]
        public void InsertCreateClientMakesClientDepartmentAndLogin()
        {
            int cid = NewClient();
            var c = Rows(cc.BindTextBox(new PropertyMain { cid = cid }))[0];
            // Tuples compare all five values at once. FileFormat goes through Convert.ToInt32
            // because the column's integer type is not fixed here.
            Assert.Equal(("H" + s, "WdA", "1 Road", "Ann", 2), ((string)c["Company"], (string)c["WdAuthor"], (string)c["Address"], (string)c["ContactPerson"], Convert.ToInt32(c["FileFormat"])));
            Assert.NotNull(Row(cc.BindGridView(), "CID", cid));
            Assert.NotNull(Row(cc.BindClient(), "Company", "H" + s));
            // The department's login is found by its user ID among the logins listed for the CID.
            var login = Row(cc.AllUserUserIdPassword(new PropertyMain { cid = cid }), "UserID", "lg" + s);
            // The first password of a new login is expected to equal the user ID itself, which is
            // also why the sign-in below uses "lg" + s twice.
            Assert.Equal(("Dept" + s, "lg" + s), ((string)login["Department"], (string)login["Pwd"]));
            Assert.NotNull(Row(cc.AllUsersUnderHospital(), "UserID", "lg" + s));
            Assert.Single(Rows(new LogClass().IsUserAuthenticated(new PropLogin { username = "lg" + s, password = "lg" + s })));
        }

        [Fact]
        public void InsertNewIdStoresAccountAndAbbreviationIds()
        {
            // The same IDs are inserted under return codes 1 and 2. The first insert per code must
            // succeed and the repeat must throw, so the values are kept unique within each code.
            // Code 2 succeeding after code 1 shows that the two codes do not clash on these
            // values.
            foreach (int code in new[] { 1, 2 })
            {
                var p = new PropertyMain { rtncode = code, accountid1 = "A" + s, abbreviation1 = "B" + s };
                cc.insertnewID(p);
                Assert.ThrowsAny<Exception>(() => cc.insertnewID(p));
            }
        }

        [Fact]
        public void UpdateCreateClientChangesDetails()
        {
            int cid = NewClient();
            cc.updateCreateClient(new PropertyMain { cid = cid, company = "H" + s + "x", createNewCompany = "WdC2", createNewAuthor = "WdA2", address = "2 Road",
                ePersonName = "Bob", designationcp = "Boss", phone = "1", fax = "2", eMail = "b@x.org", linecount = 3, voicepath = "v2/", uploadpath = "u2/", updatedUID = 1, fileformat = 4 });
            var c = Rows(cc.BindTextBox(new PropertyMain { cid = cid }))[0];
            // After the update, LCMode holds the new linecount (3), FileFormat holds 4 and UPath
            // holds the new upload path.
            Assert.Equal(("H" + s + "x", "WdC2", "Bob", 3, 4, "u2/"), ((string)c["Company"], (string)c["WdCompany"], (string)c["ContactPerson"], Convert.ToInt32(c["LCMode"]), Convert.ToInt32(c["FileFormat"]), (string)c["UPath"]));
        }

        [Fact]
        public void DeletedClientLeavesListAndComesBackOnRestore()
        {
            int cid = NewClient();
            // deleteClient returns a positive count of affected rows. Afterwards the client leaves
            // the main list and shows in both restore lists with its department, and its login
            // stops signing in.
            Assert.True(cc.deleteClient(new PropertyMain { cid = cid }) > 0);
            Assert.Null(Row(cc.BindGridView(), "CID", cid));
            Assert.NotNull(Row(cc.gvRestoreBind(), "CID", cid));
            Assert.NotNull(Row(cc.gvRestoreBindForDepartments(new PropertyMain { company = "H" + s }), "ShortName", "sn" + s));
            Assert.Empty(Rows(new LogClass().IsUserAuthenticated(new PropLogin { username = "lg" + s, password = "lg" + s })));
            // restoreClient with condition 0 restores a whole client by CID. The department test
            // uses condition 1 with a CUID to restore a single department.
            cc.restoreClient(new PropertyMain { condition = 0, cid = cid });
            Assert.NotNull(Row(cc.BindGridView(), "CID", cid));
            Assert.Null(Row(cc.gvRestoreBind(), "CID", cid));
            Assert.NotNull(Row(cc.BindGridViewChild(new PropertyMain { condition = 0, company = "H" + s }), "ShortName", "sn" + s));
        }

        [Fact]
        public void DepartmentsAddUpdateDeleteRestoreAndList()
        {
            int cid = NewClient();
            cc.Addclientuser(new PropertyMain { company = "H" + s, shortname = "s2" + s, department = "Lab" + s, userid = "l2" + s, password = "pw", ipaddress = "::1", updatedUID = 1 });
            int cuid = Cuid("s2" + s, "H" + s);
            // Two departments: the one NewClient made plus the one just added.
            Assert.Equal(2, Convert.ToInt32(Rows(cc.NumberOfDeptNChildGrid(new PropertyMain { cid = cid }))[0]["NumberOfDepartments"]));
            // BindGridViewChild serves several lists chosen by condition and rtncode. Condition 1
            // with a CID and condition 100 with a CUID each yield both departments. With rtncode 1
            // the result becomes a single count row with NumberOfDepartments, whether or not
            // condition 1 is also set.
            Assert.Equal(2, Rows(cc.BindGridViewChild(new PropertyMain { condition = 1, cid = cid })).Count);
            Assert.Equal(2, Rows(cc.BindGridViewChild(new PropertyMain { condition = 100, cuid = cuid })).Count);
            Assert.Equal(2, Convert.ToInt32(Rows(cc.BindGridViewChild(new PropertyMain { rtncode = 1, cid = cid }))[0]["NumberOfDepartments"]));
            Assert.Equal(2, Convert.ToInt32(Rows(cc.BindGridViewChild(new PropertyMain { condition = 1, rtncode = 1, cid = cid }))[0]["NumberOfDepartments"]));

            // The update date goes in as en-US text and comes back as a DateTime of 4 March 2021,
            // 10:00. This relies on the culture that Culture.UseEnUs sets for the whole run.
            cc.updateuserClient(new PropertyMain { cuid = cuid, shortname = "s3" + s, department = "Ward" + s, userid = "l3" + s, password = "pw3", createdate = "1/2/2020", updatedate = "3/4/2021 10:00:00 AM" });
            var d = Row(cc.BindGridViewChild(new PropertyMain { condition = 0, company = "H" + s }), "CUID", cuid);
            Assert.Equal(("s3" + s, "Ward" + s, "l3" + s, "pw3", new DateTime(2021, 3, 4, 10, 0, 0)), ((string)d["ShortName"], (string)d["Department"], (string)d["UserID"], (string)d["Pwd"], (DateTime)d["UpdatedDate"]));

            // Deleting a department (rtncode 0) is expected to report 2 affected rows. Deleting a
            // doctor (rtncode 1, in the doctor test) reports 1.
            Assert.Equal(2, cc.deleteClientuser(new PropertyMain { rtncode = 0, cuid = cuid }));
            Assert.Null(Row(cc.BindGridViewChild(new PropertyMain { condition = 1, cid = cid }), "CUID", cuid));
            Assert.NotNull(Row(cc.gvRestoreBindForDepartments(new PropertyMain { company = "H" + s }), "CUID", cuid));
            // condition 1 restores by CUID, putting the department back into the condition 1 list.
            cc.restoreClient(new PropertyMain { condition = 1, cuid = cuid });
            Assert.NotNull(Row(cc.BindGridViewChild(new PropertyMain { condition = 1, cid = cid }), "CUID", cuid));
        }

        [Fact]
        public void AddclientuserReportsEachDuplicateAndStoresNothing()
        {
            int cid = NewClient();
            // The exact text the database gives for a duplicate login user ID. The comparison is
            // character for character.
            const string login = "Violation of UNIQUE KEY constraint 'UQ_login_userid'. Cannot insert duplicate key in object 'Login'.The statement has been terminated.";
            // The shared end of the two ClientUser messages, including their CR LF breaks and the
            // second violation on Login.
            const string tail = "'. Cannot insert duplicate key in object 'ClientUser'.\r\nViolation of UNIQUE KEY constraint 'UN_login_refid_reftable'. Cannot insert duplicate key in object 'Login'.\r\nThe statement has been terminated.\r\nThe statement has been terminated.";
            // Three clashes, each with its own message: the department name that NewClient already
            // gave this client, the short name "sn" + s that NewClient already used, and the login
            // "lg" + s.
            foreach (var (sname, dept, user, message) in new[] { ("d1", "Dept" + s, "x1", "Violation of UNIQUE KEY constraint 'UN_clientuser_cid_department" + tail),
                ("sn", "Lab", "x2", "Violation of UNIQUE KEY constraint 'UQ_clientuser_shortname" + tail), ("d3", "Lab", "lg", login) })
            {
                var e = Assert.ThrowsAny<Exception>(() => cc.Addclientuser(new PropertyMain { company = "H" + s, shortname = sname + s, department = dept, userid = user + s, password = "pw", ipaddress = "::1", updatedUID = 1 }));
                Assert.Equal(message, e.Message);
                // A failed add leaves no login behind that could sign in.
                Assert.Empty(Rows(new LogClass().IsUserAuthenticated(new PropLogin { username = user + s, password = "pw" })));
            }
            // An unknown company also makes the add throw, and it too leaves no login.
            Assert.ThrowsAny<Exception>(() => cc.Addclientuser(new PropertyMain { company = "None" + s, shortname = "d4" + s, department = "Lab", userid = "x4" + s, password = "pw", ipaddress = "::1", updatedUID = 1 }));
            Assert.Empty(Rows(new LogClass().IsUserAuthenticated(new PropLogin { username = "x4" + s, password = "pw" })));
            // Still one department, so none of the failed adds stored a ClientUser row.
            Assert.Equal(1, Convert.ToInt32(Rows(cc.NumberOfDeptNChildGrid(new PropertyMain { cid = cid }))[0]["NumberOfDepartments"]));
        }

        [Fact]
        public void DoctorsAddUpdateShowListAndDelete()
        {
            int cid = NewClient();
            int cuid = Cuid("sn" + s, "H" + s);
            // The department that NewClient created is listed for the company.
            Assert.NotNull(Row(cc.BindDepartment(new PropertyMain { company = "H" + s }), "CUID", cuid));
            cc.insertDoctorDetails(new PropertyMain { cuid = cuid, firstName = "Jo" + s, lastName = "Doe", middlename = "Q", designationcp = "MD", mpnNumber = "M1", updatedUID = 1 });
            // rtncode 2 with a CUID lists the department's doctors. The new doctor is found by its
            // suffixed first name, and its CUMID keys the calls that follow.
            int cumid = Convert.ToInt32(Row(cc.BindGridViewChild(new PropertyMain { rtncode = 2, cuid = cuid }), "FName", "Jo" + s)["CUMID"]);
            // rtncode 1 with a CUMID makes insertDoctorDetails update that doctor in place of
            // adding one. DoctorsEdit then shows the new last name, designation and MPN.
            cc.insertDoctorDetails(new PropertyMain { rtncode = 1, cumid = cumid, cuid = cuid, firstName = "Jo" + s, lastName = "Roe", middlename = "", designationcp = "DO", mpnNumber = "M2" });
            var d = Rows(cc.DoctorsEdit(new PropertyMain { cumid = cumid }))[0];
            Assert.Equal(("Roe", "DO", "M2", "H" + s), ((string)d["LName"], (string)d["Desig"], (string)d["MPN"], (string)d["Company"]));
            Assert.NotNull(Row(cc.GridViewDoctor(), "CUMID", cumid));
            Assert.NotNull(Row(cc.BindGridViewChild(new PropertyMain { condition = 1, rtncode = 2, cid = cid, cuid = cuid }), "CUMID", cumid));
            // Deleting a doctor goes through deleteClientuser with rtncode 1 and a CUMID, and
            // reports 1 affected row.
            Assert.Equal(1, cc.deleteClientuser(new PropertyMain { rtncode = 1, cumid = cumid }));
            Assert.Null(Row(cc.GridViewDoctor(), "CUMID", cumid));
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            int cid = NewClient();
            // The LID of the login that NewClient created; changePassword takes it as uid.
            int lid = Convert.ToInt32(Row(cc.AllUserUserIdPassword(new PropertyMain { cid = cid }), "UserID", "lg" + s)["LID"]);
            // A wrong old password returns 0 and leaves Pwd unchanged. The right one returns 1 and
            // stores the new password.
            Assert.Equal(0, cc.changePassword(new TemplateClass { uid = lid, oldpwd = "wrong", newPwd = "new", ipAddress = "::1" }));
            Assert.Equal("lg" + s, Row(cc.AllUserUserIdPassword(new PropertyMain { cid = cid }), "LID", lid)["Pwd"]);
            Assert.Equal(1, cc.changePassword(new TemplateClass { uid = lid, oldpwd = "lg" + s, newPwd = "new", ipAddress = "::1" }));
            Assert.Equal("new", Row(cc.AllUserUserIdPassword(new PropertyMain { cid = cid }), "LID", lid)["Pwd"]);
        }

        /// <summary>
        /// Reads every row and disposes the reader when done, even if Read throws. Values pass
        /// through ToString, so DBNull becomes an empty string.
        /// </summary>
        static List<string> ReadAll(IDataReader r, string col)
        {
            var l = new List<string>();
            using (r) while (r.Read()) l.Add(r[col].ToString());
            return l;
        }

        [Fact]
        public void SearchAndExports()
        {
            NewClient();
            // A search by "H" plus the first six characters of s, a prefix of the full name, still
            // puts this client first.
            Assert.Equal("H" + s, Rows(cc.BindGridViewBySerch(new PropertyMain { company = "H" + s.Substring(0, 6) }))[0]["Company"]);
            // The export name is passed as text together with the search value; it must return
            // exactly this one company.
            Assert.Equal(new[] { "H" + s }, ReadAll(cc.GridViewExport("sp_Company_BySearch_Export", "H" + s, null), "Company"));
            // The third argument goes to the employee export as given: with "1" the Administrator
            // is among the "Admin" matches, with "2" it is not.
            Assert.Contains("Administrator", ReadAll(cc.GridViewExport("sp_AllEmployee_BySearch_Export", "Admin", "1"), "FName"));
            Assert.DoesNotContain("Administrator", ReadAll(cc.GridViewExport("sp_AllEmployee_BySearch_Export", "Admin", "2"), "FName"));
        }
    }
}
