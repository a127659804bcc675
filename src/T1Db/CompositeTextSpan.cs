/*
 * Builds one text block from a list of paragraphs, either by converting an existing span, by
 * wrapping a single paragraph, or by splitting plain text at newlines. The paragraphs and the
 * format spans gathered from them are the shared state that every other member reads or writes.
 * The setters push one value down to every paragraph. Equality and hashing compare paragraphs
 * pairwise in order.
 */
namespace T1Db
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Q0CO;
    using Quaratia.Utility;
    using Quaratia.Diagram.Text;
    using Quaratia.Diagram.Formatting;

    public class CompositeTextSpan : ITextSpan
    {
        /// <summary>
        /// Kept in document order; the Text getter and Equals both depend on that order.
        /// </summary>
        public readonly List<TextParagraphBase> Paragraphs;
        /// <summary>
        /// Flat list of every paragraph's formats, filled only by the span-converting constructor.
        /// </summary>
        public readonly List<IFormatSpan> Formats;

        IEnumerable<ITextParagraph> ITextSpan.Paragraphs => Paragraphs;

        public CompositeTextSpan(TextSpan span, TextProperties textProperties = null)
        {
#pragma warning disable 0219
            TextTerminal.Watch();
#pragma warning restore 0219

            Paragraphs = new List<TextParagraphBase>();
            Formats = new List<IFormatSpan>();

            // Running character offset, so each paragraph knows where it starts in the whole text:
            // lengths 5 and 3 give starts 0 and 5.
            int index = 0;
            foreach (TextParagraph paragraph in span.Paragraphs)
            {
                TextParagraphBase p = new TextParagraphBase(paragraph, index);
                Paragraphs.Add(p);
                foreach (IFormatSpan format in p.Formats)
                    Formats.Add(format);
                index += p.Length;
            }

            // Runs whose family is not recognised fall back to the style's primary family, and
            // saturation is then taken from the same style.
            if (textProperties != null)
            {
                foreach (TextParagraphBase paragraph in Paragraphs)
                    paragraph.Runs.ForEach(run =>
                    {
                        if (!Quaratia.Platform.TextStyle.IsKnownFamily(run.Family))
                            run.Family = textProperties.Style.PrimaryFamily.Value;
                    });
                Saturation = AmendStyle.ColorSaturation(textProperties.Style);
            }
        }

        public CompositeTextSpan(TextParagraphBase paragraph, ITextRun runs, string name)
        {
#pragma warning disable 0219
            TextTerminal.Watch();
#pragma warning restore 0219

            Paragraphs = new List<TextParagraphBase>();
            Formats = new List<IFormatSpan>();

            {
                // The single-paragraph form leaves Formats empty.
                Paragraphs.Add(new TextParagraphBase(paragraph, runs, name));
            }
        }

        public CompositeTextSpan(string text, Quaratia.Platform.TextStyle style, TextColor color, Quaratia.Platform.AxStringAlignment alignment, Quaratia.Platform.AxWordWrapping wrapping = Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming trimming = Quaratia.Platform.AxStringTrimming.None)
        {
#pragma warning disable 0219
            TextTerminal.Watch();
#pragma warning restore 0219

            Paragraphs = new List<TextParagraphBase>();
            Formats = new List<IFormatSpan>();

            // Splitting drops the separators, so each line except the last gets "\n" back. "a\nb"
            // becomes "a\n" and "b", while "a\n" becomes "a\n" plus an empty last paragraph.
            // Joining the paragraphs' text therefore gives the escaped input again.
            string[] lines = text.EscapeNewLine().Split('\n');
            for (int indexOfLine = 0; indexOfLine < lines.Length; indexOfLine++)
            {
                string line = lines[indexOfLine];
                if (indexOfLine < lines.Length - 1)
                {
                    line += "\n";
                }
                Paragraphs.Add(new TextParagraphBase(line, style, color, alignment, wrapping, trimming));
            }
        }

        /// <summary>
        /// Write-only fan-out: the value is assigned to every paragraph, and nothing is read back.
        /// </summary>
        private string FontName
        {
            set
            {
                foreach (TextParagraphBase paragraph in Paragraphs)
                {
                    paragraph.FontName = value;
                }
            }
        }

        private double Saturation
        {
            set
            {
                foreach (TextParagraphBase paragraph in Paragraphs)
                {
                    paragraph.Saturation = value;
                }
            }
        }

        public int FontWeight
        {
            set
            {
                foreach (TextParagraphBase paragraph in Paragraphs)
                {
                    paragraph.FontWeight = value;
                }
            }
        }
        public TextColor Color
        {
            set
            {
                foreach (TextParagraphBase paragraph in Paragraphs)
                {
                    paragraph.Color = value;
                }
            }
        }

        /// <summary>
        /// True when no paragraph trims its text; an empty list also gives true.
        /// </summary>
        public bool Multiple() => Paragraphs.All(p => p.Trimming == Quaratia.Platform.AxStringTrimming.None);

        public string Text
        {
            get
            {
                // Concatenates in paragraph order, seeded with the first paragraph, so at least
                // one paragraph must exist.
                return Paragraphs.Skip(1).Aggregate(Paragraphs[0].Text, (total, par) => total + par.Text);
            }
        }

        /// <summary>
        /// Largest run size across all paragraphs; it needs at least one run.
        /// </summary>
        public double FontSize => Paragraphs.SelectMany(par => par.Runs).Max(run => run.Size);

        public static bool operator ==(CompositeTextSpan a, CompositeTextSpan b)
        {
            // The static object.Equals handles reference identity and nulls before it reaches the
            // override below.
            return Equals(a, b);
        }
        public static bool operator !=(CompositeTextSpan a, CompositeTextSpan b)
        {
            return !(a == b);
        }
        public override bool Equals(object a)
        {
            CompositeTextSpan other = a as CompositeTextSpan;
            // Plain equality always uses the non-render comparison.
            return Equals(other, false);
        }
        public bool Equals(CompositeTextSpan other, bool forRender)
        {
            if (other == null)
            {
                return false;
            }
            if (Paragraphs.Count != other.Paragraphs.Count)
            {
                return false;
            }
            // Paragraphs are compared by position, so the same paragraphs in a different order are
            // unequal.
            return Paragraphs.Select((par, index) => par.Equals(other.Paragraphs[index], forRender)).All(equal => equal);
        }
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (var paragraph in Paragraphs)
            {
                // Multiplication binds before XOR, so this is (hash * 397) ^ h. The hash depends
                // on order: with h1 then h2 it is (h1 * 397) ^ h2.
                hash = hash * 397 ^ paragraph.GetHashCode();
            }
            return hash;
        }
        public override string ToString()
        {
            // Shows the colour of the first run of the first paragraph only.
            return String.Format("{0} : {1}", Text, Paragraphs.First().Runs.First().Color);
        }
    }
}
