/*
 * Turns a pattern string into the per-position character masks of a CharPattern. It walks the text
 * once and closes one term per plain character or per parenthesised group. For each closed term it
 * sets bit Length in Condition for the term's characters, then increments Length.
 */
using Frame.Interactions.Patterns;

namespace Frame.Interactions.Parsing
{
	internal abstract class CharPatternParser
	{
		public static void Parse(object pattern, ref CharPattern result)
		{
			// Only the Condition bits are cleared here. Length, DashCount and the flags keep the
			// values result already holds.
			for (int i = 0; i < result.Condition.Length; i++)
			{
				result.Condition[i] = 0;
			}

			bool inGroup = false;
			bool termComplete = false;
			char[] group = new char[200];
			int groupLength = 0;
			// The pattern argument must be a string, because this cast fails on any other type.
			string text = (string)pattern;

			for (int index = 0; index < text.Length; index++)
			{
				char ch = text[index];
				switch (ch)
				{
				case '$':
					result.AnchorEnd = true;
					break;
				case '(':
					inGroup = true;
					break;
				case ')':
					termComplete = true;
					break;
				case '-':
					result.DashCount++;
					break;
				case '<':
					result.HasAngleMarker = true;
					break;
				case '^':
					result.AnchorStart = true;
					break;
				// Digits are skipped: they neither close a term nor join a group.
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
				default:
					if (inGroup)
					{
						group[groupLength] = ch;
						groupLength++;
					}
					else
					{
						termComplete = true;
					}
					break;
				}

				// Marker characters and an opening parenthesis leave termComplete false, so they
				// add no position.
				if (!termComplete)
				{
					continue;
				}

				// Example: for "a(bc)", 'a' sets bit 0 in Condition['a'] and Length becomes 1.
				// Then 'b' and 'c' are buffered, and ')' sets bit 1 in Condition['b'] and
				// Condition['c'], making Length 2.
				if (inGroup)
				{
					for (int m = 0; m < groupLength; m++)
					{
						result.Condition[group[m]] |= 1 << result.Length;
					}
					inGroup = false;
					groupLength = 0;
				}
				else
				{
					result.Condition[ch] |= 1 << result.Length;
				}

				termComplete = false;
				result.Length++;
			}
		}
	}
}
