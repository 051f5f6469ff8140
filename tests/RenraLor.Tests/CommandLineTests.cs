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
            Result result = Run("/cmd");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Please specify Microsoft Word Files to combine !", result.Output);
            Assert.Contains("[/outputfile:OUTPUT_FILEPATH]", result.Output);
        }

        [Fact]
        public void MergesFilesWithOptions()
        {
            Docs.Write(Path.Combine(dir, "a.docx"), "1");
            Docs.Write(Path.Combine(dir, "b.docx"), "2");
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            File.WriteAllText(Path.Combine(dir, "out", "m.docx"), "old");

            Run("a.docx", "b.docx", "/keepformat", "/copyheaders", "/resetnum", "/replacepages", "/outputfile:\"out/m.docx\"");

            Assert.Equal(new[] { "m.docx" }, Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName));
            XElement[] sections = Docs.Sections(Path.Combine(dir, "out", "m.docx"));
            Assert.Equal(new[] { "Body 1", "Body 2" }, sections.Select(s => (string)s.Element("Text")));
            Assert.Equal(new[] { "Header 1 page {PAGE} of {SECTIONPAGES}", "Header 2 page {PAGE} of {SECTIONPAGES}" }, sections.Select(s => Docs.Slot(s, "Header")));
            Assert.All(sections, s => Assert.Equal("true", (string)s.Attribute("RestartNumbering")));
        }

        [Fact]
        public void ImportsListAndReportsMissingItems()
        {
            Docs.Write(Path.Combine(dir, "a.docx"), "1");
            Docs.Write(Path.Combine(dir, "b.docx"), "2");
            File.WriteAllText(Path.Combine(dir, "files.txt"), "b.docx\n\nmissing.docx\na.docx\n");

            Result result = Run("/list:files.txt", "/outputfile:m.docx");
            Assert.Contains("missing.docx", result.Error);
            Assert.Equal(new[] { "Body 2", "Body 1" }, Docs.Bodies(Path.Combine(dir, "m.docx")));

            Assert.Contains("Error could not parse Arguments !", Run("/list:none.txt", "/outputfile:m.docx").Error);
        }

        internal Result Run(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RenraLor.exe") + "\" " + string.Join(" ", args.Select(a => "'" + a + "'")));
            info.WorkingDirectory = dir;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["HOME"] = dir;
            using (Process process = Process.Start(info))
            {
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
