// A stand-in for Word, the desktop program, which does not run here. It holds only the members
// AlraDex calls and keeps each document in a small text file of its own:
//   word-stand-in                           first line; a file without it opens as plain text
//   protection<TAB>wdAllowOnlyFormFields<TAB>password
//   revisions<TAB>track<TAB>show<TAB>print  (True/False)
//   builtin<TAB>name<TAB>value  /  custom<TAB>name<TAB>value
//   bookmark<TAB>name<TAB>start<TAB>end     (character offsets into the text)
//   deleted<TAB>start<TAB>end / inserted<TAB>start<TAB>end  (marks that Compare made in the text)
//   an empty line, then the document's text as it is ('\f' is a section break).
// Header values escape \ tab CR LF as \\ \t \r \n. Edits go straight into the text: only Compare
// marks revisions, and no formatting is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyFormFields = 2 }
    public enum WdStatistic { wdStatisticWords = 0, wdStatisticLines = 1, wdStatisticCharacters = 3, wdStatisticCharactersWithSpaces = 5 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdUnits { wdStory = 6 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceAll = 2 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }
    public enum WdViewType { wdPrintView = 3 }

    /// <summary>Gives Application its Application member (a class cannot hold a member named like itself).</summary>
    public abstract class _Application
    {
        public Application Application => (Application)this;
    }

    public class Application : _Application
    {
        internal readonly List<Document> Docs = new List<Document>();
        internal readonly Find Find;
        bool quit;

        public Application() { Find = new Find(this); }

        internal Application Live() => quit ? throw new COMException("The application has quit.") : this;
        public Documents Documents => new Documents(Live());
        public Document ActiveDocument => Live().Docs.LastOrDefault()
            ?? throw new COMException("This command is not available because no document is open.");
        public Selection Selection => ActiveDocument.Sel;

        /// <summary>Ends the application; open documents are dropped unsaved.</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // SaveChanges is ignored here, while Word saves, skips or prompts according to it
            // before quitting.
            Live().Docs.Clear();
            quit = true;
        }
    }

    public class Documents
    {
        readonly Application app;
        internal Documents(Application a) { app = a; }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
            => Open(FileName, ConfirmConversions, ReadOnly, AddToRecentFiles, PasswordDocument, PasswordTemplate, Revert,
                WritePasswordDocument, WritePasswordTemplate, Format, Encoding, Visible);

        public Document Open(object FileName, object ConfirmConversions, object ReadOnly, object AddToRecentFiles,
            object PasswordDocument, object PasswordTemplate, object Revert, object WritePasswordDocument,
            object WritePasswordTemplate, object Format, object Encoding, object Visible)
        {
            // Word activates a document that is already open (unless Revert is true), unsaved changes and all.
            var d = Revert is true ? null : app.Docs.Find(x => x.path != null && Path.GetFullPath(x.path) == Path.GetFullPath((string)FileName));
            if (d != null) app.Docs.Remove(d);
            else d = Document.Load(app, (string)FileName);
            app.Docs.Add(d);
            return d;
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var d = new Document(app);
            app.Docs.Add(d);
            return d;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (var d in app.Docs.ToList()) d.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    public class Document
    {
        const string Magic = "word-stand-in";
        readonly Application app;
        internal string path;
        string password = "";
        internal string Text = "";
        internal readonly Dictionary<string, int[]> Marks = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Compare's marks, in text order: "deleted" or "inserted" with their start and end.</summary>
        internal readonly List<KeyValuePair<string, int[]>> Revisions = new List<KeyValuePair<string, int[]>>();
        internal readonly Selection Sel;

        internal Document(Application a) { app = a; Sel = new Selection(this, a); }

        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;
        public bool TrackRevisions { get; set; }
        public bool ShowRevisions { get; set; } = true;
        public bool PrintRevisions { get; set; } = true;
        public object BuiltInDocumentProperties { get; } = new DocumentProperties(true);
        public object CustomDocumentProperties { get; } = new DocumentProperties(false);
        public Window ActiveWindow { get; } = new Window();
        public Bookmarks Bookmarks => new Bookmarks(this);

        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password)
        {
            if (ProtectionType != WdProtectionType.wdNoProtection)
                throw new COMException("This method or property is not available because the document is already protected.");
            ProtectionType = Type;
            password = Password as string ?? "";
        }

        public void Unprotect(ref object Password)
        {
            if (ProtectionType == WdProtectionType.wdNoProtection)
                throw new COMException("The Unprotect method or property is not available because the document is already unprotected.");
            if (password != "" && password != Password as string) throw new COMException("The password is incorrect.");
            ProtectionType = WdProtectionType.wdNoProtection;
            password = "";
        }

        /// <summary>Keeps the marked insertions and drops the marked deletions (other edits are already in the text).</summary>
        public void AcceptAllRevisions()
        {
            var deleted = Revisions.Where(r => r.Key == "deleted").Select(r => r.Value).Reverse().ToList();
            Revisions.Clear();
            foreach (var r in deleted) Replace(r[0], r[1], "");
        }

        public void Save()
        {
            if (path == null) throw new COMException("The document has no file name yet; use SaveAs.");
            Write(path);
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter)
        {
            Write((string)FileName);
            path = (string)FileName;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only a boxed bool true saves here. Word also reads WdSaveOptions numbers, so passing
            // wdSaveChanges (-1) as an int closes without saving. A document with no file name
            // throws from Save instead of asking for one.
            if (SaveChanges is bool save && save) Save();
            app.Docs.Remove(this);
        }

        /// <summary>
        /// Compares this text with Name's, word by word, and makes this document Name's text with
        /// the words only this one has kept in as marked deletions and Name's new words marked as
        /// insertions (Word's default target, the current document).
        /// </summary>
        public void Compare(string Name)
        {
            string[] Words(string t) => Regex.Matches(t, @"^\s+|\w+\s*|[^\w\s]\s*").Select(m => m.Value).ToArray();
            string[] a = Words(Text), b = Words(Load(app, Name).Text);
            string[] ka = a.Select(w => w.TrimEnd()).ToArray(), kb = b.Select(w => w.TrimEnd()).ToArray();
            var same = new int[a.Length + 1, b.Length + 1];
            for (int i = a.Length - 1; i >= 0; i--)
                for (int j = b.Length - 1; j >= 0; j--)
                    same[i, j] = ka[i] == kb[j] ? same[i + 1, j + 1] + 1 : Math.Max(same[i + 1, j], same[i, j + 1]);
            var text = new StringBuilder();
            int[] moved = new int[a.Length + 1];   // where each of this text's words lands, for the bookmarks
            Revisions.Clear();
            void Put(string word, string kind)
            {
                var last = Revisions.LastOrDefault();
                if (kind != null && last.Key == kind && last.Value[1] == text.Length) last.Value[1] += word.Length;
                else if (kind != null) Revisions.Add(new KeyValuePair<string, int[]>(kind, new[] { text.Length, text.Length + word.Length }));
                text.Append(word);
            }
            for (int i = 0, j = 0; i < a.Length || j < b.Length;)
                if (i < a.Length && j < b.Length && ka[i] == kb[j]) { moved[i++] = text.Length; Put(b[j++], null); }
                else if (i < a.Length && (j == b.Length || same[i + 1, j] >= same[i, j + 1])) { moved[i] = text.Length; Put(a[i++], "deleted"); }
                else Put(b[j++], "inserted");
            moved[a.Length] = text.Length;
            foreach (var m in Marks.Values)
                for (int k = 0; k < 2; k++)
                {
                    int w = 0, at = 0;
                    while (w < a.Length && at + a[w].Length <= m[k]) at += a[w++].Length;
                    m[k] = moved[w] + (w < a.Length ? Math.Min(m[k] - at, ka[w].Length) : 0);
                }
            Text = text.ToString();
        }

        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
        {
            char[] breaks = { '\r', '\n', '\f', '\v' };
            switch (Statistic)
            {
                case WdStatistic.wdStatisticWords: return Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
                case WdStatistic.wdStatisticCharacters: return Text.Count(c => !char.IsWhiteSpace(c));
                case WdStatistic.wdStatisticCharactersWithSpaces: return Text.Count(c => Array.IndexOf(breaks, c) < 0);
                default:
                    // Lines are counted by break characters here, not by Word's page layout, so a
                    // wrapped paragraph counts as one line.
                    var lines = Text.Replace("\r\n", "\n").Split(breaks);
                    return lines.Length - (lines[lines.Length - 1] == "" ? 1 : 0);
            }
        }

        /// <summary>Replaces Text[s, e) with t and moves the bookmarks after it.</summary>
        internal void Replace(int s, int e, string t)
        {
            Text = Text.Substring(0, s) + t + Text.Substring(e);
            int d = t.Length - (e - s);
            foreach (var m in Marks.Values.Concat(Revisions.Select(r => r.Value)))
                for (int i = 0; i < 2; i++)
                    m[i] = m[i] >= e ? m[i] + d : m[i] > s ? Math.Min(m[i], s + t.Length) : m[i];
        }

        internal static Document Load(Application app, string file)
        {
            if (file == null || !File.Exists(file))
                throw new COMException("This file could not be found." + "Try one or more of the following:" +
                    "* Check the spelling of the name of the document." + "* Try a different file name." + " (" + file + ")");
            var d = new Document(app) { path = file };
            string all = File.ReadAllText(file);
            if (!all.StartsWith(Magic + "\n") && !all.StartsWith(Magic + "\r\n")) { d.Text = all; return d; }
            int pos = all.IndexOf('\n') + 1;
            while (pos > 0 && pos < all.Length)
            {
                int nl = all.IndexOf('\n', pos);
                string line = (nl < 0 ? all.Substring(pos) : all.Substring(pos, nl - pos)).TrimEnd('\r');
                pos = nl + 1;
                if (line == "") break;
                var f = line.Split('\t').Select(Unescape).ToArray();
                switch (f[0])
                {
                    case "protection": d.ProtectionType = Enum.Parse<WdProtectionType>(f[1]); d.password = f.Length > 2 ? f[2] : ""; break;
                    case "revisions": d.TrackRevisions = bool.Parse(f[1]); d.ShowRevisions = bool.Parse(f[2]); d.PrintRevisions = bool.Parse(f[3]); break;
                    case "builtin": ((DocumentProperties)d.BuiltInDocumentProperties)[f[1]] = f[2]; break;
                    case "custom": ((DocumentProperties)d.CustomDocumentProperties).Add(f[1], false, MsoDocProperties.msoPropertyTypeString, f[2]); break;
                    case "bookmark": d.Marks[f[1]] = new[] { int.Parse(f[2]), int.Parse(f[3]) }; break;
                    case "deleted": case "inserted": d.Revisions.Add(new KeyValuePair<string, int[]>(f[0], new[] { int.Parse(f[1]), int.Parse(f[2]) })); break;
                }
            }
            d.Text = pos > 0 && pos <= all.Length ? all.Substring(pos) : "";
            return d;
        }

        void Write(string file)
        {
            var sb = new StringBuilder(Magic + "\n");
            void Line(params object[] f) => sb.Append(string.Join("\t", f.Select(x => Escape(x.ToString())))).Append('\n');
            if (ProtectionType != WdProtectionType.wdNoProtection) Line("protection", ProtectionType, password);
            Line("revisions", TrackRevisions, ShowRevisions, PrintRevisions);
            foreach (var p in ((DocumentProperties)BuiltInDocumentProperties).Items) Line("builtin", p.Name, p.Value);
            foreach (var p in ((DocumentProperties)CustomDocumentProperties).Items) Line("custom", p.Name, p.Value);
            foreach (var m in Marks) Line("bookmark", m.Key, m.Value[0], m.Value[1]);
            foreach (var r in Revisions) Line(r.Key, r.Value[0], r.Value[1]);
            File.WriteAllText(file, sb.Append('\n').Append(Text).ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
            }
            return sb.ToString();
        }
    }

    public class Window
    {
        public View View { get; } = new View();
        public Pane ActivePane => new Pane(View);
    }

    public class Pane
    {
        internal Pane(View v) { View = v; }
        public View View { get; }
    }

    public class View
    {
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
        public Zoom Zoom { get; } = new Zoom();
    }

    public class Zoom
    {
        public int Percentage { get; set; } = 100;
    }

    public class Bookmarks
    {
        readonly Document doc;
        internal Bookmarks(Document d) { doc = d; }

        public bool Exists(string Name) => doc.Marks.ContainsKey(Name);

        /// <summary>
        /// Only a name works here, while Word also takes a numeric index.
        /// </summary>
        public Bookmark get_Item(ref object Index) => Index is string n && Exists(n)
            ? new Bookmark(doc, n) : throw new COMException("The requested member of the collection does not exist.");

        public Bookmark Add(string Name, ref object Range)
        {
            // Any name is accepted here, while Word rejects bookmark names that contain spaces or
            // do not start with a letter.
            var r = (Range)Range;
            doc.Marks[Name] = new[] { r.Start, r.End };
            return new Bookmark(doc, Name);
        }
    }

    public class Bookmark
    {
        readonly Document doc;
        internal Bookmark(Document d, string name) { doc = d; Name = name; }
        public string Name { get; }
        public Range Range => new Range(doc, doc.Marks[Name][0], doc.Marks[Name][1]);
    }

    public class Range
    {
        readonly Document doc;
        internal Range(Document d, int start, int end) { doc = d; Start = start; End = end; }
        public int Start { get; }
        public int End { get; private set; }

        public string Text
        {
            get => doc.Text.Substring(Start, End - Start);
            set { doc.Replace(Start, End, value ?? ""); End = Start + (value ?? "").Length; }
        }
    }

    public class Selection
    {
        readonly Document doc;
        readonly Application app;
        internal int Start, End;
        internal Selection(Document d, Application a) { doc = d; app = a; }

        /// <summary>Word keeps one set of find settings, so they carry over from one search to the next.</summary>
        public Find Find => app.Find;

        public void WholeStory() { Start = 0; End = doc.Text.Length; }

        /// <summary>Moves to the start of the story (only wdStory is known); wdExtend keeps the other end.</summary>
        public int HomeKey(ref object Unit, ref object Extend)
        {
            if (!(Unit is WdUnits.wdStory)) throw new NotSupportedException("HomeKey knows only wdStory.");
            int moved = Start;
            Start = 0;
            if (!(Extend is WdMovementType.wdExtend)) End = 0;
            return moved;
        }
    }

    public class Replacement
    {
        public string Text { get; set; } = "";
        /// <summary>The stand-in keeps no formatting, so there is none to clear.</summary>
        public void ClearFormatting() { }
    }

    public class Find
    {
        readonly Application app;
        internal Find(Application a) { app = a; }

        public string Text { get; set; } = "";
        public Replacement Replacement { get; } = new Replacement();
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; } = WdFindWrap.wdFindStop;
        public bool Format { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool MatchSoundsLike { get; set; }
        public bool MatchAllWordForms { get; set; }

        /// <summary>The stand-in keeps no formatting, so there is none to clear.</summary>
        public void ClearFormatting() { }

        /// <summary>
        /// Finds Text in the active document: with wdFindContinue the whole text, otherwise the
        /// selection (or from the insertion point on). wdReplaceAll replaces every match.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            if (MatchWildcards is true || MatchSoundsLike is true || MatchAllWordForms is true
                || this.MatchWildcards || this.MatchSoundsLike || this.MatchAllWordForms)
                throw new NotSupportedException("The stand-in searches plain text only.");
            var doc = app.ActiveDocument;
            var sel = doc.Sel;
            // Only ^^, ^b and ^t are translated, so Word's other special codes, such as ^p, stay
            // as literal text.
            string find = Codes(FindText as string ?? Text), with = Codes(ReplaceWith as string ?? Replacement.Text);
            // Only wdReplaceAll edits the text. wdReplaceOne, which in Word replaces the first
            // match, here only selects it.
            bool all = Replace is WdReplace.wdReplaceAll;
            var cmp = (MatchCase is bool mc ? mc : this.MatchCase) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            bool whole = MatchWholeWord is bool mw ? mw : this.MatchWholeWord;
            int from = Math.Min(sel.Start, doc.Text.Length), to = sel.End > sel.Start ? Math.Min(sel.End, doc.Text.Length) : doc.Text.Length;
            // wdFindContinue searches the whole text from its start here, while Word starts at the
            // selection and wraps round to it.
            if ((Wrap is WdFindWrap w ? w : this.Wrap) == WdFindWrap.wdFindContinue) { from = 0; to = doc.Text.Length; }
            bool found = false;
            // Forward is ignored, so the search always runs toward the end, while Word searches
            // backward when Forward is false.
            for (int i = from; find.Length > 0 && (i = doc.Text.IndexOf(find, i, to - i, cmp)) >= 0;)
            {
                if (whole && (i > 0 && char.IsLetterOrDigit(doc.Text[i - 1])
                    || i + find.Length < doc.Text.Length && char.IsLetterOrDigit(doc.Text[i + find.Length]))) { i++; continue; }
                found = true;
                if (!all) { sel.Start = i; sel.End = i + find.Length; break; }
                doc.Replace(i, i + find.Length, with);
                to += with.Length - find.Length;
                i += with.Length;
            }
            return found;
        }

        /// <summary>Word's special codes: ^b section break (kept as '\f'), ^t tab, ^^ caret.</summary>
        static string Codes(string s) => s.Replace("^^", "\u0001").Replace("^b", "\f").Replace("^t", "\t").Replace("\u0001", "^");
    }
}

namespace Microsoft.Office.Core
{
    public enum MsoDocProperties { msoPropertyTypeString = 4 }

    /// <summary>
    /// A document's built-in or custom properties, reached by late binding: Item (get, and set of
    /// an existing or built-in name), Add, and on each property Value and Delete.
    /// </summary>
    public class DocumentProperties
    {
        /// <summary>
        /// Word has more built-in names, such as Last Author or Revision Number, and asking for one
        /// not listed here throws.
        /// </summary>
        static readonly string[] BuiltInNames = { "Title", "Subject", "Author", "Keywords", "Comments", "Category", "Manager", "Company" };
        internal readonly List<DocumentProperty> Items = new List<DocumentProperty>();
        readonly bool builtIn;
        internal DocumentProperties(bool isBuiltIn) { builtIn = isBuiltIn; }

        public object this[string Index]
        {
            get => Get(Index);
            set => Get(Index).Value = value;
        }

        /// <summary>Adds a property, or gives an existing one of that name the new value.</summary>
        public DocumentProperty Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value)
        {
            // Type and LinkToContent are ignored, so every value is stored as text.
            if (builtIn) throw new ArgumentException("Built-in properties cannot be added.");
            var p = Items.Find(x => string.Equals(x.Name, Name, StringComparison.OrdinalIgnoreCase));
            if (p == null) Items.Add(p = new DocumentProperty(this, Name));
            p.Value = Value;
            return p;
        }

        DocumentProperty Get(string name)
        {
            var p = Items.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (p == null && builtIn && BuiltInNames.Contains(name, StringComparer.OrdinalIgnoreCase))
                Items.Add(p = new DocumentProperty(this, BuiltInNames.First(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase))));
            return p ?? throw new ArgumentException("Invalid procedure call or argument: no document property named " + name + ".");
        }

        internal void Remove(DocumentProperty p)
        {
            if (builtIn) throw new InvalidOperationException("Built-in properties cannot be deleted.");
            Items.Remove(p);
        }
    }

    public class DocumentProperty
    {
        readonly DocumentProperties owner;
        string text = "";
        internal DocumentProperty(DocumentProperties o, string name) { owner = o; Name = name; }

        public string Name { get; }

        /// <summary>Only string properties are made, so values are kept as text (null as "").</summary>
        public object Value { get => text; set => text = Convert.ToString(value) ?? ""; }

        /// <summary>Removes the property.</summary>
        public void Delete() { owner.Remove(this); }
    }
}
