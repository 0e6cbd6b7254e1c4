/*
 * Exercises WordApp, the wrapper around the Word interop object model, by opening plain-text
 * fixture files, calling one WordApp operation and then reading the saved file back as text or
 * reopening it in a fresh WordApp. Fixture text uses a header line, then tab-separated metadata
 * records (bookmark name start end, custom or builtin name value, protection, revisions), a blank
 * line, and the body. Assertions compare either the body after the blank line or the document
 * properties, which are read by late binding. Each test gets its own temporary directory, removed
 * in Dispose.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using AlraDex.Business;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace AlraDex.Tests
{
    public class WordAppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test writes into a fresh temporary
        /// directory; Dispose deletes it recursively with every file the test saved.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("wordapp").FullName;
        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Returns a path inside the test directory and writes the file only when text is given, so
        /// F(name) can also name an output file without creating it.
        /// </summary>
        string F(string name, string text = null)
        {
            string p = Path.Combine(dir, name);
            if (text != null) File.WriteAllText(p, text);
            return p;
        }

        // Reads a document property by late binding, as WordApp does.
        static string Prop(Document d, bool custom, string name)
        {
            object props = custom ? d.CustomDocumentProperties : d.BuiltInDocumentProperties;
            // Both property collections are read through InvokeMember ("Item" by name, then
            // "Value"), so an absent property surfaces as an exception from the late-bound call
            // rather than a null.
            object p = props.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, props, new object[] { name });
            return p.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, p, null).ToString();
        }

        /// <summary>
        /// The values are chosen to exercise formatting: a dot inside the first name, a double
        /// space in the name format, angle brackets and colons in the key field and an asterisk in
        /// the dictating physician.
        /// </summary>
        static TemplateClass Job() => new TemplateClass
        {
            strMTInitial = "AB", strMRNumber = "123", jobno = "J1", strLength = "12", strShortName = "GH",
            strPatientFirstName1 = "Jo.hn", strPatientLastName1 = "Smith", strSubjectNameFormat = "LastName,  FirstName",
            strKeyField = "Dept<T>::AGE;", strDictatePhysician = "Dr*Who", dtDateOfBirth = new DateTime(1980, 2, 3),
            dtDateOfTranscription = new DateTime(2020, 3, 5),
        };

        // A new document with the job's custom properties, saved as name.
        string MakeDoc(string name, Action<WordApp> more = null)
        {
            // Open with no path starts a new document; CloseAll runs before returning so the saved
            // file can be reopened by another WordApp.
            var w = new WordApp();
            w.Open();
            w.CreateCustDocProperty(Job());
            more?.Invoke(w);
            w.SaveAs(F(name));
            w.CloseAll();
            return F(name);
        }

        [Fact]
        public void SaveAsThenOpenKeepsTextAndProperties()
        {
            var w = new WordApp();
            w.Open(F("a.txt", "Hello world"));
            w.CreateDocProperty("Author", "JD");
            // The text fixture is saved under a new name, so the reopened a.doc carries the Author
            // property written before SaveAs.
            w.SaveAs(F("a.doc"));
            w.CloseAll();
            var w2 = new WordApp();
            Assert.Equal("JD", Prop(w2.Open(F("a.doc")), false, "Author"));
            w2.SaveAs(F("b.doc"));
            Assert.EndsWith("\nHello world", File.ReadAllText(F("b.doc")));
            // Saving the reopened document unchanged must reproduce a.doc exactly, showing that
            // opening and saving round-trips both body and properties.
            Assert.Equal(File.ReadAllText(F("a.doc")), File.ReadAllText(F("b.doc")));
        }

        [Fact]
        public void FindAndReplacementReplacesEveryMatch()
        {
            var w = new WordApp();
            w.Open(F("f.doc", "Dr NAME saw NAME."));
            w.FindAndReplacement("NAME", "Smith");
            w.Save();
            // Save writes back to the file that was opened, so f.doc itself holds the replaced
            // body with both occurrences of NAME changed.
            Assert.EndsWith("\nDr Smith saw Smith.", File.ReadAllText(F("f.doc")));
        }

        [Fact]
        public void ClearAllFromDocRemovesSectionBreaks()
        {
            var w = new WordApp();
            // Each form feed in the body is a section break; after clearing, "One\fTwo\fThree"
            // becomes "OneTwoThree" with nothing put in their place.
            var d = w.Open(F("c.doc", "One\fTwo\fThree"));
            w.ClearAllFromDoc(d);
            w.Save();
            Assert.EndsWith("\nOneTwoThree", File.ReadAllText(F("c.doc")));
        }

        [Fact]
        public void TrackChangesOnAndOff()
        {
            var w = new WordApp();
            w.Open(F("t.doc", "text"));
            w.TrackChangesOn();
            w.Save();
            // A new WordApp reads the saved file, so the assertion checks the persisted
            // TrackRevisions flag, not the live document of w.
            Assert.True(new WordApp().Open(F("t.doc")).TrackRevisions);
            w.TrackChangesOff();
            w.Save();
            Assert.False(new WordApp().Open(F("t.doc")).TrackRevisions);
        }

        [Fact]
        public void EditBookmarkReplacesItsTextAndKeepsIt()
        {
            var w = new WordApp();
            // The bookmark record PFNAME covers body offsets 9 to 13, which in "Patient: NAME,
            // seen." is exactly "NAME".
            var d = w.Open(F("b.doc", "word-stand-in\nbookmark\tPFNAME\t9\t13\n\nPatient: NAME, seen."));
            w.editBookmark(d, "PFNAME", "John");
            // The second edit replaces "John", not "NAME", which shows the bookmark is kept around
            // the new text; the edit of the unknown NOPE must pass without throwing.
            w.editBookmark(d, "PFNAME", "Johnny");
            w.editBookmark(d, "NOPE", "x");
            w.Save();
            Assert.EndsWith("\nPatient: Johnny, seen.", File.ReadAllText(F("b.doc")));
        }

        [Fact]
        public void GetWordSatisticsCounts()
        {
            var w = new WordApp();
            var s = w.GetWordSatistics(w.Open(F("s.doc", "Two words\nand three more\n")));
            // "Two words" and "and three more" give 5 words and 2 lines; their 23 characters
            // include 3 spaces, leaving 20 without spaces.
            Assert.Equal((5, 2, 20, 23), (s.intWordCount, s.intLineCount, s.intCharCount, s.intCharWithSpace));
        }

        [Fact]
        public void CompareDocumentsMarksTheDifferencesInTheCopy()
        {
            string a = F("1.doc", "The patient has mild pain."), b = F("2.doc", "The patient has severe pain today.");
            Assert.True(new WordApp().CompareDocuments(a, b, F("cmp.doc")));
            // The comparison file's body starts after the first blank line; the records above it
            // hold tab-separated kind, start and end offsets into that body.
            string cmp = File.ReadAllText(F("cmp.doc")), text = cmp[(cmp.IndexOf("\n\n") + 2)..];
            // Joins, with "|", the trimmed body slices of every record of the given kind, in
            // record order.
            string Marked(string kind) => string.Join("|", cmp.Split('\n').Select(l => l.Split('\t')).Where(f => f[0] == kind).Select(f => text[int.Parse(f[1])..int.Parse(f[2])].Trim()));
            Assert.Equal(("The patient has mild severe pain today.", "mild", "severe|today"), (text, Marked("deleted"), Marked("inserted")));
            // The comparison must leave the first source file untouched, and a missing second file
            // makes CompareDocuments return false instead of throwing.
            Assert.Equal("The patient has mild pain.", File.ReadAllText(a));
            Assert.False(new WordApp().CompareDocuments(a, F("missing.doc"), F("cmp2.doc")));
        }

        [Fact]
        public void SubjectNameFormatFollowsTheFormat()
        {
            var w = new WordApp();
            // Dots are stripped from the first name, the double space in the format collapses to
            // one, an upper-case format upper-cases both names and a null format falls back to
            // "LastName, FirstName".
            Assert.Equal("Smith, John", w.SubjectNameFormat("Jo.hn", "Smith", "LastName,  FirstName"));
            Assert.Equal("John Smith", w.SubjectNameFormat("John", "Smith", "FirstName  LastName"));
            Assert.Equal("SMITH, JOHN", w.SubjectNameFormat("John", "Smith", "LASTNAME, FIRSTNAME"));
            Assert.Equal("JOHN SMITH", w.SubjectNameFormat("John", "Smith", "FIRSTNAME LASTNAME"));
            Assert.Equal("Smith, John", w.SubjectNameFormat("John", "Smith", null));
        }

        [Fact]
        public void CreateDocPropertyWritesTheBuiltInProperties()
        {
            var w = new WordApp();
            w.Open();
            w.CreateDocProperty(Job(), "u1");
            w.SaveAs(F("p.doc"));
            var d = new WordApp().Open(F("p.doc"));
            Assert.Equal("u1", Prop(d, false, "Author"));
            Assert.Equal("Smith, John", Prop(d, false, "Subject"));
            Assert.Equal("MT File", Prop(d, false, "Category"));
            Assert.Equal("Dept<T>::AGE;", Prop(d, false, "Keywords"));
            // Comments is built from fixed segments, the MT initial lower-cased to "ab", the MR
            // number and the birth date written as 2/3/1980.
            Assert.Equal("E0|M0|BH0|Mc0|TP0+ab||MR123|DOB2/3/1980", Prop(d, false, "Comments"));
        }

        [Fact]
        public void CreateCustDocPropertyIsReadBack()
        {
            var w = new WordApp();
            var d = w.Open(MakeDoc("cp.doc"));
            var back = new TemplateClass();
            w.ReadCustDocProp(d, 7, 9, back);
            // The read-back fills hospital from the length value "12" and leaves the MR number
            // empty, while the birth date reads as 1900-01-01.
            Assert.Equal(("12", "AB", "", new DateTime(2020, 3, 5)), (back.hospital, back.strMTInitial, back.strMRNumber, back.dtDateOfTranscription));
            Assert.Equal(new DateTime(1900, 1, 1), back.dtDateOfBirth);
            Assert.Equal(("J1", "GH", "Dr*Who"), (Prop(d, true, "jobNumber"), Prop(d, true, "client"), Prop(d, true, "dictPhy")));
            // A birth date one day short of thirty years ago gives 29, exactly thirty years ago
            // gives 30 and the 1900-01-01 date gives an empty AGE.
            Assert.Equal("29", Age(DateTime.Today.AddDays(1).AddYears(-30)));
            Assert.Equal("30", Age(DateTime.Today.AddYears(-30)));
            Assert.Equal("", Age(new DateTime(1900, 1, 1)));
        }

        // The AGE that CreateCustDocProperty stores for a birth date.
        string Age(DateTime dob)
        {
            var w = new WordApp();
            w.Open();
            var j = Job();
            j.dtDateOfBirth = dob;
            w.CreateCustDocProperty(j);
            w.SaveAs(F("age.doc"));
            w.CloseAll();
            return Prop(new WordApp().Open(F("age.doc")), true, "AGE");
        }

        [Fact]
        public void UpdateCustDocPropertyForQA()
        {
            var d = new WordApp().Open(MakeDoc("qa.doc", w => w.UpdateCustDocProperty("QX", "QA")));
            // The QA update sets Author, the qaIni custom property and the Category together, and
            // Comments gains the QA initial "QX" unchanged in case.
            Assert.Equal(("QX", "QX", "QA File"), (Prop(d, false, "Author"), Prop(d, true, "qaIni"), Prop(d, false, "Category")));
            Assert.Equal("E0|M0|BH0|Mc0|TP0+ab|QX|MR|DOB", Prop(d, false, "Comments"));
        }

        [Fact]
        public void UpdateCustDocPropertyForMTLowerCasesTheInitial()
        {
            var w = new WordApp();
            var d = w.Open(MakeDoc("mt.doc"));
            // A second document with different custom values is opened first, so the assertions
            // show the update writes to d and reads its own properties, not the other document's.
            w.Open(F("other.doc", "word-stand-in\ncustom\tmtIni\tZZ\ncustom\tmrNum\t9\ncustom\tdateOfBir\t1/2/1950\n\nbody"));
            w.UpdateCustDocPropertyForMT(d, "MX");
            d.Save();
            d = new WordApp().Open(F("mt.doc"));
            Assert.Equal(("MX", "E0|M0|BH0|Mc0|TP0+ab|mx|MR|DOB"), (Prop(d, false, "Author"), Prop(d, false, "Comments")));
        }

        [Fact]
        public void RemoveDocumentPropertiesLeavesItForTheNextSaveOrNeedsAProtectedDocument()
        {
            string text = "custom\tmrNum\t123\ncustom\tjobNumber\tJ1\n\nbody";
            var trigger = new WordAppTrigger("");
            // On a document protected for form fields the call removes mrNum, keeps jobNumber and
            // leaves a revisions record that appears once UpdateTemplate saves a copy.
            trigger.RemoveDocumentProperties(F("p.doc", "word-stand-in\nprotection\twdAllowOnlyFormFields\t\n" + text));
            trigger.UpdateTemplate(F("p.doc"), F("g.doc"));
            Assert.Equal("word-stand-in\nprotection\twdAllowOnlyFormFields\t\nrevisions\tFalse\tTrue\tTrue\ncustom\tjobNumber\tJ1\n\nbody", File.ReadAllText(F("g.doc")));
            // On a document without protection the call fails with Word's COMException from
            // Unprotect.
            var ex = Assert.Throws<COMException>(() => new WordAppTrigger("").RemoveDocumentProperties(F("u.doc", "word-stand-in\n" + text)));
            Assert.Equal("The Unprotect method or property is not available because the document is already unprotected.", ex.Message);
        }
    }
}
