using System;
using System.IO;
using System.Linq;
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
            Properties.Settings.Default.Reset();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MergeCopiesHeadersAndFooters()
        {
            Properties.Settings.Default.CopyHeaders = true;
            Properties.Settings.Default.CopyFooters = true;
            Properties.Settings.Default.ReplaceNumPages = true;
            frmMain form = new frmMain();
            foreach (string name in new[] { "1", "2" })
            {
                Docs.Write(Path.Combine(dir, name + ".docx"), name);
                form.AddFile(Path.Combine(dir, name + ".docx"));
            }
            form.cmbOutputFile.Text = Path.Combine(dir, "m.docx");

            form.tsbMergeDocuments_Click(null, null);

            XElement[] sections = Docs.Sections(Path.Combine(dir, "m.docx"));
            Assert.Equal(new[] { "Body 1", "Body 2" }, sections.Select(s => (string)s.Element("Text")));
            Assert.Equal(new[] { "Header 1 page {PAGE} of {SECTIONPAGES}", "Header 2 page {PAGE} of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Header")));
            Assert.Equal(new[] { "Footer 1 of {SECTIONPAGES}", "Footer 2 of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Footer")));
        }
    }
}
