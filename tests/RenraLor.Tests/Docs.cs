using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RenraLor.Tests
{
    /// <summary>
    /// Writes and reads the Word stand-in's documents.
    /// </summary>
    internal static class Docs
    {
        public static void Write(string path, string name)
        {
            // Each text carries the name, so a merged section shows which input it came from; the
            // header holds PAGE and NUMPAGES fields, the footer NUMPAGES.
            new XElement("Document", new XElement("Section",
                new XElement("Header", new XAttribute("Index", 1), "Header " + name + " page {PAGE} of {NUMPAGES}"),
                new XElement("Footer", new XAttribute("Index", 1), "Footer " + name + " of {NUMPAGES}"),
                new XElement("Text", "Body " + name))).Save(path);
        }

        public static XElement[] Sections(string path)
        {
            return XDocument.Load(path).Root.Elements("Section").ToArray();
        }

        public static string[] Bodies(string path)
        {
            // The explicit string cast gives null for a section that has no Text element.
            return Sections(path).Select(s => (string)s.Element("Text")).ToArray();
        }

        /// <summary>
        /// The text of the section's own primary header or footer, or null.
        /// </summary>
        public static string Slot(XElement section, string name)
        {
            return (string)section.Elements(name).FirstOrDefault(e => (string)e.Attribute("Index") == "1");
        }
    }
}
