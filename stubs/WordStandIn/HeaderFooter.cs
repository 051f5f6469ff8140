// Stand-in for Microsoft Word's automation objects: a header or footer slot of a section.
using System.Collections.Generic;

namespace WordStandIn
{
    /// <summary>
    /// A slot that a section doesn't hold, or holds with LinkToPrevious, shows the nearest earlier
    /// section's unlinked one, and its Range reads and writes that one; the first section's slots
    /// are never linked.
    /// </summary>
    public class HeaderFooter
    {
        private readonly Section section;
        private readonly List<Story> slots;
        private readonly int index;

        internal HeaderFooter(Section section, List<Story> slots, int index)
        {
            this.section = section;
            this.slots = slots;
            this.index = index;
        }

        private int SectionIndex
        {
            get { return section.Document.SectionList.IndexOf(section); }
        }

        private Story Own
        {
            get { return slots.Find(s => s.Index == index); }
        }

        /// <summary>
        /// True for the primary slot and for each slot that the section holds.
        /// </summary>
        public bool Exists
        {
            get { return index == 1 || Own != null; }
        }

        /// <summary>
        /// Unlinking gives the slot a copy of the text that it showed.
        /// </summary>
        public bool LinkToPrevious
        {
            get { return SectionIndex > 0 && (Own == null || Own.LinkToPrevious); }
            set
            {
                if (SectionIndex == 0 || value == LinkToPrevious) return;
                string shown = Shown().Text;
                Story own = Own;
                if (own == null)
                {
                    own = new Story { Index = index };
                    slots.Add(own);
                }
                own.LinkToPrevious = value;
                own.Text = shown;
            }
        }

        public Range Range
        {
            get
            {
                Story story = Shown();
                return new Range(section.Document, story, 0, story.Text.Length);
            }
        }

        public PageNumbers PageNumbers
        {
            get { return new PageNumbers(section); }
        }

        private Story Shown()
        {
            List<Section> sections = section.Document.SectionList;
            bool header = slots == section.HeaderList;
            for (int i = SectionIndex; ; i--)
            {
                List<Story> earlier = header ? sections[i].HeaderList : sections[i].FooterList;
                Story story = earlier.Find(s => s.Index == index);
                if (story == null && i == 0)
                {
                    story = new Story { Index = index };
                    earlier.Add(story);
                }
                if (story != null && (i == 0 || !story.LinkToPrevious)) return story;
            }
        }
    }

    public class PageNumbers
    {
        private readonly Section section;

        internal PageNumbers(Section section)
        {
            this.section = section;
        }

        public bool RestartNumberingAtSection
        {
            get { return section.RestartNumbering; }
            set { section.RestartNumbering = value; }
        }

        public int StartingNumber
        {
            get { return section.StartingNumber; }
            set { section.StartingNumber = value; }
        }
    }
}
