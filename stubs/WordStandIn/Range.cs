// Stand-in for Microsoft Word's automation objects: ranges, which are also the selection, and
// fields.
using System.Collections.Generic;
using System.Windows.Forms;

namespace WordStandIn
{
    /// <summary>
    /// A span of one story, from start to end.
    /// </summary>
    public class Range
    {
        internal readonly Document document;
        internal readonly IStory story;
        internal int start;
        internal int end;

        internal Range(Document document, IStory story, int start, int end)
        {
            this.document = document;
            this.story = story;
            this.start = start;
            this.end = end;
        }

        public int Start
        {
            get { return start; }
        }

        public void SetRange(int start, int end)
        {
            this.start = start;
            this.end = end;
        }

        public void WholeStory()
        {
            start = 0;
            end = story.Text.Length;
        }

        public void Select()
        {
            document.Selection = this;
        }

        /// <summary>
        /// 0 (wdCollapseEnd) collapses to the end, any other direction to the start.
        /// </summary>
        public void Collapse(int direction)
        {
            if (direction == 0) start = end;
            else end = start;
        }

        /// <summary>
        /// Goes to the end of the story, the only unit (6, wdStory) that WordHelper moves by.
        /// </summary>
        public void EndKey(int unit, object extend)
        {
            start = end = story.Text.Length;
        }

        /// <summary>
        /// Puts the text on the system clipboard, or clears it when the text is empty.
        /// </summary>
        public void Copy()
        {
            string text = story.Text.Substring(start, end - start);
            if (text.Length == 0) Clipboard.Clear();
            else Clipboard.SetText(text);
        }

        /// <summary>
        /// Replaces the range with the clipboard's text. As in Word, it takes no arguments.
        /// </summary>
        public void Paste()
        {
            Insert(Clipboard.GetText());
        }

        /// <summary>
        /// Pastes as Paste does, keeping no formatting whatever the type.
        /// </summary>
        public void PasteAndFormat(int type)
        {
            Paste();
        }

        /// <summary>
        /// Inserts a section break, the only break (2, wdSectionBreakNextPage) that WordHelper
        /// inserts.
        /// </summary>
        public void InsertBreak(int type)
        {
            Insert(Document.SectionBreak.ToString());
        }

        public Fields Fields()
        {
            return new Fields(this);
        }

        public Field Fields(int index)
        {
            return FieldList()[index - 1];
        }

        private void Insert(string text)
        {
            story.Replace(start, end, text);
            start = end = start + text.Length;
        }

        /// <summary>
        /// The {…} in the range, in order.
        /// </summary>
        internal List<Field> FieldList()
        {
            List<Field> fields = new List<Field>();
            string text = story.Text;
            for (int open = text.IndexOf('{', start); open >= 0 && open < end; open = text.IndexOf('{', open + 1))
            {
                int close = text.IndexOf('}', open);
                if (close < 0 || close >= end) break;
                fields.Add(new Field(document, story, open, close + 1));
            }
            return fields;
        }
    }

    public class Fields
    {
        private readonly Range range;

        internal Fields(Range range)
        {
            this.range = range;
        }

        public int Count
        {
            get { return range.FieldList().Count; }
        }

        /// <summary>
        /// Puts {text} in place of the given range and returns the new field.
        /// </summary>
        public Field Add(Range range, int type, string text, bool preserveFormatting)
        {
            string field = "{" + text + "}";
            range.story.Replace(range.start, range.end, field);
            return new Field(range.document, range.story, range.start, range.start + field.Length);
        }
    }

    public class Field
    {
        /// <summary>
        /// Word's numbers for the field types that the stand-in tells apart; any other is -1,
        /// wdFieldEmpty.
        /// </summary>
        private static readonly Dictionary<string, int> Types = new Dictionary<string, int> { { "NUMPAGES", 26 }, { "PAGE", 33 }, { "SECTIONPAGES", 65 } };

        private readonly IStory story;
        private readonly int start;
        private readonly int end;

        internal Field(Document document, IStory story, int start, int end)
        {
            this.story = story;
            this.start = start;
            this.end = end;
            Code = new Range(document, story, start + 1, end - 1);
        }

        /// <summary>
        /// The code inside the braces.
        /// </summary>
        public Range Code { get; }

        public int Type
        {
            get
            {
                string code = story.Text.Substring(Code.start, Code.end - Code.start).Trim();
                int type;
                return Types.TryGetValue(code.Split(' ')[0].ToUpperInvariant(), out type) ? type : -1;
            }
        }

        /// <summary>
        /// Removes the field; its Code range collapses to where the field stood.
        /// </summary>
        public void Delete()
        {
            story.Replace(start, end, "");
            Code.SetRange(start, start);
        }

        /// <summary>
        /// Changes nothing: the stand-in lays out no pages, so a field has no result to refresh.
        /// </summary>
        public void Update()
        {
        }
    }
}
