/*
 * Static helpers for strings: regex-based rewriting, splitting text into runs by reading
 * direction, truncation, ordinal search-and-replace, and invariant-culture formatting and parsing.
 * Three regexes and the word-category set are built once in the static constructor and shared by
 * every call afterwards. Many helpers take object and cast it to string (or StringBuilder), so any
 * other runtime type throws InvalidCastException. Several helpers chain through others:
 * ToWindowsNewLines runs NormalizeNewLines first, IfEmpty and OrIfEmpty go through
 * IsNotNullOrEmpty, and DescribeCharacters feeds DescribeCharacterCodes. Fixed texts and patterns
 * come from numbered lLQ0.ELQe.ULf1 lookups.
 */
using Quaratia;
using FVWN;
using MV8j;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace EVXj
{
        public static class StringExtensions
        {
                /// <summary>
                /// Built once from a looked-up pattern; NormalizeNewLines and ReplaceNewLines both
                /// run their input through it.
                /// </summary>
                public static readonly Regex NewLineRegex;

                private static readonly Regex StripRegex;

                private static readonly Regex SubstituteRegex;

                /// <summary>
                /// Unicode categories that IsWordCharacter treats as part of a word; filled once in
                /// the static constructor and only read afterwards.
                /// </summary>
                private static readonly zVPW.PVPe<System.Globalization.UnicodeCategory> WordCategories;

                public static readonly System.Globalization.CultureInfo Invariant;

                static StringExtensions()
                {
                        // Runs before any pattern lookup below, so it precedes the regex
                        // construction and the category fill.
                        dLvA.DLvO.MTTr();
                        NewLineRegex = new Regex(lLQ0.ELQe.ULf1(221634));
                        StripRegex = new Regex(lLQ0.ELQe.ULf1(221644));
                        SubstituteRegex = new Regex(lLQ0.ELQe.ULf1(221674));
                        // Eight categories go in: digits, connector punctuation, the letter
                        // categories and non-spacing marks; the apostrophe is handled separately
                        // in IsWordCharacter.
                        zVPW.PVPe<UnicodeCategory> categories = new zVPW.PVPe<UnicodeCategory>();
                        categories.Add(UnicodeCategory.DecimalDigitNumber);
                        categories.Add(UnicodeCategory.UppercaseLetter);
                        categories.Add(UnicodeCategory.ConnectorPunctuation);
                        categories.Add(UnicodeCategory.LowercaseLetter);
                        categories.Add(UnicodeCategory.OtherLetter);
                        categories.Add(UnicodeCategory.TitlecaseLetter);
                        categories.Add(UnicodeCategory.ModifierLetter);
                        categories.Add(UnicodeCategory.NonSpacingMark);
                        WordCategories = categories;
                        Invariant = System.Globalization.CultureInfo.InvariantCulture;
                }

                /// <summary>
                /// Lazily yields consecutive runs of text paired with a direction, starting in
                /// LeftToRight. In LeftToRight, a char for which cVWg.mVWc holds opens a
                /// RightToLeft run; in RightToLeft, only a char for which both cVWg.mVWc and
                /// cVWg.oVWV are false switches back, so chars matching oVWV stay inside the
                /// current right-to-left run. The switching char always begins the new run. A run
                /// is yielded at a switch only if it is non-empty, so input that starts with a mVWc
                /// char yields no empty left-to-right run. The final run is always yielded, which
                /// means empty input yields one empty LeftToRight pair.
                /// </summary>
                public static IEnumerable<ValueTypes.ValuePair<string, ReadingDirection>> SplitByReadingDirection(this object text)
                {
                        string value = (string)text;
                        StringBuilder run = new StringBuilder();
                        ReadingDirection direction = ReadingDirection.LeftToRight;
                        foreach (char ch in value)
                        {
                                bool switchDirection;
                                if (direction == ReadingDirection.LeftToRight && cVWg.mVWc(ch))
                                {
                                        switchDirection = true;
                                }
                                else if (direction == ReadingDirection.RightToLeft)
                                {
                                        switchDirection = !cVWg.mVWc(ch) && !cVWg.oVWV(ch);
                                }
                                else
                                {
                                        switchDirection = false;
                                }
                                if (switchDirection)
                                {
                                        if (run.Length > 0)
                                        {
                                                yield return new ValueTypes.ValuePair<string, ReadingDirection>(run.ToString(), direction);
                                        }
                                        // A fresh builder is needed because the yielded string was
                                        // already taken from the old one; reusing it would carry
                                        // the previous run into the next.
                                        run = new StringBuilder();
                                        direction = direction.Opposite();
                                }
                                run.Append(ch);
                        }
                        yield return new ValueTypes.ValuePair<string, ReadingDirection>(run.ToString(), direction);
                }

                /// <summary>
                /// Skips leading chars for which cVWg.oVWV holds and lets the first other char
                /// decide: RightToLeft if cVWg.mVWc holds for it, otherwise LeftToRight. Returns
                /// null for empty text or text made only of skipped chars; null text throws on the
                /// Length access.
                /// </summary>
                public static ReadingDirection? GetReadingDirection(this object text)
                {
                        int num = 0;
                        while (num < ((string)text).Length)
                        {
                                if (cVWg.oVWV(((string)text)[num]))
                                {
                                        num++;
                                        continue;
                                }
                                return cVWg.mVWc(((string)text)[num]) ? new ReadingDirection?(ReadingDirection.RightToLeft) : new ReadingDirection?(ReadingDirection.LeftToRight);
                        }
                        return null;
                }

                private static ReadingDirection Opposite(this ReadingDirection direction)
                {
                        if (direction == ReadingDirection.LeftToRight)
                        {
                                return ReadingDirection.RightToLeft;
                        }
                        return ReadingDirection.LeftToRight;
                }

                /// <summary>
                /// Runs NormalizeNewLines first so every NewLineRegex match is already the single
                /// ULf1(2700) form, then swaps each of those for ULf1(44076); null input therefore
                /// yields an empty string here.
                /// </summary>
                public static string ToWindowsNewLines(this object text)
                {
                        return text.NormalizeNewLines().Replace(lLQ0.ELQe.ULf1(2700), lLQ0.ELQe.ULf1(44076));
                }

                /// <summary>
                /// Null becomes an empty string instead of throwing; every match of NewLineRegex is
                /// replaced by the ULf1(2700) text.
                /// </summary>
                public static string NormalizeNewLines(this object text)
                {
                        if (text == null)
                        {
                                text = "";
                        }
                        return NewLineRegex.Replace((string)text, lLQ0.ELQe.ULf1(2700));
                }

                /// <summary>
                /// After the regex pass, any remaining ULf1(2700) occurrences are also replaced, so
                /// both forms end up as the replacement, a single space by default. Null text
                /// throws here, unlike NormalizeNewLines.
                /// </summary>
                public static string ReplaceNewLines(this object text, string replacement = " ")
                {
                        return NewLineRegex.Replace((string)text, replacement).Replace(lLQ0.ELQe.ULf1(2700), replacement);
                }

                /// <summary>
                /// Two ordinal passes in order: ULf1(213462) becomes ULf1(221436), then every
                /// ULf1(221450) is removed.
                /// </summary>
                public static string SanitizeText(this object text)
                {
                        return ((string)text).Replace(lLQ0.ELQe.ULf1(213462), lLQ0.ELQe.ULf1(221436)).Replace(lLQ0.ELQe.ULf1(221450), "");
                }

                /// <summary>
                /// Uses the static Regex.Replace with the ULf1(221456) pattern on each call, rather
                /// than a prebuilt field like Strip does; every match is deleted.
                /// </summary>
                public static string RemovePatternMatches(this object text)
                {
                        return Regex.Replace((string)text, lLQ0.ELQe.ULf1(221456), string.Empty);
                }

                /// <summary>
                /// Deletes every StripRegex match; text with no match comes back unchanged.
                /// </summary>
                public static string Strip(this object text)
                {
                        return StripRegex.Replace((string)text, "");
                }

                /// <summary>
                /// The text without leading and trailing white space.
                /// </summary>
                public static string EVXw(this object text)
                {
                        return ((string)text).Trim();
                }

                /// <summary>
                /// Every SubstituteRegex match is replaced by the ULf1(67674) text.
                /// </summary>
                public static string Substitute(this object text)
                {
                        return SubstituteRegex.Replace((string)text, lLQ0.ELQe.ULf1(67674));
                }

                /// <summary>
                /// True only for the exact one-char string "\r" or a two-char string equal to
                /// ULf1(44076); any longer text containing those chars returns false. Null text
                /// throws on Length.
                /// </summary>
                public static bool IsLineBreak(this object text)
                {
                        int num = ((string)text).Length;
                        return num == 1 && ((string)text)[0] == '\r' || (num == 2 && (string)text == lLQ0.ELQe.ULf1(44076)) || false;
                }

                /// <summary>
                /// Null and empty both fall back; whitespace-only text counts as content and is
                /// returned as is. The fallback is cast to string, so it may itself be null.
                /// </summary>
                public static string IfEmpty(this object text, object fallback)
                {
                        if (IsNotNullOrEmpty(text))
                        {
                                return (string)text;
                        }
                        return (string)fallback;
                }

                /// <summary>
                /// Text already within maxLength is returned unchanged. Otherwise maxLength shrinks
                /// by 3 (never below 1) and that many chars are kept and placed into a looked-up
                /// format. Example: 15 chars with maxLength 10 keeps 7 chars, the first 7, or with
                /// keepEnd the last 7 (starting at index 8). A maxLength of 3 or less keeps exactly
                /// one char.
                /// </summary>
                public static string Ellipsize(this object text, int maxLength, bool keepEnd = false)
                {
                        int length = ((string)text).Length;
                        if (length <= maxLength)
                        {
                                return (string)text;
                        }
                        maxLength = Math.Max(1, maxLength - 3);
                        if (keepEnd)
                        {
                                return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(221480), ((string)text).Substring(length - maxLength, maxLength));
                        }
                        return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(221464), ((string)text).Substring(0, maxLength));
                }

                /// <summary>
                /// Appends ULf1(80970) only when append is true and text has content; null or empty
                /// text comes back unchanged, null included.
                /// </summary>
                public static string WithSuffix(this object text, bool append = true)
                {
                        if (append && !IsNullOrEmpty(text))
                        {
                                return (string)text + lLQ0.ELQe.ULf1(80970);
                        }
                        return (string)text;
                }

                public static bool IsNullOrEmpty(this object text)
                {
                        return string.IsNullOrEmpty((string)text);
                }

                public static bool IsNotNullOrEmpty(this object text)
                {
                        return !string.IsNullOrEmpty((string)text);
                }

                /// <summary>
                /// A null builder counts as having no content rather than throwing.
                /// </summary>
                public static bool HasContent(this object builder)
                {
                        if (builder != null)
                        {
                                return ((StringBuilder)builder).Length > 0;
                        }
                        return false;
                }

                /// <summary>
                /// Behaves like IfEmpty: null or empty selects the fallback, whitespace-only text
                /// does not.
                /// </summary>
                public static string OrIfEmpty(this object text, object fallback)
                {
                        if (IsNotNullOrEmpty(text))
                        {
                                return (string)text;
                        }
                        return (string)fallback;
                }

                /// <summary>
                /// Unlike IsNotNullOrEmpty, text made only of white space also counts as blank
                /// here.
                /// </summary>
                public static bool IsNotBlank(this object text)
                {
                        return !string.IsNullOrWhiteSpace((string)text);
                }

                /// <summary>
                /// Null and empty are treated as equal, so SameText(null, "") and SameText("",
                /// null) are both true. Otherwise the comparison is ordinal and case-sensitive via
                /// string ==; SameText("a", null) is false.
                /// </summary>
                public static bool SameText(this object text, object other)
                {
                        if (IsNullOrEmpty(text))
                        {
                                return IsNullOrEmpty(other);
                        }
                        return (string)text == (string)other;
                }

                /// <summary>
                /// The text is enumerated as chars; empty text gives true because All holds for an
                /// empty sequence, and null throws.
                /// </summary>
                public static bool IsWhiteSpace(this object text)
                {
                        return ((IEnumerable<char>)text).All((Func<char, bool>)char.IsWhiteSpace);
                }

                /// <summary>
                /// Besides the categories in WordCategories, the apostrophe also counts, so a word
                /// such as don't is not split at it.
                /// </summary>
                public static bool IsWordCharacter(this char ch)
                {
                        if (WordCategories.Contains(char.GetUnicodeCategory(ch)))
                        {
                                return true;
                        }
                        return ch == '\'';
                }

                /// <summary>
                /// The comparison mode is left to the caller; an empty value is always found at
                /// index 0 and gives true.
                /// </summary>
                public static bool ContainsText(this object text, object value, StringComparison comparison)
                {
                        return ((string)text).IndexOf((string)value, comparison) >= 0;
                }

                /// <summary>
                /// Maps each char through cVWg.QVWI and appends whatever it returns; the builder is
                /// presized to the input length.
                /// </summary>
                public static string ConvertCharacters(this object text)
                {
                        StringBuilder stringBuilder = new StringBuilder(((string)text).Length);
                        for (int i = 0; i < ((string)text).Length; i++)
                        {
                                char o = ((string)text)[i];
                                stringBuilder.Append(cVWg.QVWI(o));
                        }
                        return stringBuilder.ToString();
                }

                /// <summary>
                /// Replaces only the first ordinal match at or after startIndex. Example: ("a-b-c",
                /// "-", "+") gives "a+b-c". With no match, text is returned unchanged.
                /// </summary>
                public static string ReplaceFirst(this object text, object oldValue, object newValue, int startIndex = 0)
                {
                        int num = ((string)text).IndexOf((string)oldValue, startIndex, StringComparison.Ordinal);
                        if (num < 0)
                        {
                                return (string)text;
                        }
                        return ((string)text).Substring(0, num) + (string)newValue + ((string)text).Substring(num + ((string)oldValue).Length);
                }

                /// <summary>
                /// Replaces only the last ordinal match. Example: ("a-b-c", "-", "+") gives
                /// "a-b+c"; text without a match is returned unchanged.
                /// </summary>
                public static string ReplaceLast(this object text, object oldValue, object newValue)
                {
                        int num = ((string)text).LastIndexOf((string)oldValue, StringComparison.Ordinal);
                        if (num < 0)
                        {
                                return (string)text;
                        }
                        return ((string)text).Substring(0, num) + (string)newValue + ((string)text).Substring(num + ((string)oldValue).Length);
                }

                /// <summary>
                /// Cuts out length chars from start and splices replacement in. Example: ("abcdef",
                /// 1, 2, "X") gives "aXdef". start and length must lie within the text, or
                /// Substring throws.
                /// </summary>
                public static string ReplaceRange(this object text, int start, int length, object replacement)
                {
                        return ((string)text).Substring(0, start) + (string)replacement + ((string)text).Substring(start + length);
                }

                /// <summary>
                /// The long start is narrowed to int before Substring, so it must fit an int and
                /// lie within the text.
                /// </summary>
                public static string SubstringFrom(this object text, long start)
                {
                        return ((string)text).Substring((int)start);
                }

                public static string SubstringRange(this object text, long start, long length)
                {
                        return ((string)text).Substring((int)start, (int)length);
                }

                /// <summary>
                /// Keeps the first count chars; text no longer than count is returned as is.
                /// Example: ("hello", 3) gives "hel".
                /// </summary>
                public static string First(this object text, int count)
                {
                        if (((string)text).Length <= count)
                        {
                                return (string)text;
                        }
                        return ((string)text).Remove(count);
                }

                /// <summary>
                /// Searches backward from the end over the last length - lowerBound chars, so only
                /// matches lying entirely at or after lowerBound are found; otherwise the result is
                /// -1.
                /// </summary>
                public static int LastIndexOfAfter(this object text, object value, int lowerBound, StringComparison comparison = StringComparison.Ordinal)
                {
                        int length = ((string)text).Length;
                        return ((string)text).LastIndexOf((string)value, length, length - lowerBound, comparison);
                }

                /// <summary>
                /// Two ordinal passes: ULf1(2700) becomes ULf1(221496), then ULf1(7670) becomes
                /// ULf1(221504).
                /// </summary>
                public static string EscapeLineBreaks(this object text)
                {
                        return ((string)text).Replace(lLQ0.ELQe.ULf1(2700), lLQ0.ELQe.ULf1(221496)).Replace(lLQ0.ELQe.ULf1(7670), lLQ0.ELQe.ULf1(221504));
                }

                /// <summary>
                /// Both a null value and a ToString that returns null give the ULf1(30002) text.
                /// </summary>
                public static string ToStringOrDefault(this object value)
                {
                        object obj = value?.ToString();
                        return (obj == null) ? lLQ0.ELQe.ULf1(30002) : ((string)obj);
                }

                /// <summary>
                /// Chooses between two fixed texts; ToStateText below follows the same pattern with
                /// a different pair.
                /// </summary>
                public static string ToFlagText(this bool value)
                {
                        if (value)
                        {
                                return lLQ0.ELQe.ULf1(1678);
                        }
                        return lLQ0.ELQe.ULf1(61196);
                }

                public static string ToStateText(this bool value)
                {
                        if (value)
                        {
                                return lLQ0.ELQe.ULf1(157116);
                        }
                        return lLQ0.ELQe.ULf1(221512);
                }

                /// <summary>
                /// Divides by 1048576 (1024 × 1024), so 3145728 bytes passes 3.0 as format argument
                /// 0; argument 1 is the unit text or empty. Unlike FormatInvariant, this uses the
                /// current culture.
                /// </summary>
                public static string FormatMegabytes(this long bytes, bool withUnit = true)
                {
                        return string.Format(lLQ0.ELQe.ULf1(221518), (double)bytes / 1048576.0, withUnit ? lLQ0.ELQe.ULf1(221544) : "");
                }

                /// <summary>
                /// Divides by 1024, so 2048 bytes passes 2.0 to the format; it also uses the
                /// current culture.
                /// </summary>
                public static string FormatKilobytes(this long bytes)
                {
                        return string.Format(lLQ0.ELQe.ULf1(221552), (double)bytes / 1024.0);
                }

                /// <summary>
                /// Reads the DescriptionAttribute on the enum field whose name matches the value; a
                /// value without that attribute falls back to its name.
                /// </summary>
                public static string Description(this Enum value)
                {
                        string name = value.ToString();
                        DescriptionAttribute[] array = (DescriptionAttribute[])value.GetType().GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
                        return (array.Length <= 0) ? name : array[0].Description;
                }

                /// <summary>
                /// The ULf1(221576) text is always prepended; null text yields only that prefix,
                /// since string concatenation treats null as empty.
                /// </summary>
                public static string WithPrefix(this object text)
                {
                        return lLQ0.ELQe.ULf1(221576) + (string)text;
                }

                /// <summary>
                /// The loop runs while i &lt; multiple, so a fractional multiple rounds up: 2.5
                /// lets i take 0, 1 and 2 and gives three copies. Zero or negative gives an empty
                /// string.
                /// </summary>
                public static string Times(this object text, double multiple)
                {
                        StringBuilder stringBuilder = new StringBuilder();
                        for (int i = 0; i < multiple; i++)
                        {
                                stringBuilder.Append((string)text);
                        }
                        return stringBuilder.ToString();
                }

                /// <summary>
                /// Converts the char to a one-char string and delegates to the string overload
                /// below.
                /// </summary>
                public static string JoinWith(this IEnumerable<string> values, char separator)
                {
                        return values.JoinWith(separator.ToString());
                }

                public static string JoinWith(this IEnumerable<string> values, object separator)
                {
                        return string.Join((string)separator, values);
                }

                /// <summary>
                /// Formats with the invariant culture, so numbers and dates do not depend on the
                /// user's locale.
                /// </summary>
                public static string FormatInvariant(this object format, params object[] args)
                {
                        return string.Format(Invariant, (string)format, args);
                }

                /// <summary>
                /// bool.ToString already gives the same text under every culture, so no provider is
                /// passed.
                /// </summary>
                public static string ToInvariantString(this bool value)
                {
                        return value.ToString();
                }

                public static string ToInvariantString(this double value)
                {
                        return value.ToString(Invariant);
                }

                public static string ToInvariantString(this int value)
                {
                        return value.ToString(Invariant);
                }

                public static string ToInvariantString(this long value)
                {
                        return value.ToString(Invariant);
                }

                public static string ToInvariantString(this ulong value)
                {
                        return value.ToString(Invariant);
                }

                /// <summary>
                /// Invariant digits followed by the fixed ULf1(99744) suffix; the int overload
                /// below appends the same suffix.
                /// </summary>
                public static string ToInvariantStringWithUnit(this double value)
                {
                        return value.ToString(Invariant) + lLQ0.ELQe.ULf1(99744);
                }

                public static string ToInvariantStringWithUnit(this int value)
                {
                        return value.ToString(Invariant) + lLQ0.ELQe.ULf1(99744);
                }

                /// <summary>
                /// Splits the string into its chars and hands them to DescribeCharacterCodes.
                /// </summary>
                public static string DescribeCharacters(this object text)
                {
                        return ((string)text).ToCharArray().DescribeCharacterCodes();
                }

                /// <summary>
                /// Writes one entry per char. The NUL char gets its own fixed line through
                /// AppendLine, since it cannot be shown directly. Every other char is passed both
                /// as itself and as its integer code into the ULf1(221608) format; 'A', for
                /// example, supplies 'A' and 65.
                /// </summary>
                public static string DescribeCharacterCodes(this IEnumerable<char> characters)
                {
                        StringBuilder stringBuilder = new StringBuilder();
                        using (IEnumerator<char> enumerator = characters.GetEnumerator())
                        {
                                while (enumerator.MoveNext())
                                {
                                        char current = enumerator.Current;
                                        if (current == '\0')
                                        {
                                                stringBuilder.AppendLine(lLQ0.ELQe.ULf1(221586));
                                        }
                                        else
                                        {
                                                stringBuilder.AppendFormat(lLQ0.ELQe.ULf1(221608), (object)current, (object)(int)current);
                                        }
                                }
                        }
                        return ((object)stringBuilder).ToString();
                }

                /// <summary>
                /// Plain static helpers, not extensions. NumberStyles.Float accepts surrounding
                /// white space, a leading sign, a decimal point and an exponent, but not thousands
                /// separators; the invariant culture fixes '.' as the decimal point.
                /// </summary>
                public static bool TryParseDouble(object text, out double result)
                {
                        return double.TryParse((string)text, System.Globalization.NumberStyles.Float, Invariant, out result);
                }

                /// <summary>
                /// HexNumber accepts hex digits with surrounding white space but no sign and no
                /// "0x" prefix, so "ff" gives 255 and "0xff" fails.
                /// </summary>
                public static bool TryParseHex(object text, out int result)
                {
                        return int.TryParse((string)text, System.Globalization.NumberStyles.HexNumber, Invariant, out result);
                }

                /// <summary>
                /// NumberStyles.Integer accepts only digits with an optional leading sign and
                /// surrounding white space; null or out-of-range text returns false.
                /// </summary>
                public static bool TryParseInt(object text, out int result)
                {
                        return int.TryParse((string)text, System.Globalization.NumberStyles.Integer, Invariant, out result);
                }
        }
}
