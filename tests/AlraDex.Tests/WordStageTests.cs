/*
 * Runs a job through every Word stage against the configured directories and the database:
 * template registration, the first typing file, MT submission, QA and supervisor downloads and
 * submissions, and the final file. Each stage uses a new WordAppTrigger, and between stages Edit
 * plays the user by filling bookmarks, setting custom properties and saving to the path the next
 * stage reads. Files move from the template directory to MT_, QA_ and Sup_ copies and end under
 * the final directory, and the stage results are checked through word counts, saved properties and
 * database rows.
 */
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AlraDex.Business;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace AlraDex.Tests
{
    // The Word stages of a job (WordAppTrigger), each stage on a new instance as its callers use it.
    public class WordStageTests
    {
        static string S(string key) => ConfigurationManager.AppSettings[key];
        /// <summary>
        /// Paths are built by concatenating these values with file names, so each is expected to
        /// end with a separator; Final is instead joined with DirectorySeparatorChar when the final
        /// path is built.
        /// </summary>
        static readonly string Mod = S("WordMod"), Doc = S("WordDoc"), Qa = S("WordDocQA"), Sup = S("WordDocSup"), Final = S("wordDocFinal");
        // A protected template with the bookmarks FINDINGS and IMPRESSION and a section break.
        static string Fixture([CallerFilePath] string src = "") => Path.Combine(Path.GetDirectoryName(src), "XRayTemplate.doc");
        /// <summary>
        /// The tests use 1900-01-01 for an unset date; ReadCustDocProp returns it for dates the
        /// document does not hold, and it yields an empty AGE.
        /// </summary>
        static readonly DateTime None = new DateTime(1900, 1, 1);

        public WordStageTests()
        {
            // CreateDirectory does nothing for a directory that already exists, so every test
            // instance can run this safely.
            foreach (string d in new[] { Mod, Doc, Qa, Sup, Final }) Directory.CreateDirectory(d);
        }

        // What a user does in Word between two stages: fill bookmarks, set properties, save elsewhere.
        static void Edit(string from, string to, (string Mark, string Text)[] marks, params (string Name, string Value)[] props)
        {
            var w = new WordApp();
            Document d = w.Open(from);
            foreach (var m in marks) w.editBookmark(d, m.Mark, m.Text);
            object p = d.CustomDocumentProperties;
            // Setting "Item" with a name and value through InvokeMember adds or overwrites a
            // custom property on the live document before SaveAs writes it out.
            foreach (var v in props) p.GetType().InvokeMember("Item", BindingFlags.SetProperty, null, p, new object[] { v.Name, v.Value });
            w.SaveAs(to);
            w.CloseAll();
        }

        static void Counts(propertyWord r, int words, int lines, int chars, int withSpaces) =>
            Assert.Equal((words, lines, chars, withSpaces), (r.intWordCount, r.intLineCount, r.intCharCount, r.intCharWithSpace));

        [Fact]
        public void JobGoesFromTemplateThroughMtQaAndSupToItsFinalFile()
        {
            var (c, jobs) = Seed.ClientWithJobs(1);
            string job = jobs[0], tname = Seed.Unique("XR");
            File.Copy(Fixture(), Mod + tname + ".doc");
            // The template is registered under a unique name and its TID is read back by that
            // name, because the job's TemplateClass needs the database id.
            new CreateJobs().insertTemplate(new TemplateClass { cuid = c.Cuid, tempname = tname, temppath = Mod, worktype = "XR", uid = 1 });
            int tid = Convert.ToInt32(new ClassForJobs().TemplateSelect(new PropertyMain
            { condition = (int)ApplicationSettings.selectionClauses.TemplateNameselection, templatename = tname }).Tables[0].Rows[0]["TID"]);
            var t = new TemplateClass
            {
                jobno = job, tid = tid, strMTInitial = "AB", strDictatePhysician = "John*Smith", StrAppendUser = "Sup",
                dtDateOfBirth = None, dtDateOfAdmission = None, dtDateOfInjury = None, dtDateOfDischarge = None, dtDateOfOperation = None,
                dtDateOfVisit = None, dtDateOfTranscription = None, dtDateOfDictation = new DateTime(2024, 3, 6),
            };
            var wp = new WordAppProp
            {
                TemplatePath = Mod, TemplateName = tname, JobNumber = job, Hospital = c.Company, Dictator = "John Smith",
                strWdAuthor = "Dr Author", strWdCompany = c.Company + " Inc", isPFName = true, isPLName = true, isMRNumber = true,
            };

            // First typing file: from the template, with its key field and properties, under WordDoc.
            string mtPath = new WordAppTrigger("").getNewWord(t, wp, "typist1");
            // The first typing file is named from the job number and lands in WordDoc, with the
            // key field built from the template name and the PFNAME, AGE, PLNAME and MRNUM fields.
            Assert.Equal(Doc + "MT_" + job + ".doc", mtPath);
            string mtFile = File.ReadAllText(mtPath);
            Assert.Contains("builtin\tKeywords\tDept<" + tname + ">::PFNAME;AGE;PLNAME;MRNUM;\n", mtFile);
            Assert.Contains("custom\tjobNumber\t" + job + "\n", mtFile);
            Assert.Contains("builtin\tAuthor\ttypist1\n", mtFile);

            // The typist's upload lands where the MT submission reads it.
            string qaFile = Qa + "QA_" + job + ".doc";
            Edit(mtPath, qaFile, new[] { ("FINDINGS", "Lungs are clear."), ("IMPRESSION", "No acute disease.") },
                ("patFName", "John"), ("patLName", "Doe"), ("mrNum", "M77"), ("dateOfVisit", "3/5/2024"));
            // "CHEST X-RAY\nFINDINGS: Lungs are clear.\fIMPRESSION: No acute disease.\n"
            Counts(new WordAppTrigger("").SaveFileAfterMtSubmission(t, wp), 10, 3, 59, 66);
            Assert.Contains("builtin\tCategory\tQA File\n", File.ReadAllText(qaFile));
            var pi = new ClassForJobs().PatientInfoSelect(new PropertyMain
            { condition = (int)ApplicationSettings.selectionClauses.PatientInfoselect, jobno = job }).Tables[0].Rows[0];
            // MT submission copies the patient names, MR number and template id from the custom
            // properties into the job's patient row.
            Assert.Equal(("John", "Doe", "M77", tid), (pi["PFName"], pi["PLName"], pi["MRNumber"], Convert.ToInt32(pi["TID"])));

            // The reviewer downloads the QA file, corrects it and uploads it for the supervisor.
            new WordAppTrigger("").PreDownloadDoc("QX", qaFile, "QA");
            string dl = File.ReadAllText(qaFile);
            Assert.StartsWith("word-stand-in\nprotection\twdAllowOnlyFormFields", dl);
            Assert.Contains("custom\tqaIni\tqx\n", dl);
            // The download protects the file for form fields and stores the reviewer initial
            // lower-cased, and Comments picks up the MR number M77 set during the MT edit.
            Assert.Contains("builtin\tComments\tE0|M0|BH0|Mc0|TP0+ab|qx|MRM77|DOB\n", dl);
            string supFile = Sup + "Sup_" + job + ".doc";
            Edit(qaFile, supFile, new[] { ("FINDINGS", "Lungs are clear bilaterally.") });
            var qa = new WordAppTrigger("").SaveFileAfterQaSubmition(t, wp);
            Counts(qa, 11, 3, 70, 78);
            // The QA submission reports the Sup file it read, and its counts grow by one word and
            // eleven characters from the added "bilaterally".
            Assert.Equal(supFile, qa.strFileName);
            Assert.Contains("builtin\tCategory\tSup File\n", File.ReadAllText(supFile));

            // The supervisor downloads it and submits it: the final file under hospital/dictator.
            new WordAppTrigger("").PreDownloadDoc("SX", supFile, "Sup");
            Assert.Contains("custom\tsupIni\tsx\n", File.ReadAllText(supFile));
            // The supervisor submission is given the Sup file path through JobNumberTemp before it
            // runs.
            wp.JobNumberTemp = supFile;
            var sup = new WordAppTrigger("").SaveFileAfterSupSubmission(t, wp);
            Counts(sup, 11, 3, 70, 78);
            // The final name joins visit date and dictation date as yyyyMMdd, the patient's last
            // and first names with a double underscore between them, and the work type, under the
            // hospital and dictator folders.
            string dir = Final + Path.DirectorySeparatorChar + c.Company + "/John Smith/", name = "123_20240305_20240306_Doe__John_XR";
            Assert.Equal(Path.GetFullPath(dir + name + ".doc"), Path.GetFullPath(sup.strFileName));
            string final = File.ReadAllText(sup.strFileName);
            // The section break between FINDINGS and IMPRESSION is gone from the final body, and
            // Author and Company come from the WordAppProp values while Category is emptied.
            Assert.EndsWith("\n\nCHEST X-RAY\nFINDINGS: Lungs are clear bilaterally.IMPRESSION: No acute disease.\n", final);
            Assert.Contains("builtin\tAuthor\tDr Author\n", final);
            Assert.Contains("builtin\tCompany\t" + c.Company + " Inc\n", final);
            Assert.Contains("builtin\tCategory\t\n", final);
            Assert.Equal(Path.GetFullPath(dir + name + ".doc"), Path.GetFullPath((string)J.Job(job)["FinalFileName"]));

            // A second submission of the job does not overwrite the first final file.
            Assert.Equal(Path.GetFullPath(dir + name + "_1.doc"), Path.GetFullPath(new WordAppTrigger("").SaveFileAfterSupSubmission(t, wp).strFileName));
            Assert.True(File.Exists(dir + name + "_1.doc"));
        }

        [Fact]
        public void MtSubmissionWithoutTheUploadedFileFails()
        {
            var wp = new WordAppProp { JobNumber = Seed.Unique("J") };
            var ex = Assert.Throws<COMException>(() => new WordAppTrigger("").SaveFileAfterMtSubmission(new TemplateClass(), wp));
            // Without the uploaded QA file the MT submission throws a COMException whose message
            // names the expected QA path.
            Assert.Contains(Qa + "QA_" + wp.JobNumber + ".doc", ex.Message);
        }

        [Fact]
        public void GetNewWordForAJobWithItsFileGivesTheQaOrSupFile()
        {
            var wp = new WordAppProp { JobNumber = "J9", TemplateName = "J9" };
            // For a job already at QA or supervisor stage, getNewWord returns that stage's file
            // path from StrAppendUser without touching the template.
            Assert.Equal(Qa + "QA_J9.doc", new WordAppTrigger("").getNewWord(new TemplateClass { StrAppendUser = "QA" }, wp, "u"));
            Assert.Equal(Sup + "Sup_J9.doc", new WordAppTrigger("").getNewWord(new TemplateClass { StrAppendUser = "Sup" }, wp, "u"));
            var missing = new WordAppProp { JobNumber = "J9", TemplateName = Seed.Unique("T"), TemplatePath = Mod };
            // A template name with no file in the template directory makes getNewWord throw.
            Assert.ThrowsAny<Exception>(() => new WordAppTrigger("").getNewWord(new TemplateClass(), missing, "u"));
        }

        [Fact]
        public void SaveTemplateAsCopiesCommonTempAndUpdateTemplateSavesUnderTheNewName()
        {
            File.Copy(Fixture(), Mod + "CommonTemp.dot", true);
            string name = Seed.Unique("T");
            // SaveTemplateAs copies CommonTemp.dot under the new template name, keeping its
            // bookmarks, and UpdateTemplate then saves that .dot as a .doc.
            string made = new WordAppTrigger("").SaveTemplateAs(new TemplateClass { tempname = name });
            Assert.Equal(Mod + name + ".dot", made);
            Assert.Contains("bookmark\tFINDINGS\t22\t32\n", File.ReadAllText(made));
            new WordAppTrigger("").UpdateTemplate(Mod + name + ".dot", Mod + name + ".doc");
            Assert.EndsWith("[impression]\n", File.ReadAllText(Mod + name + ".doc"));
        }

        [Fact]
        public void ReadCustDocPropFillsTheCallersTemplateClass()
        {
            var w = new WordApp();
            Document d = w.Open(Fixture());
            w.CreateCustDocProperty(new TemplateClass { jobno = "J5", strMTInitial = "AB", strLength = "2.5", dtDateOfDictation = new DateTime(2024, 3, 6), dtDateOfBirth = None });
            object p = d.CustomDocumentProperties;
            p.GetType().InvokeMember("Item", BindingFlags.SetProperty, null, p, new object[] { "patLName", "Doe" });
            var t = new TemplateClass { jobno = "kept" };
            // ReadCustDocProp writes into the caller's object, keeping fields it does not set,
            // such as jobno, and storing the numeric argument 7 in mtInitial.
            w.ReadCustDocProp(d, 7, 3, t);
            w.CloseAll();
            Assert.Equal(("kept", "Doe", "AB", "2.5", 7), (t.jobno, t.strPatientLastName1, t.strMTInitial, t.hospital, t.mtInitial));
            // The dictation date set earlier reads back, while the visit date, never set, comes
            // back as 1900-01-01.
            Assert.Equal((new DateTime(2024, 3, 6), None), (t.dtDateOfDictation, t.dtDateOfVisit));
        }
    }
}
