using System;
using System.Collections.Generic;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;

namespace AxAO
{
    /// <summary>
    /// Finds where two curves cross once each is pushed sideways by its offset (imSU for DmS2,
    /// SmSY for gmSf, see xxAf.FmSL): parameter pairs (X on DmS2 within hmS6, Y on gmSf within
    /// FmSr) at which both offset points meet. The readable twin is CurveGeometry.CurveIntersector
    /// (build B's LrKO.YrK7): seeds on a 3 by 3 grid refined by Newton steps, and a search of the
    /// four quarters around each crossing when more than one is wanted.
    /// </summary>
    public class hxA0
    {
        public LxAn.xxAf DmS2;

        public LxAn.xxAf gmSf;

        public ValueTypes.ValuePair<double, double> hmS6;

        public ValueTypes.ValuePair<double, double> FmSr;

        public double imSU;

        public double SmSY;

        private Numerics.Polynomial firstDerivative;

        private Numerics.Polynomial secondDerivative;

        /// <summary>
        /// Gap between the two offset points at parameters m.X and m.Y; zero where they cross.
        /// </summary>
        private vxqL Difference(vxqL m)
        {
            return DmS2.FmSL(m.X, imSU) - gmSf.FmSL(m.Y, SmSY);
        }

        /// <summary>Copies the curves and offsets; the caller sets both ranges.</summary>
        private hxA0 CloneCurves()
        {
            return new hxA0 { DmS2 = DmS2, gmSf = gmSf, imSU = imSU, SmSY = SmSY };
        }

        /// <summary>
        /// Every crossing found. Two straight pieces are crossed as segments, giving at most one.
        /// Otherwise, after a hit, recursive searches the four quarters around it, leaving 0.01
        /// out on each side and skipping sides thinner than 0.05.
        /// </summary>
        public List<vxqL> OmSd(double tolerance, bool recursive)
        {
            List<vxqL> result = new List<vxqL>();
            if (DmS2.kWTn && gmSf.kWTn)
            {
                var firstSegment = new NxqP.txql(DmS2.FmSL(hmS6.First, imSU), DmS2.FmSL(hmS6.Second, imSU));
                var secondSegment = new NxqP.txql(gmSf.FmSL(FmSr.First, SmSY), gmSf.FmSL(FmSr.Second, SmSY));
                List<Bxqr.AxqI[]> crosses = firstSegment.zChR(secondSegment, false, false);
                if (crosses != null && crosses.Count > 0)
                {
                    double first = DmS2.smnq(crosses[0][0].cW0v, crosses[0][0].BW00);
                    double second = gmSf.smnq(crosses[0][1].cW0v, crosses[0][1].BW00);
                    result.Add(new vxqL(first, second));
                }
                return result;
            }
            vxqL found = SmS9(tolerance);
            if (found.HasNaN())
            {
                return result;
            }
            result.Add(found);
            if (recursive)
            {
                bool lowerX = found.X > hmS6.First + 0.05;
                bool upperX = found.X < hmS6.Second - 0.05;
                bool lowerY = found.Y > FmSr.First + 0.05;
                bool upperY = found.Y < FmSr.Second - 0.05;
                if (lowerX && lowerY)
                    result.AddRange(Quarter(hmS6.First, found.X - 0.01, FmSr.First, found.Y - 0.01).OmSd(tolerance, true));
                if (lowerX && upperY)
                    result.AddRange(Quarter(hmS6.First, found.X - 0.01, found.Y + 0.01, FmSr.Second).OmSd(tolerance, true));
                if (upperX && lowerY)
                    result.AddRange(Quarter(found.X + 0.01, hmS6.Second, FmSr.First, found.Y - 0.01).OmSd(tolerance, true));
                if (upperX && upperY)
                    result.AddRange(Quarter(found.X + 0.01, hmS6.Second, found.Y + 0.01, FmSr.Second).OmSd(tolerance, true));
            }
            return result;
        }

        private hxA0 Quarter(double firstFrom, double firstTo, double secondFrom, double secondTo)
        {
            hxA0 part = CloneCurves();
            part.hmS6 = new ValueTypes.ValuePair<double, double>(firstFrom, firstTo);
            part.FmSr = new ValueTypes.ValuePair<double, double>(secondFrom, secondTo);
            return part;
        }

        /// <summary>
        /// One crossing, or the NaN point. Ranges whose end points do not overlap on either axis
        /// give none; shared end points are returned as range ends; otherwise the closest of nine
        /// seeds (at 5%, 50% and 95% of each range) is refined first, then the others in turn.
        /// </summary>
        public vxqL SmS9(double tolerance)
        {
            vxqL firstStart = DmS2.FmSL(hmS6.First, imSU);
            vxqL firstEnd = DmS2.FmSL(hmS6.Second, imSU);
            vxqL secondStart = gmSf.FmSL(FmSr.First, SmSY);
            vxqL secondEnd = gmSf.FmSL(FmSr.Second, SmSY);
            NumberExtensions.Order(firstStart.X, firstEnd.X, out double firstX0, out double firstX1);
            NumberExtensions.Order(firstStart.Y, firstEnd.Y, out double firstY0, out double firstY1);
            NumberExtensions.Order(secondStart.X, secondEnd.X, out double secondX0, out double secondX1);
            NumberExtensions.Order(secondStart.Y, secondEnd.Y, out double secondY0, out double secondY1);
            if (!gxqi.Qxqy.zWM6(firstX1, firstX0, secondX1, secondX0)) return vxqL.NaN;
            if (!gxqi.Qxqy.zWM6(firstY1, firstY0, secondY1, secondY0)) return vxqL.NaN;
            if (firstStart == secondStart) return new vxqL(hmS6.First, FmSr.First);
            if (firstStart == secondEnd) return new vxqL(hmS6.First, FmSr.Second);
            if (firstEnd == secondStart) return new vxqL(hmS6.Second, FmSr.First);
            if (firstEnd == secondEnd) return new vxqL(hmS6.Second, FmSr.Second);

            firstDerivative = DmS2.Tmnu();
            secondDerivative = gmSf.Tmnu();
            double[] xs = { hmS6.First * 0.95 + hmS6.Second * 0.05, (hmS6.First + hmS6.Second) / 2.0, hmS6.First * 0.05 + hmS6.Second * 0.95 };
            double[] ys = { FmSr.First * 0.95 + FmSr.Second * 0.05, (FmSr.First + FmSr.Second) / 2.0, FmSr.First * 0.05 + FmSr.Second * 0.95 };
            double bestLength = 1e6;
            vxqL bestDistance = vxqL.NaN;
            int bestX = -1;
            int bestY = -1;
            vxqL[,] distances = new vxqL[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    distances[i, j] = Difference(new vxqL(xs[i], ys[j]));
                    double length = distances[i, j].ManhattanLength();
                    if (length < bestLength)
                    {
                        bestLength = length;
                        bestX = i;
                        bestY = j;
                        bestDistance = distances[i, j];
                    }
                }

            vxqL start = new vxqL(xs[bestX], ys[bestY]);
            if (bestLength < 0.01
                && (start.X.IsZero(1e-05) || start.X.IsOne(1e-05))
                && (start.Y.IsZero(1e-05) || start.Y.IsOne(1e-05)))
                return start;
            if (bestLength.IsZero(1e-05)) return start;

            vxqL refined = Refine(start, bestDistance, tolerance);
            if (IsInRange(refined) && !refined.IsNaN()) return refined;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    if (i == bestX && j == bestY) continue;
                    refined = Refine(new vxqL(xs[i], ys[j]), distances[i, j], tolerance);
                    if (IsInRange(refined) && !refined.IsNaN()) return refined;
                }
            return vxqL.NaN;
        }

        /// <summary>Within each range, or within 1e-05 of one of its ends.</summary>
        private bool IsInRange(vxqL p)
        {
            bool insideX = (p.X >= hmS6.First && p.X <= hmS6.Second) || p.X.IsNear(hmS6.First, 1e-05) || p.X.IsNear(hmS6.Second, 1e-05);
            if (!insideX) return false;
            return (p.Y >= FmSr.First && p.Y <= FmSr.Second) || p.Y.IsNear(FmSr.First, 1e-05) || p.Y.IsNear(FmSr.Second, 1e-05);
        }

        /// <summary>
        /// Newton steps on Difference = 0 (the Jacobian's columns are the first offset tangent and
        /// the negated second one), each capped at a tenth of either range's span. Gives up after
        /// 101 steps; done when the step is below tolerance and the gap below 1.
        /// </summary>
        private vxqL Refine(vxqL p, vxqL step, double tolerance)
        {
            vxqL current = p;
            int iteration = 0;
            double firstSpan = hmS6.Second - hmS6.First;
            double secondSpan = FmSr.Second - FmSr.First;
            while (true)
            {
                vxqL firstTangent = DmS2.NmSj(current.X, imSU, firstDerivative);
                vxqL secondTangent = gmSf.NmSj(current.Y, SmSY, secondDerivative);
                global::Geometry.AffineTransform jacobian = default(global::Geometry.AffineTransform);
                jacobian.SetM11(firstTangent.X);
                jacobian.SetM12(-secondTangent.X);
                jacobian.SetM21(firstTangent.Y);
                jacobian.SetM22(-secondTangent.Y);
                vxqL direction = jacobian.Invert() * step;
                double scale = Math.Min(1.0, Math.Abs(firstSpan / direction.X) * 0.1);
                scale = Math.Min(scale, Math.Abs(secondSpan / direction.Y) * 0.1);
                vxqL delta = direction * scale;
                current = current - delta;
                if (current.IsNaN()) return current;
                if (iteration > 100) return vxqL.NaN;
                if (delta.ManhattanLength() < tolerance && step.ManhattanLength() < 1.0) return current;
                step = Difference(current);
                iteration++;
            }
        }
    }
}
