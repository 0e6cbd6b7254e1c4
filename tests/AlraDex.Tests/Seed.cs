/*
 * Builds test records by calling the same business methods the pages use, then signs in with the
 * new credentials to read the generated ids (CID, CUID, LID, EID) back from the login row. Every
 * name goes through Unique, so tests can share one database without clashing. ClientWithJobs
 * chains the other helpers in order: a client, then a doctor under its CUID, then a job list
 * imported for its CID.
 */
using System.Data;
using AlraDex.Business;

namespace AlraDex.Tests
{
    // Test data made through the project's own calls, as the web pages made it; names are unique.
    static class Seed
    {
        public record Client(int Cid, int Cuid, int Lid, string Company, string Department, string Login);
        public record Employee(int Eid, int Lid, string UserId, string Pwd, string Initial);

        /// <summary>
        /// The "N" format has no hyphens, so the suffix is eight hex digits; for example, "Hosp"
        /// yields a name of twelve characters.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Reads Rows[0] of the first table, so it throws when the credentials do not sign in, and
        /// seeding that went wrong fails at once.
        /// </summary>
        static DataRow SignIn(string user, string pwd) =>
            new LogClass().IsUserAuthenticated(new PropLogin { username = user, password = pwd }).Tables[0].Rows[0];

        // A hospital with its first department; the department's login signs in with its own id.
        public static Client NewClient()
        {
            string company = Unique("Hosp"), login = Unique("l");
            new CreateClient().insertCreateClient(new PropertyMain
            {
                company = company, createNewCompany = company + " Inc", createNewAuthor = "Author " + company,
                address = "1 Main St", ePersonName = "Contact", designationcp = "Manager", phone = "555", fax = "556",
                eMail = "a@b.c", linecount = 65, fileformat = 1, voicepath = "/v/", uploadpath = "/u/", updatedUID = 1,
                userid = login, shortname = Unique("S"), department = "Radiology", ipaddress = "127.0.0.1"
            });
            DataRow r = SignIn(login, login);
            return new Client((int)r["CID"], (int)r["CUID"], (int)r["LID"], company, "Radiology", login);
        }

        public static void AddDoctor(int cuid, string first, string last, string middle = "", string mpn = "123")
        {
            new CreateClient().insertDoctorDetails(new PropertyMain
            {
                cuid = cuid, firstName = first, lastName = last, middlename = middle, designationcp = "MD", mpnNumber = mpn, updatedUID = 1
            });
        }

        // userType 2 MT, 3 QA, 4 Sup.
        public static Employee NewEmployee(int userType = 2, int cuid = 0)
        {
            // Substring(0, 6) keeps "I" plus five hex digits, so the initials are always six
            // characters long.
            string id = Unique("e"), initial = Unique("I").Substring(0, 6);
            new CreateUser().insertCreateUser(new PropertyMain
            {
                condition = 1, rtncode = 1, cuid = cuid, password = "pw" + id, userid = id, employeeID = Unique("EMP"),
                empCode = Unique("C"), initials = initial, uploadright = 1, firstName = "Fn" + id, lastName = "Ln",
                userType = userType, department = "Typist", address = "Addr", gender = 1, maritalStatus = 1, phone = "1",
                dob = new DateTime(1990, 1, 2), nationality = "IN", eMail = "e@x.y", qualif = "BA", ePersonName = "Kin",
                workstn = 1, updatedUID = 1
            });
            // Signs in with the password set just above; EID and LID are taken from that login
            // row.
            DataRow r = SignIn(id, "pw" + id);
            return new Employee((int)r["EID"], (int)r["LID"], id, "pw" + id, initial);
        }

        // A job list as HTMLDataInsert reads it: job number, Company, Dictator, Department, TAT,
        // Length, then the time with four characters after it.
        public static DataSet JobList(params (string JobNo, string Company, string Dictator, string Department)[] rows)
        {
            // Every column is untyped, and each row gets the same TAT, Length and time values, so
            // only the four identifying fields vary.
            var t = new DataTable();
            foreach (string c in new[] { "Job", "Company", "Dictator", "Department", "TAT", "Length", "Time" }) t.Columns.Add(c);
            foreach (var r in rows) t.Rows.Add(r.JobNo, r.Company, r.Dictator, r.Department, "3/6/2024", "2.5", "3/5/2024 10:15 EST");
            var ds = new DataSet();
            ds.Tables.Add(t);
            return ds;
        }

        // A client with a doctor John Smith and the given number of imported jobs.
        public static (Client Client, string[] Jobs) ClientWithJobs(int count)
        {
            Client c = NewClient();
            AddDoctor(c.Cuid, "JOHN", "SMITH");
            // Each job number is unique; a count of 0 gives an empty list, and the import is still
            // called with no rows.
            string[] jobs = Enumerable.Range(0, count).Select(_ => Unique("J")).ToArray();
            // Names the dictator John Smith, the doctor added above in upper case, and imports the
            // list for the client's CID.
            new CreateJobs().HTMLDataInsert(JobList(jobs.Select(j => (j, c.Company, "John Smith", c.Department)).ToArray()), c.Cid, 1);
            return (c, jobs);
        }
    }
}
