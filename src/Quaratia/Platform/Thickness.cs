using System;
using System.Diagnostics;

namespace Quaratia.Platform
{
    /// <summary>
    /// The widths of the four edges of a margin, padding or border, in left, top, right, bottom
    /// order. The readable twin of build A's BAW8.BoundingBox and behaves the same way.
    /// </summary>
    [DebuggerDisplay("{Left}, {Top}, {Right}, {Bottom}")]
    public struct Thickness : IEquatable<Thickness>
    {
        /// <summary>
        /// All four edges zero; the same value as default(Thickness).
        /// </summary>
        public static readonly Thickness Empty = new Thickness(0d);

        public static Thickness Zero => new Thickness(0d);

        /// <summary>
        /// The same width on every edge.
        /// </summary>
        public Thickness(double uniform)
        {
            Left = Top = Right = Bottom = uniform;
        }

        /// <summary>
        /// The first value goes to both Left and Right, the second to both Top and Bottom.
        /// </summary>
        public Thickness(double horizontal, double vertical)
        {
            Left = Right = horizontal;
            Top = Bottom = vertical;
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        /// <summary>
        /// Sums of the opposite edges: the room the thickness takes across and down.
        /// </summary>
        public double Width => Left + Right;
        public double Height => Top + Bottom;

        /// <summary>
        /// Each edge may differ by less than 1e-05 and the two still compare equal.
        /// </summary>
        public static bool operator ==(Thickness a, Thickness b)
        {
            return IsNear(a.Left, b.Left) && IsNear(a.Top, b.Top) && IsNear(a.Right, b.Right) && IsNear(a.Bottom, b.Bottom);
        }

        public static bool operator !=(Thickness a, Thickness b)
        {
            return !(a == b);
        }

        public static Thickness operator +(Thickness a, Thickness b)
        {
            return new Thickness(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
        }

        public static Thickness operator -(Thickness a, Thickness b)
        {
            return new Thickness(a.Left - b.Left, a.Top - b.Top, a.Right - b.Right, a.Bottom - b.Bottom);
        }

        private static bool IsNear(double a, double b)
        {
            return Math.Abs(a - b) < 1e-05;
        }

        public bool Equals(Thickness other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Thickness && Equals((Thickness)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Left.GetHashCode();
                hashCode = (hashCode * 397) ^ Right.GetHashCode();
                hashCode = (hashCode * 397) ^ Top.GetHashCode();
                hashCode = (hashCode * 397) ^ Bottom.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"{Left}, {Top}, {Right}, {Bottom}";
        }
    }
}
