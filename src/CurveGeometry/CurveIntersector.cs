/*
 * Finds the parameter pairs where two curves meet inside given parameter ranges, and returns each
 * pair as a Vector2D whose X belongs to FirstCurve and whose Y belongs to SecondCurve.
 * FindIntersections is the entry point. When both curves report vAJI, it intersects XAJd segments
 * built from the range ends. Otherwise FindIntersection samples a 3x3 grid of parameter pairs and
 * hands the closest one to Refine for iterative correction. With recursion on, each hit splits
 * both ranges around it, and fresh instances search the leftover sub-boxes. The curves, their
 * parameters and both ranges must be set before a search, and FindIntersection fills the cached
 * fields that Refine reads.
 */
using System;
using System.Collections.Generic;
using eVaz;
using hAJm;
using pA5n = global::Geometry.Rect;
using Utilities.Numerics;

namespace CurveGeometry
{
    internal class CurveIntersector
    {
        internal CAed.aAet FirstCurve, SecondCurve;
        /// <summary>
        /// Range-end vectors from HAef, recomputed on every FindIntersection call and used only
        /// there for the span and shared-end tests.
        /// </summary>
        global::Quaratia.Geometry.Vector2D firstStart, firstEnd, secondStart, secondEnd;
        /// <summary>
        /// YAeD results cached by FindIntersection and passed to TAeQ in Refine, so Refine depends
        /// on FindIntersection having run first on this instance.
        /// </summary>
        global::Algebra.Polynomial firstDerivative, secondDerivative;
        internal double FirstParameter, SecondParameter;

        /// <summary>
        /// Parameter windows searched on each curve; the sampling, the in-range test and the
        /// recursive split all treat First as the lower end.
        /// </summary>
        internal ValueTypes.ValuePair<double, double> FirstRange, SecondRange;

        /// <summary>
        /// Residual of a candidate pair m: FirstCurve's HAef at m.X minus SecondCurve's HAef at
        /// m.Y. FindIntersection ranks samples by its Manhattan length, and Refine drives it toward
        /// zero.
        /// </summary>
        internal global::Quaratia.Geometry.Vector2D Difference(global::Quaratia.Geometry.Vector2D m)
        {
            return FirstCurve.HAef(m.X, FirstParameter) - SecondCurve.HAef(m.Y, SecondParameter);
        }

        /// <summary>
        /// Copies the curves and their parameters but neither the ranges nor the cached fields;
        /// callers set both ranges on the copy, and FindIntersection recomputes the derivatives.
        /// </summary>
        CurveIntersector CloneCurves()
        {
            var retVal = new CurveIntersector();
            retVal.FirstCurve = FirstCurve; retVal.SecondCurve = SecondCurve;
            retVal.FirstParameter = FirstParameter; retVal.SecondParameter = SecondParameter;
            return retVal;
        }

        /// <summary>
        /// nEXT_STEP is the convergence threshold handed to Refine; dbRecursive chooses between
        /// returning at most one hit and also searching the ranges on each side of it.
        /// </summary>
        internal List<global::Quaratia.Geometry.Vector2D> FindIntersections(double nEXT_STEP, bool dbRecursive)
        {
            var retVal = new List<global::Quaratia.Geometry.Vector2D>();
            // With both flags set, only the first entry of the Intersect result is used, so this
            // path yields one pair or an empty list and never recurses.
            if (FirstCurve.vAJI && SecondCurve.vAJI)
            {
                var firstSegment = new XAJd(FirstCurve.HAef(FirstRange.First, FirstParameter), FirstCurve.HAef(FirstRange.Second, FirstParameter));
                var secondSegment = new XAJd(SecondCurve.HAef(SecondRange.First, SecondParameter), SecondCurve.HAef(SecondRange.Second, SecondParameter));
                var crosses = firstSegment.Intersect(secondSegment, false, false);
                if (crosses.yV7Q())
                {
                    var firstValue = FirstCurve.eAeC(crosses[0][0].Point, crosses[0][0].Parameter);
                    var secondValue = SecondCurve.eAeC(crosses[0][1].Point, crosses[0][1].Parameter);
                    return new List<global::Quaratia.Geometry.Vector2D> { new global::Quaratia.Geometry.Vector2D(firstValue, secondValue) };
                }
                return retVal;
            }
            // A NaN component means no hit was found in this box, so the list stays empty.
            var returni = FindIntersection(nEXT_STEP);
            if (!returni.HasNaN)
            {
                retVal.Add(returni);
                if (dbRecursive)
                {
                    // A side is searched only when the hit lies more than 0.05 inside that end of
                    // its range; for FirstRange [0, 1] a hit at X = 0.03 skips the lower-X boxes
                    // and keeps only [0.04, 1].
                    bool center_x_after_first = returni.X > FirstRange.First + 0.05;
                    bool center_x_before_last = returni.X < FirstRange.Second - 0.05;
                    bool center_y_after_first = returni.Y > SecondRange.First + 0.05;
                    bool center_y_before_last = returni.Y < SecondRange.Second - 0.05;

                    // Up to four sub-boxes surround the hit, each stopping 0.01 short of it in
                    // both parameters so the same pair is not found again; for ranges [0, 1] and a
                    // hit at (0.5, 0.4), this box is [0, 0.49] × [0, 0.39].
                    if (center_x_after_first && center_y_after_first)
                    {
                        var q0 = CloneCurves();
                        q0.FirstRange = new ValueTypes.ValuePair<double, double>(FirstRange.First, returni.X - 0.01);
                        q0.SecondRange = new ValueTypes.ValuePair<double, double>(SecondRange.First, returni.Y - 0.01);
                        retVal.AddRange(q0.FindIntersections(nEXT_STEP, true));
                    }
                    if (center_x_after_first && center_y_before_last)
                    {
                        var q1 = CloneCurves();
                        q1.FirstRange = new ValueTypes.ValuePair<double, double>(FirstRange.First, returni.X - 0.01);
                        q1.SecondRange = new ValueTypes.ValuePair<double, double>(returni.Y + 0.01, SecondRange.Second);
                        retVal.AddRange(q1.FindIntersections(nEXT_STEP, true));
                    }

                    if (center_x_before_last && center_y_after_first)
                    {
                        var q3 = CloneCurves();
                        q3.FirstRange = new ValueTypes.ValuePair<double, double>(returni.X + 0.01, FirstRange.Second);
                        q3.SecondRange = new ValueTypes.ValuePair<double, double>(SecondRange.First, returni.Y - 0.01);
                        retVal.AddRange(q3.FindIntersections(nEXT_STEP, true));
                    }

                    if (center_x_before_last && center_y_before_last)
                    {
                        var q2 = CloneCurves();
                        q2.FirstRange = new ValueTypes.ValuePair<double, double>(returni.X + 0.01, FirstRange.Second);
                        q2.SecondRange = new ValueTypes.ValuePair<double, double>(returni.Y + 0.01, SecondRange.Second);
                        retVal.AddRange(q2.FindIntersections(nEXT_STEP, true));
                    }
                }

            }
            return retVal;
        }

        /// <summary>
        /// Returns one parameter pair inside the current ranges, or NaN when the endpoint spans
        /// fail RangesIntersect or no start point refines into the ranges.
        /// </summary>
        internal global::Quaratia.Geometry.Vector2D FindIntersection(double nEXT_STEP)
        {
            firstStart = FirstCurve.HAef(FirstRange.First, FirstParameter);
            firstEnd = FirstCurve.HAef(FirstRange.Second, FirstParameter);
            secondStart = SecondCurve.HAef(SecondRange.First, SecondParameter);
            secondEnd = SecondCurve.HAef(SecondRange.Second, SecondParameter);

            NumericExtensions.Order(firstStart.X, firstEnd.X, out var from_x_first, out var till_x_first);
            NumericExtensions.Order(firstStart.Y, firstEnd.Y, out var from_y_first, out var till_y_first);
            NumericExtensions.Order(secondStart.X, secondEnd.X, out var from_x_second, out var till_x_second);
            NumericExtensions.Order(secondStart.Y, secondEnd.Y, out var from_y_second, out var till_y_second);

            // Spans are passed high end first; a failing test prunes the whole box before any
            // sampling.
            if (!pA5n.RangesIntersect(till_x_first, from_x_first, till_x_second, from_x_second)) return global::Quaratia.Geometry.Vector2D.NaN;
            if (!pA5n.RangesIntersect(till_y_first, from_y_first, till_y_second, from_y_second)) return global::Quaratia.Geometry.Vector2D.NaN;

            // Equal range-end vectors return the matching end parameters at once, checked in this
            // fixed order, with no refinement.
            if (firstStart == secondStart) return new global::Quaratia.Geometry.Vector2D(FirstRange.First, SecondRange.First);
            if (firstStart == secondEnd) return new global::Quaratia.Geometry.Vector2D(FirstRange.First, SecondRange.Second);
            if (firstEnd == secondStart) return new global::Quaratia.Geometry.Vector2D(FirstRange.Second, SecondRange.First);
            if (firstEnd == secondEnd) return new global::Quaratia.Geometry.Vector2D(FirstRange.Second, SecondRange.Second);

            firstDerivative = FirstCurve.YAeD();
            secondDerivative = SecondCurve.YAeD();

            // Three samples per range at 5%, 50% and 95% of its width; for [0, 1] they are 0.05,
            // 0.5 and 0.95, giving nine start pairs.
            var list_x = new double[] { FirstRange.First * 0.95 + FirstRange.Second * 0.05, (FirstRange.First + FirstRange.Second) / 2.0, FirstRange.First * 0.05 + FirstRange.Second * 0.95, };
            var list_y = new double[] { SecondRange.First * 0.95 + SecondRange.Second * 0.05, (SecondRange.First + SecondRange.Second) / 2.0, SecondRange.First * 0.05 + SecondRange.Second * 0.95, };

            // The residuals are kept in distances so that fallback attempts reuse them as their
            // first step.
            var best_length = 1e6;
            var best_distance = global::Quaratia.Geometry.Vector2D.NaN;
            var best_x = -1;
            var best_y = -1;
            var distances = new global::Quaratia.Geometry.Vector2D[3, 3];
            for (var it_x_c = 0; it_x_c < 3; it_x_c++)
                for (var it_y_c = 0; it_y_c < 3; it_y_c++)
                {
                    distances[it_x_c, it_y_c] = Difference(new global::Quaratia.Geometry.Vector2D(list_x[it_x_c], list_y[it_y_c]));
                    var computed_length = distances[it_x_c, it_y_c].ManhattanLength();
                    if (computed_length < best_length)
                    {
                        best_length = computed_length;
                        best_x = it_x_c;
                        best_y = it_y_c;
                        best_distance = distances[it_x_c, it_y_c];
                    }
                }

            var start = new global::Quaratia.Geometry.Vector2D(list_x[best_x], list_y[best_y]);
            // A sample with a residual under 0.01 is accepted without refinement only when both of
            // its parameters are within 1e-05 of 0 or 1.
            if (best_length < 0.01
                && (NumericExtensions.IsZero(start.X, 1e-05) || NumericExtensions.IsOne(start.X, 1e-05))
                && (NumericExtensions.IsZero(start.Y, 1e-05) || NumericExtensions.IsOne(start.Y, 1e-05)))
                return start;
            if (NumericExtensions.IsZero(best_length, 1e-05)) return start;

            // The best sample is refined first; the other eight are tried in row order only if
            // this attempt gives NaN or falls outside the ranges.
            var true_RESULT = Refine(start, best_distance, nEXT_STEP);
            if (IsInRange(true_RESULT) && !true_RESULT.IsNaN) return true_RESULT;

            for (var it_x_c = 0; it_x_c < 3; it_x_c++)
                for (var it_y_c = 0; it_y_c < 3; it_y_c++)
                {
                    if (it_x_c == best_x && it_y_c == best_y) continue;
                    true_RESULT = Refine(new global::Quaratia.Geometry.Vector2D(list_x[it_x_c], list_y[it_y_c]), distances[it_x_c, it_y_c], nEXT_STEP);
                    if (IsInRange(true_RESULT) && !true_RESULT.IsNaN) return true_RESULT;
                }

            return global::Quaratia.Geometry.Vector2D.NaN;
        }

        /// <summary>
        /// Inclusive bounds test with a 1e-05 tolerance at each end, so a result landing just past
        /// a range end still counts.
        /// </summary>
        bool IsInRange(global::Quaratia.Geometry.Vector2D p)
        {
            var inside_x = (p.X >= FirstRange.First && p.X <= FirstRange.Second)
                || NumericExtensions.IsNear(p.X, FirstRange.First, 1e-05)
                || NumericExtensions.IsNear(p.X, FirstRange.Second, 1e-05);
            if (!inside_x) return false;

            return (p.Y >= SecondRange.First && p.Y <= SecondRange.Second)
                || NumericExtensions.IsNear(p.Y, SecondRange.First, 1e-05)
                || NumericExtensions.IsNear(p.Y, SecondRange.Second, 1e-05);
        }

        /// <summary>
        /// Starts from p, with step as the residual at p. Each round builds a matrix from both
        /// curves' TAeQ results (the second negated), multiplies its bVKh result by the residual,
        /// moves against that direction and recomputes the residual.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D Refine(global::Quaratia.Geometry.Vector2D p, global::Quaratia.Geometry.Vector2D step, double nEXT_STEP)
        {
            var retVal = p;
            var iteration = 0;

            var first_span = FirstRange.Second - FirstRange.First;
            var second_span = SecondRange.Second - SecondRange.First;
            while (true)
            {
                var first_tangent = FirstCurve.TAeQ(retVal.X, FirstParameter, firstDerivative);
                var second_tangent = SecondCurve.TAeQ(retVal.Y, SecondParameter, secondDerivative);
                var jacobian = default(global::Geometry.Matrix);
                jacobian.lVKv(first_tangent.X);
                jacobian.OVK0(-second_tangent.X);
                jacobian.jVKZ(first_tangent.Y);
                jacobian.XVKK(-second_tangent.Y);
                var direction = jacobian.bVKh() * step;
                // The move is capped at one full step and at a tenth of each span relative to the
                // direction; with spans 1 and 1 and direction (4, 0.5), s1 = 0.025 and s2 = 0.2,
                // so the move is 0.025 × direction. A zero component gives an infinite ratio,
                // which Min discards.
                var s1 = Math.Abs(first_span / direction.X) * .1;
                var s2 = Math.Abs(second_span / direction.Y) * .1;
                var true_s = Math.Min(1.0, s1);
                true_s = Math.Min(true_s, s2);
                var diff = direction * true_s;
                retVal = retVal - diff;
                if (retVal.IsNaN) return retVal;

                // This cap is tested before convergence, so once iteration passes 100 the result
                // is NaN even if the last move was small.
                if (iteration > 100) return global::Quaratia.Geometry.Vector2D.NaN;
                // Convergence needs both a move shorter than nEXT_STEP and a pre-move residual
                // with a Manhattan length below 1.
                if (diff.ManhattanLength() < nEXT_STEP && step.ManhattanLength() < 1.0) return retVal;

                step = Difference(retVal);
                iteration++;
            }
        }

        /// <summary>
        /// Snaps x to whichever range end lies within 1e-05 of it, testing First before Second;
        /// otherwise ANS is NaN and the result is false.
        /// </summary>
        bool TrySnapToRange(double x, ValueTypes.ValuePair<double, double> range, out double ANS)
        {
            if (NumericExtensions.IsNear(x, range.First, 0.00001))
            {
                ANS = range.First;
                return true;
            }

            if (NumericExtensions.IsNear(x, range.Second, 0.00001))
            {
                ANS = range.Second;
                return true;
            }

            ANS = double.NaN;
            return false;
        }
    }
}
