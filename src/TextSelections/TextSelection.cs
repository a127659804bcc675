/*
 * Holds an immutable selection as a start index and a length. It is created only from a range
 * object by FromRange, because the constructor is private.
 */
namespace TextSelections
{
    public class TextSelection
    {
        private readonly int start;

        private readonly int length;

        public int Start
        {
            get
            {
                return start;
            }
        }

        public int Length
        {
            get
            {
                return length;
            }
        }

        private TextSelection(int start, int length)
        {
            VxDz.txDm.oWct5B();
            this.start = start;
            this.length = length;
        }

        public static TextSelection FromRange(object range)
        {
            // The range must be an m2H.q2d, since any other object throws InvalidCastException on
            // the cast.
            return new TextSelection(((m2H.q2d)range).Start, ((m2H.q2d)range).Length);
        }
    }
}
