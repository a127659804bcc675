/*
 * An immutable span of text given by a start and a length. It supports value equality, shifting by
 * an offset, conversion from an (int, int) tuple, and deconstruction back into start and length.
 */
using System.Diagnostics;

namespace Quaratia.Text
{
    [DebuggerDisplay("{GetType().Name} - (start:{Start}, len:{Length})")]
    public struct TextRange
    {
        /// <summary>
        /// Left at its default value, so Empty is (0, 0) and equals new TextRange(0, 0).
        /// </summary>
        public static readonly TextRange Empty;
        public readonly int Start;
        public readonly int Length;

        public int End
        {
            get
            {
                // End is exclusive: (3, 4) has End 7.
                return this.Start + this.Length;
            }
        }

        public TextRange(int start, int length)
        {
            this.Start = start;
            this.Length = length;
        }

        public bool Overlaps(TextRange range)
        {
            // True if the other range starts inside [Start, End). Otherwise it is false when the
            // other range ends at or before Start, and true only if it ends at or before End. For
            // example, with this = (5, 5), End 10, the range (2, 4) ends at 6, which is greater
            // than 5 and at most 10, so the result is true.
            if (range.Start >= this.Start && range.Start < this.End)
            {
                return true;
            }
            if (range.End <= this.Start)
            {
                return false;
            }
            return range.End <= this.End;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The unboxing cast throws InvalidCastException when obj is not a TextRange.
            return this.Equals((TextRange)obj);
        }

        public bool Equals(TextRange other)
        {
            return this.Start == other.Start && this.Length == other.Length;
        }

        public override int GetHashCode()
        {
            return this.Start * 397 ^ this.Length;
        }

        public static bool operator ==(TextRange lhs, TextRange rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(TextRange lhs, TextRange rhs)
        {
            return !lhs.Equals(rhs);
        }

        public static TextRange operator +(TextRange pos, int offset)
        {
            // Moves only the start and keeps the length, so (3, 4) + 2 gives (5, 4) through the
            // implicit tuple conversion.
            return (pos.Start + offset, pos.Length);
        }

        public static implicit operator TextRange((int, int) value)
        {
            return new TextRange(value.Item1, value.Item2);
        }

        public void Deconstruct(out int start, out int length)
        {
            start = this.Start;
            length = this.Length;
        }
    }
}
