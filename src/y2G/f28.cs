using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace y2G
{
    /// <summary>
    /// The render string of build C (twin of build A's T1Db.CompositeTextSpan): the paragraphs of
    /// a text, each knowing where it starts in the whole text, ready for layout by YwE.hwh.
    /// </summary>
    public class f28
    {
        public readonly List<TextLayout.Paragraph> NvOq;

        /// <summary>
        /// Each paragraph gets the character offset where it starts in the whole text, so
        /// paragraphs of length 5 and 3 start at 0 and 5. Every caller passes a null context.
        /// </summary>
        public f28(Y2a.I2u text, ixuW.hxuD context)
        {
            VxDz.txDm.oWct5B();
            NvOq = new List<TextLayout.Paragraph>();
            int index = 0;
            foreach (T2Q.M2A paragraph in text.Paragraphs)
            {
                TextLayout.Paragraph p = new TextLayout.Paragraph(paragraph, index);
                NvOq.Add(p);
                index += p.Length;
            }
        }

        public f28(string text, pxAF.gxAJ font, nxAg.NxAU color, AxStringAlignment alignment, AxWordWrapping wrapping = AxWordWrapping.Wrap, AxStringTrimming trimming = AxStringTrimming.None)
        {
            VxDz.txDm.oWct5B();
            NvOq = new List<TextLayout.Paragraph>();
            // "a\nb" gives the paragraphs "a\n" and "b": every line but the last keeps its newline.
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                NvOq.Add(new TextLayout.Paragraph(i < lines.Length - 1 ? lines[i] + "\n" : lines[i], font, color, alignment, wrapping, trimming));
            }
        }

        public nxAg.NxAU Color
        {
            set
            {
                foreach (TextLayout.Paragraph paragraph in NvOq)
                {
                    paragraph.Color = value;
                }
            }
        }

        public int FontWeight
        {
            set
            {
                foreach (TextLayout.Paragraph paragraph in NvOq)
                {
                    paragraph.FontWeight = value;
                }
            }
        }

        /// <summary>True only when no paragraph trims; an empty string also gives true.</summary>
        public bool Multiple() => NvOq.All(p => p.Trimming == AxStringTrimming.None);

        /// <summary>Needs at least one paragraph.</summary>
        public string Text => NvOq.Skip(1).Aggregate(NvOq[0].Text, (total, par) => total + par.Text);

        /// <summary>The largest font size of any run; throws when there are no runs.</summary>
        public double PvOJ() => NvOq.SelectMany(par => par.Runs).Max(run => run.Size);

        public static bool operator ==(f28 a, f28 b) => Equals(a, b);

        public static bool operator !=(f28 a, f28 b) => !(a == b);

        public override bool Equals(object a) => Equals(a as f28, false);

        public bool Equals(f28 other, bool forRender)
        {
            if ((object)other == null || NvOq.Count != other.NvOq.Count)
            {
                return false;
            }
            return NvOq.Select((par, index) => par.Equals(other.NvOq[index], forRender)).All(equal => equal);
        }

        /// <summary>Paragraph order counts: hashes 1 then 2 give 399, 2 then 1 give 795.</summary>
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (TextLayout.Paragraph paragraph in NvOq)
            {
                hash = hash * 397 ^ paragraph.GetHashCode();
            }
            return hash;
        }
    }
}
