/*
 * Applies and reverses affix rules on words. Each rule carries a per-character bitmask table
 * Condition, a pattern length Lr6D(), and the strings kr6a() and Ar6S(). ParsePattern fills the
 * table from a pattern such as "[^aeiou]y": for character code c, bit i of Condition[c] is set
 * when c may stand at pattern position i. ApplyPrefixRules and ApplySuffixRules try each rule of a
 * group in order against the start or end of the word, and for the first rule that matches they
 * replace kr6a().Length characters with Ar6S(). RevertPrefix and RevertSuffix undo one rule: they
 * strip Ar6S(), put back kr6a() and accept the result only if it still fits the pattern.
 */
using System;

namespace TextRules
{
    abstract class AffixRules
    {
        public static string ApplyPrefixRules(object text, object ruleSet)
        {
            // The finally block disposes the enumerator when it implements IDisposable, including
            // when a rule matches and the method returns early.
            ItemEnumerators.ItemEnumerator rules = ((ItemGroups.ItemGroup)ruleSet).GetItems().GetItemEnumerator();

            try
            {
                while (rules.MoveNext())
                {
                    jr6Z.Vr6X rule = rules.Current;
                    // Words shorter than the pattern cannot match this rule. Each of the first
                    // Lr6D() characters must have its position bit set, and the loop stops at the
                    // first miss, so matched equals Lr6D() only when all of them fit.
                    if (((string)text).Length >= rule.Lr6D())
                    {
                        int matched = 0;

                        for (int i = 0; i < rule.Lr6D(); ++i)
                        {
                            int code = ((string)text)[i];

                            if ((rule.Condition[code] & 1 << i) != (1 << i))
                            {
                                break;
                            }

                            ++matched;
                        }

                        if (matched == rule.Lr6D())
                        {
                            // The first matching rule wins: kr6a().Length leading characters are
                            // dropped and Ar6S() is put in front. If no rule matches, the word
                            // comes back unchanged.
                            string result = ((string)text).Substring(rule.kr6a().Length);
                            result = rule.Ar6S() + result;
                            return result;
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = rules as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            return (string)text;
        }

        public static string ApplySuffixRules(object text, object ruleSet)
        {
            ItemEnumerators.ItemEnumerator rules = ((ItemGroups.ItemGroup)ruleSet).GetItems().GetItemEnumerator();

            try
            {
                while (rules.MoveNext())
                {
                    jr6Z.Vr6X rule = rules.Current;
                    if (((string)text).Length >= rule.Lr6D())
                    {
                        int matched = 0;
                        int position = 0;
                        while (position < rule.Lr6D())
                        {
                            // Position 0 lines up with the character Lr6D() places from the end.
                            // Example with pattern "[^aeiou]y", kr6a() "y" and Ar6S() "ies": for
                            // "fly", text[1] 'l' has bit 0 set and text[2] 'y' has bit 1 set, so 2
                            // of 2 positions match.
                            int code = ((string)text)[((string)text).Length - (rule.Lr6D() - position)];
                            if ((rule.Condition[code] & 1 << position) == (1 << position))
                            {
                                ++matched;
                            }
                            else
                            {
                                break;
                            }
                            ++position;
                        }

                        if (matched == rule.Lr6D())
                        {
                            // Continuing the example, keptLength is 3 - 1 = 2, which gives "fl" +
                            // "ies" = "flies".
                            int keptLength = ((string)text).Length - rule.kr6a().Length;
                            string result = ((string)text).Substring(0, keptLength) + rule.Ar6S();
                            return result;
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable = rules as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            return (string)text;
        }

        public static void ParsePattern(object pattern, object rule)
        {
            // Every entry is cleared first, so the rule keeps nothing from an earlier pattern, and
            // an empty pattern leaves the table empty with length 0.
            int index = 0;
            while (index < ((jr6Z.Vr6X)rule).Condition.Length)
            {
                ((jr6Z.Vr6X)rule).Condition[index] = 0;
                ++index;
            }

            if ((string)pattern == "")
            {
                ((jr6Z.Vr6X)rule).Kr6C(0);
                return;
            }

            bool negated = false;
            bool inGroup = false;
            char[] group = new char[200];
            bool complete = false;
            int position = 0;
            int groupLength = 0;

            string text = (string)pattern;
            int charIndex = 0;
            while (charIndex < text.Length)
            {
                char current = text[charIndex];
                // A '[' opens a group, a '^' inside a group negates it, and characters inside are
                // collected until ']'. Any character outside a group, including '^', forms a
                // single position by itself.
                if (current == '[')
                {
                    inGroup = true;
                }
                else if (current == '^' & inGroup)
                {
                    negated = true;
                }
                else if (current == ']')
                {
                    complete = true;
                }
                else if (inGroup)
                {
                    group[groupLength] = current;
                    ++groupLength;
                }
                else
                {
                    complete = true;
                }

                // Example "[^ab]c.": the group gives bit 0 to every code except 'a' and 'b', 'c'
                // gets bit 1, '.' gives bit 2 to every code, and the length set afterwards is 3.
                if (complete)
                {
                    if (inGroup)
                    {
                        if (negated)
                        {
                            // A negated group first allows every code at this position, then
                            // clears the bit for each listed character.
                            int code = 0;
                            while (code < ((jr6Z.Vr6X)rule).Condition.Length)
                            {
                                ((jr6Z.Vr6X)rule).Condition[code] = ((jr6Z.Vr6X)rule).Condition[code] | 1 << position;
                                ++code;
                            }

                            int member = 0;
                            while (member < groupLength)
                            {
                                int excluded = group[member];
                                ((jr6Z.Vr6X)rule).Condition[excluded] = ((jr6Z.Vr6X)rule).Condition[excluded] & ~(1 << position);
                                ++member;
                            }
                        }
                        else
                        {
                            int member = 0;
                            while (member < groupLength)
                            {
                                int included = group[member];
                                ((jr6Z.Vr6X)rule).Condition[included] = ((jr6Z.Vr6X)rule).Condition[included] | 1 << position;
                                ++member;
                            }
                        }

                        // Group state is reset so that the next '[' starts fresh. Inside a group,
                        // '.' is stored as a literal member, not as a wildcard.
                        inGroup = false;
                        negated = false;
                        groupLength = 0;
                    }
                    else if (current == '.')
                    {
                        int code = 0;
                        while (code < ((jr6Z.Vr6X)rule).Condition.Length)
                        {
                            ((jr6Z.Vr6X)rule).Condition[code] = ((jr6Z.Vr6X)rule).Condition[code] | 1 << position;
                            ++code;
                        }
                    }
                    else
                    {
                        int code = current;
                        ((jr6Z.Vr6X)rule).Condition[code] = ((jr6Z.Vr6X)rule).Condition[code] | 1 << position;
                    }

                    complete = false;
                    ++position;
                }

                ++charIndex;
            }

            ((jr6Z.Vr6X)rule).Kr6C(position);
        }

        public static string RevertPrefix(object text, object rule)
        {
            int remaining = ((string)text).Length - ((jr6Z.Vr6X)rule).Ar6S().Length;

            // The word must be longer than Ar6S(), and the restored word must be at least Lr6D()
            // characters long for the pattern check to be possible.
            if (remaining <= 0)
            {
                return (string)text;
            }

            if (remaining + ((jr6Z.Vr6X)rule).kr6a().Length < ((jr6Z.Vr6X)rule).Lr6D())
            {
                return (string)text;
            }

            if (!((string)text).StartsWith(((jr6Z.Vr6X)rule).Ar6S()))
            {
                return (string)text;
            }

            string result = ((string)text).Substring(((jr6Z.Vr6X)rule).Ar6S().Length);
            result = ((jr6Z.Vr6X)rule).kr6a() + result;

            // Unlike the apply methods, this loop counts every position without stopping, but the
            // result is still accepted only when all Lr6D() positions match. Example with Ar6S()
            // "un", an empty kr6a() and pattern ".": "undo" becomes "do", which fits.
            int matched = 0;
            int position = 0;
            while (position < ((jr6Z.Vr6X)rule).Lr6D())
            {
                int code = result[position];
                if ((((jr6Z.Vr6X)rule).Condition[code] & 1 << position) == (1 << position))
                {
                    ++matched;
                }

                ++position;
            }

            if (matched != ((jr6Z.Vr6X)rule).Lr6D())
            {
                return (string)text;
            }

            return result;
        }

        public static string RevertSuffix(object text, object rule)
        {
            int remaining = ((string)text).Length - ((jr6Z.Vr6X)rule).Ar6S().Length;

            if (remaining <= 0)
            {
                return (string)text;
            }

            if (remaining + ((jr6Z.Vr6X)rule).kr6a().Length < ((jr6Z.Vr6X)rule).Lr6D())
            {
                return (string)text;
            }

            if (!((string)text).EndsWith(((jr6Z.Vr6X)rule).Ar6S()))
            {
                return (string)text;
            }

            // remaining is the length left after cutting Ar6S() off the end. Example: "flies" with
            // Ar6S() "ies" and kr6a() "y" gives "fl" + "y" = "fly", whose last two characters "ly"
            // fit "[^aeiou]y".
            string result = ((string)text).Substring(0, remaining);
            result = result + ((jr6Z.Vr6X)rule).kr6a();
            int matched = 0;
            int position = 0;

            while (position < ((jr6Z.Vr6X)rule).Lr6D())
            {
                int code = result[result.Length - (((jr6Z.Vr6X)rule).Lr6D() - position)];

                if ((((jr6Z.Vr6X)rule).Condition[code] & 1 << position) == (1 << position))
                {
                    ++matched;
                }

                ++position;
            }

            // If any position fails, the original text is returned rather than the stripped form.
            if (matched == ((jr6Z.Vr6X)rule).Lr6D())
            {
                return result;
            }
            else
            {
                return (string)text;
            }
        }
    }
}
