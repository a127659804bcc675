/*
 * Static helpers over strings, taken mostly as object and cast to string, so a non-string argument
 * throws InvalidCastException and a null often fails on first use. They cover reading-direction
 * runs, line-break handling, emptiness tests, replace and substring helpers, size and number
 * formatting, and parsing. The regexes, the word-character categories and FormatCulture are static
 * state that the static constructor fills before any member runs. Formatting and parsing that pass
 * FormatCulture behave alike on every machine, while the string.Format calls without a provider
 * follow the current culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MelsaVan
{
    public static class StringExtensions
    {
        /// <summary>
        /// Shared by NormalizeLineBreaks and ReplaceLineBreaksWith, and public so other code can
        /// match breaks the same way.
        /// </summary>
        public static readonly Regex LineBreakRegex;
        /// <summary>
        /// Read only by Strip.
        /// </summary>
        private static readonly Regex StripRegex;
        /// <summary>
        /// Read only by Collapse.
        /// </summary>
        private static readonly Regex CollapseRegex;
        /// <summary>
        /// Filled in the static constructor with eight Unicode categories, and consulted by
        /// IsWordChar.
        /// </summary>
        private static readonly Jr9.brh<UnicodeCategory> WordCharCategories;
        /// <summary>
        /// Provider for FormatWith, the ToCultureString and ToUnitString overloads, and the three
        /// TryParse helpers.
        /// </summary>
        public static readonly CultureInfo FormatCulture;

        /// <summary>
        /// The cast runs at call time, but the runs are produced lazily, so a null string only
        /// fails once the result is enumerated.
        /// </summary>
        public static IEnumerable<ValueTypes.ValuePair<string, global::Quaratia.ReadingDirection>> SplitByReadingDirection(this object text)
        {
            string value = (string)text;
            return SplitByReadingDirectionRuns(value);
        }

        /// <summary>
        /// Starts in LeftToRight and appends each char to the current run; a switch yields the run
        /// so far, flips the direction and starts a new builder. Example, with QTv6 true only for y
        /// and jTvr false for both x and y: "xyx" gives ("x", LeftToRight), ("y", RightToLeft),
        /// ("x", LeftToRight).
        /// </summary>
        private static IEnumerable<ValueTypes.ValuePair<string, global::Quaratia.ReadingDirection>> SplitByReadingDirectionRuns(string value)
        {
            StringBuilder run = new StringBuilder();
            global::Quaratia.ReadingDirection direction = global::Quaratia.ReadingDirection.LeftToRight;
            foreach (char ch in value)
            {
                bool changes;
                // A left-to-right run ends at the first char for which QTv6 holds.
                if (direction == global::Quaratia.ReadingDirection.LeftToRight && OXB.yXo.QTv6(ch))
                {
                    changes = true;
                }
                else if (direction == global::Quaratia.ReadingDirection.RightToLeft)
                {
                    // A right-to-left run ends only on a char for which both QTv6 and jTvr are
                    // false, so chars passing jTvr stay in the current right-to-left run.
                    changes = !OXB.yXo.QTv6(ch) && !OXB.yXo.jTvr(ch);
                }
                else
                {
                    changes = false;
                }

                if (changes)
                {
                    // When the first char already causes a switch, the run is empty and is not
                    // yielded.
                    if (run.Length > 0)
                    {
                        yield return new ValueTypes.ValuePair<string, global::Quaratia.ReadingDirection>(run.ToString(), direction);
                    }
                    run = new StringBuilder();
                    direction = Toggle(direction);
                }
                run.Append(ch);
            }
            // The last run is yielded unconditionally, so an empty string yields a single ("",
            // LeftToRight) pair.
            yield return new ValueTypes.ValuePair<string, global::Quaratia.ReadingDirection>(run.ToString(), direction);
        }

        /// <summary>
        /// Skips chars for which jTvr holds and decides on the first remaining one: RightToLeft if
        /// QTv6 holds for it, otherwise LeftToRight. It returns null for an empty string or one
        /// made only of such skipped chars.
        /// </summary>
        public static global::Quaratia.ReadingDirection? DetectReadingDirection(this object text)
        {
            string value = (string)text;
            for (int i = 0; i < value.Length; i++)
            {
                if (OXB.yXo.jTvr(value[i]))
                {
                    continue;
                }
                return OXB.yXo.QTv6(value[i]) ? global::Quaratia.ReadingDirection.RightToLeft : global::Quaratia.ReadingDirection.LeftToRight;
            }
            return null;
        }

        /// <summary>
        /// Any value other than LeftToRight maps to LeftToRight.
        /// </summary>
        private static global::Quaratia.ReadingDirection Toggle(this global::Quaratia.ReadingDirection direction)
        {
            if (direction == global::Quaratia.ReadingDirection.LeftToRight)
            {
                return global::Quaratia.ReadingDirection.RightToLeft;
            }
            return global::Quaratia.ReadingDirection.LeftToRight;
        }

        public static string ReplaceLineBreaks(this object text)
        {
            // Normalising first means every break LineBreakRegex matches is turned into the
            // bJku(2700) text before that text is replaced with bJku(45324).
            return NormalizeLineBreaks(text).Replace(wxDc.FxDB.bJku(2700), wxDc.FxDB.bJku(45324));
        }

        public static string NormalizeLineBreaks(this object text)
        {
            // The only helper here that maps null to an empty result instead of failing.
            if (text == null)
            {
                text = "";
            }
            return LineBreakRegex.Replace((string)text, wxDc.FxDB.bJku(2700));
        }

        public static string ReplaceLineBreaksWith(this object text, string replacement = " ")
        {
            // After the regex pass, any remaining bJku(2700) text is replaced as well. A null text
            // throws ArgumentNullException from Regex.Replace.
            return LineBreakRegex.Replace((string)text, replacement).Replace(wxDc.FxDB.bJku(2700), replacement);
        }

        public static string CleanText(this object text)
        {
            // The second Replace runs on the output of the first and deletes its matches outright.
            return ((string)text).Replace(wxDc.FxDB.bJku(208620), wxDc.FxDB.bJku(216202)).Replace(wxDc.FxDB.bJku(216216), "");
        }

        public static string RemovePattern(this object text)
        {
            // Uses the static Regex.Replace with a pattern supplied per call, not one of the
            // stored fields.
            return Regex.Replace((string)text, wxDc.FxDB.bJku(216222), string.Empty);
        }

        public static string Strip(this object text)
        {
            return StripRegex.Replace((string)text, "");
        }

        public static string Collapse(this object text)
        {
            return CollapseRegex.Replace((string)text, wxDc.FxDB.bJku(68758));
        }

        /// <summary>
        /// True only for the single char '\r' or a two-char string equal to bJku(45324); any other
        /// length is false.
        /// </summary>
        public static bool IsLineBreak(this object text)
        {
            string value = (string)text;
            int length = value.Length;
            if (length == 1)
            {
                return value[0] == '\r';
            }
            if (length == 2)
            {
                return value == wxDc.FxDB.bJku(45324);
            }
            return false;
        }

        public static string OrIfEmpty(this object text, object fallback)
        {
            if (IsNotEmpty(text))
            {
                return (string)text;
            }
            // The fallback is returned as given, even when it is itself null or empty; IfEmptyUse
            // behaves identically.
            return (string)fallback;
        }

        public static string Truncate(this object text, int maxLength, bool keepEnd = false)
        {
            string value = (string)text;
            int length = value.Length;
            if (length <= maxLength)
            {
                return value;
            }
            // Three chars are given up and at least one is kept. Example: a 10-char text with
            // maxLength 8 keeps 5 chars; with maxLength 2 it keeps 1. The final length depends on
            // what the text from bJku(216230) or bJku(216246) adds through IT1i.
            maxLength = Math.Max(1, maxLength - 3);
            if (!keepEnd)
            {
                return hVv.VV2.IT1i(wxDc.FxDB.bJku(216230), new object[] { value.Substring(0, maxLength) });
            }
            // With keepEnd, the tail is kept: the last 5 of "abcdefghij" are "fghij".
            return hVv.VV2.IT1i(wxDc.FxDB.bJku(216246), new object[] { value.Substring(length - maxLength, maxLength) });
        }

        public static string WithSuffix(this object text, bool append = true)
        {
            // Null or empty text passes through without the suffix.
            if (!append || IsEmpty(text))
            {
                return (string)text;
            }
            return string.Concat((string)text, wxDc.FxDB.bJku(81886));
        }

        public static bool IsEmpty(this object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        public static bool IsNotEmpty(this object text)
        {
            return !string.IsNullOrEmpty((string)text);
        }

        public static bool HasContent(this object builder)
        {
            if (builder == null)
            {
                return false;
            }
            // A non-StringBuilder argument throws InvalidCastException.
            return ((StringBuilder)builder).Length > 0;
        }

        public static string IfEmptyUse(this object text, object fallback)
        {
            if (IsNotEmpty(text))
            {
                return (string)text;
            }
            return (string)fallback;
        }

        public static bool IsNotBlank(this object text)
        {
            return !string.IsNullOrWhiteSpace((string)text);
        }

        public static bool EqualsOrBothEmpty(this object text, object other)
        {
            // Null and "" count as equal; otherwise the comparison is ordinal ==.
            if (IsEmpty(text))
            {
                return IsEmpty(other);
            }
            return (string)text == (string)other;
        }

        public static bool IsAllWhiteSpace(this object text)
        {
            // An empty string gives true, because All is true on no elements.
            return ((IEnumerable<char>)text).All(char.IsWhiteSpace);
        }

        public static bool IsWordChar(this char ch)
        {
            // Covers letters, decimal digits, connector punctuation such as '_', and non-spacing
            // marks; the apostrophe is added separately.
            if (WordCharCategories.Contains(char.GetUnicodeCategory(ch)))
            {
                return true;
            }
            return ch == '\'';
        }

        public static bool Contains(this object text, object value, StringComparison comparison)
        {
            // An empty value is found at index 0, so it yields true.
            return ((string)text).IndexOf((string)value, comparison) >= 0;
        }

        public static string ConvertChars(this object text)
        {
            string value = (string)text;
            // Presized because xTvp maps each char to exactly one char, keeping the length.
            StringBuilder builder = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                builder.Append(OXB.yXo.xTvp(value[i]));
            }
            return builder.ToString();
        }

        public static string ReplaceFirst(this object text, object oldValue, object newValue, int startIndex = 0)
        {
            string value = (string)text;
            // Only an occurrence at or after startIndex is replaced. Example: "a-b-c" with "-" to
            // "+" and startIndex 2 finds index 3 and gives "a-b+c".
            int index = value.IndexOf((string)oldValue, startIndex, StringComparison.Ordinal);
            if (index < 0)
            {
                return value;
            }
            return string.Concat(value.Substring(0, index), (string)newValue, value.Substring(index + ((string)oldValue).Length));
        }

        public static string ReplaceLast(this object text, object oldValue, object newValue)
        {
            string value = (string)text;
            // Replaces the last ordinal occurrence: "a-b-c" becomes "a-b+c".
            int index = value.LastIndexOf((string)oldValue, StringComparison.Ordinal);
            if (index < 0)
            {
                return value;
            }
            return string.Concat(value.Substring(0, index), (string)newValue, value.Substring(index + ((string)oldValue).Length));
        }

        public static string ReplaceAt(this object text, int index, int length, object replacement)
        {
            string value = (string)text;
            // There are no bounds checks; Substring throws ArgumentOutOfRangeException when index
            // + length passes the end.
            return string.Concat(value.Substring(0, index), (string)replacement, value.Substring(index + length));
        }

        public static string SubstringFrom(this object text, long startIndex)
        {
            // The long index is cast to int, so callers must keep it within int range.
            return ((string)text).Substring((int)startIndex);
        }

        public static string SubstringRange(this object text, long startIndex, long length)
        {
            return ((string)text).Substring((int)startIndex, (int)length);
        }

        public static string First(this object text, int count)
        {
            if (((string)text).Length <= count)
            {
                return (string)text;
            }
            // Remove(count) keeps the first count chars, so First("hello", 3) gives "hel".
            return ((string)text).Remove(count);
        }

        /// <summary>
        /// The search starts at the end of the string; LastIndexOf from the length counts one less,
        /// so it only looks at positions after startIndex.
        /// </summary>
        public static int LastIndexOfFrom(this object text, object value, int startIndex, StringComparison comparison = StringComparison.Ordinal)
        {
            string source = (string)text;
            int length = source.Length;
            // Example: for a 10-char source and startIndex 4, the search starts at 10 with a count
            // of 6.
            return source.LastIndexOf((string)value, length, length - startIndex, comparison);
        }

        public static string Escape(this object text)
        {
            // The second Replace also sees any bJku(7580) text produced by the first replacement.
            return ((string)text).Replace(wxDc.FxDB.bJku(2700), wxDc.FxDB.bJku(216262)).Replace(wxDc.FxDB.bJku(7580), wxDc.FxDB.bJku(216270));
        }

        public static string ToDisplayString(this object value)
        {
            // Both a null value and a ToString() that returns null fall back to bJku(31236).
            string result = value != null ? value.ToString() : null;
            if (result == null)
            {
                result = wxDc.FxDB.bJku(31236);
            }
            return result;
        }

        public static string ToText(this bool value)
        {
            if (value)
            {
                return wxDc.FxDB.bJku(1678);
            }
            return wxDc.FxDB.bJku(62178);
        }

        public static string ToAltText(this bool value)
        {
            if (!value)
            {
                return wxDc.FxDB.bJku(216278);
            }
            return wxDc.FxDB.bJku(159088);
        }

        public static string ToMegabytes(this long bytes, bool withUnit = true)
        {
            string format = wxDc.FxDB.bJku(216284);
            // Divides by 1048576 (2^20) in floating point, so 3145728 bytes gives 3. string.Format
            // here uses the current culture, not FormatCulture.
            object megabytes = bytes / 1048576.0;
            // With withUnit false, the format still receives an empty unit argument.
            string unit = withUnit ? wxDc.FxDB.bJku(216310) : "";
            return string.Format(format, megabytes, unit);
        }

        public static string ToKilobytes(this long bytes)
        {
            // Divides by 1024, so 1536 bytes gives 1.5, formatted in the current culture.
            return string.Format(wxDc.FxDB.bJku(216318), bytes / 1024d);
        }

        public static string Description(this Enum value)
        {
            string name = value.ToString();
            // The value must be one named member. A combined-flags or undefined value has no field
            // of that name, and GetField then returns null.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length != 0)
            {
                return attributes[0].Description;
            }
            return name;
        }

        public static string WithPrefix(this object text)
        {
            return string.Concat(wxDc.FxDB.bJku(216342), (string)text);
        }

        public static string Times(this object text, double multiple)
        {
            StringBuilder builder = new StringBuilder();
            // The loop runs while i < multiple, so 2.5 gives three copies, and zero or a negative
            // value gives "".
            for (int i = 0; i < multiple; i++)
            {
                builder.Append((string)text);
            }
            return builder.ToString();
        }

        public static string JoinWith(this IEnumerable<string> values, char separator)
        {
            // Converts the char to a one-char string and forwards to the string overload.
            return JoinWith(values, separator.ToString());
        }

        public static string JoinWith(this IEnumerable<string> values, object separator)
        {
            return string.Join((string)separator, values);
        }

        public static string FormatWith(this object format, params object[] args)
        {
            return string.Format(FormatCulture, (string)format, args);
        }

        public static string ToCultureString(this bool value)
        {
            // bool.ToString gives "True" or "False" regardless of culture, so it needs no
            // provider.
            return value.ToString();
        }

        public static string ToCultureString(this double value)
        {
            return value.ToString(FormatCulture);
        }

        public static string ToCultureString(this int value)
        {
            return value.ToString(FormatCulture);
        }

        public static string ToCultureString(this long value)
        {
            return value.ToString(FormatCulture);
        }

        public static string ToCultureString(this ulong value)
        {
            return value.ToString(FormatCulture);
        }

        public static string ToUnitString(this double value)
        {
            // The unit text is appended after the number formatted with FormatCulture; the int
            // overload does the same.
            return value.ToString(FormatCulture) + wxDc.FxDB.bJku(100660);
        }

        public static string ToUnitString(this int value)
        {
            return value.ToString(FormatCulture) + wxDc.FxDB.bJku(100660);
        }

        public static string DumpChars(this object text)
        {
            return DumpChars(((string)text).ToCharArray());
        }

        public static string DumpChars(this IEnumerable<char> chars)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char ch in chars)
            {
                // A NUL char is written as a full line of bJku(216352); every other char goes
                // through the bJku(216374) format with the char and its numeric code.
                if (ch == 0)
                {
                    builder.AppendLine(wxDc.FxDB.bJku(216352));
                }
                else
                {
                    builder.AppendFormat(wxDc.FxDB.bJku(216374), ch, (int)ch);
                }
            }
            return builder.ToString();
        }

        public static bool TryParseDouble(object text, out double result)
        {
            // NumberStyles.Float accepts surrounding whitespace, a sign, a decimal point and an
            // exponent, but no thousands separators. On failure, including null, it returns false
            // with result 0.
            return double.TryParse((string)text, NumberStyles.Float, FormatCulture, out result);
        }

        public static bool TryParseHex(object text, out int result)
        {
            // HexNumber takes bare hex digits without a "0x" prefix or sign. "ff" gives 255, and
            // "FFFFFFFF" gives -1 as a 32-bit two's-complement value.
            return int.TryParse((string)text, NumberStyles.HexNumber, FormatCulture, out result);
        }

        public static bool TryParseInt(object text, out int result)
        {
            // Integer style allows surrounding whitespace and a leading sign only.
            return int.TryParse((string)text, NumberStyles.Integer, FormatCulture, out result);
        }

        // The readable files reach these helpers as StringUtil and TextUtil, under the names
        // below; each forwards to the helper above that does the same.
        public static bool IsNullOrEmpty(object text)
        {
            return IsEmpty(text);
        }

        public static bool HasText(object text)
        {
            return IsNotEmpty(text);
        }

        public static bool HasValue(object text)
        {
            return IsNotEmpty(text);
        }

        public static bool IsBlank(object text)
        {
            // True for null, empty or all-whitespace text; IsNullOrBlank is the same test.
            return !IsNotBlank(text);
        }

        public static bool IsNullOrBlank(object text)
        {
            return !IsNotBlank(text);
        }

        public static string Substring(object text, long startIndex)
        {
            // These overloads take long arguments and pass them to SubstringFrom and
            // SubstringRange, where they are cast to int.
            return SubstringFrom(text, startIndex);
        }

        public static string Substring(object text, long startIndex, long length)
        {
            return SubstringRange(text, startIndex, length);
        }

        public static string Format(object format, params object[] args)
        {
            return FormatWith(format, args);
        }

        /// <summary>
        /// The fields as build B's hUM.aUs and build A's EVXj.StringExtensions set them, in the
        /// same order. The three patterns (B 216044, 216054, 216084) are hidden strings whose build
        /// C ids are not known. The strip and collapse patterns are left unset; the line-break
        /// pattern, which the built RawXmlWriter.WriteText needs, is the normalised break (2700)
        /// itself until its id is known, so NormalizeLineBreaks leaves the text as it is.
        /// FormatCulture is the invariant culture, so numbers format and parse the same on every
        /// machine.
        /// </summary>
        static StringExtensions()
        {
            // Regex.Escape makes the text match literally, with no regex metacharacters.
            LineBreakRegex = new Regex(Regex.Escape(wxDc.FxDB.bJku(2700)));
            // The same eight categories that IsWordChar tests, added before the field is
            // published.
            Jr9.brh<UnicodeCategory> categories = new Jr9.brh<UnicodeCategory>();
            categories.Add(UnicodeCategory.DecimalDigitNumber);
            categories.Add(UnicodeCategory.UppercaseLetter);
            categories.Add(UnicodeCategory.ConnectorPunctuation);
            categories.Add(UnicodeCategory.LowercaseLetter);
            categories.Add(UnicodeCategory.OtherLetter);
            categories.Add(UnicodeCategory.TitlecaseLetter);
            categories.Add(UnicodeCategory.ModifierLetter);
            categories.Add(UnicodeCategory.NonSpacingMark);
            WordCharCategories = categories;
            FormatCulture = CultureInfo.InvariantCulture;
        }
    }
}
