/*
 * Represents a point in text as a paragraph index plus an offset inside that paragraph, ordered
 * first by paragraph and then by offset. Positions convert implicitly to and from (int, int)
 * tuples. Adding or subtracting an integer moves only the offset, so a shift never crosses into
 * another paragraph. Equality and hashing use both fields.
 */
using System;
using System.Diagnostics;

namespace QuaratiaRPConv
{
    /// a text location
    [DebuggerDisplay("{GetType().Name} - (par:{ParagraphIndex}, loc:{Location})")]
    public struct TextPosition
    {
        private int paragraphIndex;
        private int location;

        public TextPosition(int p, int loc)
        {
            paragraphIndex = p;
            location = loc;
        }

        /// get the paragraph index
        public int ParagraphIndex
        {
            readonly get { return paragraphIndex; }
            set { paragraphIndex = value; }
        }

        /// get the inner location
        public int Location
        {
            readonly get { return location; }
            set { location = value; }
        }

        /// output the two values
        public void Destruct(out int i, out int j)
        {
            i = ParagraphIndex;
            j = Location;
        }

        /// is on the first position
        public bool IsZero
        {
            // True only for (0, 0); a zero offset in a later paragraph counts as IsParagraphStart
            // but not IsZero.
            get { return ParagraphIndex == 0 && Location == 0; }
        }

        /// is at the start of its paragraph
        public bool IsParagraphStart
        {
            get { return Location == 0; }
        }

        public static bool operator ==(TextPosition a, TextPosition b)
        {
            return a.EqualsTo(b);
        }

        public static bool operator !=(TextPosition a, TextPosition b)
        {
            return !(a == b);
        }

        /// <summary>
        /// With the reverse conversion below, a tuple literal such as (3, 4) can be used wherever a
        /// TextPosition is expected.
        /// </summary>
        public static implicit operator ValueTuple<int, int>(TextPosition a)
        {
            return new ValueTuple<int, int>(a.ParagraphIndex, a.Location);
        }

        public static implicit operator TextPosition(ValueTuple<int, int> a)
        {
            return new TextPosition(a.Item1, a.Item2);
        }

        public static TextPosition operator +(TextPosition a, int b)
        {
            // Only Location changes, e.g. (2, 5) + 3 gives (2, 8); nothing clamps the offset, so
            // (2, 1) - 3 gives (2, -2).
            return (TextPosition)new ValueTuple<int, int>(a.ParagraphIndex, a.Location + b);
        }

        public static TextPosition operator -(TextPosition a, int b)
        {
            return (TextPosition)new ValueTuple<int, int>(a.ParagraphIndex, a.Location - b);
        }

        public static bool operator >(TextPosition a, TextPosition b)
        {
            // Paragraph index decides first and offset only breaks ties, so (1, 99) is less than
            // (2, 0).
            if (a.ParagraphIndex > b.ParagraphIndex)
                return true;
            else if (a.ParagraphIndex != b.ParagraphIndex)
                return false;
            else
                return a.Location > b.Location;
        }

        public static bool operator <(TextPosition a, TextPosition b)
        {
            // Defined as the negation of >=, and <= likewise negates >.
            return !(a >= b);
        }

        public static bool operator >=(TextPosition a, TextPosition b)
        {
            if (a.ParagraphIndex > b.ParagraphIndex)
                return true;
            else if (a.ParagraphIndex != b.ParagraphIndex)
                return false;
            else
                return a.Location >= b.Location;
        }

        public static bool operator <=(TextPosition a, TextPosition b)
        {
            return !(a > b);
        }

        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type compare unequal.
            if (obj is TextPosition)
                return EqualsTo((TextPosition)obj);
            return false;
        }

        /// get if the positions equal
        public bool EqualsTo(TextPosition a)
        {
            return ParagraphIndex == a.ParagraphIndex && Location == a.Location;
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so (1, 2) hashes to 397 ^ 2 = 399.
            return ParagraphIndex.GetHashCode() * 397 ^ Location.GetHashCode();
        }

        public override string ToString()
        {
            // Both the format string and its first argument come from localized resources.
            return string.Format(Resources.GetLocString(3301L), Resources.GetLocString(3313L), ParagraphIndex, Location);
        }
    }
}
