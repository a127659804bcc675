/*
 * Turns arbitrary names into lowercase file names and identifiers, and turns plain text,
 * RichDocument paragraphs and RichText paragraphs into HTML markup. Both paragraph converters
 * follow the same path: MoveToListLevel opens or closes list nesting, then a paragraph wrapper is
 * written with inline CSS, then each run is encoded through ToHtmlText or ToHtmlEntities. Each
 * encoder passes its output through KeepSpaces. The list depth is a local counter passed by ref,
 * and CloseListLevels must run after the last paragraph so every opened level gets its closing
 * markup. Every literal comes from StringTable lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace HtmlExport
{
    public static class HtmlTextFormatter
    {
        /// <summary>
        /// ToIdentifier tests ToFileName's output against this; a result that does not match gets
        /// the StringTable 68758 string prepended.
        /// </summary>
        private static readonly Regex IdentifierPattern;
        /// <summary>
        /// In ToFileName's first pass every match is replaced with the StringTable 68758 string,
        /// the same text ToIdentifier uses as its prefix.
        /// </summary>
        private static readonly Regex InvalidCharsPattern;
        /// <summary>
        /// ToFileName enumerates this; each key is replacement text and each value is the pattern
        /// to replace.
        /// </summary>
        private static readonly Dictionary<string, Regex> Replacements;
        /// <summary>
        /// When this matches the raw name, ToFileName returns the prefixed name untouched: no
        /// sanitizing and no lowercasing.
        /// </summary>
        private static readonly Regex PrefixPattern;

        /// <summary>
        /// Builds on ToFileName, so the rules and casts described there apply; the prefix check
        /// runs only once, on the final result.
        /// </summary>
        public static string ToIdentifier(object name)
        {
            string result = HtmlTextFormatter.ToFileName(name);
            if (!HtmlTextFormatter.IdentifierPattern.IsMatch(result))
            {
                result = StringTable.Get(68758) + result;
            }
            return result;
        }

        /// <summary>
        /// Two strategies are tried. The regex pass is accepted when under half its characters are
        /// underscores. Otherwise the original name is rebuilt by character and string replacement.
        /// Non-string input throws InvalidCastException at the first cast.
        /// </summary>
        public static string ToFileName(object name)
        {
            // The prefixed early return keeps the caller's casing, unlike every other path, which
            // lowercases.
            if (HtmlTextFormatter.PrefixPattern.IsMatch((string)name))
            {
                return StringTable.Get(68758) + (string)name;
            }
            foreach (KeyValuePair<string, Regex> keyValuePair in HtmlTextFormatter.Replacements)
            {
                keyValuePair.Value.Replace((string)name, keyValuePair.Key);
            }
            // b is derived from the original name, not from the Replacements loop above.
            string b = HtmlTextFormatter.InvalidCharsPattern.Replace((string)name, StringTable.Get(68758));
            char[] array = b.ToCharArray();
            // Integer division sets the threshold; a 9-character b gives 9 / 2 = 4, so 3
            // underscores keep b while 4 send the name to the fallback below.
            if (Sequences.Count<char>(array, ch => ch == '_') < b.Length / 2)
            {
                return b.ToLowerInvariant();
            }
            // Starts again from the unmodified name. The set of invalid file name characters
            // depends on the platform, so output can differ between operating systems.
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidFileNameChars.Length; i++)
            {
                char c = invalidFileNameChars[i];
                name = ((string)name).Replace(c, '_');
            }
            // Each StringTable key in this chain is replaced by the 68758 string in turn, so a
            // later step sees the output of earlier ones.
            name = ((string)name).Replace(StringTable.Get(53636), StringTable.Get(68758)).Replace(StringTable.Get(22070), StringTable.Get(68758)).Replace(StringTable.Get(3272), StringTable.Get(68758)).Replace(StringTable.Get(93046), StringTable.Get(68758)).Replace(StringTable.Get(1512), StringTable.Get(68758)).Replace(StringTable.Get(34780), StringTable.Get(68758)).Replace(StringTable.Get(320460), StringTable.Get(68758)).Replace(StringTable.Get(19288), StringTable.Get(68758)).Replace(StringTable.Get(261004), StringTable.Get(68758)).Replace(StringTable.Get(32352), StringTable.Get(68758)).Replace(StringTable.Get(204508), StringTable.Get(68758)).Replace(StringTable.Get(320466), StringTable.Get(68758)).Replace(StringTable.Get(45918), StringTable.Get(68758)).Replace(StringTable.Get(46718), StringTable.Get(68758)).Replace(StringTable.Get(210826), StringTable.Get(68758)).Replace(StringTable.Get(80042), StringTable.Get(68758)).Replace(StringTable.Get(81880), StringTable.Get(68758)).Replace(StringTable.Get(105956), StringTable.Get(68758)).Replace(StringTable.Get(320472), StringTable.Get(68758)).Replace(StringTable.Get(45972), StringTable.Get(68758)).Replace(StringTable.Get(46150), StringTable.Get(68758));
            return ((string)name).ToLowerInvariant();
        }

        /// <summary>
        /// Converts the input with StringHelpers.ToText, then applies a fixed chain of StringTable
        /// replacements in order. A replacement's output can be matched again by later steps, so
        /// reordering the chain changes results.
        /// </summary>
        public static string EncodeHtml(this object text)
        {
            return StringHelpers.ToText(text).Replace(StringTable.Get(32352), StringTable.Get(320478)).Replace(StringTable.Get(83566), StringTable.Get(320492)).Replace(StringTable.Get(83580), StringTable.Get(320504)).Replace(StringTable.Get(38276), StringTable.Get(320516)).Replace(StringTable.Get(33078), StringTable.Get(320532)).Replace(StringTable.Get(2700), StringTable.Get(319086)).Replace(StringTable.Get(320548), StringTable.Get(319086));
        }

        /// <summary>
        /// Used for each run's text by both paragraph converters; atLineStart lets KeepSpaces treat
        /// leading text differently from text that continues a line.
        /// </summary>
        public static string ToHtmlText(this object text, bool atLineStart = true)
        {
            return HtmlTextFormatter.KeepSpaces(HtmlTextFormatter.EncodeHtml(text), atLineStart);
        }

        /// <summary>
        /// The leading rewrite applies only when atLineStart is true and the text begins with the
        /// StringTable 3272 string. It is done through StringHelpers.ReplaceFirst from index 0. The
        /// 90524 replacement then applies to the whole string in every case.
        /// </summary>
        private static string KeepSpaces(this object text, bool atLineStart)
        {
            if (atLineStart && ((string)text).StartsWith(StringTable.Get(3272)))
            {
                text = StringHelpers.ReplaceFirst(text, StringTable.Get(3272), StringTable.Get(320554), 0);
            }
            return ((string)text).Replace(StringTable.Get(90524), StringTable.Get(320570)).Replace(StringTable.Get(90524), StringTable.Get(320570));
        }

        /// <summary>
        /// Runs a longer replacement chain than EncodeHtml, with a different first step and one key
        /// removed outright, then KeepSpaces. The input is cast straight to string, so non-string
        /// input throws InvalidCastException and null throws on the first Replace.
        /// </summary>
        public static string ToHtmlEntities(object text, bool atLineStart = true)
        {
            return HtmlTextFormatter.KeepSpaces(((string)text).Replace(StringTable.Get(29814), StringTable.Get(220920)).Replace(StringTable.Get(32352), StringTable.Get(320478)).Replace(StringTable.Get(83566), StringTable.Get(320492)).Replace(StringTable.Get(83580), StringTable.Get(320504)).Replace(StringTable.Get(38276), StringTable.Get(320516)).Replace(StringTable.Get(45324), StringTable.Get(319086)).Replace(StringTable.Get(2700), StringTable.Get(319086)).Replace(StringTable.Get(7580), "").Replace(StringTable.Get(320460), StringTable.Get(320588)).Replace(StringTable.Get(33078), StringTable.Get(320532)).Replace(StringTable.Get(320602), StringTable.Get(320608)).Replace(StringTable.Get(320628), StringTable.Get(320634)).Replace(StringTable.Get(320654), StringTable.Get(320660)).Replace(StringTable.Get(320680), StringTable.Get(320686)).Replace(StringTable.Get(320706), StringTable.Get(320712)).Replace(StringTable.Get(320732), StringTable.Get(320738)).Replace(StringTable.Get(320758), StringTable.Get(320764)).Replace(StringTable.Get(320784), StringTable.Get(320790)).Replace(StringTable.Get(320810), StringTable.Get(320816)).Replace(StringTable.Get(320548), StringTable.Get(320836)).Replace(StringTable.Get(320856), StringTable.Get(320862)).Replace(StringTable.Get(320882), StringTable.Get(320888)).Replace(StringTable.Get(320908), StringTable.Get(320914)).Replace(StringTable.Get(320934), StringTable.Get(320940)).Replace(StringTable.Get(320960), StringTable.Get(320966)).Replace(StringTable.Get(320986), StringTable.Get(320992)).Replace(StringTable.Get(321012), StringTable.Get(321018)).Replace(StringTable.Get(321038), StringTable.Get(321044)).Replace(StringTable.Get(321064), StringTable.Get(321070)).Replace(StringTable.Get(321090), StringTable.Get(321096)).Replace(StringTable.Get(321116), StringTable.Get(321122)).Replace(StringTable.Get(321142), StringTable.Get(321148)).Replace(StringTable.Get(321168), StringTable.Get(321174)).Replace(StringTable.Get(321194), StringTable.Get(321200)).Replace(StringTable.Get(321220), StringTable.Get(321226)).Replace(StringTable.Get(321246), StringTable.Get(321252)).Replace(StringTable.Get(321272), StringTable.Get(321278)).Replace(StringTable.Get(321298), StringTable.Get(321304)).Replace(StringTable.Get(321324), StringTable.Get(321330)).Replace(StringTable.Get(321350), StringTable.Get(321356)), atLineStart);
        }

        /// <summary>
        /// Edits go to the object Clone returns, so Normalize, the placeholder text and the per-run
        /// resolver and filter settings in AppendRun are not applied to the argument.
        /// </summary>
        public static string ParagraphsToHtml(this object text, object context, IStyle baseStyle = null, bool withLinks = false, bool withEntities = false)
        {
            text = ((RichDocument)text).Clone();
            ((RichDocument)text).Normalize();
            // The paragraph font size is computed only when the document has a single style or no
            // base style is given; otherwise the size comes from SetAllFrom.
            bool setFontSize = RichTextChecks.IsSingleStyle(text) || baseStyle == null;
            StringBuilder stringBuilder = new StringBuilder();
            int listLevel = 0;
            foreach (Paragraph paragraph in ((RichDocument)text).Paragraphs)
            {
                ListInfo listInfo = paragraph.ListInfo;
                HtmlTextFormatter.MoveToListLevel(ref listLevel, listInfo, stringBuilder);
                // An empty paragraph in a non-empty document gets placeholder text, so it still
                // produces a run and visible output.
                if (paragraph.IsEmpty() && !((RichDocument)text).IsEmpty())
                {
                    paragraph.EnsureRun().Text = StringTable.Get(2700);
                }
                RichStyle richStyle = new RichStyle(StringTable.Get(321376), false);
                richStyle.SetAllFrom(paragraph, baseStyle);
                if (setFontSize)
                {
                    // With zero line spacing the smallest run size wins, otherwise the mean: runs
                    // of 10, 12 and 14 give 10 or 12.
                    if (paragraph.LineSpacing == 0.0)
                    {
                        richStyle.FontSize = Sequences.Min<Run, double>(paragraph.GetRuns(), run => run.Size);
                    }
                    else
                    {
                        richStyle.FontSize = Sequences.Average<Run, double>(paragraph.GetRuns(), run => run.Size);
                    }
                }
                string css = HtmlTextFormatter.GetCss(richStyle, context, false);
                // Opening and closing markup are chosen by the same IndentLevel test, so list
                // items and plain paragraphs always close with their matching text.
                if (listInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(StringTable.Get(321412) + css + StringTable.Get(321438));
                }
                else if (StringHelpers.HasText(css))
                {
                    stringBuilder.AppendFormat(StringTable.Get(321446), css);
                }
                else
                {
                    stringBuilder.Append(StringTable.Get(321480));
                }
                // Only the first emitted run is treated as line start; skipped empty inlines leave
                // the flag set.
                bool isFirst = true;
                // PushStyle returns null without a base style, and a using block accepts null, so
                // there is nothing to undo in that case.
                using (HtmlTextFormatter.PushStyle(baseStyle, richStyle))
                {
                    foreach (Inline inline in paragraph.Inlines)
                    {
                        if (inline.IsEmpty())
                        {
                            continue;
                        }
                        Run run = inline as Run;
                        if (run != null)
                        {
                            HtmlTextFormatter.AppendRun(stringBuilder, run, context, withEntities, baseStyle, isFirst);
                            isFirst = false;
                            continue;
                        }
                        Span span = inline as Span;
                        if (span == null)
                        {
                            continue;
                        }
                        // Without withLinks a fixed StringTable opener stands in for the span's
                        // own tag, and the same closer follows either way.
                        stringBuilder.Append(withLinks ? SpanHtml.OpenTag(span, context) : StringTable.Get(144790));
                        foreach (Inline child in span.Inlines)
                        {
                            // Span children must be Runs; any other Inline throws
                            // InvalidCastException.
                            HtmlTextFormatter.AppendRun(stringBuilder, (Run)child, context, withEntities, baseStyle, isFirst);
                            isFirst = false;
                        }
                        stringBuilder.Append(StringTable.Get(144800));
                    }
                }
                stringBuilder.Append(listInfo.IndentLevel == 0 ? StringTable.Get(321504) : StringTable.Get(321490));
            }
            // Closes whatever nesting the last paragraph left open.
            HtmlTextFormatter.CloseListLevels(listLevel, stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// level carries the current depth across paragraphs. Moving from 0 to 2 appends two
        /// openers, and a later paragraph at 0 appends two closers, leaving level equal to the
        /// paragraph's IndentLevel.
        /// </summary>
        private static void MoveToListLevel(ref int level, ListInfo listInfo, object builder)
        {
            while (level < listInfo.IndentLevel)
            {
                level++;
                ((StringBuilder)builder).Append(StringTable.Get(321516));
            }
            if (level > 0)
            {
                while (level > listInfo.IndentLevel)
                {
                    level--;
                    ((StringBuilder)builder).Append(StringTable.Get(321528));
                }
            }
        }

        private static void CloseListLevels(int level, object builder)
        {
            while (level > 0)
            {
                level--;
                ((StringBuilder)builder).Append(StringTable.Get(321528));
            }
        }

        /// <summary>
        /// Puts the paragraph style at position 0 of the base style for the duration of the using
        /// block, and the returned action removes it again. It clears Underline and Strikethrough
        /// on the pushed properties when the base style already sets them.
        /// </summary>
        private static IDisposable PushStyle(this object style, object properties)
        {
            IStyle baseStyle = (IStyle)style;
            if (baseStyle == null)
            {
                return null;
            }
            if (baseStyle.Underline)
            {
                ((StyleProperties)properties).Underline = false;
            }
            if (baseStyle.Strikethrough)
            {
                ((StyleProperties)properties).Strikethrough = false;
            }
            baseStyle.Insert(0, (StyleProperties)properties);
            return new DisposableAction(() => baseStyle.RemoveAt(0), null);
        }

        /// <summary>
        /// Sets the run's style resolver from the context (null context gives null) and filters it
        /// by the base style, which may carry a pushed paragraph layer. It then writes the CSS
        /// fragment and the encoded text through one format string; an empty CSS string adds no
        /// fragment.
        /// </summary>
        private static void AppendRun(this object builder, object run, object context, bool withEntities, object style, bool atLineStart)
        {
            ((Run)run).SetStyleResolver(context == null ? null : ((RenderContext)context).GetStyleResolver());
            ((Run)run).Filter = (IStyle)style;
            string css = HtmlTextFormatter.GetCss(run, context, true);
            string text2;
            if (!StringHelpers.HasText(css))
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
                text3 = HtmlTextFormatter.ToHtmlEntities(((Inline)run).Text, atLineStart);
            }
            else
            {
                text3 = HtmlTextFormatter.ToHtmlText(((Inline)run).Text, atLineStart);
            }
            ((StringBuilder)builder).AppendFormat(StringTable.Get(321542), text2, text3);
        }

        /// <summary>
        /// isRun is passed through to CssBuilder.FromStyle; the resulting property map is flattened
        /// by ToCss.
        /// </summary>
        private static string GetCss(this object source, object context, bool isRun = false)
        {
            return HtmlTextFormatter.ToCss(CssBuilder.FromStyle(source, context, false, null, isRun));
        }

        /// <summary>
        /// Same structure as ParagraphsToHtml, but the CSS is built from paragraph and run
        /// dictionaries. The first run with non-zero length supplies paragraph-level properties, so
        /// runs after it only add their own CSS from FromRun relative to it.
        /// </summary>
        public static string RichTextToHtml(this object text, object context)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int listLevel = 0;
            foreach (TextParagraph paragraph in ((RichText)text).Paragraphs)
            {
                ListInfo listInfo = paragraph.ListInfo;
                HtmlTextFormatter.MoveToListLevel(ref listLevel, listInfo, stringBuilder);
                double fontSize;
                if (paragraph.LineSpacing == 0.0)
                {
                    fontSize = Sequences.Min<TextRun, double>(paragraph.Runs, run => run.Size);
                }
                else
                {
                    fontSize = Sequences.Average<TextRun, double>(paragraph.Runs, run => run.Size);
                }
                Dictionary<string, string> dictionary = CssBuilder.FromParagraph(paragraph);
                // Overwrites whatever font size FromParagraph produced with the min or average
                // computed above.
                dictionary[StringTable.Get(314214)] = CssBuilder.FontSize(fontSize, null);
                TextRun firstRun = Sequences.FirstOrDefault<TextRun>(paragraph.Runs, run => run.Length != 0);
                if (firstRun != null)
                {
                    // Merges the first run's properties into the paragraph CSS after the font
                    // size, so its entries are applied last.
                    Sequences.SetAll<string, string>(dictionary, CssBuilder.FromRun(firstRun, null, fontSize));
                }
                string css = HtmlTextFormatter.ToCss(dictionary);
                if (listInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(StringTable.Get(321412) + css + StringTable.Get(321438));
                }
                else if (StringHelpers.HasText(css))
                {
                    stringBuilder.AppendFormat(StringTable.Get(321446), css);
                }
                else
                {
                    stringBuilder.Append(StringTable.Get(321480));
                }
                bool isFirst = true;
                foreach (TextRun run in paragraph.Runs)
                {
                    if (run.Length == 0)
                    {
                        continue;
                    }
                    // The first emitted run is firstRun itself (both skip zero-length runs), whose
                    // CSS is already on the paragraph, so it gets no own fragment.
                    string runCss = isFirst ? "" : HtmlTextFormatter.ToCss(CssBuilder.FromRun(run, firstRun, fontSize));
                    string arg;
                    if (!StringHelpers.HasText(runCss))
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
                // A paragraph of length zero with no emitted run still gets placeholder content,
                // so it is not written as an empty wrapper.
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
        /// Each property becomes key, separator and value, followed by a terminator, in the
        /// dictionary's enumeration order. Callers test the result with HasText to decide whether
        /// to emit a style fragment.
        /// </summary>
        private static string ToCss(Dictionary<string, string> styles)
        {
            return Sequences.ConcatAll<KeyValuePair<string, string>>(styles, prop => prop.Key + StringTable.Get(162) + prop.Value + StringTable.Get(210826));
        }
    }
}
