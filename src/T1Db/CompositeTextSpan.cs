/*
 * Represents multi-paragraph rich text as a list of paragraph objects, built either from a source
 * span or from a plain string split into lines. The source-span path also collects every
 * paragraph's formats into one list and records where each paragraph starts in the combined text.
 * The setters copy one value onto every paragraph, and Text joins the paragraphs' texts back
 * together. Equality and hashing both work paragraph by paragraph, in order.
 */
namespace T1Db
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Quaratia.Utility;
    using c17M;
    using FontServices;
    using KABK;
    using M1kH;
    using nIFf;
    using u1Df;
    using VMcZ;

    public partial class CompositeTextSpan
    {
        public readonly List<v1DQ> Paragraphs;
        public readonly List<KIFQ> Formats;

        public CompositeTextSpan(P17A span, XMcX textProperties = null)
        {
#pragma warning disable 0219
            dLvA.DLvO.MTTr();
#pragma warning restore 0219

            Paragraphs = new List<v1DQ>();
            Formats = new List<KIFQ>();

            // Running character offset, so paragraphs of lengths 5 and 3 are built with start
            // offsets 0 and 5.
            int index = 0;
            foreach (V1k9 paragraph in span.Paragraphs)
            {
                v1DQ p = new v1DQ(paragraph, index);
                Paragraphs.Add(p);
                foreach (KIFQ format in p.N1Dp)
                    Formats.Add(format);
                index += p.Length;
            }

            if (textProperties != null)
            {
                // Runs whose family is not among the known families fall back to the family of the
                // supplied style; saturation is applied only when properties are given.
                foreach (v1DQ paragraph in Paragraphs)
                    paragraph.j1D2.ForEach(run =>
                    {
                        if (!FontSpec.GetKnownFamilies().Contains(run.Family))
                            run.Family = textProperties.Style.jAy2().Value;
                    });
                Saturation = VOPp.oOP2.ColorSaturation(textProperties.Style);
            }
        }

        public CompositeTextSpan(string text, FontSpec style, fABu color, Quaratia.Platform.AxStringAlignment alignment, Quaratia.Platform.AxWordWrapping wrapping = Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.None)
        {
#pragma warning disable 0219
            dLvA.DLvO.MTTr();
#pragma warning restore 0219

            Paragraphs = new List<v1DQ>();
            // This constructor leaves Formats empty.
            Formats = new List<KIFQ>();

            // CRLF is collapsed before lone CR is replaced, otherwise "a\r\nb" would become
            // "a\n\nb" and yield an extra empty paragraph.
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int indexOfLine = 0; indexOfLine < lines.Length; indexOfLine++)
            {
                string line = lines[indexOfLine];
                // Every line but the last keeps its newline, so Text rebuilds the normalized
                // string; "a\n" gives paragraphs "a\n" and "".
                if (indexOfLine < lines.Length - 1)
                {
                    line += "\n";
                }
                Paragraphs.Add(new v1DQ(line, style, color, alignment, wrapping, trimming));
            }
        }

        private string FontName
        {
            set
            {
                foreach (v1DQ paragraph in Paragraphs)
                {
                    paragraph.FontName = value;
                }
            }
        }

        private double Saturation
        {
            set
            {
                foreach (v1DQ paragraph in Paragraphs)
                {
                    paragraph.I1D6(value);
                }
            }
        }

        public int FontWeight
        {
            set
            {
                foreach (v1DQ paragraph in Paragraphs)
                {
                    paragraph.FontWeight = value;
                }
            }
        }
        public fABu Color
        {
            set
            {
                foreach (v1DQ paragraph in Paragraphs)
                {
                    paragraph.Color = value;
                }
            }
        }

        /// <summary>
        /// Also true when there are no paragraphs, since All holds on an empty list.
        /// </summary>
        public bool Multiple() => Paragraphs.All(p => p.Trimming == Quaratia.Platform.AxStringTrimming.None);

        public string Text
        {
            get
            {
                // Needs at least one paragraph as the seed; the plain-text constructor always
                // produces one because Split returns at least one element.
                return Paragraphs.Skip(1).Aggregate(Paragraphs[0].Text, (total, par) => total + par.Text);
            }
        }

        /// <summary>
        /// Largest run size across all paragraphs.
        /// </summary>
        public double FontSize => Paragraphs.SelectMany(par => par.j1D2).Max(run => run.Size);

        public static bool operator ==(CompositeTextSpan a, CompositeTextSpan b)
        {
            // The static object.Equals handles null and same-reference cases before calling the
            // virtual Equals.
            return Equals(a, b);
        }
        public static bool operator !=(CompositeTextSpan a, CompositeTextSpan b)
        {
            return !(a == b);
        }
        public override bool Equals(object a)
        {
            CompositeTextSpan other = a as CompositeTextSpan;
            // A non-matching type becomes null and so compares unequal; this overload never
            // compares for rendering.
            return Equals(other, false);
        }
        public bool Equals(CompositeTextSpan other, bool forRender)
        {
            // This goes through the operator, which resolves null without recursing back here.
            if (other == null)
            {
                return false;
            }
            if (Paragraphs.Count != other.Paragraphs.Count)
            {
                return false;
            }
            // Paragraphs are compared by position, and the forRender flag is passed to each
            // comparison.
            return Paragraphs.Select((par, index) => par.w1D0(other.Paragraphs[index], forRender)).All(equal => equal);
        }
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (var paragraph in Paragraphs)
            {
                // Multiplication binds tighter than XOR, so reordering paragraphs changes the
                // hash.
                hash = hash * 397 ^ paragraph.GetHashCode();
            }
            return hash;
        }
        public override string ToString()
        {
            // Shows the colour of the first run of the first paragraph.
            return String.Format("{0} : {1}", Text, Paragraphs.First().j1D2.First().Color);
        }
    }
}
