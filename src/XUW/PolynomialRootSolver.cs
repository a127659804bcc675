/*
 * Base for polynomial root finders: subclasses record roots through AddRoot, and callers read them
 * back through filters set by SetBounds. A NaN bound means no limit on that side.
 */
using System.Collections.Generic;
using System.Linq;
using Numerics;

namespace XUW
{
	public abstract class PolynomialRootSolver
	{
		protected class Root
		{
			public double Value;

			internal int Multiplicity;

			public bool ChangesSign;

			public double FirstExtra;

			public double SecondExtra;
		}

		protected double rangeMin;

		protected double rangeMax;

		protected double valueMin;

		protected double valueMax;

		protected double lowerBound;

		protected double upperBound;

		protected readonly Polynomial polynomial;

		protected List<Root> roots;

		public bool completed;

		public IEnumerable<double> GetRoots()
		{
			// Bounds are inclusive here, so a root equal to lowerBound or upperBound is kept.
			IEnumerable<Root> source = (double.IsNaN(lowerBound) ? ((IEnumerable<Root>)roots) : roots.Where((Root root) => root.Value >= lowerBound));
			if (!double.IsNaN(upperBound))
			{
				source = source.Where((Root root) => root.Value <= upperBound);
			}
			return source.Select((Root root) => root.Value);
		}

		public IEnumerable<double> GetSignChangingRoots()
		{
			// Unlike GetRoots, bounds are exclusive and only odd-multiplicity roots pass, so a
			// root lying exactly on a bound is dropped.
			IEnumerable<Root> source = (double.IsNaN(lowerBound) ? ((IEnumerable<Root>)roots) : roots.Where((Root root) => root.Value > lowerBound));
			if (!double.IsNaN(upperBound))
			{
				source = source.Where((Root root) => root.Value < upperBound);
			}
			return source.Where((Root root) => root.ChangesSign).Select((Root root) => root.Value);
		}

		protected PolynomialRootSolver(Polynomial polynomial)
		{
			rangeMin = double.NaN;
			rangeMax = double.NaN;
			valueMin = double.NaN;
			valueMax = double.NaN;
			lowerBound = double.NaN;
			upperBound = double.NaN;
			this.polynomial = polynomial;
			roots = new List<Root>();
			completed = false;
		}

		protected virtual void AddRoot(double value, int multiplicity = 1)
		{
			// Only odd multiplicity flips the sign: a double root, as in (x-1)^2, touches zero
			// without crossing.
			bool changesSign = multiplicity % 2 == 1;
			Root item = new Root
			{
				Value = value,
				Multiplicity = multiplicity,
				ChangesSign = changesSign
			};
			roots.Add(item);
		}

		public static bool IsBetween(double value, double bound1, double bound2)
		{
			global::Shared.Numerics.NumberExtensions.Order(bound1, bound2, out double num, out double num2);
			// A NaN value fails both comparisons and returns false. Bounds may be passed in either
			// order.
			if (!(value >= num))
			{
				return false;
			}
			return value <= num2;
		}

		public void SetBounds(double lower, double upper)
		{
			// Bounds only filter later reads; passing NaN removes that side's limit.
			lowerBound = lower;
			upperBound = upper;
		}
	}
}
