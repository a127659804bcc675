/*
 * Describes how an outline is stroked: a brush or solid color, a width, a miter limit, a line
 * join, a dash style with its cap and offset, and an optional custom dash pattern. The Color and
 * Brush setters keep the two in step for solid brushes. DashPattern turns the current DashStyle
 * into an interval array, and WithOpacity, CreateDoubleWidth, Equals and IsInvisible all read it.
 * The static side analyses a bare interval array and maps it to the nearest LineStyle, using
 * per-style statistics that are cached on first use. The short-named members at the end forward to
 * the named properties and methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
namespace Strokes
{
	public class StrokePen
	{
		private double width;
		public double MiterLimit;
		private double[] customPattern;
		private nxAg.NxAU color;
		private yxAb.GxAR brush;
		private AxDashStyle dashStyle;
		private AxDashCap dashCap;
		private LineJoin lineJoin;
		/// <summary>
		/// Lazily filled cache holding, per LineStyle, the tuple (dash mean, gap mean, dash
		/// standard deviation, gap standard deviation); it stays null until StylePatternStatistics
		/// first runs.
		/// </summary>
		private static Dictionary<LineStyle, Tuple<double, double, double, double>> patternStatistics;
		public double DashOffset;
		public yxAb.GxAR Brush
		{
			get
			{
				return brush;
			}
			// Only a solid brush updates color. For any other brush, color keeps its previous
			// value, which is the default value when the pen was built from a brush.
			private set
			{
				brush = value;
				bxAi.MxAy solid = value as bxAi.MxAy;
				if (solid != null)
				{
					color = solid.Color;
				}
			}
		}
		public nxAg.NxAU Color
		{
			get
			{
				return color;
			}
			// Setting a color always replaces the brush with a new solid brush, so any non-solid
			// brush is discarded.
			set
			{
				color = value;
				brush = new bxAi.MxAy(value);
			}
		}
		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}
		/// <summary>
		/// Each interval property builds a new array on every call, so a caller that edits a
		/// returned pattern cannot alter the built-in styles.
		/// </summary>
		private static double[] SolidIntervals
		{
			get
			{
				return new double[]
				{
					1d
				};
			}
		}
		private static double[] DashIntervals
		{
			get
			{
				return new double[]
				{
					3d,
					1d
				};
			}
		}
		private static double[] DashDotIntervals
		{
			get
			{
				return new double[]
				{
					3d,
					1d,
					1d,
					1d
				};
			}
		}
		private static double[] DashDotDotIntervals
		{
			get
			{
				return new double[]
				{
					3d,
					1d,
					1d,
					1d,
					1d,
					1d
				};
			}
		}
		private static double[] DotIntervals
		{
			get
			{
				return new double[]
				{
					1d,
					1d
				};
			}
		}
		/// <summary>
		/// Chains to the color constructor, which sets MiterLimit to 16 and the width to 1, then
		/// overrides the width.
		/// </summary>
		public StrokePen(nxAg.NxAU a, double b) : this(a)
		{
			VxDz.txDm.oWct5B();
			Width = b;
		}
		public StrokePen(nxAg.NxAU a, double b, AxDashStyle c) : this(a)
		{
			VxDz.txDm.oWct5B();
			Width = b;
			DashStyle = c;
		}
		public void Refresh()
		{
		}
		public StrokePen(nxAg.NxAU a)
		{
			VxDz.txDm.oWct5B();
			// Every constructor starts from a miter limit of 16; callers change it through the
			// public field afterwards.
			MiterLimit = 16.0;
			Color = a;
			Width = 1.0;
		}
		public StrokePen(yxAb.GxAR a)
		{
			VxDz.txDm.oWct5B();
			MiterLimit = 16.0;
			Brush = a;
			Width = 1.0;
		}
		public StrokePen(yxAb.GxAR a, double b)
		{
			VxDz.txDm.oWct5B();
			MiterLimit = 16.0;
			Width = b;
			Brush = a;
			bxAi.MxAy solid = a as bxAi.MxAy;
			if (solid != null)
			{
				// Assigning Color replaces the brush just set with a new solid brush of the same
				// color. For a solid input, Brush therefore ends up a different instance from a,
				// and Equals compares brushes by reference.
				Color = solid.Color;
			}
		}
		public static StrokePen CreateDashed(nxAg.NxAU a, double b)
		{
			StrokePen pen = new StrokePen(a, b);
			pen.DashStyle = AxDashStyle.Dash;
			// The offset is half the width; for example, width 2 gives a DashOffset of 1 with the
			// Dash intervals 3,1.
			pen.DashOffset = 0.5 * b;
			return pen;
		}
		public AxDashStyle DashStyle
		{
			get
			{
				return dashStyle;
			}
			set
			{
				dashStyle = value;
			}
		}
		public AxDashCap DashCap
		{
			get
			{
				return dashCap;
			}
			set
			{
				dashCap = value;
			}
		}
		public double[] DashPattern
		{
			get
			{
				// Built-in styles map to fixed interval arrays, so a pattern stored through the
				// setter is returned only while DashStyle is Custom.
				switch (DashStyle)
				{
					case AxDashStyle.Solid:
						return SolidIntervals;
					case AxDashStyle.Dash:
						return DashIntervals;
					case AxDashStyle.Dot:
						return DotIntervals;
					case AxDashStyle.DashDot:
						return DashDotIntervals;
					case AxDashStyle.DashDotDot:
						return DashDotDotIntervals;
					case AxDashStyle.Custom:
						return (double[])customPattern.Clone();
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			set
			{
				// Stores a clone in the custom slot only and leaves DashStyle as it is. Setting a
				// pattern therefore has no visible effect until DashStyle is set to Custom.
				customPattern = (double[])value.Clone();
			}
		}
		public LineJoin LineJoin
		{
			get
			{
				return lineJoin;
			}
			set
			{
				lineJoin = value;
			}
		}
		public StrokePen WithOpacity(double a)
		{
			// An opacity within 1e-5 of 1 returns this same instance rather than a copy, so later
			// changes to the result also change this pen.
			if (global::Shared.Numerics.NumberExtensions.IsOne(a, 1E-05))
			{
				return this;
			}
			// Built through the brush-and-width constructor, so MiterLimit is not copied and the
			// result keeps that constructor's 16.
			StrokePen pen = new StrokePen(Brush.xm7O(a), Width);
			pen.DashCap = DashCap;
			pen.DashPattern = DashPattern;
			pen.DashStyle = DashStyle;
			pen.LineJoin = LineJoin;
			pen.DashOffset = DashOffset;
			return pen;
		}
		/// <summary>
		/// Width and MiterLimit match within 1e-5, while DashOffset must match exactly. Color,
		/// DashCap, the dash pattern's elements and DashStyle must all be equal.
		/// </summary>
		public bool Equals(StrokePen a)
		{
			if (a == null)
			{
				return false;
			}
			if (a.Color != Color)
			{
				return false;
			}
			if (!global::Shared.Numerics.NumberExtensions.IsNear(a.Width, Width, 1E-05))
			{
				return false;
			}
			if (!global::Shared.Numerics.NumberExtensions.IsNear(a.MiterLimit, MiterLimit, 1E-05))
			{
				return false;
			}
			if (a.DashCap != DashCap)
			{
				return false;
			}
			if (!a.DashPattern.SequenceEqual(DashPattern))
			{
				return false;
			}
			if (a.DashStyle != DashStyle)
			{
				return false;
			}
			// Brushes are compared by reference, so two pens whose separately built solid brushes
			// have the same color are still unequal.
			if ((object)a.Brush != (object)Brush)
			{
				return false;
			}
			return a.DashOffset == DashOffset;
		}
		public override bool Equals(object a)
		{
			return Equals(a as StrokePen);
		}
		/// <summary>
		/// Loose comparison: the same reference, or both non-null with equal Color and widths
		/// within 1e-5. Non-null arguments are cast to StrokePen, so any other type throws
		/// InvalidCastException.
		/// </summary>
		public static bool AreSimilar(object a, object b)
		{
			if (a == b)
			{
				return true;
			}
			if (b == null || a == null)
			{
				return false;
			}
			if (!(((StrokePen)a).Color == ((StrokePen)b).Color))
			{
				return false;
			}
			return global::Shared.Numerics.NumberExtensions.IsNear(((StrokePen)a).Width, ((StrokePen)b).Width, 1E-05);
		}
		public StrokePen CreateDoubleWidth()
		{
			// Builds a pen twice as wide with the same brush; a pattern with more than one
			// interval is halved, for example Dash 3,1 becomes a Custom pattern of 1.5,0.5.
			double doubledWidth = Width * 2.0;
			StrokePen pen = new StrokePen(Brush, doubledWidth);
			if (Wgh.zgc.Count<double>((ICollection<double>)DashPattern) > 1)
			{
				double[] pattern = DashPattern;
				double[] halved = Wgh.zgc.vTqL<double>(Wgh.zgc.Select<double, double>((IEnumerable<double>)pattern, interval => interval * 0.5));
				// The halved array cannot be expressed by a built-in style, so the style switches
				// to Custom before the pattern is stored.
				pen.DashStyle = AxDashStyle.Custom;
				pen.DashPattern = halved;
			}
			return pen;
		}
		private static Dictionary<LineStyle, Tuple<double, double, double, double>> StylePatternStatistics()
		{
			Dictionary<LineStyle, Tuple<double, double, double, double>> dictionary = patternStatistics;
			if (dictionary == null)
			{
				dictionary = new Dictionary<LineStyle, Tuple<double, double, double, double>>();
				dictionary[LineStyle.ShortDash] = ComputePatternStatistics(DashIntervals);
				dictionary[LineStyle.Dot] = ComputePatternStatistics(DotIntervals);
				dictionary[LineStyle.LongDash] = ComputePatternStatistics((double[])G2e.a2K.mvic[LineStyle.LongDash]);
				dictionary[LineStyle.MediumDash] = ComputePatternStatistics((double[])G2e.a2K.mvic[LineStyle.MediumDash]);
				dictionary[LineStyle.DashDot] = ComputePatternStatistics((double[])G2e.a2K.mvic[LineStyle.DashDot]);
				dictionary[LineStyle.DashDotDot] = ComputePatternStatistics((double[])G2e.a2K.mvic[LineStyle.DashDotDot]);
				dictionary[LineStyle.LongDashShortDash] = ComputePatternStatistics((double[])G2e.a2K.mvic[LineStyle.LongDashShortDash]);
				// The cache field is assigned only after the dictionary is fully filled. A
				// concurrent caller may therefore rebuild it, but it never sees a partly filled
				// one.
				patternStatistics = dictionary;
			}
			return dictionary;
		}
		/// <summary>
		/// An odd-length array is not split into dash and gap pairs. Its average becomes both
		/// means, and both deviations are zero.
		/// </summary>
		private static Tuple<double, double, double, double> ComputePatternStatistics(object a)
		{
			if (((Array)a).Length % 2 == 1)
			{
				double average = Wgh.zgc.Average((IEnumerable<double>)a);
				return new Tuple<double, double, double, double>(average, average, 0.0, 0.0);
			}
			// Even positions are dashes and odd positions are gaps; the population deviation comes
			// from the mean of squares minus the squared mean. For example, 3,1,1,1 gives dash
			// mean 2, gap mean 1, dash deviation sqrt(5-4)=1 and gap deviation 0.
			double[] values = (double[])a;
			double pairCount = values.Length / 2.0;
			double dashSum = 0.0;
			double dashSquares = 0.0;
			double gapSum = 0.0;
			double gapSquares = 0.0;
			for (int i = 0; i < values.Length; i += 2)
			{
				dashSum += values[i];
				dashSquares += values[i] * values[i];
				int next = i + 1;
				gapSum += values[next];
				gapSquares += values[next] * values[next];
			}
			double dashMean = dashSum / pairCount;
			double dashVariance = dashSquares / pairCount - dashMean * dashMean;
			double gapMean = gapSum / pairCount;
			double gapVariance = gapSquares / pairCount - gapMean * gapMean;
			return new Tuple<double, double, double, double>(dashMean, gapMean, Math.Sqrt(dashVariance), Math.Sqrt(gapVariance));
		}
		public static LineStyle GuessLineStyle(object a)
		{
			// A null or empty pattern is treated as solid.
			if (a == null || ((Array)a).Length == 0)
			{
				return LineStyle.Solid;
			}
			Tuple<double, double, double, double> statistics = ComputePatternStatistics(a);
			bool noDashes = global::Shared.Numerics.NumberExtensions.IsZero(statistics.Item1, 1E-05);
			// The gap test comes before the dash test, so an all-zero pattern is reported as
			// Solid, not None.
			if (global::Shared.Numerics.NumberExtensions.IsZero(statistics.Item2, 1E-05))
			{
				return LineStyle.Solid;
			}
			if (noDashes)
			{
				return LineStyle.None;
			}
			// Starts from ShortDash, which is kept if no style scores below 100000.
			double bestDistance = 100000.0;
			LineStyle result = LineStyle.ShortDash;
			foreach (KeyValuePair<LineStyle, Tuple<double, double, double, double>> entry in StylePatternStatistics())
			{
				Tuple<double, double, double, double> candidate = entry.Value;
				// Weighted L1 distance in which the dash mean and dash deviation count double. For
				// example, 3,1 gives (3,1,0,0), which is distance 0 from the ShortDash entry.
				// Because the comparison is strict, ties keep the earlier entry.
				double distance = 2.0 * Math.Abs(candidate.Item1 - statistics.Item1) + Math.Abs(candidate.Item2 - statistics.Item2) + 2.0 * Math.Abs(candidate.Item3 - statistics.Item3) + Math.Abs(candidate.Item4 - statistics.Item4);
				if (distance < bestDistance)
				{
					bestDistance = distance;
					result = entry.Key;
				}
			}
			return result;
		}
		public bool IsInvisible()
		{
			// A zero width (within 1e-5) or a negative width draws nothing, whatever the brush.
			if (global::Shared.Numerics.NumberExtensions.IsZero(Width, 1E-05) || Width < 0.0)
			{
				return true;
			}
			if (!Wgh.zgc.PTqx<double>(DashPattern))
			{
				return true;
			}
			bxAi.MxAy solid = Brush as bxAi.MxAy;
			if (solid != null)
			{
				nxAg.NxAU solidColor = solid.Color;
				return solidColor.SmVc();
			}
			// A non-solid brush counts as visible once the width and pattern checks pass.
			return false;
		}

		// The accessors below carry the names build C's callers use for the members above.

		/// <summary>The brush the pen strokes with (Brush).</summary>
		public yxAb.GxAR GmNH()
		{
			return Brush;
		}

		/// <summary>The dash style (DashStyle).</summary>
		public AxDashStyle LmNA()
		{
			return DashStyle;
		}

		/// <summary>Sets the dash style (DashStyle).</summary>
		public void jmNj(AxDashStyle value)
		{
			DashStyle = value;
		}

		/// <summary>Sets the cap at the ends of the dashes (DashCap).</summary>
		public void MmSw(AxDashCap value)
		{
			DashCap = value;
		}

		/// <summary>The dash pattern (DashPattern).</summary>
		public double[] VmSh()
		{
			return DashPattern;
		}

		/// <summary>Sets the dash pattern (DashPattern).</summary>
		public void fmSM(double[] value)
		{
			DashPattern = value;
		}

		/// <summary>How line segments are joined (LineJoin).</summary>
		public LineJoin PmST()
		{
			return LineJoin;
		}

		/// <summary>The miter limit (MiterLimit).</summary>
		public double lmSm
		{
			get { return MiterLimit; }
			set { MiterLimit = value; }
		}

		/// <summary>The offset of the dash pattern (DashOffset).</summary>
		public double GmSR
		{
			get { return DashOffset; }
			set { DashOffset = value; }
		}

		/// <summary>Whether the pen draws nothing (IsInvisible).</summary>
		public bool xmN9()
		{
			return IsInvisible();
		}

		/// <summary>
		/// A separate copy of this pen, so the copy's width or dash can change without touching
		/// this one.
		/// </summary>
		public StrokePen lmN7()
		{
			// Unlike WithOpacity, this copies MiterLimit. The pattern goes through DashPattern,
			// whose getter and setter each clone, so the copy never shares the custom array.
			StrokePen pen = new StrokePen(Brush, Width);
			pen.MiterLimit = MiterLimit;
			pen.DashCap = DashCap;
			pen.DashPattern = DashPattern;
			pen.DashStyle = DashStyle;
			pen.LineJoin = LineJoin;
			pen.DashOffset = DashOffset;
			return pen;
		}

		/// <summary>Rebuilds the pen's cached state (Refresh).</summary>
		public void HmNl()
		{
			Refresh();
		}
	}
}
