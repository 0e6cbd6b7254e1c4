/*
 * Covers the helpers that need no database: date formats, word clean-up and log writing in
 * CommonUtility, and the file-name, folder, copy, zip and download methods. FileJobsTests makes a
 * fresh temp folder in its constructor and deletes it with all its contents in Dispose, which
 * xUnit runs for each test. Several tests also check that a name containing ../ is refused with
 * ArgumentException; one also checks that no file was written outside the intended folder.
 */
using System.Data;
using System.IO.Compression;
using AlraDex.Business;
using Xunit;

namespace AlraDex.Tests
{
    public class CommonUtilityTests
    {
        /// <summary>
        /// Each code renders 5 March 2024 differently: M1 and M5 use hyphens with four- and
        /// two-digit years, M2 drops the day's leading zero where M6 keeps it, and an unknown code
        /// gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("DATEM1", "03-05-2024")]
        [InlineData("DATEM2", "Mar 5,2024")]
        [InlineData("DATEM3", "03/05/2024")]
        [InlineData("DATEM4", "03/05/24")]
        [InlineData("DATEM5", "03-05-24")]
        [InlineData("DATEM6", "Mar 05,2024")]
        [InlineData("OTHER", "")]
        public void DateConverterFormats(string format, string expected)
        {
            Assert.Equal(expected, CommonUtility.DateConverter("3/5/2024 10:00:00 AM", format));
        }

        [Fact]
        public void DecemberIsDec()
        {
            // Checks the abbreviation for month 12, and that a date without a time part is
            // accepted.
            Assert.Equal("Dec 25,2023", CommonUtility.DateConverter("12/25/2023", "DATEM2"));
        }

        [Fact]
        public void WordHelpersAndSpecialChars()
        {
            // Trace: the apostrophe and the dot go, "oNEIL" becomes "Oneil", and the double space
            // ends up single.
            Assert.Equal("Oneil Jr", CommonUtility.WordsWithUpper(CommonUtility.RemoveSpecialCharsFromString("o'NEIL  jr.")));
            // The ends are trimmed, each word gets a capital first letter, and the words are
            // joined with no spaces.
            Assert.Equal("VanDerBerg", CommonUtility.CombineWords(" van der Berg "));
            // Commas, dots, hyphens, underscores and parentheses are dropped, while the space
            // survives.
            Assert.Equal("a b", CommonUtility.RemoveSpecialCharsFromString("a,.-_ (b)"));
        }

        [Fact]
        public void WriteLogFileKeepsEachLine()
        {
            string id = Guid.NewGuid().ToString("N");
            CommonUtility.WriteLogFile("file.aspx", "Method", "message text " + id);
            CommonUtility.WriteLogFile("file.aspx", "Other", "second " + id);
            // Log files are found in the working directory by a name prefix; both lines must be
            // present, so the second write must not erase the first.
            string written = string.Concat(Directory.GetFiles(".").Where(f => Path.GetFileName(f).StartsWith("C:\\AlraDexClient ")).Select(File.ReadAllText));
            // Each entry contains " - page - method - message" after a leading part the test does
            // not check.
            Assert.Contains(" - file.aspx - Method - message text " + id, written);
            Assert.Contains(" - file.aspx - Other - second " + id, written);
        }
    }

    public class FileJobsTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps separate test runs from sharing files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "alradex-files-" + Guid.NewGuid().ToString("N"));

        public FileJobsTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        string Put(string name, string text)
        {
            string p = Path.Combine(dir, name);
            File.WriteAllText(p, text);
            return p;
        }

        [Fact]
        public void RenamedFileNameForTheFirstStages()
        {
            var u = new BusinessUtility();
            // Before the final stage, the stage passed in maps to the next stage's prefix: First
            // to MT, MT to QA, QA to Sup.
            Assert.Equal("MT_J1.doc", u.renamedFileName("J1", "First"));
            Assert.Equal("QA_J1.doc", u.renamedFileName("J1", "MT"));
            Assert.Equal("Sup_J1.doc", u.renamedFileName("J1", "QA"));
        }

        [Fact]
        public void FinalFileAddsACounterToAnExistingName()
        {
            string p = Put("rep.doc", "x");
            // An existing file gets _1 before its extension; a name that is free comes back
            // unchanged.
            Assert.Equal(Path.Combine(dir, "rep_1.doc"), new CreateJobs().finalFile(p));
            Assert.Equal(Path.Combine(dir, "new.doc"), new CreateJobs().finalFile(Path.Combine(dir, "new.doc")));
            // A dot in the folder name and a second dot in the file name check that only the last
            // extension is split off.
            Directory.CreateDirectory(Path.Combine(dir, "v1.2"));
            File.WriteAllText(Path.Combine(dir, "v1.2", "rep.final.doc"), "x");
            Assert.Equal(Path.Combine(dir, "v1.2", "rep.final_1.doc"), new CreateJobs().finalFile(Path.Combine(dir, "v1.2", "rep.final.doc")));
        }

        [Fact]
        public void CheckFolderOrCreateMakesHospitalAndDictatorFolders()
        {
            string made = new CreateJobs().CheckFolderOrCreate(dir, "Hosp", "Dr");
            // The returned path ends with a separator, so a file name can be appended directly; a
            // second dictator under the same hospital gets its own folder.
            Assert.Equal(dir + "/Hosp/Dr/", Path.GetFullPath(made));
            Assert.True(Directory.Exists(made));
            Assert.Equal(dir + "/Hosp/Dr2/", new CreateJobs().CheckFolderOrCreate(dir, "Hosp", "Dr2"));
            Assert.True(Directory.Exists(dir + "/Hosp/Dr2/"));
        }

        [Fact]
        public void SelectDistinctKeepsEachValueOnce()
        {
            var t = new DataTable();
            t.Columns.Add("Name", typeof(string));
            foreach (object v in new object[] { "B", "A", "B", DBNull.Value }) t.Rows.Add(v);
            DataTable d = new CreateJobs().SelectDistinct("Names", t, "Name");
            Assert.Equal("Names", d.TableName);
            // Duplicates collapse and the rows come back sorted: DBNull first, then A, then B. The
            // result table takes the name given.
            Assert.Equal(new object[] { DBNull.Value, "A", "B" }, d.Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void CreateXmlWritesInsideUsersOnly()
        {
            string users = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Users");
            string user = "u" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(users, user));
            // createObj writes Users/<user>/PropLogin.xml under the app base directory, with each
            // property as an element.
            new CreateXML().createObj(new PropLogin { username = "anne", password = "pw" }, user);
            Assert.Contains("<username>anne</username>", File.ReadAllText(Path.Combine(users, user, "PropLogin.xml")));

            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outside"));
            // ../Outside would resolve outside Users, so it is refused before any file is written.
            Assert.Throws<ArgumentException>(() => new CreateXML().createObj(new PropLogin(), "../Outside"));
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Outside", "PropLogin.xml")));
        }

        [Fact]
        public void CopyTemplateCopiesIntoTheUserFolder()
        {
            string user = "u" + Guid.NewGuid().ToString("N");
            string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Users", user);
            Directory.CreateDirectory(target);
            // The .dot template is copied as <name>.doc into the user's folder under Users.
            new CopyTemplate().copyToUserDir(Put("t.dot", "template"), "MT_J1", user);
            Assert.Equal("template", File.ReadAllText(Path.Combine(target, "MT_J1.doc")));
        }

        [Fact]
        public void FilenameVerificationAnswers()
        {
            Put("Report.DOC", "x");
            var f = new FileUpload();
            // The match ignores case. An existing name answers "True", a new .doc name comes back
            // as given, and a non-.doc name or a missing folder answers "False".
            Assert.Equal("True", f.FilenameVerification(dir, "report.doc"));
            Assert.Equal("other.doc", f.FilenameVerification(dir, "other.doc"));
            Assert.Equal("False", f.FilenameVerification(dir, "report.wav"));
            Assert.Equal("False", f.FilenameVerification(dir + "/missing", "report.doc"));
        }

        [Fact]
        public void GetFilefromFolderListsWavFilesOnly()
        {
            Put("a.wav", "12345");
            Put("b.WAV", "1");
            Put("c.doc", "1");
            var f = new FileUpload();
            f.GetFilefromFolder(dir);
            // Only the lower-case .wav file is listed (b.WAV is not), with its size in bytes and a
            // serial number starting at 1.
            var item = Assert.IsType<FilesfromFolder>(Assert.Single(f.Cast<object>()));
            Assert.Equal(("a.wav", 5L, 1), (item.filename, item.size, item.SrNo));
        }

        [Fact]
        public void UploadfilesCopiesUnderTheNewName()
        {
            Put("dict.wav", "voice");
            string dest = Path.Combine(dir, "up") + "/";
            // An empty string means success; the destination folder does not exist beforehand, and
            // the file lands there as J1.wav.
            Assert.Equal("", new FileUpload().Uploadfiles(dir + "/", dest, "J1", "dict.wav"));
            Assert.Equal("voice", File.ReadAllText(dest + "J1.wav"));
            Assert.Throws<ArgumentException>(() => new FileUpload().Uploadfiles(dir + "/", dest, "../J1", "dict.wav"));
        }

        [Fact]
        public void UploadZipFolderPacksTheFile()
        {
            Put("doc1.doc", "text");
            string dest = Path.Combine(dir, "zip");
            // A leftover TempZipFile folder from an earlier run must not get into the zip, and it
            // must be gone afterwards.
            Directory.CreateDirectory(Path.Combine(dest, "TempZipFile"));
            File.WriteAllText(Path.Combine(dest, "TempZipFile", "left.doc"), "from a failed run");
            Assert.Equal("", new FileUpload().ZipFolder(dir + "/", dest, "pack", "doc1.doc"));
            using var zip = ZipFile.OpenRead(Path.Combine(dest, "pack.zip"));
            Assert.Equal("doc1.doc", Assert.Single(zip.Entries).Name);
            Assert.False(Directory.Exists(Path.Combine(dest, "TempZipFile")));
        }

        [Fact]
        public void CompressThenDecompressGivesTheOriginal()
        {
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            string src = Path.Combine(dir, "orig.bin");
            File.WriteAllBytes(src, data);
            // A 20000-byte leftover packed.ZIP exists first, so CompressFile, which adds .ZIP to
            // the target, must replace it.
            File.WriteAllBytes(Path.Combine(dir, "packed.ZIP"), new byte[20000]);
            var f = new FileUpload();
            f.CompressFile(src, Path.Combine(dir, "packed"));
            f.DecompressFile(Path.Combine(dir, "packed.ZIP"), Path.Combine(dir, "back.bin"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "back.bin")));
        }

        [Fact]
        public void FiledownloadWritesIntoTheDownloadFolder()
        {
            string src = Put("final.doc", "final text");
            new WordDocumentdownload().Filedownload(src, "got.doc");
            // The download folder is resolved from the fixed path with GetFullPath; a name
            // containing ../ is refused.
            Assert.Equal("final text", File.ReadAllText(Path.Combine(Path.GetFullPath("C:\\Downloadedfiles\\"), "got.doc")));
            Assert.Throws<ArgumentException>(() => new WordDocumentdownload().Filedownload(src, "../escape.doc"));
        }

        [Fact]
        public void DownloadZipFolderNamesTheZipAfterTheFolderAndListsMissingFiles()
        {
            Put("a.doc", "a");
            string dest = Path.Combine(dir, "Batch");
            Directory.CreateDirectory(dest);
            // The zip takes the destination folder's name (Batch.zip) and holds only the files
            // that exist; each missing one is reported as a backslash plus its name.
            string result = new WordDocumentdownload().ZipFolder(dir + "/", dest, new[] { "a.doc", "gone.doc" });
            Assert.Equal("\\gone.doc", result);
            using var zip = ZipFile.OpenRead(Path.Combine(dest, "Batch.zip"));
            Assert.Equal("a.doc", Assert.Single(zip.Entries).Name);
        }
    }
}
