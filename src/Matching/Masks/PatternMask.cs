/*
 * Holds a pattern string, a result string, a length and a 256-entry integer table, set to empty or
 * zero by the constructor. The table array is made once and never replaced, so only its contents
 * can change through Condition.
 */
namespace Matching.Masks
{
    public class PatternMask
    {
        private string pattern;

        private readonly int[] condition;

        private string result;

        private int length;

        public string GetPattern()
        {
            return pattern;
        }

        public void SetPattern(string value)
        {
            pattern = value;
        }

        public int[] Condition
        {
            get
            {
                return condition;
            }
        }

        public string GetResult()
        {
            return result;
        }

        public void SetResult(string value)
        {
            result = value;
        }

        public int GetLength()
        {
            return length;
        }

        public void SetLength(int value)
        {
            length = value;
        }

        public PatternMask()
        {
            dLvA.DLvO.MTTr();
            pattern = "";
            // Gives one entry for each character code from 0 to 255, the same size as
            // PatternRule's table.
            condition = new int[256];
            result = "";
        }
    }
}
