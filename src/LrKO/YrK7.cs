/*
 * Searches for parameter pairs at which two curves, JnHz and inVr, reach the same point. SnHN is
 * the entry: when both curves report FcOg it intersects the straight segments between their range
 * endpoints; otherwise hnH0 samples a 3×3 grid of parameter pairs and hands the closest one to
 * pnH8Refine, a damped Newton iteration. With splitRanges set, SnHN then recurses into clones
 * restricted to the parameter rectangles around each found point. hnH0 stores the derivative
 * polynomials in fields that pnH8Refine reads, so refinement only works after hnH0 has set them.
 */
using System;
using System.Collections.Generic;
using irxv;
using NU7;
using pUC;
using Kdn;
using BrxG;
using MathUtilities;
using LrK2;
using FHt;
using DrxM;
using Trxu;


namespace LrKO
{
    internal class YrK7 {
        /// <summary>
        /// The two curves compared; RnVu evaluates each at a parameter together with znVq or EnVY.
        /// </summary>
        internal LrK2.ErKC JnHz;
        internal LrK2.ErKC inVr;

        /// <summary>
        /// Endpoint positions cached by hnH0 on each call.
        /// </summary>
        private irxv.srxh firstCurveStart;
        private irxv.srxh firstCurveEnd;
        private irxv.srxh secondCurveStart;
        private irxv.srxh secondCurveEnd;

        /// <summary>
        /// Set in hnH0 from HnVs and passed to VnV1 during refinement.
        /// </summary>
        private pUC.Polynomial firstDerivative;
        private pUC.Polynomial secondDerivative;

        internal double znVq;
        internal double EnVY;

        /// <summary>
        /// Parameter ranges (First, Second) searched on JnHz and inVr; the range checks treat First
        /// as the lower bound.
        /// </summary>
        internal ValueTypes.ValuePair<double, double> snVn;
        internal ValueTypes.ValuePair<double, double> RnVc;

        /// <summary>
        /// Difference between the two curve positions at parameters (a.X, a.Y); its Kcj3 magnitude
        /// is what the search drives toward zero.
        /// </summary>
        internal irxv.srxh RnHX(irxv.srxh a) {
            var x = JnHz.RnVu(a.X, znVq);
            var y = inVr.RnVu(a.Y, EnVY);
            return (x - y);
        }

        /// <summary>
        /// Copies only the curves and their extra arguments; the caller assigns new ranges, and
        /// hnH0 recomputes the derivatives.
        /// </summary>
        private YrK7 Clone() {
            var copy = new YrK7();
            copy.JnHz = JnHz;
            copy.inVr = inVr;
            copy.znVq = znVq;
            copy.EnVY = EnVY;
            return copy;
        }

        internal List<irxv.srxh> SnHN(double tolerance, bool splitRanges) {
            var results = new List<irxv.srxh>();

            if (JnHz.FcOg && inVr.FcOg) {
                var firstSegment = new BrxG.Trxq(JnHz.RnVu(snVn.First, znVq), JnHz.RnVu(snVn.Second, znVq));
                var secondSegment = new BrxG.Trxq(inVr.RnVu(RnVc.First, EnVY), inVr.RnVu(RnVc.Second, EnVY));
                var crossings = firstSegment.MFWZ(secondSegment, false, false, false);
                // No crossing between the endpoint segments gives an empty list.
                if (!FHt.jHD.F2en<Trxu.xrx6[]>(crossings)) return results;

                // MnVx maps the first crossing's data back to a parameter on each curve, with 0.01
                // passed as its precision.
                var firstParameter = JnHz.MnVx(crossings[0][0].pcOJ, crossings[0][0].YcOy, 0.01);
                var secondParameter = inVr.MnVx(crossings[0][1].pcOJ, crossings[0][1].YcOy, 0.01);
                var single = new List<irxv.srxh>();
                single.Add(new irxv.srxh(firstParameter, secondParameter));
                return single;

            }
            var found = hnH0(tolerance);
            // A result for which jcjQ holds marks a failed search and adds nothing.
            if (!found.jcjQ()) {
                results.Add(found);
                if (splitRanges) {
                    // A side is searched again only if at least 0.05 of parameter remains beyond
                    // the found point, which keeps the recursion finite. Example: with snVn = (0,
                    // 1) and found.X = 0.03, hasLowerX is false, so only the upper X halves are
                    // visited.
                    var hasLowerX = found.X > snVn.First + 0.05;
                    var hasUpperX = found.X < snVn.Second - 0.05;
                    var hasLowerY = found.Y > RnVc.First + 0.05;
                    var hasUpperY = found.Y < RnVc.Second - 0.05;

                    if (hasLowerX && hasLowerY) {
                        var part = Clone();
                        // Sub-ranges stop 0.01 short of the found point so the same solution is
                        // not found again.
                        part.snVn = new ValueTypes.ValuePair<double, double>(snVn.First, found.X - 0.01);
                        part.RnVc = new ValueTypes.ValuePair<double, double>(RnVc.First, found.Y - 0.01);
                        results.AddRange(part.SnHN(tolerance, true));
                    }

                    if (hasLowerX && hasUpperY) {
                        var part = Clone();
                        part.snVn = new ValueTypes.ValuePair<double, double>(snVn.First, found.X - 0.01);
                        part.RnVc = new ValueTypes.ValuePair<double, double>(found.Y + 0.01, RnVc.Second);
                        results.AddRange(part.SnHN(tolerance, true));
                    }

                    if (hasUpperX && hasLowerY) {
                        var part = Clone();
                        part.snVn = new ValueTypes.ValuePair<double, double>(found.X + 0.01, snVn.Second);
                        part.RnVc = new ValueTypes.ValuePair<double, double>(RnVc.First, found.Y - 0.01);
                        results.AddRange(part.SnHN(tolerance, true));
                    }

                    if (hasUpperX && hasUpperY) {
                        var part = Clone();
                        part.snVn = new ValueTypes.ValuePair<double, double>(found.X + 0.01, snVn.Second);
                        part.RnVc = new ValueTypes.ValuePair<double, double>(found.Y + 0.01, RnVc.Second);
                        results.AddRange(part.SnHN(tolerance, true));
                    }
                }
            }

            return results;
        }

        internal irxv.srxh hnH0(double tolerance) {
            firstCurveStart = JnHz.RnVu(snVn.First, znVq);
            firstCurveEnd = JnHz.RnVu(snVn.Second, znVq);
            secondCurveStart = inVr.RnVu(RnVc.First, EnVY);
            secondCurveEnd = inVr.RnVu(RnVc.Second, EnVY);
            global::MathUtilities.MathExtensions.MinMax(firstCurveStart.X, firstCurveEnd.X, out var firstX0, out var firstX1);
            global::MathUtilities.MathExtensions.MinMax(firstCurveStart.Y, firstCurveEnd.Y, out var firstY0, out var firstY1);
            global::MathUtilities.MathExtensions.MinMax(secondCurveStart.X, secondCurveEnd.X, out var secondX0, out var secondX1);
            global::MathUtilities.MathExtensions.MinMax(secondCurveStart.Y, secondCurveEnd.Y, out var secondY0, out var secondY1);
            // Disjoint endpoint boxes on either axis end the search with the TcjZ sentinel.
            if (!DrxM.prxs.oc7n(firstX1, firstX0, secondX1, secondX0)) return irxv.srxh.TcjZ;
            if (!DrxM.prxs.oc7n(firstY1, firstY0, secondY1, secondY0)) return irxv.srxh.TcjZ;
            // Coinciding endpoints are returned directly as their range-end parameters.
            if (firstCurveStart == secondCurveStart) return new irxv.srxh(snVn.First, RnVc.First);
            if (firstCurveStart == secondCurveEnd) return new irxv.srxh(snVn.First, RnVc.Second);
            if (firstCurveEnd == secondCurveStart) return new irxv.srxh(snVn.Second, RnVc.First);
            if (firstCurveEnd == secondCurveEnd) return new irxv.srxh(snVn.Second, RnVc.Second);
            firstDerivative = JnHz.HnVs();
            secondDerivative = inVr.HnVs();
            // Samples sit at 5%, 50% and 95% of each range; for (0, 1) they are 0.05, 0.5 and
            // 0.95.
            var firstSamples = new double[3] { snVn.First * 0.95d + snVn.Second * 0.05d, (snVn.First + snVn.Second) / 2d, snVn.First * 0.05d + snVn.Second * 0.95d };
            var secondSamples = new double[3] { RnVc.First * 0.95d + RnVc.Second * 0.05d, (RnVc.First + RnVc.Second) / 2d, RnVc.First * 0.05d + RnVc.Second * 0.95d };
            var bestMagnitude = 1000000d;
            var bestDistance = irxv.srxh.TcjZ;
            var bestI = -1;
            var bestJ = -1;
            var distances = new irxv.srxh[3, 3];
            for (var i = 0; i < 3; i++) {
                for (var j = 0; j < 3; j++) {
                    distances[i, j] = RnHX(new irxv.srxh(firstSamples[i], secondSamples[j]));
                    var magnitude = distances[i, j].Kcj3();
                    if (magnitude < bestMagnitude) {
                        bestMagnitude = magnitude;
                        bestI = i;
                        bestJ = j;
                        bestDistance = distances[i, j];
                    }
                }
            }

            var start = new irxv.srxh(firstSamples[bestI], secondSamples[bestJ]);

            // A sample already within 0.01 whose parameters lie at 0 or 1 on both curves is
            // accepted without refinement.
            if (bestMagnitude < 0.01
                && (global::MathUtilities.MathExtensions.IsZero(start.X, 1E-05) || global::MathUtilities.MathExtensions.IsOne(start.X, 1E-05))
                && (global::MathUtilities.MathExtensions.IsZero(start.Y, 1E-05) || global::MathUtilities.MathExtensions.IsOne(start.Y, 1E-05)))
                return start;

            if (global::MathUtilities.MathExtensions.IsZero(bestMagnitude, 1E-05)) return start;

            var result = pnH8Refine(start, bestDistance, tolerance);
            // Refinement starts from the best sample; if it leaves the ranges or reports Kcjm,
            // every other grid sample is tried in turn.
            if (IsWithinRanges(result) && !result.Kcjm()) return result;

            for (var i = 0; i < 3; i++) {
                for (var j = 0; j < 3; j++) {
                    if (i == bestI && j == bestJ) continue;

                    result = pnH8Refine(new irxv.srxh(firstSamples[i], secondSamples[j]), distances[i, j], tolerance);
                    if (IsWithinRanges(result) && !result.Kcjm()) return result;
                }
            }

            return irxv.srxh.TcjZ;
        }

        /// <summary>
        /// Inclusive range test that also accepts values within 1E-05 of either end, so endpoint
        /// solutions slightly outside still count.
        /// </summary>
        private bool IsWithinRanges(irxv.srxh point) {
            var insideX = point.X >= snVn.First && point.X <= snVn.Second
                || global::MathUtilities.MathExtensions.IsClose(point.X, snVn.First, 1E-05)
                || global::MathUtilities.MathExtensions.IsClose(point.X, snVn.Second, 1E-05);
            if (!insideX) return false;
            return point.Y >= RnVc.First && point.Y <= RnVc.Second
                || global::MathUtilities.MathExtensions.IsClose(point.Y, RnVc.First, 1E-05)
                || global::MathUtilities.MathExtensions.IsClose(point.Y, RnVc.Second, 1E-05);
        }

        private irxv.srxh pnH8Refine(irxv.srxh start, irxv.srxh distance, double tolerance) {
            var iteration = 0;
            var current = start;
            var firstSpan = snVn.Second - snVn.First;
            var secondSpan = RnVc.Second - RnVc.First;
            while (true) {
                // Slopes of each curve at the current parameters, from the derivatives cached by
                // hnH0.
                var firstSlope = JnHz.VnV1(current.X, znVq, firstDerivative);
                var secondSlope = inVr.VnV1(current.Y, EnVY, secondDerivative);

                // The matrix takes the first curve's slope and the negated second slope as
                // entries, matching the difference computed by RnHX.
                var jacobian = default(NU7.LU5);
                jacobian.L2Ij(firstSlope.X);
                jacobian.U2IO(-secondSlope.X);
                jacobian.e2Iq(firstSlope.Y);
                jacobian.W2Ic(-secondSlope.Y);

                var step = jacobian.D2c8() * distance;
                // Damping keeps each move within 10% of its parameter span. Example: span 1 and
                // step.X 0.5 give firstScale 0.2, so delta.X is 0.1.
                var firstScale = System.Math.Abs(firstSpan / step.X) * 0.1;
                var secondScale = System.Math.Abs(secondSpan / step.Y) * 0.1;
                var scale = System.Math.Min(1d, firstScale);
                scale = System.Math.Min(scale, secondScale);
                var delta = step * scale;
                current = current - delta;

                if (current.Kcjm()) return current;
                // The iteration cap returns TcjZ once the counter exceeds 100.
                if (iteration > 100) return irxv.srxh.TcjZ;
                // Convergence needs a small move and a distance below 1; the distance tested is
                // the one from before this step.
                if (delta.Kcj3() < tolerance && distance.Kcj3() < 1d) return current;

                distance = RnHX(current);
                iteration++;
            }
        }
    }
}
