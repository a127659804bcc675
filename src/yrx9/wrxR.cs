using System;
using System.Collections.Generic;
using System.Linq;
using prKE;
using vrx0;
using KU1 = global::MathUtilities.MathExtensions;
using PathSegment = global::ShapeGeometry.ShapePath.PathSegment;
using srxh = irxv.srxh;

namespace yrx9
{
	/// <summary>
	/// Base of the shape geometry builders: turns unit-space outlines into fill segments, closed
	/// outline runs and open stroke runs. Build B's twin of the readable Effects class.
	/// </summary>
	public class wrxR
	{
		/// <summary>Closed outline runs as path segments.</summary>
		public List<List<PathSegment>> rcqc;

		/// <summary>Closed outline runs as curves.</summary>
		public List<List<CrxQ>> ocqE;

		/// <summary>Open stroke runs as path segments.</summary>
		public List<List<PathSegment>> PcqI;

		/// <summary>Open stroke runs as curves.</summary>
		public List<List<CrxQ>> Tcqe;

		private DrxM.prxs fillRect;

		/// <summary>Inset of the stroke centre line.</summary>
		protected double Ccql;

		/// <summary>Inset of the fill edge.</summary>
		protected double fcqR;

		/// <summary>Offset of the outer border edge.</summary>
		protected double zcqi;

		/// <summary>Maps unit space onto the fill rect.</summary>
		protected NU7.LU5 bcq3;

		/// <summary>True when the fill outline is built.</summary>
		protected bool PcqS;

		/// <summary>True when the shape is too narrow and collapses to a vertical line.</summary>
		protected bool hcqJ;

		protected Quaratia.Platform.BoxModel fcq4;

		/// <summary>
		/// The fill rect.
		/// </summary>
		protected DrxM.prxs Mcgv()
		{
			return fillRect;
		}

		/// <summary>
		/// Closed polygon in fill coordinates; coincident neighbours give no line.
		/// </summary>
		protected List<CrxQ> Nc2H(List<srxh> points)
		{
			srxh previous = bcq3 * points.Last();
			List<CrxQ> lines = new List<CrxQ>();
			foreach (srxh current in points.Select(point => bcq3 * point))
			{
				if (!previous.Equals(current))
				{
					lines.Add(new BrxG.Trxq(previous, current));
				}
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// A width within 1e-5 of zero yields no strokes at all; otherwise each run drops segments
		/// that are degenerate at tolerance 0.01.
		/// </summary>
		public static List<List<PathSegment>> wc2h(IEnumerable<List<CrxQ>> strokeRuns, double width = 1.0)
		{
			if (!KU1.IsClose(width, 0.0, 1E-05))
			{
				return strokeRuns.Select(strokeRun => strokeRun.Where(segment => !segment.kFQR(0.01)).Select(segment => segment.xFQx()).ToList()).ToList();
			}
			return new List<List<PathSegment>>();
		}

		/// <summary>
		/// Keeps the first point and reverses the rest: [a, b, c, d] becomes [a, d, c, b].
		/// </summary>
		protected static IEnumerable<srxh> oc2o(List<srxh> points)
		{
			int count = points.Count;
			List<srxh> list = new List<srxh>(count);
			list.Add(points[0]);
			for (int index = count - 1; index > 0; index--)
			{
				list.Add(points[index]);
			}
			return list;
		}

		/// <summary>
		/// Points come in groups of three (anchor, control 1, control 2); each group becomes a cubic
		/// segment to the next anchor, and the last group closes back to point 0.
		/// </summary>
		protected static List<PathSegment> rc2K(NU7.LU5 matrix, IEnumerable<srxh> loop)
		{
			List<srxh> points = loop.Select(point => matrix * point).ToList();
			int last = points.Count - 3;
			List<PathSegment> path = new List<PathSegment>();
			for (int index = 0; index < last; index += 3)
			{
				AddBezier(points, index, index + 3, path);
			}
			AddBezier(points, last, 0, path);
			return path;
		}

		/// <summary>
		/// An undefined control collapses onto its anchor, which makes the segment straight. A
		/// segment is skipped only when all four of its points coincide.
		/// </summary>
		private static void AddBezier(List<srxh> points, int index, int next, List<PathSegment> path)
		{
			srxh start = points[index];
			srxh control1 = points[index + 1].Kcjm() ? start : points[index + 1];
			srxh control2 = points[index + 2].Kcjm() ? points[next] : points[index + 2];
			srxh end = points[next];
			if (!start.Equals(end) || !start.Equals(control1) || !control2.Equals(end))
			{
				global::ShapeGeometry.ShapePath.BezierSegment segment = new global::ShapeGeometry.ShapePath.BezierSegment();
				segment.ControlPoints = new srxh[] { start, control1, control2, end };
				path.Add(segment);
			}
		}

		/// <summary>
		/// Same walk as rc2K, but it produces curves instead of path segments.
		/// </summary>
		protected static List<CrxQ> Kc2Z(NU7.LU5 matrix, IEnumerable<srxh> loop)
		{
			List<srxh> points = loop.Select(point => matrix * point).ToList();
			int last = points.Count - 3;
			List<CrxQ> curves = new List<CrxQ>();
			for (int index = 0; index < last; index += 3)
			{
				AddBezierCurve(points, index, index + 3, curves);
			}
			AddBezierCurve(points, last, 0, curves);
			return curves;
		}

		private static void AddBezierCurve(List<srxh> points, int index, int next, List<CrxQ> curves)
		{
			srxh start = points[index];
			srxh control1 = points[index + 1].Kcjm() ? start : points[index + 1];
			srxh control2 = points[index + 2].Kcjm() ? points[next] : points[index + 2];
			srxh end = points[next];
			if (!start.Equals(end) || !start.Equals(control1) || !control2.Equals(end))
			{
				curves.Add(new LrK2.ErKC(start, control1, control2, end, 0));
			}
		}

		internal static List<List<frKT>> mcgu(IEnumerable<srxh> points)
		{
			return new List<List<frKT>> { frKT.anU3(points).ToList() };
		}

		/// <summary>
		/// Offsets every edge of the closed polygon by offset (scaled to unit space per axis) and
		/// returns where each offset edge meets the next; corner i joins edge i and edge i + 1.
		/// </summary>
		protected static Trxu.xrx6[] Lcgr(List<srxh> points, object bounds, double offset, bool outward)
		{
			srxh previous = points.Last();
			List<BrxG.Trxq> edges = new List<BrxG.Trxq>();
			foreach (srxh point in points)
			{
				edges.Add(new BrxG.Trxq(previous, point));
				previous = point;
			}
			// Example: offset 2 on 100 × 50 gives 0.02 horizontally and 0.04 vertically.
			double offsetX = offset / ((DrxM.prxs)bounds).Width;
			double offsetY = offset / ((DrxM.prxs)bounds).Height;
			List<BrxG.Trxq> offsetEdges = new List<BrxG.Trxq>();
			foreach (BrxG.Trxq edge in edges)
			{
				srxh start;
				srxh end;
				bcgj(edge, offsetX, offsetY, out start, out end, outward);
				offsetEdges.Add(new BrxG.Trxq(start, end));
			}
			BrxG.Trxq current = offsetEdges.First();
			Trxu.xrx6[] corners = new Trxu.xrx6[offsetEdges.Count];
			for (int index = 1; index < offsetEdges.Count; index++)
			{
				BrxG.Trxq nextEdge = offsetEdges[index];
				List<Trxu.xrx6[]> hits = current.MFWZ(nextEdge, true, true, false);
				if (hits.Any())
				{
					corners[index - 1] = hits[0][0];
				}
				current = nextEdge;
			}
			List<Trxu.xrx6[]> closing = current.MFWZ(offsetEdges.First(), true, true, false);
			if (closing.Any())
			{
				corners[offsetEdges.Count - 1] = closing[0][0];
			}
			return corners;
		}

		/// <summary>
		/// Shifts the line along its normal, scaled separately on each axis; the normal comes from
		/// a one-unit offset of the line.
		/// </summary>
		protected static void bcgj(object line, double scaleX, double scaleY, out srxh start, out srxh end, bool outward)
		{
			srxh normal = ((GrxU.urxJ)line).jFWb(1.0, outward).UcOj - ((CrxQ)line).UcOj;
			srxh shift = new srxh(scaleX * normal.X, scaleY * normal.Y);
			start = ((CrxQ)line).UcOj + shift;
			end = ((CrxQ)line).ucO7 + shift;
		}

		/// <summary>
		/// Y on the line through p1 and p2 at x = v: (0,0), (10,20) and 5 give 10. A near-vertical
		/// line (|dx| &lt; 1e-5) uses ratio ±1000, and an exactly zero dx gives p1.Y.
		/// </summary>
		protected static double Jcg7(srxh p1, srxh p2, double v)
		{
			double numerator = v - p1.X;
			double denominator = p2.X - p1.X;
			double ratio = KU1.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.Y + (p2.Y - p1.Y) * ratio;
		}

		/// <summary>
		/// X on the line through p1 and p2 at y = v.
		/// </summary>
		protected static double dcgG(srxh p1, srxh p2, double v)
		{
			double numerator = v - p1.Y;
			double denominator = p2.Y - p1.Y;
			double ratio = KU1.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.X + (p2.X - p1.X) * ratio;
		}

		/// <summary>
		/// The ratio as a fraction of the width, measured against the shorter side.
		/// </summary>
		protected static double VcgI(DrxM.prxs rect, double ratio)
		{
			if (rect.Width < rect.Height)
			{
				return ratio;
			}
			return ratio * rect.Height / rect.Width;
		}

		/// <summary>
		/// The ratio as a fraction of the height, measured against the shorter side.
		/// </summary>
		protected static double ucgE(DrxM.prxs rect, double ratio)
		{
			if (rect.Height < rect.Width)
			{
				return ratio;
			}
			return ratio * rect.Width / rect.Height;
		}

		/// <summary>Mirrors top to bottom.</summary>
		public static srxh Scgl(srxh point)
		{
			return new srxh(point.X, 1.0 - point.Y);
		}

		/// <summary>Mirrors left to right.</summary>
		public static srxh ocgR(srxh point)
		{
			return new srxh(1.0 - point.X, point.Y);
		}

		/// <summary>Turns half a revolution about the centre.</summary>
		protected static srxh Rcgi(srxh point)
		{
			return new srxh(1.0 - point.X, 1.0 - point.Y);
		}
	}
}
