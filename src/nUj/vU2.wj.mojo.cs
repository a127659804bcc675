/*
 * Finds the real roots of a polynomial between the solver's lower and upper bounds by sampling and
 * refining. t2Iz drives the search: ScanForRoots samples the range through SampleInterval, which
 * brackets sign changes, narrows each one by bisection, extremum splitting, linear interpolation
 * or a clamped secant, and reports it through AddRoot. AddRoot widens each root across any flat
 * run of near-zero values and stores that span as FirstExtra and SecondExtra. FindMissedRoots then
 * checks the gaps between spans for sign changes the samples skipped and rescans them with solver
 * copies through SearchInterval, repeating until a pass adds nothing. The shared roots list is
 * appended to by these methods and re-sorted between passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XUW;
using MathUtilities;

namespace nUj
{
    public partial class BUw : PolynomialRootSolver
    {
        /// <summary>
        /// Bound to the polynomial's Evaluate and its derivative's Evaluate; every sample in the
        /// class goes through these two delegates.
        /// </summary>
        private readonly Func<double, double> function;
        private readonly Func<double, double> derivative;
        /// <summary>
        /// Serves as the smallest step: the first probe of ExpandZeroRun, the margin around root
        /// spans and searched gaps, the width under which SampleInterval interpolates, and the step
        /// size at which Secant stops.
        /// </summary>
        private readonly double tolerance;
        private readonly double[] stepFactors;
        /// <summary>
        /// Set from the polynomial in the constructor, and also by ScanForRoots when every
        /// first-pass sample is within 1e-5 of zero; once true, t2Iz runs no gap passes.
        /// </summary>
        private bool identicallyZero = false;

        public BUw(pUC.Polynomial polynomial, double tolerance) : base(polynomial)
        {
            // Eleven factors, matching the modulus used in Secant, so each iteration's step cap
            // differs slightly from the last.
            this.stepFactors = new double[] { 0.95, 1.02, 1.04, 0.97, 0.98, 0.99, 1.01, 1.0, 1.05, 1.03, 1.02 };
            this.function = polynomial.Evaluate;
            this.derivative = polynomial.Derivative().Evaluate;
            this.identicallyZero = polynomial.IsZero();
            this.tolerance = tolerance;
        }

        /// <summary>
        /// A solver for the same function with the same settings and no roots or bounds yet.
        /// </summary>
        private BUw(BUw other) : base(other.polynomial)
        {
            // The array is shared with the original, not copied.
            this.stepFactors = other.stepFactors;
            this.function = other.function;
            this.derivative = other.derivative;
            // The copy starts with the parent's flag, but if ScanForRoots sets the copy's flag,
            // that does not reach the parent.
            this.identicallyZero = other.identicallyZero;
            this.tolerance = other.tolerance;
        }


        /// <summary>
        /// Records a root together with the span of neighbouring x where the function stays within
        /// 1e-5 of zero, so a flat touch counts as one root with an extent. Repeating ExpandZeroRun
        /// while it reports progress restarts from each new edge with a one-tolerance step, so the
        /// edge ends within about one tolerance of where the run stops. FirstExtra and SecondExtra
        /// sit one more tolerance outside, and FindMissedRoots treats them as the root's borders.
        /// Every call in this class passes multiplicity 1.
        /// </summary>
        protected override void AddRoot(double root, int multiplicity = 1)
        {
            bool odd = multiplicity % 2 == 1;
            double upper = root;
            bool expanded = true;

            while (expanded)
                upper = this.ExpandZeroRun(upper, true, out expanded);

            double lower = root;
            expanded = true;

            while (expanded)
                lower = this.ExpandZeroRun(lower, false, out expanded);

            Root soln = new Root();
            soln.Value = root;
            soln.Multiplicity = multiplicity;
            soln.ChangesSign = odd;
            soln.FirstExtra = lower - this.tolerance;
            soln.SecondExtra = upper + this.tolerance;
            this.roots.Add(soln);
        }

        /// <summary>
        /// Probes outward from start with steps of tolerance, ten times that, a hundred times and
        /// so on. Each probe requires both the probe point and its midpoint to be near zero.
        /// Example with tolerance 0.01, start 1 and zeros on [1, 1.5]: 1.01 and 1.1 pass and 2
        /// fails, so it returns 1.1 with expanded true; the next call from 1.1 returns 1.2, and so
        /// on.
        /// </summary>
        private double ExpandZeroRun(double start, bool upward, out bool expanded)
        {
            double step = upward ? this.tolerance : -this.tolerance;
            double bound = upward ? this.upperBound : this.lowerBound;
            double offset = 0;
            expanded = false;

            while (true)
            {
                double next = start + step;
                double value = this.function(next);
                double middle = this.function(start + step * 0.5);

                // The run ends at the first probe where either sample leaves zero; offset still
                // holds the last accepted step, or 0 on the first probe.
                if (!MathExtensions.IsClose(value, 0, 1e-5) || !MathExtensions.IsClose(middle, 0, 1e-5)) return start + offset;
                // The XOR serves both directions: upward it fires when next is at or above the
                // upper bound, downward when next is below the lower bound.
                if ((next < bound) ^ upward) return bound;

                offset = step;
                step = step * 10;
                expanded = true;
            }
        }

        /// <summary>
        /// Runs one scan over the bounds, then gap passes until a pass adds no root or the function
        /// is known to be zero. The bounds are saved first and written back afterwards.
        /// </summary>
        public void t2Iz()
        {
            this.ScanForRoots();
            // The gap checks walk the roots in order, so the list must be sorted before the first
            // pass.
            this.roots = this.roots.OrderBy(c => c.Value).ToList();

            double lower = this.lowerBound;
            double upper = this.upperBound;
            bool more = !this.identicallyZero;

            while (more && !this.identicallyZero)
                more = this.FindMissedRoots(lower, upper);

            this.lowerBound = lower;
            this.upperBound = upper;
        }

        /// <summary>
        /// Looks for stretches between root spans where the function must cross zero but no root
        /// was recorded, and rescans each one. The sign just outside a root comes from the
        /// derivative there; when the slope is within 1e-5 of zero, the function's sign at the span
        /// edge is used instead. Returns true when the list grew, which makes t2Iz run another
        /// pass.
        /// </summary>
        private bool FindMissedRoots(double lower, double upper)
        {
            int count = this.roots.Count;

            if (count == 0)
            {
                // SearchInterval trims one tolerance from each end, so requiring more than three
                // tolerances leaves over one tolerance to scan.
                if (upper > lower + this.tolerance * 3d && ((this.function(lower) > 0) ^ (this.function(upper) > 0)))
                    this.SearchInterval(lower, upper);
            }
            else
            {
                Root previous = this.roots.First();
                double previousSlope = this.derivative(previous.Value);

                if (lower < previous.FirstExtra)
                {
                    double edge = previous.FirstExtra;
                    // A positive slope means the function is negative just left of the first root,
                    // so a positive value at the lower bound implies an earlier crossing.
                    bool rising = previousSlope > 0;
                    if (MathExtensions.IsClose(previousSlope, 0, 1e-5)) rising = this.function(edge) > 0;
                    if (rising == (this.function(lower) > 0)) this.SearchInterval(lower, edge);
                }

                // The snapshot is needed because SearchInterval appends to this.roots inside the
                // loop, and changing a List while enumerating it throws; roots added here are
                // visited on the next pass.
                foreach (Root soln in this.roots.Skip(1).ToList())
                {
                    double slope = this.derivative(soln.Value);

                    // Only gaps where this root lies beyond the previous span are checked;
                    // overlapping spans are skipped.
                    if (soln.Value > previous.SecondExtra)
                    {
                        double gapStart = previous.SecondExtra;
                        double gapEnd = soln.FirstExtra;
                        // positiveAfter says the function is positive just right of the previous
                        // root, negativeBefore that it is negative just left of this one; when
                        // both or neither hold, the gap's ends differ in sign and it is searched.
                        bool positiveAfter = previousSlope > 0;
                        if (MathExtensions.IsClose(previousSlope, 0, 1e-5)) positiveAfter = this.function(gapStart) > 0;
                        bool negativeBefore = slope > 0;
                        if (MathExtensions.IsClose(slope, 0, 1e-5)) negativeBefore = this.function(gapEnd) < 0;
                        if (positiveAfter == negativeBefore) this.SearchInterval(gapStart, gapEnd);
                    }

                    previous = soln;
                    previousSlope = slope;
                }

                if (upper > previous.SecondExtra)
                {
                    double edge = previous.SecondExtra;
                    // Mirror of the first check: rising means positive just right of the last
                    // root, so a negative value at the upper bound implies another crossing.
                    bool rising = previousSlope > 0;
                    if (MathExtensions.IsClose(previousSlope, 0, 1e-5)) rising = this.function(edge) > 0;
                    if (rising == (this.function(upper) < 0)) this.SearchInterval(edge, upper);
                }
            }

            // Roots appended by SearchInterval arrive out of order, so the list is sorted again
            // before the count is compared.
            this.roots = this.roots.OrderBy(c => c.Value).ToList();
            return this.roots.Count > count;
        }

        /// <summary>
        /// Scans a sub-range with a copy that keeps its own roots and bounds, trimmed by one
        /// tolerance at each end. Only the copy's roots inside those trimmed bounds are appended
        /// here.
        /// </summary>
        private void SearchInterval(double lower, double upper)
        {
            BUw clone = new BUw(this);
            clone.SetBounds(lower + this.tolerance, upper - this.tolerance);
            clone.ScanForRoots();
            this.roots.AddRange(clone.roots.Where(soln => soln.Value >= clone.lowerBound && soln.Value <= clone.upperBound));
        }

        /// <summary>
        /// Samples the bounds at ten points, then resamples around any sample that is a local
        /// minimum above zero or a local maximum below zero, since the curve may touch or cross
        /// zero twice between samples. With bounds [0, 10], a dip at values[3] (x = 4) triggers a
        /// ten-interval scan of [3, 5].
        /// </summary>
        private void ScanForRoots()
        {
            double startValue;
            double[] values;

            this.SampleInterval(10, this.lowerBound, this.upperBound, out startValue, out values);

            double width = (this.upperBound - this.lowerBound) / 10;

            for (int f = 0; f < 9; f++)
            {
                double previous = f == 0 ? startValue : values[f - 1];
                bool positiveDip = values[f] > 0 && values[f] < previous && values[f] < values[f + 1];
                bool negativePeak = values[f] < 0 && values[f] > previous && values[f] > values[f + 1];

                if (positiveDip || negativePeak)
                    this.SampleInterval(10, this.lowerBound + width * f, this.lowerBound + width * (f + 2), out _, out _);
            }

            // The end samples have one neighbour only, so each is tested for being nearer zero
            // than that neighbour; if so, its outer width is resampled with five intervals.
            if ((startValue > 0 && startValue < values[0]) || (startValue < 0 && startValue > values[0]))
                this.SampleInterval(5, this.lowerBound, this.lowerBound + width, out _, out _);

            if ((values[9] > 0 && values[9] < values[8]) || (values[9] < 0 && values[9] > values[8]))
                this.SampleInterval(5, this.upperBound - width, this.upperBound, out _, out _);

            // Only the start value and the ten first-pass samples decide the flag; the refinement
            // samples are not considered.
            if (!MathExtensions.IsZero(startValue, 1e-5)) return;

            foreach (double value in values)
            {
                if (!MathExtensions.IsZero(value, 1e-5)) return;
            }

            this.identicallyZero = true;
        }

        /// <summary>
        /// Splits [start, end] into equal subintervals, evaluating value and slope at each right
        /// end, and walks them left to right, reporting roots through AddRoot. For 10 intervals
        /// over [0, 1] the points are 0.1 through 1.0, and start is evaluated separately for
        /// startValue. A sample within 1e-5 of zero is a root itself; otherwise a sign change
        /// between neighbours is narrowed to one estimate.
        /// </summary>
        private void SampleInterval(int intervals, double start, double end, out double startValue, out double[] values)
        {
            startValue = this.function(start);
            double[] parames = new double[intervals];
            values = new double[intervals];
            double[] slopes = new double[intervals];

            for (int l = 0; l < intervals; l++)
            {
                parames[l] = start + (end - start) * ((double)(l + 1) / (double)intervals);
                values[l] = this.function(parames[l]);
                slopes[l] = this.derivative(parames[l]);
            }

            if (MathExtensions.IsClose(startValue, 0, 1e-5))
                this.AddRoot(start, 1);

            double left = start;
            double leftValue = startValue;
            double leftSlope = this.derivative(start);

            for (int m = 0; m < intervals; m++)
            {
                double right = parames[m];
                double rightValue = values[m];
                double rightSlope = slopes[m];

                if (MathExtensions.IsClose(rightValue, 0, 1e-5))
                {
                    this.AddRoot(right, 1);
                }
                else if (!MathExtensions.IsClose(leftValue, 0, 1e-5) && ((leftValue < 0) ^ (rightValue < 0)))
                {
                    double middle = (right + left) / 2;
                    double middleValue = this.function(middle);

                    // Once the half-width is under tolerance, one linear interpolation on the half
                    // that still changes sign gives the estimate.
                    if (right - middle < this.tolerance)
                    {
                        if ((middleValue < 0) ^ (rightValue < 0))
                            this.AddRoot(this.Interpolate(middle, right, middleValue, rightValue), 1);
                        else
                            this.AddRoot(this.Interpolate(left, middle, leftValue, middleValue), 1);
                    }
                    else
                    {
                        double lower = left;
                        double upper = right;
                        double lowerValue = leftValue;
                        double upperValue = rightValue;
                        double middleSlope = this.derivative(middle);
                        bool refined = false;

                        // Extra work is done when the slope changes sign across the subinterval or
                        // between its left end and middle, or when the middle value is above or
                        // below both ends, since a turning point or several crossings may lie
                        // inside.
                        if (((leftSlope < 0) ^ (rightSlope < 0)) || ((leftSlope < 0) ^ (middleSlope < 0)) || ((lowerValue > middleValue) == (upperValue > middleValue)))
                        {
                            // Sample ch lies at lower + step × (ch + 1); signChanges marks a
                            // change from the preceding sample, and extrema marks a sample above
                            // or below both neighbours, the last sample excluded.
                            double[] samples = new double[intervals];
                            List<int> extrema = new List<int>();
                            List<int> signChanges = new List<int>();
                            double step = (upper - lower) / intervals;
                            double position = lower + step;

                            for (int by = 0; by < intervals; by++)
                            {
                                samples[by] = this.function(position);
                                position = position + step;
                            }

                            double before = lowerValue;

                            for (int ch = 0; ch < intervals; ch++)
                            {
                                double current = samples[ch];

                                if ((before < 0) ^ (current < 0))
                                    signChanges.Add(ch);

                                if (ch + 1 < intervals && (current < before) == (current < samples[ch + 1]))
                                    extrema.Add(ch);

                                before = current;
                            }

                            // More than two crossings triggers a full recursive pass over the
                            // subinterval, and refined keeps the secant step below from adding
                            // another root for it.
                            if (signChanges.Count > 2)
                            {
                                this.SampleInterval(intervals, lower, upper, out _, out _);
                                refined = true;
                            }
                            else if (!extrema.Any())
                            {
                                // With no turning point, one bisection step keeps the half where
                                // the sign changes.
                                if ((lowerValue < 0) ^ (middleValue < 0))
                                {
                                    upper = middle;
                                    upperValue = middleValue;
                                    middle = (lower + middle) / 2;
                                }
                                else
                                {
                                    lower = middle;
                                    lowerValue = middleValue;
                                    middle = (upper + middle) / 2;
                                }

                                middleValue = this.function(middle);
                            }
                            else
                            {
                                bool startsNegative = lowerValue < 0;
                                double startLevel = lowerValue;
                                int prevExtremaIndex = -1;
                                bool found = false;

                                foreach (int index in extrema)
                                {
                                    // Takes the first extremum on the far side of the starting
                                    // value that has a sign change since the previous extremum,
                                    // and narrows the bracket to the run between them with middle
                                    // halfway. For step 0.1, previous extremum 2 and index 5,
                                    // middle is lower + 0.45, halfway between the samples at lower
                                    // + 0.3 and lower + 0.6.
                                    if (startsNegative == (samples[index] > startLevel) && signChanges.Any(changeIndex => prevExtremaIndex < changeIndex && index >= changeIndex))
                                    {
                                        middle = lower + step * (1d + (prevExtremaIndex + index) / 2d);
                                        middleValue = this.function(middle);
                                        // upper must be set before lower moves, because both
                                        // offsets are measured from the original lower.
                                        upper = lower + step * (1 + index);
                                        upperValue = samples[index];

                                        if (prevExtremaIndex >= 0)
                                        {
                                            lower = lower + step * (1 + prevExtremaIndex);
                                            lowerValue = samples[prevExtremaIndex];
                                        }

                                        found = true;
                                        break;
                                    }

                                    prevExtremaIndex = index;
                                }

                                // With no such extremum, the final run from the last extremum to
                                // the upper end is used, provided the upper value is on the far
                                // side of the start and a sign change follows that extremum.
                                if (!found && startsNegative == (upperValue > startLevel) && signChanges.Any(changeIndex => prevExtremaIndex < changeIndex))
                                {
                                    middle = lower + step * (prevExtremaIndex + intervals + 1d) / 2d;
                                    middleValue = this.function(middle);
                                    upper = lower + step * intervals;
                                    upperValue = samples[intervals - 1];

                                    if (prevExtremaIndex >= 0)
                                    {
                                        lower = lower + step * (1 + prevExtremaIndex);
                                        lowerValue = samples[prevExtremaIndex];
                                    }
                                }
                            }
                        }

                        if (!refined)
                        {
                            double estimate = ((middleValue < 0) ^ (rightValue < 0))
                                ? this.Secant(lower, middle, lowerValue, middleValue)
                                : this.Secant(upper, middle, upperValue, middleValue);

                            // A NaN result, or one more than a tolerance outside the original
                            // subinterval, is dropped; accepted estimates are clamped to the
                            // solver's bounds.
                            if (!MathExtensions.IsNaN(estimate) && estimate > left - this.tolerance && estimate < right + this.tolerance)
                                this.AddRoot(MathExtensions.Clamp(estimate, this.lowerBound, this.upperBound), 1);
                        }
                    }
                }

                // Each subinterval reuses the previous right end's value and slope instead of
                // evaluating them again.
                left = right;
                leftValue = rightValue;
                leftSlope = rightSlope;
            }

            // The last sample point is added only if no recorded root lies within 1e-5 of it.
            if (MathExtensions.IsClose(values[intervals - 1], 0, 1e-5) && !this.roots.Any(x => MathExtensions.IsClose(x.Value, parames[intervals - 1], 1e-5)))
                this.AddRoot(parames[intervals - 1], 1);
        }

        /// <summary>
        /// Zero of the line through both points; for (0, -1) and (1, 1) it gives 0 - 1 × (-1) / 2 =
        /// 0.5. Callers pass values of opposite sign, so y1 - y0 is not zero.
        /// </summary>
        private double Interpolate(double x0, double x1, double y0, double y1)
        {
            return x0 - (x1 - x0) * y0 / (y1 - y0);
        }

        /// <summary>
        /// Each secant step is capped at half the starting bracket's width times a cycling factor.
        /// Example: x0 = 0, y0 = -1, x1 = 1, y1 = 1 gives slope 2 and step 0.5, capped to 0.475, so
        /// next is 0.525. Returns when a step is below tolerance, and NaN once the counter passes
        /// 500.
        /// </summary>
        private double Secant(double x0, double x1, double y0, double y1)
        {
            int iteration = 0;
            double halfWidth = Math.Abs(x1 - x0) / 2;

            while (true)
            {
                double slope = (y0 - y1) / (x0 - x1);
                double step = y1 / slope;
                double limit = halfWidth * this.stepFactors[iteration % 11];
                step = MathExtensions.Clamp(step, -limit, limit);
                double next = x1 - step;

                if (Math.Abs(step) < this.tolerance) return next;
                if (iteration > 500) return double.NaN;

                double nextValue = this.function(next);

                // On a NaN it returns next as it stands; a NaN next is then dropped by the
                // caller's check.
                if (MathExtensions.IsNaN(next) || MathExtensions.IsNaN(nextValue)) return next;

                x0 = x1;
                x1 = next;
                y0 = y1;
                y1 = nextValue;
                iteration++;
            }
        }
    }
}
