using System;
using System.Collections.Generic;
using vxqL = global::Geometry.Vector2D;

namespace AxAO
{
    /// <summary>
    /// Finds where two curves cross once each is pushed sideways by its offset (imSU for DmS2,
    /// SmSY for gmSf, see xxAf.FmSL): parameter pairs (X on DmS2 within hmS6, Y on gmSf within
    /// FmSr) at which both offset points meet. Solved by Newton steps on the two parameters.
    /// </summary>
    public class hxA0
    {
        public LxAn.xxAf DmS2;

        public LxAn.xxAf gmSf;

        public oP8.sPq<double, double> hmS6;

        public oP8.sPq<double, double> FmSr;

        public double imSU;

        public double SmSY;

        /// <summary>
        /// The crossing found from the middle of both ranges, or the NaN point when the steps do
        /// not meet within tolerance inside the ranges.
        /// </summary>
        public vxqL SmS9(double tolerance)
        {
            return Solve((hmS6.First + hmS6.Second) / 2, (FmSr.First + FmSr.Second) / 2, tolerance);
        }

        /// <summary>
        /// Every crossing found. Pieces running the same way (sameDirection) can cross more than
        /// once, so the search starts from a 5 by 5 grid over the ranges; otherwise they meet at
        /// most once and one start from the middle is enough. Crossings closer than tolerance in
        /// both parameters count once.
        /// </summary>
        public List<vxqL> OmSd(double tolerance, bool sameDirection)
        {
            List<vxqL> result = new List<vxqL>();
            if (!sameDirection)
            {
                vxqL single = SmS9(tolerance);
                if (!single.HasNaN())
                {
                    result.Add(single);
                }
                return result;
            }
            const int steps = 5;
            for (int i = 0; i < steps; i++)
            {
                for (int j = 0; j < steps; j++)
                {
                    double t = hmS6.First + (hmS6.Second - hmS6.First) * (i + 0.5) / steps;
                    double u = FmSr.First + (FmSr.Second - FmSr.First) * (j + 0.5) / steps;
                    vxqL found = Solve(t, u, tolerance);
                    if (found.HasNaN() || result.Exists(p => Math.Abs(p.X - found.X) < tolerance && Math.Abs(p.Y - found.Y) < tolerance))
                    {
                        continue;
                    }
                    result.Add(found);
                }
            }
            return result;
        }

        private vxqL Solve(double t, double u, double tolerance)
        {
            const double h = 1e-7;
            for (int iteration = 0; iteration < 50; iteration++)
            {
                vxqL p = DmS2.FmSL(t, imSU);
                vxqL q = gmSf.FmSL(u, SmSY);
                double fx = p.X - q.X;
                double fy = p.Y - q.Y;
                if (Math.Sqrt(fx * fx + fy * fy) < tolerance)
                {
                    return InRange(t, hmS6, tolerance) && InRange(u, FmSr, tolerance) ? new vxqL(t, u) : vxqL.NaN;
                }
                // Jacobian of p(t) - q(u) by forward differences.
                vxqL dp = DmS2.FmSL(t + h, imSU);
                vxqL dq = gmSf.FmSL(u + h, SmSY);
                double a = (dp.X - p.X) / h, c = (dp.Y - p.Y) / h;
                double b = -(dq.X - q.X) / h, d = -(dq.Y - q.Y) / h;
                double det = a * d - b * c;
                if (det == 0 || double.IsNaN(det))
                {
                    return vxqL.NaN;
                }
                t -= (d * fx - b * fy) / det;
                u -= (a * fy - c * fx) / det;
                if (double.IsNaN(t) || double.IsNaN(u))
                {
                    return vxqL.NaN;
                }
            }
            return vxqL.NaN;
        }

        private static bool InRange(double value, oP8.sPq<double, double> range, double tolerance)
        {
            return value >= Math.Min(range.First, range.Second) - tolerance && value <= Math.Max(range.First, range.Second) + tolerance;
        }
    }
}
