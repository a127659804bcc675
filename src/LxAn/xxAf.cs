/*
 * Models one cubic Bézier segment, or a straight one (kWTn set when both handles are NaN), and
 * answers geometric questions about it: points, tangents, curvature, bounds, closest points,
 * splits, overlaps and crossings. EnsurePolynomials lazily turns the control points into
 * power-form polynomials x(t) and y(t) with their first and second derivatives. Most queries read
 * those fields, so methods that don't build them rely on an earlier call that did. The reported
 * roots of x′ and y′ cut [0, 1] into cached intervals (TmnT). Closest-point, length,
 * distance-walking and intersection work is done interval by interval.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using NxqP;
using Kxq3;
using Oxq5;
using cUz;
using GxQs;
using gxqi;

namespace LxAn
{
	public partial class xxAf : lxqe.mxqK
	{
		/// <summary>
		/// Second control point. The constructor replaces a NaN P2 with P3, and PCx6 moves it
		/// together with the end point.
		/// </summary>
		public global::Geometry.Vector2D Imnn;
		/// <summary>
		/// First control point. A NaN P1 becomes P0 in the constructor, and LCx4 moves it with the
		/// start point.
		/// </summary>
		public global::Geometry.Vector2D GmnU;
		/// <summary>
		/// x(t) in power form, built as a cubic by EnsurePolynomials or as a line by NmSX; null
		/// until then.
		/// </summary>
		public Numerics.Polynomial ymnY;
		/// <summary>
		/// y(t), built the same way as ymnY.
		/// </summary>
		public Numerics.Polynomial emn6;
		/// <summary>
		/// rmnr and dmnp are x′ and y′; HmnX and GmnA are x″ and y″.
		/// </summary>
		protected Numerics.Polynomial rmnr;
		protected Numerics.Polynomial dmnp;
		protected Numerics.Polynomial HmnX;
		/// <summary>
		/// GmnA doubles as the marker EnsurePolynomials tests to decide whether anything needs
		/// building.
		/// </summary>
		protected Numerics.Polynomial GmnA;
		/// <summary>
		/// Quadratic solvers for the roots of x′ and y′, set up with PTJn(0.0, 1.0); their roots
		/// feed VCxa and hmn0.
		/// </summary>
		private Solvers.QuadraticSolver xExtremaFinder;
		private Solvers.QuadraticSolver yExtremaFinder;
		/// <summary>
		/// Pieces between neighbouring breakpoints from hmn0, built lazily by TmnT and cleared by
		/// ICxs.
		/// </summary>
		private List<GxQs.jxAz> intervals;
		/// <summary>
		/// Copied into BezierData.EndsFigure by HCxc.
		/// </summary>
		internal bool MmUw = true;
		/// <summary>
		/// Compared by QmnV, copied by nmnt and SCxP, and passed on to both halves by Jmn8.
		/// </summary>
		public bool LmUt = true;

		/// <summary>
		/// Twelve points on the border of the unit square, three per side, listed in order around
		/// it starting at (0.5, 0.0).
		/// </summary>
		public static readonly List<global::Geometry.Vector2D> ImUh = new List<global::Geometry.Vector2D>
		{
			new global::Geometry.Vector2D(0.5, 0.0),
			new global::Geometry.Vector2D(0.78, 0.0),
			new global::Geometry.Vector2D(1.0, 0.21999999999999997),
			new global::Geometry.Vector2D(1.0, 0.5),
			new global::Geometry.Vector2D(1.0, 0.78),
			new global::Geometry.Vector2D(0.78, 1.0),
			new global::Geometry.Vector2D(0.5, 1.0),
			new global::Geometry.Vector2D(0.21999999999999997, 1.0),
			new global::Geometry.Vector2D(0.0, 0.78),
			new global::Geometry.Vector2D(0.0, 0.5),
			new global::Geometry.Vector2D(0.0, 0.21999999999999997),
			new global::Geometry.Vector2D(0.21999999999999997, 0.0)
		};

		/// <summary>
		/// Both accessors build the polynomials first, so the returned solver already holds the
		/// roots of x′ (here) or y′ (ymnN).
		/// </summary>
		public Solvers.QuadraticSolver tmne()
		{
			EnsurePolynomials();
			return xExtremaFinder;
		}

		public Solvers.QuadraticSolver ymnN()
		{
			EnsurePolynomials();
			return yExtremaFinder;
		}

		/// <summary>
		/// Only GmnA is tested, so the build is all or nothing: once GmnA is set, later calls
		/// change nothing. Within each axis the derivative must exist before the solver that finds
		/// its roots is built. Example: control x values 0, 1, 2, 3 give coefficients 0, 3, 0, 0,
		/// so x(t) = 3t, x′ = 3, x″ = 0, and the x solver has no root.
		/// </summary>
		private void EnsurePolynomials()
		{
			if (GmnA == null)
			{
				emn6 = new Numerics.Polynomial(BezierCoefficients(kWTe.Y, GmnU.Y, Imnn.Y, VWT5.Y));
				dmnp = emn6.Derivative();
				GmnA = dmnp.Derivative();
				yExtremaFinder = new Solvers.QuadraticSolver(dmnp);
				yExtremaFinder.PTJn(0.0, 1.0);
				yExtremaFinder.Solve();
				ymnY = new Numerics.Polynomial(BezierCoefficients(kWTe.X, GmnU.X, Imnn.X, VWT5.X));
				rmnr = ymnY.Derivative();
				HmnX = rmnr.Derivative();
				xExtremaFinder = new Solvers.QuadraticSolver(rmnr);
				xExtremaFinder.PTJn(0.0, 1.0);
				xExtremaFinder.Solve();
			}
		}

		/// <summary>
		/// Replaces x(t) and y(t) with start + (end − start)t and their constant derivatives. For a
		/// line, the cubic from EnsurePolynomials runs instead as start + (end − start)(3t² − 2t³),
		/// because both handles equal the endpoints. After this call, t is proportional to distance
		/// along the chord. GmnA, HmnX and the solvers are left as they are. If GmnA is still null,
		/// the next EnsurePolynomials call overwrites these polynomials with the cubic ones.
		/// </summary>
		internal void NmSX()
		{
			double[] yCoefficients = new double[] { kWTe.Y, VWT5.Y - kWTe.Y };
			emn6 = new Numerics.Polynomial(yCoefficients);
			dmnp = emn6.Derivative();
			double[] xCoefficients = new double[] { kWTe.X, VWT5.X - kWTe.X };
			ymnY = new Numerics.Polynomial(xCoefficients);
			rmnr = ymnY.Derivative();
		}

		/// <summary>
		/// Tangent at t. It falls back to wCx2's finite difference where x′ and y′ vanish or are
		/// tiny next to the chord. A straight segment returns the chord whatever t is.
		/// </summary>
		internal override global::Geometry.Vector2D xCxM(double t)
		{
			if (kWTn)
			{
				return VWT5 - kWTe;
			}
			EnsurePolynomials();
			global::Geometry.Vector2D derivative = new global::Geometry.Vector2D(rmnr.Evaluate(t), dmnp.Evaluate(t));
			// A zero vector means both derivatives vanish, as at t = 0 when P1 equals P0, since
			// B′(0) = 3(P1 − P0).
			if (derivative == global::Geometry.Vector2D.Zero)
			{
				return wCx2(t);
			}
			double length = derivative.ManhattanLength();
			global::Geometry.Vector2D chord = VWT5 - kWTe;
			// Manhattan lengths are compared. Chord (100, 0) with derivative (0.5, 0.3) gives 0.8
			// / 100 = 0.008 < 0.01, so the finite difference is used.
			if (length / chord.ManhattanLength() < 0.01)
			{
				return wCx2(t);
			}
			return derivative;
		}

		/// <summary>
		/// Direction of travel at t, even where the first derivative is zero, as at an end whose
		/// handle sits on the endpoint. Near t = 0 the derivative behaves like B″·t, so B″ points
		/// forward. Near t = 1 it behaves like B″·(t − 1), so the direction is −B″, hence the sign
		/// flip past 0.5. It reads all four derivative fields without building them, so
		/// EnsurePolynomials must have run; NmSX alone leaves HmnX and GmnA unset.
		/// </summary>
		internal global::Geometry.Vector2D zmSA(double t)
		{
			global::Geometry.Vector2D tangent = new global::Geometry.Vector2D(rmnr.Evaluate(t), dmnp.Evaluate(t));
			if (!tangent.IsZero())
			{
				return tangent;
			}
			global::Geometry.Vector2D secondDerivative = new global::Geometry.Vector2D(HmnX.Evaluate(t), GmnA.Evaluate(t));
			if (t > 0.5)
			{
				return -secondDerivative;
			}
			return secondDerivative;
		}

		/// <summary>
		/// Tangent for an offset curve. Offsets within 1E-05 of zero return the plain tangent;
		/// otherwise it is scaled by Hmny's ratio, with polynomial choosing the side.
		/// </summary>
		internal global::Geometry.Vector2D NmSj(double t, double offset, Numerics.Polynomial polynomial)
		{
			global::Geometry.Vector2D tangent = zmSA(t);
			if (!global::Shared.Numerics.NumberExtensions.IsZero(offset, 1E-05))
			{
				tangent = tangent * Hmny(offset, t, polynomial);
			}
			return tangent;
		}

		/// <summary>
		/// A finite difference with step 0.1 that keeps both samples inside [0, 1] for t in [0, 1].
		/// At t = 0.5 it uses XCxR(0.6) − XCxR(0.5); at t = 0.95 it uses XCxR(0.95) − XCxR(0.85). A
		/// NaN t fails t &lt; 0.9 and takes the backward branch. The result has the length of a
		/// chord over that step, not the derivative's size.
		/// </summary>
		internal override global::Geometry.Vector2D wCx2(double t)
		{
			if (kWTn)
			{
				return VWT5 - kWTe;
			}
			EnsurePolynomials();
			if (!(t < 0.9))
			{
				return XCxR(t) - XCxR(t - 0.1);
			}
			return XCxR(t + 0.1) - XCxR(t);
		}

		/// <summary>
		/// t outside [0, 1] extrapolates the polynomials rather than clamping.
		/// </summary>
		internal override global::Geometry.Vector2D XCxR(double t)
		{
			EnsurePolynomials();
			return new global::Geometry.Vector2D(ymnY.Evaluate(t), emn6.Evaluate(t));
		}

		/// <summary>
		/// Point at t moved sideways by offset: the tangent is rescaled to length offset and turned
		/// by Perpendicular(true). A negative offset therefore moves to the other side, and offsets
		/// within 1E-05 of zero return the curve point itself.
		/// </summary>
		internal global::Geometry.Vector2D FmSL(double t, double offset)
		{
			EnsurePolynomials();
			double x = ymnY.Evaluate(t);
			double y = emn6.Evaluate(t);
			if (!global::Shared.Numerics.NumberExtensions.IsZero(offset, 1E-05))
			{
				global::Geometry.Vector2D tangent = xCxM(t);
				global::Geometry.Vector2D scaled = tangent * (offset / tangent.Length());
				global::Geometry.Vector2D normal = scaled.Perpendicular(true);
				x += normal.X;
				y += normal.Y;
			}
			return new global::Geometry.Vector2D(x, y);
		}

		/// <summary>
		/// Bernstein to power form for one coordinate: b(t) = c0 + c1·t + c2·t² + c3·t³, with c3 =
		/// −b0 + 3b1 − 3b2 + b3. Example: 0, 1, 2, 3 give 0, 3, 0, 0, i.e. 3t.
		/// </summary>
		private double[] BezierCoefficients(double b0, double b1, double b2, double b3)
		{
			return new double[]
			{
				b0,
				3.0 * (b1 - b0),
				3.0 * (b2 - 2.0 * b1 + b0),
				b3 - 3.0 * (b2 - b1) - b0
			};
		}

		/// <summary>
		/// Turns control values of any degree into power-form coefficients using the split B(t) =
		/// (1 − t)H(t) + t·T(t), where H uses the first n values and T the last n. Coefficient j is
		/// T's (j − 1)-th plus H's j-th minus H's (j − 1)-th. Example: values 0, 1, 2 give head [0,
		/// 1] and tail [1, 1], so the result is [0, 2, 0], i.e. 2t. Needs at least two values.
		/// </summary>
		internal double[] dmnw(double[] values)
		{
			int degree = values.Length - 1;
			if (degree == 1)
			{
				return new double[]
				{
					values[0],
					values[1] - values[0]
				};
			}
			double[] head = new double[degree];
			double[] tail = new double[degree];
			for (int k = 0; k < degree; k++)
			{
				head[k] = values[k];
				tail[k] = values[k + 1];
			}
			double[] headCoefficients = dmnw(head);
			double[] tailCoefficients = dmnw(tail);
			double[] result = new double[degree + 1];
			result[0] = headCoefficients[0];
			for (int j = 1; j < degree; j++)
			{
				result[j] = tailCoefficients[j - 1] + headCoefficients[j] - headCoefficients[j - 1];
			}
			result[degree] = tailCoefficients[degree - 1] - headCoefficients[degree - 1];
			return result;
		}

		/// <summary>
		/// A NaN handle is replaced by the endpoint next to it, so a single NaN handle still gives
		/// a cubic whose handle coincides with that endpoint. kWTn is set only when both handles
		/// are NaN.
		/// </summary>
		public xxAf(global::Geometry.Vector2D P0, global::Geometry.Vector2D P1, global::Geometry.Vector2D P2, global::Geometry.Vector2D P3, int parentIndex)
		{
			kWTe = P0;
			GmnU = (P1.IsNaN() ? P0 : P1);
			Imnn = (P2.IsNaN() ? P3 : P2);
			VWT5 = P3;
			kWTn = (P1.IsNaN() && P2.IsNaN());
			wWTS = parentIndex;
			// The polynomials start null, and GmnA at its default null makes the first query build
			// them.
			ymnY = (emn6 = null);
			intervals = null;
			LmUt = true;
		}

		/// <summary>
		/// A straight segment from P0 to P3: both handles are left out, so it is drawn and measured
		/// as the chord.
		/// </summary>
		public xxAf(global::Geometry.Vector2D P0, global::Geometry.Vector2D P3, int parentIndex = 0)
			: this(P0, global::Geometry.Vector2D.NaN, global::Geometry.Vector2D.NaN, P3, parentIndex)
		{
		}

		/// <summary>
		/// The segment from one path node to the next: from's out handle and to's in handle are the
		/// control points, and with both handles empty the segment is a line.
		/// </summary>
		public xxAf(CxA6.lxAZ from, CxA6.lxAZ to, int parentIndex = 0)
			: this(from.Mm7B, from.Gm7u, to.ym7J, to.Mm7B, parentIndex)
		{
		}

		/// <summary>
		/// Leaves every field at its default; SCxP fills the points through an object initializer.
		/// </summary>
		protected xxAf()
		{
		}

		/// <summary>
		/// The copy takes the polynomial fields, solvers, flags and bounds uWTf from this segment.
		/// HmnX, GmnA and intervals are not carried over. Since GmnA stays null, the copy's first
		/// EnsurePolynomials call rebuilds all polynomials and solvers for itself.
		/// </summary>
		public xxAf nmnt()
		{
			xxAf copy = new xxAf(kWTe, GmnU, Imnn, VWT5, wWTS);
			copy.kWTn = kWTn;
			copy.ymnY = ymnY;
			copy.emn6 = emn6;
			copy.LmUt = LmUt;
			copy.rmnr = rmnr;
			copy.dmnp = dmnp;
			copy.xExtremaFinder = xExtremaFinder;
			copy.yExtremaFinder = yExtremaFinder;
			copy.uWTf = uWTf;
			return copy;
		}

		/// <summary>
		/// Builds the cubic that traces the quadratic with the given middle control point, via
		/// mmnM.
		/// </summary>
		public static xxAf zmnh(global::Geometry.Vector2D start, global::Geometry.Vector2D control, global::Geometry.Vector2D end)
		{
			mmnM(start, control, end, out global::Geometry.Vector2D control1, out global::Geometry.Vector2D control2);
			return new xxAf(start, control1, control2, end, 0);
		}

		/// <summary>
		/// Degree elevation: each cubic handle lies two thirds of the way from its endpoint to the
		/// quadratic control. Example: start (0, 0), control (3, 3), end (6, 0) give (2, 2) and (4,
		/// 2).
		/// </summary>
		public static void mmnM(global::Geometry.Vector2D start, global::Geometry.Vector2D control, global::Geometry.Vector2D end, out global::Geometry.Vector2D control1, out global::Geometry.Vector2D control2)
		{
			control1 = start * 0.3333333333333333 + control * 0.6666666666666667;
			control2 = control * 0.6666666666666667 + end * 0.3333333333333333;
		}

		public override string ToString()
		{
			return string.Format(wxDc.FxDB.bJku(441370), kWTe, GmnU, Imnn, VWT5);
		}

		/// <summary>
		/// Reverse copy: endpoints and handles swap, so t on the copy matches 1 − t here.
		/// Polynomials and intervals start empty and are rebuilt when needed.
		/// </summary>
		public override lxqe.mxqK SCxP()
		{
			return new xxAf
			{
				VWT5 = kWTe,
				Imnn = GmnU,
				GmnU = Imnn,
				kWTe = VWT5,
				kWTn = kWTn,
				wWTS = wWTS,
				LmUt = LmUt
			};
		}

		/// <summary>
		/// Maps each control point through transform, keeping NaN handles NaN. The result is exact
		/// for affine maps, since the image of a Bézier curve under an affine map is the curve of
		/// the mapped control points. The new instance starts with no cached polynomials.
		/// </summary>
		public override lxqe.mxqK NCxD(Func<global::Geometry.Vector2D, global::Geometry.Vector2D> transform)
		{
			return new xxAf(transform(kWTe), GmnU.IsNaN() ? global::Geometry.Vector2D.NaN : transform(GmnU), Imnn.IsNaN() ? global::Geometry.Vector2D.NaN : transform(Imnn), transform(VWT5), wWTS);
		}

		/// <summary>
		/// Shifts Imnn by the same delta as the end point so the handle keeps its offset. Example:
		/// end (10, 0) moved to (12, 1) takes handle (8, 0) to (10, 1).
		/// </summary>
		internal override void PCx6(global::Geometry.Vector2D P)
		{
			global::Geometry.Vector2D delta = P - VWT5;
			Imnn += delta;
			VWT5 = P;
			base.PCx6(P);
		}

		/// <summary>
		/// Same for the start: GmnU moves with kWTe.
		/// </summary>
		internal override void LCx4(global::Geometry.Vector2D P)
		{
			global::Geometry.Vector2D delta = P - kWTe;
			GmnU += delta;
			kWTe = P;
			base.LCx4(P);
		}

		/// <summary>
		/// Drops the polynomials, solvers and intervals built from the old points before the base
		/// class runs.
		/// </summary>
		protected override void ICxs()
		{
			dmnp = null;
			emn6 = null;
			rmnr = null;
			ymnY = null;
			yExtremaFinder = null;
			xExtremaFinder = null;
			intervals = null;
			base.ICxs();
		}

		/// <summary>
		/// Factor by which speed changes on a curve offset by d: (r + d) / r for signed radius r.
		/// amnG gives |r|, and r is made negative where polynomial(t) &gt; 0. Example: r = 10 and d
		/// = 2 give 1.2; with polynomial &gt; 0, r = −10 and the factor is 0.8. An infinite radius,
		/// where the curve is locally straight, gives 1.
		/// </summary>
		internal double Hmny(double offset, double t, Numerics.Polynomial polynomial)
		{
			double radius = polynomial.Evaluate(t) > 0.0 ? -amnG(t) : amnG(t);
			if (double.IsInfinity(radius))
			{
				return 1.0;
			}
			return (radius + offset) / radius;
		}

		/// <summary>
		/// Example: breakpoints 0, 0.3, 1 give intervals (0, 0.3) and (0.3, 1). hmn0 always
		/// includes 0 and 1, so there is at least one interval.
		/// </summary>
		internal List<GxQs.jxAz> TmnT()
		{
			if (intervals == null)
			{
				double[] parameters = hmn0();
				intervals = new List<GxQs.jxAz>();
				int index = 0;
				while (index < parameters.Length - 1)
				{
					intervals.Add(new GxQs.jxAz(this, parameters[index], parameters[index + 1]));
					index++;
				}
			}
			return intervals;
		}

		/// <summary>
		/// Breakpoints are 0, 1 and, for curves, the reported roots of x′ and y′. Values are
		/// grouped after rounding to 10 decimals, and the rounded keys are kept, so
		/// 0.30000000000004 and 0.3 become one 0.3. After sorting, no reported derivative root lies
		/// strictly inside an interval.
		/// </summary>
		internal double[] hmn0()
		{
			List<double> list = new List<double>
			{
				0.0,
				1.0
			};
			if (!kWTn)
			{
				list.AddRange(tmne().pTJp());
				list.AddRange(ymnN().pTJp());
			}
			return list
				.GroupBy(z => global::Shared.Numerics.NumberExtensions.Round(z, 10, MidpointRounding.AwayFromZero))
				.Select(group => group.Key)
				.OrderBy(x => x)
				.ToArray();
		}

		/// <summary>
		/// Closest point with x and y stretched by xScale and yScale, so distanceSquared is in
		/// scaled units. Curves go through Xmns over [t0, t1]; the line branch divides by both
		/// scales, which must be non-zero.
		/// </summary>
		public Bxqr.AxqI Qmnv(global::Geometry.Vector2D point, double xScale, double yScale, out double distanceSquared, double granularity = 0.1, double t0 = 0.0, double t1 = 1.0)
		{
			if (!kWTn)
			{
				double bestParameter;
				distanceSquared = Xmns(point, xScale, yScale, granularity, t0, t1, out bestParameter);
				return new Bxqr.AxqI(this, bestParameter, XCxR(bestParameter));
			}
			global::Geometry.Vector2D scaledPoint = new global::Geometry.Vector2D(xScale * point.X, yScale * point.Y);
			global::Geometry.Vector2D scaledStart = new global::Geometry.Vector2D(xScale * kWTe.X, yScale * kWTe.Y);
			global::Geometry.Vector2D scaledEnd = new global::Geometry.Vector2D(xScale * VWT5.X, yScale * VWT5.Y);
			hxAP.LineSegment segment = new hxAP.LineSegment(scaledStart, scaledEnd);
			segment.Point = scaledPoint;
			double distance = segment.DistanceToSegment;
			distanceSquared = distance * distance;
			double parameter = segment.GetProjectionParameter();
			global::Geometry.Vector2D projected = segment.GetProjectedPoint();
			global::Geometry.Vector2D closest = new global::Geometry.Vector2D(projected.X / xScale, projected.Y / yScale);
			// A projection outside [t0, t1] returns the raw projection parameter without
			// refinement.
			if (parameter < t0 || parameter > t1)
			{
				return new Bxqr.AxqI(this, parameter, closest);
			}
			// The chord fraction, from Manhattan lengths, is only a hint: smnq maps closest back
			// to a parameter of the curve's polynomials with tolerance 0.01. For a line built from
			// NaN handles, t does not run evenly along the chord. Halfway along is t = 0.5, but a
			// quarter of the way is about t = 0.33.
			global::Geometry.Vector2D offset = projected - scaledStart;
			double along = offset.ManhattanLength();
			offset = scaledEnd - scaledStart;
			double estimate = along / offset.ManhattanLength();
			double refined = smnq(closest, estimate, 0.01);
			return new Bxqr.AxqI(this, refined, closest);
		}

		/// <summary>
		/// Minimises D(t) = (xScale(x(t) − px))² + (yScale(y(t) − py))², degree 6 for a cubic. It
		/// compares D at t0, at each reported root of D′ and at t1; the lowest wins, and ties keep
		/// the earlier candidate. Needs ymnY and emn6 already built.
		/// </summary>
		public double Xmns(global::Geometry.Vector2D point, double xScale, double yScale, double granularity, double t0, double t1, out double parameter)
		{
			Numerics.Polynomial yOffset = emn6.Minus(point.Y).Scale(yScale);
			Numerics.Polynomial xOffset = ymnY.Minus(point.X).Scale(xScale);
			Numerics.Polynomial distanceSquared = yOffset.Multiply(yOffset).Plus(xOffset.Multiply(xOffset));
			// The finder's step shrinks with the larger scale: granularity 0.1 with scales 2 and 4
			// gives 0.025.
			cUz.mUm rootFinder = new cUz.mUm(distanceSquared.Derivative(), granularity / Math.Max(xScale, yScale));
			rootFinder.PTJn(t0, t1);
			rootFinder.jTus();
			// At t0 = 0, D(0) equals the constant coefficient, so it is read directly.
			double best = global::Shared.Numerics.NumberExtensions.IsZero(t0, 1E-05) ? distanceSquared.Coefficients()[0] : distanceSquared.Evaluate(t0);
			parameter = t0;
			foreach (double root in rootFinder.pTJp())
			{
				double value = distanceSquared.Evaluate(root);
				if (value < best)
				{
					best = value;
					parameter = root;
				}
			}
			double atEnd = distanceSquared.Evaluate(t1);
			if (atEnd < best)
			{
				best = atEnd;
				parameter = t1;
			}
			return best;
		}

		private IEnumerable<GxQs.jxAz> ProjectIntervals(global::Geometry.Vector2D point, double xScale, double yScale, double granularity = 0.1)
		{
			return TmnT().Select(x => x.nmUL(point, xScale, yScale, granularity)).ToList();
		}

		/// <summary>
		/// Keeps the interval with the lowest pmYy. Starting at 4E+08 means an interval at or above
		/// that is never picked, and null is returned if none is lower.
		/// </summary>
		private GxQs.jxAz ClosestInterval(global::Geometry.Vector2D point, double xScale, double yScale, double granularity = 0.1)
		{
			double closestDistance = 4E+08;
			GxQs.jxAz closest = null;
			foreach (GxQs.jxAz interval in ProjectIntervals(point, xScale, yScale, granularity))
			{
				if (closestDistance > interval.pmYy)
				{
					closestDistance = interval.pmYy;
					closest = interval;
				}
			}
			return closest;
		}

		/// <summary>
		/// Nearest (index 0) and farthest (index 1) points from point on [0, 1], unscaled, taken
		/// from the roots of the distance-squared derivative plus both ends. Both start at t = 0,
		/// and a root is tested as farthest only when it is not a new nearest. Needs the
		/// polynomials built.
		/// </summary>
		internal Bxqr.AxqI[] WmnB(global::Geometry.Vector2D point, double granularity = 0.1)
		{
			Bxqr.AxqI[] result = new Bxqr.AxqI[2];
			Numerics.Polynomial yOffset = emn6.Minus(point.Y);
			Numerics.Polynomial xOffset = ymnY.Minus(point.X);
			Numerics.Polynomial distanceSquared = yOffset.Multiply(yOffset).Plus(xOffset.Multiply(xOffset));
			cUz.mUm rootFinder = new cUz.mUm(distanceSquared.Derivative(), granularity);
			rootFinder.PTJn(0.0, 1.0);
			rootFinder.jTus();
			double nearestValue = distanceSquared.Coefficients()[0];
			double nearestParameter = 0.0;
			double farthestValue = distanceSquared.Coefficients()[0];
			double farthestParameter = 0.0;
			foreach (double root in rootFinder.pTJp())
			{
				double value = distanceSquared.Evaluate(root);
				if (value < nearestValue)
				{
					nearestValue = value;
					nearestParameter = root;
				}
				else if (value > farthestValue)
				{
					farthestValue = value;
					farthestParameter = root;
				}
			}
			double atEnd = distanceSquared.Evaluate(1.0);
			if (atEnd < nearestValue)
			{
				nearestParameter = 1.0;
			}
			else if (atEnd > farthestValue)
			{
				farthestParameter = 1.0;
			}
			result[0] = new Bxqr.AxqI(this, nearestParameter, XCxR(nearestParameter));
			result[1] = new Bxqr.AxqI(this, farthestParameter, XCxR(farthestParameter));
			return result;
		}

		/// <summary>
		/// Returns d²·C² − (x′² + y′²)³, with C = x′y″ − y′x″ from Tmnu handed out through
		/// crossPolynomial. The radius of curvature is (x′² + y′²)^1.5 / |C|, so the roots are
		/// where that radius equals |d|, and the value is positive where |d| exceeds it. Example:
		/// speed 1, C = 0.5 (radius 2) and d = 3 give 9·0.25 − 1 = 1.25.
		/// </summary>
		internal Numerics.Polynomial OmnJ(double offset, out Numerics.Polynomial crossPolynomial)
		{
			EnsurePolynomials();
			crossPolynomial = Tmnu();
			Numerics.Polynomial crossSquared = crossPolynomial.Multiply(crossPolynomial);
			Numerics.Polynomial speedSquared = rmnr.Multiply(rmnr).Plus(dmnp.Multiply(dmnp));
			Numerics.Polynomial speedCubed = speedSquared.Multiply(speedSquared.Multiply(speedSquared));
			return crossSquared.Scale(offset * offset).Minus(speedCubed);
		}

		/// <summary>
		/// Cross product of velocity and acceleration, x′y″ − y′x″. Its sign gives the turning
		/// direction, and it is zero where the curve is locally straight.
		/// </summary>
		internal Numerics.Polynomial Tmnu()
		{
			Numerics.Polynomial ySecond = dmnp.Derivative();
			Numerics.Polynomial xSecond = rmnr.Derivative();
			return rmnr.Multiply(ySecond).Minus(dmnp.Multiply(xSecond));
		}

		/// <summary>
		/// Maps a point to a parameter. Exact endpoint hits return 0 or 1 directly. Otherwise,
		/// among the per-interval projections with Second below tolerance, it picks the one whose
		/// parameter is closest to the hint.
		/// </summary>
		internal double smnq(global::Geometry.Vector2D point, double hint, double tolerance = 0.5)
		{
			// An endpoint is returned directly only when the hint sits at that end within 1E-05
			// and the point equals it exactly.
			if (global::Shared.Numerics.NumberExtensions.IsZero(hint, 1E-05) && point == kWTe)
			{
				return 0.0;
			}
			if (global::Shared.Numerics.NumberExtensions.IsOne(hint, 1E-05) && point == VWT5)
			{
				return 1.0;
			}
			// Each interval gives a parameter (First) and a score (Second) from AmUz with unit
			// scales. There is always at least one interval, so candidates[0] exists and is
			// returned when no score is below tolerance.
			List<ValueTypes.ValuePair<double, double>> candidates = TmnT().Select(x => x.AmUz(point, 1.0, 1.0, 1E-05)).ToList();
			ValueTypes.ValuePair<double, double> best = candidates[0];
			// 2 exceeds any gap between parameters in [0, 1], so the first qualifying candidate is
			// always taken. Intervals come in increasing order, and the loop stops at the first
			// qualifying candidate farther from hint than the best. Example: hint 0.4 with
			// qualifying 0.1, 0.35, 0.8 takes 0.1, then 0.35, then stops at 0.8.
			double bestGap = 2.0;
			foreach (ValueTypes.ValuePair<double, double> candidate in candidates)
			{
				if (!(tolerance > candidate.Second))
				{
					continue;
				}
				double gap = candidate.First > hint ? candidate.First - hint : hint - candidate.First;
				if (bestGap < gap)
				{
					break;
				}
				best = candidate;
				bestGap = gap;
			}
			return best.First;
		}

		/// <summary>
		/// Finds a parameter for point, guided by hint, passing every candidate through smnq with
		/// tolerance 0.5. A straight segment projects point onto the chord. A non-zero hint tries
		/// places where x′ and y′ both vanish; a zero hint goes to the sign-matching branches.
		/// Reads rmnr and dmnp directly, so the polynomials must be built.
		/// </summary>
		internal double nmn4(global::Geometry.Vector2D point, global::Geometry.Vector2D hint)
		{
			if (kWTn)
			{
				global::Geometry.Vector2D chord = VWT5 - kWTe;
				global::Geometry.Vector2D offset = point - kWTe;
				// chord * offset yields a scalar here, divided by |chord|². As a dot product, a
				// point 3 units along chord (10, 0) gives 0.3.
				double projection = chord * offset / chord.LengthSquared();
				return smnq(point, projection, 0.5);
			}
			if (!hint.IsZero())
			{
				// These solvers get no PTJn call, unlike the cached ones in EnsurePolynomials.
				Solvers.QuadraticSolver xFinder = new Solvers.QuadraticSolver(rmnr);
				xFinder.Solve();
				Solvers.QuadraticSolver yFinder = new Solvers.QuadraticSolver(dmnp);
				yFinder.Solve();
				// Roots of x′ and y′ within 0.1 of each other are averaged into one candidate
				// where both derivatives nearly vanish together. Example: 0.52 and 0.48 give 0.5.
				List<double> shared = new List<double>();
				foreach (double xRoot in xFinder.pTJp())
				{
					foreach (double yRoot in yFinder.pTJp())
					{
						double difference = xRoot - yRoot;
						if (difference > -0.1 && difference < 0.1)
						{
							shared.Add((xRoot + yRoot) / 2.0);
						}
					}
				}
				double best = double.NaN;
				double bestDistance = double.NaN;
				// Maps a candidate through smnq and keeps whichever result's curve point is
				// nearest to point in Manhattan distance; the first call seeds best.
				void Consider(double parameter)
				{
					if (global::Shared.Numerics.NumberExtensions.IsNaN(best))
					{
						best = smnq(point, parameter, 0.5);
						bestDistance = (XCxR(best) - point).ManhattanLength();
					}
					else
					{
						double candidate = smnq(point, parameter, 0.5);
						double distance = (XCxR(candidate) - point).ManhattanLength();
						if (distance < bestDistance)
						{
							best = candidate;
							bestDistance = distance;
						}
					}
				}
				foreach (double parameter in shared)
				{
					Consider(parameter);
				}
				// A result from the shared roots is returned at once; otherwise every root of x′,
				// then of y′, is tried. With no roots at all, NaN comes back.
				if (!global::Shared.Numerics.NumberExtensions.IsNaN(best))
				{
					return best;
				}
				foreach (double parameter in xFinder.pTJp())
				{
					Consider(parameter);
				}
				foreach (double parameter in yFinder.pTJp())
				{
					Consider(parameter);
				}
				return best;
			}
			List<double> candidates;
			List<double> matching;
			// Each branch keeps the roots where the derivative's sign (read as > 0) agrees with
			// the hint component's sign (read the same way).
			if (global::Shared.Numerics.NumberExtensions.IsZero(hint.X, 1E-05))
			{
				Solvers.QuadraticSolver finder = new Solvers.QuadraticSolver(rmnr);
				finder.Solve();
				matching = new List<double>();
				candidates = finder.pTJp().ToList();
				foreach (double root in candidates)
				{
					if (!((rmnr.Evaluate(root) > 0.0) ^ (hint.X > 0.0)))
					{
						matching.Add(root);
					}
				}
			}
			else if (global::Shared.Numerics.NumberExtensions.IsZero(hint.Y, 1E-05))
			{
				Solvers.QuadraticSolver finder = new Solvers.QuadraticSolver(dmnp);
				finder.Solve();
				matching = new List<double>();
				candidates = finder.pTJp().ToList();
				foreach (double root in candidates)
				{
					if (!((dmnp.Evaluate(root) > 0.0) ^ (hint.Y > 0.0)))
					{
						matching.Add(root);
					}
				}
			}
			else
			{
				// Roots of hint.Y·x′ − hint.X·y′ are where the tangent is parallel to hint. The
				// filter keeps those where x′ and y′ carry hint's signs, i.e. the tangent points
				// the same way, not opposite.
				Solvers.QuadraticSolver finder = new Solvers.QuadraticSolver(rmnr.Scale(hint.Y).Minus(dmnp.Scale(hint.X)));
				finder.Solve();
				candidates = finder.pTJp().ToList();
				matching = candidates.Where(root => !((rmnr.Evaluate(root) > 0.0) ^ (hint.X > 0.0)) && ((dmnp.Evaluate(root) > 0.0) == (hint.Y > 0.0))).ToList();
			}
			// One match is refined and returned. Otherwise the first two candidates are refined
			// and Qmrw on their offsets from point decides, so at least two roots are needed.
			if (matching.Count == 1)
			{
				return smnq(point, matching[0], 0.5);
			}
			double first = smnq(point, candidates[0], 0.5);
			double second = smnq(point, candidates[1], 0.5);
			global::Geometry.Vector2D firstPoint = XCxR(first);
			global::Geometry.Vector2D secondPoint = XCxR(second);
			if (!exQj.dxQC.Qmrw(firstPoint - point, secondPoint - point))
			{
				return second;
			}
			return first;
		}

		/// <summary>
		/// Unit scales and granularity 1E-05; a null from ClosestInterval makes the member access
		/// throw.
		/// </summary>
		internal double AmnO(global::Geometry.Vector2D point)
		{
			return ClosestInterval(point, 1.0, 1.0, 1E-05).AmY0;
		}

		/// <summary>
		/// Parameter of a point taken to lie on the curve. Exact endpoints are checked first, then
		/// roots of x(t) = px, then of y(t) = py. A root counts only when XCxR at it passes Im6z
		/// against point with 0.01; AmnO is the last resort.
		/// </summary>
		internal double YmnR(global::Geometry.Vector2D point)
		{
			bool zeroWidth = false;
			bool zeroHeight = false;
			if (point == kWTe)
			{
				return 0.0;
			}
			if (point == VWT5)
			{
				return 1.0;
			}
			// On a straight segment with zero width or height, that coordinate is constant, so its
			// root equation holds everywhere or nowhere and says nothing. That axis is skipped,
			// and if both are flat, AmnO decides directly.
			if (kWTn)
			{
				gxqi.Qxqy bounds = VCxa();
				zeroWidth = global::Shared.Numerics.NumberExtensions.IsNear(bounds.Width, 0.0, 1E-05);
				zeroHeight = global::Shared.Numerics.NumberExtensions.IsNear(bounds.Height, 0.0, 1E-05);
			}
			if (!zeroWidth)
			{
				cUz.mUm xRoots = new cUz.mUm(ymnY.Minus(point.X), 1E-05);
				xRoots.PTJn(0.0, 1.0);
				xRoots.jTus();
				foreach (double parameter in xRoots.pTJp().Where(p => exQj.dxQC.Im6z(point, XCxR(p), 0.01)))
				{
					return parameter;
				}
				// Flat in y but not in x: the y roots are equally uninformative, so the closest
				// interval decides.
				if (zeroHeight)
				{
					return AmnO(point);
				}
			}
			else if (zeroHeight)
			{
				return AmnO(point);
			}
			cUz.mUm yRoots = new cUz.mUm(emn6.Minus(point.Y), 1E-05);
			yRoots.PTJn(0.0, 1.0);
			yRoots.jTus();
			foreach (double parameter in yRoots.pTJp().Where(p => exQj.dxQC.Im6z(point, XCxR(p), 0.01)))
			{
				return parameter;
			}
			return AmnO(point);
		}

		/// <summary>
		/// Parameters where the curve meets the line through start and end. With dx non-zero, roots
		/// of y(t) − sy − (dy/dx)(x(t) − sx) lie on that line; for start (0, 0) and end (2, 1) that
		/// is y(t) − 0.5·x(t). Each root is kept only if x(t) − sx passes vTJS with 0 and dx.
		/// Otherwise x and y swap roles, which needs dy non-zero.
		/// </summary>
		public List<double> Emnx(global::Geometry.Vector2D start, global::Geometry.Vector2D end)
		{
			double dx = end.X - start.X;
			double dy = end.Y - start.Y;
			List<double> result = new List<double>();
			if (ymnY == null || emn6 == null)
			{
				return result;
			}
			if (!global::Shared.Numerics.NumberExtensions.IsZero(dx, 1E-05))
			{
				Numerics.Polynomial xOffset = ymnY.Minus(start.X);
				dgH.ngd solver = new dgH.ngd(emn6.Minus(start.Y).Minus(xOffset.Scale(dy / dx)));
				solver.PTJn(0.0, 1.0);
				solver.MTug();
				foreach (double root in solver.UTJA())
				{
					if (oUw.fUn.vTJS(xOffset.Evaluate(root), 0.0, dx))
					{
						result.Add(root);
					}
				}
			}
			else
			{
				Numerics.Polynomial yOffset = emn6.Minus(start.Y);
				dgH.ngd solver = new dgH.ngd(ymnY.Minus(start.X).Minus(yOffset.Scale(dx / dy)));
				solver.PTJn(0.0, 1.0);
				solver.MTug();
				foreach (double root in solver.UTJA())
				{
					if (oUw.fUn.vTJS(yOffset.Evaluate(root), 0.0, dy))
					{
						result.Add(root);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True as soon as one interval's amUA check passes, since Any stops there.
		/// </summary>
		public bool kmna(global::Geometry.Vector2D point, double xScale, double yScale, double threshold)
		{
			return TmnT().Any(x => x.amUA(point, xScale, yScale, threshold));
		}

		/// <summary>
		/// Detects whether two Bézier segments overlap along a stretch. Endpoints of each are
		/// projected onto the other, and at least two matched pairs are needed. Both curves are
		/// then cut at the matched points, and the second pieces' wChI and QChL corners must agree
		/// within tolerance. Success returns this segment's two points, then the other's, and
		/// writes sameDirection; failure returns an empty array and leaves it untouched.
		/// </summary>
		internal override Bxqr.AxqI[] FCxU(lxqe.mxqK other, double tolerance, ref bool sameDirection)
		{
			List<Bxqr.AxqI[]> overlaps = new List<Bxqr.AxqI[]>();
			if (other.hChM() != PathDataType.Bezier)
			{
				return new Bxqr.AxqI[0];
			}
			xxAf otherCurve = other as xxAf;
			double toleranceSquared = tolerance * tolerance;
			bool startOnOther = false;
			bool endOnOther = false;
			bool otherStartOnThis = false;
			bool otherEndOnThis = false;
			global::Geometry.Vector2D startTangent = xCxM(0.0);
			global::Geometry.Vector2D endTangent = xCxM(1.0);
			global::Geometry.Vector2D otherStartTangent = other.xCxM(0.0);
			global::Geometry.Vector2D otherEndTangent = other.xCxM(1.0);
			global::Geometry.Vector2D chord = VWT5 - kWTe;
			// 1% of the Manhattan chord length, clamped to [0.0001, 0.01]: 0.5 gives 0.005, 5
			// gives 0.01, 0.001 gives 0.0001. Each value goes to the MatchEndpoint calls that
			// project onto the segment it was measured from.
			double ownTolerance = Math.Max(Math.Min(chord.ManhattanLength() / 100.0, 0.01), 0.0001);
			chord = other.VWT5 - other.kWTe;
			double otherTolerance = Math.Max(Math.Min(chord.ManhattanLength() / 100.0, 0.01), 0.0001);
			// tolerance is reused as the projection granularity and its square as the cutoff for
			// pmYy. The other's endpoints are tried only when fewer than two pairs were found and
			// that endpoint was not already snapped.
			Bxqr.AxqI[] overlap = MatchEndpoint(this, otherCurve, otherTolerance, tolerance, toleranceSquared, startTangent, true, true, ref startOnOther, ref otherStartOnThis, ref otherEndOnThis);
			if (overlap != null)
			{
				overlaps.Add(overlap);
			}
			overlap = MatchEndpoint(this, otherCurve, otherTolerance, tolerance, toleranceSquared, endTangent, false, true, ref endOnOther, ref otherStartOnThis, ref otherEndOnThis);
			if (overlap != null)
			{
				overlaps.Add(overlap);
			}
			if (overlaps.Count < 2)
			{
				if (!otherStartOnThis)
				{
					overlap = MatchEndpoint(otherCurve, this, ownTolerance, tolerance, toleranceSquared, otherStartTangent, true, false, ref otherStartOnThis, ref startOnOther, ref endOnOther);
					if (overlap != null)
					{
						overlaps.Add(overlap);
					}
				}
				if (!otherEndOnThis)
				{
					overlap = MatchEndpoint(otherCurve, this, ownTolerance, tolerance, toleranceSquared, otherEndTangent, false, false, ref otherEndOnThis, ref startOnOther, ref endOnOther);
					if (overlap != null)
					{
						overlaps.Add(overlap);
					}
				}
			}
			// VWTZ, given the four flags and the pairs, must return at least 2.
			if (lxqe.mxqK.VWTZ(startOnOther, endOnOther, otherStartOnThis, otherEndOnThis, overlaps) < 2)
			{
				return new Bxqr.AxqI[0];
			}
			if (overlaps.Count < 2)
			{
				return new Bxqr.AxqI[0];
			}
			lxqe.mxqK.LWTC(overlaps, out Bxqr.AxqI thisFirst, out Bxqr.AxqI thisSecond, out Bxqr.AxqI otherFirst, out Bxqr.AxqI otherSecond, out bool thisForward, out bool otherForward);
			IEnumerable<lxqe.mxqK> thisPieces = SWT7(new List<global::Geometry.Vector2D> { thisFirst.cW0v, thisSecond.cW0v }, new List<double> { thisFirst.BW00, thisSecond.BW00 }, 0.5);
			IEnumerable<lxqe.mxqK> otherPieces = other.SWT7(new List<global::Geometry.Vector2D> { otherFirst.cW0v, otherSecond.cW0v }, new List<double> { otherFirst.BW00, otherSecond.BW00 }, 0.5);
			gxqi.Qxqy thisBounds = thisPieces.ToList()[1].VCxa();
			gxqi.Qxqy otherBounds = otherPieces.ToList()[1].VCxa();
			if (!exQj.dxQC.Im6z(thisBounds.wChI(), otherBounds.wChI(), tolerance))
			{
				return new Bxqr.AxqI[0];
			}
			if (!exQj.dxQC.Im6z(thisBounds.QChL(), otherBounds.QChL(), tolerance))
			{
				return new Bxqr.AxqI[0];
			}
			sameDirection = thisForward == otherForward;
			return new Bxqr.AxqI[] { thisFirst, thisSecond, otherFirst, otherSecond };
		}

		/// <summary>
		/// Projects one endpoint of curve onto other's intervals. Among those with pmYy under
		/// distanceThreshold, it picks the interval whose tangent deviates least from tangent by
		/// |ParallelDeviation|. Returns null if none is near; otherwise sets found. With
		/// curveFirst, other's point snaps to its start (parameter &lt; 0.1) or end (&gt; 0.9)
		/// within endpointTolerance. FCxU's own segment always comes first in the pair.
		/// </summary>
		private static Bxqr.AxqI[] MatchEndpoint(xxAf curve, xxAf other, double endpointTolerance, double granularity, double distanceThreshold, global::Geometry.Vector2D tangent, bool atStart, bool curveFirst, ref bool found, ref bool otherStartMatched, ref bool otherEndMatched)
		{
			global::Geometry.Vector2D endpoint;
			double endpointParameter;
			if (atStart)
			{
				endpoint = curve.kWTe;
				endpointParameter = 0.0;
			}
			else
			{
				endpoint = curve.VWT5;
				endpointParameter = 1.0;
			}
			List<GxQs.jxAz> near = other.ProjectIntervals(endpoint, 1.0, 1.0, granularity).Where(x => x.pmYy < distanceThreshold).ToList();
			if (!near.Any())
			{
				return null;
			}
			GxQs.jxAz best = near[0];
			// The first near interval is kept unless a later one has a strictly smaller deviation
			// below 2.
			double bestCross = 2.0;
			foreach (GxQs.jxAz interval in near)
			{
				double cross = Math.Abs(tangent.ParallelDeviation(other.xCxM(interval.AmY0)));
				if (cross < bestCross)
				{
					bestCross = cross;
					best = interval;
				}
			}
			found = true;
			global::Geometry.Vector2D otherPoint = best.NmYh;
			double otherParameter = best.AmY0;
			if (curveFirst)
			{
				if (best.AmY0 < 0.1 && exQj.dxQC.Im6z(endpoint, other.kWTe, endpointTolerance))
				{
					otherStartMatched = true;
					otherPoint = other.kWTe;
					otherParameter = 0.0;
				}
				if (best.AmY0 > 0.9 && exQj.dxQC.Im6z(endpoint, other.VWT5, endpointTolerance))
				{
					otherEndMatched = true;
					otherPoint = other.VWT5;
					otherParameter = 1.0;
				}
				return new Bxqr.AxqI[]
				{
					new Bxqr.AxqI(curve, endpointParameter, endpoint),
					new Bxqr.AxqI(other, otherParameter, otherPoint)
				};
			}
			return new Bxqr.AxqI[]
			{
				new Bxqr.AxqI(other, otherParameter, otherPoint),
				new Bxqr.AxqI(curve, endpointParameter, endpoint)
			};
		}

		/// <summary>
		/// Crossings of this curve with other as point pairs, found by cmUV interval by interval.
		/// Curves whose bounds fail RWMn return an empty list at once. Tolerance is 1E-06 when
		/// precise, else 0.001.
		/// </summary>
		public List<Bxqr.AxqI[]> Dmng(xxAf other, bool precise)
		{
			List<Bxqr.AxqI[]> intersections = new List<Bxqr.AxqI[]>();
			gxqi.Qxqy bounds = VCxa();
			gxqi.Qxqy otherBounds = other.VCxa();
			if (!bounds.RWMn(otherBounds))
			{
				return intersections;
			}
			double tolerance = precise ? 1E-06 : 0.001;
			bool selfIntersection = ReferenceEquals(this, other);
			GxQs.jxAz[] ownIntervals = TmnT().ToArray();
			GxQs.jxAz[] otherIntervals = other.TmnT().ToArray();
			for (int i = 0; i < ownIntervals.Length; i++)
			{
				for (int j = 0; j < otherIntervals.Length; j++)
				{
					// Against itself, each pair of different intervals is checked once (i > j).
					// Hits within 0.1 in parameter are dropped, which removes the shared end of
					// neighbouring intervals.
					if (selfIntersection && i <= j)
					{
						continue;
					}
					foreach (GxQs.jxAz[] pair in GxQs.jxAz.cmUV(ownIntervals[i], otherIntervals[j], tolerance))
					{
						double gap = pair[0].AmY0 - pair[1].AmY0;
						if (gap > 0.1 || gap < -0.1 || !selfIntersection)
						{
							intersections.Add(new Bxqr.AxqI[]
							{
								new Bxqr.AxqI(pair[0]),
								new Bxqr.AxqI(pair[1])
							});
						}
					}
				}
			}
			return intersections;
		}

		/// <summary>
		/// Parameter where x(t) equals x, via FindRoot on x(t) − x; Lmnk does the same for y.
		/// </summary>
		internal double VmnP(double x, double tolerance, double t0 = 0.0, double t1 = 1.0)
		{
			Numerics.Polynomial offset = ymnY.Minus(x);
			return FindRoot(tolerance, t0, t1, offset);
		}

		internal double Lmnk(double y, double tolerance, double t0 = 0.0, double t1 = 1.0)
		{
			Numerics.Polynomial offset = emn6.Minus(y);
			return FindRoot(tolerance, t0, t1, offset);
		}

		/// <summary>
		/// Returns the first root reported after PTJn(t0, t1). If there is none, it returns an end
		/// whose value is within 1E-05 of zero, t0 before t1, and otherwise NaN.
		/// </summary>
		private static double FindRoot(double tolerance, double t0, double t1, Numerics.Polynomial polynomial)
		{
			cUz.mUm rootFinder = new cUz.mUm(polynomial, tolerance);
			rootFinder.PTJn(t0, t1);
			rootFinder.jTus();
			List<double> roots = rootFinder.pTJp().ToList();
			if (roots.Any())
			{
				return roots.First();
			}
			if (global::Shared.Numerics.NumberExtensions.IsZero(polynomial.Evaluate(t0), 1E-05))
			{
				return t0;
			}
			if (global::Shared.Numerics.NumberExtensions.IsZero(polynomial.Evaluate(t1), 1E-05))
			{
				return t1;
			}
			return double.NaN;
		}

		/// <summary>
		/// Flatness estimate in squared units. Per axis it takes the larger of (3P1 − 2P0 − P3)²
		/// and (3P2 − 2P3 − P0)², sums the two axes and divides by 16. Example: P0 (0, 0), P1 (0,
		/// 3), P2 (3, 3), P3 (3, 0) give 9 + 81 = 90, so 5.625. Lines give 0.
		/// </summary>
		private double FlatnessEstimate()
		{
			if (kWTn)
			{
				return 0.0;
			}
			double startX = 3.0 * GmnU.X - 2.0 * kWTe.X - VWT5.X;
			startX *= startX;
			double startY = 3.0 * GmnU.Y - 2.0 * kWTe.Y - VWT5.Y;
			startY *= startY;
			double endX = 3.0 * Imnn.X - 2.0 * VWT5.X - kWTe.X;
			endX *= endX;
			double endY = 3.0 * Imnn.Y - 2.0 * VWT5.Y - kWTe.Y;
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
		/// One line or circular arc standing in for the whole segment. A line is used for straight
		/// segments, when the radius at t = 0.5 exceeds 20000, or when CmnQ gives NaN. Otherwise
		/// the arc is built from both endpoints, the centre and that radius. The sign of the ^
		/// product of radius vector and midpoint tangent sets the last argument.
		/// </summary>
		internal Oxq5.Axqg PmnK()
		{
			if (kWTn)
			{
				return new NxqP.txql(kWTe, VWT5);
			}
			double radius = amnG(0.5);
			if (radius > 20000.0)
			{
				return new NxqP.txql(kWTe, VWT5);
			}
			global::Geometry.Vector2D center = CmnQ(radius);
			if (center.IsNaN())
			{
				return new NxqP.txql(kWTe, VWT5);
			}
			double turn = (XCxR(0.5) - center) ^ xCxM(0.5);
			return new Kxq3.kxqV(kWTe, VWT5, center, radius, turn < 0.0);
		}

		/// <summary>
		/// Centre of the circle of this radius through both endpoints. It sits on the chord's
		/// perpendicular bisector at height √(r² − (c/2)²), on the side opposite the curve's
		/// midpoint; scale·|normal| equals that height. Example: chord 6 with r = 5 gives height 4.
		/// When r &lt; c/2, the square root and the centre are NaN.
		/// </summary>
		protected global::Geometry.Vector2D CmnQ(double radius)
		{
			global::Geometry.Vector2D midCurve = XCxR(0.5);
			global::Geometry.Vector2D midChord = exQj.dxQC.hmr4(kWTe, VWT5, 0.5);
			global::Geometry.Vector2D chord = VWT5 - kWTe;
			global::Geometry.Vector2D normal = chord.Perpendicular(true);
			// Positive when the curve's midpoint lies on normal's side of the chord, so the centre
			// goes the other way.
			double side = (midCurve - midChord) * normal;
			double heightSquared = radius * radius - chord.LengthSquared() / 4.0;
			double normalSquared = normal.LengthSquared();
			double scale = Math.Sqrt(heightSquared / normalSquared);
			if (side > 0.0)
			{
				return new global::Geometry.Vector2D(midChord.X - scale * normal.X, midChord.Y - scale * normal.Y);
			}
			return new global::Geometry.Vector2D(midChord.X + scale * normal.X, midChord.Y + scale * normal.Y);
		}

		/// <summary>
		/// Radius of curvature |(x′² + y′²)^1.5 / (x′y″ − y′x″)|. Example: x′ = 1, y′ = 0, x″ = 0,
		/// y″ = 2 give 0.5. A zero cross term gives infinity, or NaN when the speed is zero too.
		/// </summary>
		internal double amnG(double t)
		{
			EnsurePolynomials();
			Numerics.Polynomial ySecond = dmnp.Derivative();
			Numerics.Polynomial xSecond = rmnr.Derivative();
			double dx = rmnr.Evaluate(t);
			double dy = dmnp.Evaluate(t);
			double ddx = xSecond.Evaluate(t);
			double ddy = ySecond.Evaluate(t);
			double numerator = Math.Pow(dx * dx + dy * dy, 1.5);
			double denominator = dx * ddy - dy * ddx;
			return Math.Abs(numerator / denominator);
		}

		private double ApproximationError(lxqe.mxqK approximation)
		{
			if (approximation.hChM() == PathDataType.Line)
			{
				return FlatnessEstimate();
			}
			Kxq3.kxqV arc = (Kxq3.kxqV)approximation;
			Bxqr.AxqI[] extremes = WmnB(arc.IW07, 0.0001);
			global::Geometry.Vector2D offset = extremes[0].cW0v - arc.IW07;
			double nearest = offset.Length();
			offset = extremes[1].cW0v - arc.IW07;
			double farthest = offset.Length();
			double inside = arc.sW0o - nearest;
			double outside = farthest - arc.sW0o;
			double error = outside > inside ? outside : inside;
			return error * error;
		}

		/// <summary>
		/// True when the segment collapses to a point within tolerance: the endpoints match, and
		/// for curves each handle also matches its neighbouring endpoint.
		/// </summary>
		public override bool SCxS(double tolerance)
		{
			if (!exQj.dxQC.Im6z(VWT5, kWTe, tolerance))
			{
				return false;
			}
			if (kWTn)
			{
				return true;
			}
			if (!exQj.dxQC.Im6z(VWT5, Imnn, tolerance))
			{
				return false;
			}
			return exQj.dxQC.Im6z(kWTe, GmnU, tolerance);
		}

		/// <summary>
		/// Length is the sum of these chords, qmYM − NmYh, over the cached intervals.
		/// </summary>
		private List<double> SegmentLengths()
		{
			return TmnT()
				.Select(interval => interval.qmYM - interval.NmYh)
				.Select(segment => segment.Length())
				.ToList();
		}

		internal override double Length()
		{
			return SegmentLengths().Sum();
		}

		/// <summary>
		/// Bounds aligned with the chord. The curve is rotated about the chord midpoint with sine
		/// −cy/|c| and cosine cx/|c|. The rotated bounds win unless the axis-aligned bounds have a
		/// smaller pWy1 or the chord is near zero, in which case angle 0 is returned. The chosen
		/// box is shifted so its centre lands where umr9 puts it.
		/// </summary>
		public SxqS.SxqM pmnl()
		{
			if (SCxS(0.0001))
			{
				// Collapses within 0.0001 get the LWyF bounds and angle 0.
				return new SxqS.SxqM(gxqi.Qxqy.LWyF, 0.0);
			}
			global::Geometry.Vector2D chord = VWT5 - kWTe;
			global::Geometry.Vector2D middle = (kWTe + VWT5) * 0.5;
			double length = chord.Length();
			double sine = -chord.Y / length;
			double cosine = chord.X / length;
			global::Geometry.AffineTransform rotation = global::Geometry.Vector2D.CreateRotation(middle, sine, cosine);
			global::Geometry.Vector2D rotatedStart = rotation * kWTe;
			global::Geometry.Vector2D rotatedEnd = rotation * VWT5;
			if (kWTn)
			{
				gxqi.Qxqy flat = new gxqi.Qxqy(rotatedStart, rotatedEnd.X - rotatedStart.X, 0.0);
				return new SxqS.SxqM(flat.lWMF(true), cosine, -sine);
			}
			xxAf rotated = new xxAf(rotatedStart, rotation * GmnU, rotation * Imnn, rotatedEnd, 0);
			gxqi.Qxqy rotatedBounds = (global::Shared.Numerics.NumberExtensions.IsZero(sine, 1E-05) || global::Shared.Numerics.NumberExtensions.IsZero(cosine, 1E-05)) ? rotated.VCxa().lWMF(true) : rotated.VCxa();
			gxqi.Qxqy bounds = VCxa().lWMF(true);
			if (bounds.pWy1() < rotatedBounds.pWy1() || global::Shared.Numerics.NumberExtensions.IsZero(length, 1E-05))
			{
				return new SxqS.SxqM(bounds, 0.0);
			}
			global::Geometry.Vector2D center = exQj.dxQC.umr9(rotatedBounds.Center, middle, -sine, cosine);
			return new SxqS.SxqM(rotatedBounds + (center - rotatedBounds.Center), chord.X, chord.Y);
		}

		/// <summary>
		/// ratio is |end − start| / |through − start|, which is infinite when through equals start.
		/// The point through + (end − through)/(ratio + 1), relative to start, is turned by
		/// Perpendicular(true). If that normal's squared length is under 10, the outputs are a
		/// third of through − start and of end − start. Otherwise each is normal·(0.56/|normal|²)
		/// times normal's product with those vectors.
		/// </summary>
		public static void GmnZ(global::Geometry.Vector2D start, global::Geometry.Vector2D through, global::Geometry.Vector2D end, out global::Geometry.Vector2D control1, out global::Geometry.Vector2D control2)
		{
			global::Geometry.Vector2D second = end - through;
			global::Geometry.Vector2D first = through - start;
			global::Geometry.Vector2D whole = end - start;
			double firstLengthSquared = first.LengthSquared();
			double ratio = Math.Sqrt(whole.LengthSquared() / firstLengthSquared);
			global::Geometry.Vector2D offset = second / (ratio + 1.0) + through - start;
			global::Geometry.Vector2D normal = offset.Perpendicular(true);
			double normalLengthSquared = normal.LengthSquared();
			if (normalLengthSquared < 10.0)
			{
				control1 = first / 3.0;
				control2 = whole / 3.0;
				return;
			}
			global::Geometry.Vector2D scale = normal * (0.56 / normalLengthSquared);
			control1 = scale * (normal * first);
			control2 = scale * (normal * whole);
		}

		/// <summary>
		/// True when start, end and every non-NaN handle share a y value by YEquals; Smnb does the
		/// same with XEquals.
		/// </summary>
		public bool kmnC()
		{
			if (!kWTe.YEquals(VWT5))
			{
				return false;
			}
			if (!GmnU.IsNaN() && !kWTe.YEquals(GmnU))
			{
				return false;
			}
			if (Imnn.IsNaN())
			{
				return true;
			}
			return kWTe.YEquals(Imnn);
		}

		public bool Smnb()
		{
			if (!kWTe.XEquals(VWT5))
			{
				return false;
			}
			if (!GmnU.IsNaN() && !kWTe.XEquals(GmnU))
			{
				return false;
			}
			if (Imnn.IsNaN())
			{
				return true;
			}
			return kWTe.XEquals(Imnn);
		}

		/// <summary>
		/// Splits at each point by halving the list. The split point is points[⌈n/2⌉ − 1], with
		/// earlier points going left and later points going right. Example: three points split at
		/// points[1], then at points[0] and points[2], giving four pieces. With parameters, smnq
		/// refines the split from its suggestion; without them, AmnO is used. A single point needs
		/// parameters non-null.
		/// </summary>
		internal IEnumerable<lxqe.mxqK> BmnD(List<global::Geometry.Vector2D> points, List<double> parameters = null, double tolerance = 0.5)
		{
			int count = points.Count;
			if (count == 1)
			{
				return Jmn8(parameters.First(), points.First(), tolerance);
			}
			if (count == 0)
			{
				return new xxAf[] { this };
			}
			int middle = (int)Math.Ceiling(count / 2.0);
			List<global::Geometry.Vector2D> leftPoints = points.GetRange(0, middle - 1);
			List<global::Geometry.Vector2D> rightPoints = points.GetRange(middle, count - middle);
			List<double> leftParameters = null;
			List<double> rightParameters = null;
			global::Geometry.Vector2D breakPoint = points[middle - 1];
			double breakParameter;
			if (parameters != null)
			{
				double suggestedBreakParam = parameters[middle - 1];
				breakParameter = smnq(breakPoint, suggestedBreakParam, tolerance);
				// The rescale uses the suggested break, not the refined one. With suggestion 0.5,
				// left 0.25 becomes 0.5 and right 0.75 becomes 0.5.
				leftParameters = parameters.GetRange(0, middle - 1).Select(x => Remap(0.0, suggestedBreakParam, x)).ToList();
				rightParameters = parameters.GetRange(middle, count - middle).Select(x => Remap(suggestedBreakParam, 1.0, x)).ToList();
			}
			else
			{
				breakParameter = AmnO(breakPoint);
			}
			// A NaN point means breakParameter is used unchanged. Children always get tolerance
			// 0.5, not the caller's.
			xxAf[] halves = Jmn8(breakParameter, global::Geometry.Vector2D.NaN, 0.5).ToArray();
			IEnumerable<lxqe.mxqK> left = halves[0].BmnD(leftPoints, leftParameters, 0.5);
			IEnumerable<lxqe.mxqK> right = halves[1].BmnD(rightPoints, rightParameters, 0.5);
			return left.Concat(right);
		}

		/// <summary>
		/// Piece between from and to. Near 0 and 1 a single split or a copy suffices; otherwise
		/// BmnD splits at both points and the middle of three pieces is returned. Example: from 0.2
		/// and to 0.6 split at 0.2, then the right half at (0.6 − 0.2)/(1 − 0.2) = 0.5.
		/// </summary>
		internal xxAf nmn7(double from, double to)
		{
			bool startsAtZero = global::Shared.Numerics.NumberExtensions.IsZero(from, 1E-05);
			bool endsAtOne = global::Shared.Numerics.NumberExtensions.IsOne(to, 1E-05);
			if (startsAtZero)
			{
				if (!endsAtOne)
				{
					return Jmn8(to, XCxR(to), 0.5).First();
				}
				return nmnt();
			}
			if (endsAtOne)
			{
				return Jmn8(from, XCxR(from), 0.5).Last();
			}
			List<global::Geometry.Vector2D> points = new List<global::Geometry.Vector2D> { XCxR(from), XCxR(to) };
			List<double> parameters = new List<double> { from, to };
			return (xxAf)BmnD(points, parameters, 0.5).ToList()[1];
		}

		/// <summary>
		/// Maps value from [start, end] to [0, 1]: start 0.2, end 0.6, value 0.4 give 0.5. A range
		/// within 1E-05 returns start instead of dividing by almost zero.
		/// </summary>
		private double Remap(double start, double end, double value)
		{
			if (global::Shared.Numerics.NumberExtensions.IsNear(start, end, 1E-05))
			{
				return start;
			}
			return (value - start) / (end - start);
		}

		/// <summary>
		/// Splits at t with three rounds of linear interpolation. Example at t = 0.5 with P0 (0,
		/// 0), P1 (0, 2), P2 (2, 2), P3 (2, 0): a1 (0, 1), b1 (1, 2), c1 (2, 1), a2 (0.5, 1.5), b2
		/// (1.5, 1.5), split (1, 1.5). A point that is not NaN first turns t into smnq(point, t,
		/// tolerance).
		/// </summary>
		public IEnumerable<xxAf> Jmn8(double t, global::Geometry.Vector2D point, double tolerance = 0.5)
		{
			if (!point.IsNaN())
			{
				t = smnq(point, t, tolerance);
			}
			global::Geometry.Vector2D a1 = kWTe + (GmnU - kWTe) * t;
			global::Geometry.Vector2D b1 = GmnU + (Imnn - GmnU) * t;
			global::Geometry.Vector2D c1 = Imnn + (VWT5 - Imnn) * t;
			global::Geometry.Vector2D a2 = a1 + (b1 - a1) * t;
			global::Geometry.Vector2D b2 = b1 + (c1 - b1) * t;
			global::Geometry.Vector2D split = a2 + (b2 - a2) * t;
			// For a line, the handles equal the endpoints, so split lies on the chord at fraction
			// 3t² − 2t³ rather than t; t = 0.25 gives 0.15625. Both halves are rebuilt as lines.
			if (kWTn)
			{
				xxAf firstLine = new xxAf(kWTe, split, wWTS);
				xxAf secondLine = new xxAf(split, VWT5, wWTS);
				firstLine.LmUt = secondLine.LmUt = LmUt;
				return new xxAf[] { firstLine, secondLine };
			}
			xxAf first = new xxAf(kWTe, a1, a2, split, wWTS);
			xxAf second = new xxAf(split, b2, c1, VWT5, wWTS);
			first.LmUt = second.LmUt = LmUt;
			return new xxAf[] { first, second };
		}

		internal IEnumerable<Oxq5.Axqg> Kmnd(double tolerance)
		{
			Oxq5.Axqg approximation = PmnK();
			if (ApproximationError(approximation) < tolerance * tolerance)
			{
				return new List<Oxq5.Axqg> { approximation };
			}
			List<xxAf> halves = Jmn8(0.5, global::Geometry.Vector2D.NaN, 0.5).ToList();
			IEnumerable<Oxq5.Axqg> first = halves.First().Kmnd(tolerance);
			IEnumerable<Oxq5.Axqg> second = halves.Last().Kmnd(tolerance);
			return first.Concat(second);
		}

		/// <summary>
		/// Same recursion as Kmnd, pairing each accepted piece with its starting direction.
		/// EnsurePolynomials runs first because zmSA does not build the polynomials.
		/// </summary>
		internal IEnumerable<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>> Umn9(double tolerance)
		{
			Oxq5.Axqg approximation = PmnK();
			if (ApproximationError(approximation) < tolerance * tolerance)
			{
				EnsurePolynomials();
				return new List<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>>
				{
					new ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>(approximation, zmSA(0.0))
				};
			}
			List<xxAf> halves = Jmn8(0.5, global::Geometry.Vector2D.NaN, 0.5).ToList();
			IEnumerable<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>> first = halves.First().Umn9(tolerance);
			IEnumerable<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>> second = halves.Last().Umn9(tolerance);
			return first.Concat(second);
		}

		/// <summary>
		/// Parameter at a straight-line distance, walking intervals from the start. Intervals whose
		/// chord is shorter than what is left are used up. In the first that isn't, a root of |B(t)
		/// − NmYh|² − left² in its range is returned. Example: distance 5 with chords 3 and 4 seeks
		/// 2 from the second interval's NmYh. If every interval is used up, NaN is returned and
		/// remaining becomes distance − left.
		/// </summary>
		internal double amnH(double distance, out double remaining)
		{
			double left = distance;
			remaining = double.NaN;
			foreach (GxQs.jxAz interval in TmnT())
			{
				double leftSquared = left * left;
				global::Geometry.Vector2D chord = interval.qmYM - interval.NmYh;
				double chordSquared = chord.LengthSquared();
				if (chordSquared < leftSquared)
				{
					left -= Math.Sqrt(chordSquared);
					continue;
				}
				Numerics.Polynomial yOffset = emn6.Minus(interval.NmYh.Y);
				Numerics.Polynomial xOffset = ymnY.Minus(interval.NmYh.X);
				cUz.mUm rootFinder = new cUz.mUm(xOffset.Multiply(xOffset).Plus(yOffset.Multiply(yOffset)).Minus(leftSquared), 1E-05);
				rootFinder.PTJn(interval.AmY0, interval.EmYv);
				rootFinder.jTus();
				return rootFinder.pTJp().First();
			}
			remaining = distance - left;
			return double.NaN;
		}

		/// <summary>
		/// Mirror of amnH from the end: chords are used up from the last interval, and distance is
		/// measured from each interval's qmYM.
		/// </summary>
		internal double mmnF(double distance, out double remaining)
		{
			double left = distance;
			remaining = double.NaN;
			List<GxQs.jxAz> all = TmnT();
			for (int index = all.Count - 1; index >= 0; index--)
			{
				double leftSquared = left * left;
				GxQs.jxAz interval = all[index];
				global::Geometry.Vector2D chord = interval.qmYM - interval.NmYh;
				double chordSquared = chord.LengthSquared();
				if (!(chordSquared < leftSquared))
				{
					Numerics.Polynomial yOffset = emn6.Minus(interval.qmYM.Y);
					Numerics.Polynomial xOffset = ymnY.Minus(interval.qmYM.X);
					cUz.mUm rootFinder = new cUz.mUm(xOffset.Multiply(xOffset).Plus(yOffset.Multiply(yOffset)).Minus(leftSquared), 1E-05);
					rootFinder.PTJn(interval.AmY0, interval.EmYv);
					rootFinder.jTus();
					return rootFinder.pTJp().First();
				}
				left -= Math.Sqrt(chordSquared);
			}
			remaining = distance - left;
			return double.NaN;
		}

		/// <summary>
		/// Joins each interval's ymU9 piece in order with Add; there is always at least one
		/// interval.
		/// </summary>
		internal override Gxa9.TxaE SCx5(global::Geometry.Vector2D origin)
		{
			Gxa9.TxaE shape = null;
			foreach (GxQs.jxAz interval in TmnT())
			{
				shape = shape == null ? interval.ymU9(origin) : shape.Add(interval.ymU9(origin));
			}
			return shape;
		}

		/// <summary>
		/// Builds the outline twice. On the interval holding parameter, the chord becomes a TxaE
		/// whose last flag is false in before and true in after; other intervals use ymU9 in both.
		/// An interval ending at parameter (within 1E-05) is first merged with the next. Example:
		/// (0, 0.4) and (0.4, 1) with parameter 0.4 merge into (0, 1).
		/// </summary>
		internal override void mCxF(global::Geometry.Vector2D origin, double parameter, out Gxa9.TxaE before, out Gxa9.TxaE after)
		{
			Gxa9.TxaE first = null;
			Gxa9.TxaE second = null;
			List<GxQs.jxAz> all = TmnT();
			int mergeIndex = -1;
			for (int j = 0; j < all.Count - 1; j++)
			{
				if (global::Shared.Numerics.NumberExtensions.IsNear(all[j].EmYv, parameter, 1E-05))
				{
					mergeIndex = j;
					break;
				}
			}
			if (mergeIndex >= 0)
			{
				GxQs.jxAz merged = new GxQs.jxAz(this, all[mergeIndex].AmY0, all[mergeIndex + 1].EmYv);
				all.RemoveRange(mergeIndex, 2);
				all.Insert(mergeIndex, merged);
			}
			foreach (GxQs.jxAz interval in all)
			{
				// The second test catches parameter exactly 1 on the last interval, which the
				// half-open test misses.
				if ((interval.AmY0 <= parameter && interval.EmYv > parameter) || (interval.EmYv == 1.0 && parameter == 1.0))
				{
					global::Geometry.Vector2D start = interval.NmYh - origin;
					global::Geometry.Vector2D end = interval.qmYM - origin;
					Gxa9.TxaE plain = new Gxa9.TxaE(start, end, false, false);
					Gxa9.TxaE marked = new Gxa9.TxaE(start, end, false, true);
					if (first == null)
					{
						first = plain;
						second = marked;
					}
					else
					{
						first = first.Add(plain);
						second = second.Add(marked);
					}
				}
				else
				{
					Gxa9.TxaE piece = interval.ymU9(origin);
					if (first == null)
					{
						first = piece;
						second = piece;
					}
					else
					{
						first = first.Add(piece);
						second = second.Add(piece);
					}
				}
			}
			before = first;
			after = second;
		}

		public override rxAc.PathData.PathDataItem HCxc()
		{
			if (kWTn)
			{
				return new rxAc.PathData.LineData(kWTe, VWT5);
			}
			rxAc.PathData.BezierData bezier = new rxAc.PathData.BezierData();
			bezier.ControlPoints = new global::Geometry.Vector2D[] { kWTe, GmnU, Imnn, VWT5 };
			bezier.EndsFigure = MmUw;
			return bezier;
		}

		/// <summary>
		/// The stored uWTf is returned while uWTf.jWyl() is false. Otherwise bounds come from the
		/// endpoints and the curve's values at the roots of x′ and y′, then get stored. Example: x
		/// controls 0, 2, 2, 0 give x = 6t − 6t² with x′ root 0.5, so x spans 0 to 1.5 though the
		/// handles reach 2.
		/// </summary>
		public override gxqi.Qxqy VCxa()
		{
			if (!uWTf.jWyl())
			{
				return uWTf;
			}
			if (GmnU.IsNaN() && Imnn.IsNaN())
			{
				return VWT5.RectTo(kWTe);
			}
			global::Geometry.Vector2D min = default(global::Geometry.Vector2D);
			global::Geometry.Vector2D max = default(global::Geometry.Vector2D);
			List<double> xs = tmne().pTJp().Select(p => XAt(p)).ToList();
			xs.Add(VWT5.X);
			xs.Add(kWTe.X);
			min.X = xs.Min();
			max.X = xs.Max();
			List<double> ys = ymnN().pTJp().Select(p => YAt(p)).ToList();
			ys.Add(VWT5.Y);
			ys.Add(kWTe.Y);
			min.Y = ys.Min();
			max.Y = ys.Max();
			uWTf = new gxqi.Qxqy(min, max.X - min.X, max.Y - min.Y);
			return uWTf;
		}

		/// <summary>
		/// Delegates to QmnV, so any object that is not an xxAf compares unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return QmnV(obj as xxAf);
		}

		/// <summary>
		/// Compares the four control points exactly and LmUt; kWTn is not compared.
		/// </summary>
		public bool QmnV(xxAf other)
		{
			if (other == null)
			{
				return false;
			}
			if (!(GmnU == other.GmnU))
			{
				return false;
			}
			if (!(kWTe == other.kWTe))
			{
				return false;
			}
			if (!(Imnn == other.Imnn))
			{
				return false;
			}
			if (!(VWT5 == other.VWT5))
			{
				return false;
			}
			return LmUt == other.LmUt;
		}

		/// <summary>
		/// Equal when both nested lists have the same shape and each curve matches its counterpart
		/// at the same position by QmnV.
		/// </summary>
		public static bool Xmn2(List<List<xxAf>> first, List<List<xxAf>> second)
		{
			if (first.Count != second.Count)
			{
				return false;
			}
			for (int i = 0; i < first.Count; i++)
			{
				List<xxAf> curves = first[i];
				List<xxAf> others = second[i];
				if (curves.Count != others.Count)
				{
					return false;
				}
				if (curves.Where((curve, j) => !curve.QmnV(others[j])).Any())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads ymnY without building it; VCxa calls it only after tmne, which does.
		/// </summary>
		private double XAt(double t)
		{
			return ymnY.Evaluate(t);
		}

		private double YAt(double t)
		{
			return emn6.Evaluate(t);
		}

		/// <summary>
		/// The crossings of this curve with the ray from point toward +X. With the three rays
		/// below (-X, +Y, -Y) these are the inside tests of the readable VectorShape (byzy): an
		/// even number of crossings, summed over a closed outline, puts the point outside.
		/// </summary>
		public List<Bxqr.AxqI[]> HsccH70(global::Geometry.Vector2D point)
		{
			return RayCrossings(point, new global::Geometry.Vector2D(1.0, 0.0));
		}

		/// <summary>The crossings with the ray from point toward -X.</summary>
		public List<Bxqr.AxqI[]> UJwLH70(global::Geometry.Vector2D point)
		{
			return RayCrossings(point, new global::Geometry.Vector2D(-1.0, 0.0));
		}

		/// <summary>The crossings with the ray from point toward +Y.</summary>
		public List<Bxqr.AxqI[]> KaJGH70(global::Geometry.Vector2D point)
		{
			return RayCrossings(point, new global::Geometry.Vector2D(0.0, 1.0));
		}

		/// <summary>The crossings with the ray from point toward -Y.</summary>
		public List<Bxqr.AxqI[]> AGuZH70(global::Geometry.Vector2D point)
		{
			return RayCrossings(point, new global::Geometry.Vector2D(0.0, -1.0));
		}

		/// <summary>
		/// The ray is a straight segment from point along the unit direction, long enough to pass
		/// the whole of this curve's bounds, so every crossing on that side is found.
		/// </summary>
		private List<Bxqr.AxqI[]> RayCrossings(global::Geometry.Vector2D point, global::Geometry.Vector2D direction)
		{
			gxqi.Qxqy bounds = VCxa();
			// The reach exceeds the farthest corner of the bounds. Example: point (0, 0), centre
			// (3, 4), width 2 and height 2 give 5 + 2 + 2 + 1 = 10. The ray is a straight xxAf,
			// and Dmng runs with the coarse 0.001 tolerance.
			double reach = (bounds.Center - point).Length() + bounds.Width + bounds.Height + 1.0;
			xxAf ray = new xxAf(point, point + direction * reach, wWTS);
			return Dmng(ray, false);
		}
	}
}
