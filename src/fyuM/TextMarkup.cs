/*
 * Turns strings into lowercase names and escaped text, and turns rich-text paragraphs into markup
 * strings. ToSafeName rewrites a string through regex tables and character substitution;
 * ToIdentifier also makes the result pass a start check. Escaping is done by chained string
 * replacements, and FinishEscape adds a rule that applies only to the leading run of a paragraph.
 * DocumentToMarkup and TextBlockToMarkup work the same way for each paragraph: SyncListLevel opens
 * or closes list wrappers to match the indent level, an opening carries the joined style text,
 * each nonempty run is escaped and appended, and CloseLists closes any wrappers still open. The
 * shared state is the static regexes, built once, and the base-style stack that PushBaseStyle
 * changes while DocumentToMarkup runs.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace fyuM
{
    public static class TextMarkup
    {
        /// <summary>
        /// Builds every regex once per process, so the name helpers never recompile patterns per
        /// call. IdentifierStart, Separators and PrefixedName ignore case; the NamePatterns regexes
        /// are case-sensitive.
        /// </summary>
        static TextMarkup()
        {
            // Checked by ToIdentifier after ToSafeName has run; a name that fails the match gets
            // the fixed prefix string.
            IdentifierStart = new Regex(lLQ0.ELQe.ULf1(329412), RegexOptions.IgnoreCase);
            // Every match is replaced by the same string ToIdentifier uses as its prefix, which
            // gives the candidate result of ToSafeName.
            Separators = new Regex(lLQ0.ELQe.ULf1(329430), RegexOptions.IgnoreCase);
            // The key is the replacement text and the value is the pattern it replaces. This is
            // the reverse of a lookup table, so a maintainer adding an entry must put the
            // replacement first.
            NamePatterns = new Dictionary<string, Regex>
            {
                { lLQ0.ELQe.ULf1(288158), new Regex(lLQ0.ELQe.ULf1(329456)) },
                { lLQ0.ELQe.ULf1(32292), new Regex(lLQ0.ELQe.ULf1(329474)) },
                { lLQ0.ELQe.ULf1(329492), new Regex(lLQ0.ELQe.ULf1(329498)) },
                { lLQ0.ELQe.ULf1(329514), new Regex(lLQ0.ELQe.ULf1(329520)) },
                { lLQ0.ELQe.ULf1(329536), new Regex(lLQ0.ELQe.ULf1(329542)) },
                { lLQ0.ELQe.ULf1(277852), new Regex(lLQ0.ELQe.ULf1(329558)) },
                { lLQ0.ELQe.ULf1(329574), new Regex(lLQ0.ELQe.ULf1(329580)) },
                { lLQ0.ELQe.ULf1(229530), new Regex(lLQ0.ELQe.ULf1(329598)) },
                { lLQ0.ELQe.ULf1(329616), new Regex(lLQ0.ELQe.ULf1(329622)) },
                { lLQ0.ELQe.ULf1(277834), new Regex(lLQ0.ELQe.ULf1(329638)) },
                { lLQ0.ELQe.ULf1(30630), new Regex(lLQ0.ELQe.ULf1(329654)) },
                { lLQ0.ELQe.ULf1(79918), new Regex(lLQ0.ELQe.ULf1(329666)) },
                { lLQ0.ELQe.ULf1(48948), new Regex(lLQ0.ELQe.ULf1(329678)) },
                { lLQ0.ELQe.ULf1(73842), new Regex(lLQ0.ELQe.ULf1(329688)) }
            };
            // A name matching this gets the prefix and returns at once, skipping every later
            // rewrite, including lowercasing.
            PrefixedName = new Regex(lLQ0.ELQe.ULf1(329698), RegexOptions.IgnoreCase);
        }

        private static readonly Regex IdentifierStart;
        private static readonly Regex Separators;
        private static readonly Dictionary<string, Regex> NamePatterns;
        private static readonly Regex PrefixedName;

        public static string ToIdentifier(object value)
        {
            // ToSafeName casts its argument to string, so a non-string value throws
            // InvalidCastException before the start check is reached.
            string name = ToSafeName(value);
            // The prefix is added only when the safe name fails the start pattern; a name that
            // already passes is returned unchanged.
            if (!IdentifierStart.IsMatch(name))
            {
                return string.Concat(lLQ0.ELQe.ULf1(67674), name);
            }
            return name;
        }

        public static string ToSafeName(object value)
        {
            string name = (string)value;
            // This early return keeps the caller's original casing, unlike every other path here,
            // which ends in ToLowerInvariant.
            if (PrefixedName.IsMatch(name))
            {
                return string.Concat(lLQ0.ELQe.ULf1(67674), name);
            }
            // Each replacement runs on the output of the previous one, so a later pattern can
            // match text produced by an earlier replacement.
            foreach (KeyValuePair<string, Regex> keyValuePair in NamePatterns)
            {
                name = keyValuePair.Value.Replace(name, keyValuePair.Key);
            }
            // The separator-replaced text is only a candidate; it is used when fewer than half of
            // its characters are underscores.
            string text = Separators.Replace(name, lLQ0.ELQe.ULf1(67674));
            char[] array = text.ToCharArray();
            // Integer division sets the threshold: text of length 10 with 4 underscores gives 4 <
            // 5 and returns the candidate, while length 9 with 4 underscores gives 4 < 4, which is
            // false, so the fallback below runs.
            if (Enumerable.Count<char>(array, (char ch) => ch == '_') < text.Length / 2)
            {
                return text.ToLowerInvariant();
            }
            // The fallback works on name, the pattern-replaced string before separator
            // replacement, not on the rejected candidate text.
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            for (int i = 0; i < invalidFileNameChars.Length; i++)
            {
                char newChar = invalidFileNameChars[i];
                name = name.Replace(newChar, '_');
            }
            // Each listed string is swapped for the prefix string in turn, so the replacements
            // apply in the order written.
            name = name
                .Replace(lLQ0.ELQe.ULf1(52480), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(21124), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(3272), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(92130), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(1512), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(33200), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(328232), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(18342), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(267464), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(31118), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(209354), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(328238), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(44670), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(45470), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(215902), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(79126), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(80964), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(291128), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(328244), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(44724), lLQ0.ELQe.ULf1(67674))
                .Replace(lLQ0.ELQe.ULf1(44902), lLQ0.ELQe.ULf1(67674));
            return name.ToLowerInvariant();
        }

        // The names below are the ones the A-build callers use; each forwards to the readable member.
        public static string Kyuq(object value) { return ToIdentifier(value); }

        public static string tyuL(object value) { return ToSafeName(value); }

        public static string xyuF(object value) { return EscapeText(value); }

        public static string Qyus(object value, bool isFirst) { return EscapeContent(value, isFirst); }

        /// <summary>
        /// NormalizeNewLines runs first, so the newline-related replacements later in the chain see
        /// one consistent line-ending form. Order matters in the chain, because a replacement whose
        /// output contains a later pattern would be rewritten again.
        /// </summary>
        public static string EscapeText(this object value)
        {
            return EVXj.StringExtensions.NormalizeNewLines(value)
                .Replace(lLQ0.ELQe.ULf1(31118), lLQ0.ELQe.ULf1(328250))
                .Replace(lLQ0.ELQe.ULf1(82650), lLQ0.ELQe.ULf1(328264))
                .Replace(lLQ0.ELQe.ULf1(82664), lLQ0.ELQe.ULf1(328276))
                .Replace(lLQ0.ELQe.ULf1(37130), lLQ0.ELQe.ULf1(328288))
                .Replace(lLQ0.ELQe.ULf1(31852), lLQ0.ELQe.ULf1(328304))
                .Replace(lLQ0.ELQe.ULf1(2700), lLQ0.ELQe.ULf1(326858))
                .Replace(lLQ0.ELQe.ULf1(328320), lLQ0.ELQe.ULf1(326858));
        }

        /// <summary>
        /// Plain escaping plus the leading-run rule; callers pass isFirst as false for every run
        /// after the first in a paragraph.
        /// </summary>
        public static string EscapeContent(this object value, bool isFirst = true)
        {
            return FinishEscape(EscapeText(value), isFirst);
        }

        /// <summary>
        /// The leading-string rewrite is applied only when isFirst is true and the text begins with
        /// that string. Only the first occurrence is replaced, starting at index 0, so matches
        /// deeper in the text are left alone.
        /// </summary>
        private static string FinishEscape(this object value, bool isFirst)
        {
            string text = (string)value;
            if (isFirst && text.StartsWith(lLQ0.ELQe.ULf1(3272)))
            {
                text = EVXj.StringExtensions.ReplaceFirst(text, lLQ0.ELQe.ULf1(3272), lLQ0.ELQe.ULf1(328326), 0);
            }
            return text
                .Replace(lLQ0.ELQe.ULf1(89608), lLQ0.ELQe.ULf1(328342))
                .Replace(lLQ0.ELQe.ULf1(89608), lLQ0.ELQe.ULf1(328342));
        }

        /// <summary>
        /// Unlike EscapeContent, this path does not normalize newlines. It uses its own longer
        /// replacement chain, which includes one pattern removed outright, before the shared
        /// FinishEscape step.
        /// </summary>
        public static string EscapeRawContent(object value, bool isFirst = true)
        {
            return FinishEscape(((string)value)
                .Replace(lLQ0.ELQe.ULf1(28650), lLQ0.ELQe.ULf1(226216))
                .Replace(lLQ0.ELQe.ULf1(31118), lLQ0.ELQe.ULf1(328250))
                .Replace(lLQ0.ELQe.ULf1(82650), lLQ0.ELQe.ULf1(328264))
                .Replace(lLQ0.ELQe.ULf1(82664), lLQ0.ELQe.ULf1(328276))
                .Replace(lLQ0.ELQe.ULf1(37130), lLQ0.ELQe.ULf1(328288))
                .Replace(lLQ0.ELQe.ULf1(44076), lLQ0.ELQe.ULf1(326858))
                .Replace(lLQ0.ELQe.ULf1(2700), lLQ0.ELQe.ULf1(326858))
                .Replace(lLQ0.ELQe.ULf1(7670), "")
                .Replace(lLQ0.ELQe.ULf1(328232), lLQ0.ELQe.ULf1(328360))
                .Replace(lLQ0.ELQe.ULf1(31852), lLQ0.ELQe.ULf1(328304))
                .Replace(lLQ0.ELQe.ULf1(328374), lLQ0.ELQe.ULf1(328380))
                .Replace(lLQ0.ELQe.ULf1(328400), lLQ0.ELQe.ULf1(328406))
                .Replace(lLQ0.ELQe.ULf1(328426), lLQ0.ELQe.ULf1(328432))
                .Replace(lLQ0.ELQe.ULf1(328452), lLQ0.ELQe.ULf1(328458))
                .Replace(lLQ0.ELQe.ULf1(328478), lLQ0.ELQe.ULf1(328484))
                .Replace(lLQ0.ELQe.ULf1(328504), lLQ0.ELQe.ULf1(328510))
                .Replace(lLQ0.ELQe.ULf1(328530), lLQ0.ELQe.ULf1(328536))
                .Replace(lLQ0.ELQe.ULf1(328556), lLQ0.ELQe.ULf1(328562))
                .Replace(lLQ0.ELQe.ULf1(328582), lLQ0.ELQe.ULf1(328588))
                .Replace(lLQ0.ELQe.ULf1(328320), lLQ0.ELQe.ULf1(328608))
                .Replace(lLQ0.ELQe.ULf1(328628), lLQ0.ELQe.ULf1(328634))
                .Replace(lLQ0.ELQe.ULf1(328654), lLQ0.ELQe.ULf1(328660))
                .Replace(lLQ0.ELQe.ULf1(328680), lLQ0.ELQe.ULf1(328686))
                .Replace(lLQ0.ELQe.ULf1(328706), lLQ0.ELQe.ULf1(328712))
                .Replace(lLQ0.ELQe.ULf1(328732), lLQ0.ELQe.ULf1(328738))
                .Replace(lLQ0.ELQe.ULf1(328758), lLQ0.ELQe.ULf1(328764))
                .Replace(lLQ0.ELQe.ULf1(328784), lLQ0.ELQe.ULf1(328790))
                .Replace(lLQ0.ELQe.ULf1(328810), lLQ0.ELQe.ULf1(328816))
                .Replace(lLQ0.ELQe.ULf1(328836), lLQ0.ELQe.ULf1(328842))
                .Replace(lLQ0.ELQe.ULf1(328862), lLQ0.ELQe.ULf1(328868))
                .Replace(lLQ0.ELQe.ULf1(328888), lLQ0.ELQe.ULf1(328894))
                .Replace(lLQ0.ELQe.ULf1(328914), lLQ0.ELQe.ULf1(328920))
                .Replace(lLQ0.ELQe.ULf1(328940), lLQ0.ELQe.ULf1(328946))
                .Replace(lLQ0.ELQe.ULf1(328966), lLQ0.ELQe.ULf1(328972))
                .Replace(lLQ0.ELQe.ULf1(328992), lLQ0.ELQe.ULf1(328998))
                .Replace(lLQ0.ELQe.ULf1(329018), lLQ0.ELQe.ULf1(329024))
                .Replace(lLQ0.ELQe.ULf1(329044), lLQ0.ELQe.ULf1(329050))
                .Replace(lLQ0.ELQe.ULf1(329070), lLQ0.ELQe.ULf1(329076))
                .Replace(lLQ0.ELQe.ULf1(329096), lLQ0.ELQe.ULf1(329102))
                .Replace(lLQ0.ELQe.ULf1(329122), lLQ0.ELQe.ULf1(329128)), isFirst);
        }

        /// <summary>
        /// document is replaced by the result of t170 before use, so every later call acts on that
        /// object and not on the argument as passed. Run font sizes are used whenever q1at reports
        /// true or no base styles are supplied.
        /// </summary>
        public static string DocumentToMarkup(this object document, object context, gAg0.QAge baseStyles = null, bool expandGroups = false, bool raw = false)
        {
            document = ((c17M.P17A)document).t170();
            c17M.P17A paragraphs = (c17M.P17A)document;
            paragraphs.y17S();
            bool useRunFontSize = X1aG.H1a3.q1at(paragraphs) || baseStyles == null;
            StringBuilder stringBuilder = new StringBuilder();
            int indentAttrUpdateLevel = 0;
            // indentAttrUpdateLevel counts the list wrappers that are open; SyncListLevel and
            // CloseLists keep it equal to the number of openings written minus closings.
            foreach (M1kH.V1k9 paragraph in paragraphs.Paragraphs)
            {
                DAAo.LAAh listInfo = paragraph.ListInfo;
                SyncListLevel(ref indentAttrUpdateLevel, listInfo, stringBuilder);
                // An empty paragraph inside a nonempty document gets fixed text, so it still
                // yields a visible run instead of an empty element.
                if (paragraph.IsEmpty() && !paragraphs.IsEmpty())
                {
                    paragraph.oL56().Text = lLQ0.ELQe.ULf1(2700);
                }
                iO8F.FilledTextStyle paragraphStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(329148), false);
                paragraphStyle.YO89(paragraph, baseStyles);
                // The aggregate over run sizes depends on line spacing: NVCk when LineSpacing is
                // exactly 0.0, IVC2 otherwise, the same choice TextBlockToMarkup makes.
                if (useRunFontSize)
                {
                    if (paragraph.LineSpacing == 0.0)
                    {
                        paragraphStyle.FontSize = eVaz.mVap.NVCk<Y1ko.g1kh, double>(paragraph.YL5R(), run => run.Size);
                    }
                    else
                    {
                        paragraphStyle.FontSize = eVaz.mVap.IVC2<Y1ko.g1kh, double>(paragraph.YL5R(), run => run.Size);
                    }
                }
                string styleText = GetStyle(paragraphStyle, context, false);
                // List items always use the list opening with the style text inside it, even when
                // that text is empty. Outside lists, an empty style falls back to the bare
                // opening.
                if (listInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(string.Concat(lLQ0.ELQe.ULf1(329184), styleText, lLQ0.ELQe.ULf1(329210)));
                }
                else if (EVXj.StringExtensions.IsNotNullOrEmpty(styleText))
                {
                    stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(329218), styleText);
                }
                else
                {
                    stringBuilder.Append(lLQ0.ELQe.ULf1(329252));
                }
                bool isFirst = true;
                // A using statement with a null resource skips Dispose, so a null return from
                // PushBaseStyle when no base styles exist needs no special case. The paragraph
                // style stays on top of the stack while its runs render.
                using (PushBaseStyle(baseStyles, paragraphStyle))
                {
                    foreach (J1aX.q1aW inline in paragraph.Inlines)
                    {
                        if (inline.IsEmpty())
                        {
                            continue;
                        }
                        // Only the first appended run, whether on its own or inside a group, gets
                        // isFirst true, so FinishEscape's leading rule fires at most once per
                        // paragraph.
                        Y1ko.g1kh run = inline as Y1ko.g1kh;
                        if (run != null)
                        {
                            AppendRun(stringBuilder, run, context, raw, baseStyles, isFirst);
                            isFirst = false;
                            continue;
                        }
                        g1kx.e1az group = inline as g1kx.e1az;
                        if (group != null)
                        {
                            // A group opens either with the text qyKX builds or with a fixed
                            // string, and always closes with the same fixed string. Every child is
                            // cast to the run type, so a non-run child throws
                            // InvalidCastException.
                            stringBuilder.Append(expandGroups ? zyup.Myu2.qyKX(group, context) : lLQ0.ELQe.ULf1(142850));
                            foreach (J1aX.q1aW child in group.Inlines)
                            {
                                AppendRun(stringBuilder, (Y1ko.g1kh)child, context, raw, baseStyles, isFirst);
                                isFirst = false;
                            }
                            stringBuilder.Append(lLQ0.ELQe.ULf1(142860));
                        }
                    }
                }
                // The closing matches the opening chosen above: the list form whenever IndentLevel
                // is not zero.
                stringBuilder.Append(listInfo.IndentLevel != 0 ? lLQ0.ELQe.ULf1(329262) : lLQ0.ELQe.ULf1(329276));
            }
            // Closes any lists still open after the last paragraph, so the output ends with every
            // wrapper balanced.
            CloseLists(indentAttrUpdateLevel, stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Moves level one step at a time and writes an opening or closing per step. For example,
        /// level 0 with a paragraph at indent 2 writes two openings; a following paragraph at
        /// indent 0 writes two closings.
        /// </summary>
        private static void SyncListLevel(ref int level, DAAo.LAAh listInfo, object builder)
        {
            while (level < listInfo.IndentLevel)
            {
                level++;
                ((StringBuilder)builder).Append(lLQ0.ELQe.ULf1(329288));
            }
            // Without this guard, a negative IndentLevel would push level below zero and write
            // closings that were never opened.
            if (level > 0)
            {
                while (listInfo.IndentLevel < level)
                {
                    level--;
                    ((StringBuilder)builder).Append(lLQ0.ELQe.ULf1(329300));
                }
            }
        }

        /// <summary>
        /// level is passed by value, so the caller's counter is left unchanged; the caller uses it
        /// only once, after its last paragraph.
        /// </summary>
        private static void CloseLists(int level, object builder)
        {
            while (level > 0)
            {
                ((StringBuilder)builder).Append(lLQ0.ELQe.ULf1(329300));
                level--;
            }
        }

        /// <summary>
        /// Changes the passed style: decorations already set in the base styles are turned off on
        /// it, so they are not applied a second time.
        /// </summary>
        private static IDisposable PushBaseStyle(this object baseStyles, object style)
        {
            gAg0.QAge styles = (gAg0.QAge)baseStyles;
            if (styles == null)
            {
                return null;
            }
            if (styles.Underline)
            {
                ((UO8i.zO8b)style).Underline = false;
            }
            if (styles.Strikethrough)
            {
                ((UO8i.zO8b)style).Strikethrough = false;
            }
            // The style goes to index 0, and disposing the returned object removes index 0. Nested
            // pushes must therefore be disposed in reverse order, or a different entry would be
            // removed.
            styles.Insert(0, (UO8i.zO8b)style);
            return new YVS5.dVSP(new rVaK.dVau(() => styles.RemoveAt(0)), null);
        }

        private static void AppendRun(this object builder, object run, object context, bool raw, object baseStyles, bool isFirst)
        {
            // A non-null context must be an HtmlOutputGenerator, or the cast throws; its
            // OutputStates go to the run before the run's style is computed.
            iA1F.HA1L contextStyle = context != null ? ((OutputGeneration.HtmlOutputGenerator)context).OutputStates : null;
            ((Y1ko.g1kh)run).L1kQ(contextStyle);
            ((Y1ko.g1kh)run).Filter = (gAg0.QAge)baseStyles;
            string style = GetStyle(run, context, true);
            // The attribute wrapper is added only when the style text is nonempty, so a run
            // without style gets an empty first format argument.
            string styleAttr = !EVXj.StringExtensions.IsNotNullOrEmpty(style) ? "" : string.Concat(lLQ0.ELQe.ULf1(329356), style, lLQ0.ELQe.ULf1(37130));
            string content = raw
                ? EscapeRawContent(((J1aX.q1aW)run).Text, isFirst)
                : EscapeContent(((J1aX.q1aW)run).Text, isFirst);
            ((StringBuilder)builder).AppendFormat(lLQ0.ELQe.ULf1(329314), styleAttr, content);
        }

        /// <summary>
        /// ByWt builds the property dictionary for the source; inline is true for runs and false
        /// for paragraph styles.
        /// </summary>
        private static string GetStyle(this object source, object context, bool inline = false)
        {
            return JoinStyle(PyWO.gyWU.ByWt(source, context, false, null, inline));
        }


        /// <summary>
        /// Produces the same markup shape as DocumentToMarkup for a CompositeTextSpan. Styles come
        /// from run and paragraph dictionaries instead of a base-style stack, and no groups or raw
        /// escaping are involved.
        /// </summary>
        public static string TextBlockToMarkup(this object textBlock, object context)
        {
            int indentAttrUpdateLevel = 0;

            StringBuilder stringBuilder = new StringBuilder();
            foreach (u1Df.v1DQ paragraph in ((T1Db.CompositeTextSpan)textBlock).Paragraphs)
            {
                DAAo.LAAh atrListInfo = paragraph.ListInfo;
                SyncListLevel(ref indentAttrUpdateLevel, atrListInfo, stringBuilder);

                double fontSize;

                if (paragraph.LineSpacing != 0.0)
                {
                    fontSize = eVaz.mVap.IVC2<S1C1.u1Cy, double>(paragraph.j1D2, run => run.Size);
                }
                else
                {
                    fontSize = eVaz.mVap.NVCk<S1C1.u1Cy, double>(paragraph.j1D2, run => run.Size);
                }

                Dictionary<string, string> dictionary = PyWO.gyWU.OyWo(paragraph);
                // The computed font size overwrites any font entry OyWo placed under the same key.
                dictionary[lLQ0.ELQe.ULf1(321986)] = PyWO.gyWU.wyWq(fontSize, null);
                // The run picked here has nonzero length; its style entries are merged into the
                // paragraph style, and it is the reference for later runs' styles.
                S1C1.u1Cy firstRun = eVaz.mVap.vV7G<S1C1.u1Cy>(paragraph.j1D2, run => run.Length != 0);
                if (firstRun != null)
                {
                    eVaz.mVap.QV6r<string, string>(dictionary, PyWO.gyWU.dyWm(firstRun, null, fontSize));
                }
                string paragraphStyle = JoinStyle(dictionary);

                if (atrListInfo.IndentLevel > 0)
                {
                    stringBuilder.Append(string.Concat(lLQ0.ELQe.ULf1(329184), paragraphStyle, lLQ0.ELQe.ULf1(329210)));
                }
                else if (EVXj.StringExtensions.IsNotNullOrEmpty(paragraphStyle))
                {
                    stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(329218), paragraphStyle);
                }
                else
                {
                    stringBuilder.Append(lLQ0.ELQe.ULf1(329252));
                }

                bool flag = true;
                foreach (S1C1.u1Cy run in paragraph.j1D2)
                {
                    if (run.Length == 0)
                    {
                        continue;
                    }
                    // The first emitted run gets no style attribute, because its properties
                    // already sit in the paragraph style. Later runs get only what dyWm returns
                    // when compared against firstRun and the font size.
                    string str = flag ? "" : JoinStyle(PyWO.gyWU.dyWm(run, firstRun, fontSize));
                    string styleAttr;
                    if (EVXj.StringExtensions.IsNotNullOrEmpty(str))
                    {
                        styleAttr = string.Concat(lLQ0.ELQe.ULf1(329356), str, lLQ0.ELQe.ULf1(37130));
                    }
                    else
                    {
                        styleAttr = "";
                    }
                    stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(329314), styleAttr, EscapeContent(run.Text, flag));
                    flag = false;
                }
                // When no run was emitted and the paragraph has length 0, a placeholder with the
                // fixed text is written, so an empty paragraph still has content. A paragraph
                // whose runs all have length 0 but whose own length is nonzero gets nothing.
                if (flag && paragraph.Length == 0)
                {
                    stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(329376), EscapeContent(lLQ0.ELQe.ULf1(2700), true));
                }
                stringBuilder.Append(atrListInfo.IndentLevel != 0 ? lLQ0.ELQe.ULf1(329262) : lLQ0.ELQe.ULf1(329276));
            }
            CloseLists(indentAttrUpdateLevel, stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Each entry becomes key, separator, value and terminator strings, and yVCi combines the
        /// entries. Entry order follows the dictionary's enumeration.
        /// </summary>
        private static string JoinStyle(Dictionary<string, string> properties)
        {
            return eVaz.mVap.yVCi<KeyValuePair<string, string>>(properties, prop => prop.Key + lLQ0.ELQe.ULf1(162) + prop.Value + lLQ0.ELQe.ULf1(215902));
        }
    }
}
