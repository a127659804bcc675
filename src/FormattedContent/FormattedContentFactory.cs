/*
 * Static helpers that build document-model objects (tables, headings, paragraphs, table cells,
 * rows and images) from loosely typed arguments, casting each object argument to the concrete type
 * it needs, so a wrong type throws InvalidCastException at the call. Most builders wrap text in
 * one TextRun and may put an inline marker such as a Tab, PageBreak or LineBreak before it.
 * Higher-level methods compose the small ones: SplitIntoParagraphs calls CreateTextParagraph per
 * line, ParseFormattedParagraphs feeds each paragraph to CreateStyledParagraph, and
 * CreateContentList picks CreateContent or CreateTextContent per entry. The last two methods
 * change an existing Section's content in place instead of building new objects.
 */
using System.Collections.Generic;
using Quaratia.Generators.FormattedDocument;
using UxuM = global::Quaratia.SizeD;

namespace FormattedContent {
    public class FormattedContentFactory
    {
        /// <summary>
        /// Gives the new Table its own new Style instance, so no two tables built here share a
        /// style object.
        /// </summary>
        public static Table CreateDocument()
        {
            Table result = new Table();
            Style builder = new Style();
            result.Style = builder;
            return result;
        }

        public static Table CreateDocument(object source)
        {
            Table ret = new Table();
            Style builder = new Style();
            ret.Style = builder;
            return ret;
        }

        /// <summary>
        /// Sets the heading level from start and replaces Content with a one-element list; for
        /// example ("Intro", 2) gives a level-2 heading whose only inline is a run "Intro". A
        /// non-string text throws on the cast.
        /// </summary>
        public static Heading CreateListParagraph(object text, int start)
        {
            Heading ret = new Heading();
            ret.Level = start;
            TextRun t = new TextRun();
            t.Text = (string) text;
            var textCommand = t;
            List<Inline> vNws = new List<Inline>();
            vNws.Add(textCommand);
            List<Inline> content = vNws;
            ret.Content = content;
            return ret;
        }

        /// <summary>
        /// Same as CreateListParagraph, except that Content is [PageBreak, TextRun], with the break
        /// placed first.
        /// </summary>
        public static Heading CreateListParagraphWithMarker(object text, int start)
        {
            Heading ret = new Heading();
            ret.Level = start;
            TextRun t = new TextRun();
            t.Text = (string) text;
            var textCommand = t;
            List<Inline> vNws = new List<Inline>();
            vNws.Add(new PageBreak());
            vNws.Add(textCommand);
            List<Inline> content = vNws;
            ret.Content = content;
            return ret;
        }

        /// <summary>
        /// Same as CreateListParagraph, except that Content is [Tab, TextRun], so the text follows
        /// a tab.
        /// </summary>
        public static Heading CreateIndentedListParagraph(object text, int start)
        {
            Heading ret = new Heading();
            ret.Level = start;
            TextRun t = new TextRun();
            t.Text = (string) text;
            var textCommand = t;
            List<Inline> vNws = new List<Inline>();
            vNws.Add(new Tab());
            vNws.Add(textCommand);
            List<Inline> content = vNws;
            ret.Content = content;
            return ret;
        }

        /// <summary>
        /// Returns a paragraph whose only inline is a PageBreak.
        /// </summary>
        public static Paragraph CreateMarkerParagraph()
        {
            Paragraph parRet = new Paragraph();
            parRet.Add(new PageBreak());
            return parRet;
        }

        /// <summary>
        /// Adds the blocks to a new styled cell in enumeration order; an empty sequence yields an
        /// empty cell that still has its Style.
        /// </summary>
        public static TableCell CreateContent(IEnumerable<Block> pStyledRuns)
        {
            TableCell r = new TableCell();
            r.Style = new Style();
            TableCell fcr = r;
            foreach (var styledRun in pStyledRuns)
            {
                fcr.Add(styledRun);
            }

            TableCell dkl = fcr;
            return dkl;
        }

        /// <summary>
        /// Builds one paragraph holding one run and places it in a cell; here the fresh Style is
        /// assigned before the paragraph is added.
        /// </summary>
        public static TableCell CreateTextContent(object text)
        {
            TableCell ret = new TableCell();
            Paragraph ret1 = new Paragraph();
            TextRun t = new TextRun();
            t.Text = (string) text;
            TextRun run = t;
            ret1.Add(run);
            TableCell dkl = ret;
            Style mkZ = new Style();
            dkl.Style = mkZ;
            dkl.Add(ret1);
            TableCell fcr = ret;
            return fcr;
        }

        /// <summary>
        /// Unlike the one-argument overload, the paragraph is added before the breaker is set, and
        /// the breaker must be a Style or the cast throws.
        /// </summary>
        public static TableCell CreateTextContent(object text, object paraBreaker)
        {
            TableCell ret = new TableCell();
            Paragraph ret1 = new Paragraph();
            TextRun t = new TextRun();
            t.Text = (string) text;
            TextRun run = t;
            ret1.Add(run);
            TableCell dkl = ret;
            Style mkZ = (Style) paraBreaker;
            dkl.Add(ret1);
            dkl.Style = mkZ;
            TableCell fcr = ret;
            return fcr;
        }

        /// <summary>
        /// Adds tabs Tab inlines before the text; zero or a negative count adds none. For example
        /// tabs = 3 gives Tab, Tab, Tab, TextRun.
        /// </summary>
        public static Paragraph CreateTabbedParagraph(object text, int tabs)
        {
            Paragraph ret = new Paragraph();
            for (int i = 0; i < tabs; i = i + 1)
            {
                ret.Add(new Tab());
            }

            TextRun t = new TextRun((string) text);
            ret.Add(t);

            Paragraph fcr = ret;

            return fcr;
        }

        /// <summary>
        /// Builds a single-run paragraph; SplitIntoParagraphs calls it once for each line.
        /// </summary>
        public static Paragraph CreateTextParagraph(object p)
        {
            Paragraph ret = new Paragraph();
            TextRun t = new TextRun((string) p);
            ret.Add(t);
            Paragraph fcr = ret;
            return fcr;
        }

        /// <summary>
        /// Sets on each run only the properties that differ from the base style, so values that
        /// match the base are left unset on the run.
        /// </summary>
        public static Paragraph CreateStyledParagraph(object p, object baseStyle)
        {
            HxxX.lxxp style = (HxxX.lxxp) baseStyle;
            Paragraph first = new Paragraph();
            foreach (var run in ((C9f.z9O) p).cCYH())
            {
                TextRun uka2 = new TextRun(run.Text);
                // Worked case: with a base weight of 400, a run of 700 differs and 700 > 600 sets
                // TextBold true, while a run of 400 sets nothing; with a base of 700, a run of 400
                // sets TextBold false.
                if (run.Weight != style.FontWeight)
                {
                    uka2.Style.Set(StyleProperty.TextBold, run.Weight > 600);
                }

                // Any run style value above zero counts as italic, but it is only written when it
                // differs from the base FontStyle.
                if (run.Style != style.FontStyle)
                {
                    uka2.Style.Set(StyleProperty.TextItalic, run.Style > 0);
                }

                if (run.Underline != style.Underline)
                {
                    uka2.Style.Set(StyleProperty.TextUnderline, run.Underline);
                }

                if (run.Family != style.FontName)
                {
                    uka2.Style.Set(StyleProperty.TextFontFamily, run.Family);
                }

                // The run color is compared with the base style's foreground fill color, not with
                // a separate text color.
                if (run.Color != style.ForeGroundFill.Color)
                {
                    uka2.Style.Set(StyleProperty.TextFontColor, run.Color);
                }

                first.Add(uka2);
            }

            Paragraph paragraph = first;

            return paragraph;
        }

        /// <summary>
        /// The style property is set on the paragraph, not on the run inside it.
        /// </summary>
        public static Paragraph CreateStyledTextParagraph(object text, StyleProperty sp, object val)
        {
            Paragraph uriHtmlValueParagraph = new Paragraph();
            TextRun uka = new TextRun((string) text);
            uriHtmlValueParagraph.Add(uka);
            uriHtmlValueParagraph.Style.Set(sp, val);
            Paragraph fcr = uriHtmlValueParagraph;
            return fcr;
        }

        /// <summary>
        /// Always emits Tab, LineBreak and Tab in that order, even when both optional parts are
        /// skipped: text "" with suffix null gives just Tab, LineBreak, Tab. Text is added only
        /// when the IsNotEmpty check passes, and suffix must be an Inline or the cast throws.
        /// </summary>
        internal static Paragraph CreateLabelParagraph(object text, object suffix)
        {
            Paragraph paragraph = new Paragraph();
            paragraph.Add(new Tab());
            if (global::MelsaVan.StringExtensions.IsNotEmpty(text))
            {
                TextRun t = new TextRun((string) text);
                paragraph.Add(t);
            }

            paragraph.Add(new LineBreak());
            paragraph.Add(new Tab());
            if (suffix != null)
            {
                paragraph.Add((Inline) suffix);
            }

            Paragraph fcr = paragraph;
            return fcr;
        }

        /// <summary>
        /// Marks the data as coming from a file; the (int) casts drop any fractional part of the
        /// size, so a height of 12.9 becomes 12.
        /// </summary>
        public static Image CreateImage(UxuM size, object source)
        {
            Image ret = new Image();
            ret.Source = ImageSource.File;
            ret.Data = source;

            ret.Height = (int) size.Height;
            ret.Width = (int) size.Width;
            return ret;
        }

        /// <summary>
        /// Content order is LineBreak, then TextRun, so the text starts on a new line inside the
        /// paragraph.
        /// </summary>
        public static Paragraph CreateParagraphWithBreakBefore(object text)
        {
            Paragraph ret = new Paragraph();
            LineBreak cr1 = new LineBreak();
            TextRun t1 = new TextRun((string) text);
            ret.Add(cr1);
            ret.Add(t1);
            return ret;
        }

        /// <summary>
        /// Content order is Tab, then TextRun.
        /// </summary>
        public static Paragraph CreateParagraphWithTabBefore(object p)
        {
            Paragraph ret = new Paragraph();
            Tab cr1 = new Tab();
            TextRun t1 = new TextRun((string) p);
            ret.Add(cr1);
            ret.Add(t1);
            return ret;
        }

        /// <summary>
        /// After line breaks are normalized and the text is split on '\n', every piece becomes a
        /// paragraph, empty ones included: "a\n\nb" gives three paragraphs with an empty middle
        /// one, and a trailing newline adds a final empty paragraph. The list is fully built before
        /// it is returned.
        /// </summary>
        public static IEnumerable<Paragraph> SplitIntoParagraphs(object s)
        {
            List<Paragraph> ret = new List<Paragraph>();
            string[] lines = global::MelsaVan.StringExtensions.NormalizeLineBreaks(s).Split('\n');
            for (int i = 0; i < lines.Length; i = i + 1)
            {
                var l = lines[i];
                ret.Add(CreateTextParagraph(l));
            }

            return ret;
        }

        /// <summary>
        /// Pv4G is called on the reader before its Paragraphs are read, and each paragraph is
        /// mapped through CreateStyledParagraph with the same base style.
        /// </summary>
        public static IEnumerable<Paragraph> ParseFormattedParagraphs(object html, object baseStyle)
        {
            PxxW.gxxD style = (PxxW.gxxD) baseStyle;
            var reader = ((Y2a.I2u) html).Ov43();
            reader.Pv4G();
            return Wgh.zgc.Select<T2Q.M2A, Paragraph>(reader.Paragraphs,
                new YgM.igb<T2Q.M2A, Paragraph>(par => { return CreateStyledParagraph(par, style); }));
        }

        /// <summary>
        /// Each entry adds exactly one cell to the row, in order. Block sequences go to
        /// CreateContent; anything else is cast to string, so null becomes a text cell with null
        /// text and any other type throws.
        /// </summary>
        public static TableRow CreateContentList(IEnumerable<object> content)
        {
            TableRow next = new TableRow();
            foreach (var o in content)
            {
                if (o is IEnumerable<Block>)
                {
                    IEnumerable<Block> ies = o as IEnumerable<Block>;
                    next.AddCells(new[] { CreateContent(ies) });
                }
                else
                {
                    next.AddCells(new[] { CreateTextContent((string) o) });
                }
            }

            TableRow fcr = next;

            return fcr;
        }

        /// <summary>
        /// Scans every entry and keeps the last Paragraph, ignoring other kinds; if none exists nothing
        /// is appended.
        /// </summary>
        public static void AppendToLastParagraph(object paras, object after)
        {
            Paragraph last = null;
            // paras must be a Section, and after must be an Inline, or the casts throw.
            foreach (var par in ((Section) paras).Content)
            {
                if (par is Paragraph)
                {
                    last = par as Paragraph;
                }
            }

            if (last == null)
            {
                return;
            }

            last.Add((Inline) after);
        }

        /// <summary>
        /// Only the first Paragraph or Heading entry receives the element; the loop stops after one
        /// insertion.
        /// </summary>
        public static void PrependToFirstParagraph(object paras, object before)
        {
            // Entries that are neither Paragraph nor Heading are skipped until a match is found.
            foreach (var par in ((Section) paras).Content)
            {
                if (par is Paragraph)
                {
                    // Builds a new list with before first and then copies the old inlines, so
                    // [Tab, Run] becomes [before, Tab, Run]; the Content property is reassigned,
                    // not edited in place.
                    List<Inline> content = new List<Inline>() {(Inline) before};
                    content.AddRange((par as Paragraph).Content);
                    (par as Paragraph).Content = content;
                    break;
                }

                if (par is Heading)
                {
                    List<Inline> content = new List<Inline>() {(Inline) before};
                    content.AddRange((par as Heading).Content);
                    (par as Heading).Content = content;
                    break;
                }
            }
        }
    }
}
