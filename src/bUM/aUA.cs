/*
 * Mutable 2D point value type that wraps a Vector2D. It exposes X and Y, component-wise addition
 * and subtraction, and an origin factory. Equality and hashing all delegate to the wrapped vector.
 */
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace bUM
{
    public struct aUA
    {
        private dAPE point;

        public aUA(double x, double y)
        {
            point = new dAPE(x, y);
        }

        /// <summary>
        /// True when the wrapped vector reports IsZero, as for the point (0, 0) built by AUT.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return point.IsZero;
            }
        }

        public double X
        {
            get
            {
                return point.X;
            }
            set
            {
                point.X = value;
            }
        }

        public double Y
        {
            get
            {
                return point.Y;
            }
            set
            {
                point.Y = value;
            }
        }

        /// <summary>
        /// Builds the origin by copying the components of Vector2D.Zero through aUq.
        /// </summary>
        public static aUA AUT()
        {
            return aUq(dAPE.Zero);
        }

        public override string ToString()
        {
            return point.ToString();
        }

        internal static aUA aUq(dAPE source)
        {
            return new aUA(source.X, source.Y);
        }

        /// <summary>
        /// Adds component-wise, e.g. (1, 2) + (3, 4) gives (4, 6).
        /// </summary>
        public static aUA operator +(aUA left, aUA right)
        {
            return new aUA(left.X + right.X, left.Y + right.Y);
        }

        /// <summary>
        /// Subtracts component-wise, e.g. (5, 7) - (2, 3) gives (3, 4).
        /// </summary>
        public static aUA operator -(aUA left, aUA right)
        {
            return new aUA(left.X - right.X, left.Y - right.Y);
        }

        /// <summary>
        /// Unboxing null throws NullReferenceException and unboxing another type throws
        /// InvalidCastException; the catch turns both into false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                aUA other = (aUA)obj;
                return point == other.point;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes the same vector that Equals and == compare.
        /// </summary>
        public override int GetHashCode()
        {
            return point.GetHashCode();
        }

        public static bool operator ==(aUA left, aUA right)
        {
            return left.point == right.point;
        }

        public static bool operator !=(aUA left, aUA right)
        {
            return left.point != right.point;
        }
    }
}
