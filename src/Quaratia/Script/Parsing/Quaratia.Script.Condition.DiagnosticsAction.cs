/*
 * Parses a condition string into a ScriptCondition. Each plain letter, or each parenthesized group
 * of letters, becomes one generation, and its characters get that generation's bit in Condition.
 * Marker characters set flags or count minus signs without advancing the generation, and digits
 * are skipped.
 */
namespace Quaratia.Script.Parsing
{
  internal abstract class ConditionParser
  {
    public static void Parse(object data, ref ScriptCondition condition)
    {
      // Only Condition is cleared; the generation, the minus count and the flags keep their
      // previous values.
      for (int index = 0; index < condition.Condition.Length; ++index)
        condition.Condition[index] = 0;
      bool inGroup = false;
      bool pending = false;
      // A single group can hold at most 200 letters.
      char[] group = new char[200];
      int groupLength = 0;
      string text = (string) data;
      for (int position = 0; position < text.Length; ++position)
      {
        char ch = text[position];
        switch (ch)
        {
          case '$':
            condition.SetIsArgument(true);
            break;
          case '(':
            inGroup = true;
            break;
          case ')':
            pending = true;
            break;
          case '-':
            condition.SetMinusCount(condition.GetMinusCount() + 1);
            break;
          case '<':
            condition.SetIsOtherArgument(true);
            break;
          case '^':
            condition.SetInverted(true);
            break;
          default:
            if (ch >= '0' && ch <= '9')
              break;
            if (inGroup)
              group[groupLength++] = ch;
            else
              pending = true;
            break;
        }
        // Example starting from generation 0: "A(BC)" sets Condition['A'] to 1, then sets
        // Condition['B'] and Condition['C'] to 2, and leaves the generation at 2.
        if (!pending)
          continue;
        if (inGroup)
        {
          for (int index = 0; index < groupLength; ++index)
            condition.Condition[group[index]] |= 1 << condition.GetGeneration();
          inGroup = false;
          groupLength = 0;
        }
        else
        {
          // Condition is indexed by character code and has 256 entries, so each letter must have a
          // code below 256.
          condition.Condition[ch] |= 1 << condition.GetGeneration();
        }
        pending = false;
        condition.SetGeneration(condition.GetGeneration() + 1);
      }
    }
  }
}
