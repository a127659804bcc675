/*
 * Represents a cubic Bezier segment with a start point, two control points and an end point, plus
 * a flag (FcOg) under which it is handled as a straight chord. Geometry queries run on power-basis
 * polynomials for x(t) and y(t) and their derivatives. EnsureCoefficients builds these on first
 * use, and AFQU drops them. Bounds, lengths, hit tests and classification walk a cached list of
 * LineInterval pieces split at the x and y extrema. Point-to-parameter lookups refine a hint by
 * projecting onto those pieces, and de Casteljau splitting (QnVb, EnVv, PnVX) produces sub-curves.
 * YnVN and anV0 keep halving the segment until a single arc or line fits each piece within
 * tolerance.
 */
using System;
using System.Collections.Generic;
using DrxM;
using FHt;
using irxv;
using Kdn;
using mrKl;
using nUj;
using pUC;
using TUz;
using vrSc;
using vrx0;
using xGZ;

namespace LrK2
{
	public partial class ErKC : CrxQ
	{
		/// <summary>
		/// Twelve points on the border of the unit square, listed in order around it starting at
		/// (0.5, 0), three per side at 0.22, 0.5 and 0.78 along each side.
		/// </summary>
		public static readonly List<srxh> snD3 = new List<srxh>
		{
			new srxh(0.5, 0.0),
			new srxh(0.78, 0.0),
			new srxh(1.0, 0.21999999999999997),
			new srxh(1.0, 0.5),
			new srxh(1.0, 0.78),
			new srxh(0.78, 1.0),
			new srxh(0.5, 1.0),
			new srxh(0.21999999999999997, 1.0),
			new srxh(0.0, 0.78),
			new srxh(0.0, 0.5),
			new srxh(0.0, 0.21999999999999997),
			new srxh(0.21999999999999997, 0.0)
		};

		/// <summary>
		/// Builds a cubic from a quadratic Bezier (a, control b, c) by degree elevation, so the
		/// shape is unchanged; kind is fixed to 0.
		/// </summary>
		public static ErKC nnV3(srxh a, srxh b, srxh c)
		{
			qnVF(a, b, c, out var b2, out var b3);
			return new ErKC(a, b2, b3, c, 0);
		}

		/// <summary>
		/// Degree elevation: each new control lies two thirds of the way from an endpoint toward b.
		/// Example: a = (0,0), b = (3,3), c = (6,0) gives c2 = (2,2) and c3 = (4,2).
		/// </summary>
		public static void qnVF(srxh a, srxh b, srxh c, out srxh c2, out srxh c3)
		{
			c2 = a * 0.3333333333333333 + b * 0.6666666666666667;
			c3 = b * 0.6666666666666667 + c * 0.3333333333333333;
		}

		/// <summary>
		/// Copied into BezierSegment.EndsFigure by xFQx.
		/// </summary>
		internal bool BnDR = true;

		/// <summary>
		/// Compared by YnVt and copied onto both halves by QnVb, so splitting and cloning keep it.
		/// </summary>
		public bool KnDi = true;

		/// <summary>
		/// Second control point, next to the end; eFQs moves it together with the end point.
		/// </summary>
		public srxh AnDg;

		/// <summary>
		/// First control point, next to the start; uFQk moves it together with the start point.
		/// </summary>
		public srxh QnDq;

		/// <summary>
		/// x(t) in power basis; null until EnsureCoefficients or xnVE builds it, and again after
		/// AFQU.
		/// </summary>
		public Polynomial fnDY;

		/// <summary>
		/// y(t) in power basis, with the same lifetime as fnDY.
		/// </summary>
		public Polynomial FnDn;

		/// <summary>
		/// dx/dt; with dnDI it gives the tangent used by WFQ8, mnVe and the curvature code.
		/// </summary>
		protected Polynomial SnDc;

		protected Polynomial dnDI;

		/// <summary>
		/// d²x/dt², built by EnsureCoefficients but not by xnVE; mnVe falls back to it.
		/// </summary>
		protected Polynomial tnDE;

		/// <summary>
		/// d²y/dt²; EnsureCoefficients reads a non-null value here as meaning every polynomial is
		/// already built.
		/// </summary>
		protected Polynomial NnDe;

		/// <summary>
		/// Roots of dx/dt in [0, 1], the parameters where x reaches a local minimum or maximum;
		/// they feed the bounds and the interval breaks.
		/// </summary>
		private cUl xExtremaRoots;

		private cUl yExtremaRoots;

		/// <summary>
		/// Cached result of wnV5, cleared by AFQU.
		/// </summary>
		private List<LineInterval> intervals;

		/// <summary>
		/// Returns the x-extrema root finder, building the polynomials first if needed.
		/// </summary>
		public cUl WnD7()
		{
			EnsureCoefficients();
			return xExtremaRoots;
		}

		public cUl jnDO()
		{
			EnsureCoefficients();
			return yExtremaRoots;
		}

		/// <summary>
		/// Converts the control points of each coordinate to power form (y first, then x),
		/// differentiates each twice, and solves the first derivatives over [0, 1] for the extrema.
		/// NnDe is the only field checked, so the whole set is rebuilt whenever it is null.
		/// </summary>
		private void EnsureCoefficients()
		{
			if (NnDe != null)
			{
				return;
			}
			FnDn = new Polynomial(PowerCoefficients(ucO7.Y, QnDq.Y, AnDg.Y, UcOj.Y));
			dnDI = FnDn.Derivative();
			NnDe = dnDI.Derivative();
			yExtremaRoots = new cUl(dnDI);
			yExtremaRoots.SetBounds(0.0, 1.0);
			yExtremaRoots.y2EI();
			fnDY = new Polynomial(PowerCoefficients(ucO7.X, QnDq.X, AnDg.X, UcOj.X));
			SnDc = fnDY.Derivative();
			tnDE = SnDc.Derivative();
			xExtremaRoots = new cUl(SnDc);
			xExtremaRoots.SetBounds(0.0, 1.0);
			xExtremaRoots.y2EI();
		}

		/// <summary>
		/// Sets x(t) and y(t) to the chord start + t·(end − start) and their constant derivatives;
		/// second derivatives and extrema roots are left as they were.
		/// </summary>
		internal void xnVE()
		{
			FnDn = new Polynomial(new double[] { ucO7.Y, UcOj.Y - ucO7.Y });
			dnDI = FnDn.Derivative();
			fnDY = new Polynomial(new double[] { ucO7.X, UcOj.X - ucO7.X });
			SnDc = fnDY.Derivative();
		}

		/// <summary>
		/// A control point for which Kcjm() holds is replaced by the adjacent endpoint. The segment
		/// is marked straight (FcOg) only when both controls were like that. Polynomials and
		/// intervals start unset.
		/// </summary>
		public ErKC(srxh start, srxh control1, srxh control2, srxh end, int kind)
		{
			FcOg = control1.Kcjm() && control2.Kcjm();
			UcOj = end;
			AnDg = control2.Kcjm() ? end : control2;
			QnDq = control1.Kcjm() ? start : control1;
			ucO7 = start;
			fnDY = null;
			FnDn = null;
			intervals = null;
			TcO2 = kind;
			KnDi = true;
		}

		/// <summary>A straight segment from start to end.</summary>
		public ErKC(srxh start, srxh end, int kind = 0) : this(start, start, end, end, kind)
		{
			// The chained constructor set FcOg from Kcjm of the controls; here the controls are
			// copies of the endpoints, so the flag is forced to true.
			FcOg = true;
		}

		public override string ToString()
		{
			// Formats the four points, start to end, with a format string fetched by qESJ.
			return string.Format(fraD.xraI.qESJ(441292), ucO7, QnDq, AnDg, UcOj);
		}

		protected ErKC()
		{
		}

		/// <summary>
		/// The same segment traversed backwards: endpoints and controls are swapped pairwise.
		/// Polynomials are not copied; the default constructor leaves NnDe null, so they are
		/// rebuilt on first use.
		/// </summary>
		public override CrxQ VFQb()
		{
			return new ErKC
			{
				UcOj = ucO7,
				AnDg = QnDq,
				QnDq = AnDg,
				ucO7 = UcOj,
				FcOg = FcOg,
				TcO2 = TcO2,
				KnDi = KnDi
			};
		}

		/// <summary>
		/// Maps every point through e. Controls for which Kcjm holds pass srxh.TcjZ to the
		/// constructor instead of being mapped.
		/// </summary>
		public override CrxQ iFQi(Func<srxh, srxh> e)
		{
			return new ErKC(e(ucO7), QnDq.Kcjm() ? srxh.TcjZ : e(QnDq), AnDg.Kcjm() ? srxh.TcjZ : e(AnDg), e(UcOj), TcO2);
		}

		/// <summary>
		/// Moves the end point and shifts the second control by the same delta, so the end tangent
		/// keeps its direction and length. Example: end (10,0)→(12,1) moves the control
		/// (8,0)→(10,1).
		/// </summary>
		internal override void eFQs(srxh point)
		{
			srxh delta = point - UcOj;
			AnDg = AnDg + delta;
			UcOj = point;
			base.eFQs(point);
		}

		/// <summary>
		/// Mirror of eFQs for the start point and first control.
		/// </summary>
		internal override void uFQk(srxh point)
		{
			srxh delta = point - ucO7;
			QnDq = QnDq + delta;
			ucO7 = point;
			base.uFQk(point);
		}

		/// <summary>
		/// Drops x, y, their first derivatives, the extrema roots and the interval cache before the
		/// base reset.
		/// </summary>
		protected override void AFQU()
		{
			fnDY = (SnDc = (FnDn = (dnDI = null)));
			xExtremaRoots = (yExtremaRoots = null);
			intervals = null;
			base.AFQU();
		}

		/// <summary>
		/// Scale factor for a tangent offset by offset: (r + offset)/r, where r is the radius of
		/// curvature at t, negated when direction(t) &gt; 0. An infinite radius gives 1. Example: r
		/// = 10, offset 2 gives 1.2 when direction(t) ≤ 0, and (−10 + 2)/−10 = 0.8 otherwise.
		/// </summary>
		internal double InVS(double offset, double t, Polynomial direction)
		{
			double radius = ((direction.Evaluate(t) > 0.0) ? (-BnVw(t)) : BnVw(t));
			if (double.IsInfinity(radius))
			{
				return 1.0;
			}
			return (radius + offset) / radius;
		}

		/// <summary>
		/// Builds one piece between each pair of consecutive break parameters from rnVy. The same
		/// list instance is returned until AFQU clears it, so a caller that edits the list edits
		/// the cache.
		/// </summary>
		internal List<LineInterval> wnV5()
		{
			if (intervals == null)
			{
				double[] array = rnVy();
				intervals = new List<LineInterval>();
				for (int i = 0; i < array.Length - 1; i++)
				{
					intervals.Add(new LineInterval(this, array[i], array[i + 1]));
				}
			}
			return intervals;
		}

		/// <summary>
		/// Break parameters are 0, 1 and, for curved segments, the x and y extrema. Values that
		/// agree after rounding to 10 decimals collapse to one rounded key, so a root at
		/// 1.00000000001 merges with 1. The keys then pass through u2Et keyed on the value itself
		/// before becoming an array.
		/// </summary>
		internal double[] rnVy()
		{
			List<double> breaks = new List<double> { 0.0, 1.0 };
			if (!FcOg)
			{
				breaks.AddRange(jHD.c2ed<double>(WnD7().GetRoots()));
				breaks.AddRange(jHD.c2ed<double>(jnDO().GetRoots()));
			}
			IEnumerable<GGQ<double, double>> groups = jHD.v2er<double, double>(breaks, (double z) => global::MathUtilities.MathExtensions.Round(z, 10, MidpointRounding.AwayFromZero));
			IEnumerable<double> keys = jHD.Select<GGQ<double, double>, double>(groups, (GGQ<double, double> group) => group.Key);
			return jHD.T2ep<double>(jHD.u2Et<double, double>(keys, (double x) => x));
		}

		/// <summary>
		/// Tangent at u: the chord for straight segments, otherwise the derivative. When a control
		/// equals its endpoint the derivative there is zero, because x'(0) = 3(p1 − p0). When the
		/// derivative equals BcjK, or its Kcj3 is under 1% of the chord's, the finite difference
		/// from lFQ6 is used instead.
		/// </summary>
		internal override srxh WFQ8(double u)
		{
			if (FcOg)
			{
				return UcOj - ucO7;
			}
			EnsureCoefficients();
			srxh result = new srxh(SnDc.Evaluate(u), dnDI.Evaluate(u));
			if (result == srxh.BcjK)
			{
				return lFQ6(u);
			}
			if (result.Kcj3() / (UcOj - ucO7).Kcj3() < 0.01)
			{
				return lFQ6(u);
			}
			return result;
		}

		/// <summary>
		/// Derivative at t; EnsureCoefficients must already have run, since this method does not
		/// call it. When Ncjx() holds for the derivative, the second derivative is used instead,
		/// negated for t &gt; 0.5.
		/// </summary>
		internal srxh mnVe(double t)
		{
			srxh result = new srxh(SnDc.Evaluate(t), dnDI.Evaluate(t));
			if (!result.Ncjx())
			{
				return result;
			}
			srxh second = new srxh(tnDE.Evaluate(t), NnDe.Evaluate(t));
			if (t > 0.5)
			{
				return -second;
			}
			return second;
		}

		/// <summary>
		/// Tangent scaled by InVS for an offset curve; an offset within 1E-05 of zero returns the
		/// plain tangent.
		/// </summary>
		internal srxh VnV1(double t, double offset, Polynomial direction)
		{
			srxh tangent = mnVe(t);
			if (global::MathUtilities.MathExtensions.IsZero(offset, 1E-05))
			{
				return tangent;
			}
			return tangent * InVS(offset, t, direction);
		}

		/// <summary>
		/// Finite difference over a 0.1 parameter step: forward from t when t &lt; 0.9, otherwise
		/// backward to t, so for t in [0, 1] both samples stay in range. Example: t = 0.95 uses
		/// P(0.95) − P(0.85).
		/// </summary>
		internal override srxh lFQ6(double t)
		{
			if (FcOg)
			{
				return UcOj - ucO7;
			}
			EnsureCoefficients();
			if (t < 0.9)
			{
				return hFQZ(t + 0.1) - hFQZ(t);
			}
			return hFQZ(t) - hFQZ(t - 0.1);
		}

		internal override srxh hFQZ(double t)
		{
			EnsureCoefficients();
			return new srxh(fnDY.Evaluate(t), FnDn.Evaluate(t));
		}

		/// <summary>
		/// Point at t moved sideways by offset. The WFQ8 tangent is divided by its VcjF, multiplied
		/// by offset, turned by IcjR(true) and added. An offset within 1E-05 of zero returns the
		/// curve point.
		/// </summary>
		internal srxh RnVu(double t, double offset)
		{
			EnsureCoefficients();
			double x = fnDY.Evaluate(t);
			double y = FnDn.Evaluate(t);
			if (!global::MathUtilities.MathExtensions.IsZero(offset, 1E-05))
			{
				srxh tangent = WFQ8(t);
				srxh normal = (tangent * (offset / tangent.VcjF())).IcjR(true);
				x += normal.X;
				y += normal.Y;
			}
			return new srxh(x, y);
		}

		/// <summary>
		/// Bernstein to power basis for one coordinate, giving c0 + c1·t + c2·t² + c3·t³. Example:
		/// 0, 1, 2, 3 gives 0, 3, 0, 0, i.e. 3t, so evenly spaced controls trace a line at constant
		/// speed.
		/// </summary>
		private double[] PowerCoefficients(double p0, double p1, double p2, double p3)
		{
			return new double[4]
			{
				p0,
				3.0 * (p1 - p0),
				3.0 * (p2 - 2.0 * p1 + p0),
				p3 - 3.0 * (p2 - p1) - p0
			};
		}

		/// <summary>
		/// Bernstein-to-power conversion for any degree, recursing on the lower and upper
		/// sub-polygons down to two coefficients. Example: a quadratic a, b, c gives a, 2(b − a), a
		/// − 2b + c. For four coefficients the result matches PowerCoefficients.
		/// </summary>
		internal double[] hnVR(double[] coefficients)
		{
			int degree = coefficients.Length - 1;
			if (degree == 1)
			{
				return new double[2]
				{
					coefficients[0],
					coefficients[1] - coefficients[0]
				};
			}
			double[] lower = new double[degree];
			double[] upper = new double[degree];
			for (int k = 0; k < degree; k++)
			{
				lower[k] = coefficients[k];
				upper[k] = coefficients[k + 1];
			}
			double[] left = hnVR(lower);
			double[] right = hnVR(upper);
			double[] result = new double[degree + 1];
			result[0] = left[0];
			int previous = 0;
			for (int j = 1; j < degree; j++)
			{
				// Coefficient j combines coefficient j−1 of the upper result with the change in
				// the lower result from j−1 to j.
				result[j] = right[previous] + left[j] - left[previous];
				previous = j;
			}
			// The top coefficient is the difference of the two results' leading coefficients.
			result[degree] = right[previous] - left[previous];
			return result;
		}

		/// <summary>
		/// Copy that shares the polynomial objects, root finders and cached bounds IcOr instead of
		/// rebuilding them. Second derivatives and the interval list are not carried over.
		/// </summary>
		public ErKC znVi()
		{
			return new ErKC(ucO7, QnDq, AnDg, UcOj, TcO2)
			{
				FcOg = FcOg,
				fnDY = fnDY,
				FnDn = FnDn,
				KnDi = KnDi,
				SnDc = SnDc,
				dnDI = dnDI,
				xExtremaRoots = xExtremaRoots,
				yExtremaRoots = yExtremaRoots,
				IcOr = IcOr
			};
		}

		/// <summary>
		/// Closest point to point, with x and y scaled by xScale and yScale; distance comes back
		/// squared in both branches. Curved segments minimise the distance polynomial in GnV4.
		/// Straight segments project onto the scaled chord: a projection parameter outside
		/// [minParam, maxParam] is returned as is, otherwise the foot is mapped back through MnVx,
		/// using the chord fraction as hint.
		/// </summary>
		public Trxu.xrx6 snVJ(srxh point, double xScale, double yScale, out double distance, double granularity = 0.1, double minParam = 0.0, double maxParam = 1.0)
		{
			if (!FcOg)
			{
				double best = GnV4(point, xScale, yScale, granularity, minParam, maxParam, out double param);
				distance = best;
				return new Trxu.xrx6(this, param, hFQZ(param));
			}
			srxh scaledPoint = new srxh(xScale * point.X, yScale * point.Y);
			srxh scaledStart = new srxh(xScale * ucO7.X, yScale * ucO7.Y);
			srxh scaledEnd = new srxh(xScale * UcOj.X, yScale * UcOj.Y);
			rrKG.CrKq line = new rrKG.CrKq(scaledStart, scaledEnd);
			line.Point = scaledPoint;
			double lineDistance = line.BnZo();
			distance = lineDistance * lineDistance;
			double lineParam = line.cnZ6();
			srxh foot = line.HnZA();
			srxh unscaledFoot = new srxh(foot.X / xScale, foot.Y / yScale);
			if (lineParam < minParam || lineParam > maxParam)
			{
				return new Trxu.xrx6(this, lineParam, unscaledFoot);
			}
			double fraction = (foot - scaledStart).Kcj3() / (scaledEnd - scaledStart).Kcj3();
			return new Trxu.xrx6(this, MnVx(unscaledFoot, fraction, 0.01), unscaledFoot);
		}

		/// <summary>
		/// Minimises the scaled squared distance D(t) over [minParam, maxParam] by checking
		/// minParam, each root of D′ and maxParam; a later value must be strictly smaller to win.
		/// The solver step is divided by the larger scale, so larger scales get a finer step.
		/// Example: x = 3t, y = 0, point (1.5, 0), unit scales: D′ has root 0.5, where D = 0
		/// against 2.25 at t = 0, so param = 0.5.
		/// </summary>
		public double GnV4(srxh point, double xScale, double yScale, double granularity, double minParam, double maxParam, out double param)
		{
			Polynomial dy = FnDn.Minus(point.Y).Scale(yScale);
			Polynomial dx = fnDY.Minus(point.X).Scale(xScale);
			Polynomial distanceSquared = dy.Multiply(dy).Plus(dx.Multiply(dx));
			BUw solver = new BUw(distanceSquared.Derivative(), granularity / Math.Max(xScale, yScale));
			solver.SetBounds(minParam, maxParam);
			solver.t2Iz();
			// At minParam = 0 the constant coefficient equals D(0), which avoids an evaluation.
			double best = (global::MathUtilities.MathExtensions.IsZero(minParam, 1E-05) ? distanceSquared.GetCoefficients()[0] : distanceSquared.Evaluate(minParam));
			param = minParam;
			foreach (double candidate in solver.GetRoots())
			{
				double value = distanceSquared.Evaluate(candidate);
				if (value < best)
				{
					best = value;
					param = candidate;
				}
			}
			double atEnd = distanceSquared.Evaluate(maxParam);
			if (atEnd < best)
			{
				best = atEnd;
				param = maxParam;
			}
			return best;
		}

		private IEnumerable<LineInterval> ProjectIntervals(srxh mousePoint, double xMag, double yMag, double granularity = 0.1)
		{
			return jHD.c2ed<LineInterval>(jHD.Select<LineInterval, LineInterval>(wnV5(), (LineInterval x) => x.FindClosest(mousePoint, xMag, yMag, granularity)));
		}

		/// <summary>
		/// Interval whose projection has the smallest StartDistance; null when none is below 4E+08.
		/// </summary>
		private LineInterval NearestInterval(srxh point, double xMag, double yMag, double granularity = 0.1)
		{
			LineInterval nearest = null;
			double num = 4E+08;
			foreach (LineInterval crKj in ProjectIntervals(point, xMag, yMag, granularity))
			{
				if (num > crKj.StartDistance)
				{
					num = crKj.StartDistance;
					nearest = crKj;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Stationary points of the squared distance from point over [0, 1], returning the nearest
		/// and the farthest as a pair. Both start from the value at t = 0. A root that sets a new
		/// minimum is not also tested as a maximum, and t = 1 is tested last.
		/// </summary>
		internal Trxu.xrx6[] anVA(srxh point, double granularity = 0.1)
		{
			Polynomial dy = FnDn.Minus(point.Y);
			Polynomial dx = fnDY.Minus(point.X);
			Polynomial grdGX = dy.Multiply(dy).Plus(dx.Multiply(dx));
			BUw solver = new BUw(grdGX.Derivative(), granularity);
			solver.SetBounds(0.0, 1.0);
			solver.t2Iz();
			double val = grdGX.GetCoefficients()[0];
			double result = 0.0;
			double val2 = grdGX.GetCoefficients()[0];
			double result2 = 0.0;
			foreach (double current in solver.GetRoots())
			{
				double num = grdGX.Evaluate(current);
				if (num < val)
				{
					val = num;
					result = current;
				}
				else if (num > val2)
				{
					val2 = num;
					result2 = current;
				}
			}
			double val3 = grdGX.Evaluate(1.0);
			if (val3 < val)
			{
				result = 1.0;
			}
			else if (val3 > val2)
			{
				result2 = 1.0;
			}
			return new Trxu.xrx6[2]
			{
				new Trxu.xrx6(this, result, hFQZ(result)),
				new Trxu.xrx6(this, result2, hFQZ(result2))
			};
		}

		/// <summary>
		/// Polynomial offset²·N(t)² − |v(t)|⁶, where N is the curvature numerator returned through
		/// the out parameter. Its zeros are where the radius of curvature |v|³/|N| equals |offset|.
		/// </summary>
		internal Polynomial pnV6(double offset, out Polynomial curvatureNumerator)
		{
			EnsureCoefficients();
			curvatureNumerator = HnVs();
			Polynomial numeratorSquared = curvatureNumerator.Multiply(curvatureNumerator);
			Polynomial speedSquared = SnDc.Multiply(SnDc).Plus(dnDI.Multiply(dnDI));
			Polynomial speedCubed = speedSquared.Multiply(speedSquared.Multiply(speedSquared));
			return numeratorSquared.Scale(offset * offset).Minus(speedCubed);
		}

		/// <summary>
		/// x′y″ − y′x″, the numerator of signed curvature; SnDc and dnDI must already be built.
		/// </summary>
		internal Polynomial HnVs()
		{
			Polynomial yAcceleration = dnDI.Derivative();
			Polynomial xAcceleration = SnDc.Derivative();
			return SnDc.Multiply(yAcceleration).Minus(dnDI.Multiply(xAcceleration));
		}

		/// <summary>
		/// Parameter of a point near hint. An exact endpoint match with hint at 0 or 1 returns at
		/// once. Otherwise the point is projected onto every interval, and among projections whose
		/// Second is below tolerance the one with parameter closest to hint wins. The scan stops
		/// once the gap grows, relying on interval order. With no qualifying projection, the first
		/// interval's result is used.
		/// </summary>
		internal double MnVx(srxh point, double hint, double tolerance = 0.5)
		{
			if (global::MathUtilities.MathExtensions.IsZero(hint, 1E-05) && point == ucO7)
			{
				return 0.0;
			}
			if (global::MathUtilities.MathExtensions.IsOne(hint, 1E-05) && point == UcOj)
			{
				return 1.0;
			}
			List<ValueTypes.ValuePair<double, double>> projections = jHD.c2ed<ValueTypes.ValuePair<double, double>>(jHD.Select<LineInterval, ValueTypes.ValuePair<double, double>>(wnV5(), (LineInterval x) => x.FindClosestParameter(point, 1.0, 1.0, 1E-05)));
			ValueTypes.ValuePair<double, double> best = projections[0];
			// 2 exceeds any gap between parameters in [0, 1], so the first qualifying projection
			// is always taken.
			double bestGap = 2.0;
			foreach (ValueTypes.ValuePair<double, double> projection in projections)
			{
				if (!(tolerance > projection.Second))
				{
					continue;
				}
				double gap = ((projection.First > hint) ? (projection.First - hint) : (hint - projection.First));
				if (bestGap < gap)
				{
					break;
				}
				best = projection;
				bestGap = gap;
			}
			return best.First;
		}

		/// <summary>
		/// Parameter of point where the tangent matches the direction hint. Straight segments
		/// project onto the chord and refine with MnVx. Example: start (0,0), end (10,0), point
		/// (4,3) gives 40/100 = 0.4.
		/// </summary>
		internal double UnV9(srxh point, srxh hint)
		{
			if (FcOg)
			{
				srxh chord = UcOj - ucO7;
				srxh offset = point - ucO7;
				double projection = chord * offset / chord.Vcji();
				return MnVx(point, projection, 0.5);
			}
			// When hint.Ncjx() is false, the candidates are parameters where roots of both
			// derivatives lie within 0.1 of each other, taken as their mean. Failing those, every
			// root of either derivative is tried. The candidate whose MnVx-refined point lies
			// nearest wins.
			if (!hint.Ncjx())
			{
				cUl xRoots = new cUl(SnDc);
				xRoots.y2EI();
				cUl yRoots = new cUl(dnDI);
				yRoots.y2EI();
				List<double> cusps = new List<double>();
				foreach (double xRoot in xRoots.GetRoots())
				{
					foreach (double yRoot in yRoots.GetRoots())
					{
						double gap = xRoot - yRoot;
						if (gap > -0.1 && gap < 0.1)
						{
							cusps.Add((xRoot + yRoot) / 2.0);
						}
					}
				}
				double best = double.NaN;
				double bestDistance = double.NaN;
				void Consider(double candidate)
				{
					double param = MnVx(point, candidate, 0.5);
					double distance = (hFQZ(param) - point).Kcj3();
					if (global::MathUtilities.MathExtensions.IsNaN(best) || distance < bestDistance)
					{
						best = param;
						bestDistance = distance;
					}
				}
				foreach (double candidate in cusps)
				{
					Consider(candidate);
				}
				if (!global::MathUtilities.MathExtensions.IsNaN(best))
				{
					return best;
				}
				foreach (double candidate in xRoots.GetRoots())
				{
					Consider(candidate);
				}
				foreach (double candidate in yRoots.GetRoots())
				{
					Consider(candidate);
				}
				return best;
			}
			List<double> roots;
			List<double> matching;
			// hint.X near zero: roots of dx/dt, kept when the sign of dx/dt there agrees with
			// hint.X.
			if (global::MathUtilities.MathExtensions.IsZero(hint.X, 1E-05))
			{
				cUl xRoots = new cUl(SnDc);
				xRoots.y2EI();
				matching = new List<double>();
				roots = jHD.c2ed<double>(xRoots.GetRoots());
				foreach (double root in roots)
				{
					if (!(SnDc.Evaluate(root) > 0.0 ^ hint.X > 0.0))
					{
						matching.Add(root);
					}
				}
			}
			else if (global::MathUtilities.MathExtensions.IsZero(hint.Y, 1E-05))
			{
				cUl yRoots = new cUl(dnDI);
				yRoots.y2EI();
				matching = new List<double>();
				roots = jHD.c2ed<double>(yRoots.GetRoots());
				foreach (double root in roots)
				{
					if (!(dnDI.Evaluate(root) > 0.0 ^ hint.Y > 0.0))
					{
						matching.Add(root);
					}
				}
			}
			else
			{
				// General direction: roots of x′·hint.Y − y′·hint.X, where the tangent is parallel
				// to hint, kept only when both derivative signs agree with hint.
				cUl tangentRoots = new cUl(SnDc.Scale(hint.Y).Minus(dnDI.Scale(hint.X)));
				tangentRoots.y2EI();
				roots = jHD.c2ed<double>(tangentRoots.GetRoots());
				matching = jHD.c2ed<double>(jHD.G2Em<double>(roots, (double root) => !(SnDc.Evaluate(root) > 0.0 ^ hint.X > 0.0) && dnDI.Evaluate(root) > 0.0 == hint.Y > 0.0));
			}
			// A single match is refined directly. Otherwise the first two roots are refined, and
			// qnXR on their offsets from point picks between them.
			if (matching.Count == 1)
			{
				return MnVx(point, matching[0], 0.5);
			}
			double firstParam = MnVx(point, roots[0], 0.5);
			double secondParam = MnVx(point, roots[1], 0.5);
			srxh firstPoint = hFQZ(firstParam);
			srxh secondPoint = hFQZ(secondParam);
			if (lrVk.hrVA.qnXR(firstPoint - point, secondPoint - point))
			{
				return firstParam;
			}
			return secondParam;
		}

		/// <summary>
		/// Start parameter of the interval nearest to point, projecting at unit scale.
		/// </summary>
		internal double hnVm(srxh point)
		{
			return NearestInterval(point, 1.0, 1.0, 1E-05).StartT;
		}

		/// <summary>
		/// Exact endpoints return 0 or 1. Otherwise it takes the roots of x(t) = point.X, then of
		/// y(t) = point.Y, and returns the first whose curve point passes pnXl within 0.01. If none
		/// passes, it falls back to hnVm.
		/// </summary>
		internal double GnVU(srxh point)
		{
			if (point == ucO7)
			{
				return 0.0;
			}
			if (point == UcOj)
			{
				return 1.0;
			}
			bool flag = false;
			bool flag2 = false;
			// A straight segment with zero width has constant x(t), so solving for x says nothing
			// about t and that axis is skipped; the same holds for zero height.
			if (FcOg)
			{
				flag = global::MathUtilities.MathExtensions.IsClose(XFQV().Width, 0.0, 1E-05);
				flag2 = global::MathUtilities.MathExtensions.IsClose(XFQV().Height, 0.0, 1E-05);
			}
			if (!flag)
			{
				BUw xSolver = new BUw(fnDY.Minus(point.X), 1E-05);
				xSolver.SetBounds(0.0, 1.0);
				xSolver.t2Iz();
				foreach (double param in jHD.G2Em<double>(xSolver.GetRoots(), (double p) => lrVk.hrVA.pnXl(point, hFQZ(p), 0.01)))
				{
					return param;
				}
			}
			if (!flag2)
			{
				BUw ySolver = new BUw(FnDn.Minus(point.Y), 1E-05);
				ySolver.SetBounds(0.0, 1.0);
				ySolver.t2Iz();
				foreach (double param in jHD.G2Em<double>(ySolver.GetRoots(), (double p) => lrVk.hrVA.pnXl(point, hFQZ(p), 0.01)))
				{
					return param;
				}
			}
			return hnVm(point);
		}

		/// <summary>
		/// Parameters in [0, 1] where the curve crosses the segment start–end. When dx is not near
		/// zero, it substitutes y − sy = (dy/dx)(x − sx) and keeps sign-changing roots whose x
		/// offset lies between 0 and dx; otherwise it works the same way with x and y swapped.
		/// Returns empty if x(t) or y(t) has not been built.
		/// </summary>
		public List<double> inVQ(srxh start, srxh end)
		{
			double dx = end.X - start.X;
			double dy = end.Y - start.Y;
			List<double> result = new List<double>();
			if (fnDY == null || FnDn == null)
			{
				return result;
			}
			if (!global::MathUtilities.MathExtensions.IsZero(dx, 1E-05))
			{
				Polynomial xOffset = fnDY.Minus(start.X);
				SHr.gHy solver = new SHr.gHy(FnDn.Minus(start.Y).Minus(xOffset.Scale(dy / dx)));
				solver.SetBounds(0.0, 1.0);
				solver.b2EE();
				foreach (double param in solver.GetSignChangingRoots())
				{
					if (XUW.PolynomialRootSolver.IsBetween(xOffset.Evaluate(param), 0.0, dx))
					{
						result.Add(param);
					}
				}
				return result;
			}
			Polynomial yOffset = FnDn.Minus(start.Y);
			SHr.gHy ySolver = new SHr.gHy(fnDY.Minus(start.X).Minus(yOffset.Scale(dx / dy)));
			ySolver.SetBounds(0.0, 1.0);
			ySolver.b2EE();
			foreach (double param in ySolver.GetSignChangingRoots())
			{
				if (XUW.PolynomialRootSolver.IsBetween(yOffset.Evaluate(param), 0.0, dy))
				{
					result.Add(param);
				}
			}
			return result;
		}

		/// <summary>
		/// Hit test: b2eI over the intervals' IsWithin checks.
		/// </summary>
		public bool FnVL(srxh point, double xMag, double yMag, double threshold)
		{
			return jHD.b2eI<LineInterval>(wnV5(), (LineInterval x) => x.IsWithin(point, xMag, yMag, threshold));
		}

		/// <summary>
		/// Overlap test between two Bezier segments. This segment's endpoints are matched onto the
		/// other; with fewer than two matches, the other's endpoints are matched onto this. With
		/// two or more, both curves are split at the matched points and the corners of the middle
		/// pieces must agree within tolerance. sameDirection is written only on success, and other
		/// path types give an empty result.
		/// </summary>
		internal override Trxu.xrx6[] MFQA(CrxQ other, double tolerance, ref bool sameDirection)
		{
			List<Trxu.xrx6[]> matches = new List<Trxu.xrx6[]>();
			if (other.HFW8() != Quaratia.Platform.Drawing.PathDataType.Bezier)
			{
				return new Trxu.xrx6[0];
			}
			ErKC otherCurve = other as ErKC;
			double maxDistance = tolerance * tolerance;
			bool thisStartMatched = false;
			bool thisEndMatched = false;
			bool otherStartMatched = false;
			bool otherEndMatched = false;
			srxh thisStartTangent = WFQ8(0.0);
			srxh thisEndTangent = WFQ8(1.0);
			srxh otherStartTangent = other.WFQ8(0.0);
			srxh otherEndTangent = other.WFQ8(1.0);
			srxh chord = UcOj - ucO7;
			// Endpoint snap distance: Kcj3 of the chord divided by 100, clamped to [0.0001, 0.01].
			// Example: 0.5 gives 0.005, and 5 gives 0.05, clamped to 0.01.
			double thisSnap = Math.Max(Math.Min(chord.Kcj3() / 100.0, 0.01), 0.0001);
			chord = other.UcOj - other.ucO7;
			double otherSnap = Math.Max(Math.Min(chord.Kcj3() / 100.0, 0.01), 0.0001);
			Trxu.xrx6[] match = MatchEndpoint(this, otherCurve, otherSnap, tolerance, maxDistance, thisStartTangent, true, true, ref thisStartMatched, ref otherStartMatched, ref otherEndMatched);
			if (match != null)
			{
				matches.Add(match);
			}
			match = MatchEndpoint(this, otherCurve, otherSnap, tolerance, maxDistance, thisEndTangent, false, true, ref thisEndMatched, ref otherStartMatched, ref otherEndMatched);
			if (match != null)
			{
				matches.Add(match);
			}
			if (matches.Count < 2)
			{
				if (!otherStartMatched)
				{
					match = MatchEndpoint(otherCurve, this, thisSnap, tolerance, maxDistance, otherStartTangent, true, false, ref otherStartMatched, ref thisStartMatched, ref thisEndMatched);
					if (match != null)
					{
						matches.Add(match);
					}
				}
				if (!otherEndMatched)
				{
					match = MatchEndpoint(otherCurve, this, thisSnap, tolerance, maxDistance, otherEndTangent, false, false, ref otherEndMatched, ref thisStartMatched, ref thisEndMatched);
					if (match != null)
					{
						matches.Add(match);
					}
				}
			}
			if (CrxQ.jcGV(thisStartMatched, thisEndMatched, otherStartMatched, otherEndMatched, matches) < 2)
			{
				return new Trxu.xrx6[0];
			}
			if (matches.Count < 2)
			{
				return new Trxu.xrx6[0];
			}
			CrxQ.RcGD(matches, out Trxu.xrx6 thisFirst, out Trxu.xrx6 thisSecond, out Trxu.xrx6 otherFirst, out Trxu.xrx6 otherSecond, out bool thisForward, out bool otherForward);
			IEnumerable<CrxQ> thisPieces = FcGX(new List<srxh> { thisFirst.pcOJ, thisSecond.pcOJ }, new List<double> { thisFirst.YcOy, thisSecond.YcOy }, 0.5);
			IEnumerable<CrxQ> otherPieces = other.FcGX(new List<srxh> { otherFirst.pcOJ, otherSecond.pcOJ }, new List<double> { otherFirst.YcOy, otherSecond.YcOy }, 0.5);
			prxs thisBounds = jHD.c2ed<CrxQ>(thisPieces)[1].XFQV();
			prxs otherBounds = jHD.c2ed<CrxQ>(otherPieces)[1].XFQV();
			if (!lrVk.hrVA.pnXl(thisBounds.OFWM(), otherBounds.OFWM(), tolerance))
			{
				return new Trxu.xrx6[0];
			}
			if (!lrVk.hrVA.pnXl(thisBounds.YFWe(), otherBounds.YFWe(), tolerance))
			{
				return new Trxu.xrx6[0];
			}
			sameDirection = thisForward == otherForward;
			return new Trxu.xrx6[4] { thisFirst, thisSecond, otherFirst, otherSecond };
		}

		/// <summary>
		/// Projects one endpoint of first onto second's intervals and keeps candidates closer than
		/// maxDistance. Among those, it picks the one whose tangent gives the smallest absolute
		/// Ucj5 against the given tangent. bestCross starts at 2, so candidates[0] stays unless a
		/// smaller value appears. Returns null when there is no candidate.
		/// </summary>
		private static Trxu.xrx6[] MatchEndpoint(object first, object second, double snapTolerance, double granularity, double maxDistance, srxh tangent, bool atStart, bool keepOrder, ref bool matched, ref bool hitSecondStart, ref bool hitSecondEnd)
		{
			CrxQ firstCurve = (CrxQ)first;
			ErKC secondCurve = (ErKC)second;
			srxh point;
			double firstParam;
			if (atStart)
			{
				point = firstCurve.ucO7;
				firstParam = 0.0;
			}
			else
			{
				point = firstCurve.UcOj;
				firstParam = 1.0;
			}
			List<LineInterval> candidates = jHD.c2ed<LineInterval>(jHD.G2Em<LineInterval>(secondCurve.ProjectIntervals(point, 1.0, 1.0, granularity), (LineInterval x) => x.StartDistance < maxDistance));
			if (!jHD.F2en<LineInterval>(candidates))
			{
				return null;
			}
			LineInterval best = candidates[0];
			double bestCross = 2.0;
			foreach (LineInterval candidate in candidates)
			{
				double cross = Math.Abs(tangent.Ucj5(secondCurve.WFQ8(candidate.StartT)));
				if (cross < bestCross)
				{
					bestCross = cross;
					best = candidate;
				}
			}
			matched = true;
			srxh secondPoint = best.Start;
			double secondParam = best.StartT;
			// With keepOrder the pair is ordered (first, second). A hit within 0.1 of either end
			// of second that is also within snapTolerance of that endpoint snaps to it exactly and
			// sets the matching hit flag. Without keepOrder the pair is reversed and nothing
			// snaps.
			if (keepOrder)
			{
				if (best.StartT < 0.1 && lrVk.hrVA.pnXl(point, secondCurve.ucO7, snapTolerance))
				{
					hitSecondStart = true;
					secondPoint = secondCurve.ucO7;
					secondParam = 0.0;
				}
				else if (best.StartT > 0.9 && lrVk.hrVA.pnXl(point, secondCurve.UcOj, snapTolerance))
				{
					hitSecondEnd = true;
					secondPoint = secondCurve.UcOj;
					secondParam = 1.0;
				}
				return new Trxu.xrx6[2]
				{
					new Trxu.xrx6(firstCurve, firstParam, point),
					new Trxu.xrx6(secondCurve, secondParam, secondPoint)
				};
			}
			return new Trxu.xrx6[2]
			{
				new Trxu.xrx6(secondCurve, secondParam, secondPoint),
				new Trxu.xrx6(firstCurve, firstParam, point)
			};
		}

		/// <summary>
		/// Intersections between the intervals of this segment and of A_0, after a bounding-box
		/// test with bc7g; A_1 selects tolerance 1E-06 instead of 0.001. For a self-test, only
		/// pairs with i &gt; j run, and hits whose parameters differ by at most 0.1 are dropped, so
		/// neighbouring pieces meeting at a shared break do not count. Example: 0.30 and 0.35 are
		/// dropped; 0.2 and 0.8 are kept.
		/// </summary>
		public List<Trxu.xrx6[]> wnVo(ErKC A_0, bool A_1)
		{
			List<Trxu.xrx6[]> list = new List<Trxu.xrx6[]>();
			if (!XFQV().bc7g(A_0.XFQV()))
			{
				return list;
			}
			ErKC eRKC = A_0;
			double A_2 = (A_1 ? 1E-06 : 0.001);
			bool flag = this == eRKC;
			LineInterval[] array = wnV5().ToArray();
			LineInterval[] array2 = eRKC.wnV5().ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				for (int j = 0; j < array2.Length; j++)
				{
					if (flag && i <= j)
					{
						continue;
					}
					foreach (LineInterval[] item in LineInterval.Intersect(array[i], array2[j], A_2))
					{
						double num = item[0].StartT - item[1].StartT;
						if (num > 0.1 || num < -0.1 || !flag)
						{
							list.Add(new Trxu.xrx6[2]
							{
								new Trxu.xrx6(item[0]),
								new Trxu.xrx6(item[1])
							});
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// A parameter in the range where x(t) equals x; see SolveParameter.
		/// </summary>
		internal double YnVK(double x, double granularity, double minParam = 0.0, double maxParam = 1.0)
		{
			Polynomial offset = fnDY.Minus(x);
			return SolveParameter(granularity, minParam, maxParam, offset);
		}

		internal double vnVf(double y, double granularity, double minParam = 0.0, double maxParam = 1.0)
		{
			Polynomial offset = FnDn.Minus(y);
			return SolveParameter(granularity, minParam, maxParam, offset);
		}

		/// <summary>
		/// Returns the first root found, else a range end where the function is within 1E-05 of
		/// zero, else NaN.
		/// </summary>
		private static double SolveParameter(double granularity, double minParam, double maxParam, object polynomial)
		{
			Polynomial function = (Polynomial)polynomial;
			BUw solver = new BUw(function, granularity);
			solver.SetBounds(minParam, maxParam);
			solver.t2Iz();
			List<double> roots = jHD.c2ed<double>(solver.GetRoots());
			if (jHD.F2en<double>(roots))
			{
				return jHD.First<double>(roots);
			}
			if (global::MathUtilities.MathExtensions.IsZero(function.Evaluate(minParam), 1E-05))
			{
				return minParam;
			}
			if (global::MathUtilities.MathExtensions.IsZero(function.Evaluate(maxParam), 1E-05))
			{
				return maxParam;
			}
			return double.NaN;
		}

		/// <summary>
		/// Flatness measure: 3·P1 − 2·P0 − P3 is three times P1's offset from the point one third
		/// along the chord, and likewise for P2 from the end. Per axis the larger square is kept,
		/// and the sum is divided by 16. Example: P0 (0,0), P1 (1,1), P2 (2,0), P3 (3,0) give
		/// startY = 3, squared 9, all other terms 0, so the result is 0.5625.
		/// </summary>
		private double ControlPointDeviation()
		{
			if (FcOg)
			{
				return 0.0;
			}
			double startX = 3.0 * QnDq.X - 2.0 * ucO7.X - UcOj.X;
			startX *= startX;
			double startY = 3.0 * QnDq.Y - 2.0 * ucO7.Y - UcOj.Y;
			startY *= startY;
			double endX = 3.0 * AnDg.X - 2.0 * UcOj.X - ucO7.X;
			endX *= endX;
			double endY = 3.0 * AnDg.Y - 2.0 * UcOj.Y - ucO7.Y;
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
		/// Single arc or line standing in for the segment. It takes the radius of curvature at t =
		/// 0.5 and a centre from tnVW, with the side given by the sign of ^ between (midpoint −
		/// centre) and the tangent there. Straight segments, radii above 20000 and centres for
		/// which Kcjm holds give a line between the endpoints.
		/// </summary>
		internal GrxU.urxJ snVP()
		{
			if (FcOg)
			{
				return new BrxG.Trxq(ucO7, UcOj);
			}
			double num = BnVw(0.5);
			if (num > 20000.0)
			{
				return new BrxG.Trxq(ucO7, UcOj);
			}
			srxh srxh = tnVW(num);
			if (srxh.Kcjm())
			{
				return new BrxG.Trxq(ucO7, UcOj);
			}
			double side = hFQZ(0.5) - srxh ^ WFQ8(0.5);
			return new Vrxd.Qrx3(ucO7, UcOj, srxh, num, side < 0.0);
		}

		/// <summary>
		/// Centre of a circle of radius A_0 through both endpoints. It lies along IcjR(true) of the
		/// chord through the chord midpoint, at distance sqrt(A_0² − |chord|²/4), on the side away
		/// from the curve's midpoint. Example: endpoints (0,0) and (2,0) with radius √2 give
		/// distance 1, so the centre is (1, ±1).
		/// </summary>
		protected srxh tnVW(double A_0)
		{
			srxh srxh = hFQZ(0.5);
			srxh hjXI = lrVk.hrVA.HnX9(ucO7, UcOj, 0.5);
			srxh srxh2 = UcOj - ucO7;
			srxh srxh3 = srxh2.IcjR(true);
			double num = (srxh - hjXI) * srxh3;
			double val = A_0 * A_0 - srxh2.Vcji() / 4.0;
			double a_ = srxh3.Vcji();
			double num2 = Math.Sqrt(val / a_);
			if (num > 0.0)
			{
				return new srxh(hjXI.X - num2 * srxh3.X, hjXI.Y - num2 * srxh3.Y);
			}
			return new srxh(hjXI.X + num2 * srxh3.X, hjXI.Y + num2 * srxh3.Y);
		}

		/// <summary>
		/// Radius of curvature |(x′² + y′²)^1.5 / (x′y″ − y′x″)|; it is infinite where the
		/// denominator is zero and the curve is locally straight. Example: x′ = 1, y′ = 0, x″ = 0,
		/// y″ = 2 gives 0.5.
		/// </summary>
		internal double BnVw(double A_0)
		{
			EnsureCoefficients();
			Polynomial grdGX = dnDI.Derivative();
			Polynomial grdGX2 = SnDc.Derivative();
			double xVelocity = SnDc.Evaluate(A_0);
			double yVelocity = dnDI.Evaluate(A_0);
			double xAcceleration = grdGX2.Evaluate(A_0);
			double yAcceleration = grdGX.Evaluate(A_0);
			double numerator = Math.Pow(xVelocity * xVelocity + yVelocity * yVelocity, 1.5);
			double denominator = xVelocity * yAcceleration - yVelocity * xAcceleration;
			return Math.Abs(numerator / denominator);
		}

		private double ApproximationError(CrxQ A_0)
		{
			if (A_0.HFW8() == Quaratia.Platform.Drawing.PathDataType.Line)
			{
				return ControlPointDeviation();
			}
			Vrxd.Qrx3 obj = (Vrxd.Qrx3)A_0;
			Trxu.xrx6[] extremes = anVA(obj.WcOX, 0.0001);
			double nearest = (extremes[0].pcOJ - obj.WcOX).VcjF();
			double farthest = (extremes[1].pcOJ - obj.WcOX).VcjF();
			double inside = obj.UcOB - nearest;
			double outside = farthest - obj.UcOB;
			double worst = ((outside > inside) ? outside : inside);
			return worst * worst;
		}

		/// <summary>
		/// True when the endpoints are within A_0 of each other by pnXl and, for curved segments,
		/// so is each control with its adjacent endpoint.
		/// </summary>
		public override bool kFQR(double A_0)
		{
			if (!lrVk.hrVA.pnXl(UcOj, ucO7, A_0))
			{
				return false;
			}
			if (FcOg)
			{
				return true;
			}
			if (!lrVk.hrVA.pnXl(UcOj, AnDg, A_0))
			{
				return false;
			}
			return lrVk.hrVA.pnXl(ucO7, QnDq, A_0);
		}

		private List<double> IntervalLengths()
		{
			IEnumerable<srxh> chords = jHD.Select<LineInterval, srxh>(wnV5(), (LineInterval interval) => interval.End - interval.Start);
			return jHD.c2ed<double>(jHD.Select<srxh, double>(chords, (srxh segment) => segment.VcjF()));
		}

		/// <summary>
		/// Sum of interval chord lengths: a polyline through the extrema, not the exact arc length.
		/// </summary>
		internal override double Length()
		{
			return jHD.n21j(IntervalLengths());
		}

		/// <summary>
		/// Oriented bounds. The curve is rotated about its chord midpoint with sin =
		/// −chord.Y/length and cos = chord.X/length, boxed, and the box is moved back. The
		/// axis-aligned box wins when its gc7Z is smaller or the chord length is near zero.
		/// Example: chord (3,4) gives length 5, sin −0.8, cos 0.6. Degenerate curves return rc78
		/// and 0.
		/// </summary>
		public qrxm.Irxp hnVH()
		{
			if (kFQR(0.0001))
			{
				return new qrxm.Irxp(prxs.rc78, 0.0);
			}
			srxh chord = UcOj - ucO7;
			srxh middle = (ucO7 + UcOj) * 0.5;
			double length = chord.VcjF();
			double sin = (0.0 - chord.Y) / length;
			double cos = chord.X / length;
			NU7.LU5 rotation = srxh.Gcj4(middle, sin, cos);
			srxh start = rotation * ucO7;
			srxh end = rotation * UcOj;
			if (FcOg)
			{
				// The rotated chord is horizontal, so a straight segment's box has zero height.
				prxs flat = new prxs(start, end.X - start.X, 0.0);
				return new qrxm.Irxp(flat.wcj8(true), cos, 0.0 - sin);
			}
			ErKC rotated = new ErKC(start, rotation * QnDq, rotation * AnDg, end, 0);
			prxs rotatedBounds;
			if (global::MathUtilities.MathExtensions.IsZero(sin, 1E-05) || global::MathUtilities.MathExtensions.IsZero(cos, 1E-05))
			{
				rotatedBounds = rotated.XFQV().wcj8(true);
			}
			else
			{
				rotatedBounds = rotated.XFQV();
			}
			prxs bounds = XFQV().wcj8(true);
			if (bounds.gc7Z() < rotatedBounds.gc7Z() || global::MathUtilities.MathExtensions.IsZero(length, 1E-05))
			{
				return new qrxm.Irxp(bounds, 0.0);
			}
			srxh center = lrVk.hrVA.knX0(rotatedBounds.Center, middle, 0.0 - sin, cos);
			return new qrxm.Irxp(rotatedBounds + (center - rotatedBounds.Center), chord.X, chord.Y);
		}

		/// <summary>
		/// Derives two vectors from three points. num is the length ratio |A_2 − A_0| / |A_1 −
		/// A_0|, and p is IcjR(true) of (A_2 − A_1)/(num + 1) + (A_1 − A_0). When p's Vcji is below
		/// 10, the outputs are thirds of A_1 − A_0 and A_2 − A_0. Otherwise each output is p times
		/// 0.56/Vcji(p) times the product of p with the respective vector.
		/// </summary>
		public static void vnVV(srxh A_0, srxh A_1, srxh A_2, out srxh A_3, out srxh A_4)
		{
			srxh srxh = A_2 - A_1;
			srxh srxh2 = A_1 - A_0;
			srxh srxh3 = A_2 - A_0;
			double vcji = srxh2.Vcji();
			double num = Math.Sqrt(srxh3.Vcji() / vcji);
			srxh srxh4 = srxh / (num + 1.0) + A_1 - A_0;
			srxh srxh5 = srxh4.IcjR(true);
			double num2 = srxh5.Vcji();
			if (num2 < 10.0)
			{
				A_3 = srxh2 / 3.0;
				A_4 = srxh3 / 3.0;
				return;
			}
			srxh scaled = srxh5 * (0.56 / num2);
			A_3 = scaled * (srxh5 * srxh2);
			A_4 = scaled * (srxh5 * srxh3);
		}

		/// <summary>
		/// True when McjE holds between the start and the end, and between the start and each
		/// control for which Kcjm is false.
		/// </summary>
		public bool vnVD()
		{
			if (!ucO7.McjE(UcOj))
			{
				return false;
			}
			if (!QnDq.Kcjm() && !ucO7.McjE(QnDq))
			{
				return false;
			}
			if (AnDg.Kcjm())
			{
				return true;
			}
			return ucO7.McjE(AnDg);
		}

		/// <summary>
		/// Same test as vnVD, using Jcjc.
		/// </summary>
		public bool znVp()
		{
			if (!ucO7.Jcjc(UcOj))
			{
				return false;
			}
			if (!QnDq.Kcjm() && !ucO7.Jcjc(QnDq))
			{
				return false;
			}
			if (AnDg.Kcjm())
			{
				return true;
			}
			return ucO7.Jcjc(AnDg);
		}

		/// <summary>
		/// Splits at several points recursively. The point at index ceil(n/2) − 1 is cut first, and
		/// each half recurses on its own points, with hints rescaled into the half by
		/// Reparameterize. Example: hints 0.25, 0.5, 0.75 cut at 0.5; the left hint becomes 0.5 and
		/// so does the right one. An empty list returns this segment, and a single point needs a
		/// hint list.
		/// </summary>
		internal IEnumerable<CrxQ> EnVv(List<srxh> A_0, List<double> A_1 = null, double A_2 = 0.5)
		{
			int num = A_0.Count;
			if (num == 1)
			{
				return QnVb(jHD.First<double>(A_1), jHD.First<srxh>(A_0), A_2);
			}
			if (num == 0)
			{
				return new ErKC[1] { this };
			}
			int num2 = (int)Math.Ceiling((double)num / 2.0);
			List<srxh> A_3 = A_0.GetRange(0, num2 - 1);
			List<srxh> A_4 = A_0.GetRange(num2, num - num2);
			List<double> list = null;
			List<double> list2 = null;
			srxh srxh = A_0[num2 - 1];
			double val;
			if (A_1 != null)
			{
				double suggestedBreakParam = A_1[num2 - 1];
				// MnVx refines the hint for the cut; without hints, hnVm supplies the nearest
				// interval start.
				val = MnVx(srxh, suggestedBreakParam, A_2);
				list = jHD.c2ed<double>(jHD.Select<double, double>(A_1.GetRange(0, num2 - 1), (double x) => Reparameterize(0.0, suggestedBreakParam, x)));
				list2 = jHD.c2ed<double>(jHD.Select<double, double>(A_1.GetRange(num2, num - num2), (double x) => Reparameterize(suggestedBreakParam, 1.0, x)));
			}
			else
			{
				val = hnVm(srxh);
			}
			ErKC[] qdGD = jHD.T2ep<ErKC>(QnVb(val, srxh.TcjZ, 0.5));
			IEnumerable<CrxQ> first = qdGD[0].EnVv(A_3, list, 0.5);
			IEnumerable<CrxQ> second = qdGD[1].EnVv(A_4, list2, 0.5);
			return jHD.b2e3<CrxQ>(first, second);
		}

		/// <summary>
		/// Piece between parameters A_0 and A_1. An end at 0 or 1 needs a single split; otherwise
		/// it takes the middle piece of a two-point EnVv split.
		/// </summary>
		internal ErKC PnVX(double A_0, double A_1)
		{
			bool fromStart = global::MathUtilities.MathExtensions.IsZero(A_0, 1E-05);
			bool toEnd = global::MathUtilities.MathExtensions.IsOne(A_1, 1E-05);
			if (fromStart)
			{
				if (toEnd)
				{
					return znVi();
				}
				return jHD.First<ErKC>(QnVb(A_1, hFQZ(A_1), 0.5));
			}
			if (toEnd)
			{
				return jHD.Last<ErKC>(QnVb(A_0, hFQZ(A_0), 0.5));
			}
			List<srxh> A_ = new List<srxh>
			{
				hFQZ(A_0),
				hFQZ(A_1)
			};
			List<double> A_2 = new List<double>
			{
				A_0,
				A_1
			};
			return (ErKC)jHD.c2ed<CrxQ>(EnVv(A_, A_2, 0.5))[1];
		}

		/// <summary>
		/// Maps A_2 from [A_0, A_1] onto [0, 1], returning A_0 when the range collapses. Example:
		/// 0.2, 0.6, 0.5 gives 0.75.
		/// </summary>
		private double Reparameterize(double A_0, double A_1, double A_2)
		{
			if (global::MathUtilities.MathExtensions.IsClose(A_0, A_1, 1E-05))
			{
				return A_0;
			}
			return (A_2 - A_0) / (A_1 - A_0);
		}

		/// <summary>
		/// De Casteljau split at A_0, refined by MnVx when Kcjm is false for A_1. Each pass
		/// interpolates neighbours at A_0, and the last point lies on the curve. Example:
		/// (0,0),(0,1),(1,1),(1,0) at 0.5 → (0,.5),(.5,1),(1,.5) → (.25,.75),(.75,.75) → (.5,.75).
		/// Straight segments become two straight segments, and both halves keep kind and KnDi.
		/// </summary>
		public IEnumerable<ErKC> QnVb(double A_0, srxh A_1, double A_2 = 0.5)
		{
			if (!A_1.Kcjm())
			{
				A_0 = MnVx(A_1, A_0, A_2);
			}
			srxh srxh = ucO7 + (QnDq - ucO7) * A_0;
			srxh srxh2 = QnDq + (AnDg - QnDq) * A_0;
			srxh srxh3 = AnDg + (UcOj - AnDg) * A_0;
			srxh srxh4 = srxh + (srxh2 - srxh) * A_0;
			srxh srxh5 = srxh2 + (srxh3 - srxh2) * A_0;
			srxh srxh6 = srxh4 + (srxh5 - srxh4) * A_0;
			if (FcOg)
			{
				ErKC first = new ErKC(ucO7, srxh6, TcO2);
				ErKC second = new ErKC(srxh6, UcOj, TcO2);
				second.KnDi = KnDi;
				first.KnDi = KnDi;
				return new ErKC[2] { first, second };
			}
			ErKC obj = new ErKC(ucO7, srxh, srxh4, srxh6, TcO2);
			ErKC obj2 = new ErKC(srxh6, srxh5, srxh3, UcOj, TcO2);
			obj2.KnDi = KnDi;
			obj.KnDi = KnDi;
			return new ErKC[2] { obj, obj2 };
		}

		/// <summary>
		/// Adaptive approximation: it stops when ApproximationError is below A_0², otherwise halves
		/// at 0.5 and concatenates both halves' results in order.
		/// </summary>
		internal IEnumerable<GrxU.urxJ> YnVN(double A_0)
		{
			GrxU.urxJ A_ = snVP();
			if (ApproximationError(A_) < A_0 * A_0)
			{
				return new List<GrxU.urxJ> { A_ };
			}
			List<ErKC> enumerable = jHD.c2ed<ErKC>(QnVb(0.5, srxh.TcjZ, 0.5));
			IEnumerable<GrxU.urxJ> second = jHD.First<ErKC>(enumerable).YnVN(A_0);
			IEnumerable<GrxU.urxJ> second2 = jHD.Last<ErKC>(enumerable).YnVN(A_0);
			return jHD.b2e3<GrxU.urxJ>(second, second2);
		}

		/// <summary>
		/// Same as YnVN, pairing each piece with its start derivative. EnsureCoefficients runs
		/// first because mnVe does not call it.
		/// </summary>
		internal IEnumerable<ValueTypes.ValuePair<GrxU.urxJ, srxh>> anV0(double A_0)
		{
			GrxU.urxJ gUO = snVP();
			if (ApproximationError(gUO) < A_0 * A_0)
			{
				EnsureCoefficients();
				return new List<ValueTypes.ValuePair<GrxU.urxJ, srxh>>
				{
					new ValueTypes.ValuePair<GrxU.urxJ, srxh>(gUO, mnVe(0.0))
				};
			}
			List<ErKC> enumerable = jHD.c2ed<ErKC>(QnVb(0.5, srxh.TcjZ, 0.5));
			IEnumerable<ValueTypes.ValuePair<GrxU.urxJ, srxh>> second = jHD.First<ErKC>(enumerable).anV0(A_0);
			IEnumerable<ValueTypes.ValuePair<GrxU.urxJ, srxh>> second2 = jHD.Last<ErKC>(enumerable).anV0(A_0);
			return jHD.b2e3<ValueTypes.ValuePair<GrxU.urxJ, srxh>>(second, second2);
		}

		/// <summary>
		/// Parameter at a distance along the curve from the start. Whole chords are subtracted
		/// until one is at least the remainder, then |P(t) − interval.Start|² = remainder² is
		/// solved inside it. Example: chords 3 and 4 with distance 5 leave 2 inside the second. On
		/// success travelled stays NaN. If distance exceeds all chords, NaN is returned and
		/// travelled is the chord total.
		/// </summary>
		internal double MnVC(double distance, out double travelled)
		{
			double remaining = distance;
			travelled = double.NaN;
			foreach (LineInterval interval in wnV5())
			{
				double remainingSquared = remaining * remaining;
				srxh chord = interval.End - interval.Start;
				double chordSquared = chord.Vcji();
				if (chordSquared < remainingSquared)
				{
					remaining -= Math.Sqrt(chordSquared);
					continue;
				}
				Polynomial dy = FnDn.Minus(interval.Start.Y);
				Polynomial dx = fnDY.Minus(interval.Start.X);
				BUw solver = new BUw(dx.Multiply(dx).Plus(dy.Multiply(dy)).Minus(remainingSquared), 1E-05);
				solver.SetBounds(interval.StartT, interval.EndT);
				solver.t2Iz();
				return jHD.First<double>(solver.GetRoots());
			}
			travelled = distance - remaining;
			return double.NaN;
		}

		/// <summary>
		/// Mirror of MnVC, walking the intervals from the end and measuring from each interval's
		/// End.
		/// </summary>
		internal double mnV8(double distance, out double travelled)
		{
			double remaining = distance;
			travelled = double.NaN;
			List<LineInterval> list = wnV5();
			for (int index = list.Count - 1; index >= 0; index--)
			{
				double remainingSquared = remaining * remaining;
				LineInterval interval = list[index];
				srxh chord = interval.End - interval.Start;
				double chordSquared = chord.Vcji();
				if (chordSquared < remainingSquared)
				{
					remaining -= Math.Sqrt(chordSquared);
					continue;
				}
				Polynomial dy = FnDn.Minus(interval.End.Y);
				Polynomial dx = fnDY.Minus(interval.End.X);
				BUw solver = new BUw(dx.Multiply(dx).Plus(dy.Multiply(dy)).Minus(remainingSquared), 1E-05);
				solver.SetBounds(interval.StartT, interval.EndT);
				solver.t2Iz();
				return jHD.First<double>(solver.GetRoots());
			}
			travelled = distance - remaining;
			return double.NaN;
		}

		/// <summary>
		/// Folds Classify of every interval about origin together with Add; null when there are no
		/// intervals.
		/// </summary>
		internal override FrSL MFQ7(srxh origin)
		{
			FrSL result = null;
			foreach (LineInterval interval in wnV5())
			{
				result = ((result == null) ? interval.Classify(origin) : result.Add(interval.Classify(origin)));
			}
			return result;
		}

		/// <summary>
		/// Like MFQ7, but the interval holding param is built twice: with last flag false for path
		/// and true for splitPath, while other intervals are shared. An interval ending at param
		/// first merges with the next, so param falls strictly inside one; param 1 matches the last
		/// interval. The merge edits the list cached by wnV5.
		/// </summary>
		internal override void oFQS(srxh origin, double param, out FrSL path, out FrSL splitPath)
		{
			FrSL plain = null;
			FrSL marked = null;
			List<LineInterval> list = wnV5();
			int index = -1;
			for (int j = 0; j < list.Count - 1; j++)
			{
				if (global::MathUtilities.MathExtensions.IsClose(list[j].EndT, param, 1E-05))
				{
					index = j;
					break;
				}
			}
			if (index >= 0)
			{
				LineInterval merged = new LineInterval(this, list[index].StartT, list[index + 1].EndT);
				list.RemoveRange(index, 2);
				list.Insert(index, merged);
			}
			foreach (LineInterval interval in list)
			{
				bool spans = (interval.StartT <= param && interval.EndT > param) || (interval.EndT == 1.0 && param == 1.0);
				if (spans)
				{
					srxh from = interval.Start - origin;
					srxh to = interval.End - origin;
					FrSL open = new FrSL(from, to, false, false);
					FrSL closed = new FrSL(from, to, false, true);
					if (plain == null)
					{
						plain = open;
						marked = closed;
					}
					else
					{
						plain = plain.Add(open);
						marked = marked.Add(closed);
					}
				}
				else
				{
					FrSL piece = interval.Classify(origin);
					if (plain == null)
					{
						plain = piece;
						marked = piece;
					}
					else
					{
						plain = plain.Add(piece);
						marked = marked.Add(piece);
					}
				}
			}
			path = plain;
			splitPath = marked;
		}

		/// <summary>
		/// Straight segments become a line; others become a Bezier segment with all four points.
		/// </summary>
		public override ShapeGeometry.ShapePath.PathSegment xFQx()
		{
			if (FcOg)
			{
				return new ShapeGeometry.ShapePath.LineSegment(ucO7, UcOj);
			}
			ShapeGeometry.ShapePath.BezierSegment data = new ShapeGeometry.ShapePath.BezierSegment();
			data.ControlPoints = new srxh[4] { ucO7, QnDq, AnDg, UcOj };
			data.EndsFigure = BnDR;
			return data;
		}

		/// <summary>
		/// Cached IcOr is reused unless Kc7H holds for it. Each coordinate of a cubic peaks at an
		/// endpoint or where its derivative is zero, so the extrema roots plus the endpoints give
		/// exact bounds.
		/// </summary>
		public override prxs XFQV()
		{
			if (!IcOr.Kc7H())
			{
				return IcOr;
			}
			if (QnDq.Kcjm() && AnDg.Kcjm())
			{
				return UcOj.LcjO(ucO7);
			}
			srxh min = default(srxh);
			srxh max = default(srxh);
			List<double> xs = jHD.c2ed<double>(jHD.Select<double, double>(WnD7().GetRoots(), XAt));
			xs.Add(UcOj.X);
			xs.Add(ucO7.X);
			min.X = jHD.g212(xs);
			max.X = jHD.k21I(xs);
			List<double> ys = jHD.c2ed<double>(jHD.Select<double, double>(jnDO().GetRoots(), YAt));
			ys.Add(UcOj.Y);
			ys.Add(ucO7.Y);
			min.Y = jHD.g212(ys);
			max.Y = jHD.k21I(ys);
			IcOr = new prxs(min, max.X - min.X, max.Y - min.Y);
			return IcOr;
		}

		/// <summary>
		/// Equality compares the four points and KnDi only; FcOg and the kind are ignored.
		/// </summary>
		public override bool Equals(object q)
		{
			return q is ErKC other && YnVt(other);
		}

		public bool YnVt(ErKC p)
		{
			if (ucO7 != p.ucO7)
			{
				return false;
			}
			if (QnDq != p.QnDq)
			{
				return false;
			}
			if (AnDg != p.AnDg)
			{
				return false;
			}
			if (UcOj != p.UcOj)
			{
				return false;
			}
			return KnDi == p.KnDi;
		}

		/// <summary>
		/// True when both outer lists and every inner pair have matching counts and each segment
		/// passes YnVt against its counterpart.
		/// </summary>
		public static bool DnVz(List<List<ErKC>> pl1, List<List<ErKC>> pl2)
		{
			if (pl1.Count != pl2.Count)
			{
				return false;
			}
			for (int i = 0; i < pl1.Count; i++)
			{
				List<ErKC> o = pl1[i];
				List<ErKC> o1 = pl2[i];
				if (o.Count != o1.Count)
				{
					return false;
				}
				if (jHD.F2en<ErKC>(jHD.u2EU<ErKC>(o, (ErKC t, int j) => !t.YnVt(o1[j]))))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// x(t) for the extrema roots in XFQV; fnDY must already be built, which the earlier WnD7
		/// call ensures.
		/// </summary>
		private double XAt(double t)
		{
			return fnDY.Evaluate(t);
		}

		private double YAt(double t)
		{
			return FnDn.Evaluate(t);
		}
	}
}
