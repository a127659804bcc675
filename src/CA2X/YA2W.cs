using System;
using System.Collections.Generic;
using System.Linq;
using AAfl;
using PathGeometry.Intersections;
using Utilities.Numerics;
using zAia;
using cAJU = global::PathGeometry.PathSegment;
using dAPE = global::Quaratia.Geometry.Vector2D;
using kVK3 = global::Geometry.Matrix;
using pA5n = global::Geometry.Rect;

namespace CA2X
{
	/// <summary>
	/// Base of the shape geometry builders: turns unit-space outlines into fill segments, closed
	/// outline runs and open stroke runs. Build A's twin of the readable Effects class.
	/// </summary>
	public partial class YA2W
	{
		/// <summary>Fill segments.</summary>
		public List<ShapePath.PathSegment> YAzB;

		/// <summary>Closed outline runs as path segments.</summary>
		public List<List<ShapePath.PathSegment>> yAz3;

		/// <summary>Closed outline runs as curves.</summary>
		public List<List<iA8Z.nA8X>> aAzE;

		/// <summary>Open stroke runs as path segments.</summary>
		public List<List<ShapePath.PathSegment>> wAzG;

		/// <summary>Open stroke runs as curves.</summary>
		public List<List<iA8Z.nA8X>> IAzw;

		private pA5n fillRect;

		/// <summary>Inset of the stroke centre line.</summary>
		protected double iAzm;

		/// <summary>Inset of the fill edge.</summary>
		protected double EAzh;

		/// <summary>Offset of the outer border edge.</summary>
		protected double eAzo;

		/// <summary>Maps unit space onto the fill rect; rebuilt whenever the fill rect is set.</summary>
		protected kVK3 wAzQ;

		/// <summary>Maps unit space onto the border rect.</summary>
		protected kVK3 TAzf;

		/// <summary>True when the fill outline is built.</summary>
		protected bool XAzv;

		/// <summary>True when the shape is too narrow and collapses to a vertical line.</summary>
		protected bool gAz0;

		protected Quaratia.Platform.BoxModel sAzW;

		public static readonly List<dAPE> mAzl = new List<dAPE>
		{
			new dAPE(0.0, 0.5),
			new dAPE(1.0, 0.5)
		};

		public static readonly List<dAPE> dAza = new List<dAPE>
		{
			new dAPE(0.5, 0.0),
			new dAPE(0.5, 1.0)
		};

		/// <summary>
		/// The fill rect. Set it through EAzI so that wAzQ is rebuilt.
		/// </summary>
		protected pA5n yAzV()
		{
			return fillRect;
		}

		protected void EAzI(pA5n value)
		{
			fillRect = value;
			wAzQ = fillRect.VFcL();
		}

		/// <summary>
		/// Open polyline in fill coordinates: N points give N - 1 lines, fewer than two give none.
		/// </summary>
		protected List<iA8Z.nA8X> QA2C(List<dAPE> points)
		{
			List<iA8Z.nA8X> lines = new List<iA8Z.nA8X>();
			if (points.Count < 2)
			{
				return lines;
			}
			dAPE previous = wAzQ * points.First();
			foreach (dAPE current in points.Skip(1).Select(point => wAzQ * point))
			{
				lines.Add(new hAJm.XAJd(previous, current));
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// Closed polygon in fill coordinates; coincident neighbours give no line.
		/// </summary>
		protected List<iA8Z.nA8X> VApr(List<dAPE> points)
		{
			dAPE previous = wAzQ * points.Last();
			List<iA8Z.nA8X> lines = new List<iA8Z.nA8X>();
			foreach (dAPE current in points.Select(point => wAzQ * point))
			{
				if (previous != current)
				{
					lines.Add(new hAJm.XAJd(previous, current));
				}
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// Closed polygon of plain corners in fill coordinates.
		/// </summary>
		protected List<PathAdjuster> DApx(IEnumerable<dAPE> points)
		{
			return points.Select(point => new PathAdjuster(wAzQ * point, true)).ToList();
		}

		/// <summary>
		/// A width within 1e-5 of zero yields no strokes at all; otherwise each run drops segments
		/// that are degenerate at tolerance 0.01.
		/// </summary>
		public static List<List<ShapePath.PathSegment>> jA2R(IEnumerable<List<iA8Z.nA8X>> strokeRuns, double width = 1.0)
		{
			if (!NumericExtensions.IsNear(width, 0.0, 1E-05))
			{
				return strokeRuns.Select(strokeRun => strokeRun.Where(segment => !segment.yFNE(0.01)).Select(segment => segment.cFNd()).ToList()).ToList();
			}
			return new List<List<ShapePath.PathSegment>>();
		}

		/// <summary>
		/// Keeps the first point and reverses the rest: [a, b, c, d] becomes [a, d, c, b].
		/// </summary>
		protected static IEnumerable<dAPE> bA26(List<dAPE> points)
		{
			int count = points.Count;
			List<dAPE> list = new List<dAPE>(count);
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
		protected static List<ShapePath.PathSegment> hA2P(kVK3 matrix, IEnumerable<dAPE> loop)
		{
			List<dAPE> points = loop.Select(point => matrix * point).ToList();
			int last = points.Count - 3;
			List<ShapePath.PathSegment> path = new List<ShapePath.PathSegment>();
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
		private static void AddBezier(List<dAPE> points, int index, int next, List<ShapePath.PathSegment> path)
		{
			dAPE control1 = points[index + 1].IsNaN ? points[index] : points[index + 1];
			dAPE control2 = points[index + 2].IsNaN ? points[next] : points[index + 2];
			AddBezier(points[index], control1, control2, points[next], path);
		}

		private static void AddBezier(dAPE start, dAPE control1, dAPE control2, dAPE end, List<ShapePath.PathSegment> path)
		{
			if (start != end || start != control1 || control2 != end)
			{
				ShapePath.BezierSegment segment = new ShapePath.BezierSegment();
				segment.ControlPoints = new dAPE[] { start, control1, control2, end };
				path.Add(segment);
			}
		}

		/// <summary>
		/// Same walk as hA2P, but it produces curves instead of path segments.
		/// </summary>
		protected static List<iA8Z.nA8X> UA28(kVK3 matrix, IEnumerable<dAPE> loop)
		{
			List<dAPE> points = loop.Select(point => matrix * point).ToList();
			int last = points.Count - 3;
			List<iA8Z.nA8X> curves = new List<iA8Z.nA8X>();
			for (int index = 0; index < last; index += 3)
			{
				AddBezierCurve(points, index, index + 3, curves);
			}
			AddBezierCurve(points, last, 0, curves);
			return curves;
		}

		private static void AddBezierCurve(List<dAPE> points, int index, int next, List<iA8Z.nA8X> curves)
		{
			dAPE control1 = points[index + 1].IsNaN ? points[index] : points[index + 1];
			dAPE control2 = points[index + 2].IsNaN ? points[next] : points[index + 2];
			dAPE start = points[index];
			dAPE end = points[next];
			if (start != end || start != control1 || control2 != end)
			{
				curves.Add(new CAed.aAet(start, control1, control2, end, 0));
			}
		}

		/// <summary>
		/// Treats the points as a closed loop, starting with the curve from the last point to the
		/// first. A curve whose four points all coincide is dropped unless includeDegenerate is set.
		/// </summary>
		public static IEnumerable<iA8Z.nA8X> pA27(List<PathAdjuster> points, bool includeDegenerate = false)
		{
			PathAdjuster previous = points.Last();
			List<iA8Z.nA8X> curves = new List<iA8Z.nA8X>();
			foreach (PathAdjuster current in points)
			{
				dAPE control1 = previous.ConnectorStart.HasNaN ? previous.Start : previous.ConnectorStart;
				dAPE control2 = current.End.HasNaN ? current.Start : current.End;
				if (previous.Start != current.Start || previous.Start != control1 || control2 != current.Start || includeDegenerate)
				{
					curves.Add(new CAed.aAet(previous, current));
				}
				previous = current;
			}
			return curves;
		}

		public static IEnumerable<iA8Z.nA8X> HA2D(List<PathAdjuster> points, kVK3 matrix, bool includeDegenerate = false)
		{
			return pA27(VA2z(matrix, points), includeDegenerate);
		}

		public static List<ShapePath.PathSegment> cA22(kVK3 matrix, IEnumerable<PathAdjuster> loop)
		{
			return MA2p(VA2z(matrix, loop));
		}

		/// <summary>
		/// Walks the points as a closed loop, beginning with last to first. No segment leaves a
		/// point whose HigherSegmentExists is false. Two missing handles give a line, dropped when
		/// it has zero length; otherwise a missing handle falls back to its anchor.
		/// </summary>
		public static List<ShapePath.PathSegment> MA2p(List<PathAdjuster> points)
		{
			List<ShapePath.PathSegment> segments = new List<ShapePath.PathSegment>();
			PathAdjuster previous = points.Last();
			foreach (PathAdjuster current in points)
			{
				if (!previous.HigherSegmentExists)
				{
					previous = current;
					continue;
				}
				bool noOutHandle = previous.ConnectorStart.IsNaN;
				bool noInHandle = current.End.IsNaN;
				if (noOutHandle & noInHandle)
				{
					if (previous.Start != current.Start)
					{
						segments.Add(new ShapePath.LineSegment(previous.Start, current.Start));
					}
				}
				else
				{
					dAPE control1 = !noOutHandle ? previous.ConnectorStart : previous.Start;
					dAPE control2 = !noInHandle ? current.End : current.Start;
					AddBezier(previous.Start, control1, control2, current.Start, segments);
				}
				previous = current;
			}
			return segments;
		}

		public static List<PathAdjuster> VA2z(kVK3 matrix, IEnumerable<PathAdjuster> points)
		{
			return points.Select(point => point.Transform(location => matrix * location)).ToList();
		}

		/// <summary>
		/// Offsets every edge of the closed polygon by offset (scaled to unit space per axis) and
		/// returns where each offset edge meets the next; corner i joins edge i and edge i + 1.
		/// </summary>
		protected static SegmentIntersection[] YApF(List<dAPE> points, object bounds, double offset, bool outward)
		{
			dAPE previous = points.Last();
			List<hAJm.XAJd> edges = new List<hAJm.XAJd>();
			foreach (dAPE point in points)
			{
				edges.Add(new hAJm.XAJd(previous, point));
				previous = point;
			}
			// Example: offset 2 on 100 × 50 gives 0.02 horizontally and 0.04 vertically.
			double offsetX = offset / ((NA5v.GA5f)bounds).Width;
			double offsetY = offset / ((NA5v.GA5f)bounds).Height;
			List<hAJm.XAJd> offsetEdges = new List<hAJm.XAJd>();
			foreach (hAJm.XAJd edge in edges)
			{
				dAPE start;
				dAPE end;
				PAps(edge, offsetX, offsetY, out start, out end, outward);
				offsetEdges.Add(new hAJm.XAJd(start, end));
			}
			hAJm.XAJd current = offsetEdges.First();
			SegmentIntersection[] corners = new SegmentIntersection[offsetEdges.Count];
			for (int index = 1; index < offsetEdges.Count; index++)
			{
				hAJm.XAJd nextEdge = offsetEdges[index];
				List<SegmentIntersection[]> hits = current.Intersect(nextEdge, true, true, false);
				if (hits.Any())
				{
					corners[index - 1] = hits[0][0];
				}
				current = nextEdge;
			}
			List<SegmentIntersection[]> closing = current.Intersect(offsetEdges.First(), true, true, false);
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
		protected static void PAps(object line, double scaleX, double scaleY, out dAPE start, out dAPE end, bool outward)
		{
			dAPE normal = ((cAJU)line).Offset(1.0, outward).SAJr - ((iA8Z.nA8X)line).SAJr;
			dAPE shift = new dAPE(scaleX * normal.X, scaleY * normal.Y);
			start = ((iA8Z.nA8X)line).SAJr + shift;
			end = ((iA8Z.nA8X)line).mAJg + shift;
		}

		/// <summary>
		/// Y on the line through p1 and p2 at x = v: (0,0), (10,20) and 5 give 10. A near-vertical
		/// line (|dx| &lt; 1e-5) uses ratio ±1000, and an exactly zero dx gives p1.Y.
		/// </summary>
		protected static double mAp9(dAPE p1, dAPE p2, double v)
		{
			double numerator = v - p1.X;
			double denominator = p2.X - p1.X;
			double ratio = NumericExtensions.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.Y + (p2.Y - p1.Y) * ratio;
		}

		/// <summary>
		/// X on the line through p1 and p2 at y = v.
		/// </summary>
		protected static double HApH(dAPE p1, dAPE p2, double v)
		{
			double numerator = v - p1.Y;
			double denominator = p2.Y - p1.Y;
			double ratio = NumericExtensions.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.X + (p2.X - p1.X) * ratio;
		}

		/// <summary>
		/// The ratio as a fraction of the width, measured against the shorter side.
		/// </summary>
		protected static double EApG(pA5n rect, double ratio)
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
		protected static double cApE(pA5n rect, double ratio)
		{
			if (rect.Height < rect.Width)
			{
				return ratio;
			}
			return ratio * rect.Width / rect.Height;
		}

		public static List<List<PathAdjuster>> VApw(IEnumerable<dAPE> points)
		{
			return new List<List<PathAdjuster>> { points.Select(point => new PathAdjuster(point, true)).ToList() };
		}

		/// <summary>
		/// Only the last point has no following segment, so the closing segment is skipped.
		/// </summary>
		public static IEnumerable<PathAdjuster> WApt(List<dAPE> points)
		{
			if (!points.Any())
			{
				return new List<PathAdjuster>();
			}
			int last = points.Count - 1;
			List<PathAdjuster> polyline = new List<PathAdjuster>();
			for (int index = 0; index < last; index++)
			{
				polyline.Add(new PathAdjuster(points[index], true));
			}
			polyline.Add(new PathAdjuster(points[last], false));
			return polyline;
		}

		internal static List<List<PathAdjuster>> FApd(IEnumerable<dAPE> points)
		{
			return new List<List<PathAdjuster>> { PathAdjuster.CreateForStartingList(points).ToList() };
		}

		/// <summary>
		/// Only fills wider or taller than 4096 are cropped, to the visible pixels plus a margin of
		/// 100. If the result is still too large, the render scale drops to the requested scale
		/// capped at 1; in every other case it stays 1.
		/// </summary>
		internal static pA5n sApZ(pA5n visible, pA5n bounds, double requestedScale, out double scale)
		{
			pA5n result = bounds;
			scale = 1.0;
			if (IsTooLarge(bounds))
			{
				result = bounds.Intersection(visible.ToPixelBounds(false) + 100.0);
				if (IsTooLarge(result))
				{
					scale = Math.Min(requestedScale, 1.0);
				}
			}
			return result;
		}

		private static bool IsTooLarge(pA5n rect)
		{
			return rect.Width > 4096.0 || rect.Height > 4096.0;
		}

		public static dAPE wApm(dAPE point)
		{
			return new dAPE(point.X, 1.0 - point.Y);
		}

		public static dAPE QAph(dAPE point)
		{
			return new dAPE(1.0 - point.X, point.Y);
		}

		protected static dAPE FApQ(dAPE point)
		{
			return new dAPE(1.0 - point.Y, point.X);
		}

		protected static dAPE cApf(dAPE point)
		{
			return new dAPE(point.Y, 1.0 - point.X);
		}

		/// <summary>
		/// Maps a unit point into [left, right] × [top, bottom]; points with a NaN pass through.
		/// </summary>
		internal static dAPE BApv(dAPE point, double top, double bottom, double left, double right)
		{
			if (point.IsUnset())
			{
				return point;
			}
			double x = left + (right - left) * point.X;
			double y = top + (bottom - top) * point.Y;
			return new dAPE(x, y);
		}

		/// <summary>
		/// Moves an outline point toward the centre of rect by displacement (away from it when
		/// displacement is negative), then rebuilds the point's handles on a line through the new
		/// location.
		/// </summary>
		protected static PathAdjuster BApN(PathAdjuster point, double displacement, pA5n rect)
		{
			dAPE center = rect.Center;
			dAPE location;
			hAJm.XAJd direction;
			// Points level with the centre's X move only in Y, and their handle line runs
			// horizontally. The 100 only fixes the line's direction.
			if (point.Start.XEquals(center))
			{
				double y = (point.Start.Y > center.Y) ? (point.Start.Y - displacement) : (point.Start.Y + displacement);
				location = new dAPE(center.X, y);
				direction = new hAJm.XAJd(location, new dAPE(center.X + 100.0, y));
			}
			else if (point.Start.YEquals(center))
			{
				double x = (point.Start.X > center.X) ? (point.Start.X - displacement) : (point.Start.X + displacement);
				location = new dAPE(x, center.Y);
				direction = new hAJm.XAJd(location, new dAPE(x, center.Y + 100.0));
			}
			else
			{
				// The share of the way to the centre, keeping displacement's sign. A point 50 from
				// the centre with displacement 5 gives 0.1.
				double share = Math.Sqrt(displacement * displacement / (point.Start - center).LengthSquared()) * Math.Sign(displacement);
				location = point.Start + (center - point.Start) * share;
				dAPE relative = (location - rect.Location) / rect.Size;
				dAPE normal = (relative - new dAPE(0.5, 0.5)).Perpendicular(false);
				direction = new hAJm.XAJd(location, rect.VFcL() * (relative + normal));
			}
			// Handles are projected from the centre onto the direction line. Unset handles stay
			// unset.
			dAPE outHandle = point.ConnectorStart.IsUnset() ? dAPE.NaN : ProjectHandle(point.ConnectorStart, center, direction);
			dAPE inHandle = point.End.IsUnset() ? dAPE.NaN : ProjectHandle(point.End, center, direction);
			return new PathAdjuster(location, inHandle, outHandle, true);
		}

		private static dAPE ProjectHandle(dAPE handle, dAPE center, hAJm.XAJd direction)
		{
			return direction.Intersect(new hAJm.XAJd(center, handle), false, true, false)[0][0].Point;
		}
	}
}
