using System;
using System.Collections.Generic;
using System.Text;

namespace HtmlExport
{
    /// <summary>
    /// HtmlTextFormatter's rich-text writers (build C's VB9.SBE.d0Ne and O0NY, which Ecx.Rcs J0SY
    /// and y0Sr call), switched to build C's types. Out of build until C's model has what they
    /// still lack: PxxW.gxxD.SetAllFrom (build B's JrrB.ynnN, whose body no build holds).
    /// </summary>
    public static partial class HtmlTextFormatter
    {
        public static string ParagraphsToHtml(this object text, object context, Sxxh.ixxc baseStyle = null, bool withLinks = false, bool withEntities = false)
        {
            // The clone means that normalizing and filling empty paragraphs below never changes
            // the caller's document.
            text = ((Y2a.I2u)text).Ov43();
            ((Y2a.I2u)text).Pv4G();
            // Font sizes are set per paragraph when a run after the first differs in size from the
            // first run (build B's InlineExtensions.HasMixedSizes) or when no base style is given.
            double firstSize = ((Y2a.I2u)text).eCYb().Size;
            bool setFontSize = Wgh.zgc.WTqi<x2q.j27>(Wgh.zgc.fTqz<x2q.j27>(((Y2a.I2u)text).cCYH(), 1), run => run.Size != firstSize) || baseStyle == null;
            StringBuilder stringBuilder = new StringBuilder();
            int listLevel = 0;
            foreach (T2Q.M2A paragraph in ((Y2a.I2u)text).Paragraphs)
            {
                global::TextLists.TextListStyle listInfo = paragraph.ListInfo;
                HtmlTextFormatter.MoveToListLevel(ref listLevel, listInfo, stringBuilder);
                // An empty paragraph is filled only when the document as a whole has content, so a
                // fully empty document produces no filler text.
                if (paragraph.IsEmpty() && !((Y2a.I2u)text).IsEmpty())
                {
                    paragraph.eCYb().Text = StringTable.Get(2700);
                }
                PxxW.gxxD richStyle = new PxxW.gxxD(StringTable.Get(321376), false);
                richStyle.SetAllFrom(paragraph, baseStyle);
                if (setFontSize)
                {
                    // When line spacing is zero the smallest run size is used, otherwise the
                    // average run size. Example: runs of 10 and 14 give 10 with zero spacing and
                    // 12 otherwise.
                    if (paragraph.LineSpacing == 0.0)
                    {
                        richStyle.FontSize = Wgh.zgc.qT4q(Wgh.zgc.Select<x2q.j27, double>(paragraph.cCYH(), run => run.Size));
                    }
                    else
                    {
                        richStyle.FontSize = Wgh.zgc.Average(Wgh.zgc.Select<x2q.j27, double>(paragraph.cCYH(), run => run.Size));
                    }
                }
                string css = HtmlTextFormatter.GetCss(richStyle, context, false);
                if (listInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(StringTable.Get(321412) + css + StringTable.Get(321438));
                }
                else if (MelsaVan.StringExtensions.IsNotEmpty(css))
                {
                    stringBuilder.AppendFormat(StringTable.Get(321446), css);
                }
                else
                {
                    stringBuilder.Append(StringTable.Get(321480));
                }
                bool isFirst = true;
                // While this block runs, the paragraph style sits at index 0 of baseStyle.
                // PushStyle returns null when there is no base style, and using accepts null.
                using (HtmlTextFormatter.PushStyle(baseStyle, richStyle))
                {
                    foreach (C9f.z9O inline in paragraph.Inlines)
                    {
                        if (inline.IsEmpty())
                        {
                            continue;
                        }
                        x2q.j27 run = inline as x2q.j27;
                        if (run != null)
                        {
                            HtmlTextFormatter.AppendRun(stringBuilder, run, context, withEntities, baseStyle, isFirst);
                            isFirst = false;
                            continue;
                        }
                        D2x.C2s span = inline as D2x.C2s;
                        if (span == null)
                        {
                            continue;
                        }
                        // A span opens a link tag only when withLinks is set, otherwise it opens a
                        // plain tag.
                        stringBuilder.Append(withLinks ? Ecx.Rcs.v0Sp(span, context) : StringTable.Get(144790));
                        foreach (C9f.z9O child in span.Inlines)
                        {
                            // The cast assumes that every child of a span is a Run. Any other kind
                            // of inline would throw here.
                            HtmlTextFormatter.AppendRun(stringBuilder, (x2q.j27)child, context, withEntities, baseStyle, isFirst);
                            isFirst = false;
                        }
                        stringBuilder.Append(StringTable.Get(144800));
                    }
                }
                // The closing tag depends on whether the paragraph is a list item.
                stringBuilder.Append(listInfo.IndentLevel == 0 ? StringTable.Get(321504) : StringTable.Get(321490));
            }
            HtmlTextFormatter.CloseListLevels(listLevel, stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes open or close tags until the current level matches the paragraph's indent level.
        /// The level changes by reference so the caller can keep track across paragraphs.
        /// </summary>
        private static void MoveToListLevel(ref int level, global::TextLists.TextListStyle listInfo, object builder)
        {
            while (level < listInfo.IndentLevel)
            {
                level++;
                ((StringBuilder)builder).Append(StringTable.Get(321516));
            }
            // Closing tags are written only while a list is open, so a level of zero never goes
            // below zero.
            if (level > 0)
            {
                while (level > listInfo.IndentLevel)
                {
                    level--;
                    ((StringBuilder)builder).Append(StringTable.Get(321528));
                }
            }
        }

        /// <summary>
        /// Closes every list that is still open after the last paragraph, so the markup stays
        /// balanced.
        /// </summary>
        private static void CloseListLevels(int level, object builder)
        {
            while (level > 0)
            {
                level--;
                ((StringBuilder)builder).Append(StringTable.Get(321528));
            }
        }

        /// <summary>
        /// Puts the properties in front of the base style's entries. Decorations the base already
        /// applies are switched off here so they are not applied a second time. Disposing the
        /// result removes the entry at index 0.
        /// </summary>
        private static IDisposable PushStyle(this object style, object properties)
        {
            Sxxh.ixxc baseStyle = (Sxxh.ixxc)style;
            if (baseStyle == null)
            {
                return null;
            }
            if (baseStyle.Underline)
            {
                ((HxxX.lxxp)properties).Underline = false;
            }
            if (baseStyle.Strikethrough)
            {
                ((HxxX.lxxp)properties).Strikethrough = false;
            }
            baseStyle.Insert(0, (HxxX.lxxp)properties);
            return new Disposables.DisposableAction(() => baseStyle.RemoveAt(0), null);
        }

        /// <summary>
        /// The run's style is filtered against the base style so it emits only what differs. A run
        /// with no CSS is written without a style attribute.
        /// </summary>
        private static void AppendRun(this object builder, object run, object context, bool withEntities, object style, bool atLineStart)
        {
            ((x2q.j27)run).SetStyleResolver(context == null ? null : ((cBB.QBo)context).h0eV());
            ((x2q.j27)run).Filter = (Sxxh.ixxc)style;
            string css = HtmlTextFormatter.GetCss(run, context, true);
            string text2;
            if (!MelsaVan.StringExtensions.IsNotEmpty(css))
            {
                text2 = "";
            }
            else
            {
                text2 = StringTable.Get(321584) + css + StringTable.Get(38276);
            }
            string text3;
            if (withEntities)
            {
                text3 = HtmlTextFormatter.ToHtmlEntities(((C9f.z9O)run).Text, atLineStart);
            }
            else
            {
                text3 = HtmlTextFormatter.ToHtmlText(((C9f.z9O)run).Text, atLineStart);
            }
            ((StringBuilder)builder).AppendFormat(StringTable.Get(321542), text2, text3);
        }

        private static string GetCss(this object source, object context, bool isRun = false)
        {
            return HtmlTextFormatter.ToCss(Quaratia.Rapid.Exporting.CssStyleConverter.GetTextStyles(source, context, false, null, isRun));
        }

        public static string RichTextToHtml(this object text, object context)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int listLevel = 0;
            foreach (TextLayout.Paragraph paragraph in ((y2G.f28)text).NvOq)
            {
                global::TextLists.TextListStyle listInfo = paragraph.ListInfo;
                HtmlTextFormatter.MoveToListLevel(ref listLevel, listInfo, stringBuilder);
                double fontSize;
                if (paragraph.LineSpacing == 0.0)
                {
                    fontSize = Wgh.zgc.qT4q(Wgh.zgc.Select<G2L.B2j, double>(paragraph.Runs, run => run.Size));
                }
                else
                {
                    fontSize = Wgh.zgc.Average(Wgh.zgc.Select<G2L.B2j, double>(paragraph.Runs, run => run.Size));
                }
                Dictionary<string, string> dictionary = Quaratia.Rapid.Exporting.CssStyleConverter.GetParagraphStyles(paragraph);
                dictionary[StringTable.Get(314214)] = Quaratia.Rapid.Exporting.CssStyleConverter.ToCssPoints(fontSize, null);
                // The first run that has text supplies its properties to the paragraph CSS, so
                // that run itself is written without CSS below.
                G2L.B2j firstRun = Wgh.zgc.dTqq<G2L.B2j>(paragraph.Runs, run => run.Length != 0);
                if (firstRun != null)
                {
                    Wgh.zgc.kT45<string, string>(dictionary, Quaratia.Rapid.Exporting.CssStyleConverter.GetRunStyleDifferences(firstRun, null, fontSize));
                }
                string css = HtmlTextFormatter.ToCss(dictionary);
                if (listInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(StringTable.Get(321412) + css + StringTable.Get(321438));
                }
                else if (MelsaVan.StringExtensions.IsNotEmpty(css))
                {
                    stringBuilder.AppendFormat(StringTable.Get(321446), css);
                }
                else
                {
                    stringBuilder.Append(StringTable.Get(321480));
                }
                bool isFirst = true;
                foreach (G2L.B2j run in paragraph.Runs)
                {
                    if (run.Length == 0)
                    {
                        continue;
                    }
                    // Later runs emit only what differs from the first run at the paragraph font
                    // size.
                    string runCss = isFirst ? "" : HtmlTextFormatter.ToCss(Quaratia.Rapid.Exporting.CssStyleConverter.GetRunStyleDifferences(run, firstRun, fontSize));
                    string arg;
                    if (!MelsaVan.StringExtensions.IsNotEmpty(runCss))
                    {
                        arg = "";
                    }
                    else
                    {
                        arg = StringTable.Get(321584) + runCss + StringTable.Get(38276);
                    }
                    stringBuilder.AppendFormat(StringTable.Get(321542), arg, HtmlTextFormatter.ToHtmlText(run.Text, isFirst));
                    isFirst = false;
                }
                // A paragraph with no text still gets a placeholder, so it keeps its line height
                // when rendered.
                if (isFirst && paragraph.Length == 0)
                {
                    stringBuilder.AppendFormat(StringTable.Get(321604), HtmlTextFormatter.ToHtmlText(StringTable.Get(2700), true));
                }
                stringBuilder.Append(listInfo.IndentLevel != 0 ? StringTable.Get(321490) : StringTable.Get(321504));
            }
            HtmlTextFormatter.CloseListLevels(listLevel, stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Joins each property as key, separator, value, terminator. An empty dictionary gives an
        /// empty string, which callers test with HasText.
        /// </summary>
        private static string ToCss(Dictionary<string, string> styles)
        {
            return Wgh.zgc.iT4y<KeyValuePair<string, string>>(styles, prop => prop.Key + StringTable.Get(162) + prop.Value + StringTable.Get(210826));
        }
    }
}
