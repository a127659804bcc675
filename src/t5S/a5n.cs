using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace t5S
{
    /// <summary>
    /// The render string of build B (twin of build C's y2G.f28): the paragraphs of a text, each
    /// knowing where it starts in the whole text, ready for layout by orEo.RrE8.
    /// </summary>
    public class a5n
    {
        public readonly List<W5A.m5g> Paragraphs;

        /// <summary>
        /// Each paragraph gets the character offset where it starts in the whole text, so
        /// paragraphs of length 5 and 3 start at 0 and 5. Every caller passes a null context.
        /// </summary>
        public a5n(P5x.t5b text, qrnZ.BrnB context)
        {
            Lraj.eraw.uYtZJ6();
            Paragraphs = new List<W5A.m5g>();
            int index = 0;
            foreach (var paragraph in text.Paragraphs)
            {
                W5A.m5g p = new W5A.m5g(paragraph, index);
                Paragraphs.Add(p);
                index += p.Length;
            }
        }

        public a5n(string text, orKY.DrKi font, XrKJ.WrKo color, AxStringAlignment alignment, AxWordWrapping wrapping = AxWordWrapping.Wrap, AxStringTrimming trimming = AxStringTrimming.None)
        {
            Lraj.eraw.uYtZJ6();
            Paragraphs = new List<W5A.m5g>();
            // "a\nb" gives the paragraphs "a\n" and "b": every line but the last keeps its newline.
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                Paragraphs.Add(new W5A.m5g(i < lines.Length - 1 ? lines[i] + "\n" : lines[i], font, color, alignment, wrapping, trimming));
            }
        }

        public XrKJ.WrKo Color
        {
            set
            {
                foreach (W5A.m5g paragraph in Paragraphs)
                {
                    paragraph.Color = value;
                }
            }
        }

        public int FontWeight
        {
            set
            {
                foreach (W5A.m5g paragraph in Paragraphs)
                {
                    paragraph.FontWeight = value;
                }
            }
        }

        public static bool operator ==(a5n a, a5n b) => Equals(a, b);

        public static bool operator !=(a5n a, a5n b) => !(a == b);

        public override bool Equals(object a) => Equals(a as a5n, false);

        public bool Equals(a5n other, bool forRender)
        {
            if ((object)other == null || Paragraphs.Count != other.Paragraphs.Count)
            {
                return false;
            }
            return Paragraphs.Select((par, index) => par.Equals(other.Paragraphs[index], forRender)).All(equal => equal);
        }

        /// <summary>Paragraph order counts: hashes 1 then 2 give 399, 2 then 1 give 795.</summary>
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (W5A.m5g paragraph in Paragraphs)
            {
                hash = hash * 397 ^ paragraph.GetHashCode();
            }
            return hash;
        }
    }
}
