/*
 * Extension helpers for strings and simple values. Most members take an object and cast it
 * straight to string, so a non-string argument throws InvalidCastException and a null fails once a
 * member is used, unless the method checks for null itself. Text can be split into runs by reading
 * direction, or the dominant direction found, using the character tests in uJI.sJ9. Other members
 * rewrite text with regexes, test for emptiness, truncate and splice substrings, and format or
 * parse values with the invariant culture. All shared state is set once in the static constructor
 * and never reassigned: three regexes, a set of word categories and the culture in P2YF.
 */
namespace hUM {
    public static class aUs {
        public static readonly System.Text.RegularExpressions.Regex f2Yl;
        private static readonly System.Text.RegularExpressions.Regex strippedPattern;
        private static readonly System.Text.RegularExpressions.Regex substitutedPattern;
        private static readonly BGc.IGt<System.Globalization.UnicodeCategory> wordCategories;
        public static readonly System.Globalization.CultureInfo P2YF;
        /// <summary>
        /// The cast runs at once, but SplitByDirection is an iterator, so the text is only walked
        /// when the result is enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, Quaratia.ReadingDirection>> g2q4(this object text) {
            return SplitByDirection((string)text);
        }
        /// <summary>
        /// Walks the text keeping one run and its direction, starting left-to-right. In a
        /// left-to-right run, a character for which r2gw holds ends the run. In a right-to-left
        /// run, a character for which neither r2gw nor d2gM holds ends it, so d2gM characters stay
        /// in the right-to-left run. Each break flips the direction. If r2gw holds only for 'X',
        /// "abXc" yields ("ab", LTR), ("X", RTL), ("c", LTR).
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, Quaratia.ReadingDirection>> SplitByDirection(string text) {
            System.Text.StringBuilder run = new System.Text.StringBuilder();
            Quaratia.ReadingDirection direction = Quaratia.ReadingDirection.LeftToRight;
            foreach (char character in text) {
                bool startsRun = direction == Quaratia.ReadingDirection.LeftToRight
                    ? uJI.sJ9.r2gw(character)
                    : direction == Quaratia.ReadingDirection.RightToLeft && !uJI.sJ9.r2gw(character) && !uJI.sJ9.d2gM(character);
                if (startsRun) {
                    // A break on the very first character would leave an empty run; this check
                    // skips it, so text starting with an r2gw character opens with a right-to-left
                    // run.
                    if (run.Length > 0) {
                        yield return new ValueTypes.ValuePair<string, Quaratia.ReadingDirection>(run.ToString(), direction);
                    }
                    run = new System.Text.StringBuilder();
                    direction = Opposite(direction);
                }
                run.Append(character);
            }
            // The last run is yielded even when empty, so empty text gives one pair: an empty
            // string with LeftToRight.
            yield return new ValueTypes.ValuePair<string, Quaratia.ReadingDirection>(run.ToString(), direction);
        }
        /// <summary>
        /// Skips characters for which d2gM holds; the first other character decides the result:
        /// RightToLeft if r2gw holds, else LeftToRight. Returns null for empty text or text made
        /// only of d2gM characters.
        /// </summary>
        public static System.Nullable<Quaratia.ReadingDirection> G2qd(this object text) {
            string value = (string)text;
            for (int index = 0; index < value.Length; index++) {
                if (uJI.sJ9.d2gM(value[index])) {
                    continue;
                }
                return uJI.sJ9.r2gw(value[index]) ? Quaratia.ReadingDirection.RightToLeft : Quaratia.ReadingDirection.LeftToRight;
            }
            return null;
        }
        private static Quaratia.ReadingDirection Opposite(this Quaratia.ReadingDirection direction) {
            return direction == Quaratia.ReadingDirection.LeftToRight ? Quaratia.ReadingDirection.RightToLeft : Quaratia.ReadingDirection.LeftToRight;
        }
        /// <summary>
        /// Runs v2q6 first, then replaces each qESJ(2700) in that result with qESJ(44960).
        /// </summary>
        public static string x2qA(this object text) {
            return v2q6(text).Replace(fraD.xraI.qESJ(2700), fraD.xraI.qESJ(44960));
        }
        public static string v2q6(this object text) {
            // Treats null as empty, so this method, and x2qA through it, never fails on null.
            if (text == null) {
                text = "";
            }
            return f2Yl.Replace((string)text, fraD.xraI.qESJ(2700));
        }
        /// <summary>
        /// Turns f2Yl matches and every qESJ(2700) into the same replacement, a single space by
        /// default. Unlike v2q6 there is no null check.
        /// </summary>
        public static string g2qs(this object text, string replacement = " ") {
            return f2Yl.Replace((string)text, replacement).Replace(fraD.xraI.qESJ(2700), replacement);
        }
        public static string j2qx(this object text) {
            return ((string)text).Replace(fraD.xraI.qESJ(208264), fraD.xraI.qESJ(215846)).Replace(fraD.xraI.qESJ(215860), "");
        }
        /// <summary>
        /// Passes the pattern as a string on each call instead of holding a Regex field like the
        /// other replacers.
        /// </summary>
        public static string q2q9(this object text) {
            return System.Text.RegularExpressions.Regex.Replace((string)text, fraD.xraI.qESJ(215866), string.Empty);
        }
        public static string k2qm(this object text) {
            return strippedPattern.Replace((string)text, "");
        }
        public static string j2qU(this object text) {
            return substitutedPattern.Replace((string)text, fraD.xraI.qESJ(68370));
        }
        /// <summary>
        /// True only for the one-character string "\r" or a two-character string equal to
        /// qESJ(44960); empty and longer strings give false.
        /// </summary>
        public static bool d2qQ(this object text) {
            string value = (string)text;
            int length = value.Length;
            if (length == 1) {
                return value[0] == '\r';
            }
            if (length == 2) {
                return value == fraD.xraI.qESJ(44960);
            }
            return false;
        }
        /// <summary>
        /// Returns the text when it is non-empty, otherwise the fallback cast to string; D2qZ
        /// behaves the same.
        /// </summary>
        public static string Y2qL(this object text, object fallback) {
            return Y2qf(text) ? (string)text : (string)fallback;
        }
        /// <summary>
        /// Strings no longer than maxLength come back unchanged. Longer ones keep Max(1, maxLength
        /// - 3) characters, from the start or, when fromEnd is set, from the end, and pass them to
        /// DfF.nf1.K2JI with a format string. A 20-character string with maxLength 10 keeps 7
        /// characters; with maxLength 2, a 5-character string keeps 1.
        /// </summary>
        public static string e2qh(this object text, int maxLength, bool fromEnd = false) {
            string value = (string)text;
            int length = value.Length;
            if (length <= maxLength) {
                return value;
            }
            maxLength = System.Math.Max(1, maxLength - 3);
            if (fromEnd) {
                return DfF.nf1.K2JI(fraD.xraI.qESJ(215890), new object[]{value.Substring(length - maxLength, maxLength)});
            }
            return DfF.nf1.K2JI(fraD.xraI.qESJ(215874), new object[]{value.Substring(0, maxLength)});
        }
        /// <summary>
        /// Adds qESJ(81498) only when append is true and the text is non-empty, so null and empty
        /// text come back as they are.
        /// </summary>
        public static string z2qo(this object text, bool append = true) {
            if (!append || D2qK(text)) {
                return (string)text;
            }
            return string.Concat((string)text, fraD.xraI.qESJ(81498));
        }
        public static bool D2qK(this object text) {
            return string.IsNullOrEmpty((string)text);
        }
        public static bool Y2qf(this object text) {
            return !string.IsNullOrEmpty((string)text);
        }
        /// <summary>
        /// Null gives false; any other non-StringBuilder argument throws on the cast.
        /// </summary>
        public static bool z2qT(this object builder) {
            if (builder == null) {
                return false;
            }
            return ((System.Text.StringBuilder)builder).Length > 0;
        }
        public static string D2qZ(this object text, object fallback) {
            return Y2qf(text) ? (string)text : (string)fallback;
        }
        /// <summary>
        /// False for null, empty or whitespace-only text.
        /// </summary>
        public static bool o2qP(this object text) {
            return !string.IsNullOrWhiteSpace((string)text);
        }
        /// <summary>
        /// Null and empty count as equal to each other; any other pair is compared with string
        /// equality, which is ordinal and case-sensitive.
        /// </summary>
        public static bool c2qW(this object text, object other) {
            if (D2qK(text)) {
                return D2qK(other);
            }
            return (string)text == (string)other;
        }
        /// <summary>
        /// Passes char.IsWhiteSpace as the predicate over every character of the text.
        /// </summary>
        public static bool v2qw(this object text) {
            return FHt.jHD.All<char>((System.Collections.Generic.IEnumerable<char>)text, new kHp.VHP<char, bool>(char.IsWhiteSpace));
        }
        /// <summary>
        /// A word character is a letter of any kind, a decimal digit, connector punctuation, a
        /// non-spacing mark or an apostrophe.
        /// </summary>
        public static bool N2qa(this char character) {
            if (wordCategories.Contains(char.GetUnicodeCategory(character))) {
                return true;
            }
            return character == '\'';
        }
        public static bool s2qH(this object text, object value, System.StringComparison comparison) {
            return ((string)text).IndexOf((string)value, comparison) >= 0;
        }
        public static string t2qV(this object text) {
            string value = (string)text;
            // Capacity starts at the input length; each character is mapped by u2ga on its own.
            System.Text.StringBuilder result = new System.Text.StringBuilder(value.Length);
            for (int index = 0; index < value.Length; index++) {
                result.Append(uJI.sJ9.u2ga(value[index]));
            }
            return result.ToString();
        }
        /// <summary>
        /// Replaces only the first ordinal match found at or after startIndex, and returns the text
        /// unchanged when none is found. "a-b-c" with "-" to "+" gives "a+b-c"; with startIndex 2
        /// it gives "a-b+c".
        /// </summary>
        public static string E2qD(this object text, object oldValue, object newValue, int startIndex = 0) {
            string value = (string)text;
            int index = value.IndexOf((string)oldValue, startIndex, System.StringComparison.Ordinal);
            if (index < 0) {
                return value;
            }
            return string.Concat(value.Substring(0, index), (string)newValue, value.Substring(index + ((string)oldValue).Length));
        }
        /// <summary>
        /// Replaces only the last ordinal match: "a-b-c" with "-" to "+" gives "a-b+c".
        /// </summary>
        public static string B2qp(this object text, object oldValue, object newValue) {
            string value = (string)text;
            int index = value.LastIndexOf((string)oldValue, System.StringComparison.Ordinal);
            if (index < 0) {
                return value;
            }
            return string.Concat(value.Substring(0, index), (string)newValue, value.Substring(index + ((string)oldValue).Length));
        }
        public static string x2qv(this object text, int startIndex, int length, object replacement) {
            // Swaps out length characters starting at startIndex: "abcdef", 1, 2, "X" gives
            // "aXdef".
            return string.Concat(((string)text).Substring(0, startIndex), (string)replacement, ((string)text).Substring(startIndex + length));
        }
        public static string j2qX(this object text, long startIndex) {
            return ((string)text).Substring((int)startIndex);
        }
        public static string L2qB(this object text, long startIndex, long length) {
            return ((string)text).Substring((int)startIndex, (int)length);
        }
        /// <summary>
        /// A count at or above the length returns the whole string; otherwise Remove keeps the
        /// first count characters.
        /// </summary>
        public static string First(this object text, int count) {
            if (((string)text).Length <= count) {
                return (string)text;
            }
            return ((string)text).Remove(count);
        }
        /// <summary>
        /// Ordinal comparison unless the caller passes another one.
        /// </summary>
        public static int K2qb(this object text, object value, int startIndex, System.StringComparison comparison = System.StringComparison.Ordinal) {
            int length = ((string)text).Length;
            // Searches backwards from the end, over the part after startIndex: LastIndexOf from the
            // length counts one less, so with a length of 10 and a startIndex of 4, five are examined.
            return ((string)text).LastIndexOf((string)value, length, length - startIndex, comparison);
        }
        /// <summary>
        /// Runs two replacements in turn, so the second also acts on text the first inserted.
        /// </summary>
        public static string K2qN(this object text) {
            return ((string)text).Replace(fraD.xraI.qESJ(2700), fraD.xraI.qESJ(215906)).Replace(fraD.xraI.qESJ(7580), fraD.xraI.qESJ(215914));
        }
        /// <summary>
        /// Null input, or a ToString that returns null, gives qESJ(31236) instead of null.
        /// </summary>
        public static string l2q0(this object value) {
            string result = value == null ? null : value.ToString();
            if (result == null) {
                result = fraD.xraI.qESJ(31236);
            }
            return result;
        }
        public static string T2qC(this bool value) {
            return value ? fraD.xraI.qESJ(1678) : fraD.xraI.qESJ(61790);
        }
        public static string l2q8(this bool value) {
            return value ? fraD.xraI.qESJ(158738) : fraD.xraI.qESJ(215922);
        }
        /// <summary>
        /// Divides by 1048576 (2^20) as a double, so 3145728 bytes gives 3 before formatting. The
        /// unit is empty when withUnit is false. string.Format gets no provider here, so the
        /// current culture applies, not P2YF.
        /// </summary>
        public static string T2qt(this long bytes, bool withUnit = true) {
            string format = fraD.xraI.qESJ(215928);
            object megabytes = bytes / 1048576d;
            string unit;
            if (!withUnit) {
                unit = "";
            } else {
                unit = fraD.xraI.qESJ(215954);
            }
            return string.Format(format, megabytes, (object)unit);
        }
        /// <summary>
        /// Divides by 1024 as a double, so 2048 gives 2; this also uses the current culture.
        /// </summary>
        public static string V2qz(this long bytes) {
            return string.Format(fraD.xraI.qESJ(215962), (object)(bytes / 1024d));
        }
        /// <summary>
        /// Looks for a field whose name equals the value's ToString text. A flags combination or an
        /// undefined value has no such field, so the plain name comes back. Otherwise the first
        /// DescriptionAttribute declared on the field is used, with inherit false, falling back to
        /// the name.
        /// </summary>
        public static string Description(this System.Enum value) {
            string name = value.ToString();
            System.Reflection.FieldInfo field = value.GetType().GetField(name);
            if (field == null) {
                return name;
            }
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length != 0) {
                return attributes[0].Description;
            }
            return name;
        }
        public static string q2Yr(this object text) {
            return string.Concat(fraD.xraI.qESJ(215986), (string)text);
        }
        public static string Times(this object text, double multiple) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            // The counter is compared with a double, so fractional multiples round up: 2.5 gives
            // three copies, and zero or a negative multiple gives an empty string.
            for (int count = 0; count < multiple; count++) {
                result.Append((string)text);
            }
            return result.ToString();
        }
        public static string r2Yj(this System.Collections.Generic.IEnumerable<string> values, char separator) {
            return F2Y7(values, separator.ToString());
        }
        public static string F2Y7(this System.Collections.Generic.IEnumerable<string> values, object separator) {
            return string.Join((string)separator, values);
        }
        public static string p2YG(this object format, params object[] args) {
            // Formats with the invariant culture, unlike the byte-size helpers above.
            return string.Format(P2YF, (string)format, args);
        }
        public static string T2YO(this bool value) {
            return value.ToString();
        }
        public static string f2Y2(this double value) {
            return value.ToString(P2YF);
        }
        public static string U2Yg(this int value) {
            return value.ToString(P2YF);
        }
        public static string S2Yq(this long value) {
            return value.ToString(P2YF);
        }
        public static string K2YY(this ulong value) {
            return value.ToString(P2YF);
        }
        /// <summary>
        /// Invariant number text followed by the suffix qESJ(100310); s2Yc does the same for int.
        /// </summary>
        public static string u2Yn(this double value) {
            return value.ToString(P2YF) + fraD.xraI.qESJ(100310);
        }
        public static string s2Yc(this int value) {
            return value.ToString(P2YF) + fraD.xraI.qESJ(100310);
        }
        public static string w2YI(this object text) {
            return r2YE(((string)text).ToCharArray());
        }
        /// <summary>
        /// A NUL character appends qESJ(215996) and a line break. Any other character is formatted
        /// with both the character and its integer code.
        /// </summary>
        public static string r2YE(this System.Collections.Generic.IEnumerable<char> characters) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (char character in characters) {
                if (character == 0) {
                    result.AppendLine(fraD.xraI.qESJ(215996));
                } else {
                    result.AppendFormat(fraD.xraI.qESJ(216018), (object)character, (object)(int)character);
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// Not an extension method. It parses with NumberStyles.Float and the invariant culture, so
        /// decimals and exponents are accepted but thousands separators are not.
        /// </summary>
        public static bool v2Ye(object text, out double result) {
            return double.TryParse((string)text, System.Globalization.NumberStyles.Float, P2YF, out result);
        }
        /// <summary>
        /// HexNumber accepts only hex digits and surrounding white space, with no "0x" prefix: "ff"
        /// gives 255 and "0xff" fails.
        /// </summary>
        public static bool r2Y1(object text, out int result) {
            return int.TryParse((string)text, System.Globalization.NumberStyles.HexNumber, P2YF, out result);
        }
        public static bool p2Yu(object text, out int result) {
            return int.TryParse((string)text, System.Globalization.NumberStyles.Integer, P2YF, out result);
        }
        /// <summary>
        /// Builds the three regexes once, so each call reuses them. It fills wordCategories before
        /// N2qa can read it, and fixes P2YF to the invariant culture.
        /// </summary>
        static aUs() {
            f2Yl = new System.Text.RegularExpressions.Regex(fraD.xraI.qESJ(216044));
            strippedPattern = new System.Text.RegularExpressions.Regex(fraD.xraI.qESJ(216054));
            substitutedPattern = new System.Text.RegularExpressions.Regex(fraD.xraI.qESJ(216084));
            BGc.IGt<System.Globalization.UnicodeCategory> categories = new BGc.IGt<System.Globalization.UnicodeCategory>();
            categories.Add(System.Globalization.UnicodeCategory.DecimalDigitNumber);
            categories.Add(System.Globalization.UnicodeCategory.UppercaseLetter);
            categories.Add(System.Globalization.UnicodeCategory.ConnectorPunctuation);
            categories.Add(System.Globalization.UnicodeCategory.LowercaseLetter);
            categories.Add(System.Globalization.UnicodeCategory.OtherLetter);
            categories.Add(System.Globalization.UnicodeCategory.TitlecaseLetter);
            categories.Add(System.Globalization.UnicodeCategory.ModifierLetter);
            categories.Add(System.Globalization.UnicodeCategory.NonSpacingMark);
            wordCategories = categories;
            P2YF = System.Globalization.CultureInfo.InvariantCulture;
        }
    }
}
