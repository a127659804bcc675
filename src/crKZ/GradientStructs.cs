using System;
using System.Collections.Generic;
#pragma warning disable IDE0060
#pragma warning disable 1591

namespace crKZ
{
    /// <summary>
    /// Represents a slow transition between two colors.
    /// </summary>
    public class LinearGradient : prK0.brKQ
    {
        public LinearGradient()
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>
        /// Creates a new linear gradient over the given frame at a specified angle with the start and end colors.
        /// </summary>
        /// <param name="bounds">The frame the gradient is laid out in.</param>
        /// <param name="start">The color of the gradient at its start.</param>
        /// <param name="end">The color of the gradient at its end.</param>
        /// <param name="angle">The angle of the gradient's direction.</param>
        public LinearGradient(zrxP.Erx4 bounds, XrKJ.WrKo start, XrKJ.WrKo end, double angle)
        {
            Lraj.eraw.uYtZJ6();

            nnUw(bounds.oFWm(0d));
            vnUH(new[] { new jrVc.SrVL(0d, start), new jrVc.SrVL(1d, end) });
            calcHandles(angle);
        }

        void calcHandles(double angle)
        {
            MnUv = new irxv.srxh[2];
            lrVk.hrVA.InXr(mnUW(), angle, out var from, out var to);
            // The handles are kept in the frame's inverse space, so that GetThirdHandle can map
            // them back by multiplying with the forward transform.
            NU7.LU5 inverse = mnUW().qFWI().D2c8();
            MnUv[0] = inverse * from;
            MnUv[1] = inverse * to;
        }

        public LinearGradient(zrxP.Erx4 bounds, double angle, params jrVc.SrVL[] stops)
        {
            Lraj.eraw.uYtZJ6();

            // Here the stops are set before the frame, while the two-color constructor sets the
            // frame first; calcHandles only needs both set before it runs.
            vnUH(stops);
            nnUw(bounds.oFWm(0d));
            calcHandles(angle);
        }

        public LinearGradient(zrxP.Erx4 bounds, IEnumerable<jrVc.SrVL> stops, IEnumerable<irxv.srxh> handles)
        {
            Lraj.eraw.uYtZJ6();

            vnUH(stops);
            nnUw(bounds.oFWm(0d));
            // The handles are copied rather than referenced, so the caller's sequence can change
            // later without affecting this gradient.
            MnUv = FHt.jHD.T2ep<irxv.srxh>(handles);
        }

        public override XrKJ.WrKo Color => FHt.jHD.First<jrVc.SrVL>(OnUa()).Color;

        /// <summary>
        /// Builds a new gradient with the same frame and stop positions, where only each stop's
        /// color is adjusted by saturation.
        /// </summary>
        protected override PrKP.xrK4 mF56(double saturation)
        {
            LinearGradient gradient = new LinearGradient();
            gradient.nnUw(mnUW());
            gradient.vnUH(FHt.jHD.c2ed<jrVc.SrVL>(FHt.jHD.Select<jrVc.SrVL, jrVc.SrVL>(OnUa(),
                stop => new jrVc.SrVL(stop.gnNW(), stop.Color.hnQI(saturation)))));
            gradient.MnUv = FHt.jHD.T2ep<irxv.srxh>(MnUv);
            return gradient;
        }
    }
}

namespace FrK8
{
    public class RadialGradient : prK0.brKQ
    {
        public irxv.srxh focus;

        public RadialGradient()
        {
            Lraj.eraw.uYtZJ6();
        }

        protected override PrKP.xrK4 mF56(double saturation)
        {
            RadialGradient gradient = new RadialGradient();
            gradient.nnUw(mnUW());
            gradient.vnUH(FHt.jHD.c2ed<jrVc.SrVL>(FHt.jHD.Select<jrVc.SrVL, jrVc.SrVL>(OnUa(),
                stop => new jrVc.SrVL(stop.gnNW(), stop.Color.hnQI(saturation)))));
            gradient.MnUv = FHt.jHD.T2ep<irxv.srxh>(MnUv);
            gradient.focus = focus;
            return gradient;
        }

        /// <summary>
        /// Finds two perpendicular axes spanned by the two given vectors.
        /// </summary>
        /// <param name="a">The first vector.</param>
        /// <param name="b">The second vector.</param>
        /// <param name="first">When this method returns, contains the first axis.</param>
        /// <param name="second">When this method returns, contains the second axis.</param>
        /// <returns>False if the vectors are already perpendicular; otherwise, true.</returns>
        public static bool GetPrincipalAxes(irxv.srxh a, irxv.srxh b, out irxv.srxh first, out irxv.srxh second)
        {
            first = a;
            second = b;

            // A near-zero vector has no usable direction, so a fixed vector replaces it and the
            // other vector is returned unchanged.
            if (a.Kcj3() < 0.001)
            {
                first = irxv.srxh.BcjK;
                return true;
            }

            if (b.Kcj3() < 0.001)
            {
                second = irxv.srxh.BcjK;
                return true;
            }

            // When a*b is within 1e-05 of zero the vectors already count as perpendicular, and
            // first and second keep a and b.
            if (global::MathUtilities.MathExtensions.IsZero(a * b, 1e-05))
                return false;

            NU7.LU5 basis = default(NU7.LU5);
            basis.L2Ij(a.X);
            basis.e2Iq(a.Y);
            basis.U2IO(b.X);
            basis.W2Ic(b.Y);

            // The doubled Atan2 angle is halved again, the standard angle for diagonalizing a
            // symmetric 2x2 form built from a, b and a*b.
            double angle = Math.Atan2(a * b * 2d, a.Vcji() - b.Vcji()) * 0.5;
            first = basis * new irxv.srxh(Math.Cos(angle), Math.Sin(angle));
            // This is the first direction rotated by a quarter turn, so both results come from
            // perpendicular inputs before the basis is applied.
            second = basis * new irxv.srxh(Math.Sin(angle), -Math.Cos(angle));
            return true;
        }

        public irxv.srxh GetThirdHandle()
        {
            // This reads index 2, so it needs at least three handles, but calcHandles stores only
            // two.
            return mnUW().qFWI() * MnUv[2];
        }
    }
}
