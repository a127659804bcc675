/*
 * Compiles a pattern string into a PatternRule's bit table. For each token position it sets that
 * position's bit in the Condition entry of every character allowed there, so bit n of Condition[c]
 * means c may stand at position n. A parenthesized group makes one position that accepts each
 * listed character. '$', '^', '<' and '-' only set flags or count dashes, and digits are skipped.
 * The rule is updated in place, and its Length counts the positions.
 */
using Matching.Rules;

namespace Matching.Compilation
{
    internal abstract class PatternCompiler
    {
        public static void Compile(object pattern, ref PatternRule rule)
        {
            // Only the table is cleared here. Length, the flags and the dash count keep their
            // earlier values, and new bits start at the current Length.
            for (int index = 0; index < rule.Condition.Length; index++)
            {
                rule.Condition[index] = 0;
            }

            bool inGroup = false;
            bool tokenReady = false;
            // A group holds at most 200 characters. A longer one throws IndexOutOfRangeException.
            char[] group = new char[200];
            int groupLength = 0;
            // The cast throws InvalidCastException if pattern is not a string.
            string text = (string)pattern;

            for (int position = 0; position < text.Length; position++)
            {
                char character = text[position];
                switch (character)
                {
                    case '$':
                        rule.SetAnchoredAtEnd(true);
                        break;
                    case '(':
                        inGroup = true;
                        break;
                    case ')':
                        tokenReady = true;
                        break;
                    case '-':
                        rule.SetDashCount(rule.GetDashCount() + 1);
                        break;
                    case '<':
                        rule.SetWordStart(true);
                        break;
                    case '^':
                        rule.SetAnchoredAtStart(true);
                        break;
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        break;
                    // Tracing "a(bc)": 'a' sets bit 0 of Condition['a']. Then 'b' and 'c' are
                    // buffered, and ')' sets bit 1 of both Condition['b'] and Condition['c'],
                    // leaving Length 2.
                    default:
                        if (inGroup)
                        {
                            group[groupLength] = character;
                            groupLength++;
                        }
                        else
                        {
                            tokenReady = true;
                        }
                        break;
                }

                if (!tokenReady)
                {
                    continue;
                }

                // A ')' with no open group reaches the else branch, so the ')' itself is stored as
                // a literal at that position.
                if (inGroup)
                {
                    for (int member = 0; member < groupLength; member++)
                    {
                        int code = group[member];
                        rule.Condition[code] = rule.Condition[code] | 1 << rule.GetLength();
                    }
                    inGroup = false;
                    groupLength = 0;
                }
                else
                {
                    // Character codes above 255 fall outside the 256-entry table and throw
                    // IndexOutOfRangeException.
                    int code = character;
                    // The int shift uses only the low 5 bits of the count, so position 32 reuses
                    // bit 0.
                    rule.Condition[code] = rule.Condition[code] | 1 << rule.GetLength();
                }

                tokenReady = false;
                rule.SetLength(rule.GetLength() + 1);
            }
        }
    }
}
