/*
 * Represents a place in text as a paragraph index plus a location inside that paragraph, with
 * equality, ordering, integer offsets and tuple conversions. Comparisons check the paragraph first
 * and then the location, so positions sort in reading order. Integer arithmetic moves only the
 * location.
 */
using System;
using System.Diagnostics;

namespace LrEU
{
    [DebuggerDisplay("{GetType().Name} - (par:{ParagraphIndex}, loc:{Location})")]
    public struct TextPosition
    {
        public TextPosition(int paraIndex, int b) : this()
        {
            Lraj.eraw.uYtZJ6();
            Location = b;
            ParagraphIndex = paraIndex;
        }

        public int ParagraphIndex { get; set; }

        public int Location { get; set; }

        /// <summary>
        /// Unpacks as (paragraph, location), in that order.
        /// </summary>
        public void Deconstruct(out int l, out int r)
        {
           l = ParagraphIndex;
           r = Location;
        }
        /// <summary>
        /// Zero position.
        /// </summary>
        public bool IsZero
        {
           get { return ParagraphIndex == 0 && Location == 0; }
        }

        /// <summary>
        /// Zero location.
        /// </summary>
        public bool IsZeroLocation
        {
           // True at the start of any paragraph, while IsZero also needs paragraph 0.
           get { return Location == 0; }
        }

        public static bool operator ==(TextPosition a, TextPosition b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(TextPosition a, TextPosition b)
        {
            return !(a == b);
        }

        public static implicit operator (int paraIndex, int Location)(TextPosition a)
        {
            return (a.ParagraphIndex, a.Location);
        }

        /// <summary>
        /// Lets callers write a tuple such as (1, 4) wherever a TextPosition is expected.
        /// </summary>
        public static implicit operator TextPosition((int paraIndex, int Location) a)
        {
            return new TextPosition(a.paraIndex, a.Location);
        }
        /// <summary>
        /// No bounds are checked, so the location can drop below zero: (2, 1) - 3 gives (2, -2).
        /// </summary>
        public static TextPosition operator +(TextPosition a, int b)
        {
            return new TextPosition(a.ParagraphIndex, a.Location + b);
        }

        public static TextPosition operator -(TextPosition a, int b)
        {
            return new TextPosition(a.ParagraphIndex, a.Location - b);
        }

        public static bool operator >(TextPosition a, TextPosition b)
        {
            // The paragraph decides first, so (2, 0) > (1, 50) is true despite the smaller
            // location.
            if(a.ParagraphIndex != b.ParagraphIndex)
                return a.ParagraphIndex > b.ParagraphIndex;
            else
                return a.Location > b.Location;
        }

        public static bool operator <(TextPosition a, TextPosition b)
        {
            // Defined as the negation of >=, so exactly one of a < b and a >= b holds.
            return !(a >= b);
        }

        public static bool operator >=(TextPosition a, TextPosition b)
        {
            if(a.ParagraphIndex != b.ParagraphIndex)
                return a.ParagraphIndex > b.ParagraphIndex;
            return a.Location >= b.Location;
        }

        public static bool operator <=(TextPosition a, TextPosition b)
        {
            return !(a > b);
        }

        public override bool Equals(object a)
        {
            // Null and boxed values of other types compare unequal.
            return a is TextPosition && Equals((TextPosition)a);
        }

        public bool Equals(TextPosition a)
        {
            return ParagraphIndex == a.ParagraphIndex && Location == a.Location;
        }

        public override int GetHashCode()
        {
            // Scaling the paragraph hash by 397 keeps swapped pairs apart: (1, 2) hashes to 397 ^
            // 2 = 399, while (2, 1) gives 794 ^ 1 = 795.
            var hashCode = ParagraphIndex.GetHashCode() * 397;
            return hashCode ^ Location.GetHashCode();
        }

        public override string ToString()
        {
            // The format string and the first format argument both come from fraD.xraI.qESJ, and
            // the paragraph and location follow as the next two arguments.
            return string.Format(fraD.xraI.qESJ(563354), fraD.xraI.qESJ(563406), ParagraphIndex, Location);
        }
    }
}
namespace mrE6
{
    /// <summary>
    /// Adds only a public parameterless constructor to HrEf.OrEd.
    /// </summary>
    public class DefaultImplementation : HrEf.OrEd
    {
        public DefaultImplementation()
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
