/*
 * Holds four edge widths (left, top, right, bottom) that are summed rather than spanned, so Width
 * is Left + Right and Height is Top + Bottom, like a margin. Boxes compare equal when every edge
 * agrees within 1e-05. Addition and subtraction work edge by edge, and adding a box to a Size2D
 * grows the size by the box's totals.
 */
using dLvA;
using Size2D = global::Geometry.Size2D;
using System.Diagnostics;
using Utilities.Numerics;
using Size = global::Geometry.Size2D;

namespace BAW8
{
    [DebuggerDisplay("{Left}, {Top}, {Right}, {Bottom}")]
    public partial struct BoundingBox
    {
        /// <summary>
        /// Assigned once in the static constructor, with 1 on every side.
        /// </summary>
        public static readonly BoundingBox Unit;

        static BoundingBox()
        {
            DLvO.MTTr();
            Unit = new BoundingBox(1d);
        }

        /// <summary>The same width on every side (B's prKz and C's RectD convert the same way).</summary>
        public static implicit operator BoundingBox(double n) => new BoundingBox(n);

        /// <summary>
        /// Zero and One build a new value on each access, while Unit is a single stored field.
        /// </summary>
        public static BoundingBox Zero => new BoundingBox(0d);
        public static BoundingBox One => new BoundingBox(1d);

        public BoundingBox(double n)
        {
            DLvO.MTTr();
            // The chained assignment gives all four edges the same value n.
            Left = ( Right = ( Top = ( Bottom = n ) ) );
        }

        /// <summary>
        /// n goes to both left and right, and m goes to both top and bottom; (2, 3) gives a Width
        /// of 4 and a Height of 6.
        /// </summary>
        public BoundingBox(double n, double m)
        {
            DLvO.MTTr();
            Right = (Left = n);
            Top = (Bottom = m);
        }

        /// <summary>
        /// Each edge on its own, in the order of the debugger display: left, top, right, bottom.
        /// </summary>
        public BoundingBox(double left, double top, double right, double bottom)
        {
            DLvO.MTTr();
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { readonly get; set; }
        public double Right { readonly get; set; }
        public double Top { readonly get; set; }
        public double Bottom { readonly get; set; }

        /// <summary>
        /// Top 2 and Bottom 3 give a Height of 5, a total thickness and not a distance between
        /// edges.
        /// </summary>
        public double Height => Top + Bottom;
        public double Width => Left + Right;

        /// <summary>
        /// The (Width, Height) tuple becomes a Size through a conversion that Size2D must offer.
        /// </summary>
        public Size Size => (Width, Height);

        public static bool operator ==(BoundingBox a, BoundingBox b)
        {
            // Each edge is compared with IsNear at a tolerance of 1e-05, so tiny floating-point
            // drift still counts as equal.
            return NumericExtensions.IsNear(a.Left, b.Left, 1e-05) && NumericExtensions.IsNear(a.Right, b.Right, 1e-05) && NumericExtensions.IsNear(a.Top, b.Top, 1e-05) && NumericExtensions.IsNear(a.Bottom, b.Bottom, 1e-05);
        }

        public static bool operator !=(BoundingBox a, BoundingBox b)
        {
            return !(a == b);
        }
        public static BoundingBox operator +(BoundingBox a, BoundingBox b)
        {
            return new BoundingBox(a.Left + b.Left, a.Top + b.Top, a.Right + b.Right, a.Bottom + b.Bottom);
        }
        /// <summary>
        /// Grows a size by the box's total width and height, as Size2D + Thickness does.
        /// </summary>
        public static global::Geometry.Size2D operator +(global::Geometry.Size2D a, BoundingBox b)
        {
            // A 10 by 20 size plus the box (1, 2, 3, 4) gives 14 by 26.
            return new global::Geometry.Size2D(a.Width + b.Width, a.Height + b.Height);
        }
        public static BoundingBox operator -(BoundingBox a, BoundingBox b)
        {
            // Edges are not clamped, so the result can have negative widths.
            return new BoundingBox(a.Left - b.Left, a.Top - b.Top, a.Right - b.Right, a.Bottom - b.Bottom);
        }
        public override string ToString()
        {
            return $"{Left}, {Top}, {Right}, {Bottom}";
        }

        public bool Equals(BoundingBox other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Values of any other type give false; a boxed BoundingBox uses the same tolerant ==.
            return obj is BoundingBox && Equals((BoundingBox)obj);
        }
        public override int GetHashCode()
        {
            // unchecked lets the multiplications by 397 wrap on overflow instead of throwing in a
            // checked build.
            unchecked
            {
                var hashCode = Left.GetHashCode();
                hashCode = (hashCode * 397) ^ Right.GetHashCode();
                hashCode = (hashCode * 397) ^ Top.GetHashCode();
                hashCode = (hashCode * 397) ^ Bottom.GetHashCode();
                return hashCode;
            }
        }
    }
}
