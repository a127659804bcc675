using System;

namespace nx45
{
    /// <summary>
    /// A place in a rich text document (build C): the paragraph index and the character offset
    /// inside that paragraph. Places order by paragraph first, then by offset.
    /// </summary>
    public struct mx4g : IComparable<mx4g>, IEquatable<mx4g>
    {
        public int Paragraph;

        public int Location;

        public mx4g(int paragraph, int location)
        {
            Paragraph = paragraph;
            Location = location;
        }

        public static implicit operator mx4g(ValueTuple<int, int> a)
        {
            return new mx4g(a.Item1, a.Item2);
        }

        /// <summary>
        /// Moves the offset only; the paragraph stays, so the result may lie past its end.
        /// </summary>
        public static mx4g operator +(mx4g a, int delta)
        {
            return new mx4g(a.Paragraph, a.Location + delta);
        }

        public int CompareTo(mx4g other)
        {
            if (Paragraph != other.Paragraph)
                return Paragraph.CompareTo(other.Paragraph);
            return Location.CompareTo(other.Location);
        }

        public bool Equals(mx4g other)
        {
            return Paragraph == other.Paragraph && Location == other.Location;
        }

        public override bool Equals(object obj)
        {
            return obj is mx4g other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Paragraph * 397 ^ Location;
        }

        public static bool operator ==(mx4g a, mx4g b) => a.Equals(b);

        public static bool operator !=(mx4g a, mx4g b) => !a.Equals(b);

        public static bool operator <(mx4g a, mx4g b) => a.CompareTo(b) < 0;

        public static bool operator >(mx4g a, mx4g b) => a.CompareTo(b) > 0;

        public static bool operator <=(mx4g a, mx4g b) => a.CompareTo(b) <= 0;

        public static bool operator >=(mx4g a, mx4g b) => a.CompareTo(b) >= 0;
    }
}
