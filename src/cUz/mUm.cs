/*
 * Finds roots of a polynomial f on the interval held in dTuh and gTuM and collects them in HTuT.
 * Scan samples the interval at ten points, and SampleInterval records samples near zero and
 * narrows each sign change down to a root through bisection, subdivision and a step-limited
 * Secant. Every root passes through MC5v, which stores it together with the zero region around it.
 * jTus then sorts the roots and calls FindSkippedRoots in a loop, which compares slopes at
 * neighbouring roots to find gaps that must hold more roots and solves each gap with a copy of
 * this solver. Scan can set isZero when all samples are near zero, and that ends the gap search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace cUz
{
	/// <summary>
	/// Class to solve equations of the form f(x) = 0
	/// </summary>
	public partial class mUm : oUw.fUn
	{
		private readonly Func<double, double> function;
		private readonly Func<double, double> derivative;
		private bool isZero;
		private readonly double accuracy;
		private readonly double[] stepFactors;

		/// <summary>
		/// Creates a solver for the equation f(x) = 0
		/// </summary>
		/// <param name="f">Function whose root you want to compute</param>
		/// <param name="accuracy">Accuracy of computations</param>
		public mUm(Numerics.Polynomial f, double accuracy = 1e-5)
			: base(f)
		{
			// Secant indexes these eleven factors with iteration % 11, so the step cap changes by
			// up to 5% above or below its base from one iteration to the next.
			this.stepFactors = new double[] { .95, 1.02, 1.04, .97, .98, .99, 1.01, 1, 1.05, 1.03, 1.02 };

			this.function = f.Evaluate;
			var df = f.Derivative();
			this.derivative = df.Evaluate;
			// When this is true, jTus runs Scan but skips the gap search.
			this.isZero = f.IsZero();
			this.accuracy = accuracy;
		}

		/// <summary>
		/// A solver of the same equation with the same accuracy and no roots yet, for searching a
		/// part of the interval
		/// </summary>
		private mUm(mUm source)
			: base(source.aTuy)
		{
			// The copy shares this array and both delegates by reference.
			this.stepFactors = source.stepFactors;
			this.function = source.function;
			this.derivative = source.derivative;
			this.isZero = source.isZero;
			this.accuracy = source.accuracy;
		}

		/// <summary>
		/// Stores the root x0 together with the bounds of the region around it where the function stays zero
		/// </summary>
		/// <param name="x0">Root</param>
		/// <param name="stepCoef">Step coefficient stored with the root</param>
		protected override void MC5v(double x0, int stepCoef = 1)
		{
			// This is true for odd positive stepCoef, so it is true for the default of 1, while -1
			// % 2 is -1, which gives false.
			bool logStep = stepCoef % 2 == 1;

			double x1 = x0;
			bool extended = true;
			// Each call moves only as far as its last successful step, so the loop keeps
			// restarting from the new point, first with a small step again, until a call makes no
			// progress.
			while (extended)
			{
				x1 = ExtendZeroRegion(x1, true, out extended);
			}

			double left = x0;
			extended = true;
			while (extended)
			{
				left = ExtendZeroRegion(left, false, out extended);
			}

			// Both bounds are padded by accuracy, so a simple root at 2 with accuracy 1e-5 gets
			// the bounds [2 - 1e-5, 2 + 1e-5].
			HTuT.Add(new oUw.fUn.kN4 { QT7G = x0, nT7E = stepCoef, KT7I = logStep, gT7l = left - accuracy, XT7Z = x1 + accuracy });
		}

		/// <summary>
		/// Moves away from x with growing steps while the function stays zero
		/// </summary>
		private double ExtendZeroRegion(double x, bool forward, out bool extended)
		{
			// Steps grow tenfold: accuracy, 10·accuracy, 100·accuracy and so on. With accuracy
			// 1e-5, if 1e-4 fails after 1e-5 succeeded, the result is x + 1e-5 and extended is
			// true.
			double step = forward ? accuracy : -accuracy;
			double limit = forward ? gTuM : dTuh;
			double shift = 0.0;
			extended = false;
			while (true)
			{
				double next = x + step;
				double nextValue = function(next);
				double midValue = function(x + step * 0.5);
				// Both the far point and the half-way point must be within 1e-5 of zero. If the
				// first step fails, shift is still 0, so x comes back unchanged.
				if (!global::Shared.Numerics.NumberExtensions.IsNear(nextValue, 0.0, 1e-05) || !global::Shared.Numerics.NumberExtensions.IsNear(midValue, 0.0, 1e-05))
				{
					return x + shift;
				}
				// The comparison binds before ^. Going forward, this is true once next reaches the
				// upper bound. Going backward, it is true once next drops below the lower bound.
				if (next < limit ^ forward)
				{
					return limit;
				}
				shift = step;
				step *= 10.0;
				extended = true;
			}
		}

		/// <summary>
		/// Finds the roots of the equation on the current interval
		/// </summary>
		public void jTus()
		{
			Scan();
			HTuT = HTuT.OrderBy(x => x.QT7G).ToList();
			double start = dTuh;
			double end = gTuM;
			// The loop repeats while each pass adds roots, because a newly found root creates new
			// gaps to check.
			bool found = !isZero;
			while (found && !isZero)
			{
				found = FindSkippedRoots(start, end);
			}
			dTuh = start;
			gTuM = end;
		}

		/// <summary>
		/// Searches the gaps before, between and after the known roots for roots that were missed
		/// </summary>
		private bool FindSkippedRoots(double start, double end)
		{
			int count = HTuT.Count;
			if (count == 0)
			{
				// With no roots known, only opposite signs at the two ends prove that a root
				// exists, and spans of 3·accuracy or less are skipped.
				if (end > start + accuracy * 3.0 && (function(start) > 0.0 ^ function(end) > 0.0))
				{
					SolveSubinterval(start, end);
				}
			}
			else
			{
				var previous = HTuT.First();
				double slope = derivative(previous.QT7G);
				// If f rises through the first root, values just left of its region are negative,
				// so a positive f(start) means f crosses zero again before that region. A flat
				// slope falls back to the sign of f at the region bound.
				if (start < previous.gT7l)
				{
					double left = previous.gT7l;
					bool rising = slope > 0.0;
					if (global::Shared.Numerics.NumberExtensions.IsNear(slope, 0.0, 1e-05))
					{
						rising = function(left) > 0.0;
					}
					if (rising == function(start) > 0.0)
					{
						SolveSubinterval(start, left);
					}
				}

				foreach (var current in HTuT.Skip(1).ToList())
				{
					double root = current.QT7G;
					double currentSlope = derivative(root);
					// Gaps are searched only when the next root lies beyond the previous zero
					// region.
					if (root > previous.XT7Z)
					{
						double right = previous.XT7Z;
						double left = current.gT7l;
						bool previousRising = slope > 0.0;
						if (global::Shared.Numerics.NumberExtensions.IsNear(slope, 0.0, 1e-05))
						{
							previousRising = function(right) > 0.0;
						}
						bool currentRising = currentSlope > 0.0;
						if (global::Shared.Numerics.NumberExtensions.IsNear(currentSlope, 0.0, 1e-05))
						{
							currentRising = function(left) < 0.0;
						}
						// If both neighbouring roots cross in the same direction, f must cross
						// back somewhere between them, so a root is missing there.
						if (previousRising == currentRising)
						{
							SolveSubinterval(right, left);
						}
					}
					previous = current;
					slope = currentSlope;
				}

				if (end > previous.XT7Z)
				{
					double right = previous.XT7Z;
					bool rising = slope > 0.0;
					if (global::Shared.Numerics.NumberExtensions.IsNear(slope, 0.0, 1e-05))
					{
						rising = function(right) > 0.0;
					}
					// If f rises through the last root, it is positive after it, so a negative
					// f(end) means one more crossing.
					if (rising == function(end) < 0.0)
					{
						SolveSubinterval(right, end);
					}
				}
			}

			HTuT = HTuT.OrderBy(x => x.QT7G).ToList();
			// Roots that are found again are appended too, so any growth in the count keeps the
			// loop in jTus running.
			return HTuT.Count > count;
		}

		/// <summary>
		/// Solves the equation on a part of the interval and keeps the roots found inside it
		/// </summary>
		private void SolveSubinterval(double start, double end)
		{
			var clone = new mUm(this);
			// The ends are pulled in by accuracy so the known roots' padded bounds are not found
			// again. Only roots inside the copy's own bounds are kept.
			clone.PTJn(start + accuracy, end - accuracy);
			clone.Scan();
			HTuT.AddRange(clone.HTuT.Where(soln => soln.QT7G >= clone.dTuh && soln.QT7G <= clone.gTuM));
		}

		/// <summary>
		/// Samples the whole interval and looks closer at turning points that may hide roots
		/// </summary>
		private void Scan()
		{
			double startValue;
			double[] values;
			SampleInterval(10, dTuh, gTuM, out startValue, out values);
			// values[i] lies at dTuh + step·(i + 1).
			double step = (gTuM - dTuh) / 10.0;

			for (int i = 0; i < 9; i++)
			{
				double previous = i == 0 ? startValue : values[i - 1];
				// A positive local minimum or a negative local maximum may hide a dip across zero
				// and back, so the two steps around sample i are sampled again at ten points.
				bool minimumAbove = values[i] > 0.0 && values[i] < previous && values[i] < values[i + 1];
				bool maximumBelow = values[i] < 0.0 && values[i] > previous && values[i] > values[i + 1];
				if (minimumAbove || maximumBelow)
				{
					SampleInterval(10, dTuh + step * i, dTuh + step * (i + 2), out _, out _);
				}
			}

			// A start value that moves away from zero toward values[0] may hide a crossing right
			// at the start, so the first step is sampled again at five points. The check on
			// values[9] below does the same at the end.
			if (startValue > 0.0 && startValue < values[0] || startValue < 0.0 && startValue > values[0])
			{
				SampleInterval(5, dTuh, dTuh + step, out _, out _);
			}

			if (values[9] > 0.0 && values[9] < values[8] || values[9] < 0.0 && values[9] > values[8])
			{
				SampleInterval(5, gTuM - step, gTuM, out _, out _);
			}

			// isZero is set only when the start and all ten samples are within 1e-5 of zero.
			if (!global::Shared.Numerics.NumberExtensions.IsZero(startValue, 1e-05))
			{
				return;
			}
			foreach (double value in values)
			{
				if (!global::Shared.Numerics.NumberExtensions.IsZero(value, 1e-05))
				{
					return;
				}
			}
			isZero = true;
		}

		/// <summary>
		/// Splits [start, end] into equal parts, records exact roots and refines every sign change
		/// </summary>
		private void SampleInterval(int intervals, double start, double end, out double startValue, out double[] values)
		{
			startValue = function(start);
			double[] parames = new double[intervals];
			values = new double[intervals];
			double[] slopes = new double[intervals];
			for (int l = 0; l < intervals; l++)
			{
				// Points sit at the right end of each equal part. With 10 parts over [0, 1] they
				// are 0.1, 0.2 … 1.0, and start is checked on its own.
				parames[l] = start + (end - start) * ((double)(l + 1) / (double)intervals);
				values[l] = function(parames[l]);
				slopes[l] = derivative(parames[l]);
			}

			if (global::Shared.Numerics.NumberExtensions.IsNear(startValue, 0.0, 1e-05))
			{
				MC5v(start, 1);
			}

			double prevPoint = start;
			double prevValue = startValue;
			double prevSlope = derivative(start);

			for (int m = 0; m < intervals; m++)
			{
				double point = parames[m];
				double value = values[m];
				double slope = slopes[m];

				if (global::Shared.Numerics.NumberExtensions.IsNear(value, 0.0, 1e-05))
				{
					MC5v(point, 1);
				}
				else if (!global::Shared.Numerics.NumberExtensions.IsNear(prevValue, 0.0, 1e-05) && (prevValue < 0.0 ^ value < 0.0))
				{
					double mid = (point + prevPoint) / 2.0;
					double midValue = function(mid);
					// When half the gap is below accuracy, one linear interpolation on the half
					// that holds the sign change is enough.
					if (point - mid < accuracy)
					{
						if (midValue < 0.0 ^ value < 0.0)
						{
							MC5v(Interpolate(mid, point, midValue, value), 1);
						}
						else
						{
							MC5v(Interpolate(prevPoint, mid, prevValue, midValue), 1);
						}
					}
					else
					{
						double left = prevPoint;
						double right = point;
						double leftValue = prevValue;
						double rightValue = value;
						double midSlope = derivative(mid);
						bool split = false;

						// Different slope signs, or a mid value lying beyond both end values,
						// suggest a turning point, so bisection alone could pick the wrong
						// crossing.
						if ((prevSlope < 0.0 ^ slope < 0.0) || (prevSlope < 0.0 ^ midSlope < 0.0) || (leftValue > midValue == rightValue > midValue))
						{
							double[] subValues = new double[intervals];
							List<int> extrema = new List<int>();
							List<int> changes = new List<int>();
							double subStep = (right - left) / intervals;
							double subPoint = left + subStep;
							for (int cm = 0; cm < intervals; cm++)
							{
								subValues[cm] = function(subPoint);
								subPoint += subStep;
							}

							double previous = leftValue;
							for (int ct = 0; ct < intervals; ct++)
							{
								double current = subValues[ct];
								if (previous < 0.0 ^ current < 0.0)
								{
									changes.Add(ct);
								}
								if (ct + 1 < intervals && (current < previous == current < subValues[ct + 1]))
								{
									extrema.Add(ct);
								}
								previous = current;
							}

							// More than two sign changes in the part lead to a full recursive
							// sampling of it, and split stops the secant step below.
							if (changes.Count > 2)
							{
								SampleInterval(intervals, left, right, out _, out _);
								split = true;
							}
							else if (extrema.Any())
							{
								bool startBelow = leftValue < 0.0;
								double startLevel = leftValue;
								int prevExtremaIndex = -1;
								bool found = false;
								foreach (int index in extrema)
								{
									double extremumValue = subValues[index];
									// The first extremum that lies on the far side of the left
									// value's level and follows a sign change narrows the bracket.
									// For example, with no earlier extremum and index 3, mid is
									// left + 2·subStep, which is half way to left + 4·subStep.
									if (startBelow == extremumValue > startLevel && changes.Any(changeIndex => prevExtremaIndex < changeIndex && index >= changeIndex))
									{
										mid = left + subStep * (1.0 + (prevExtremaIndex + index) / 2.0);
										midValue = function(mid);
										right = left + subStep * (1 + index);
										rightValue = subValues[index];
										if (prevExtremaIndex >= 0)
										{
											left = left + subStep * (1 + prevExtremaIndex);
											leftValue = subValues[prevExtremaIndex];
										}
										found = true;
										break;
									}
									prevExtremaIndex = index;
								}

								// If no extremum qualifies, the stretch from the last extremum to
								// the right end is tried instead.
								if (!found && startBelow == rightValue > startLevel && changes.Any(changeIndex => prevExtremaIndex < changeIndex))
								{
									mid = left + subStep * (prevExtremaIndex + intervals + 1.0) / 2.0;
									midValue = function(mid);
									right = left + subStep * intervals;
									rightValue = subValues[intervals - 1];
									if (prevExtremaIndex >= 0)
									{
										left = left + subStep * (1 + prevExtremaIndex);
										leftValue = subValues[prevExtremaIndex];
									}
								}
							}
							else
							{
								// Without extrema, one bisection step keeps the half in which the
								// sign changes.
								if (leftValue < 0.0 ^ midValue < 0.0)
								{
									right = mid;
									rightValue = midValue;
									mid = (left + mid) / 2.0;
								}
								else
								{
									left = mid;
									leftValue = midValue;
									mid = (right + mid) / 2.0;
								}
								midValue = function(mid);
							}
						}

						if (!split)
						{
							// The starting pair for Secant is chosen by comparing the sign of mid
							// with the sign of the sample at point.
							double root = midValue < 0.0 ^ value < 0.0
								? Secant(left, mid, leftValue, midValue)
								: Secant(right, mid, rightValue, midValue);
							// NaN results and roots more than accuracy outside the current step
							// are dropped. Kept roots are passed to Clamp with the interval
							// bounds.
							if (!global::Shared.Numerics.NumberExtensions.IsNaN(root) && root > prevPoint - accuracy && root < point + accuracy)
							{
								MC5v(global::Shared.Numerics.NumberExtensions.Clamp(root, dTuh, gTuM), 1);
							}
						}
					}
				}

				prevPoint = point;
				prevValue = value;
				prevSlope = slope;
			}

			// The last point is recorded only if no stored root lies within 1e-5 of it.
			if (global::Shared.Numerics.NumberExtensions.IsNear(values[intervals - 1], 0.0, 1e-05) && !HTuT.Any(x => global::Shared.Numerics.NumberExtensions.IsNear(x.QT7G, parames[intervals - 1], 1e-05)))
			{
				MC5v(parames[intervals - 1], 1);
			}
		}

		private double Interpolate(double a, double b, double c, double d)
		{
			// Gives the zero of the line through (a, c) and (b, d). For a = 0, b = 1, c = -1 and d
			// = 1, the result is 0.5.
			return a - (b - a) * c / (d - c);
		}

		/// <summary>
		/// Secant method with the step limited to half of the starting distance
		/// </summary>
		private double Secant(double x0, double x1, double y0, double y1)
		{
			int iteration = 0;
			// The step is capped at half the starting distance so the iteration cannot jump far
			// outside the bracket it was given.
			double maxStep = Math.Abs(x1 - x0) / 2.0;
			while (true)
			{
				double slope = (y0 - y1) / (x0 - x1);
				// When y0 equals y1 and y1 is not zero, the slope is 0 and the step is infinite,
				// which Clamp is given ±limit to hold.
				double step = y1 / slope;
				double limit = maxStep * stepFactors[iteration % 11];
				step = global::Shared.Numerics.NumberExtensions.Clamp(step, -limit, limit);
				double next = x1 - step;
				if (Math.Abs(step) < accuracy)
				{
					return next;
				}
				// After more than 500 iterations the result is NaN, which SampleInterval then
				// discards.
				if (iteration > 500)
				{
					return double.NaN;
				}
				double value = function(next);
				if (global::Shared.Numerics.NumberExtensions.IsNaN(next) || global::Shared.Numerics.NumberExtensions.IsNaN(value))
				{
					return next;
				}
				x0 = x1;
				x1 = next;
				y0 = y1;
				y1 = value;
				iteration++;
			}
		}
	}
}
