// Stand-in for Microsoft Word's automation objects, which can't be had here: the members that
// WordHelper and OfficeHelper call late-bound, working on the plain XML documents that
// Document.cs describes.
using System.Runtime.InteropServices;

namespace WordStandIn
{
    [ProgId("Word.Application")]
    public class Application
    {
        public Documents Documents { get; } = new Documents();

        public bool Visible { get; set; }

        /// <summary>
        /// Static, as WordHelper binds it with BindingFlags.Static; kept and otherwise unused.
        /// </summary>
        public static int DisplayAlerts { get; set; }

        /// <summary>
        /// The active document's selection.
        /// </summary>
        public Range Selection
        {
            get { return Document.Active.Selection; }
        }

        public void Activate()
        {
        }

        public void Quit()
        {
            Document.Active = null;
        }
    }

    public class Documents
    {
        /// <summary>
        /// An empty document of one section, made the active one.
        /// </summary>
        public Document Add()
        {
            Document document = new Document();
            document.SectionList.Add(new Section());
            document.Activate();
            return document;
        }

        public Document Open(string path)
        {
            Document document = Document.Load(path);
            document.Activate();
            return document;
        }
    }

    /// <summary>
    /// The count of a collection that WordHelper reads.
    /// </summary>
    public class Collection
    {
        public int Count { get; }

        internal Collection(int count)
        {
            Count = count;
        }
    }
}
