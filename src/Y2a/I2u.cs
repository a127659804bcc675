/*
 * Holds rich text as an ordered list of paragraphs. It can be built from plain strings, from
 * inline lists, or from strings with double-bracketed link or highlight markup. For markup, paired
 * read helpers take turns returning the next segment and advancing a shared position until both
 * return nothing. Editing works on the flat run sequence from cCYH by mapping an offset in Text to
 * a run and a position inside it. So Iv4l, Replace, ev4b and TrimTrailingWhiteSpace rely on run
 * lengths adding up to the text length. Transforms such as qv4h and Hv4I first copy the text with
 * Ov43, which clones each paragraph, so the original stays unchanged.
 */
namespace Y2a
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Quaratia.Platform.Controls;
    using Quaratia.Platform.RichTextServices;
    using C9f;
    using D2x;
    using m2H;
    using T2Q;
    using txxe;
    using VNQ;
    using AHxn = cxTT.privateClass;

    public sealed class I2u : B9h.q9c, x9B.IExpressionSource
    {
        public static readonly Regex lv4j = new Regex(wxDc.FxDB.bJku(32086) + AHxn.Field_0(84504) + AHxn.Field_0(84486) + AHxn.Field_0(84476) + AHxn.Field_0(84464) + AHxn.Field_0(84494) + AHxn.Field_0(84452) + AHxn.Field_0(84462) + AHxn.Field_0(84468) + wxDc.FxDB.bJku(32140), RegexOptions.IgnoreCase);
        public static readonly Regex wv4L = new Regex(wxDc.FxDB.bJku(32178) + AHxn.Field_0(84504) + AHxn.Field_0(84486) + AHxn.Field_0(84476) + AHxn.Field_0(84464) + AHxn.Field_0(84494) + AHxn.Field_0(84452) + AHxn.Field_0(84462) + AHxn.Field_0(84468) + AHxn.Field_0(84534) + wxDc.FxDB.bJku(32184), RegexOptions.IgnoreCase);
        /// <summary>
        /// Backing list of paragraphs. The constructor and the Text setter replace it whole;
        /// TrimTrailingWhiteSpace and Hv4I (on its copy) change it in place.
        /// </summary>
        private List<M2A> paragraphs;
        /// <summary>
        /// Matches any text ending in ";highlightColor=" plus an rNNNgNNNbNNN code, a line break
        /// with an optional carriage return, or one of two fixed escaped-character sequences. cv4W
        /// wraps each match that lacks its marker.
        /// </summary>
        private static readonly Regex LinkCandidateRegex = new Regex(@"[^;]*;highlightColor=(r\d{3}g\d{3}b\d{3})|\r?\n|\u07c2\u07b4\u07be\u07b6\u07b6\u07b3\u07ab\u07c1\u07b2\u07a8\u07b3\u07aa\u07a8\u07b3\u07aa\u07b1\u07b0\u07a9\u07a7\u07a8\u07b3\u07aa\u07b4|\u07c2\u07b4\u07be\u07b6\u07b6\u07b3\u07ab\u07c1\u07b2\u07a8\u07b3\u07aa\u07a8\u07b3\u07aa\u07b1\u07b0\u07a9\u07a7\u07a8\u07b3\u07aa\u07b5");
        /// <summary>
        /// The lazy group stops at the first closing double bracket, so "[[a]] [[b]]" yields "a"
        /// first, not "a]] [[b".
        /// </summary>
        private static readonly Regex HighlightPrefixRegex = new Regex(@"\[\[(.+?)\]\]");
        private static readonly Regex LinkPrefixRegex = new Regex(@"\[\[(.+?)\]\]");
        /// <summary>
        /// Anchored at the start, it captures a colour code with exactly three digits per channel,
        /// such as r255g000b128. IgnoreCase also accepts R, G and B.
        /// </summary>
        public static readonly Regex fvOM = new Regex(@"^(r\d{3}g\d{3}b\d{3})", RegexOptions.IgnoreCase);
        public static readonly Regex VvOy = new Regex(AHxn.Field_0(53596) + AHxn.Field_0(84544) + AHxn.Field_0(84484) + AHxn.Field_0(84512) + AHxn.Field_0(84452) + AHxn.Field_0(84524) + AHxn.Field_0(84502) + wxDc.FxDB.bJku(32622) + AHxn.Field_0(84544) + AHxn.Field_0(84484) + AHxn.Field_0(84512) + AHxn.Field_0(84452) + AHxn.Field_0(84524) + AHxn.Field_0(84502) + wxDc.FxDB.bJku(32660));

        public IEnumerable<object> Links
        {
            get
            {
                // Exposes each link from lv4F as the object its NvuA returns.
                return lv4F().Select<C2s, object>(link => link.NvuA());
            }
        }

        public IEnumerable<C2s> lv4F()
        {
            return Wgh.zgc.ATqM<M2A, C2s>(Paragraphs, paragraph => paragraph.Wvqq(), false);
        }

        public IEnumerable<q2d> iv42()
        {
            // Running total of the lengths of the paragraphs already passed. Each item is shifted
            // from a paragraph-relative position to a whole-text position. With paragraphs of
            // length 5 and 3, an item in the second paragraph is shifted by 5.
            int num = 0;

            foreach (M2A paragraph in Paragraphs)
            {
                foreach (q2d q in paragraph.vvqO())
                {
                    yield return q2d.op_Addition(q, num);
                }

                // Added only after the paragraph's items are yielded, so those items use the
                // offset of the paragraph's own start.
                num += paragraph.Length;
            }
        }

        public bool TvqL()
        {
            return Links.Any();
        }

        /// <summary>
        /// True only for text that is not empty, has no links, and has exactly one paragraph.
        /// </summary>
        public bool uvqz()
        {
            if (IsEmpty() || TvqL())
            {
                return false;
            }

            return Paragraphs.Count == 1;
        }

        /// <summary>
        /// Stops at the first paragraph whose Vvqs returns true, so at most one paragraph handles
        /// the object.
        /// </summary>
        public void dv4w(object a)
        {
            foreach (M2A paragraph in Paragraphs)
            {
                if (paragraph.Vvqs(a))
                {
                    return;
                }
            }
        }

        private void RemoveLinks()
        {
            // Links is evaluated lazily over the paragraphs that dv4w changes. The snapshot keeps
            // the loop off a sequence that shifts while it is being read.
            foreach (object link in Links.ToList())
            {
                dv4w(link);
            }
        }

        public I2u qv4h()
        {
            // Links are removed from a clone, so this instance keeps its own links.
            var res = Ov43();
            res.RemoveLinks();

            return res;
        }

        /// <summary>
        /// Explicit interface view of the same list, typed as a sequence of C99.H9E.
        /// </summary>
        IEnumerable<C99.H9E> B9h.q9c.Paragraphs
        {
            get
            {
                return Paragraphs;
            }
        }

        public List<M2A> Paragraphs
        {
            get
            {
                return paragraphs;
            }
            private set
            {
                paragraphs = value;
            }
        }

        public M2A yv4c()
        {
            // First and Last throw InvalidOperationException on an empty list. Anything that
            // relies on yv4c or Kv4S, including eCYb, GetHashCode and the Text setter, needs at
            // least one paragraph.
            return Paragraphs.First();
        }

        public M2A Kv4S()
        {
            return Paragraphs.Last();
        }

        public x2q.j27 eCYb()
        {
            return yv4c().eCYb();
        }

        public x2q.j27 bv4U()
        {
            return Kv4S().jCiC();
        }

        /// <summary>
        /// Convenience form that wraps one or more paragraphs and forwards them to the sequence
        /// constructor.
        /// </summary>
        private I2u(params M2A[] paragraphs)

            : this((IEnumerable<M2A>)paragraphs)

        {
        }

        public I2u(IEnumerable<M2A> a)
        {
            // ToList builds a new list, so adding to or removing from the caller's collection
            // later does not change this instance. The paragraph objects themselves are shared.
            Paragraphs = a.ToList();
        }

        /// <summary>
        /// Applies uCQU with the same argument to every paragraph. The result is always true.
        /// </summary>
        public bool fv4M(IMaster a)
        {
            foreach (var i in Paragraphs)
            {
                i.uCQU(a);
            }

            return true;
        }

        public static I2u gv4y(object a, IMaster b = null)
        {
            // Normalises line breaks and makes one paragraph per line, each formatted from b. hv4Q
            // then appends its separator string to every paragraph except the last, so Text can
            // reproduce the breaks.
            var result = new I2u(global::MelsaVan.StringExtensions.NormalizeLineBreaks(a).Split('\n').Select(text => new M2A(text, b)));
            result.hv4Q(false);

            return result;
        }

        public static I2u fv4T(params z9O[] inlines)
        {
            return Mv40(inlines, false);
        }

        public static I2u Mv40(IEnumerable<z9O> a, bool b = false)
        {
            // Without b, all inlines go into one paragraph with no formatting source. With b,
            // alignment, line spacing and list info are copied from the first inline's paragraph
            // when it has one; an empty sequence then makes First throw.
            if (!b)
            {
                return new I2u(new M2A(a, (IMaster)null));
            }

            var list = a.ToList();
            var p = list.First().Paragraph;

            return new I2u(p != null ? new M2A(list, p.HorizontalAlignment, p.LineSpacing, p.ListInfo) : new M2A(list, (IMaster)null));
        }

        public static string nv4v(object a, params string[] args)
        {
            // Every argument is escaped before formatting, so argument text cannot pass as markup
            // when the result is parsed. Dv4m turns the escapes back.
            object[] xargs = args.Select<string, object>(arg => EscapeArgument(arg)).ToArray();

            // If a is not a string, string.Format receives null and throws ArgumentNullException.
            return string.Format(a as string, xargs);
        }

        private static string EscapeArgument(object a)
        {
            return (a as string).Replace(wxDc.FxDB.bJku(32352), wxDc.FxDB.bJku(320478)).Replace(wxDc.FxDB.bJku(83566), wxDc.FxDB.bJku(320492)).Replace(wxDc.FxDB.bJku(83580), wxDc.FxDB.bJku(320504));
        }

        public static string Dv4m(object a)
        {
            // Undoes the three replacements of EscapeArgument, with that method's first
            // replacement undone last.
            return (a as string).Replace(wxDc.FxDB.bJku(320492), wxDc.FxDB.bJku(83566)).Replace(wxDc.FxDB.bJku(320504), wxDc.FxDB.bJku(83580)).Replace(wxDc.FxDB.bJku(320478), wxDc.FxDB.bJku(32352));
        }

        public static I2u cv4W(object a, Dictionary<sNA, string> b, object c, object d)
        {
            // Matches that contain the marker checked below stay as they are. Every other
            // candidate loses one enclosing character at each end when it starts and ends with the
            // two given delimiters. It is then wrapped in two fixed strings, searching from the
            // match index, before vv4B parses the result.
            foreach (Match match in Wgh.zgc.JT4o<Match>(Wgh.zgc.dTqw<Match>(LinkCandidateRegex.Matches(a as string))))
            {
                var text = match.Value;

                if (!text.Contains(wxDc.FxDB.bJku(83594)))
                {
                    if (text.StartsWith(wxDc.FxDB.bJku(53636)) && text.EndsWith(wxDc.FxDB.bJku(22070)))
                    {
                        text = text.Substring(1, text.Length - 2);
                    }

                    a = global::MelsaVan.StringExtensions.ReplaceFirst(a, text, string.Concat(wxDc.FxDB.bJku(144790), text, wxDc.FxDB.bJku(144800)), match.Index);
                }
            }

            return vv4B(a, b, c, d);
        }

        /// <summary>
        /// Alternates between reading plain text before the next link and reading the link itself.
        /// Plain parts become runs formatted by c and links become C2s runs formatted by d. The
        /// loop ends when both reads return empty text, because the position has reached the end.
        /// </summary>
        public static I2u vv4B(object a, Dictionary<sNA, string> b, object c, object d)
        {
            var list = new List<z9O>();

            int num = 0;

            string text;

            string text2;

            do
            {
                text = ReadTextBeforeLink(a, num, out num);

                if (text.Length > 0)
                {
                    list.Add(CreateRun(text, c));
                }

                text2 = ReadLink(a, num, out num);

                if (text2.Length > 0)
                {
                    string item = text2;

                    string item2 = text2;

                    // When the marker is present, the part before it is the address and the part
                    // from two characters past the marker's start is the text shown. Otherwise
                    // both are the whole link text.
                    if (text2.Contains(wxDc.FxDB.bJku(83594)))
                    {
                        int num2 = text2.IndexOf(wxDc.FxDB.bJku(83594), StringComparison.Ordinal);

                        item2 = text2.Substring(0, num2);

                        item = text2.Substring(num2 + 2);
                    }

                    var c2s = CreateLink(item, d);

                    // The key's start is the summed length of the inlines added so far, taken
                    // before the link itself is added, so it points at the link's first character.
                    // For example, after inlines of length 4 and 6 the start is 10; a repeated key
                    // overwrites the earlier address.
                    b[new sNA(list.Sum(inline => inline.Length), c2s.Length)] = NormalizeUrl(item2);

                    list.Add(c2s);
                }
            }
            while (text.Length != 0 || text2.Length != 0);

            return Mv40(list, false);
        }

        /// <summary>
        /// Same scan as vv4B, but the whole link text is used both as the text shown and as the
        /// address.
        /// </summary>
        public static I2u yv4J(object a, Dictionary<sNA, string> b, object c, object d)
        {
            var list = new List<z9O>();

            int num = 0;

            string text;

            string text2;

            do
            {
                text = ReadTextBeforeLink(a, num, out num);

                if (text.Length > 0)
                {
                    list.Add(CreateRun(text, c));
                }

                text2 = ReadLink(a, num, out num);

                if (text2.Length > 0)
                {
                    var c2s = CreateLink(text2, d);

                    b[new sNA(list.Sum(inline => inline.Length), c2s.Length)] = NormalizeUrl(text2);

                    list.Add(c2s);
                }
            }
            while (text.Length != 0 || text2.Length != 0);

            return Mv40(list, false);
        }

        /// <summary>
        /// Builds a single run whose typeface and size come from the host assets. b chooses the
        /// normal or the disabled text colour, and character spacing is fixed at 0.1.
        /// </summary>
        public static I2u bv4u(object a, bool b = true)
        {
            var list = new List<z9O>();

            var x2Run = new x2q.j27(a as string, null)

            {

                Typeface = AppRuntime.AppHost.Assets.AvNg().Om5e(),

                Color = b ? norratra.HtN.avcn().IxTreeNodeTextColor : norratra.HtN.avcn().DisabledTextColor,

                Size = AppRuntime.AppHost.Assets.lvNM(),

                CharacterSpacing = 0.1

            };

            list.Add(x2Run);
            return Mv40(list, false);
        }

        /// <summary>
        /// Same alternating scan as vv4B, using the highlight readers. Plain parts take the colour
        /// chosen by b, while highlighted parts always take the colour from RCex, whatever b is.
        /// </summary>
        public static I2u pv4q(object a, bool b = true)
        {
            var list = new List<z9O>();

            var num = 0;

            string text;

            string text2;

            do
            {
                text = ReadTextBeforeHighlight(a, num, out num);

                if (text.Length > 0)
                {
                    var x2Run = new x2q.j27(text, null)

                    {
                        Typeface = AppRuntime.AppHost.Assets.yvN3().Om5e(),

                        Color = b ? norratra.HtN.avcn().IxTreeNodeTextColor : norratra.HtN.avcn().DisabledTextColor,

                        Size = AppRuntime.AppHost.Assets.lvNM()

                    };

                    list.Add(x2Run);
                }

                text2 = ReadHighlight(a, num, out num);

                if (text2.Length > 0)
                {
                    var x2Run2 = new x2q.j27(text2, null)

                    {
                        Typeface = AppRuntime.AppHost.Assets.yvN3().Om5e(),

                        Color = norratra.HtN.avcn().RCex(),

                        Size = AppRuntime.AppHost.Assets.lvNM()

                    };

                    list.Add(x2Run2);
                }
            }
            while (text.Length != 0 || text2.Length != 0);

            return Mv40(list, false);
        }

        private static string ReadTextBeforeHighlight(object a, int b, out int c)
        {
            // The new position is b plus the match length, so with b at 0 and a 7-character match
            // the next read starts at 7. Without a match the rest of the string is returned and
            // the position moves to the end.
            var match = HighlightPrefixRegex.Match(a as string, b);

            if (match.Success)
            {
                c = b + match.Length;

                return match.Groups[wxDc.FxDB.bJku(80906)].Value;
            }

            c = (a as string).Length;

            return (a as string).Substring(b, (a as string).Length - b);
        }

        private static string ReadHighlight(object a, int b, out int c)
        {
            // Singleline lets the pattern's dot cross line breaks. On failure the match length is
            // 0, so the position stays at b and an empty string is returned.
            var match = new Regex(wxDc.FxDB.bJku(366786), RegexOptions.Singleline).Match(a as string, b);

            c = b + match.Length;

            if (!match.Success)
            {
                return "";
            }

            return Dv4m(match.Groups[wxDc.FxDB.bJku(319866)].Value);
        }

        private static C2s CreateLink(object a, object b)
        {
            // A link wraps exactly one run, made by CreateRun with the formatting source b.
            return new C2s(Wgh.zgc.WTqS(CreateRun(a, b)), C2s.DvuL, null);
        }

        private static string NormalizeUrl(object a)
        {
            // Addresses that start with the checked prefix get a fixed string put in front; all
            // others are returned unchanged.
            if ((a as string).StartsWith(wxDc.FxDB.bJku(366822)))
            {
                return wxDc.FxDB.bJku(203744) + (a as string);
            }

            return a as string;
        }

        private static x2q.j27 CreateRun(object a, object b)
        {
            // A b that is not an IMaster becomes null, so the run is made without a formatting
            // source.
            return new x2q.j27(a as string, b as IMaster);
        }

        private static string ReadTextBeforeLink(object a, int b, out int c)
        {
            Match match = LinkPrefixRegex.Match(a as string, b);

            if (match.Success)
            {
                c = b + match.Length;

                return match.Groups[wxDc.FxDB.bJku(80906)].Value;
            }

            c = (a as string).Length;

            return (a as string).Substring(b, (a as string).Length - b);
        }

        private static string ReadLink(object a, int b, out int c)
        {
            var m = new Regex(wxDc.FxDB.bJku(366832), RegexOptions.Singleline).Match(a as string, b);

            c = b + m.Length;

            if (!m.Success)
            {
                return "";
            }

            return Dv4m(m.Groups[wxDc.FxDB.bJku(319866)].Value);
        }

        public static bool op_Equality(object a, object b)
        {
            // A null left side is equal only to a null right side. Otherwise both sides are cast
            // to I2u, which throws InvalidCastException for another type, and compared with Fv4P.
            if (a != null)
            {
                return ((I2u)a).Fv4P((I2u)b, false);
            }

            return b == null;
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a)
        {
            return Fv4P(a as I2u, false);
        }

        public bool Fv4P(I2u a, bool b = false)
        {
            // Null or a different paragraph count means not equal. Otherwise paragraphs are
            // compared pairwise in order with mvqm, passing flag b.
            if (a == null || Paragraphs.Count != a.Paragraphs.Count)
            {
                return false;
            }

            for (var num = 0; num < Paragraphs.Count; num++)
            {
                if (!Paragraphs[num].mvqm(a.Paragraphs[num], b))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Starts from the hash of eCYb and XORs in every run from cCYH except the first. XOR
            // ignores order, and two runs with the same hash cancel each other.
            IEnumerable<x2q.j27> source = cCYH().Skip(1);

            int seed = eCYb().GetHashCode();

            return source.Aggregate(seed, (hash, run) => hash ^ run.GetHashCode());
        }

        public override string ToString()
        {
            // For each paragraph, adds its alignment, line spacing and list info, then each inline
            // followed by a separator. Trailing ';' and spaces are trimmed per paragraph, and ' ',
            // '[' and '\n' once at the end, before the escaped Text is put in front.
            string text = wxDc.FxDB.bJku(45972);

            foreach (var i in Paragraphs)
            {
                text = text + string.Format(wxDc.FxDB.bJku(366868), i.HorizontalAlignment, i.LineSpacing, i.ListInfo);

                foreach (var j in i.Inlines)
                {
                    text = text + j?.ToString() + wxDc.FxDB.bJku(304856);
                }

                text = text.TrimEnd(';', ' ');

                text = text + wxDc.FxDB.bJku(366900);
            }

            text = text.TrimEnd(' ', '[', '\n');

            return wxDc.FxDB.bJku(38276) + global::MelsaVan.StringExtensions.Escape(Text) + wxDc.FxDB.bJku(366910) + text;
        }

        public IEnumerable<x2q.j27> cCYH()
        {
            return Wgh.zgc.ATqM<M2A, x2q.j27>(Paragraphs, paragraph => paragraph.cCYH(), false);
        }

        /// <summary>
        /// Calls KCiT on every paragraph. Iv4l runs this after each edit.
        /// </summary>
        public void qv4k()
        {
            foreach (var paragraph in Paragraphs)
            {
                paragraph.KCiT();
            }
        }

        public I2u Ov43()
        {
            // A new list of cloned paragraphs, so edits to the copy do not reach this instance's
            // paragraphs.
            return new I2u(Paragraphs.Select(paragraph => (M2A)paragraph.Clone()));
        }

        public I2u Fv41(bool a)
        {
            // Builds a new instance from each paragraph's GCiw result for the flag a.
            return new I2u(Paragraphs.Select(paragraph => (M2A)(object)paragraph.GCiw(a)));
        }

        public string Text
        {
            get
            {
                // All paragraphs append to one shared builder through nCiB, in order.
                var builder = new StringBuilder();

                foreach (var paragraph in Paragraphs)
                {
                    paragraph.nCiB(builder);
                }

                return builder.ToString();
            }
            set
            {
                // The first run is captured before Paragraphs is replaced, so every new paragraph
                // takes the old first run's formatting. hv4Q then appends the separators again.
                var firstRun = eCYb();

                var array = global::MelsaVan.StringExtensions.NormalizeLineBreaks(value).Split('\n');

                Paragraphs = array.Select(text => new M2A(text, firstRun)).ToList();

                hv4Q(false);
            }
        }

        public I2u Pv4K(bool a = true)
        {
            // Rebuilds from plain Text with the first run's formatting, dropping other formatting
            // and links. With a true, empty text is replaced by a fixed fallback string first.
            return gv4y(a ? global::MelsaVan.StringExtensions.OrIfEmpty(Text, wxDc.FxDB.bJku(3272)) : Text, eCYb());
        }

        public void hv4Q(bool a = false)
        {
            // Take(Count - 1) skips the last paragraph; with one paragraph nothing is changed.
            foreach (var j in Paragraphs.Take(Paragraphs.Count - 1))
            {
                if (a)
                {
                    // With a set, a paragraph that ends in a link gets an empty run after it,
                    // taking its format from that link's jCiC run, before the separator is
                    // appended.
                    var lastLink = j.Inlines.Last() as C2s;

                    if (lastLink != null)
                    {
                        j.Inlines.Add(new x2q.j27("", lastLink.jCiC()));
                    }
                }

                var x2Run = j.jCiC();

                x2Run.Text = x2Run.Text + wxDc.FxDB.bJku(2700);
            }
        }

        public void Pv4G()
        {
            // Reverses the separators hv4Q adds. For every paragraph but the last, line breaks in
            // its jCiC run are normalised and trailing '\n' characters are trimmed.
            foreach (var current in Paragraphs.Take(Paragraphs.Count - 1))
            {
                var x2Run = current.jCiC();

                x2Run.Text = global::MelsaVan.StringExtensions.NormalizeLineBreaks(x2Run.Text).TrimEnd('\n');
            }
        }

        /// <summary>
        /// Cuts white space from the end of the text, in place: runs are trimmed from the last one
        /// back until one keeps some text, then the paragraphs left empty at the end are dropped
        /// (the first one always stays), so the formatting of the remaining runs is kept.
        /// </summary>
        public void TrimTrailingWhiteSpace()
        {
            foreach (var run in cCYH().Reverse().ToList())
            {
                // A run is written only when trimming changes it, so a locked run that needs no
                // trim is never set.
                string trimmed = (run.Text ?? "").TrimEnd();
                if (trimmed != run.Text)
                {
                    run.Text = trimmed;
                }
                if (trimmed.Length > 0)
                {
                    break;
                }
            }

            // Stops at one paragraph, so text made only of white space still keeps its first
            // paragraph.
            while (Paragraphs.Count > 1 && Paragraphs[Paragraphs.Count - 1].IsEmpty())
            {
                Paragraphs.RemoveAt(Paragraphs.Count - 1);
            }
        }

        public int Length
        {
            get
            {
                return Paragraphs.Sum(paragraph => paragraph.Length);
            }
        }

        public bool IsEmpty()
        {
            return Paragraphs.All(paragraph => paragraph.IsEmpty());
        }

        public int Cv4X()
        {
            return Paragraphs.Count;
        }

        private x2q.j27 NextRun(x2q.j27 a)
        {
            // Finds a's index in the flat run sequence and takes the element one past it. cCYH is
            // enumerated twice for each call.
            return Wgh.zgc.uT4I(cCYH(), Wgh.zgc.RT4C(cCYH(), a) + 1);
        }

        public void Replace(string oldValue, string newValue)
        {
            // IndexOf finds an empty string at every start position, so without this return the
            // loop would never end.
            if (string.IsNullOrEmpty(oldValue))
            {
                return;
            }

            var start = 0;

            while (true)
            {
                var index = Text.IndexOf(oldValue, start, StringComparison.Ordinal);

                if (index >= 0)
                {
                    Iv4l(index, oldValue.Length, newValue);

                    // The search resumes after the inserted text, so a newValue that contains
                    // oldValue is not matched again. Replacing "a" with "aa" in "a" finds index 0
                    // and then resumes at 2.
                    start = index + newValue.Length;

                    continue;
                }
                break;
            }
        }

        public I2u Hv4I()
        {
            // Works on a clone with the separators removed by Pv4G. Every later paragraph's
            // inlines are moved into the first paragraph, which leaves one paragraph with the
            // first paragraph's formatting.
            var result = Ov43();
            result.Pv4G();

            var first = result.yv4c();

            // A snapshot, because Paragraphs shrinks inside the loop.
            foreach (var current in result.Paragraphs.Skip(1).ToList())
            {
                first.Inlines.AddRange(current.Inlines);
                result.Paragraphs.Remove(current);
            }

            return result;
        }

        /// <summary>
        /// Deletes b characters at offset a and inserts c there. a must be less than Length, or no
        /// run is found and target stays null.
        /// </summary>
        public void Iv4l(int a, int b, string c)
        {
            var count = 0;

            x2q.j27 target = null;

            var offset = 0;

            var remaining = 0;

            foreach (var run in cCYH())
            {
                // Runs are walked with a running end position until the current run ends after a.
                // offset is a's position inside that run, and remaining is how much of the
                // deletion goes past the run's end.
                count += run.Length;

                if (count > a)
                {
                    target = run;

                    remaining = b - (count - a);

                    offset = a - (count - run.Length);

                    // A negative remaining means the deletion ends inside this run, so its tail is
                    // kept. For "Hello" with a=1 and b=2: remaining=-2, offset=1, and the text
                    // becomes "H"+"lo".
                    target.Text = target.Text.Substring(0, offset) + (remaining < 0 ? target.Text.Substring(target.Length + remaining) : "");

                    break;
                }
            }

            while (remaining > 0)
            {
                var next = NextRun(target);

                // Later runs are dropped whole from the Inlines of the object FvuH returns, or cut
                // at the front. For runs "Hello" and " world" with a=3 and b=4, the first becomes
                // "Hel" and the second "orld".
                if (remaining >= next.Length)
                {
                    remaining -= next.Length;

                    next.FvuH().Inlines.Remove(next);
                }
                else
                {
                    next.Text = next.Text.Substring(remaining);

                    remaining = 0;
                }
            }

            // The new text always goes into the run that held position a, at offset, so it takes
            // that run's formatting.
            target.Text = target.Text.Insert(offset, c);

            qv4k();
        }

        public I2u Ov4Z()
        {
            // Each match is replaced by its own value, so lengths and later match indexes stay
            // valid. The effect is that the whole matched span ends up in the run where it starts.
            foreach (Match match in VvOy.Matches(Text))
            {
                Iv4l(match.Index, match.Length, match.Value);
            }
            return this;
        }

        public void hv4C(HxbR.mxb6 a, Uxyx.TokenReplacer b)
        {
            foreach (var run in cCYH())
            {
                // Each run's text is rewritten on its own, so every run keeps its own formatting.
                run.Text = global::StringFunctions.ExpressionConverter.ABdP(run.Text, a, b);
            }
        }

        public I2u ev4b(int a, int b)
        {
            // A start inside the text clamps the length to what is left: with Length 10, a=7 and
            // b=5, b becomes 3. A K9z.L9m wrapper then works on a clone.
            if (a < Length)
            {
                b = Math.Min(Length - a, b);

                var copy = new K9z.L9m(Ov43());
                copy.CCiV(a);
                copy.OCi7(copy.Length - b);

                return new I2u(copy.Paragraphs);
            }

            // A start at or past the end gives a copy of the last paragraph that keeps only its
            // last inline, with the text of its jCiC run cleared.
            var m2A = (M2A)Kv4S().Clone();

            while (m2A.Inlines.Count > 1)
            {
                m2A.Inlines.RemoveAt(0);
            }

            m2A.jCiC().Text = "";

            return new I2u(m2A);
        }

        public I2u av4D(long a, long b)
        {
            // Casts to int without a range check before calling ev4b.
            return ev4b((int)a, (int)b);
        }

        public void yv47(bool a)
        {
            foreach (var run in cCYH())
            {
                run.CvqK(a);
            }
        }

        /// <summary>
        /// When the capabilities do not include links, links are removed in place. For every other
        /// capability check that returns true, the matching entries in b are set to null. b is then
        /// applied to every paragraph through fv4M.
        /// </summary>
        public void Cv4o(Capabilities a, PxxW.gxxD b)
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Links(a))
            {
                RemoveLinks();
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.FontFamily(a))
            {
                b[Quaratia.Constants.PName.FONT_NAME] = null;
                b[Quaratia.Constants.PName.FONT_WEIGHT] = null;
                b[Quaratia.Constants.PName.FONT_STYLE] = null;
                b[Quaratia.Constants.PName.FONT_STRETCH] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.FontSize(a))
            {
                b[Quaratia.Constants.PName.FONT_SIZE] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.Bold(a))
            {
                b[Quaratia.Constants.PName.BOLD] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.Italic(a))
            {
                b[Quaratia.Constants.PName.ITALIC] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.Underline(a))
            {
                b[Quaratia.Constants.PName.UNDERLINE] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.Strikethrough(a))
            {
                b[Quaratia.Constants.PName.STRIKETHROUGH] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.TextBaseline(a))
            {
                b[Quaratia.Constants.PName.TEXT_BASELINE] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.FontFill(a))
            {
                b[Quaratia.Constants.PName.FORE_GROUND_FILL] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.AllHorizontalAlign(a))
            {
                b[Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.LineSpacing(a))
            {
                b[Quaratia.Constants.PName.LINE_SPACING] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.BulletedList(a))
            {
                b[Quaratia.Constants.PName.BULLETED_LIST] = null;
            }

            if (Quaratia.Platform.Controls.CapabilitiesHelper.LetterCase(a))
            {
                b[Quaratia.Constants.PName.LETTER_CASE] = null;
            }

            fv4M(b);
        }

        public YwE.hwh.MxCO Vv48(double a, LineHeightOptions b)
        {
            // All three measurements go through the host's rich text measurer with the given line
            // height options. The first two also pass the width a.
            return AppRuntime.AppHost.MeasureRichText(this, b).ECSA(a, true);
        }

        public global::Quaratia.SizeD Uv4d(double a, LineHeightOptions b)
        {
            return AppRuntime.AppHost.MeasureRichText(this, b).Qs6p(a, true);
        }

        public global::Quaratia.SizeD tv49(LineHeightOptions a)
        {
            return AppRuntime.AppHost.MeasureRichText(this, a).Vs6X(true);
        }
    }
}
