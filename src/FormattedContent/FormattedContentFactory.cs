/*
 * Static builders that turn strings or styled runs into formatted content. Uka objects carry the
 * text, paragraphs (rkQ or oN0) hold them, content blocks (dkL) hold paragraphs, and Aki.tky holds
 * blocks. Most builders cast their object arguments to string or to a specific type, so an
 * argument of the wrong type throws InvalidCastException. Higher-level methods reuse the lower
 * ones: SplitIntoParagraphs and ParseFormattedParagraphs build one paragraph per line or per
 * parsed paragraph, and CreateContentList chooses a block builder for each item. The last two
 * methods change existing paragraphs in place.
 */
using System.Collections.Generic;
using Ak6;
using Quaratia.Generators.FormattedDocument;
using bk4;
using bk7;
using UxuM = global::Quaratia.SizeD;
using dNm;
using Jkb;
using jNc;
using mkA;
using UNO;
using Vkj;
using Xk8;

namespace FormattedContent {
    public class FormattedContentFactory
    {
        /// <summary>
        /// Calls bT93 with a fresh MkZ on the new document before returning it.
        /// </summary>
        public static QkC CreateDocument()
        {
            QkC result = new QkC();
            MkZ builder = new MkZ();
            result.bT93(builder);
            return result;
        }

        /// <summary>
        /// source is never read, so the result is the same as from the parameterless overload.
        /// </summary>
        public static QkC CreateDocument(object source)
        {
            QkC ret = new QkC();
            MkZ builder = new MkZ();
            ret.bT93(builder);
            return ret;
        }

        /// <summary>
        /// start goes to nT9E, and the content is a single Uka holding text.
        /// </summary>
        public static oN0 CreateListParagraph(object text, int start)
        {
            oN0 ret = new oN0();
            ret.nT9E(start);
            Uka t = new Uka();
            t.Text = (string) text;
            var textCommand = t;
            List<VNw> vNws = new List<VNw>();
            vNws.Add(textCommand);
            List<VNw> content = vNws;
            ret.Content = content;
            return ret;
        }

        /// <summary>
        /// Same as CreateListParagraph, except the content order is ckH, then the text.
        /// </summary>
        public static oN0 CreateListParagraphWithMarker(object text, int start)
        {
            oN0 ret = new oN0();
            ret.nT9E(start);
            Uka t = new Uka();
            t.Text = (string) text;
            var textCommand = t;
            List<VNw> vNws = new List<VNw>();
            vNws.Add(new ckH());
            vNws.Add(textCommand);
            List<VNw> content = vNws;
            ret.Content = content;
            return ret;
        }

        /// <summary>
        /// Same as CreateListParagraph, except a JkR precedes the text.
        /// </summary>
        public static oN0 CreateIndentedListParagraph(object text, int start)
        {
            oN0 ret = new oN0();
            ret.nT9E(start);
            Uka t = new Uka();
            t.Text = (string) text;
            var textCommand = t;
            List<VNw> vNws = new List<VNw>();
            vNws.Add(new JkR());
            vNws.Add(textCommand);
            List<VNw> content = vNws;
            ret.Content = content;
            return ret;
        }

        public static rkQ CreateMarkerParagraph()
        {
            rkQ parRet = new rkQ();
            parRet.aT9p(new ckH());
            return parRet;
        }

        /// <summary>
        /// bT93 receives a new MkZ first, then each run goes to tTHC in enumeration order. An empty
        /// sequence adds no runs, and a null sequence throws in the foreach.
        /// </summary>
        public static dkL CreateContent(IEnumerable<uNB> pStyledRuns)
        {
            dkL r = new dkL();
            r.bT93(new MkZ());
            dkL fcr = r;
            foreach (var styledRun in pStyledRuns)
            {
                fcr.tTHC(styledRun);
            }

            dkL dkl = fcr;
            return dkl;
        }

        /// <summary>
        /// The text goes into one rkQ; bT93 gets a new MkZ before tTHC adds that paragraph.
        /// </summary>
        public static dkL CreateTextContent(object text)
        {
            dkL ret = new dkL();
            rkQ ret1 = new rkQ();
            Uka t = new Uka();
            t.Text = (string) text;
            Uka run = t;
            ret1.aT9p(run);
            dkL dkl = ret;
            MkZ mkZ = new MkZ();
            dkl.bT93(mkZ);
            dkl.tTHC(ret1);
            dkL fcr = ret;
            return fcr;
        }

        /// <summary>
        /// paraBreaker must be an MkZ or null, and it goes to bT93 after tTHC, the reverse of the
        /// one-argument overload's order.
        /// </summary>
        public static dkL CreateTextContent(object text, object paraBreaker)
        {
            dkL ret = new dkL();
            rkQ ret1 = new rkQ();
            Uka t = new Uka();
            t.Text = (string) text;
            Uka run = t;
            ret1.aT9p(run);
            dkL dkl = ret;
            MkZ mkZ = (MkZ) paraBreaker;
            dkl.tTHC(ret1);
            dkl.bT93(mkZ);
            dkL fcr = ret;
            return fcr;
        }

        /// <summary>
        /// Adds tabs JkR items before the text, so tabs 3 gives JkR, JkR, JkR, then the text; zero
        /// or a negative count adds none.
        /// </summary>
        public static rkQ CreateTabbedParagraph(object text, int tabs)
        {
            rkQ ret = new rkQ();
            for (int i = 0; i < tabs; i = i + 1)
            {
                ret.aT9p(new JkR());
            }

            Uka t = new Uka((string) text);
            ret.aT9p(t);

            rkQ fcr = ret;

            return fcr;
        }

        public static rkQ CreateTextParagraph(object p)
        {
            rkQ ret = new rkQ();
            Uka t = new Uka((string) p);
            ret.aT9p(t);
            rkQ fcr = ret;
            return fcr;
        }

        /// <summary>
        /// Each run from p becomes a Uka, and HTH7 on its kT9k() is called only for values that
        /// differ from baseStyle. A weight above 600 counts as bold: 700 passes true, while 400
        /// against a base of 700 passes false. Any Style above 0 passes true for italic.
        /// </summary>
        public static rkQ CreateStyledParagraph(object p, object baseStyle)
        {
            HxxX.lxxp style = (HxxX.lxxp) baseStyle;
            rkQ first = new rkQ();
            foreach (var run in ((C9f.z9O) p).cCYH())
            {
                Uka uka2 = new Uka(run.Text);
                if (run.Weight != style.FontWeight)
                {
                    uka2.kT9k().HTH7(StyleProperty.TextBold, run.Weight > 600);
                }

                if (run.Style != style.FontStyle)
                {
                    uka2.kT9k().HTH7(StyleProperty.TextItalic, run.Style > 0);
                }

                if (run.Underline != style.Underline)
                {
                    uka2.kT9k().HTH7(StyleProperty.TextUnderline, run.Underline);
                }

                if (run.Family != style.FontName)
                {
                    uka2.kT9k().HTH7(StyleProperty.TextFontFamily, run.Family);
                }

                if (run.Color != style.ForeGroundFill.Color)
                {
                    uka2.kT9k().HTH7(StyleProperty.TextFontColor, run.Color);
                }

                first.aT9p(uka2);
            }

            rkQ paragraph = first;

            return paragraph;
        }

        /// <summary>
        /// HTH7 is called on the paragraph's kT9k(), not the run's, after the text is added.
        /// </summary>
        public static rkQ CreateStyledTextParagraph(object text, StyleProperty sp, object val)
        {
            rkQ uriHtmlValueParagraph = new rkQ();
            Uka uka = new Uka((string) text);
            uriHtmlValueParagraph.aT9p(uka);
            uriHtmlValueParagraph.kT9k().HTH7(sp, val);
            rkQ fcr = uriHtmlValueParagraph;
            return fcr;
        }

        /// <summary>
        /// The content order is JkR, the text (only if IsNotEmpty accepts it), yNz, JkR, then
        /// suffix if it is not null. suffix must be a VNw.
        /// </summary>
        internal static rkQ CreateLabelParagraph(object text, object suffix)
        {
            rkQ paragraph = new rkQ();
            paragraph.aT9p(new JkR());
            if (global::MelsaVan.StringExtensions.IsNotEmpty(text))
            {
                Uka t = new Uka((string) text);
                paragraph.aT9p(t);
            }

            paragraph.aT9p(new gks.yNz());
            paragraph.aT9p(new JkR());
            if (suffix != null)
            {
                paragraph.aT9p((VNw) suffix);
            }

            rkQ fcr = paragraph;
            return fcr;
        }

        /// <summary>
        /// The casts to int drop any fraction; for example, a height of 12.9 becomes 12.
        /// </summary>
        public static iNn.TNf CreateImage(UxuM size, object source)
        {
            iNn.TNf ret = new iNn.TNf();
            ret.Source = ImageSource.File;
            ret.JT97(source);

            ret.Height = (int) size.Height;
            ret.Width = (int) size.Width;
            return ret;
        }

        /// <summary>
        /// A yNz is placed ahead of the text.
        /// </summary>
        public static rkQ CreateParagraphWithBreakBefore(object text)
        {
            rkQ ret = new rkQ();
            gks.yNz cr1 = new gks.yNz();
            Uka t1 = new Uka((string) text);
            ret.aT9p(cr1);
            ret.aT9p(t1);
            return ret;
        }

        /// <summary>
        /// A single JkR precedes the text.
        /// </summary>
        public static rkQ CreateParagraphWithTabBefore(object p)
        {
            rkQ ret = new rkQ();
            JkR cr1 = new JkR();
            Uka t1 = new Uka((string) p);
            ret.aT9p(cr1);
            ret.aT9p(t1);
            return ret;
        }

        /// <summary>
        /// The split is on '\n' after ConvertChars, and every piece, empty ones included, becomes a
        /// paragraph, so n newlines give n + 1 paragraphs.
        /// </summary>
        public static IEnumerable<rkQ> SplitIntoParagraphs(object s)
        {
            List<rkQ> ret = new List<rkQ>();
            string[] lines = global::MelsaVan.StringExtensions.ConvertChars(s).Split('\n');
            for (int i = 0; i < lines.Length; i = i + 1)
            {
                var l = lines[i];
                ret.Add(CreateTextParagraph(l));
            }

            return ret;
        }

        /// <summary>
        /// Pv4G runs on the reader before its Paragraphs are read. Each paragraph then goes through
        /// CreateStyledParagraph with the same base style.
        /// </summary>
        public static IEnumerable<rkQ> ParseFormattedParagraphs(object html, object baseStyle)
        {
            PxxW.gxxD style = (PxxW.gxxD) baseStyle;
            var reader = ((Y2a.I2u) html).Ov43();
            reader.Pv4G();
            return Wgh.zgc.Select<T2Q.M2A, rkQ>(reader.Paragraphs,
                new YgM.igb<T2Q.M2A, rkQ>(par => { return CreateStyledParagraph(par, style); }));
        }

        /// <summary>
        /// Items that are IEnumerable&lt;uNB&gt; go to CreateContent. Any other item is cast to
        /// string for CreateTextContent, so a non-string item throws.
        /// </summary>
        public static Aki.tky CreateContentList(IEnumerable<object> content)
        {
            Aki.tky next = new Aki.tky();
            foreach (var o in content)
            {
                if (o is IEnumerable<uNB>)
                {
                    IEnumerable<uNB> ies = o as IEnumerable<uNB>;
                    next.xTHF(CreateContent(ies));
                }
                else
                {
                    next.xTHF(CreateTextContent((string) o));
                }
            }

            Aki.tky fcr = next;

            return fcr;
        }

        /// <summary>
        /// The loop visits every item, so last ends as the final rkQ. Other items, such as oN0, are
        /// passed over, and if there is no rkQ nothing is appended.
        /// </summary>
        public static void AppendToLastParagraph(object paras, object after)
        {
            rkQ last = null;
            foreach (var par in ((lkT.QkG) paras).YTH4())
            {
                if (par is rkQ)
                {
                    last = par as rkQ;
                }
            }

            if (last == null)
            {
                return;
            }

            last.aT9p((VNw) after);
        }

        /// <summary>
        /// Only the first item that is an rkQ or an oN0 changes. Its content is replaced by a new
        /// list that starts with before, and the loop then stops. If no item matches, nothing
        /// changes.
        /// </summary>
        public static void PrependToFirstParagraph(object paras, object before)
        {
            foreach (var par in ((lkT.QkG) paras).YTH4())
            {
                if (par is rkQ)
                {
                    List<VNw> content = new List<VNw>() {(VNw) before};
                    content.AddRange((par as rkQ).Content);
                    (par as rkQ).Content = content;
                    break;
                }

                if (par is oN0)
                {
                    List<VNw> content = new List<VNw>() {(VNw) before};
                    content.AddRange((par as oN0).Content);
                    (par as oN0).Content = content;
                    break;
                }
            }
        }
    }
}
