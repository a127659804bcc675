namespace P5x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Quaratia.Client.WindowlessControls;
    using Quaratia.Platform.Controls;
    using Quaratia.Platform.RichTextServices;
    using H5N;
    using QFz;
    using U5V;
    using zFC;

    /// <summary>
    /// Build B's attributed text: a list of paragraphs, each a list of runs and links. Build C
    /// holds the same class as Y2a.I2u.
    /// </summary>
    public sealed class t5b : KFt.jFD, aFI.iF9
    {
        private List<B5e> paragraphs;

        public t5b(IEnumerable<B5e> a)
        {
            Paragraphs = a.ToList();
        }

        private t5b(params B5e[] a)
            : this((IEnumerable<B5e>)a)
        {
        }

        IEnumerable<YFc.ITextBlock> KFt.jFD.Paragraphs
        {
            get { return Paragraphs; }
        }

        public List<B5e> Paragraphs
        {
            get { return paragraphs; }
            private set { paragraphs = value; }
        }

        /// <summary>The tags of the links, in text order.</summary>
        public IEnumerable<object> Links
        {
            get { return Pq15().Select<WFl, object>(link => link.WqEo()); }
        }

        public IEnumerable<WFl> Pq15()
        {
            return Paragraphs.SelectMany(paragraph => paragraph.CqEN());
        }

        public IEnumerable<I5K> OFkl()
        {
            return Paragraphs.SelectMany(paragraph => paragraph.OFkl());
        }

        /// <summary>The first run; First throws when there are no paragraphs.</summary>
        public I5K SFk9()
        {
            return Paragraphs.First().SFk9();
        }

        /// <summary>
        /// Removes the first link whose tag equals a, putting its runs back in its place; at most
        /// one link goes per call.
        /// </summary>
        public void QqeZ(object a)
        {
            foreach (B5e paragraph in Paragraphs)
            {
                if (paragraph.nqED(a))
                {
                    return;
                }
            }
        }

        /// <summary>A copy without links: the copy's link runs stay as plain runs.</summary>
        public t5b BqeW()
        {
            t5b result = Tq1O();
            // Links is lazy over the same paragraphs, so the tags are taken first.
            foreach (object link in result.Links.ToList())
            {
                result.QqeZ(link);
            }
            return result;
        }

        public bool IsEmpty()
        {
            return Paragraphs.All(paragraph => paragraph.IsEmpty());
        }

        public int Cq1h()
        {
            return Paragraphs.Count;
        }

        public int Length
        {
            get { return Paragraphs.Sum(paragraph => paragraph.Length); }
        }

        /// <summary>Applies the style to every paragraph.</summary>
        public bool Lqew(qrr0.BrrQ a)
        {
            foreach (B5e paragraph in Paragraphs)
            {
                paragraph.OFYx(a);
            }
            return true;
        }

        /// <summary>
        /// Each newline-separated piece becomes a paragraph of one run with the style b; yq1q then
        /// puts the newlines back on every paragraph but the last.
        /// </summary>
        public static t5b oqeM(object a, qrr0.BrrQ b = null)
        {
            t5b result = new t5b(((string)a ?? "").Replace("\r\n", "\n").Split('\n').Select(text => NewParagraph(text, b)));
            result.yq1q(false);
            return result;
        }

        private static B5e NewParagraph(string text, qrr0.BrrQ style)
        {
            return new B5e(new InlineElement[] { new I5K(text, style) }, (qrr0.BrrQ)null);
        }

        public static t5b iqea(params InlineElement[] a)
        {
            return new t5b(new B5e(a, (qrr0.BrrQ)null));
        }

        /// <summary>Two runs, each in the text style of its tree run kind.</summary>
        public static t5b iqea(string a, TreeTextRunStyle b, string c, TreeTextRunStyle d)
        {
            return iqea(new I5K(a, uVm.TreeTextRunStyleExtensions.ToTextStyle(b)), new I5K(c ?? "", uVm.TreeTextRunStyleExtensions.ToTextStyle(d)));
        }

        /// <summary>
        /// Bare web addresses in a are wrapped as links first, then the text is read as eqeX does.
        /// </summary>
        public static t5b dqev(object a, Dictionary<CiN.Kie, string> b, object c, object d)
        {
            string text = (string)a;
            StringBuilder builder = new StringBuilder();
            int position = 0;
            foreach (Match match in UrlRegex.Matches(text))
            {
                // Addresses already inside link markup are left as they are.
                if (InsideLink(text, match.Index))
                {
                    continue;
                }
                builder.Append(text, position, match.Index - position).Append(LinkStart).Append(match.Value).Append(LinkEnd);
                position = match.Index + match.Length;
            }
            builder.Append(text, position, text.Length - position);
            return eqeX(builder.ToString(), b, c, d);
        }

        /// <summary>
        /// Plain text and link markup alternate; each link gets the style d and its address is
        /// entered in b under its span (start offset, length) in the resulting text. Markup of the
        /// form [[address|shown text]] shows the text and links to the address.
        /// </summary>
        public static t5b eqeX(object a, Dictionary<CiN.Kie, string> b, object c, object d)
        {
            string text = (string)a;
            List<InlineElement> list = new List<InlineElement>();
            int position = 0;
            foreach (Match match in LinkRegex.Matches(text))
            {
                if (match.Index > position)
                {
                    list.Add(new I5K(text.Substring(position, match.Index - position), c as qrr0.BrrQ));
                }
                string body = match.Groups[1].Value;
                string address = body;
                string shown = body;
                int separator = body.IndexOf('|');
                if (separator >= 0)
                {
                    address = body.Substring(0, separator);
                    shown = body.Substring(separator + 1);
                }
                WFl link = new WFl(new InlineElement[] { new I5K(shown, d as qrr0.BrrQ) }, WFl.mqEf);
                b[new CiN.Kie(list.Sum(inline => inline.Length), link.Length)] = NormalizeUrl(address);
                list.Add(link);
                position = match.Index + match.Length;
            }
            if (position < text.Length || list.Count == 0)
            {
                list.Add(new I5K(text.Substring(position), c as qrr0.BrrQ));
            }
            return new t5b(new B5e(list, (qrr0.BrrQ)null));
        }

        private const string LinkStart = "[[";

        private const string LinkEnd = "]]";

        private static readonly Regex LinkRegex = new Regex(@"\[\[(.+?)\]\]", RegexOptions.Singleline);

        private static readonly Regex UrlRegex = new Regex(@"\b(?:(?:https?|ftp)://|www\.)[^\s\[\]]+", RegexOptions.IgnoreCase);

        private static bool InsideLink(string text, int index)
        {
            int open = text.LastIndexOf(LinkStart, index, StringComparison.Ordinal);
            return open >= 0 && text.IndexOf(LinkEnd, open, StringComparison.Ordinal) >= index;
        }

        /// <summary>The address as given.</summary>
        private static string NormalizeUrl(string a)
        {
            // As C's I2u.NormalizeUrl; its prefix and the scheme it adds are hidden strings whose build B ids are not known, so they are left out.
            return a;
        }

        /// <summary>
        /// A copy: each paragraph is cloned, so edits to the copy do not reach this text.
        /// </summary>
        public t5b Tq1O()
        {
            return new t5b(Paragraphs.Select(paragraph => (B5e)paragraph.Clone()));
        }

        /// <summary>Tidies every paragraph: empty runs dropped, alike neighbours merged.</summary>
        public void cq1G()
        {
            foreach (B5e paragraph in Paragraphs)
            {
                paragraph.WFkd();
            }
        }

        public string Text
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (B5e paragraph in Paragraphs)
                {
                    paragraph.HFkr(builder);
                }
                return builder.ToString();
            }
            set
            {
                // The first run's formatting is read before the paragraphs are replaced, so every
                // new paragraph takes it.
                I5K first = SFk9();
                Paragraphs = (value ?? "").Replace("\r\n", "\n").Split('\n').Select(text => NewParagraph(text, first)).ToList();
                yq1q(false);
            }
        }

        /// <summary>
        /// Appends a newline to the last run of every paragraph but the last. With a set, a
        /// paragraph that ends in a link first gets an empty run in the link's last run's style,
        /// so the newline lands outside the link.
        /// </summary>
        public void yq1q(bool a = false)
        {
            foreach (B5e paragraph in Paragraphs.Take(Paragraphs.Count - 1))
            {
                if (a)
                {
                    WFl lastLink = paragraph.Inlines.Last() as WFl;
                    if (lastLink != null)
                    {
                        paragraph.Inlines.Add(new I5K("", lastLink.sFkB()));
                    }
                }
                I5K run = paragraph.sFkB();
                run.Text = run.Text + "\n";
            }
        }

        /// <summary>Undoes yq1q: trailing newlines go from every paragraph but the last.</summary>
        public void oq1Y()
        {
            foreach (B5e paragraph in Paragraphs.Take(Paragraphs.Count - 1))
            {
                I5K run = paragraph.sFkB();
                run.Text = run.Text.TrimEnd('\n');
            }
        }

        /// <summary>
        /// Replaces b characters at a with c. The deletion may run across runs and paragraphs;
        /// the new text goes in where the removed text began.
        /// </summary>
        public void Qq1I(int a, int b, string c)
        {
            List<I5K> runs = OFkl().ToList();
            int count = 0;
            int index = -1;
            int offset = 0;
            int remaining = 0;
            for (int i = 0; i < runs.Count; i++)
            {
                I5K run = runs[i];
                count += run.Length;
                // An index right on a run boundary goes to the following run.
                if (count > a)
                {
                    index = i;
                    remaining = b - (count - a);
                    offset = a - (count - run.Length);
                    run.Text = run.Text.Substring(0, offset) + (remaining < 0 ? run.Text.Substring(run.Length + remaining) : "");
                    break;
                }
            }
            if (index < 0)
            {
                // Past the end: the text is added to the last run.
                index = runs.Count - 1;
                offset = runs[index].Length;
            }
            for (int i = index + 1; remaining > 0 && i < runs.Count; i++)
            {
                I5K next = runs[i];
                if (remaining >= next.Length)
                {
                    remaining -= next.Length;
                    next.Text = "";
                }
                else
                {
                    next.Text = next.Text.Substring(remaining);
                    remaining = 0;
                }
            }
            I5K target = runs[index];
            target.Text = target.Text.Insert(offset, c ?? "");
            cq1G();
        }

        /// <summary>Makes every run's font one step bigger (a set) or smaller.</summary>
        public void iq1l(bool a)
        {
            foreach (I5K run in OFkl())
            {
                run.Sqeg(a);
            }
        }

        /// <summary>
        /// Fits pasted text to a target of capabilities a: links go when the target cannot show
        /// them, and every setting the target does support is taken out of the target style b, so
        /// b then gives the pasted runs only the settings the target cannot take from them.
        /// </summary>
        public void aq1R(Capabilities a, frrZ.JrrB b)
        {
            if (!a.HasFlag(Capabilities.Links))
            {
                foreach (object link in Links.ToList())
                {
                    QqeZ(link);
                }
            }
            if (a.HasFlag(Capabilities.FontFamily))
            {
                b[Quaratia.Constants.PName.FONT_NAME] = null;
                b[Quaratia.Constants.PName.FONT_WEIGHT] = null;
                b[Quaratia.Constants.PName.FONT_STYLE] = null;
                b[Quaratia.Constants.PName.FONT_STRETCH] = null;
            }
            if (a.HasFlag(Capabilities.FontSize))
            {
                b[Quaratia.Constants.PName.FONT_SIZE] = null;
            }
            if (a.HasFlag(Capabilities.Bold))
            {
                b[Quaratia.Constants.PName.BOLD] = null;
            }
            if (a.HasFlag(Capabilities.Italic))
            {
                b[Quaratia.Constants.PName.ITALIC] = null;
            }
            if (a.HasFlag(Capabilities.Underline))
            {
                b[Quaratia.Constants.PName.UNDERLINE] = null;
            }
            if (a.HasFlag(Capabilities.Strikethrough))
            {
                b[Quaratia.Constants.PName.STRIKETHROUGH] = null;
            }
            if (a.HasFlag(Capabilities.TextBaseline))
            {
                b[Quaratia.Constants.PName.TEXT_BASELINE] = null;
            }
            if (a.HasFlag(Capabilities.FontFill))
            {
                b[Quaratia.Constants.PName.FORE_GROUND_FILL] = null;
            }
            if (a.HasFlag(Capabilities.AllHorizontalAlign))
            {
                b[Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT] = null;
            }
            if (a.HasFlag(Capabilities.LineSpacing))
            {
                b[Quaratia.Constants.PName.LINE_SPACING] = null;
            }
            if (a.HasFlag(Capabilities.ListInfo))
            {
                b[Quaratia.Constants.PName.BULLETED_LIST] = null;
            }
            if (a.HasFlag(Capabilities.LetterCase))
            {
                b[Quaratia.Constants.PName.LETTER_CASE] = null;
            }
            Lqew(b);
        }

        /// <summary>The size the text takes unwrapped (10000 wide).</summary>
        public xrnm.wrnp Oq1F(LineHeightOptions a)
        {
            return B7o.O78.wq5m(this, a).QYXR(true);
        }

        /// <summary>The size at width a: the width asked for, the height of the layout.</summary>
        public xrnm.wrnp vq13(double a, LineHeightOptions b)
        {
            return new xrnm.wrnp(a, B7o.O78.wq5m(this, b).xF8j(a, true).Size.Height);
        }

        /// <summary>Same paragraph count and every paragraph alike (b: text only).</summary>
        public bool tq17(t5b a, bool b = false)
        {
            if (a is null || Paragraphs.Count != a.Paragraphs.Count)
            {
                return false;
            }
            for (int i = 0; i < Paragraphs.Count; i++)
            {
                if (!Paragraphs[i].SqEp(a.Paragraphs[i], b))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool operator ==(t5b a, t5b b)
        {
            if (a is null)
            {
                return b is null;
            }
            return a.tq17(b, false);
        }

        public static bool operator !=(t5b a, t5b b)
        {
            return !(a == b);
        }

        public override bool Equals(object a)
        {
            return tq17(a as t5b, false);
        }

        /// <summary>The text's hash, so texts that are equal hash alike.</summary>
        public override int GetHashCode()
        {
            return Text.GetHashCode();
        }
    }
}
