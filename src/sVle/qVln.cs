/*
 * Finds where a polynomial crosses or touches zero inside the visible range, and records each such
 * point as a tick whose span covers the stretch where the function stays near zero. yVlW drives
 * the search. ScanForMissedRoots samples the range through SampleInterval, which brackets sign
 * changes and refines them by bisection and a capped secant iteration. SearchGaps then inspects
 * the gaps around the sorted ticks and, where the slopes at neighbouring roots imply another
 * crossing, scans the gap with a fresh instance limited to it. Every found root passes through
 * AddTick, which sizes its tick with WalkZeroRun; Ticks and isDegenerate are the state these steps
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace sVle
{
    public partial class qVln : XVl9.AxisTicks
    {

        /// <summary>
        /// Evaluates the source polynomial; every sign test and near-zero test in the search goes
        /// through this delegate.
        /// </summary>
        private readonly Func<double, double> function;

        /// <summary>
        /// Evaluates the polynomial's derivative; its sign at a root tells SearchGaps which sign
        /// the function has just beside that root.
        /// </summary>
        private readonly Func<double, double> derivative;

        /// <summary>
        /// Set when the polynomial is zero, or when a scan finds the function zero at every sample;
        /// while it is true, yVlW runs no gap search.
        /// </summary>
        private bool isDegenerate;

        /// <summary>
        /// Width used for probe steps, tick margins, gap shrinking and the secant stopping test.
        /// Near-zero tests on function values use a fixed 0.00001 instead, so changing this does
        /// not change what counts as a zero.
        /// </summary>
        private readonly double tolerance;

        /// <summary>
        /// Eleven multipliers, picked by iteration number modulo 11 in SecantRoot, that vary the
        /// cap on each secant step.
        /// </summary>
        private readonly double[] stepFactors;

        public qVln(global::Algebra.Polynomial source, double tolerance = 0.00001) : base(source)
        {
            this.stepFactors = new double[]
            {
                0.95,
                1.02,
                1.04,
                0.97,
                0.98,
                0.99,
                1.01,
                1.0,
                1.05,
                1.03,
                1.02
            };
            this.function = new Func<double, double>(source.Evaluate);
            global::Algebra.Polynomial derivativeCalculator = source.Derivative();
            this.derivative = new Func<double, double>(derivativeCalculator.Evaluate);
            // A zero polynomial is degenerate from the start, so yVlW skips its gap loop at once.
            this.isDegenerate = source.IsZero();
            this.tolerance = tolerance;
        }

        /// <summary>
        /// A solver for the same function with the same settings and no roots or range yet.
        /// </summary>
        private qVln(qVln other) : base(other.Axis)
        {
            // The array and delegates are shared with the other instance, not copied. isDegenerate
            // is copied by value, so a clone that turns degenerate leaves this instance unchanged.
            this.stepFactors = other.stepFactors;
            this.function = other.function;
            this.derivative = other.derivative;
            this.isDegenerate = other.isDegenerate;
            this.tolerance = other.tolerance;
        }

        /// <summary>
        /// Records a root as a tick spanning the surrounding run where the function stays near
        /// zero. The run is grown upward and then downward until a WalkZeroRun pass makes no
        /// progress, and the tick bounds are widened by one tolerance on each side. Multiplicity
        /// goes into Index, and odd multiplicities mark the tick as major; every call in this class
        /// passes 1.
        /// </summary>
        protected override void AddTick(double root, int multiplicity = 1)
        {
            bool odd = multiplicity % 2 == 1;
            double upper = root;
            bool extending = true;
            // Each pass restarts from the last point reached, so a long flat stretch is covered in
            // several geometric sweeps.
            while (extending)
            {
                upper = this.WalkZeroRun(upper, true, out extending);
            }

            double lower = root;
            extending = true;
            while (extending)
            {
                lower = this.WalkZeroRun(lower, false, out extending);
            }

            var item = new XVl9.AxisTicks.Tick
            {
                Value = root,
                Index = multiplicity,
                IsMajor = odd,
                Coordinate = lower - this.tolerance,
                Extent = upper + this.tolerance
            };
            this.Ticks.Add(item);
        }

        /// <summary>
        /// Tries steps of 1, 10, 100 and more tolerances, all measured from the same start, and
        /// returns start plus the largest step that passed. extended reports whether any step
        /// passed. Example: with tolerance 0.00001 and the function near zero out to 0.0005 past
        /// start, steps 0.00001 and 0.0001 pass and 0.001 fails, so start + 0.0001 is returned with
        /// extended true.
        /// </summary>
        private double WalkZeroRun(double start, bool upward, out bool extended)
        {
            double step = upward ? this.tolerance : -this.tolerance;
            double bound = upward ? this.VisibleMax : this.VisibleMin;
            double reached = 0.0;
            extended = false;
            while (true)
            {
                double probe = start + step;
                double atProbe = this.function(probe);
                double atMiddle = this.function(start + step * 0.5);
                // Both the end of the step and its midpoint must be near zero; other points
                // between them are not checked.
                if (!global::Utilities.Numerics.NumericExtensions.IsNear(atProbe, 0.0, 0.00001) || !global::Utilities.Numerics.NumericExtensions.IsNear(atMiddle, 0.0, 0.00001))
                {
                    return start + reached;
                }

                // For upward walks this is true once the probe reaches or passes VisibleMax, and
                // for downward walks once it falls below VisibleMin. The run is then clipped to
                // that bound, and extended keeps whatever earlier steps set.
                if (probe < bound ^ upward)
                {
                    return bound;
                }

                reached = step;
                step *= 10.0;
                extended = true;
            }
        }

        /// <summary>
        /// Runs the whole root search over the visible range: one full scan, then repeated gap
        /// searches until a pass adds no tick or the function is found degenerate. Ticks end up
        /// sorted by Value.
        /// </summary>
        public void yVlW()
        {
            this.ScanForMissedRoots();
            // SearchGaps relies on this order for its first-tick, neighbour and last-tick tests.
            this.Ticks = this.Ticks.OrderBy(x => x.Value).ToList();
            double low = this.VisibleMin;
            double high = this.VisibleMax;
            bool searching = !this.isDegenerate;
            while (searching && !this.isDegenerate)
            {
                searching = this.SearchGaps(low, high);
            }

            // Writes back the range read before the search, so the range on return matches the one
            // on entry.
            this.VisibleMin = low;
            this.VisibleMax = high;
        }

        /// <summary>
        /// Looks for crossings not yet covered by a tick: before the first tick, between neighbours
        /// and after the last. The sign just beside a known root is inferred from the derivative
        /// there; a positive slope means negative just left of it and positive just right. Where
        /// that expected sign differs from the sign at the gap's other end, SearchInterval scans
        /// the gap. Returns true if the tick count grew, which makes yVlW run another pass.
        /// </summary>
        private bool SearchGaps(double low, double high)
        {
            int count = this.Ticks.Count;
            if (count == 0)
            {
                // With no ticks, the whole range is searched only if it is wider than three
                // tolerances and its end values lie on opposite sides of zero; exactly zero counts
                // as not positive.
                if (high > low + this.tolerance * 3.0 && (this.function(low) > 0.0 ^ this.function(high) > 0.0))
                {
                    this.SearchInterval(low, high);
                }
            }
            else
            {
                XVl9.AxisTicks.Tick previous = this.Ticks.First();
                double previousSlope = this.derivative(previous.Value);
                // Coordinate is the first tick's lower edge, so this gap excludes the zero run
                // around that root.
                if (low < previous.Coordinate)
                {
                    double gapEnd = previous.Coordinate;
                    bool rising = previousSlope > 0.0;
                    // A near-flat slope gives no direction, so the sign of the function at the gap
                    // end is used in its place.
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(previousSlope, 0.0, 0.00001))
                    {
                        rising = this.function(gapEnd) > 0.0;
                    }

                    // Example: rising through the first root means negative just before it, so a
                    // positive f(low) forces another crossing inside the gap.
                    if (rising == this.function(low) > 0.0)
                    {
                        this.SearchInterval(low, gapEnd);
                    }
                }

                // The loop runs over a separate list, so SearchInterval can append to Ticks inside
                // the loop without disturbing the enumeration.
                foreach (XVl9.AxisTicks.Tick current in this.Ticks.Skip(1).ToList())
                {
                    double position = current.Value;
                    double slope = this.derivative(position);
                    // Only a tick whose value lies beyond the previous tick's upper edge opens a
                    // gap; an overlapping tick still becomes the previous one for the next
                    // comparison.
                    if (position > previous.Extent)
                    {
                        double gapStart = previous.Extent;
                        double gapEnd = current.Coordinate;
                        bool positiveAfter = previousSlope > 0.0;
                        if (global::Utilities.Numerics.NumericExtensions.IsNear(previousSlope, 0.0, 0.00001))
                        {
                            positiveAfter = this.function(gapStart) > 0.0;
                        }

                        bool negativeBefore = slope > 0.0;
                        if (global::Utilities.Numerics.NumericExtensions.IsNear(slope, 0.0, 0.00001))
                        {
                            negativeBefore = this.function(gapEnd) < 0.0;
                        }

                        // Both true means positive after the previous root and negative before the
                        // current one, and both false is the mirror case; either way the gap holds
                        // another crossing.
                        if (positiveAfter == negativeBefore)
                        {
                            this.SearchInterval(gapStart, gapEnd);
                        }
                    }

                    previous = current;
                    previousSlope = slope;
                }

                if (high > previous.Extent)
                {
                    double gapStart = previous.Extent;
                    bool positiveAfter = previousSlope > 0.0;
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(previousSlope, 0.0, 0.00001))
                    {
                        positiveAfter = this.function(gapStart) > 0.0;
                    }

                    // Equality here means the function leaves the last root with one sign and ends
                    // the range with the other.
                    if (positiveAfter == this.function(high) < 0.0)
                    {
                        this.SearchInterval(gapStart, high);
                    }
                }
            }

            // New ticks were appended at the end, so the list is sorted again for the next pass.
            this.Ticks = this.Ticks.OrderBy(x => x.Value).ToList();
            return this.Ticks.Count > count;
        }

        /// <summary>
        /// Scans one gap with a fresh instance that shares the function and settings but starts
        /// with no ticks. Its range is pulled in one tolerance from each end, which keeps the scan
        /// off the gap's end points. Only its ticks whose values fall inside that range are copied
        /// into this instance.
        /// </summary>
        private void SearchInterval(double low, double high)
        {
            qVln clone = new qVln(this);
            clone.SetVisibleRange(low + this.tolerance, high - this.tolerance);
            clone.ScanForMissedRoots();
            Ticks.AddRange(clone.Ticks.Where(soln => soln.Value >= clone.VisibleMin && soln.Value <= clone.VisibleMax));
        }

        /// <summary>
        /// Samples the range at ten equal intervals and lets SampleInterval tick every crossing it
        /// brackets. It then looks for places where the function dips toward zero without changing
        /// sign, which can hide two close crossings between samples, and samples those more finely.
        /// If the start value and all ten samples pass IsZero with 0.00001, the function is marked
        /// degenerate.
        /// </summary>
        private void ScanForMissedRoots()
        {
            this.SampleInterval(10, this.VisibleMin, this.VisibleMax, out double startValue, out double[] samples);
            // samples[j] lies at VisibleMin + width * (j + 1), so samples[9] is at VisibleMax.
            double width = (this.VisibleMax - this.VisibleMin) / 10.0;
            for (int j = 0; j < 9; j++)
            {
                double previous = j == 0 ? startValue : samples[j - 1];
                double current = samples[j];
                // A positive local minimum or a negative local maximum over three neighbouring
                // samples: the function approaches zero and turns back.
                bool positiveDip = current > 0.0 && current < previous && current < samples[j + 1];
                bool negativeRise = current < 0.0 && current > previous && current > samples[j + 1];
                if (positiveDip || negativeRise)
                {
                    // Resampling calls AddTick for any root it meets; the returned values are not
                    // needed.
                    this.SampleInterval(10, this.VisibleMin + width * j, this.VisibleMin + width * (j + 2), out _, out _);
                }
            }

            // The value at VisibleMin is closer to zero than the first sample, so a dip may sit at
            // the left edge; the first interval is sampled again with five intervals.
            if ((startValue > 0.0 && startValue < samples[0]) || (startValue < 0.0 && startValue > samples[0]))
            {
                this.SampleInterval(5, this.VisibleMin, this.VisibleMin + width, out _, out _);
            }

            // Same check at the right edge, comparing the last two samples.
            if ((samples[9] > 0.0 && samples[9] < samples[8]) || (samples[9] < 0.0 && samples[9] > samples[8]))
            {
                this.SampleInterval(5, this.VisibleMax - width, this.VisibleMax, out _, out _);
            }

            // One non-zero value ends the check; only an all-zero sampling sets the flag.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(startValue, 0.00001))
            {
                return;
            }

            for (int m = 0; m < samples.Length; m++)
            {
                if (!global::Utilities.Numerics.NumericExtensions.IsZero(samples[m], 0.00001))
                {
                    return;
                }
            }

            this.isDegenerate = true;
        }

        /// <summary>
        /// Evaluates start and `intervals` evenly spaced points ending exactly at end, ticks every
        /// point whose value is near zero, and finds the crossing in each neighbouring pair whose
        /// values have opposite signs. The out values hold the start value and the point values;
        /// the point values exclude start. Example: intervals 10 over [0, 1] gives points 0.1, 0.2,
        /// ..., 1.0.
        /// </summary>
        private void SampleInterval(int intervals, double start, double end, out double startValue, out double[] values)
        {
            startValue = this.function(start);
            double[] points = new double[intervals];
            values = new double[intervals];
            double[] slopes = new double[intervals];
            for (int l = 0; l < intervals; l++)
            {
                points[l] = start + (end - start) * ((double)(l + 1) / (double)intervals);
                values[l] = this.function(points[l]);
                slopes[l] = this.derivative(points[l]);
            }

            if (global::Utilities.Numerics.NumericExtensions.IsNear(startValue, 0.0, 0.00001))
            {
                this.AddTick(start, 1);
            }

            double previousPoint = start;
            double previousValue = startValue;
            double previousSlope = this.derivative(start);
            for (int index = 0; index < intervals; index++)
            {
                double point = points[index];
                double value = values[index];
                double slope = slopes[index];
                if (global::Utilities.Numerics.NumericExtensions.IsNear(value, 0.0, 0.00001))
                {
                    this.AddTick(point, 1);
                }
                else if (!global::Utilities.Numerics.NumericExtensions.IsNear(previousValue, 0.0, 0.00001) && (previousValue < 0.0 ^ value < 0.0))
                {
                    double mid = (point + previousPoint) / 2.0;
                    double midValue = this.function(mid);
                    // When the half-width is below one tolerance, a single secant step on the half
                    // whose ends differ in sign gives the root, and the iteration is not run.
                    if (point - mid < this.tolerance)
                    {
                        if (midValue < 0.0 ^ value < 0.0)
                        {
                            this.AddTick(this.SecantPoint(mid, point, midValue, value), 1);
                        }
                        else
                        {
                            this.AddTick(this.SecantPoint(previousPoint, mid, previousValue, midValue), 1);
                        }
                    }
                    else
                    {
                        double left = previousPoint;
                        double right = point;
                        double leftValue = previousValue;
                        double rightValue = value;
                        double midSlope = this.derivative(mid);
                        bool subdivided = false;
                        // Finer sampling runs when the derivative changes sign across the pair or
                        // between its left end and middle, or when the middle value is below both
                        // ends or at least as high as both. Each of these signals a turning point
                        // inside the pair.
                        if ((previousSlope < 0.0 ^ slope < 0.0) || (previousSlope < 0.0 ^ midSlope < 0.0) || (leftValue > midValue == rightValue > midValue))
                        {
                            double[] subValues = new double[intervals];
                            List<int> extrema = new List<int>();
                            List<int> signChanges = new List<int>();
                            double step = (right - left) / intervals;
                            double position = left + step;
                            // Sub-sample n sits at left + step * (n + 1), the last one at right,
                            // so index -1 stands for left itself.
                            for (int n = 0; n < intervals; n++)
                            {
                                subValues[n] = this.function(position);
                                position += step;
                            }

                            double last = leftValue;
                            for (int n = 0; n < intervals; n++)
                            {
                                double current = subValues[n];
                                if (last < 0.0 ^ current < 0.0)
                                {
                                    signChanges.Add(n);
                                }

                                // An extremum is a sub-sample that is below both neighbours or not
                                // below either; the last sub-sample has no right neighbour and is
                                // never one.
                                if (n + 1 < intervals && (current < last == current < subValues[n + 1]))
                                {
                                    extrema.Add(n);
                                }

                                last = current;
                            }

                            // More than two crossings in the pair: a recursive call samples the
                            // pair again and adds its own ticks, and the single-root step below is
                            // skipped.
                            if (signChanges.Count > 2)
                            {
                                this.SampleInterval(intervals, left, right, out _, out _);
                                subdivided = true;
                            }
                            else if (extrema.Any())
                            {
                                bool startNegative = leftValue < 0.0;
                                double startLevel = leftValue;
                                int previousExtremum = -1;
                                bool found = false;
                                foreach (int extremum in extrema)
                                {
                                    double extremumValue = subValues[extremum];
                                    // Takes the first extremum that has moved past the left value
                                    // toward the other sign and has a crossing after the previous
                                    // extremum, up to and including itself. The bracket then
                                    // narrows to those two sub-samples. Example: with
                                    // previousExtremum -1 and extremum 3, right moves to left + 4
                                    // * step and mid to left + 2 * step.
                                    if (startNegative == extremumValue > startLevel &&
                                        signChanges.Any(change => previousExtremum < change && extremum >= change))
                                    {
                                        mid = left + step * (1.0 + (previousExtremum + extremum) / 2.0);
                                        midValue = this.function(mid);
                                        right = left + step * (1 + extremum);
                                        rightValue = subValues[extremum];
                                        if (previousExtremum >= 0)
                                        {
                                            left = left + step * (1 + previousExtremum);
                                            leftValue = subValues[previousExtremum];
                                        }

                                        found = true;
                                        break;
                                    }

                                    previousExtremum = extremum;
                                }

                                // If no extremum qualifies, the stretch from the last extremum to
                                // right is used the same way, provided the original right value
                                // lies past the left value and a crossing occurs there.
                                if (!found && startNegative == rightValue > startLevel &&
                                    signChanges.Any(change => previousExtremum < change))
                                {
                                    // Midpoint between sub-sample previousExtremum, at step * (1 +
                                    // previousExtremum), and right, at step * intervals.
                                    mid = left + step * (previousExtremum + intervals + 1.0) / 2.0;
                                    midValue = this.function(mid);
                                    right = left + step * intervals;
                                    rightValue = subValues[intervals - 1];
                                    if (previousExtremum >= 0)
                                    {
                                        left = left + step * (1 + previousExtremum);
                                        leftValue = subValues[previousExtremum];
                                    }
                                }
                            }
                            else if (leftValue < 0.0 ^ midValue < 0.0)
                            {
                                right = mid;
                                rightValue = midValue;
                                mid = (left + mid) / 2.0;
                                midValue = this.function(mid);
                            }
                            else
                            {
                                left = mid;
                                leftValue = midValue;
                                mid = (right + mid) / 2.0;
                                midValue = this.function(mid);
                            }
                        }

                        if (!subdivided)
                        {
                            // When mid and the value at point differ in sign, the iteration starts
                            // from left and mid; otherwise it starts from right and mid.
                            double root = (midValue < 0.0 ^ value < 0.0)
                                ? this.SecantRoot(left, mid, leftValue, midValue)
                                : this.SecantRoot(right, mid, rightValue, midValue);
                            // A result is kept only if it is not NaN and lies within one tolerance
                            // of the current pair; it is then clamped into the visible range.
                            if (!global::Utilities.Numerics.NumericExtensions.IsNaN(root) && root > previousPoint - this.tolerance && root < point + this.tolerance)
                            {
                                this.AddTick(global::Utilities.Numerics.NumericExtensions.Clamp(root, this.VisibleMin, this.VisibleMax), 1);
                            }
                        }
                    }
                }

                previousPoint = point;
                previousValue = value;
                previousSlope = slope;
            }

            // Ticks the end point when it is near zero and no existing tick's value lies within
            // 0.00001 of it.
            if (global::Utilities.Numerics.NumericExtensions.IsNear(values[intervals - 1], 0.0, 0.00001) &&
                !this.Ticks.Any(x => global::Utilities.Numerics.NumericExtensions.IsNear(x.Value, points[intervals - 1], 0.00001)))
            {
                this.AddTick(points[intervals - 1], 1);
            }
        }

        /// <summary>
        /// Linear interpolation: the x where the line through (x0, y0) and (x1, y1) crosses zero.
        /// Example: (0, -1) and (2, 1) give 0 - 2 * -1 / 2 = 1.
        /// </summary>
        private double SecantPoint(double x0, double x1, double y0, double y1)
        {
            return x0 - (x1 - x0) * y0 / (y1 - y0);
        }

        /// <summary>
        /// Secant iteration from x1, with x0 as the previous point, where each step is capped at
        /// half the starting distance times a factor from stepFactors. Returns the new iterate once
        /// a step is shorter than the tolerance, NaN after more than 500 iterations, and the new
        /// iterate at once if it or its value is NaN.
        /// </summary>
        private double SecantRoot(double x0, double x1, double y0, double y1)
        {
            int iteration = 0;
            double maxStep = Math.Abs(x1 - x0) / 2.0;
            while (true)
            {
                double slope = (y0 - y1) / (x0 - x1);
                double step = y1 / slope;
                // Example: from x0 = 0 and x1 = 1, maxStep is 0.5 and the first cap is 0.5 * 0.95
                // = 0.475, so a secant step of 2 is cut to 0.475.
                double limit = maxStep * this.stepFactors[iteration % 11];
                step = global::Utilities.Numerics.NumericExtensions.Clamp(step, -limit, limit);
                double next = x1 - step;
                // The test uses the capped step, so a capped step ends the iteration only if the
                // cap itself is below the tolerance.
                if (Math.Abs(step) < this.tolerance)
                {
                    return next;
                }

                if (iteration > 500)
                {
                    return double.NaN;
                }

                double nextValue = this.function(next);
                if (global::Utilities.Numerics.NumericExtensions.IsNaN(next) || global::Utilities.Numerics.NumericExtensions.IsNaN(nextValue))
                {
                    return next;
                }

                x0 = x1;
                x1 = next;
                y0 = y1;
                y1 = nextValue;
                iteration++;
            }
        }
    }
}
