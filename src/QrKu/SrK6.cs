using System;
using MathUtilities;

namespace QrKu
{
    /// <summary>
    /// Orders direction vectors by quadrant, then by slope within the quadrant.
    /// </summary>
    public class SrK6 : IComparable
    {
        internal readonly double X;

        internal readonly double Y;

        public SrK6(irxv.srxh vector)
        {
            X = vector.X;
            Y = vector.Y;
        }

        public int CompareTo(object obj)
        {
            // Non-angle objects compare as equal.
            if (!(obj is SrK6 other))
            {
                return 0;
            }
            int quadrant = GetQuadrant(this);
            int otherQuadrant = GetQuadrant(other);
            if (quadrant != otherQuadrant)
            {
                return quadrant > otherQuadrant ? 1 : -1;
            }
            // X may be zero, giving an infinite or NaN slope; the vertical check below covers two
            // near-vertical vectors.
            double slope = Y / X;
            double otherSlope = other.Y / other.X;
            if (slope.IsClose(otherSlope, 1E-05))
            {
                return 0;
            }
            if (X.IsZero(1E-05) && other.X.IsZero(1E-05))
            {
                return 0;
            }
            return slope > otherSlope ? 1 : -1;
        }

        /// <summary>
        /// The quadrants are numbered 0 to 3 counterclockwise from positive X and Y; a vector on an
        /// axis falls into the higher-numbered quadrant.
        /// </summary>
        private static int GetQuadrant(SrK6 angle)
        {
            if (angle.X > 0.0)
            {
                return angle.Y > 0.0 ? 0 : 3;
            }
            return angle.Y > 0.0 ? 1 : 2;
        }
    }
}
