// Uses the library as its web pages did: sign in, a client with a department and a doctor, an
// employee, a job list imported, a job assigned, the waiting jobs listed, the first typing file built.
using System.Configuration;
using System.Data;
using System.Globalization;
using AlraDex.Business;

// The code compares dates with en-US text as Windows writes it ("1/1/1900 12:00:00 AM").
var culture = (CultureInfo)CultureInfo.GetCultureInfo("en-US").Clone();
// Pinned so that the default "G" format of the date of birth below, midnight on 1 January 1900,
// gives exactly "1/1/1900 12:00:00 AM": the short date M/d/yyyy followed by this long time.
culture.DateTimeFormat.LongTimePattern = "h:mm:ss tt";
// Setting the default culture as well as the current one also gives it to threads started later in
// the process.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = culture;

// Suffix that keeps names unique across runs: started at 14:05:09 it is "140509", giving company
// "City Hospital 140509" and login "city140509".
string run = DateTime.Now.ToString("HHmmss");
// Gives the first row of the first returned table, or null when that table is empty.
DataRow SignIn(string user, string pwd) =>
    new LogClass().IsUserAuthenticated(new PropLogin { username = user, password = pwd }).Tables[0].Rows.Cast<DataRow>().FirstOrDefault();

DataRow admin = SignIn("admin", "admin");
Console.WriteLine($"1. Signed in as admin: login {admin["LID"]}, user type {admin["UserType"]}");

string company = "City Hospital " + run, login = "city" + run;
new CreateClient().insertCreateClient(new PropertyMain
{
    company = company, createNewCompany = company, createNewAuthor = "Dr. Office", address = "1 Main St",
    ePersonName = "Mary", designationcp = "Manager", phone = "555-0100", fax = "555-0101", eMail = "office@city.example",
    linecount = 65, fileformat = 1, voicepath = "/voice/", uploadpath = "/upload/", updatedUID = 1,
    userid = login, shortname = "RAD" + run, department = "Radiology", ipaddress = "127.0.0.1"
});
// Signs in with the department's login name as both user name and password; the row carries the
// client and department ids used below.
DataRow dept = SignIn(login, login);
int cid = (int)dept["CID"], cuid = (int)dept["CUID"];
// The doctor is tied to the department by cuid, and is the dictator named by the first two
// imported jobs.
new CreateClient().insertDoctorDetails(new PropertyMain
{
    cuid = cuid, firstName = "JOHN", lastName = "SMITH", middlename = "", designationcp = "MD", mpnNumber = "123", updatedUID = 1
});
Console.WriteLine($"2. Client '{company}' (id {cid}), department Radiology (id {cuid}, login {login}), doctor John Smith");

string empUser = "typist" + run;
new CreateUser().insertCreateUser(new PropertyMain
{
    condition = 1, rtncode = 1, password = "secret", userid = empUser, employeeID = "EMP" + run, empCode = "C" + run,
    initials = "T" + run, uploadright = 1, firstName = "Tina", lastName = "Typist", userType = 2, department = "MT",
    address = "2 High St", gender = 2, maritalStatus = 1, phone = "555-0200", dob = new DateTime(1990, 4, 1),
    nationality = "US", eMail = "tina@example", qualif = "BA", ePersonName = "Tom", workstn = 1, updatedUID = 1
});
DataRow emp = SignIn(empUser, "secret");
Console.WriteLine($"3. Employee {empUser}: employee id {emp["EID"]}, mode {emp["UserMode"]}");

var list = new DataTable();
// Columns added by name alone hold strings, so every cell, dates and lengths included, goes in as
// text.
foreach (string col in new[] { "Job", "Company", "Dictator", "Department", "TAT", "Length", "Time" }) list.Columns.Add(col);
string[] jobs = { "A" + run, "B" + run, "C" + run };
list.Rows.Add(jobs[0], company, "John Smith", "Radiology", "3/6/2024", "2.5", "3/5/2024 10:15 EST");
list.Rows.Add(jobs[1], company, "John Smith", "Radiology", "3/6/2024", "4", "3/5/2024 11:40 EST");
// Jane Unknown has no doctor record, unlike John Smith added above.
list.Rows.Add(jobs[2], company, "Jane Unknown", "Radiology", "3/6/2024", "1", "3/5/2024 12:05 EST");
var import = new DataSet();
import.Tables.Add(list);
DataSet rejected = new CreateJobs().HTMLDataInsert(import, cid, (int)admin["LID"]);
Console.WriteLine($"4. Imported {CreateJobs.rCount} of {jobs.Length} jobs; unknown dictators: " +
    string.Join(", ", rejected.Tables["Dicta"].Rows.Cast<DataRow>().Select(r => r[0])));

// Each call runs the query again, so the listing after the assignment shows the jobs as they then
// stand.
DataRow[] waiting() => new CreateJobs().BindGridViewX(new PropertyMain { condition = 6, cuid = cuid }).Tables[0].Rows.Cast<DataRow>().ToArray();
// First throws if the job is not listed; JLID goes in as text because AssignJobs takes a string
// array.
string jlid = waiting().First(r => (string)r["JobNo"] == jobs[0])["JLID"].ToString();
int assigned = new CreateJobs().AssignJobs(new[] { jlid }, (int)emp["EID"], (int)admin["LID"]);
Console.WriteLine($"5. Assigned job {jobs[0]} to {empUser}: {assigned} row");

Console.WriteLine("6. Waiting jobs of Radiology:");
foreach (DataRow r in waiting())
    Console.WriteLine($"   {r["JobNo"]}  status {r["JStatus"]}  assigned to {(r["AssignedTo"] is DBNull ? "nobody" : r["AssignedTo"])}");

// WordMod is joined to file names by plain concatenation, so the setting must end with a directory
// separator.
string templates = ConfigurationManager.AppSettings["WordMod"];
Directory.CreateDirectory(templates);
Directory.CreateDirectory(ConfigurationManager.AppSettings["WordDoc"]);
// Copied under the department's name, which is the TemplateName given below; overwriting lets the
// program run again.
File.Copy(Path.Combine(AppContext.BaseDirectory, "Template.doc"), templates + "Radiology.doc", true);
var patient = new TemplateClass
{
    jobno = jobs[1], strPatientFirstName1 = "Ann", strPatientLastName1 = "Lee", strMTInitial = "TT", strMRNumber = "",
    strDictatePhysician = "JOHN*SMITH", dtDateOfBirth = new DateTime(1900, 1, 1)
};
var bookmarks = new WordAppProp { TemplatePath = templates, TemplateName = "Radiology", JobNumber = jobs[1], isPFName = true };
string typingFile = new WordAppTrigger(templates).getNewWord(patient, bookmarks, empUser);
Console.WriteLine($"7. First typing file for {jobs[1]}: {typingFile} (saved: {File.Exists(typingFile)}); key field: {patient.strKeyField}");
