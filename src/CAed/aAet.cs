/*
 * Represents a cubic Bézier segment, or a straight line when vAJI is set, by its start mAJg,
 * controls WA0E and yA0G, and end SAJr, and provides evaluation, splitting, measuring, hit-testing
 * and approximation. EnsurePolynomials lazily turns the control points into power-form polynomials
 * for x(t) and y(t), their derivatives, and the parameters where x' or y' vanish; queries such as
 * hFNj, iFNH and AA0N call it first. hAeS and xAeZ cut [0,1] at those extremum parameters into
 * cached intervals that are monotone in x and y. Distance, length, area sweep and intersection
 * code walk those intervals. Splitting uses de Casteljau subdivision in bA0q, which the
 * multi-point split, sub-curve and flattening methods recurse on.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using dAPE = global::Quaratia.Geometry.Vector2D;
using nA8X = iA8Z.nA8X;
using PVlx = global::Algebra.Polynomial;
using UVlR = jVl6.UVlR;
using vAW9 = YAWH.vAW9;

namespace CAed
{
	public partial class aAet : nA8X
	{
		/// <summary>
		/// The second control point. The main constructor falls back to the end point when control2
		/// is NaN, and fFNB shifts it along with the end.
		/// </summary>
		public dAPE yA0G;
		/// <summary>
		/// The first control point. It falls back to the start point when control1 is NaN, and PFNY
		/// shifts it along with the start.
		/// </summary>
		public dAPE WA0E;

		/// <summary>
		/// x(t) in power form with ascending coefficients, built by EnsurePolynomials or as a
		/// linear polynomial by TAeh; it is null until then.
		/// </summary>
		public PVlx LA0w;

		/// <summary>
		/// y(t), built alongside LA0w.
		/// </summary>
		public PVlx WA0t;

		/// <summary>
		/// x'(t). Its roots give the x extrema, and it feeds tangents, curvature and hint matching.
		/// </summary>
		protected PVlx xA0d;

		/// <summary>
		/// y'(t), the counterpart of xA0d.
		/// </summary>
		protected PVlx GA0m;

		/// <summary>
		/// x''(t). WAeo reads it when the first derivative vanishes.
		/// </summary>
		protected PVlx XA0h;

		/// <summary>
		/// y''(t). EnsurePolynomials returns early whenever this is non-null, so it doubles as the
		/// marker that everything has been built.
		/// </summary>
		protected PVlx jA0o;

		/// <summary>
		/// Parameters in [0,1] where x'(t) is zero, that is, where x reaches a local extremum. They
		/// are used for bounds and interval cuts.
		/// </summary>
		private UVlR xDerivativeRoots;

		private UVlR yDerivativeRoots;

		/// <summary>
		/// Filled lazily by xAeZ and cleared by AFN3.
		/// </summary>
		private List<vAW9> segmentCache;

		/// <summary>
		/// Set true by the constructors and passed to EndsRun when cFNd exports the segment.
		/// </summary>
		internal bool KA0n;

		/// <summary>
		/// Compared in TA0H and carried over to reversed copies and split halves.
		/// </summary>
		public bool UA0e;

		/// <summary>
		/// Twelve fixed points on the edges of the unit square, listed in order around it starting
		/// from the midpoint of the y = 0 edge.
		/// </summary>
		public static readonly List<dAPE> gA00 = new List<dAPE>
		{
			new dAPE(0.5, 0.0),
			new dAPE(0.78, 0.0),
			new dAPE(1.0, 0.21999999999999997),
			new dAPE(1.0, 0.5),
			new dAPE(1.0, 0.78),
			new dAPE(0.78, 1.0),
			new dAPE(0.5, 1.0),
			new dAPE(0.21999999999999997, 1.0),
			new dAPE(0.0, 0.78),
			new dAPE(0.0, 0.5),
			new dAPE(0.0, 0.21999999999999997),
			new dAPE(0.21999999999999997, 0.0),
		};

		/// <summary>
		/// Returns the x' root set, after EnsurePolynomials has built it if needed.
		/// </summary>
		public UVlR EA0i()
		{
			EnsurePolynomials();
			return xDerivativeRoots;
		}

		/// <summary>
		/// Returns the y' root set, after EnsurePolynomials has built it if needed.
		/// </summary>
		public UVlR tA0Y()
		{
			EnsurePolynomials();
			return yDerivativeRoots;
		}

		/// <summary>
		/// Converts the four control points into power form once. Each axis gets its cubic, its
		/// first and second derivatives, and the roots of its first derivative limited to [0, 1].
		/// The early return checks only jA0o, so while jA0o is non-null the other fields are taken
		/// as built.
		/// </summary>
		private void EnsurePolynomials()
		{
			if (jA0o != null)
			{
				return;
			}

			// The y axis is built before x. Both call CubicCoefficients with start, first control,
			// second control and end, in that order.
			WA0t = new PVlx(CubicCoefficients(mAJg.Y, WA0E.Y, yA0G.Y, SAJr.Y));
			GA0m = WA0t.Derivative();
			jA0o = GA0m.Derivative();
			// Limiting the range to [0,1] keeps only extrema on the segment itself; tVlP runs
			// before VisibleValues is read elsewhere.
			yDerivativeRoots = new UVlR(GA0m);
			yDerivativeRoots.SetVisibleRange(0.0, 1.0);
			yDerivativeRoots.tVlP();

			LA0w = new PVlx(CubicCoefficients(mAJg.X, WA0E.X, yA0G.X, SAJr.X));
			xA0d = LA0w.Derivative();
			XA0h = xA0d.Derivative();
			xDerivativeRoots = new UVlR(xA0d);
			xDerivativeRoots.SetVisibleRange(0.0, 1.0);
			xDerivativeRoots.tVlP();
		}

		/// <summary>
		/// Replaces the x and y polynomials with straight-line ones from start to end and ignores
		/// the controls. For example, start (1,2) and end (5,4) give x = 1 + 4t and y = 2 + 2t.
		/// Only the first derivatives are refreshed; XA0h, jA0o and the root sets keep their
		/// previous values.
		/// </summary>
		internal void TAeh()
		{
			double[] yCoefficients = { mAJg.Y, SAJr.Y - mAJg.Y };
			WA0t = new PVlx(yCoefficients);
			GA0m = WA0t.Derivative();

			double[] xCoefficients = { mAJg.X, SAJr.X - mAJg.X };
			LA0w = new PVlx(xCoefficients);
			xA0d = LA0w.Derivative();
		}

		/// <summary>
		/// Tangent at param. Lines return the chord directly. Curves use the analytic derivative
		/// unless it is zero or, in Manhattan length, under 1% of the chord. For example, chord
		/// (60,40) has length 100, so a derivative of (0.3,0.2) gives a ratio of 0.005 and falls
		/// back to BFNT's finite difference.
		/// </summary>
		internal override dAPE iFNH(double param)
		{
			if (vAJI)
			{
				return SAJr - mAJg;
			}

			EnsurePolynomials();
			dAPE result = new dAPE(xA0d.Evaluate(param), GA0m.Evaluate(param));
			if (result == dAPE.Zero)
			{
				return BFNT(param);
			}

			double length = result.ManhattanLength();
			dAPE chord = SAJr - mAJg;
			if (length / chord.ManhattanLength() < 0.01)
			{
				return BFNT(param);
			}

			return result;
		}

		/// <summary>
		/// Derivative that never falls back to chords. If the first derivative is exactly zero, it
		/// uses the second derivative. At t = 0 with the first control on the start, that equals
		/// 6·(P2 − P0) and points along the curve. At t = 1 with the second control on the end, it
		/// equals 6·(P1 − P3) and points backwards, hence the negation past the midpoint. It does
		/// not call EnsurePolynomials, so xA0d, GA0m, XA0h and jA0o must already exist.
		/// </summary>
		internal dAPE WAeo(double param)
		{
			dAPE firstDerivative = new dAPE(xA0d.Evaluate(param), GA0m.Evaluate(param));
			if (!firstDerivative.IsZero)
			{
				return firstDerivative;
			}

			dAPE secondDerivative = new dAPE(XA0h.Evaluate(param), jA0o.Evaluate(param));
			if (param > 0.5)
			{
				return -secondDerivative;
			}

			return secondDerivative;
		}

		/// <summary>
		/// Velocity of the curve offset by offset along its normal: WAeo's derivative scaled by
		/// tAeX's ratio. Offsets within 1e-5 of zero leave it unscaled.
		/// </summary>
		internal dAPE TAeQ(double param, double offset, PVlx orientation)
		{
			dAPE result = WAeo(param);
			if (!global::Utilities.Numerics.NumericExtensions.IsZero(offset, 1e-05))
			{
				result = result * tAeX(offset, param, orientation);
			}

			return result;
		}

		/// <summary>
		/// Finite-difference tangent over a 0.1 step: forward for param below 0.9 and backward
		/// otherwise, so both samples stay in [0,1] for any param in that range. For example, param
		/// 0.95 uses the points at 0.85 and 0.95.
		/// </summary>
		internal override dAPE BFNT(double param)
		{
			if (vAJI)
			{
				return SAJr - mAJg;
			}

			EnsurePolynomials();
			if (param < 0.9)
			{
				return hFNj(param + 0.1) - hFNj(param);
			}

			return hFNj(param) - hFNj(param - 0.1);
		}

		internal override dAPE hFNj(double param)
		{
			EnsurePolynomials();
			return new dAPE(LA0w.Evaluate(param), WA0t.Evaluate(param));
		}

		/// <summary>
		/// Point displaced by offset along the normal at param. The tangent from iFNH is rescaled
		/// to length offset and turned by Perpendicular(true), so the sign of offset picks the
		/// side.
		/// </summary>
		internal dAPE HAef(double param, double offset)
		{
			EnsurePolynomials();
			double x = LA0w.Evaluate(param);
			double y = WA0t.Evaluate(param);
			if (!global::Utilities.Numerics.NumericExtensions.IsZero(offset, 1e-05))
			{
				dAPE tangent = iFNH(param);
				dAPE scaled = tangent * (offset / tangent.Length());
				dAPE normal = scaled.Perpendicular(true);
				x = x + normal.X;
				y = y + normal.Y;
			}

			return new dAPE(x, y);
		}

		private double[] CubicCoefficients(double a, double b, double c, double d)
		{
			return new[] {
				a,
				3.0 * (b - a),
				3.0 * (c - (2.0 * b) + a),
				(d - (3.0 * (c - b))) - a
			};
		}

		/// <summary>
		/// Converts Bézier control values of any degree to power-basis coefficients, constant
		/// first. It uses B(t) = (1−t)·H(t) + t·T(t), where H and T are the curves on the first and
		/// last n values, so coefficient j is H_j + T_{j−1} − H_{j−1}. At least two values are
		/// required. For example, [0, 1, 3] recurses to [0, 1] → [0, 1] and [1, 3] → [1, 2], and
		/// returns [0, 2, 1], which is 2t + t².
		/// </summary>
		internal double[] yAen(double[] values)
		{
			int count = values.Length - 1;
			if (count == 1)
			{
				return new[] {
					values[0],
					values[1] - values[0],
				};
			}

			double[] head = new double[count];
			double[] tail = new double[count];
			for (int k = 0; k < count; k++)
			{
				head[k] = values[k];
				tail[k] = values[k + 1];
			}

			double[] headDifferences = yAen(head);
			double[] tailDifferences = yAen(tail);
			double[] result = new double[count + 1];
			// T contributes only from t¹ upward, so H's constant is the overall constant.
			result[0] = headDifferences[0];
			int i = 0;
			for (int j = 1; j < count; j++)
			{
				// i trails j by one, so this adds T_{j−1} and subtracts H_{j−1}.
				result[j] = tailDifferences[i] + headDifferences[j] - headDifferences[i];
				i = j;
			}

			// The top coefficient comes only from t·T minus t·H at their highest power.
			result[count] = tailDifferences[i] - headDifferences[i];
			return result;
		}

		/// <summary>
		/// Main constructor. A NaN control falls back to its nearest end point, and the segment is
		/// a line only when both controls are NaN. The polynomial and interval caches start null
		/// and are built on demand.
		/// </summary>
		public aAet(dAPE start, dAPE control1, dAPE control2, dAPE end, int layerId)
		{
			KA0n = true;
			UA0e = true;
			vAJI = control1.IsNaN && control2.IsNaN;
			SAJr = end;
			yA0G = ((!control2.IsNaN) ? control2 : end);
			WA0E = ((!control1.IsNaN) ? control1 : start);
			mAJg = start;
			LA0w = null;
			WA0t = null;
			segmentCache = null;
			YAJV = layerId;
			UA0e = true;
		}

		/// <summary>
		/// A straight line: both control points sit on the end points.
		/// </summary>
		public aAet(dAPE start, dAPE end, int layerId = 0) : this(start, start, end, end, layerId)
		{
			// The delegated constructor saw real control points and cleared vAJI, so it is forced
			// back on here.
			vAJI = true;
		}

		/// <summary>
		/// The segment from one path point to the next: from's out handle (ConnectorStart) and to's
		/// in handle (End) are the control points, an empty (NaN) handle falls back to its point,
		/// and with both handles empty the segment is a line.
		/// </summary>
		public aAet(zAia.PathAdjuster from, zAia.PathAdjuster to)
			: this(from.Start, from.ConnectorStart.IsNaN ? from.Start : from.ConnectorStart, to.End.IsNaN ? to.Start : to.End, to.Start, 0)
		{
			vAJI = from.ConnectorStart.IsNaN && to.End.IsNaN;
		}

		/// <summary>
		/// Copy that shares this segment's x, y and first-derivative polynomial objects, root sets
		/// and cached bounds MAJx. XA0h, jA0o and the interval list are not carried over, so the
		/// copy's first EnsurePolynomials call rebuilds every polynomial.
		/// </summary>
		public aAet FAee()
		{
			aAet obj = new aAet(mAJg, WA0E, yA0G, SAJr, YAJV)
			{
				vAJI = vAJI,
				LA0w = LA0w,
				WA0t = WA0t,
				UA0e = UA0e,
				xA0d = xA0d,
				GA0m = GA0m,
				xDerivativeRoots = xDerivativeRoots,
				yDerivativeRoots = yDerivativeRoots,
				MAJx = MAJx,
			};

			return obj;
		}

		/// <summary>
		/// Builds the cubic that traces the same curve as the quadratic with end points first and
		/// third and control point second.
		/// </summary>
		public static aAet NAe0(dAPE first, dAPE second, dAPE third)
		{
			mAeW(first, second, third, out dAPE control, out dAPE control2);
			return new aAet(first, control, control2, third, 0);
		}

		/// <summary>
		/// Degree elevation: each cubic control lies two thirds of the way from an end point
		/// towards the quadratic control. For example, (0,0), (3,3), (6,0) gives c1 = (2,2) and c2
		/// = (4,2).
		/// </summary>
		public static void mAeW(dAPE first, dAPE second, dAPE third, out dAPE c1, out dAPE c2)
		{
			c1 = first * 0.3333333333333333 + second * 0.6666666666666667;
			c2 = second * 0.6666666666666667 + third * 0.3333333333333333;
		}

		public override string ToString()
		{
			return string.Format("Curve: <{0}, {1}>, <{2}, {3}>", mAJg, WA0E, yA0G, SAJr);
		}

		/// <summary>
		/// Used by SFNb, which fills the points through an object initializer; every other field
		/// keeps its default.
		/// </summary>
		protected aAet()
		{
			KA0n = true;
			UA0e = true;
		}

		/// <summary>
		/// Reversed copy. Start and end trade places, and so do the two controls, so the shape
		/// stays the same while t runs from end to start. Polynomials and caches are left unset and
		/// are rebuilt on demand.
		/// </summary>
		public override nA8X SFNb()
		{
			aAet obj = new aAet
			{
				SAJr = mAJg,
				yA0G = WA0E,
				WA0E = yA0G,
				mAJg = SAJr,
				vAJI = vAJI,
				YAJV = YAJV,
				UA0e = UA0e,
			};

			return obj;
		}

		/// <summary>
		/// Maps each point through offset and leaves NaN controls NaN. The constructor then
		/// re-derives the line flag from those NaNs rather than copying vAJI.
		/// </summary>
		public override nA8X CFNi(Func<dAPE, dAPE> offset)
		{
			dAPE start = offset(mAJg);
			dAPE control1 = ((!WA0E.IsNaN) ? offset(WA0E) : dAPE.NaN);
			dAPE control2 = ((!yA0G.IsNaN) ? offset(yA0G) : dAPE.NaN);
			dAPE end = offset(SAJr);
			return new aAet(start, control1, control2, end, YAJV);
		}

		/// <summary>
		/// Moves the end and shifts the second control by the same delta, so the end handle keeps
		/// its direction and length. For example, moving the end from (10,0) to (12,1) moves a
		/// control at (8,2) to (10,3).
		/// </summary>
		internal override void fFNB(dAPE newEnd)
		{
			dAPE delta = newEnd - SAJr;
			yA0G = yA0G + delta;
			SAJr = newEnd;
			base.fFNB(newEnd);
		}

		/// <summary>
		/// Mirror of fFNB for the start point and the first control.
		/// </summary>
		internal override void PFNY(dAPE newStart)
		{
			dAPE delta = newStart - mAJg;
			WA0E = WA0E + delta;
			mAJg = newStart;
			base.PFNY(newStart);
		}

		protected override void AFN3()
		{
			LA0w = (WA0t = (xA0d = (GA0m = null)));
			xDerivativeRoots = null;
			yDerivativeRoots = null;
			segmentCache = null;
			base.AFN3();
		}

		/// <summary>
		/// Ratio of the offset curve's speed to the curve's speed, (r + offset)/r. The radius of
		/// curvature r from AA0N is negated where orientation is positive at param. For example, r
		/// = 10 with offset 2 gives 1.2, or 0.8 when r is negated. An infinite radius, meaning zero
		/// curvature, returns 1.
		/// </summary>
		internal double tAeX(double offset, double param, PVlx orientation)
		{
			double radius = orientation.Evaluate(param) > 0.0 ? -AA0N(param) : AA0N(param);
			if (double.IsInfinity(radius))
			{
				return 1.0;
			}

			return (radius + offset) / radius;
		}

		/// <summary>
		/// Cuts [0,1] at the parameters from hAeS and caches one vAW9 per consecutive pair. Because
		/// x' and y' keep their sign between extrema, each interval is monotone in both x and y.
		/// The list is reused until AFN3 clears it, and uFNt edits it in place.
		/// </summary>
		internal List<vAW9> xAeZ()
		{
			if (segmentCache == null)
			{
				double[] parameters = hAeS();
				segmentCache = new List<vAW9>();
				for (int i = 0; i < parameters.Length - 1; i++)
				{
					segmentCache.Add(new vAW9(this, parameters[i], parameters[i + 1]));
				}
			}

			return segmentCache;
		}

		/// <summary>
		/// Parameters 0 and 1, plus every x and y extremum in [0,1] for curves. Values are keyed by
		/// rounding to 10 decimals, so near-equal parameters, such as an x and a y extremum that
		/// coincide, collapse to one. The keys are then ordered by vV7r on their own value and
		/// returned as an array.
		/// </summary>
		internal double[] hAeS()
		{
			List<double> parameters = new List<double>
			{
				0.0,
				1.0
			};

			if (!vAJI)
			{
				parameters.AddRange(eVaz.mVap.lVD1<double>(EA0i().VisibleValues()));
				parameters.AddRange(eVaz.mVap.lVD1<double>(tA0Y().VisibleValues()));
			}

			IEnumerable<sVPy.lVPc<double, double>> groups = eVaz.mVap.RV7y<double, double>(parameters, z => global::Utilities.Numerics.NumericExtensions.Round(z, 10, MidpointRounding.AwayFromZero));
			IEnumerable<double> distinct = eVaz.mVap.Select<sVPy.lVPc<double, double>, double>(groups, g => g.Key);
			return eVaz.mVap.eVCO<double>(eVaz.mVap.vV7r<double, double>(distinct, x => x));
		}

		/// <summary>
		/// Closest point to skewPoint, with distances measured after scaling x by skewX and y by
		/// skewY; D receives the squared scaled distance. Curves search [lowBound, highBound] with
		/// oAeK. Lines project onto the scaled segment and divide the projection by the skew
		/// factors to map it back. When the raw line parameter falls outside the bounds, that
		/// parameter is returned.
		/// </summary>
		public PathGeometry.Intersections.SegmentIntersection IAeu(dAPE skewPoint, double skewX, double skewY, out double D, double granularity = 0.1, double lowBound = 0.0, double highBound = 1.0)
		{
			if (!vAJI)
			{
				double distance = oAeK(skewPoint, skewX, skewY, granularity, lowBound, highBound, out double soln);
				D = distance;
				return new PathGeometry.Intersections.SegmentIntersection(this, soln, hFNj(soln));
			}

			dAPE skewedPoint = new dAPE(skewX * skewPoint.X, skewY * skewPoint.Y);
			dAPE skewedStart = new dAPE(skewX * mAJg.X, skewY * mAJg.Y);
			dAPE skewedEnd = new dAPE(skewX * SAJr.X, skewY * SAJr.Y);
			global::Geometry.Lines.Segment line = new global::Geometry.Lines.Segment(skewedStart, skewedEnd);
			line.Point = skewedPoint;
			double lineDistance = line.GetDistanceToSegment();
			D = lineDistance * lineDistance;
			double lineParam = line.GetParameter();
			dAPE closest = line.GetProjection();
			dAPE point = new dAPE(closest.X / skewX, closest.Y / skewY);
			if (lineParam < lowBound || lineParam > highBound)
			{
				return new PathGeometry.Intersections.SegmentIntersection(this, lineParam, point);
			}

			// Inside the bounds, the parameter is estimated as the Manhattan-length ratio of
			// start-to-projection over start-to-end. eAeC then refines it on the unscaled point
			// with a 0.01 acceptance.
			dAPE offset = closest - skewedStart;
			double length = offset.ManhattanLength();
			offset = skewedEnd - skewedStart;
			double suggestedParam = length / offset.ManhattanLength();
			double param = eAeC(point, suggestedParam, 0.01);
			return new PathGeometry.Intersections.SegmentIntersection(this, param, point);
		}

		/// <summary>
		/// Minimises the squared scaled distance from soln1 over [lowBound, highBound]. The
		/// polynomial (skewY·(y−Y))² + (skewX·(x−X))² has degree six for a cubic; its derivative's
		/// roots are the interior candidates, and both bounds are checked too. The root step is
		/// granularity divided by the larger skew, so 0.1 with skew 2 gives 0.05. Returns the
		/// minimum and puts its parameter in soln.
		/// </summary>
		public double oAeK(dAPE soln1, double skewX, double skewY, double granularity, double lowBound, double highBound, out double soln)
		{
			PVlx dy = WA0t.Minus(soln1.Y).Scale(skewY);
			PVlx dx = LA0w.Minus(soln1.X).Scale(skewX);
			PVlx squaredDistance = dy.Multiply(dy).Plus(dx.Multiply(dx));
			sVle.qVln qVln = new sVle.qVln(squaredDistance.Derivative(), granularity / Math.Max(skewX, skewY));
			qVln.SetVisibleRange(lowBound, highBound);
			qVln.yVlW();
			// At lowBound 0 the constant coefficient already is the value, so no evaluation is
			// needed.
			double result = global::Utilities.Numerics.NumericExtensions.IsZero(lowBound, 1e-05) ? squaredDistance.Coeffs[0] : squaredDistance.Evaluate(lowBound);
			soln = lowBound;
			foreach (double current in qVln.VisibleValues())
			{
				double value = squaredDistance.Evaluate(current);
				if (value < result)
				{
					result = value;
					soln = current;
				}
			}

			double endValue = squaredDistance.Evaluate(highBound);
			if (endValue < result)
			{
				result = endValue;
				soln = highBound;
			}

			return result;
		}

		/// <summary>
		/// Maps every cached interval through wAW0 for the given point and scale and returns the
		/// results as a list.
		/// </summary>
		private IEnumerable<vAW9> SegmentsNear(dAPE mousePoint, double xMag, double yMag, double granularity = 0.1)
		{
			return eVaz.mVap.lVD1<vAW9>(eVaz.mVap.Select<vAW9, vAW9>(xAeZ(), x => x.wAW0(mousePoint, xMag, yMag, granularity)));
		}

		/// <summary>
		/// Picks the candidate with the smallest JAWK. Starting from 4e8 means a candidate at or
		/// above that value is never chosen, and null comes back when none qualify.
		/// </summary>
		private vAW9 ClosestSegment(dAPE mousePoint, double xMag, double yMag, double granularity = 0.1)
		{
			IEnumerable<vAW9> candidates = SegmentsNear(mousePoint, xMag, yMag, granularity);
			double closestDistance = 400000000.0;
			vAW9 result = null;
			foreach (vAW9 current in candidates)
			{
				if (closestDistance > current.JAWK)
				{
					closestDistance = current.JAWK;
					result = current;
				}
			}

			return result;
		}

		/// <summary>
		/// Parameters of the nearest and farthest curve points from point over [0,1]. Both start at
		/// t = 0, roots of the squared-distance derivative update them, and t = 1 is checked last.
		/// Element 0 holds the nearest and element 1 the farthest. Because of the else-if, a root
		/// that lowers the minimum is not also tested against the maximum.
		/// </summary>
		internal PathGeometry.Intersections.SegmentIntersection[] dAek(dAPE point, double granularity = 0.1)
		{
			PathGeometry.Intersections.SegmentIntersection[] result = new PathGeometry.Intersections.SegmentIntersection[2];
			PVlx dy = WA0t.Minus(point.Y);
			PVlx dx = LA0w.Minus(point.X);
			PVlx squaredDistance = dy.Multiply(dy).Plus(dx.Multiply(dx));
			sVle.qVln qVln = new sVle.qVln(squaredDistance.Derivative(), granularity);
			qVln.SetVisibleRange(0.0, 1.0);
			qVln.yVlW();
			double minimum = squaredDistance.Coeffs[0];
			double minimumParam = 0.0;
			double maximum = squaredDistance.Coeffs[0];
			double maximumParam = 0.0;
			foreach (double current in qVln.VisibleValues())
			{
				double value = squaredDistance.Evaluate(current);
				if (value < minimum)
				{
					minimum = value;
					minimumParam = current;
				}
				else if (value > maximum)
				{
					maximum = value;
					maximumParam = current;
				}
			}

			// Only the parameters are updated here, because the distance values are not used
			// afterwards.
			double endValue = squaredDistance.Evaluate(1.0);
			if (endValue < minimum)
			{
				minimumParam = 1.0;
			}
			else if (endValue > maximum)
			{
				maximumParam = 1.0;
			}

			result[0] = new PathGeometry.Intersections.SegmentIntersection(this, minimumParam, hFNj(minimumParam));
			result[1] = new PathGeometry.Intersections.SegmentIntersection(this, maximumParam, hFNj(maximumParam));
			return result;
		}

		/// <summary>
		/// Polynomial t²·q² − (x'² + y'²)³, with q = x'y'' − y'x'' from YAeD. The radius of
		/// curvature is (x'² + y'²)^1.5 / |q|, so the roots are the parameters where that radius
		/// equals |t|. Here t is a radius, not a curve parameter. q is also handed back.
		/// </summary>
		internal PVlx hAe7(double t, out PVlx q)
		{
			EnsurePolynomials();
			q = YAeD();
			PVlx numeratorSquared = q.Multiply(q);
			PVlx speedSquared = xA0d.Multiply(xA0d).Plus(GA0m.Multiply(GA0m));
			PVlx speedCubed = speedSquared.Multiply(speedSquared.Multiply(speedSquared));
			return numeratorSquared.Scale(t * t).Minus(speedCubed);
		}

		/// <summary>
		/// Cross product of velocity and acceleration, the signed numerator of curvature; its sign
		/// tells which way the curve turns.
		/// </summary>
		internal PVlx YAeD()
		{
			PVlx ySecond = GA0m.Derivative();
			PVlx xSecond = xA0d.Derivative();
			return xA0d.Multiply(ySecond).Minus(GA0m.Multiply(xSecond));
		}

		/// <summary>
		/// Refines the parameter of a point on or near the curve. An exact end point with a
		/// suggestion of 0 or 1 returns at once. Otherwise each cached interval proposes a pair via
		/// nAWW. Pairs whose Second is below epsilon are scanned in interval order, keeping the one
		/// whose First is closest to suggestedParam and stopping once the gap grows. If no pair
		/// passes, the first interval's First is returned.
		/// </summary>
		internal double eAeC(dAPE point, double suggestedParam, double epsilon = 0.5)
		{
			if (global::Utilities.Numerics.NumericExtensions.IsZero(suggestedParam, 1e-05) && point == mAJg)
			{
				return 0.0;
			}

			if (global::Utilities.Numerics.NumericExtensions.IsOne(suggestedParam, 1e-05) && point == SAJr)
			{
				return 1.0;
			}

			List<ValueTypes.ValuePair<double, double>> candidates = eVaz.mVap.lVD1<ValueTypes.ValuePair<double, double>>(eVaz.mVap.Select<vAW9, ValueTypes.ValuePair<double, double>>(xAeZ(), x => x.nAWW(point, 1.0, 1.0, 1e-05)));
			ValueTypes.ValuePair<double, double> closest = candidates[0];
			// 2 exceeds any gap between two parameters in [0,1].
			double closestDifference = 2.0;
			foreach (ValueTypes.ValuePair<double, double> candidate in candidates)
			{
				if (!(epsilon > candidate.Second))
				{
					continue;
				}

				double difference = (candidate.First > suggestedParam) ? (candidate.First - suggestedParam) : (suggestedParam - candidate.First);
				if (closestDifference < difference)
				{
					break;
				}

				closest = candidate;
				closestDifference = difference;
			}

			return closest.First;
		}

		/// <summary>
		/// Finds the parameter of p, using hint as a direction. For a line, the projection ratio
		/// (chord · (p − start)) / |chord|² seeds eAeC. For example, chord (10,0) with p − start =
		/// (4,3) gives 0.4.
		/// </summary>
		internal double GAeR(dAPE p, dAPE hint)
		{
			if (vAJI)
			{
				dAPE chord = SAJr - mAJg;
				dAPE offset = p - mAJg;
				double projection = chord * offset / chord.LengthSquared();
				return eAeC(p, projection, 0.5);
			}

			// With a nonzero hint, the candidates are parameters where x' and y' vanish within 0.1
			// of each other, averaged. Each is refined by eAeC and ranked by Manhattan distance
			// from p. If there are none, roots of x' and then of y' are ranked the same way, and
			// NaN is returned when no roots exist at all.
			if (!hint.IsZero)
			{
				UVlR xRoots = new UVlR(xA0d);
				xRoots.tVlP();
				UVlR yRoots = new UVlR(GA0m);
				yRoots.tVlP();
				List<double> sharedRoots = new List<double>();
				foreach (double xRoot in xRoots.VisibleValues())
				{
					foreach (double yRoot in yRoots.VisibleValues())
					{
						double difference = xRoot - yRoot;
						if (difference > -0.1 && difference < 0.1)
						{
							sharedRoots.Add((xRoot + yRoot) / 2.0);
						}
					}
				}

				double result = double.NaN;
				double bestDistance = double.NaN;
				foreach (double candidate in sharedRoots)
				{
					double param = eAeC(p, candidate, 0.5);
					double distance = (hFNj(param) - p).ManhattanLength();
					if (global::Utilities.Numerics.NumericExtensions.IsNaN(result) || distance < bestDistance)
					{
						result = param;
						bestDistance = distance;
					}
				}

				if (!global::Utilities.Numerics.NumericExtensions.IsNaN(result))
				{
					return result;
				}

				// result is still NaN here, since any shared root would have set it.
				foreach (double candidate in xRoots.VisibleValues())
				{
					double param = eAeC(p, candidate, 0.5);
					double distance = (hFNj(param) - p).ManhattanLength();
					if (global::Utilities.Numerics.NumericExtensions.IsNaN(result) || distance < bestDistance)
					{
						result = param;
						bestDistance = distance;
					}
				}

				foreach (double candidate in yRoots.VisibleValues())
				{
					double param = eAeC(p, candidate, 0.5);
					double distance = (hFNj(param) - p).ManhattanLength();
					if (global::Utilities.Numerics.NumericExtensions.IsNaN(result) || distance < bestDistance)
					{
						result = param;
						bestDistance = distance;
					}
				}

				return result;
			}

			List<double> matching;
			List<double> roots;
			// A root of x' is kept only when x' there has the same sign as hint.X; the XOR is
			// false when both signs agree.
			if (global::Utilities.Numerics.NumericExtensions.IsZero(hint.X, 1e-05))
			{
				UVlR xRoots = new UVlR(xA0d);
				xRoots.tVlP();
				matching = new List<double>();
				roots = eVaz.mVap.lVD1<double>(xRoots.VisibleValues());
				foreach (double root in roots)
				{
					if (!((xA0d.Evaluate(root) > 0.0) ^ (hint.X > 0.0)))
					{
						matching.Add(root);
					}
				}
			}
			else if (global::Utilities.Numerics.NumericExtensions.IsZero(hint.Y, 1e-05))
			{
				UVlR yRoots = new UVlR(GA0m);
				yRoots.tVlP();
				matching = new List<double>();
				roots = eVaz.mVap.lVD1<double>(yRoots.VisibleValues());
				foreach (double root in roots)
				{
					if (!((GA0m.Evaluate(root) > 0.0) ^ (hint.Y > 0.0)))
					{
						matching.Add(root);
					}
				}
			}
			else
			{
				// Roots of x'·hint.Y − y'·hint.X are where the tangent is parallel to hint. A root
				// is kept when both derivative signs agree with hint's signs.
				UVlR tangentRoots = new UVlR(xA0d.Scale(hint.Y).Minus(GA0m.Scale(hint.X)));
				tangentRoots.tVlP();
				roots = eVaz.mVap.lVD1<double>(tangentRoots.VisibleValues());
				matching = eVaz.mVap.lVD1<double>(eVaz.mVap.CVkx<double>(roots, soln => !((xA0d.Evaluate(soln) > 0.0) ^ (hint.X > 0.0)) && ((GA0m.Evaluate(soln) > 0.0) == (hint.Y > 0.0))));
			}

			// A single match is refined directly. Otherwise the first two roots are refined and
			// eAZd.PAZt.eAZ5 on their offsets from p chooses between them, which needs at least
			// two roots.
			if (matching.Count == 1)
			{
				return eAeC(p, matching[0], 0.5);
			}

			double firstParam = eAeC(p, roots[0], 0.5);
			double secondParam = eAeC(p, roots[1], 0.5);
			dAPE firstPoint = hFNj(firstParam);
			dAPE secondPoint = hFNj(secondParam);
			if (!eAZd.PAZt.eAZ5(firstPoint - p, secondPoint - p))
			{
				return secondParam;
			}

			return firstParam;
		}

		/// <summary>
		/// Parameter from the closest interval for p, at unit scale and a 1e-5 step.
		/// </summary>
		internal double lAe6(dAPE p)
		{
			return ClosestSegment(p, 1.0, 1.0, 1e-05).UAWa;
		}

		/// <summary>
		/// Parameter of a point on the curve. Exact end points return first. Next comes the first
		/// root of x(t) − X in [0,1] whose curve point lies within 0.01 of point by cAZP, then the
		/// same test on y, and finally the nearest interval.
		/// </summary>
		internal double pAeP(dAPE point)
		{
			if (point == mAJg)
			{
				return 0.0;
			}

			if (point == SAJr)
			{
				return 1.0;
			}

			// For a line with zero width, x(t) is constant, so the x test has no usable roots and
			// is skipped; zero height skips the y test the same way. Curves always try both axes.
			bool flatX = false;
			bool flatY = false;
			if (vAJI)
			{
				global::Geometry.Rect bounds = IFNm();
				flatX = global::Utilities.Numerics.NumericExtensions.IsNear(bounds.Width, 0.0, 1e-05);
				bounds = IFNm();
				flatY = global::Utilities.Numerics.NumericExtensions.IsNear(bounds.Height, 0.0, 1e-05);
			}

			if (!flatX)
			{
				sVle.qVln qVln = new sVle.qVln(LA0w.Minus(point.X), 1e-05);
				qVln.SetVisibleRange(0.0, 1.0);
				qVln.yVlW();
				foreach (double current in eVaz.mVap.CVkx<double>(qVln.VisibleValues(), x => eAZd.PAZt.cAZP(point, hFNj(x), 0.01)))
				{
					return current;
				}
			}

			if (!flatY)
			{
				sVle.qVln qVln2 = new sVle.qVln(WA0t.Minus(point.Y), 1e-05);
				qVln2.SetVisibleRange(0.0, 1.0);
				qVln2.yVlW();
				foreach (double current2 in eVaz.mVap.CVkx<double>(qVln2.VisibleValues(), y => eAZd.PAZt.cAZP(point, hFNj(y), 0.01)))
				{
					return current2;
				}
			}

			return lAe6(point);
		}

		/// <summary>
		/// Parameters in [0,1] where the curve crosses the segment from pickTrail to trailGrad.
		/// With direction (dx, dy) and dx nonzero, it solves (y − py) − (dy/dx)(x − px) = 0 and
		/// keeps roots whose x offset lies in the range 0 to dx checked by IsInRange; otherwise x
		/// and y swap roles. For example, from (0,0) to (10,5) the slope is 0.5, and a root counts
		/// when x(t) lies between 0 and 10. Polynomials are not built here; without them the list
		/// is empty.
		/// </summary>
		public List<double> HAe5(dAPE pickTrail, dAPE trailGrad)
		{
			double num = trailGrad.X - pickTrail.X;
			double num2 = trailGrad.Y - pickTrail.Y;
			List<double> list = new List<double>();
			if (LA0w == null || WA0t == null)
			{
				return list;
			}

			if (!global::Utilities.Numerics.NumericExtensions.IsZero(num, 1e-05))
			{
				PVlx p = LA0w.Minus(pickTrail.X);
				AVl4.GVl5 gVl = new AVl4.GVl5(WA0t.Minus(pickTrail.Y).Minus(p.Scale(num2 / num)));
				gVl.SetVisibleRange(0.0, 1.0);
				gVl.jVl8();
				foreach (double current in gVl.VisibleMajorValues())
				{
					if (XVl9.AxisTicks.IsInRange(p.Evaluate(current), 0.0, num))
					{
						list.Add(current);
					}
				}
			}
			else
			{
				PVlx p3 = WA0t.Minus(pickTrail.Y);
				AVl4.GVl5 gVl2 = new AVl4.GVl5(LA0w.Minus(pickTrail.X).Minus(p3.Scale(num / num2)));
				gVl2.SetVisibleRange(0.0, 1.0);
				gVl2.jVl8();
				foreach (double current2 in gVl2.VisibleMajorValues())
				{
					if (XVl9.AxisTicks.IsInRange(p3.Evaluate(current2), 0.0, num2))
					{
						list.Add(current2);
					}
				}
			}

			return list;
		}

		public bool XAe4(dAPE skewPoint, double skewX, double skewY, double beta)
		{
			return eVaz.mVap.AV7e<vAW9>(xAeZ(), x => x.eAWn(skewPoint, skewX, skewY, beta));
		}

		/// <summary>
		/// Detects a shared stretch between this curve and another Bézier within distance D. It
		/// first finds where end points of either curve touch the other and requires rA8u to report
		/// at least two contacts. It then splits both curves at the contacts with RA8R and checks
		/// that the middle pieces' bounds agree at both rFN8 and WFNp within D. Otherwise it
		/// returns an empty array; on success the four intersections come back with this curve's
		/// pair first.
		/// </summary>
		internal override PathGeometry.Intersections.SegmentIntersection[] tFNG(nA8X other, double D, ref bool pathsMayAppearToIntersectDueToFlattening)
		{
			List<PathGeometry.Intersections.SegmentIntersection[]> hits = new List<PathGeometry.Intersections.SegmentIntersection[]>();
			if (other.OFcH() != PathDataType.Bezier)
			{
				return new PathGeometry.Intersections.SegmentIntersection[0];
			}

			aAet otherCurve = other as aAet;
			double threshold = D * D;
			bool selfStartHit = false;
			bool selfEndHit = false;
			bool otherStartHit = false;
			bool otherEndHit = false;
			dAPE selfStartTangent = iFNH(0.0);
			dAPE selfEndTangent = iFNH(1.0);
			dAPE otherStartTangent = other.iFNH(0.0);
			dAPE otherEndTangent = other.iFNH(1.0);
			dAPE span = SAJr - mAJg;
			// Snapping tolerance: 1% of the Manhattan chord length, clamped to [0.0001, 0.01]. For
			// example, a chord length of 0.5 gives 0.005, while 50 clamps to 0.01.
			double selfTolerance = Math.Max(Math.Min(span.ManhattanLength() / 100.0, 0.01), 0.0001);
			span = other.SAJr - other.mAJg;
			double otherTolerance = Math.Max(Math.Min(span.ManhattanLength() / 100.0, 0.01), 0.0001);

			PathGeometry.Intersections.SegmentIntersection[] hit = FindEndpointContact(this, otherCurve, otherTolerance, D, threshold, selfStartTangent, true, true, ref selfStartHit, ref otherStartHit, ref otherEndHit);
			if (hit != null)
			{
				hits.Add(hit);
			}

			hit = FindEndpointContact(this, otherCurve, otherTolerance, D, threshold, selfEndTangent, false, true, ref selfEndHit, ref otherStartHit, ref otherEndHit);
			if (hit != null)
			{
				hits.Add(hit);
			}

			// The other curve's end points are tried only when this curve's ends gave fewer than
			// two contacts, and only for ends that were not already matched by snapping.
			if (hits.Count < 2)
			{
				if (!otherStartHit)
				{
					hit = FindEndpointContact(otherCurve, this, selfTolerance, D, threshold, otherStartTangent, true, false, ref otherStartHit, ref selfStartHit, ref selfEndHit);
					if (hit != null)
					{
						hits.Add(hit);
					}
				}

				if (!otherEndHit)
				{
					hit = FindEndpointContact(otherCurve, this, selfTolerance, D, threshold, otherEndTangent, false, false, ref otherEndHit, ref selfStartHit, ref selfEndHit);
					if (hit != null)
					{
						hits.Add(hit);
					}
				}
			}

			if (nA8X.rA8u(selfStartHit, selfEndHit, otherStartHit, otherEndHit, hits) < 2)
			{
				return new PathGeometry.Intersections.SegmentIntersection[0];
			}

			if (hits.Count < 2)
			{
				return new PathGeometry.Intersections.SegmentIntersection[0];
			}

			nA8X.WA8K(hits, out PathGeometry.Intersections.SegmentIntersection selfFirst, out PathGeometry.Intersections.SegmentIntersection selfSecond, out PathGeometry.Intersections.SegmentIntersection otherFirst, out PathGeometry.Intersections.SegmentIntersection otherSecond, out bool selfFlag, out bool otherFlag);
			IEnumerable<nA8X> selfPieces = RA8R(new List<dAPE> { selfFirst.Point, selfSecond.Point }, new List<double> { selfFirst.Parameter, selfSecond.Parameter }, 0.5);
			IEnumerable<nA8X> otherPieces = other.RA8R(new List<dAPE> { otherFirst.Point, otherSecond.Point }, new List<double> { otherFirst.Parameter, otherSecond.Parameter }, 0.5);
			global::Geometry.Rect selfBounds = eVaz.mVap.lVD1<nA8X>(selfPieces)[1].IFNm();
			global::Geometry.Rect otherBounds = eVaz.mVap.lVD1<nA8X>(otherPieces)[1].IFNm();
			if (!eAZd.PAZt.cAZP(selfBounds.rFN8(), otherBounds.rFN8(), D))
			{
				return new PathGeometry.Intersections.SegmentIntersection[0];
			}

			if (!eAZd.PAZt.cAZP(selfBounds.WFNp(), otherBounds.WFNp(), D))
			{
				return new PathGeometry.Intersections.SegmentIntersection[0];
			}

			pathsMayAppearToIntersectDueToFlattening = selfFlag == otherFlag;
			return new[] { selfFirst, selfSecond, otherFirst, otherSecond };
		}

		/// <summary>
		/// Looks for where first's start or end touches second. Intervals of second near that point
		/// with JAWK below threshold are candidates, and the one whose tangent at its UAWa is most
		/// parallel to direction wins; found is set whenever a candidate exists. The returned pair
		/// is always ordered with the calling curve first. When first is the calling curve and the
		/// match lies near one of second's ends (UAWa under 0.1 or over 0.9, within tolerance), the
		/// match snaps exactly to that end and sets the matching hit flag.
		/// </summary>
		private static PathGeometry.Intersections.SegmentIntersection[] FindEndpointContact(nA8X first, aAet second, double tolerance, double granularity, double threshold, dAPE direction, bool atStart, bool firstIsSelf, ref bool found, ref bool secondStartHit, ref bool secondEndHit)
		{
			dAPE point;
			double param;
			if (atStart)
			{
				point = first.mAJg;
				param = 0.0;
			}
			else
			{
				point = first.SAJr;
				param = 1.0;
			}

			List<vAW9> candidates = eVaz.mVap.lVD1<vAW9>(eVaz.mVap.CVkx<vAW9>(second.SegmentsNear(point, 1.0, 1.0, granularity), x => x.JAWK < threshold));
			if (!eVaz.mVap.yV7Q<vAW9>(candidates))
			{
				return null;
			}

			vAW9 best = candidates[0];
			double bestAlignment = 2.0;
			foreach (vAW9 candidate in candidates)
			{
				double alignment = Math.Abs(direction.ParallelDeviation(second.iFNH(candidate.UAWa)));
				if (alignment < bestAlignment)
				{
					bestAlignment = alignment;
					best = candidate;
				}
			}

			found = true;
			dAPE otherPoint = best.dAWS;
			double otherParam = best.UAWa;
			if (!firstIsSelf)
			{
				return new[]
				{
					new PathGeometry.Intersections.SegmentIntersection(second, otherParam, otherPoint),
					new PathGeometry.Intersections.SegmentIntersection(first, param, point)
				};
			}

			if (best.UAWa < 0.1 && eAZd.PAZt.cAZP(point, second.mAJg, tolerance))
			{
				secondStartHit = true;
				otherPoint = second.mAJg;
				otherParam = 0.0;
			}

			if (best.UAWa > 0.9 && eAZd.PAZt.cAZP(point, second.SAJr, tolerance))
			{
				secondEndHit = true;
				otherPoint = second.SAJr;
				otherParam = 1.0;
			}

			return new[]
			{
				new PathGeometry.Intersections.SegmentIntersection(first, param, point),
				new PathGeometry.Intersections.SegmentIntersection(second, otherParam, otherPoint)
			};
		}

		/// <summary>
		/// Pairwise intersections between the cached monotone intervals of both curves, after gA5P
		/// rejects curves whose bounds do not meet. includeEndpointCollisions passes the finer
		/// magnitude 1e-6 to vAW9.eAWi instead of 0.001.
		/// </summary>
		public List<PathGeometry.Intersections.SegmentIntersection[]> qAeJ(aAet other, bool includeEndpointCollisions)
		{
			List<PathGeometry.Intersections.SegmentIntersection[]> list = new List<PathGeometry.Intersections.SegmentIntersection[]>();
			global::Geometry.Rect bounds = IFNm();
			global::Geometry.Rect otherBounds = other.IFNm();
			if (!bounds.gA5P(otherBounds))
			{
				return list;
			}

			double skewMagnitude = ((!includeEndpointCollisions) ? 0.001 : 1E-06);
			// When other is this curve, each unordered interval pair is visited once (i > j). Hits
			// whose parameters differ by 0.1 or less are dropped, so a point does not count as
			// crossing itself.
			bool isSelf = this == other;
			vAW9[] array = xAeZ().ToArray();
			vAW9[] array2 = other.xAeZ().ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				for (int j = 0; j < array2.Length; j++)
				{
					if (isSelf && i <= j)
					{
						continue;
					}

					foreach (vAW9[] item in vAW9.eAWi(array[i], array2[j], skewMagnitude))
					{
						double num = item[0].UAWa - item[1].UAWa;
						if (num > 0.1 || num < -0.1 || !isSelf)
						{
							list.Add(new[] {
								new PathGeometry.Intersections.SegmentIntersection(item[0]),
								new PathGeometry.Intersections.SegmentIntersection(item[1]),
							});
						}
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Parameter in [start, end] where x(t) equals x, found with root step delta; NaN when
		/// there is none. LA0w must already be built.
		/// </summary>
		internal double nAe2(double x, double delta, double start = 0.0, double end = 1.0)
		{
			PVlx q = LA0w.Minus(x);
			return FirstRoot(delta, start, end, q);
		}

		/// <summary>
		/// Parameter in [start, end] where y(t) equals y; WA0t must already be built.
		/// </summary>
		internal double qAep(double y, double delta, double start = 0.0, double end = 1.0)
		{
			PVlx q = WA0t.Minus(y);
			return FirstRoot(delta, start, end, q);
		}

		/// <summary>
		/// Returns the first root the solver lists. If there is none, a range end whose value is
		/// within 1e-5 of zero is returned, start before end; otherwise NaN.
		/// </summary>
		private static double FirstRoot(double delta, double start, double end, PVlx q)
		{
			sVle.qVln solver = new sVle.qVln(q, delta);
			solver.SetVisibleRange(start, end);
			solver.yVlW();
			List<double> roots = eVaz.mVap.lVD1<double>(solver.VisibleValues());
			if (eVaz.mVap.yV7Q<double>(roots))
			{
				return eVaz.mVap.First<double>(roots);
			}

			if (global::Utilities.Numerics.NumericExtensions.IsZero(q.Evaluate(start), 1e-05))
			{
				return start;
			}

			if (global::Utilities.Numerics.NumericExtensions.IsZero(q.Evaluate(end), 1e-05))
			{
				return end;
			}

			return double.NaN;
		}

		/// <summary>
		/// Upper bound on the squared distance between the curve and its chord. Per axis it takes
		/// the larger square of 3P1 − 2P0 − P3 and 3P2 − 2P3 − P0, and it divides the sum by 16.
		/// For example, (0,0), (0,3), (10,3), (10,0) gives (100 + 81)/16 ≈ 11.3, above the true
		/// 2.25² ≈ 5.06. Lines return 0.
		/// </summary>
		private double Flatness()
		{
			if (vAJI)
			{
				return 0.0;
			}

			double startX = 3.0 * WA0E.X - 2.0 * mAJg.X - SAJr.X;
			startX *= startX;
			double startY = 3.0 * WA0E.Y - 2.0 * mAJg.Y - SAJr.Y;
			startY *= startY;
			double endX = 3.0 * yA0G.X - 2.0 * SAJr.X - mAJg.X;
			endX *= endX;
			double endY = 3.0 * yA0G.Y - 2.0 * SAJr.Y - mAJg.Y;
			endY *= endY;
			if (startX < endX)
			{
				startX = endX;
			}

			if (startY < endY)
			{
				startY = endY;
			}

			return (startX + startY) / 16.0;
		}

		/// <summary>
		/// Single line or circular arc approximating the curve. The arc passes through both end
		/// points and has the radius of curvature at t = 0.5. A line is used for straight segments,
		/// for radii above 20000, or when sA0g finds no centre. The sign of the ^ product of
		/// (midpoint − centre) with the midpoint tangent sets the arc's direction flag.
		/// </summary>
		internal global::PathGeometry.PathSegment hA0r()
		{
			if (vAJI)
			{
				return new hAJm.XAJd(mAJg, SAJr);
			}

			double radius = AA0N(0.5);
			if (radius > 20000.0)
			{
				return new hAJm.XAJd(mAJg, SAJr);
			}

			dAPE center = sA0g(radius);
			if (center.IsNaN)
			{
				return new hAJm.XAJd(mAJg, SAJr);
			}

			double turn = (hFNj(0.5) - center) ^ iFNH(0.5);
			return new oAJZ.dAJX(mAJg, SAJr, center, radius, turn < 0.0);
		}

		/// <summary>
		/// Centre of a circle with the given radius through both end points. It lies on the chord's
		/// perpendicular bisector, sqrt(r² − (c/2)²) from the chord midpoint, on the side away from
		/// the curve's midpoint. For example, chord length 6 with radius 5 puts it 4 units off. A
		/// radius under half the chord gives NaN from the square root.
		/// </summary>
		protected dAPE sA0g(double radius)
		{
			dAPE middle = hFNj(0.5);
			dAPE chordMiddle = eAZd.PAZt.jAS1(mAJg, SAJr, 0.5);
			dAPE chord = SAJr - mAJg;
			dAPE normal = chord.Perpendicular(true);
			double side = (middle - chordMiddle) * normal;
			double heightSquared = radius * radius - chord.LengthSquared() / 4.0;
			double normalSquared = normal.LengthSquared();
			// Dividing by the normal's squared length makes the step independent of the length of
			// the vector Perpendicular returns.
			double scale = Math.Sqrt(heightSquared / normalSquared);
			if (side > 0.0)
			{
				return new dAPE(chordMiddle.X - scale * normal.X, chordMiddle.Y - scale * normal.Y);
			}

			return new dAPE(chordMiddle.X + scale * normal.X, chordMiddle.Y + scale * normal.Y);
		}

		/// <summary>
		/// Radius of curvature (x'² + y'²)^1.5 / |x'y'' − y'x''| at t. For example, x' = 1, y' = 0,
		/// x'' = 0, y'' = 0.5 gives 2. A zero denominator gives infinity, or NaN when the speed is
		/// also zero. tAeX tests for infinity, and hA0r treats any radius over 20000 as a line.
		/// </summary>
		internal double AA0N(double t)
		{
			EnsurePolynomials();
			PVlx ySecond = GA0m.Derivative();
			PVlx xSecond = xA0d.Derivative();
			double dx = xA0d.Evaluate(t);
			double dy = GA0m.Evaluate(t);
			double ddx = xSecond.Evaluate(t);
			double ddy = ySecond.Evaluate(t);
			double numerator = Math.Pow(dx * dx + dy * dy, 1.5);
			double denominator = dx * ddy - dy * ddx;
			return Math.Abs(numerator / denominator);
		}

		/// <summary>
		/// Squared error of an approximation from hA0r: Flatness for a line. For an arc, it is the
		/// larger of how far the nearest curve point lies inside the radius and how far the
		/// farthest lies outside it, measured from the arc centre XA2x with dAek.
		/// </summary>
		private double SquaredDeviation(nA8X approximation)
		{
			if (approximation.OFcH() == PathDataType.Line)
			{
				return Flatness();
			}

			oAJZ.dAJX arc = (oAJZ.dAJX)approximation;
			PathGeometry.Intersections.SegmentIntersection[] extremes = dAek(arc.XA2x, 0.0001);
			dAPE offset = extremes[0].Point - arc.XA2x;
			double nearest = offset.Length();
			offset = extremes[1].Point - arc.XA2x;
			double farthest = offset.Length();
			double inner = arc.xA2r - nearest;
			double outer = farthest - arc.xA2r;
			double deviation = (outer > inner) ? outer : inner;
			return deviation * deviation;
		}

		/// <summary>
		/// True when the segment collapses to a point within a: the end is near the start and, for
		/// curves, each control is near its end point.
		/// </summary>
		public override bool yFNE(double a)
		{
			if (!eAZd.PAZt.cAZP(SAJr, mAJg, a))
			{
				return false;
			}

			if (vAJI)
			{
				return true;
			}

			if (!eAZd.PAZt.cAZP(SAJr, yA0G, a))
			{
				return false;
			}

			return eAZd.PAZt.cAZP(mAJg, WA0E, a);
		}

		private List<double> ChordLengths()
		{
			IEnumerable<dAPE> chords = eVaz.mVap.Select<vAW9, dAPE>(xAeZ(), interval => interval.tAWu - interval.dAWS);
			return eVaz.mVap.lVD1<double>(eVaz.mVap.Select<dAPE, double>(chords, segment => segment.Length()));
		}

		/// <summary>
		/// Sum of the interval chord lengths. Since a chord is never longer than its arc, this
		/// never exceeds the true arc length.
		/// </summary>
		internal override double Length()
		{
			return eVaz.mVap.sVCv(ChordLengths());
		}

		/// <summary>
		/// Box around the curve aligned with its chord. The points are rotated about the chord
		/// midpoint until the chord is horizontal, the rotated curve's bounds are taken, and the
		/// box is moved so its centre matches the centre rotated back. If the axis-aligned box has
		/// the smaller IA4t, or the chord is shorter than 1e-5, that box is returned with angle 0.
		/// A collapsed segment gives the unit rectangle.
		/// </summary>
		public FA45.EA4P gA0I()
		{
			if (yFNE(0.0001))
			{
				return new FA45.EA4P(global::Geometry.Rect.Unit, 0.0);
			}

			dAPE chord = SAJr - mAJg;
			dAPE center = (mAJg + SAJr) * 0.5;
			double length = chord.Length();
			double sine = -chord.Y / length;
			double cosine = chord.X / length;
			global::Geometry.Matrix rotation = dAPE.CreateRotation(center, sine, cosine);
			dAPE rotatedStart = rotation * mAJg;
			dAPE rotatedEnd = rotation * SAJr;
			if (vAJI)
			{
				// A line rotated onto its chord has zero height, so its box is flat along the
				// chord.
				global::Geometry.Rect lineBounds = new global::Geometry.Rect(rotatedStart, rotatedEnd.X - rotatedStart.X, 0.0);
				return new FA45.EA4P(lineBounds.WA5K(true), cosine, -sine);
			}

			aAet rotated = new aAet(rotatedStart, rotation * WA0E, rotation * yA0G, rotatedEnd, 0);
			global::Geometry.Rect rotatedBounds;
			if (!global::Utilities.Numerics.NumericExtensions.IsZero(sine, 1e-05) && !global::Utilities.Numerics.NumericExtensions.IsZero(cosine, 1e-05))
			{
				rotatedBounds = rotated.IFNm();
			}
			else
			{
				global::Geometry.Rect rawBounds = rotated.IFNm();
				rotatedBounds = rawBounds.WA5K(true);
			}

			global::Geometry.Rect bounds = IFNm();
			global::Geometry.Rect axisBounds = bounds.WA5K(true);
			if (axisBounds.IA4t() < rotatedBounds.IA4t() || global::Utilities.Numerics.NumericExtensions.IsZero(length, 1e-05))
			{
				return new FA45.EA4P(axisBounds, 0.0);
			}

			dAPE rotatedCenter = eAZd.PAZt.zASv(rotatedBounds.Center, center, -sine, cosine);
			return new FA45.EA4P(rotatedBounds + (rotatedCenter - rotatedBounds.Center), chord.X, chord.Y);
		}

		/// <summary>
		/// Derives two control vectors from start, mid and end. The reference direction is mid −
		/// start plus midToEnd scaled by 1/(1 + |end − start| / |mid − start|), and its
		/// perpendicular is the tangent. Each output is 0.56 times the projection of start→mid or
		/// start→end onto that tangent. If the tangent's squared length is under 10 (length about
		/// 3.16), each output is a third of its displacement instead. Both outputs are
		/// displacements, not absolute points.
		/// </summary>
		public static void nA0y(dAPE start, dAPE mid, dAPE end, out dAPE control1, out dAPE control2)
		{
			dAPE midToEnd = end - mid;
			dAPE startToMid = mid - start;
			dAPE startToEnd = end - start;
			double firstSquared = startToMid.LengthSquared();
			double ratio = Math.Sqrt(startToEnd.LengthSquared() / firstSquared);
			dAPE direction = midToEnd / (ratio + 1.0) + mid - start;
			dAPE tangent = direction.Perpendicular(true);
			double tangentSquared = tangent.LengthSquared();
			if (tangentSquared < 10.0)
			{
				control1 = startToMid / 3.0;
				control2 = startToEnd / 3.0;
				return;
			}

			dAPE scaled = tangent * (0.56 / tangentSquared);
			control1 = scaled * (tangent * startToMid);
			control2 = scaled * (tangent * startToEnd);
		}

		/// <summary>
		/// True when every defined point shares start's y, meaning the segment is horizontal; NaN
		/// controls are ignored.
		/// </summary>
		public bool YA01()
		{
			if (!mAJg.YEquals(SAJr))
			{
				return false;
			}

			if (!WA0E.IsNaN && !mAJg.YEquals(WA0E))
			{
				return false;
			}

			if (!yA0G.IsNaN)
			{
				return mAJg.YEquals(yA0G);
			}

			return true;
		}

		/// <summary>
		/// The same test on x, for a vertical segment.
		/// </summary>
		public bool aA0U()
		{
			if (!mAJg.XEquals(SAJr))
			{
				return false;
			}

			if (!WA0E.IsNaN && !mAJg.XEquals(WA0E))
			{
				return false;
			}

			if (!yA0G.IsNaN)
			{
				return mAJg.XEquals(yA0G);
			}

			return true;
		}

		/// <summary>
		/// Splits the curve at every point in breakList, which is expected to run in order along
		/// the curve. It splits at the middle break (index ceil(n/2) − 1), then recurses on the
		/// earlier points in the first half and the later ones in the second, remapping their
		/// parameters into each half. For example, breaks at 0.2, 0.5 and 0.8 split at 0.5 and pass
		/// 0.4 and 0.6 down. No breaks return the curve itself; a single break needs breakParams.
		/// The pieces come out ordered from start to end.
		/// </summary>
		internal IEnumerable<nA8X> sA0O(List<dAPE> breakList, List<double> breakParams = null, double epsilon = 0.5)
		{
			int num = breakList.Count;
			if (num == 1)
			{
				return bA0q(eVaz.mVap.First<double>(breakParams), eVaz.mVap.First<dAPE>(breakList), epsilon);
			}

			if (num == 0)
			{
				return new aAet[1]
				{
					this,
				};
			}

			int num2 = (int)Math.Ceiling(num / 2.0);
			List<dAPE> breakList2 = breakList.GetRange(0, num2 - 1);
			List<dAPE> breakList3 = breakList.GetRange(num2, num - num2);
			List<double> breakParams2 = null;
			List<double> breakParams3 = null;
			dAPE breakPoint = breakList[num2 - 1];
			double param;
			if (breakParams != null)
			{
				double suggestedBreakParam = breakParams[num2 - 1];
				param = eAeC(breakPoint, suggestedBreakParam, epsilon);
				// Remapping uses the suggested parameter as the half boundary, not the refined
				// one.
				breakParams2 = eVaz.mVap.lVD1<double>(eVaz.mVap.Select<double, double>(breakParams.GetRange(0, num2 - 1), x => Reparameterize(0.0, suggestedBreakParam, x)));
				breakParams3 = eVaz.mVap.lVD1<double>(eVaz.mVap.Select<double, double>(breakParams.GetRange(num2, num - num2), x => Reparameterize(suggestedBreakParam, 1.0, x)));
			}
			else
			{
				// Without parameters, the split point's parameter comes from the nearest interval.
				param = lAe6(breakPoint);
			}

			aAet[] source = eVaz.mVap.eVCO<aAet>(bA0q(param, dAPE.NaN, 0.5));
			IEnumerable<nA8X> collection = source[0].sA0O(breakList2, breakParams2, 0.5);
			IEnumerable<nA8X> collection2 = source[1].sA0O(breakList3, breakParams3, 0.5);
			return eVaz.mVap.IV74<nA8X>(collection, collection2);
		}

		/// <summary>
		/// Sub-curve between t0 and t1. An end at 0 or 1 (within 1e-5) needs only one split, and
		/// the full range returns a copy. Otherwise the curve is split at both parameters and the
		/// middle of the three pieces is returned.
		/// </summary>
		internal aAet SA0A(double t0, double t1)
		{
			bool startsAtZero = global::Utilities.Numerics.NumericExtensions.IsZero(t0, 1e-05);
			bool endsAtOne = global::Utilities.Numerics.NumericExtensions.IsOne(t1, 1e-05);
			if (startsAtZero)
			{
				if (!endsAtOne)
				{
					return eVaz.mVap.First<aAet>(bA0q(t1, hFNj(t1), 0.5));
				}

				return FAee();
			}

			if (endsAtOne)
			{
				return eVaz.mVap.Last<aAet>(bA0q(t0, hFNj(t0), 0.5));
			}

			List<dAPE> points = new List<dAPE>
			{
				hFNj(t0),
				hFNj(t1)
			};
			List<double> parameters = new List<double>
			{
				t0,
				t1
			};
			return (aAet)eVaz.mVap.lVD1<nA8X>(sA0O(points, parameters, 0.5))[1];
		}

		/// <summary>
		/// Maps soln from [begin, end] onto [0, 1]. For example, begin 0.5, end 1 and soln 0.8 give
		/// 0.6. A zero-width range returns begin rather than dividing by zero.
		/// </summary>
		private double Reparameterize(double begin, double end, double soln)
		{
			if (global::Utilities.Numerics.NumericExtensions.IsNear(begin, end, 1e-05))
			{
				return begin;
			}

			return (soln - begin) / (end - begin);
		}

		/// <summary>
		/// De Casteljau split at t into two cubics that together trace this curve; when extremum is
		/// given, t is first refined to that point's parameter. For example, (0,0), (0,1), (1,1),
		/// (1,0) split at 0.5 meet at (0.5,0.75), with controls (0,0.5) and (0.25,0.75), then
		/// (0.75,0.75) and (1,0.5). Lines split into two lines at the same point. Both halves keep
		/// the layer and UA0e.
		/// </summary>
		public IEnumerable<aAet> bA0q(double t, dAPE extremum, double epsilon = 0.5)
		{
			if (!(extremum.IsNaN))
			{
				t = eAeC(extremum, t, epsilon);
			}

			dAPE p01 = mAJg + (WA0E - mAJg) * t;
			dAPE p12 = WA0E + (yA0G - WA0E) * t;
			dAPE p23 = yA0G + (SAJr - yA0G) * t;
			dAPE p012 = p01 + (p12 - p01) * t;
			dAPE p123 = p12 + (p23 - p12) * t;
			dAPE split = p012 + (p123 - p012) * t;
			if (vAJI)
			{
				aAet firstLine = new aAet(mAJg, split, YAJV);
				aAet secondLine = new aAet(split, SAJr, YAJV);
				firstLine.UA0e = UA0e;
				secondLine.UA0e = UA0e;
				return new aAet[2]
				{
					firstLine,
					secondLine,
				};
			}

			aAet firstCurve = new aAet(mAJg, p01, p012, split, YAJV);
			aAet secondCurve = new aAet(split, p123, p23, SAJr, YAJV);
			firstCurve.UA0e = UA0e;
			secondCurve.UA0e = UA0e;
			return new aAet[2]
			{
				firstCurve,
				secondCurve,
			};
		}

		/// <summary>
		/// Halves the curve recursively until each piece's hA0r approximation deviates by less than
		/// lineLength (both sides squared), returning the approximations in order.
		/// </summary>
		internal IEnumerable<global::PathGeometry.PathSegment> XA0L(double lineLength)
		{
			global::PathGeometry.PathSegment approximation = hA0r();
			if (SquaredDeviation(approximation) < lineLength * lineLength)
			{
				List<global::PathGeometry.PathSegment> list = new List<global::PathGeometry.PathSegment>();
				list.Add(approximation);
				return list;
			}

			List<aAet> halves = eVaz.mVap.lVD1<aAet>(bA0q(0.5, dAPE.NaN, 0.5));
			IEnumerable<global::PathGeometry.PathSegment> first = eVaz.mVap.First<aAet>(halves).XA0L(lineLength);
			IEnumerable<global::PathGeometry.PathSegment> second = eVaz.mVap.Last<aAet>(halves).XA0L(lineLength);
			return eVaz.mVap.IV74<global::PathGeometry.PathSegment>(first, second);
		}

		/// <summary>
		/// The same recursion as XA0L, pairing each approximation with its piece's start derivative
		/// from WAeo. EnsurePolynomials runs first because WAeo does not build the polynomials.
		/// </summary>
		internal IEnumerable<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>> nA0F(double lineLength)
		{
			global::PathGeometry.PathSegment approximation = hA0r();
			if (SquaredDeviation(approximation) < lineLength * lineLength)
			{
				EnsurePolynomials();
				List<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>> list = new List<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>>();
				list.Add(new ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>(approximation, WAeo(0.0)));
				return list;
			}

			List<aAet> halves = eVaz.mVap.lVD1<aAet>(bA0q(0.5, dAPE.NaN, 0.5));
			IEnumerable<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>> first = eVaz.mVap.First<aAet>(halves).nA0F(lineLength);
			IEnumerable<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>> second = eVaz.mVap.Last<aAet>(halves).nA0F(lineLength);
			return eVaz.mVap.IV74<ValueTypes.ValuePair<global::PathGeometry.PathSegment, dAPE>>(first, second);
		}

		/// <summary>
		/// Parameter at a given distance from the start, walking the interval chords. Whole chords
		/// are subtracted while they are shorter than what remains. In the first interval at least
		/// as long, it solves |B(t) − interval start|² = remaining² within that interval. For
		/// example, chords 3 and 4 with distance 5 leave 2 for the second interval. With distance
		/// 10 both are used up, so travelled becomes 7 and NaN is returned. travelled stays NaN on
		/// success.
		/// </summary>
		internal double mA0s(double distance, out double travelled)
		{
			double remaining = distance;
			travelled = double.NaN;
			foreach (vAW9 segment in xAeZ())
			{
				double remainingSquared = remaining * remaining;
				dAPE chord = segment.tAWu - segment.dAWS;
				double chordSquared = chord.LengthSquared();
				if (chordSquared < remainingSquared)
				{
					remaining = remaining - Math.Sqrt(chordSquared);
					continue;
				}

				PVlx dy = WA0t.Minus(segment.dAWS.Y);
				PVlx dx = LA0w.Minus(segment.dAWS.X);
				sVle.qVln qVln = new sVle.qVln(dx.Multiply(dx).Plus(dy.Multiply(dy)).Minus(remainingSquared), 1e-05);
				qVln.SetVisibleRange(segment.UAWa, segment.RAWk);
				qVln.yVlW();
				return eVaz.mVap.First<double>(qVln.VisibleValues());
			}

			travelled = distance - remaining;
			return double.NaN;
		}

		/// <summary>
		/// Works like mA0s but from the end backwards, measuring from each interval's end point.
		/// </summary>
		internal double oA09(double distance, out double travelled)
		{
			double remaining = distance;
			travelled = double.NaN;
			List<vAW9> list = xAeZ();
			for (int i = list.Count - 1; i >= 0; i--)
			{
				double remainingSquared = remaining * remaining;
				vAW9 segment = list[i];
				dAPE chord = segment.tAWu - segment.dAWS;
				double chordSquared = chord.LengthSquared();
				if (chordSquared < remainingSquared)
				{
					remaining = remaining - Math.Sqrt(chordSquared);
					continue;
				}

				PVlx dy = WA0t.Minus(segment.tAWu.Y);
				PVlx dx = LA0w.Minus(segment.tAWu.X);
				sVle.qVln qVln = new sVle.qVln(dx.Multiply(dx).Plus(dy.Multiply(dy)).Minus(remainingSquared), 1e-05);
				qVln.SetVisibleRange(segment.UAWa, segment.RAWk);
				qVln.yVlW();
				return eVaz.mVap.First<double>(qVln.VisibleValues());
			}

			travelled = distance - remaining;
			return double.NaN;
		}

		/// <summary>
		/// Adds up the sweeps that OAWT gives for refPt on each cached interval.
		/// </summary>
		internal override global::Geometry.QuadrantSweep RFNw(dAPE refPt)
		{
			global::Geometry.QuadrantSweep hMq = null;
			foreach (vAW9 current in xAeZ())
			{
				if (hMq == null)
				{
					hMq = current.OAWT(refPt);
				}
				else
				{
					hMq = hMq.Add(current.OAWT(refPt));
				}
			}

			return hMq;
		}

		/// <summary>
		/// Sweeps up to maxParam, split into close and far results. The interval ending at maxParam
		/// is merged with the next one; this edits the cached list itself, so later xAeZ callers
		/// see the merged interval. The interval containing maxParam, or the last one when maxParam
		/// is 1, adds a chord-based sweep with different flags to close and far. Every other
		/// interval adds the same OAWT sweep to both.
		/// </summary>
		internal override void uFNt(dAPE refPt, double maxParam, out global::Geometry.QuadrantSweep close, out global::Geometry.QuadrantSweep far)
		{
			global::Geometry.QuadrantSweep closeArea = null;
			global::Geometry.QuadrantSweep farArea = null;
			List<vAW9> list = xAeZ();
			int splitIndex = -1;
			for (int j = 0; j < list.Count - 1; j++)
			{
				if (global::Utilities.Numerics.NumericExtensions.IsNear(list[j].RAWk, maxParam, 1e-05))
				{
					splitIndex = j;
					break;
				}
			}

			if (splitIndex >= 0)
			{
				vAW9 merged = new vAW9(this, list[splitIndex].UAWa, list[splitIndex + 1].RAWk);
				list.RemoveRange(splitIndex, 2);
				list.Insert(splitIndex, merged);
			}

			foreach (vAW9 item in list)
			{
				bool straddles = item.UAWa <= maxParam && item.RAWk > maxParam;
				if (straddles || (item.RAWk == 1.0 && maxParam == 1.0))
				{
					dAPE from = item.dAWS - refPt;
					dAPE to = item.tAWu - refPt;
					global::Geometry.QuadrantSweep closePart = new global::Geometry.QuadrantSweep(from, to, false, false);
					global::Geometry.QuadrantSweep farPart = new global::Geometry.QuadrantSweep(from, to, false, true);
					if (closeArea != null)
					{
						closeArea = closeArea.Add(closePart);
						farArea = farArea.Add(farPart);
					}
					else
					{
						closeArea = closePart;
						farArea = farPart;
					}

					continue;
				}

				global::Geometry.QuadrantSweep area = item.OAWT(refPt);
				if (closeArea != null)
				{
					closeArea = closeArea.Add(area);
					farArea = farArea.Add(area);
				}
				else
				{
					closeArea = area;
					farArea = area;
				}
			}

			close = closeArea;
			far = farArea;
		}

		/// <summary>
		/// Exports the segment as a line or as a four-point Bézier, with EndsRun taken from KA0n.
		/// </summary>
		public override AAfl.ShapePath.PathSegment cFNd()
		{
			if (vAJI)
			{
				return new AAfl.ShapePath.LineSegment(mAJg, SAJr);
			}

			AAfl.ShapePath.BezierSegment curve = new AAfl.ShapePath.BezierSegment
			{
				ControlPoints = new dAPE[] {
					mAJg,
					WA0E,
					yA0G,
					SAJr,
				},
			};
			curve.EndsRun = KA0n;
			return curve;
		}

		/// <summary>
		/// Bounds. MAJx is returned as it is when PA4f is false; otherwise the box is computed and
		/// stored there. For curves, x comes from the values at the x' roots plus both end x
		/// values, and likewise for y. The box is therefore tight to the curve rather than to the
		/// control polygon.
		/// </summary>
		public override global::Geometry.Rect IFNm()
		{
			if (!MAJx.PA4f())
			{
				return MAJx;
			}

			if (WA0E.IsNaN && yA0G.IsNaN)
			{
				return SAJr.RectTo(mAJg);
			}

			dAPE min = default(dAPE);
			dAPE max = default(dAPE);
			List<double> xs = eVaz.mVap.lVD1<double>(eVaz.mVap.Select<double, double>(EA0i().VisibleValues(), XAt));
			xs.Add(SAJr.X);
			xs.Add(mAJg.X);
			min.X = eVaz.mVap.gVCS(xs);
			max.X = eVaz.mVap.rVCP(xs);
			List<double> ys = eVaz.mVap.lVD1<double>(eVaz.mVap.Select<double, double>(tA0Y().VisibleValues(), YAt));
			ys.Add(SAJr.Y);
			ys.Add(mAJg.Y);
			min.Y = eVaz.mVap.gVCS(ys);
			max.Y = eVaz.mVap.rVCP(ys);
			MAJx = new global::Geometry.Rect(min, max.X - min.X, max.Y - min.Y);
			return MAJx;
		}

		/// <summary>
		/// Equality by the four points and UA0e through TA0H; vAJI and the layer are not compared.
		/// </summary>
		public override bool Equals(object a)
		{
			return a is aAet other && TA0H(other);
		}

		public bool TA0H(aAet a)
		{
			return WA0E == a.WA0E
				&& mAJg == a.mAJg
				&& yA0G == a.yA0G
				&& SAJr == a.SAJr
				&& UA0e == a.UA0e;
		}

		/// <summary>
		/// True when both nested lists have the same shape and each curve matches its counterpart
		/// by TA0H.
		/// </summary>
		public static bool XA0T(List<List<aAet>> o1, List<List<aAet>> o2)
		{
			if (o1.Count != o2.Count)
			{
				return false;
			}

			for (int i = 0; i < o1.Count; i++)
			{
				List<aAet> first = o1[i];
				List<aAet> second = o2[i];
				if (first.Count != second.Count)
				{
					return false;
				}

				if (eVaz.mVap.yV7Q<aAet>(eVaz.mVap.MVkg<aAet>(first, (t, j) => !t.TA0H(second[j]))))
				{
					return false;
				}
			}

			return true;
		}

		private double XAt(double t)
		{
			return LA0w.Evaluate(t);
		}

		private double YAt(double t)
		{
			return WA0t.Evaluate(t);
		}
	}
}
