/*
 * Builds frmMain inside the test process, feeds it through its own members and checks the merged
 * document or the file table it produces. IsCommandLine is set before each test and the settings
 * are reloaded after it, so options a test switches on don't carry into the next one.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace RenraLor.Tests
{
    /// <summary>
    /// Drives the main window in this process; its messages go to the console.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "RenraLor.Tests." + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(dir);
            Module.IsCommandLine = true;
        }

        public void Dispose()
        {
            Properties.Settings.Default.Reload();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MergeCopiesHeadersAndFooters()
        {
            Properties.Settings.Default.CopyHeaders = true;
            Properties.Settings.Default.CopyFooters = true;
            // All three options are set before the form is built; with ReplaceNumPages on, the
            // expected header and footer totals are SECTIONPAGES fields.
            Properties.Settings.Default.ReplaceNumPages = true;
            frmMain form = new frmMain();
            foreach (string name in new[] { "1", "2" })
            {
                Docs.Write(Path.Combine(dir, name + ".docx"), name);
                form.AddFile(Path.Combine(dir, name + ".docx"));
            }
            form.cmbOutputFile.Text = Path.Combine(dir, "m.docx");

            // The click handler is called directly, with no window shown.
            form.tsbMergeDocuments_Click(null, null);

            XElement[] sections = Docs.Sections(Path.Combine(dir, "m.docx"));
            Assert.Equal(new[] { "Body 1", "Body 2" }, sections.Select(s => (string)s.Element("Text")));
            Assert.Equal(new[] { "Header 1 page {PAGE} of {SECTIONPAGES}", "Header 2 page {PAGE} of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Header")));
            Assert.Equal(new[] { "Footer 1 of {SECTIONPAGES}", "Footer 2 of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Footer")));
        }

        [Fact]
        public void ExplorerTempFileListsItsFileAndFolder()
        {
            Directory.CreateDirectory(Path.Combine(dir, "docs"));
            Docs.Write(Path.Combine(dir, "docs", "b.docx"), "b");
            Docs.Write(Path.Combine(dir, "a.docx"), "a");
            string tempfile = Path.Combine(dir, "args.txt");
            // The file holds the quoted paths of one document and one folder, written as UTF-16.
            File.WriteAllText(tempfile, "\"" + Path.Combine(dir, "a.docx") + "\" \"" + Path.Combine(dir, "docs") + "\"", Encoding.Unicode);
            Module.args = new[] { "-tempfile:" + tempfile };

            using (frmMain form = new frmMain())
            {
                form.Show();
                // The folder is expected to be expanded: the table lists the file first, then the
                // document inside the folder.
                Assert.Equal(new[] { "a.docx", "b.docx" }, form.dt.Rows.Cast<DataRow>().Select(r => (string)r["filename"]));
            }
        }
    }
}
