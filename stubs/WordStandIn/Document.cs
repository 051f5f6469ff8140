// Stand-in for Microsoft Word's automation objects: a document and its sections, read and written
// as plain XML whatever the file's extension:
//   <Document>
//     <Section RestartNumbering="false" StartingNumber="0">
//       <Header Index="1">Invoice 1 - page {PAGE} of {NUMPAGES}</Header>
//       <Footer Index="1">ACME Ltd</Footer>
//       <Text>Body of the first section</Text>
//     </Section>
//   </Document>
// A field stands in the text as {CODE}; a header or footer may carry LinkToPrevious="true".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace WordStandIn
{
    /// <summary>
    /// A text that ranges read and change: the body, or one header or footer.
    /// </summary>
    internal interface IStory
    {
        string Text { get; }
        void Replace(int start, int end, string text);
    }

    /// <summary>
    /// The body is one story: the section texts joined by section breaks.
    /// </summary>
    public class Document : IStory
    {
        internal const char SectionBreak = '\f';
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Document));

        internal static Document Active;
        internal Range Selection;

        [XmlElement("Section")]
        public List<Section> SectionList = new List<Section>();

        [XmlIgnore]
        public Window ActiveWindow { get; } = new Window();

        [XmlIgnore]
        public Range Content
        {
            get { return new Range(this, this, 0, ((IStory)this).Text.Length); }
        }

        internal static Document Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (Document)Serializer.Deserialize(stream);
            }
        }

        public void Activate()
        {
            Active = this;
            if (Selection == null) Selection = new Range(this, this, 0, 0);
        }

        /// <summary>
        /// Static, as WordHelper binds it with BindingFlags.Static: saves the active document.
        /// </summary>
        public static void SaveAs(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                Serializer.Serialize(stream, Active, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
            }
        }

        public void Close()
        {
            if (Active == this) Active = null;
        }

        public Collection Sections()
        {
            return new Collection(SectionList.Count);
        }

        public Section Sections(int index)
        {
            Section section = SectionList[index - 1];
            section.Document = this;
            return section;
        }

        public Fields Fields()
        {
            return new Fields(Content);
        }

        /// <summary>
        /// Only the predefined \endofdoc, the end of the body.
        /// </summary>
        public Bookmark Bookmarks(string name)
        {
            if (name != "\\endofdoc") throw new ArgumentException("The requested member of the collection does not exist.");
            Range range = Content;
            range.Collapse(0);
            return new Bookmark(range);
        }

        string IStory.Text
        {
            get { return string.Join(SectionBreak.ToString(), SectionList.Select(s => s.Text)); }
        }

        /// <summary>
        /// Section breaks that the new text brings make new sections, their headers and footers
        /// linked, after the section that holds start; breaks that it replaces join sections.
        /// </summary>
        void IStory.Replace(int start, int end, string text)
        {
            string body = ((IStory)this).Text;
            int section = body.Substring(0, start).Count(c => c == SectionBreak);
            SectionList.RemoveRange(section + 1, body.Substring(start, end - start).Count(c => c == SectionBreak));
            for (int i = text.Count(c => c == SectionBreak); i > 0; i--)
            {
                SectionList.Insert(section + 1, new Section());
            }

            string[] texts = (body.Substring(0, start) + text + body.Substring(end)).Split(SectionBreak);
            for (int i = 0; i < texts.Length; i++)
            {
                SectionList[i].Text = texts[i];
            }
        }
    }

    public class Section
    {
        [XmlAttribute]
        public bool RestartNumbering;

        [XmlAttribute]
        public int StartingNumber;

        [XmlElement("Header")]
        public List<Story> HeaderList = new List<Story>();

        [XmlElement("Footer")]
        public List<Story> FooterList = new List<Story>();

        public string Text = "";

        internal Document Document;

        /// <summary>
        /// The three header slots: primary, first page and even pages.
        /// </summary>
        public Collection Headers()
        {
            return new Collection(3);
        }

        public HeaderFooter Headers(int index)
        {
            return new HeaderFooter(this, HeaderList, index);
        }

        public Collection Footers()
        {
            return new Collection(3);
        }

        public HeaderFooter Footers(int index)
        {
            return new HeaderFooter(this, FooterList, index);
        }
    }

    /// <summary>
    /// The text of one header or footer slot of a section.
    /// </summary>
    public class Story : IStory
    {
        [XmlAttribute]
        public int Index;

        [XmlAttribute, DefaultValue(false)]
        public bool LinkToPrevious;

        [XmlText]
        public string Text = "";

        string IStory.Text
        {
            get { return Text; }
        }

        void IStory.Replace(int start, int end, string text)
        {
            Text = Text.Substring(0, start) + text + Text.Substring(end);
        }
    }

    public class Window
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public bool ShowFieldCodes { get; set; }
    }

    public class Bookmark
    {
        public Range Range { get; }

        internal Bookmark(Range range)
        {
            Range = range;
        }
    }
}
