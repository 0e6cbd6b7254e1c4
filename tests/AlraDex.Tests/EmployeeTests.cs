/*
 * Tests CreateUser against a live database, using LogClass sign-in to check that logins were
 * written. Add builds an employee from Emp with a fresh GUID suffix, inserts it, and takes its EID
 * from the first row that chechForDuplictaion returns, so each test works on employees of its own.
 * PropertyMain.condition picks the operation of insertCreateUser and chechForDuplictaion: the
 * tests use 1 to add, 2 to update details together with the login, and 3 to update the IDs and
 * other details.
 */
using System.Data;
using AlraDex.Business;
using Xunit;

namespace AlraDex.Tests
{
    // CreateUser against the database stand-in; each test makes its own employees.
    public class EmployeeTests
    {
        /// <summary>
        /// Every identifying field is built from s, so user ID, password, employee ID, code and
        /// initials are unique per call. For example, s = "ab12cd34" gives userid "uab12cd34" and
        /// password "Pwab12cd34". condition 1 makes insertCreateUser add a new employee.
        /// </summary>
        static PropertyMain Emp(string s, int utype = 2, int ws = 1) => new PropertyMain
        {
            condition = 1, userid = "u" + s, password = "Pw" + s, employeeID = "E" + s, empCode = "C" + s,
            initials = "I" + s, firstName = "F" + s, lastName = "L" + s, userType = utype, workstn = ws,
            dob = new DateTime(1990, 5, 1), updatedUID = 1
        };

        // Adds an employee through insertCreateUser and finds its EID through the duplicate check.
        static PropertyMain Add(int utype = 2, int ws = 1)
        {
            // [..8] keeps the first eight hex digits of the GUID.
            var p = Emp(Guid.NewGuid().ToString("N")[..8], utype, ws);
            new CreateUser().insertCreateUser(p);
            // With condition 1 the duplicate check is expected to return the row just added; its
            // EID is stored on p for the calls that follow.
            p.eid = Convert.ToInt32(Rows(new CreateUser().chechForDuplictaion(p))[0]["EID"]);
            return p;
        }

        static DataRowCollection Rows(DataSet ds) => ds.Tables[0].Rows;

        /// <summary>
        /// One row when the user ID and password match an active login, none otherwise.
        /// </summary>
        static DataRowCollection SignIn(string user, string pwd) =>
            Rows(new LogClass().IsUserAuthenticated(new PropLogin { username = user, password = pwd }));

        /// <summary>
        /// Convert.ToInt32 lets the EID match whatever integer type the column comes back as.
        /// </summary>
        static bool Has(DataSet ds, int eid) => Rows(ds).Cast<DataRow>().Any(r => Convert.ToInt32(r["EID"]) == eid);

        [Fact]
        public void AddedEmployeeSignsIn()
        {
            var p = Add(3);
            var r = SignIn(p.userid, p.password);
            Assert.Single(r);
            Assert.Equal(p.eid, Convert.ToInt32(r[0]["EID"]));
            Assert.Equal(3, Convert.ToInt32(r[0]["UType"]));
            // An employee of user type 3 signs in with UserMode "QA".
            Assert.Equal("QA", r[0]["UserMode"]);
            Assert.Empty(SignIn(p.userid, "wrong"));

            // The duplicate check and the insert on one instance, as the add screen makes them.
            var q = Emp(Guid.NewGuid().ToString("N")[..8]);
            var u = new CreateUser();
            Assert.Empty(Rows(u.chechForDuplictaion(q)));
            u.insertCreateUser(q);
            Assert.Single(SignIn(q.userid, q.password));
        }

        [Fact]
        public void UpdateEmployeeChangesDetailsAndLogin()
        {
            var p = Add();
            string old = p.userid;
            // condition 2 updates details and the login. The new user ID is the old one plus "x",
            // and the first name is rebuilt from it so the change is visible.
            p.condition = 2; p.userid += "x"; p.password = "New1"; p.firstName = "G" + p.userid;
            p.userType = 4; p.uploadright = 1;
            new CreateUser().insertCreateUser(p);
            var r = SignIn(p.userid, "New1");
            Assert.Equal(p.firstName, r[0]["FName"]);
            Assert.Equal(4, Convert.ToInt32(r[0]["UMode"]));
            Assert.Equal(1, Convert.ToInt32(r[0]["UploadRight"]));
            // The old login is gone: old[1..] drops the "u" prefix to rebuild the old password
            // "Pw" + s.
            Assert.Empty(SignIn(old, "Pw" + old[1..]));
        }

        [Fact]
        public void UpdateOthersChangesIdsAndDetails()
        {
            var p = Add();
            // condition 3 changes employee ID, code, initials and phone. The user ID and DOB must
            // stay as Emp set them.
            p.condition = 3; p.employeeID += "y"; p.empCode += "y"; p.initials += "y"; p.phone = "555";
            new CreateUser().insertCreateUser(p);
            var e = Rows(new CreateUser().BindTextBox(new PropertyMain { employeeID = p.eid.ToString() }))[0];
            Assert.Equal(new object[] { p.employeeID, p.empCode, p.initials, "555", p.userid, new DateTime(1990, 5, 1) },
                new[] { e["EmpID"], e["ECode"], e["Initial"], e["Phone"], e["UserID"], e["DOB"] });
        }

        [Fact]
        public void DuplicateChecksFindExistingValuesOnly()
        {
            var p = Add();
            var fresh = Emp(Guid.NewGuid().ToString("N")[..8]);
            // Each condition checks its own set of fields. In each case p finds its own EID, while
            // fresh, which was never inserted, finds nothing.
            for (int c = 1; c <= 3; c++)
            {
                p.condition = fresh.condition = c;
                Assert.True(Has(new CreateUser().chechForDuplictaion(p), p.eid));
                Assert.Empty(Rows(new CreateUser().chechForDuplictaion(fresh)));
            }
        }

        [Fact]
        public void TakenUserIdLeavesNoHalfEmployee()
        {
            var taken = Add();
            var p = Emp(Guid.NewGuid().ToString("N")[..8]);
            string free = p.userid;
            p.userid = taken.userid;
            // A user ID that is already taken makes the add throw. The duplicate check then finds
            // no employee row, so no employee half was left without a login.
            Assert.ThrowsAny<Exception>(() => new CreateUser().insertCreateUser(p));
            Assert.Empty(Rows(new CreateUser().chechForDuplictaion(p)));
            p.userid = free;
            // The same data with a free user ID now goes in and signs in.
            new CreateUser().insertCreateUser(p);
            Assert.Single(SignIn(free, p.password));
        }

        [Fact]
        public void DeletedEmployeeLeavesListAndComesBackOnRestore()
        {
            var p = Add(3);
            var list = new PropertyMain { condition = 1 };
            // BindDeletedData is called with workstn 3 for the list of deleted employees.
            var deleted = new PropertyMain { workstn = 3 };
            var u = new CreateUser();
            Assert.True(Has(new CreateUser().BindGridView(list), p.eid));
            // DeleteEmployee is expected to report 2 affected rows. Afterwards the employee leaves
            // the condition 1 list, appears among the deleted and can no longer sign in;
            // RestoreEmployee reverses all three.
            Assert.Equal(2, u.DeleteEmployee(new PropertyMain { eid = p.eid, lid = 1 }));
            Assert.False(Has(new CreateUser().BindGridView(list), p.eid));
            Assert.True(Has(new CreateUser().BindDeletedData(deleted), p.eid));
            Assert.Empty(SignIn(p.userid, p.password));
            u.RestoreEmployee(new PropertyMain { eid = p.eid });
            Assert.True(Has(new CreateUser().BindGridView(list), p.eid));
            Assert.False(Has(new CreateUser().BindDeletedData(deleted), p.eid));
            Assert.Single(SignIn(p.userid, p.password));
        }

        [Fact]
        public void UpdatePasswordReplacesTheOldOne()
        {
            var p = Add();
            // The new password goes with empty create and update date strings; only the new
            // password signs in afterwards.
            new CreateUser().updatePassword(new PropertyMain { eid = p.eid, password = "Changed9", createdate = "", updatedate = "" });
            Assert.Empty(SignIn(p.userid, p.password));
            Assert.Single(SignIn(p.userid, "Changed9"));
        }

        [Fact]
        public void ListsAndLookups()
        {
            var p = Add(4, 2);
            var u = new CreateUser();
            // condition 2 filters the list by work station: the employee made with workstn 2 is
            // found under 2 and not under 1.
            Assert.True(Has(u.BindGridView(new PropertyMain { condition = 2, workstn = 2 }), p.eid));
            Assert.False(Has(u.BindGridView(new PropertyMain { condition = 2, workstn = 1 }), p.eid));
            Assert.True(Has(u.BindGridViewBySerch(new PropertyMain { firstName = p.firstName[..6] }), p.eid));
            // Both lookup lists are compared in exact order.
            Assert.Equal(new[] { "Office", "Home" }, Rows(u.BindWorkStation()).Cast<DataRow>().Select(r => (string)r["WSName"]));
            Assert.Equal(new[] { "Admin", "MT", "QA", "Sup" }, Rows(u.BindUserType()).Cast<DataRow>().Select(r => (string)r["TypeName"]));
            Assert.Equal(p.firstName, Rows(u.BindTextBox(new PropertyMain { employeeID = p.eid.ToString() }))[0]["FName"]);
            Assert.True(Has(u.SelByUID(p), p.eid));
            // For this type-4 employee, BindUserMode lists three modes and leaves out Admin.
            Assert.Equal(new[] { "MT", "QA", "Sup" }, Rows(u.BindUserMode(p)).Cast<DataRow>().Select(r => (string)r["ModeName"]));
        }

        [Fact]
        public void WorkloadOfNewEmployeeIsEmpty()
        {
            var p = Add();
            // The LID comes from the employee's own sign-in row.
            var lid = new PropertyMain { lid = Convert.ToInt32(SignIn(p.userid, p.password)[0]["LID"]) };
            var t = Rows(new CreateUser().TotalTimeAndLineCount(lid))[0];
            // A new employee has no work. JobCount and AssignedJobs come back as long, hence 0L,
            // and TotalTime comes back as the text "00:00:00".
            Assert.Equal(new object[] { 0L, "00:00:00", 0.0 }, new[] { t["JobCount"], t["TotalTime"], Convert.ToDouble(t["LineCount"]) });
            Assert.Equal(0L, Rows(new CreateUser().CountOfAssigedJobs(lid))[0]["AssignedJobs"]);
        }
    }
}
