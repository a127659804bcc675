/*
 * Describes one parameter range of a curve cut out between two intersections, and decides whether
 * that piece is kept and how it is offset. Intervals are chained through Next and Previous, which
 * must be set before HasGapBefore or HasGapAfter runs on an interval that has the matching
 * intersection. GetExtendedCurve widens the range by a distance, and GetOffsetSegments offsets
 * that widened curve and stores it in OffsetPath.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace CurveSplitting
{
    internal class CurveInterval
    {
        internal LrK2.ErKC Curve;
        internal double Start;
        internal double End;
        internal ArbW.xrb2 StartIntersection;
        internal ArbW.xrb2 EndIntersection;
        internal bool IsInside;
        internal CurveIntervalStatus Status;
        internal bool Visited;
        internal CurveInterval Next;
        internal CurveInterval Previous;
        internal QrKw.vrKW OffsetPath;

        internal CurveInterval()
        {
            this.Status = CurveIntervalStatus.WhatIsThis;
        }

        internal CurveInterval(ArbW.xrb2 first, ArbW.xrb2 second)
        {
            this.Curve = first.Cnt4;
            ArbW.xrb2 lower;
            ArbW.xrb2 upper;
            // Orders the pair so Start never exceeds End: VntA values of 0.7 and 0.3 give Start
            // 0.3 and End 0.7, while IsInside still comes from first.
            if (first.VntA > second.VntA)
            {
                lower = second;
                upper = first;
            }
            else
            {
                lower = first;
                upper = second;
            }
            this.Start = lower.VntA;
            this.End = upper.VntA;
            this.StartIntersection = lower;
            this.EndIntersection = upper;
            this.IsInside = first.wnts;
            this.Status = CurveIntervalStatus.WhatIsThis;
        }

        /// <summary>
        /// Every interval with a StartIntersection needs Previous set before this runs.
        /// </summary>
        internal static void TraceJoins(List<CurveInterval> intervals)
        {
            foreach (CurveInterval interval in intervals)
            {
                interval.HasGapBefore();
            }
        }

        internal static void TraceEndpoints(List<CurveInterval> intervals, List<ArbW.xrb2> intersections)
        {
            foreach (CurveInterval interval in intervals)
            {
                if (interval.StartIntersection == null)
                {
                    _ = interval.Curve.ucO7;
                }
                else
                {
                    intersections.IndexOf(interval.StartIntersection);
                    _ = interval.StartIntersection.cntk;
                }
                if (interval.EndIntersection == null)
                {
                    _ = interval.Curve.ucO7;
                    continue;
                }
                intersections.IndexOf(interval.EndIntersection);
                _ = interval.EndIntersection.cntk;
            }
        }

        /// <summary>
        /// Reports a break before this interval when it has no start intersection, when Previous
        /// lies on a different curve object, or when Start and Previous.End differ by more than
        /// 1e-5, so Start 0.4 against Previous.End 0.399995 counts as joined.
        /// </summary>
        internal bool HasGapBefore()
        {
            if (this.StartIntersection == null)
            {
                return true;
            }
            if ((object)this.Curve != this.Previous.Curve)
            {
                return true;
            }
            return !global::MathUtilities.MathExtensions.IsClose(this.Start, this.Previous.End, 1E-05);
        }

        /// <summary>
        /// Mirror of HasGapBefore, checked against Next and Next.Start.
        /// </summary>
        internal bool HasGapAfter()
        {
            if (this.EndIntersection == null)
            {
                return true;
            }
            if ((object)this.Curve != this.Next.Curve)
            {
                return true;
            }
            return !global::MathUtilities.MathExtensions.IsClose(this.End, this.Next.Start, 1E-05);
        }

        internal LrK2.ErKC GetExtendedCurve(double distance)
        {
            bool startsAtZero = global::MathUtilities.MathExtensions.IsZero(this.Start, 1E-05);
            bool endsAtOne = global::MathUtilities.MathExtensions.IsOne(this.End, 1E-05);
            double start = this.Start;
            double end = this.End;
            if (global::MathUtilities.MathExtensions.IsZero(distance, 1E-05))
            {
                return this.Curve.PnVX(start, end);
            }
            if (!startsAtZero)
            {
                // Turns the distance into a parameter step by dividing by Kcj3 of WFQ8 at that
                // end: distance 2 over 40 gives 0.05, so Start 0.3 becomes 0.25, clamped at 0, and
                // ends already within 1e-5 of 0 or 1 are not moved.
                double startStep = distance / this.Curve.WFQ8(start).Kcj3();
                start = Math.Max(0.0, start - startStep);
            }
            if (!endsAtOne)
            {
                double endStep = distance / this.Curve.WFQ8(end).Kcj3();
                end = Math.Min(1.0, end + endStep);
            }
            return this.Curve.PnVX(start, end);
        }

        internal List<GrxU.urxJ> GetOffsetSegments(double offset, double extension)
        {
            this.OffsetPath = new QrKw.vrKW(this.GetExtendedCurve(extension));
            // A path for which kFQR(0.0001) is true yields an empty list, with OffsetPath still
            // set.
            if (this.OffsetPath.kFQR(0.0001))
            {
                return new List<GrxU.urxJ>();
            }
            this.OffsetPath.qnDL(this.OffsetPath, 1);
            // The cast requires Curve to be a vrKW instance, and its gnDZ being 1 sets the flag
            // passed to the offset call.
            QrKw.vrKW source = (QrKw.vrKW)(object)this.Curve;
            CrxK.hrxN.nnzq(this.OffsetPath, offset, 0, source.gnDZ == 1);
            return this.OffsetPath.FnDy(false, 0);
        }

        internal bool ShouldKeep()
        {
            // == binds before ^, so outside intervals are kept unless marked Materialize, and
            // inside ones are kept only when marked Materialize.
            return !this.IsInside ^ this.Status == CurveIntervalStatus.Materialize;
        }
    }
}
