/*
 * Runs RenraLor.exe as a separate mono process, in a fresh temporary folder for each test, and
 * checks its exit code, its console output and the XML documents it writes. Each test writes its
 * inputs with Docs, calls Run with the arguments a user would type, then reads the result back
 * through Docs. The assembly attribute turns off parallel runs for the whole test assembly, so
 * these processes and the in-process window tests never overlap.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenraLor.Tests
{
    /// <summary>
    /// Runs RenraLor.exe under mono, as users start it, in a folder of its own.
    /// </summary>
    public class CommandLineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own folder; it is also
        /// the child's working folder, so relative names in the arguments resolve inside it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "RenraLor.Tests." + Guid.NewGuid().ToString("N"));

        public CommandLineTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HelpPrintsUsage()
        {
            Result result = Run("/?");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("[/outputfile:OUTPUT_FILEPATH]", result.Output);
        }

        [Fact]
        public void NothingToCombinePrintsUsage()
        {
            // With /cmd but no files the program still exits with 0, printing the complaint and
            // then the usage.
            Result result = Run("/cmd");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Please specify Microsoft Word Files to combine !", result.Output);
            Assert.Contains("[/outputfile:OUTPUT_FILEPATH]", result.Output);
        }

        [Fact]
        public void MergesFilesWithOptions()
        {
            Docs.Write(Path.Combine(dir, "a.docx"), "1");
            // A first-page header is a second header slot; it brings no second section break.
            XDocument a = XDocument.Load(Path.Combine(dir, "a.docx"));
            a.Root.Element("Section").AddFirst(new XElement("Header", new XAttribute("Index", 2), "First page 1"));
            a.Save(Path.Combine(dir, "a.docx"));
            Docs.Write(Path.Combine(dir, "b.docx"), "2");
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            // An old file sits at the output path; the assertion below expects it replaced, with
            // no second file beside it.
            File.WriteAllText(Path.Combine(dir, "out", "m.docx"), "old");

            Run("a.docx", "b.docx", "/keepformat", "/copyheaders", "/resetnum", "/replacepages", "/outputfile:\"out/m.docx\"");

            Assert.Equal(new[] { "m.docx" }, Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName));
            XElement[] sections = Docs.Sections(Path.Combine(dir, "out", "m.docx"));
            Assert.Equal(new[] { "Body 1", "Body 2" }, sections.Select(s => (string)s.Element("Text")));
            // Each merged section keeps its own header, and the expected page total is a
            // SECTIONPAGES field.
            Assert.Equal(new[] { "Header 1 page {PAGE} of {SECTIONPAGES}", "Header 2 page {PAGE} of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Header")));
            Assert.All(sections, s => Assert.Equal("true", (string)s.Attribute("RestartNumbering")));
        }

        [Fact]
        public void ImportsListAndReportsMissingItems()
        {
            Docs.Write(Path.Combine(dir, "a.docx"), "1");
            Docs.Write(Path.Combine(dir, "b.docx"), "2");
            // The list holds a blank line and a name that doesn't exist; the merge is expected in
            // list order, b before a, with the missing name reported on standard error.
            File.WriteAllText(Path.Combine(dir, "files.txt"), "b.docx\n\nmissing.docx\na.docx\n");

            Result result = Run("/list:files.txt", "/outputfile:m.docx");
            Assert.Contains("missing.docx", result.Error);
            Assert.Equal(new[] { "Body 2", "Body 1" }, Docs.Bodies(Path.Combine(dir, "m.docx")));

            // A list file that doesn't exist is an argument error.
            Assert.Contains("Error could not parse Arguments !", Run("/list:none.txt", "/outputfile:m.docx").Error);
        }

        [Fact]
        public void FolderSeparateJoinsEachFileWithTheOthers()
        {
            Directory.CreateDirectory(Path.Combine(dir, "docs"));
            Docs.Write(Path.Combine(dir, "docs", "b10.docx"), "b10");
            Docs.Write(Path.Combine(dir, "docs", "a2.docx"), "a2");
            // notes.txt is the folder's one non-document, and no run is expected for it.
            File.WriteAllText(Path.Combine(dir, "docs", "notes.txt"), "not a document");
            Docs.Write(Path.Combine(dir, "intro.docx"), "intro");

            Result result = Run("/foldersep", "intro.docx", "docs", "/outputfile:m.docx");

            // Lines starting with / are the absolute paths the program prints: intro.docx again
            // before each folder file, a2 before b10.
            Assert.Equal(new[] { "intro.docx", "a2.docx", "intro.docx", "b10.docx" }, result.Output.Split('\n').Where(l => l.StartsWith("/")).Select(Path.GetFileName));
            // Each pair goes to the output name plus _ and the folder file's name; the plain
            // output name is never written.
            Assert.Equal(new[] { "Body intro", "Body a2" }, Docs.Bodies(Path.Combine(dir, "m_a2.docx")));
            Assert.Equal(new[] { "Body intro", "Body b10" }, Docs.Bodies(Path.Combine(dir, "m_b10.docx")));
            Assert.False(File.Exists(Path.Combine(dir, "m.docx")));
        }

        [Fact]
        public void UnpaidMergeHoldsSixDocuments()
        {
            // Seven documents against the unpaid cap of six: only the first six, in argument
            // order, are expected.
            string[] names = Enumerable.Range(1, 7).Select(n => n.ToString()).ToArray();
            foreach (string name in names)
            {
                Docs.Write(Path.Combine(dir, name + ".docx"), name);
            }

            Run(names.Select(n => n + ".docx").Concat(new[] { "/outputfile:m.docx" }).ToArray());

            Assert.Equal(names.Take(6).Select(n => "Body " + n), Docs.Bodies(Path.Combine(dir, "m.docx")));
        }

        internal Result Run(params string[] args)
        {
            // Single quotes keep each argument whole.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RenraLor.exe") + "\" " + string.Join(" ", args.Select(a => "'" + a + "'")));
            info.WorkingDirectory = dir;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            // HOME points into the test folder, so whatever the program writes under the home
            // folder is deleted with it.
            info.EnvironmentVariables["HOME"] = dir;
            using (Process process = Process.Start(info))
            {
                // Standard error is read in the background while standard output is read to its
                // end, so neither full pipe can stall the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return new Result { ExitCode = process.ExitCode, Output = output, Error = error.Result };
            }
        }

        internal class Result
        {
            public int ExitCode;
            public string Output;
            public string Error;
        }
    }
}
