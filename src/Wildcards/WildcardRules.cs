using System;

namespace Wildcards {
    /// <summary>
    /// Each rule keeps a Condition table indexed by character code. Bit i of an entry is set when
    /// that character is allowed at pattern position i. One int therefore holds the bits of 32
    /// positions.
    /// </summary>
    internal abstract class WildcardRules {
        /// <summary>
        /// Replaces the start of a name when it matches one of the rules.
        /// </summary>
        /// <param name="filename">The name to match.</param>
        /// <param name="wildcard">The rules to match.</param>
        /// <returns>The name with its start replaced, or the name itself if no rule matches.</returns>
        public static string ReplacePrefix(object filename, object wildcard) {
            string name = (string)filename;
            // Rules are tried in order and the first match wins. The enumerator is disposed in
            // finally even when a match returns early.
            Entries.EntryEnumerator items = ((Groups.EntryGroup)wildcard).Entries.pjwd();
            try {
                while (items.MoveNext()) {
                    sSt.fSD item = items.Current;
                    // Names shorter than the pattern are skipped, which keeps name[i] in range. A
                    // rule with zero positions matches every name.
                    if (name.Length >= item.xjw1()) {
                        int matchFirstCount = 0;
                        for (int i = 0; i < item.xjw1(); i++) {
                            int c = name[i];
                            // The character code indexes Condition directly, so the table must
                            // cover every code that can occur in a name.
                            if ((item.Condition[c] & (1 << i)) != (1 << i)) {
                                break;
                            }
                            matchFirstCount++;
                        }
                        if (matchFirstCount == item.xjw1()) {
                            // The cut length comes from pjwI() rather than from the pattern
                            // length, so the two can differ.
                            string item_mid = name.Substring(item.pjwI().Length);
                            return item.djwq() + item_mid;
                        }
                    }
                }
            } finally {
                ((object)items as IDisposable)?.Dispose();
            }
            return name;
        }
        /// <summary>
        /// Replaces the end of a name when it matches one of the rules.
        /// </summary>
        /// <param name="filename">The name to match.</param>
        /// <param name="wildcard">The rules to match.</param>
        /// <returns>The name with its end replaced, or the name itself if no rule matches.</returns>
        public static string ReplaceSuffix(object filename, object wildcard) {
            string name = (string)filename;
            Entries.EntryEnumerator items = ((Groups.EntryGroup)wildcard).Entries.pjwd();
            try {
                while (items.MoveNext()) {
                    sSt.fSD item3 = items.Current;
                    if (name.Length >= item3.xjw1()) {
                        int matchLastCount = 0;
                        for (int i = 0; i < item3.xjw1(); i++) {
                            // Position i is read from the last xjw1() characters. With 3 positions
                            // and a 10-character name, positions 0, 1 and 2 read indices 7, 8 and
                            // 9.
                            int c = name[name.Length - (item3.xjw1() - i)];
                            if ((item3.Condition[c] & (1 << i)) != (1 << i)) {
                                break;
                            }
                            matchLastCount++;
                        }
                        if (matchLastCount == item3.xjw1()) {
                            // The last pjwI().Length characters are dropped and djwq() is
                            // appended.
                            int item3_mid_end = name.Length - item3.pjwI().Length;
                            string item3_mid = name.Substring(0, item3_mid_end);
                            return item3_mid + item3.djwq();
                        }
                    }
                }
            } finally {
                ((object)items as IDisposable)?.Dispose();
            }
            return name;
        }
        /// <summary>
        /// Fills the conditions of a rule from a pattern.
        /// </summary>
        /// <param name="pattern">The pattern to read.</param>
        /// <param name="wildcard">The rule to fill.</param>
        public static void FillConditions(object pattern, object wildcard) {
            sSt.fSD item = (sSt.fSD)wildcard;
            // Clearing first keeps bits from an earlier fill of the same rule out of this pattern.
            for (int j = 0; j < item.Condition.Length; j++) {
                item.Condition[j] = 0;
            }
            // A pattern equal to this string gives the rule zero positions, so it matches any name
            // when replacing.
            if ((string)pattern == fraD.xraI.qESJ(1512)) {
                item.Tjwu(0);
                return;
            }
            bool reverseBracket = false;
            bool inBracket = false;
            bool charComplete = false;
            int charPosition = 0;
            // A bracket group holds at most 200 characters.
            char[] itemChars = new char[200];
            int itemIndex = 0;
            string str = (string)pattern;
            for (int i = 0; i < str.Length; i++) {
                // Example: "[ab]c." gives 'a' and 'b' bit 0, 'c' bit 1, and every code bit 2. So
                // Condition['a'] is 5, Condition['c'] is 6, other codes are 4, and the rule has
                // three positions.
                char c = str[i];
                if (c == '[') {
                    inBracket = true;
                } else if (c == '^' & inBracket) {
                    reverseBracket = true;
                } else if (c == ']') {
                    charComplete = true;
                } else if (inBracket) {
                    itemChars[itemIndex] = c;
                    itemIndex++;
                } else {
                    charComplete = true;
                }
                if (!charComplete) {
                    continue;
                }
                if (inBracket) {
                    // A negated group first allows every code at this position, then removes the
                    // listed ones.
                    if (reverseBracket) {
                        for (int n = 0; n < item.Condition.Length; n++) {
                            item.Condition[n] = item.Condition[n] | (1 << charPosition);
                        }
                        for (int o = 0; o < itemIndex; o++) {
                            int excluded = itemChars[o];
                            item.Condition[excluded] = item.Condition[excluded] & ~(1 << charPosition);
                        }
                    } else {
                        for (int w = 0; w < itemIndex; w++) {
                            int included = itemChars[w];
                            item.Condition[included] = item.Condition[included] | (1 << charPosition);
                        }
                    }
                    inBracket = false;
                    reverseBracket = false;
                    itemIndex = 0;
                } else if (c == '.') {
                    for (int t = 0; t < item.Condition.Length; t++) {
                        item.Condition[t] = item.Condition[t] | (1 << charPosition);
                    }
                } else {
                    item.Condition[c] = item.Condition[c] | (1 << charPosition);
                }
                // Each finished literal, '.' or bracket group takes exactly one position.
                charComplete = false;
                charPosition++;
            }
            item.Tjwu(charPosition);
        }
        /// <summary>
        /// Undoes a replaced start of a name when the restored name matches the rule.
        /// </summary>
        /// <param name="filename">The name to restore.</param>
        /// <param name="wildcard">The rule to match.</param>
        /// <returns>The restored name, or the name itself if it does not match.</returns>
        public static string RestorePrefix(object filename, object wildcard) {
            string name = (string)filename;
            sSt.fSD item = (sSt.fSD)wildcard;
            // remaining > 0 requires text beyond the replacement. The length test keeps mid at
            // least xjw1() long, so mid[i] stays in range.
            int remaining = name.Length - item.djwq().Length;
            if (remaining > 0 && remaining + item.pjwI().Length >= item.xjw1() && name.StartsWith(item.djwq())) {
                string mid = item.pjwI() + name.Substring(item.djwq().Length);
                int matchCount = 0;
                for (int i = 0; i < item.xjw1(); i++) {
                    int c = mid[i];
                    // All positions are counted without stopping early; a full count means the
                    // same as the early-exit check used when replacing.
                    if ((item.Condition[c] & (1 << i)) == (1 << i)) {
                        matchCount++;
                    }
                }
                if (matchCount == item.xjw1()) {
                    return mid;
                }
            }
            // A name that starts with djwq() but whose rebuilt form fails the pattern is returned
            // unchanged.
            return name;
        }
        /// <summary>
        /// Undoes a replaced end of a name when the restored name matches the rule.
        /// </summary>
        /// <param name="filename">The name to restore.</param>
        /// <param name="wildcard">The rule to match.</param>
        /// <returns>The restored name, or the name itself if it does not match.</returns>
        public static string RestoreSuffix(object filename, object wildcard) {
            string name = (string)filename;
            sSt.fSD item = (sSt.fSD)wildcard;
            int remaining = name.Length - item.djwq().Length;
            // Same length rules as RestorePrefix, with the replacement checked at the end of the
            // name.
            if (remaining > 0 && remaining + item.pjwI().Length >= item.xjw1() && name.EndsWith(item.djwq())) {
                string mid = name.Substring(0, remaining) + item.pjwI();
                int matchCount = 0;
                for (int i = 0; i < item.xjw1(); i++) {
                    // Positions are read from the end of mid, as in ReplaceSuffix.
                    int c = mid[mid.Length - (item.xjw1() - i)];
                    if ((item.Condition[c] & (1 << i)) == (1 << i)) {
                        matchCount++;
                    }
                }
                if (matchCount == item.xjw1()) {
                    return mid;
                }
            }
            return name;
        }
    }
}
