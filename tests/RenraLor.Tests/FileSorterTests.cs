/*
 * Checks FileSorter.SortFileDataTable on three rows holding a case-only tie, Doc2 and doc2, which
 * every expected order keeps in table order.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace RenraLor.Tests
{
    public class FileSorterTests
    {
        [Fact]
        public void SortsByValueDescendingAndKeepsTies()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("filename", typeof(string));
            dt.Columns.Add("fullfilepath", typeof(string));
            dt.Columns.Add("datemodified", typeof(DateTime));
            dt.Rows.Add("doc10.docx", "/a/doc10.docx", new DateTime(2026, 2, 1));
            dt.Rows.Add("Doc2.docx", "/a/Doc2.docx", new DateTime(2025, 12, 1));
            dt.Rows.Add("doc2.docx", "/b/doc2.docx", new DateTime(2026, 1, 1));

            // With the last argument true, 2 is expected before 10; setting the second argument
            // true reverses that, still keeping the tie in table order.
            Assert.Equal(new[] { "/a/Doc2.docx", "/b/doc2.docx", "/a/doc10.docx" }, Paths(FileSorter.SortFileDataTable(dt, "filename", false, true)));
            Assert.Equal(new[] { "/a/doc10.docx", "/a/Doc2.docx", "/b/doc2.docx" }, Paths(FileSorter.SortFileDataTable(dt, "filename", true, true)));
            // With the last argument false, plain text order puts doc10 first, as 1 sorts before
            // 2.
            Assert.Equal(new[] { "/a/doc10.docx", "/a/Doc2.docx", "/b/doc2.docx" }, Paths(FileSorter.SortFileDataTable(dt, "filename", false, false)));
            // By date, the oldest row, Doc2, comes first.
            Assert.Equal(new[] { "/a/Doc2.docx", "/b/doc2.docx", "/a/doc10.docx" }, Paths(FileSorter.SortFileDataTable(dt, "datemodified", false, false)));
        }

        private static string[] Paths(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => (string)r["fullfilepath"]).ToArray();
        }
    }
}
