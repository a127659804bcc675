namespace NU7
{
    using System;

    /// <summary>
    /// Build B's 2D affine matrix. A point p maps to
    /// (M11 * x + M12 * y + OffsetX, M21 * x + M22 * y + OffsetY), and a * b applies b first.
    /// default(LU5) is all zeros, so callers set the parts they need; s2Ii is the identity.
    /// </summary>
    public struct LU5
    {
        double m11, m12, m21, m22, dx, dy;

        public double n2Ir() => m11;
        public double d2IG() => m12;
        public double d2Ig() => m21;
        public double M2In() => m22;
        public double a2IE() => dx;
        public double F2Iu() => dy;

        public void L2Ij(double v) => m11 = v;
        public void U2IO(double v) => m12 = v;
        public void e2Iq(double v) => m21 = v;
        public void W2Ic(double v) => m22 = v;
        public void A2Ie(double v) => dx = v;
        public void q2Il(double v) => dy = v;

        LU5(double a, double b, double c, double d, double x, double y)
        {
            m11 = a; m12 = b; m21 = c; m22 = d; dx = x; dy = y;
        }

        /// <summary>The identity.</summary>
        public static LU5 s2Ii() => new LU5(1d, 0d, 0d, 1d, 0d, 0d);

        /// <summary>The "not computed" matrix: every part NaN (W2cB is true for it).</summary>
        public static readonly LU5 O2Id = new LU5(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);

        /// <summary>Translation by (x, y).</summary>
        public static LU5 b2c0(double x, double y) => new LU5(1d, 0d, 0d, 1d, x, y);

        /// <summary>True for the identity, each part within 1E-05 (as Matrix2D.IsIdentity).</summary>
        public bool G2cb() => Near(m11, 1d) && Near(m12, 0d) && Near(m21, 0d) && Near(m22, 1d) && Near(dx, 0d) && Near(dy, 0d);

        static bool Near(double v, double target) => Math.Abs(v - target) < 1E-05;

        /// <summary>True when the matrix cannot be used: a NaN or infinite part (an inverted
        /// singular matrix comes out so).</summary>
        public bool W2cB()
        {
            foreach (double v in new[] { m11, m12, m21, m22, dx, dy })
            {
                if (double.IsNaN(v) || double.IsInfinity(v))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>True when the matrix is singular (as Geometry.Matrix.IsSingular); a NaN
        /// determinant is worked out here.</summary>
        public bool h2cz(double det)
        {
            if (double.IsNaN(det))
            {
                det = k2ct();
            }
            double cutoff = (m11 * m11 + m22 * m22 + m12 * m12 + m21 * m21) / 100000d;
            return Math.Abs(det) < cutoff && det < 0.01d;
        }

        /// <summary>The determinant.</summary>
        public double k2ct() => m11 * m22 - m12 * m21;

        /// <summary>The inverse; a singular or nearly singular matrix gives NaN parts, with the
        /// tolerance of Geometry.Matrix.IsSingular (scaled by the squared size of the parts).</summary>
        public LU5 D2c8()
        {
            double det = m11 * m22 - m12 * m21;
            double cutoff = (m11 * m11 + m22 * m22 + m12 * m12 + m21 * m21) / 100000d;
            if (det == 0d || Math.Abs(det) < cutoff && det < 0.01d)
            {
                return O2Id;
            }
            double a = m22 / det, b = -m12 / det, c = -m21 / det, d = m11 / det;
            return new LU5(a, b, c, d, -(a * dx + b * dy), -(c * dx + d * dy));
        }

        public static LU5 operator *(LU5 a, LU5 b) => new LU5(
            a.m11 * b.m11 + a.m12 * b.m21,
            a.m11 * b.m12 + a.m12 * b.m22,
            a.m21 * b.m11 + a.m22 * b.m21,
            a.m21 * b.m12 + a.m22 * b.m22,
            a.m11 * b.dx + a.m12 * b.dy + a.dx,
            a.m21 * b.dx + a.m22 * b.dy + a.dy);

        public static irxv.srxh operator *(LU5 m, irxv.srxh p) => new irxv.srxh(m.m11 * p.X + m.m12 * p.Y + m.dx, m.m21 * p.X + m.m22 * p.Y + m.dy);
    }
}
