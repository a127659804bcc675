/*
 * Models a 2D affine transform as a mutable struct holding a 2×2 linear part and a translation,
 * with factories for identity, rotation and translation, plus composition, inversion and
 * tolerance-based tests. The six components are reached through getter and setter method pairs,
 * and all other members go through those methods rather than the fields. Invert uses Determinant
 * and IsSingular, and returns the NaN-filled Undefined for a singular matrix, which
 * HasInvalidComponent then detects. Comparisons use NumberExtensions helpers with a fixed 1E-05
 * tolerance.
 */
using System;
using Shared.Numerics;

namespace Geometry
{
    public struct AffineTransform
    {
        /// <summary>
        /// The linear part is stored row by row. A point maps as x' = m11*x + m12*y + offsetX and
        /// y' = m21*x + m22*y + offsetY, which is the layout Multiply composes with.
        /// </summary>
        private double m11;
        private double m12;
        private double m21;
        private double m22;
        private double offsetX;
        private double offsetY;

        /// <summary>
        /// All components NaN, so HasInvalidComponent reports it (SxqM's cached frame is reset to it
        /// and rebuilt on that test; B's twin uses Identity with IsIdentity). Invert returns it
        /// for singular input.
        /// </summary>
        public static readonly AffineTransform Undefined = new AffineTransform(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);

        public readonly double M11()
        {
            return this.m11;
        }

        /// <summary>
        /// These setters change the struct in place, so calling one on a copy, such as a value read
        /// from a property or collection, leaves the original unchanged.
        /// </summary>
        public void SetM11(double value)
        {
            this.m11 = value;
        }

        public readonly double M12()
        {
            return this.m12;
        }

        public void SetM12(double value)
        {
            this.m12 = value;
        }

        public readonly double M21()
        {
            return this.m21;
        }

        public void SetM21(double value)
        {
            this.m21 = value;
        }

        public readonly double M22()
        {
            return this.m22;
        }

        public void SetM22(double value)
        {
            this.m22 = value;
        }

        public readonly double OffsetX()
        {
            return this.offsetX;
        }

        public void SetOffsetX(double value)
        {
            this.offsetX = value;
        }

        public readonly double OffsetY()
        {
            return this.offsetY;
        }

        public void SetOffsetY(double value)
        {
            this.offsetY = value;
        }

        public static AffineTransform Identity()
        {
            // default(AffineTransform) is all zeros, which is singular and not the identity, so
            // the diagonal must be set explicitly.
            AffineTransform result = default(AffineTransform);
            result.SetM11(1.0);
            result.SetM22(1.0);
            return result;
        }

        public override string ToString()
        {
            // The order M11, M12, M21, M22, OffsetX, OffsetY is the same as the constructor's
            // argument order.
            return string.Format("[{0},{1},{2},{3},{4},{5}]", new object[] { this.M11(), this.M12(), this.M21(), this.M22(), this.OffsetX(), this.OffsetY() });
        }

        public bool HasInvalidComponent()
        {
            return NumberExtensions.IsNaNOrInfinity(this.M11()) || NumberExtensions.IsNaNOrInfinity(this.M12()) || NumberExtensions.IsNaNOrInfinity(this.M21()) || NumberExtensions.IsNaNOrInfinity(this.M22()) || NumberExtensions.IsNaNOrInfinity(this.OffsetX()) || NumberExtensions.IsNaNOrInfinity(this.OffsetY());
        }

        public bool IsIdentity()
        {
            // Each component is tested separately against 1E-05, so a transform with tiny rounding
            // errors still counts as identity.
            return NumberExtensions.IsOne(this.M11(), 1E-05) && NumberExtensions.IsZero(this.M12(), 1E-05) && NumberExtensions.IsZero(this.M21(), 1E-05) && NumberExtensions.IsOne(this.M22(), 1E-05) && NumberExtensions.IsZero(this.OffsetX(), 1E-05) && NumberExtensions.IsZero(this.OffsetY(), 1E-05);
        }

        /// <summary>
        /// The `: this()` call zeroes every field first, so the setters can run on a fully
        /// initialised struct. The parameters a–f map to M11, M12, M21, M22, OffsetX, OffsetY, and
        /// e and f default to 0, so four arguments give a purely linear transform.
        /// </summary>
        public AffineTransform(double a, double b, double c, double d, double e = 0.0, double f = 0.0) : this()
        {
            this.SetM11(a);
            this.SetM12(b);
            this.SetM21(c);
            this.SetM22(d);
            this.SetOffsetX(e);
            this.SetOffsetY(f);
        }

        /// <summary>
        /// theta is in radians, since Math.Sin and Math.Cos take radians. For theta = π/2, M12 = -1
        /// and M21 = 1, so the point (1,0) maps to about (0,1). The offsets stay zero.
        /// </summary>
        public static AffineTransform Rotation(double theta)
        {
            double sin = Math.Sin(theta);
            double cos = Math.Cos(theta);
            AffineTransform result = default(AffineTransform);
            result.SetM11(cos);
            result.SetM12(-sin);
            result.SetM21(sin);
            result.SetM22(cos);
            return result;
        }

        public bool ApproximatelyEquals(AffineTransform other)
        {
            // All six components must pass IsNear at 1E-05 for the result to be true.
            return NumberExtensions.IsNear(this.M11(), other.M11(), 1E-05) && NumberExtensions.IsNear(this.M12(), other.M12(), 1E-05) && NumberExtensions.IsNear(this.M21(), other.M21(), 1E-05) && NumberExtensions.IsNear(this.M22(), other.M22(), 1E-05) && NumberExtensions.IsNear(this.OffsetX(), other.OffsetX(), 1E-05) && NumberExtensions.IsNear(this.OffsetY(), other.OffsetY(), 1E-05);
        }

        public static AffineTransform Translation(double x, double y)
        {
            AffineTransform result = default(AffineTransform);
            result.SetM11(1.0);
            result.SetM22(1.0);
            result.SetOffsetX(x);
            result.SetOffsetY(y);
            return result;
        }

        public AffineTransform Multiply(AffineTransform other)
        {
            AffineTransform result = default(AffineTransform);
            // a*b applies b first, then a. Translation(1,0) * Rotation(π/2) rotates and then
            // shifts, giving offset (1,0). Rotation(π/2) * Translation(1,0) rotates the shift as
            // well, giving offset about (0,1).
            result.SetM11(this.M11() * other.M11() + this.M12() * other.M21());
            result.SetM22(this.M22() * other.M22() + this.M21() * other.M12());
            result.SetM12(this.M12() * other.M22() + this.M11() * other.M12());
            result.SetM21(this.M22() * other.M21() + this.M21() * other.M11());
            result.SetOffsetX(this.M12() * other.OffsetY() + this.M11() * other.OffsetX() + this.OffsetX());
            result.SetOffsetY(this.M22() * other.OffsetY() + this.M21() * other.OffsetX() + this.OffsetY());
            return result;
        }

        public static AffineTransform operator *(AffineTransform a, AffineTransform b)
        {
            return a.Multiply(b);
        }

        public AffineTransform Invert()
        {
            double determinant = this.Determinant();
            // The already computed determinant is passed in so IsSingular does not compute it
            // again.
            if (this.IsSingular(determinant))
            {
                return AffineTransform.Undefined;
            }
            AffineTransform result = default(AffineTransform);
            result.SetM11(this.M22() / determinant);
            result.SetM12(-this.M12() / determinant);
            result.SetM21(-this.M21() / determinant);
            result.SetM22(this.M11() / determinant);
            // The new offset is -(A⁻¹·t), the old translation taken through the inverted linear
            // part and negated.
            result.SetOffsetX((this.OffsetY() * this.M12() - this.OffsetX() * this.M22()) / determinant);
            result.SetOffsetY((this.OffsetX() * this.M21() - this.OffsetY() * this.M11()) / determinant);
            return result;
        }

        public double Determinant()
        {
            return this.M11() * this.M22() - this.M12() * this.M21();
        }

        public bool IsSingular(double determinant = double.NaN)
        {
            // The NaN default means "not supplied", so callers without a determinant get it
            // computed here.
            if (NumberExtensions.IsNaN(determinant))
            {
                determinant = this.Determinant();
            }
            // The tolerance grows with the squared magnitudes of the linear entries. For the
            // identity it is 2/100000 = 2E-05; for entries near 100 it is about 0.4.
            double tolerance = (this.M11() * this.M11() + this.M22() * this.M22() + this.M12() * this.M12() + this.M21() * this.M21()) / 100000.0;
            // Both tests must hold, so a determinant of 0.01 or more never counts as singular,
            // however large the tolerance. For example, with tolerance 0.4 a determinant of 0.2
            // still returns false.
            return NumberExtensions.IsZero(determinant, tolerance) && determinant < 0.01;
        }
    }
}
