/*
 * Carries one compiled pattern. It has a 256-entry table where bit n of Condition[c] marks
 * character c as allowed at position n, plus the position count, a dash count, and flags for
 * start, end and word-start anchoring. PatternCompiler.Compile fills the table, length, flags and
 * dash count, and the text is set separately.
 */
namespace Matching.Rules
{
    public class PatternRule
    {
        private bool anchoredAtStart;

        private readonly int[] condition;

        private int length;

        private int dashCount;

        private bool anchoredAtEnd;

        private bool wordStart;

        private string text;

        public bool IsAnchoredAtStart()
        {
            return anchoredAtStart;
        }

        public void SetAnchoredAtStart(bool value)
        {
            anchoredAtStart = value;
        }

        public int[] Condition
        {
            get
            {
                return condition;
            }
        }

        public int GetLength()
        {
            return length;
        }

        public void SetLength(int value)
        {
            length = value;
        }

        public int GetDashCount()
        {
            return dashCount;
        }

        public void SetDashCount(int value)
        {
            dashCount = value;
        }

        public bool IsAnchoredAtEnd()
        {
            return anchoredAtEnd;
        }

        public void SetAnchoredAtEnd(bool value)
        {
            anchoredAtEnd = value;
        }

        public bool IsWordStart()
        {
            return wordStart;
        }

        public void SetWordStart(bool value)
        {
            wordStart = value;
        }

        public string GetText()
        {
            return text;
        }

        public void SetText(string value)
        {
            text = value;
        }

        public PatternRule()
        {
            dLvA.DLvO.MTTr();
            // The table is fixed at 256 entries, so only character codes 0 to 255 can index it.
            // With int masks, only 32 positions get distinct bits.
            condition = new int[256];
        }
    }
}
