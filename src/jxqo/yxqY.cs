using System;
using System.Collections.Generic;
using System.Linq;
using CxA6;
using lxqe;
using rxAc;
using Shared.Numerics;
using vxqL = global::Geometry.Vector2D;

namespace jxqo
{
	/// <summary>
	/// Base of the shape geometry builders: turns unit-space outlines into fill segments, closed
	/// outline runs and open stroke runs. Build C's twin of the readable Effects class.
	/// </summary>
	public partial class yxqY
	{
		/// <summary>Closed outline runs as path items.</summary>
		public List<List<PathData.PathDataItem>> lWsr;

		/// <summary>Closed outline runs as curves.</summary>
		public List<List<mxqK>> CWsX;

		/// <summary>Open stroke runs as path items.</summary>
		public List<List<PathData.PathDataItem>> gWsp;

		/// <summary>Open stroke runs as curves.</summary>
		public List<List<mxqK>> iWsA;

		private gxqi.Qxqy fillRect;

		/// <summary>Inset of the stroke centre line.</summary>
		protected double XWsz;

		/// <summary>Inset of the fill edge.</summary>
		protected double HWmw;

		/// <summary>Offset of the outer border edge.</summary>
		protected double rWmt;

		/// <summary>Maps unit space onto the fill rect; rebuilt whenever the fill rect is set.</summary>
		protected global::Geometry.AffineTransform QWmh;

		/// <summary>Maps unit space onto the border rect.</summary>
		protected global::Geometry.AffineTransform PWmM;

		/// <summary>True when the fill outline is built.</summary>
		protected bool wWmy;

		protected Quaratia.Platform.BoxModel kWms;

		protected Quaratia.Platform.LineStyle kWmm = Quaratia.Platform.LineStyle.Solid;

		/// <summary>
		/// The fill rect. Set it through GWs7 so that QWmh is rebuilt.
		/// </summary>
		protected gxqi.Qxqy UWsD()
		{
			return fillRect;
		}

		protected void GWs7(gxqi.Qxqy value)
		{
			fillRect = value;
			QWmh = fillRect.RChr();
		}

		/// <summary>
		/// Open polyline in fill coordinates: N points give N - 1 lines, fewer than two give none.
		/// </summary>
		protected List<mxqK> BWva(List<vxqL> points)
		{
			List<mxqK> lines = new List<mxqK>();
			if (points.Count < 2)
			{
				return lines;
			}
			vxqL previous = QWmh * points.First();
			foreach (vxqL current in points.Skip(1).Select(point => QWmh * point))
			{
				lines.Add(new NxqP.txql(previous, current));
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// Closed polygon in fill coordinates; coincident neighbours give no line.
		/// </summary>
		protected List<mxqK> XWvl(List<vxqL> points)
		{
			vxqL previous = QWmh * points.Last();
			List<mxqK> lines = new List<mxqK>();
			foreach (vxqL current in points.Select(point => QWmh * point))
			{
				if (previous != current)
				{
					lines.Add(new NxqP.txql(previous, current));
				}
				previous = current;
			}
			return lines;
		}

		/// <summary>
		/// A width within 1e-5 of zero yields no strokes at all; otherwise each run drops segments
		/// that are degenerate at tolerance 0.01.
		/// </summary>
		public static List<List<PathData.PathDataItem>> PWvi(IEnumerable<List<mxqK>> strokeRuns, double width = 1.0)
		{
			if (!NumberExtensions.IsNear(width, 0.0, 1E-05))
			{
				return strokeRuns.Select(strokeRun => strokeRun.Where(segment => !segment.SCxS(0.01)).Select(segment => segment.HCxc()).ToList()).ToList();
			}
			return new List<List<PathData.PathDataItem>>();
		}

		/// <summary>
		/// Keeps the first point and reverses the rest: [a, b, c, d] becomes [a, d, c, b].
		/// </summary>
		protected static IEnumerable<vxqL> MWvg(List<vxqL> points)
		{
			int count = points.Count;
			List<vxqL> list = new List<vxqL>(count);
			list.Add(points[0]);
			for (int index = count - 1; index > 0; index--)
			{
				list.Add(points[index]);
			}
			return list;
		}

		private static void AddBezier(vxqL start, vxqL control1, vxqL control2, vxqL end, List<PathData.PathDataItem> path)
		{
			// A segment is skipped only when all four of its points coincide.
			if (start != end || start != control1 || control2 != end)
			{
				PathData.BezierData segment = new PathData.BezierData();
				segment.ControlPoints = new vxqL[] { start, control1, control2, end };
				path.Add(segment);
			}
		}

		protected static List<PathData.PathDataItem> GWvQ(global::Geometry.AffineTransform matrix, IEnumerable<lxAZ> loop)
		{
			return qWvG(iWvE(matrix, loop));
		}

		/// <summary>
		/// Walks the points as a closed loop, beginning with last to first. No segment leaves a
		/// point whose HigherSegmentExists is false. Two missing handles give a line, dropped when
		/// it has zero length; otherwise a missing handle falls back to its anchor.
		/// </summary>
		public static List<PathData.PathDataItem> qWvG(List<lxAZ> points)
		{
			List<PathData.PathDataItem> segments = new List<PathData.PathDataItem>();
			lxAZ previous = points.Last();
			foreach (lxAZ current in points)
			{
				if (!previous.HigherSegmentExists)
				{
					previous = current;
					continue;
				}
				bool noOutHandle = previous.Gm7u.IsNaN();
				bool noInHandle = current.ym7J.IsNaN();
				if (noOutHandle & noInHandle)
				{
					if (previous.Mm7B != current.Mm7B)
					{
						segments.Add(new PathData.LineData(previous.Mm7B, current.Mm7B));
					}
				}
				else
				{
					vxqL control1 = !noOutHandle ? previous.Gm7u : previous.Mm7B;
					vxqL control2 = !noInHandle ? current.ym7J : current.Mm7B;
					AddBezier(previous.Mm7B, control1, control2, current.Mm7B, segments);
				}
				previous = current;
			}
			return segments;
		}

		public static List<lxAZ> iWvE(global::Geometry.AffineTransform matrix, IEnumerable<lxAZ> points)
		{
			return points.Select(point => point.PmDp(location => matrix * location)).ToList();
		}

		/// <summary>
		/// Treats the points as a closed loop, starting with the curve from the last point to the
		/// first. A curve whose four points all coincide is dropped unless includeDegenerate is set.
		/// </summary>
		public static IEnumerable<mxqK> PWvR(List<lxAZ> points, bool includeDegenerate = false)
		{
			lxAZ previous = points.Last();
			List<mxqK> curves = new List<mxqK>();
			foreach (lxAZ current in points)
			{
				vxqL control1 = previous.Gm7u.HasNaN() ? previous.Mm7B : previous.Gm7u;
				vxqL control2 = current.ym7J.HasNaN() ? current.Mm7B : current.ym7J;
				if (previous.Mm7B != current.Mm7B || previous.Mm7B != control1 || control2 != current.Mm7B || includeDegenerate)
				{
					curves.Add(new LxAn.xxAf(previous, current, -1));
				}
				previous = current;
			}
			return curves;
		}

		public static IEnumerable<mxqK> xWvx(List<lxAZ> points, global::Geometry.AffineTransform matrix, bool includeDegenerate = false)
		{
			return PWvR(iWvE(matrix, points), includeDegenerate);
		}

		/// <summary>
		/// Only fills wider or taller than 4096 are cropped, to the visible pixels plus a margin of
		/// 100. If the result is still too large, the render scale drops to the requested scale
		/// capped at 1; in every other case it stays 1.
		/// </summary>
		internal static gxqi.Qxqy QWsW(gxqi.Qxqy visible, gxqi.Qxqy bounds, double requestedScale, out double scale)
		{
			gxqi.Qxqy result = bounds;
			scale = 1.0;
			if (IsTooLarge(bounds))
			{
				result = bounds.Intersection(visible.lWMF(false) + 100.0);
				if (IsTooLarge(result))
				{
					scale = Math.Min(requestedScale, 1.0);
				}
			}
			return result;
		}

		private static bool IsTooLarge(gxqi.Qxqy rect)
		{
			return rect.Width > 4096.0 || rect.Height > 4096.0;
		}

		/// <summary>
		/// Moves an outline point toward the centre of rect by displacement (away from it when
		/// displacement is negative), then rebuilds the point's handles on a line through the new
		/// location.
		/// </summary>
		protected static lxAZ lWvC(lxAZ point, double displacement, gxqi.Qxqy rect)
		{
			vxqL center = rect.Center;
			vxqL location;
			NxqP.txql direction;
			// Points level with the centre's X move only in Y, and their handle line runs
			// horizontally. The 100 only fixes the line's direction.
			if (point.Mm7B.XEquals(center))
			{
				double y = (point.Mm7B.Y > center.Y) ? (point.Mm7B.Y - displacement) : (point.Mm7B.Y + displacement);
				location = new vxqL(center.X, y);
				direction = new NxqP.txql(location, new vxqL(center.X + 100.0, y));
			}
			else if (point.Mm7B.YEquals(center))
			{
				double x = (point.Mm7B.X > center.X) ? (point.Mm7B.X - displacement) : (point.Mm7B.X + displacement);
				location = new vxqL(x, center.Y);
				direction = new NxqP.txql(location, new vxqL(x, center.Y + 100.0));
			}
			else
			{
				// The share of the way to the centre, keeping displacement's sign. A point 50 from
				// the centre with displacement 5 gives 0.1.
				double share = Math.Sqrt(displacement * displacement / (point.Mm7B - center).LengthSquared()) * Math.Sign(displacement);
				location = point.Mm7B + (center - point.Mm7B) * share;
				vxqL relative = (location - rect.Location) / rect.Size;
				vxqL normal = (relative - new vxqL(0.5, 0.5)).Perpendicular(false);
				direction = new NxqP.txql(location, rect.RChr() * (relative + normal));
			}
			// Handles are projected from the centre onto the direction line. Unset handles stay
			// unset.
			vxqL outHandle = point.Gm7u.HasNaN() ? vxqL.NaN : ProjectHandle(point.Gm7u, center, direction);
			vxqL inHandle = point.ym7J.HasNaN() ? vxqL.NaN : ProjectHandle(point.ym7J, center, direction);
			return new lxAZ(location, inHandle, outHandle, true);
		}

		private static vxqL ProjectHandle(vxqL handle, vxqL center, NxqP.txql direction)
		{
			return direction.dWTl(new NxqP.txql(center, handle), false, true, false)[0][0].cW0v;
		}

		/// <summary>
		/// Shifts the line along its normal, scaled separately on each axis; the normal comes from
		/// a one-unit offset of the line.
		/// </summary>
		protected static void SWv5(object line, double scaleX, double scaleY, out vxqL start, out vxqL end, bool outward)
		{
			vxqL normal = ((Oxq5.Axqg)line).xChP(1.0, outward).kWTe - ((mxqK)line).kWTe;
			vxqL shift = new vxqL(scaleX * normal.X, scaleY * normal.Y);
			start = ((mxqK)line).kWTe + shift;
			end = ((mxqK)line).VWT5 + shift;
		}

		/// <summary>
		/// Y on the line through p1 and p2 at x = v: (0,0), (10,20) and 5 give 10. A near-vertical
		/// line (|dx| &lt; 1e-5) uses ratio ±1000, and an exactly zero dx gives p1.Y.
		/// </summary>
		protected static double rWve(vxqL p1, vxqL p2, double v)
		{
			double numerator = v - p1.X;
			double denominator = p2.X - p1.X;
			double ratio = NumberExtensions.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.Y + (p2.Y - p1.Y) * ratio;
		}

		/// <summary>
		/// X on the line through p1 and p2 at y = v.
		/// </summary>
		protected static double aWvc(vxqL p1, vxqL p2, double v)
		{
			double numerator = v - p1.Y;
			double denominator = p2.Y - p1.Y;
			double ratio = NumberExtensions.IsZero(denominator, 1E-05) ? (Math.Sign(denominator) * 1000) : (numerator / denominator);
			return p1.X + (p2.X - p1.X) * ratio;
		}

		/// <summary>
		/// The ratio as a fraction of the width, measured against the shorter side.
		/// </summary>
		protected static double bWvp(gxqi.Qxqy rect, double ratio)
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
		protected static double vWvX(gxqi.Qxqy rect, double ratio)
		{
			if (rect.Height < rect.Width)
			{
				return ratio;
			}
			return ratio * rect.Width / rect.Height;
		}

		private static readonly List<vxqL> horizontalLinePoints = new List<vxqL>
		{
			new vxqL(0.0, 0.5),
			new vxqL(1.0, 0.5)
		};

		private static readonly List<vxqL> verticalLinePoints = new List<vxqL>
		{
			new vxqL(0.5, 0.0),
			new vxqL(0.5, 1.0)
		};

		/// <summary>
		/// Three anchors at (0,1), (0.5,0) and (1,1), each followed by two control points. The
		/// closing unset pair makes the segment from (1,1) back to (0,1) a straight base.
		/// </summary>
		private static readonly List<vxqL> archPoints = new List<vxqL>
		{
			new vxqL(0.0, 1.0),
			new vxqL(0.0, 0.43999999999999995),
			new vxqL(0.21999999999999997, 0.0),
			new vxqL(0.5, 0.0),
			new vxqL(0.78, 0.0),
			new vxqL(1.0, 0.43999999999999995),
			new vxqL(1.0, 1.0),
			vxqL.NaN,
			vxqL.NaN
		};

		private static readonly List<vxqL> rectanglePoints = new List<vxqL>
		{
			new vxqL(0.0, 0.0),
			new vxqL(1.0, 0.0),
			new vxqL(1.0, 1.0),
			new vxqL(0.0, 1.0)
		};

		/// <summary>Triangle with its apex at top centre.</summary>
		private static readonly List<vxqL> trianglePoints = new List<vxqL>
		{
			new vxqL(0.5, 0.0),
			new vxqL(1.0, 1.0),
			new vxqL(0.0, 1.0)
		};

		/// <summary>Right triangle: bottom left, top right, bottom right.</summary>
		private static readonly List<vxqL> rightTrianglePoints = new List<vxqL>
		{
			new vxqL(0.0, 1.0),
			new vxqL(1.0, 0.0),
			new vxqL(1.0, 1.0)
		};

		/// <summary>Diamond touching the middle of each edge.</summary>
		private static readonly List<vxqL> diamondPoints = new List<vxqL>
		{
			new vxqL(0.0, 0.5),
			new vxqL(0.5, 0.0),
			new vxqL(1.0, 0.5),
			new vxqL(0.5, 1.0)
		};

		/// <summary>
		/// The outline runs of a shape in unit coordinates (0 and 1 are the bounds edges). The
		/// inset is half the border width, except for centred borders where it is 0. Shapes whose
		/// outline this build lacks (speech bubbles, drops, heart, actor) get the rectangle.
		/// </summary>
		public static List<List<lxAZ>> TWsT(object bounds, Quaratia.Platform.Shape shape, double cornerRadius, double borderWidth, Quaratia.Platform.BoxModel boxModel, qxu8.vxua parameters = null, Quaratia.Platform.Position borderVisibility = Quaratia.Platform.Position.All, Quaratia.Platform.Position cornerVisibility = Quaratia.Platform.Position.All)
		{
			bool centred = G2e.a2K.wvRH(boxModel);
			double inset = !centred ? (borderWidth / 2.0) : 0.0;
			switch (shape)
			{
			case Quaratia.Platform.Shape.Rectangle:
				return RoundedRectOutline(bounds, cornerRadius, inset, borderVisibility, cornerVisibility);
			case Quaratia.Platform.Shape.Top:
				return RoundedRectOutline(bounds, cornerRadius, inset, Quaratia.Platform.Position.TopFill, Quaratia.Platform.Position.TopFill);
			case Quaratia.Platform.Shape.Bottom:
				return RoundedRectOutline(bounds, cornerRadius, inset, Quaratia.Platform.Position.BottomFill, Quaratia.Platform.Position.BottomFill);
			case Quaratia.Platform.Shape.Left:
				return RoundedRectOutline(bounds, cornerRadius, inset, Quaratia.Platform.Position.LeftFill, Quaratia.Platform.Position.LeftFill);
			case Quaratia.Platform.Shape.Right:
				return RoundedRectOutline(bounds, cornerRadius, inset, Quaratia.Platform.Position.RightFill, Quaratia.Platform.Position.RightFill);
			case Quaratia.Platform.Shape.Placeholder:
				return PlaceholderOutline(bounds, inset);
			case Quaratia.Platform.Shape.TriangleUp:
			case Quaratia.Platform.Shape.Triangle:
				return PolygonOutline(trianglePoints);
			case Quaratia.Platform.Shape.TriangleRight:
				return PolygonOutline(trianglePoints.Select(point => new vxqL(1.0 - point.Y, point.X)));
			case Quaratia.Platform.Shape.TriangleDown:
				return PolygonOutline(trianglePoints.Select(point => new vxqL(point.X, 1.0 - point.Y)));
			case Quaratia.Platform.Shape.TriangleLeft:
				return PolygonOutline(trianglePoints.Select(point => new vxqL(point.Y, 1.0 - point.X)));
			case Quaratia.Platform.Shape.Ellipse:
				return new List<List<lxAZ>> { lxAZ.vmDL(LxAn.xxAf.ImUh).ToList() };
			case Quaratia.Platform.Shape.SquareBracket:
				return BracketLines(borderWidth / 2.0, bounds, centred).Select(line => OpenPolyline(line)).ToList();
			case Quaratia.Platform.Shape.CurlyBracket:
				return PolygonOutline(CurlyBracketOutline(bounds, inset));
			case Quaratia.Platform.Shape.Star:
				return PolygonOutline(StarPoints(5));
			case Quaratia.Platform.Shape.Cross:
				return PolygonOutline(CrossPoints(0.37, 0.37));
			case Quaratia.Platform.Shape.ArrowRight:
				return PolygonOutline(ArrowRightPoints(parameters));
			case Quaratia.Platform.Shape.ArrowLeft:
				return PolygonOutline(ArrowLeftPoints(parameters));
			case Quaratia.Platform.Shape.HorizontalLine:
				return new List<List<lxAZ>> { OpenPolyline(horizontalLinePoints) };
			case Quaratia.Platform.Shape.VerticalLine:
				return new List<List<lxAZ>> { OpenPolyline(verticalLinePoints) };
			case Quaratia.Platform.Shape.ArrowDouble:
				return PolygonOutline(DoubleArrowPoints(parameters));
			case Quaratia.Platform.Shape.RightTriangle:
				return PolygonOutline(rightTrianglePoints);
			case Quaratia.Platform.Shape.Octagon:
				return PolygonOutline(OctagonPoints(bounds, 0.15));
			case Quaratia.Platform.Shape.Diamond:
				return PolygonOutline(diamondPoints);
			case Quaratia.Platform.Shape.Semicircle:
				return new List<List<lxAZ>> { lxAZ.vmDL(archPoints).ToList() };
			case Quaratia.Platform.Shape.Trapezoid:
				return PolygonOutline(TrapezoidPoints(bounds, 0.3));
			case Quaratia.Platform.Shape.Hexagon:
				return PolygonOutline(HexagonPoints(bounds, 0.3));
			case Quaratia.Platform.Shape.Parallelogram:
				return PolygonOutline(ParallelogramPoints(bounds, 0.3));
			case Quaratia.Platform.Shape.Database:
				return DatabaseOutline(bounds, inset);
			default:
				return PolygonOutline(rectanglePoints);
			}
		}

		private static List<List<lxAZ>> PolygonOutline(IEnumerable<vxqL> points)
		{
			return new List<List<lxAZ>> { points.Select(point => new lxAZ(point, true)).ToList() };
		}

		/// <summary>
		/// Only the last point is marked as having no following segment, so the implied closing
		/// segment is skipped.
		/// </summary>
		private static List<lxAZ> OpenPolyline(List<vxqL> points)
		{
			List<lxAZ> polyline = new List<lxAZ>();
			for (int index = 0; index < points.Count; index++)
			{
				polyline.Add(new lxAZ(points[index], index < points.Count - 1));
			}
			return polyline;
		}

		/// <summary>
		/// Maps a unit point into [left, right] × [top, bottom]; points with a NaN pass through.
		/// </summary>
		private static vxqL ScalePoint(vxqL point, double top, double bottom, double left, double right)
		{
			if (point.HasNaN())
			{
				return point;
			}
			return new vxqL(left + (right - left) * point.X, top + (bottom - top) * point.Y);
		}

		private static vxqL RotateHalf(vxqL point)
		{
			return new vxqL(1.0 - point.X, 1.0 - point.Y);
		}

		private static List<List<lxAZ>> RoundedRectOutline(object bounds, double radius, double inset, Quaratia.Platform.Position borderVisibility, Quaratia.Platform.Position cornerVisibility)
		{
			// The 24 slots form eight triples of (in handle, anchor, out handle), with anchors at
			// 1, 4, 7 … 22. Slots never assigned stay unset, which makes that segment straight.
			vxqL[] points = new vxqL[24];
			for (int index = 0; index < 24; index++)
			{
				points[index] = vxqL.NaN;
			}
			bool top = G2e.a2K.Rvx6(borderVisibility);
			bool bottom = G2e.a2K.HvxA(borderVisibility);
			bool left = G2e.a2K.HvxU(borderVisibility);
			bool right = G2e.a2K.ivxp(borderVisibility);
			bool allSides = top & bottom & left & right;
			// A corner is rounded only when its corner flag is set and both sides meeting there
			// are visible.
			bool topLeft = G2e.a2K.Yva0(cornerVisibility) & top & left;
			bool topRight = G2e.a2K.avav(cornerVisibility) & top & right;
			bool bottomLeft = G2e.a2K.nvam(cornerVisibility) & bottom & left;
			bool bottomRight = G2e.a2K.Wvas(cornerVisibility) & bottom & right;
			// When two rounded corners share a side, each may take at most half of it: 100 × 40
			// with all corners rounded and radius 30 gives min(30, 20, 50) = 20.
			bool halveHeight = (topLeft & bottomLeft) || (topRight & bottomRight);
			bool halveWidth = (topLeft & topRight) || (bottomLeft & bottomRight);
			nxqb.IPointQuad rect = (nxqb.IPointQuad)bounds;
			double maxHeight = halveHeight ? (rect.Height / 2.0) : rect.Height;
			double maxWidth = halveWidth ? (rect.Width / 2.0) : rect.Width;
			radius = Math.Min(radius, Math.Min(maxHeight, maxWidth));
			// The inset only moves visible edges inward when some side is hidden.
			if (allSides)
			{
				inset = 0.0;
			}
			// The corner extent is whichever of radius and inset is larger in magnitude, so a
			// zero radius still places corner points at the inset.
			double extent = (Math.Abs(radius) > Math.Abs(inset)) ? radius : inset;
			double insetX = inset / rect.Width;
			double insetY = inset / rect.Height;
			double leftX = left ? insetX : 0.0;
			double topY = top ? insetY : 0.0;
			double rightX = 1.0 - (right ? insetX : 0.0);
			double bottomY = 1.0 - (bottom ? insetY : 0.0);
			double radiusX = extent / rect.Width;
			double radiusY = extent / rect.Height;
			// Handles lie 0.44 of the way from the inset to the radius: 200 × 100, inset 0,
			// radius 20 gives handleX 0.044 and handleY 0.088.
			double handleX = (radiusX - insetX) * 0.43999999999999995 + insetX;
			double handleY = (radiusY - insetY) * 0.43999999999999995 + insetY;
			if (topLeft)
			{
				points[1] = new vxqL(leftX, radiusY);
				points[2] = new vxqL(leftX, handleY);
				points[3] = new vxqL(handleX, topY);
				points[4] = new vxqL(radiusX, topY);
			}
			else
			{
				// A square corner puts both anchors on one point; MergeCoincident folds them.
				points[1] = points[4] = new vxqL(leftX, topY);
			}
			if (topRight)
			{
				points[7] = new vxqL(1.0 - radiusX, topY);
				points[8] = new vxqL(1.0 - handleX, topY);
				points[9] = new vxqL(rightX, handleY);
				points[10] = new vxqL(rightX, radiusY);
			}
			else
			{
				points[7] = points[10] = new vxqL(rightX, topY);
			}
			if (bottomRight)
			{
				points[13] = new vxqL(rightX, 1.0 - radiusY);
				points[14] = new vxqL(rightX, 1.0 - handleY);
				points[15] = new vxqL(1.0 - handleX, bottomY);
				points[16] = new vxqL(1.0 - radiusX, bottomY);
			}
			else
			{
				points[13] = points[16] = new vxqL(rightX, bottomY);
			}
			if (bottomLeft)
			{
				points[19] = new vxqL(radiusX, bottomY);
				points[20] = new vxqL(handleX, bottomY);
				points[21] = new vxqL(leftX, 1.0 - handleY);
				points[22] = new vxqL(leftX, 1.0 - radiusY);
			}
			else
			{
				points[19] = points[22] = new vxqL(leftX, bottomY);
			}
			// Corner start points carry the corner flag (the arc), corner end points the side
			// flag (the straight edge to the next corner).
			List<lxAZ> corners = new List<lxAZ>
			{
				new lxAZ(points[1], points[0], points[2], topLeft),
				new lxAZ(points[4], points[3], points[5], top),
				new lxAZ(points[7], points[6], points[8], topRight),
				new lxAZ(points[10], points[9], points[11], right),
				new lxAZ(points[13], points[12], points[14], bottomRight),
				new lxAZ(points[16], points[15], points[17], bottom),
				new lxAZ(points[19], points[18], points[20], bottomLeft),
				new lxAZ(points[22], points[21], points[23], left)
			};
			List<lxAZ> merged = MergeCoincident(corners, 0);
			// With fewer than two gaps the single list is returned; one gap leaves one open run.
			if (merged.Count(point => !point.HigherSegmentExists) < 2)
			{
				return new List<List<lxAZ>> { merged };
			}
			// Walks once round the ring from the first gap, cutting a run each time a segment
			// ends at a gap point, so each run is one open piece of the border.
			int start = merged.FindIndex(point => !point.HigherSegmentExists);
			int count = merged.Count;
			List<List<lxAZ>> runs = new List<List<lxAZ>>();
			int next = (start + 1 == count) ? 0 : (start + 1);
			List<lxAZ> run = new List<lxAZ>();
			lxAZ previous = merged[start];
			do
			{
				lxAZ current = merged[next];
				if (current.HigherSegmentExists || previous.HigherSegmentExists)
				{
					run.Add(current);
				}
				if (previous.HigherSegmentExists && !current.HigherSegmentExists)
				{
					runs.Add(run);
					run = new List<lxAZ>();
				}
				next = (next + 1 == count) ? 0 : (next + 1);
				previous = current;
			}
			while (next != start);
			// The final run is closed off with the first gap point if the previous point still
			// had an outgoing segment.
			if (previous.HigherSegmentExists)
			{
				run.Add(merged[next]);
			}
			if (run.Any())
			{
				runs.Add(run);
			}
			return runs;
		}

		/// <summary>
		/// Mutates and returns the list: first folds the last point into the first, then merges
		/// coincident neighbours, restarting from each merged point so three or more coincident
		/// points collapse to one. The merged point keeps the first point's in handle and the
		/// second's out handle and gap flag.
		/// </summary>
		private static List<lxAZ> MergeCoincident(List<lxAZ> points, int startIndex)
		{
			if (startIndex == 0)
			{
				lxAZ first = points.First();
				lxAZ last = points.Last();
				if (lxAZ.xmDj(last, first))
				{
					points.RemoveAt(points.Count - 1);
					points[0] = new lxAZ(first.Mm7B, last.ym7J, first.Gm7u, first.HigherSegmentExists);
				}
			}
			lxAZ previous = points[0];
			for (int index = startIndex + 1; index < points.Count; index++)
			{
				lxAZ current = points[index];
				if (lxAZ.xmDj(previous, current))
				{
					points.RemoveAt(index);
					points[index - 1] = new lxAZ(current.Mm7B, previous.ym7J, current.Gm7u, current.HigherSegmentExists);
					return MergeCoincident(points, index - 1);
				}
				previous = current;
			}
			return points;
		}

		/// <summary>
		/// The frame plus, when the inset leaves room, the two diagonals as open runs.
		/// </summary>
		private static List<List<lxAZ>> PlaceholderOutline(object bounds, double offset)
		{
			double inset = tWmP(bounds, offset);
			List<List<lxAZ>> outline = PolygonOutline(rectanglePoints);
			if (inset < 0.5)
			{
				double far = 1.0 - inset;
				outline.Add(OpenPolyline(new List<vxqL> { new vxqL(far, inset), new vxqL(inset, far) }));
				outline.Add(OpenPolyline(new List<vxqL> { new vxqL(inset, inset), new vxqL(far, far) }));
			}
			return outline;
		}

		/// <summary>
		/// Half the border width scaled along the diagonal, as a fraction of the shorter side.
		/// For a 100 by 100 box with half border 2: ratio 1, factor about 0.707, about 0.014.
		/// </summary>
		internal static double tWmP(object bounds, double halfBorder)
		{
			double shorter;
			double longer;
			if (((nxqb.IPointQuad)bounds).Width < ((nxqb.IPointQuad)bounds).Height)
			{
				shorter = ((nxqb.IPointQuad)bounds).Width;
				longer = ((nxqb.IPointQuad)bounds).Height;
			}
			else
			{
				longer = ((nxqb.IPointQuad)bounds).Width;
				shorter = ((nxqb.IPointQuad)bounds).Height;
			}
			double ratio = shorter / longer;
			double factor = 1.0 / Math.Sqrt(ratio * ratio + 1.0);
			return halfBorder * factor / shorter;
		}

		/// <summary>
		/// The top, right and bottom strokes. extend pushes each line past both of its ends by
		/// offset; otherwise the lines move inward by offset (1.5 on width 30 gives 0.05).
		/// </summary>
		private static IEnumerable<List<vxqL>> BracketLines(double offset, object bounds, bool extend)
		{
			double offsetX = offset / ((nxqb.IPointQuad)bounds).Width;
			double offsetY = offset / ((nxqb.IPointQuad)bounds).Height;
			if (extend)
			{
				return new List<List<vxqL>>
				{
					new List<vxqL> { new vxqL(0.0 - offsetX, 0.0), new vxqL(1.0 + offsetX, 0.0) },
					new List<vxqL> { new vxqL(1.0, 0.0 - offsetY), new vxqL(1.0, 1.0 + offsetY) },
					new List<vxqL> { new vxqL(1.0 + offsetX, 1.0), new vxqL(0.0 - offsetX, 1.0) }
				};
			}
			return new List<List<vxqL>>
			{
				new List<vxqL> { new vxqL(0.0, offsetY), new vxqL(1.0, offsetY) },
				new List<vxqL> { new vxqL(1.0 - offsetX, 0.0), new vxqL(1.0 - offsetX, 1.0) },
				new List<vxqL> { new vxqL(1.0, 1.0 - offsetY), new vxqL(0.0, 1.0 - offsetY) }
			};
		}

		/// <summary>
		/// The first three points of the upper half, then the lower half.
		/// </summary>
		private static IEnumerable<vxqL> CurlyBracketOutline(object bounds, double offset)
		{
			double top = offset / ((nxqb.IPointQuad)bounds).Height;
			List<vxqL> points = UpperBracketPoints(top).GetRange(0, 3);
			points.AddRange(LowerBracketPoints(1.0 - top));
			return points;
		}

		private static List<vxqL> UpperBracketPoints(double top)
		{
			return new List<vxqL>
			{
				new vxqL(0.0, top),
				new vxqL(1.0, top),
				new vxqL(0.0, 0.5),
				new vxqL(1.0, 0.5)
			};
		}

		private static List<vxqL> LowerBracketPoints(double bottom)
		{
			return new List<vxqL>
			{
				new vxqL(1.0, 0.5),
				new vxqL(0.0, 0.5),
				new vxqL(1.0, bottom),
				new vxqL(0.0, bottom)
			};
		}

		/// <summary>
		/// Outer points touch the bounds; inner points sit half a step later at the radius where
		/// the chord from the top to the point skip steps on crosses the chord from the first
		/// step to the point skip steps back (for five points: 72° steps, skip 2).
		/// </summary>
		private static IEnumerable<vxqL> StarPoints(int pointCount)
		{
			int skip = pointCount - 3;
			double step = 2.0 * Math.PI / pointCount;
			double angleA = -Math.PI / 2.0 + step * skip;
			double angleB = -Math.PI / 2.0 + step;
			double angleC = angleB - step * skip;
			vxqL top = new vxqL(Math.Cos(-Math.PI / 2.0), Math.Sin(-Math.PI / 2.0));
			vxqL pointA = new vxqL(Math.Cos(angleA), Math.Sin(angleA));
			vxqL pointB = new vxqL(Math.Cos(angleB), Math.Sin(angleB));
			vxqL pointC = new vxqL(Math.Cos(angleC), Math.Sin(angleC));
			vxqL first = pointA - top;
			vxqL second = pointC - pointB;
			double along = ((pointB - top) ^ second) / (first ^ second);
			double innerRadius = (top + first * along).Length();
			vxqL[] result = new vxqL[2 * pointCount];
			double angle = -Math.PI / 2.0;
			double halfStep = Math.PI / pointCount;
			for (int index = 0; index < pointCount; index++)
			{
				result[2 * index] = new vxqL(0.5 + 0.5 * Math.Cos(angle), 0.5 + 0.5 * Math.Sin(angle));
				angle += halfStep;
				result[2 * index + 1] = new vxqL(0.5 + 0.5 * Math.Cos(angle) * innerRadius, 0.5 + 0.5 * Math.Sin(angle) * innerRadius);
				angle += halfStep;
			}
			return result;
		}

		private static IEnumerable<vxqL> CrossPoints(double armX, double armY)
		{
			return new List<vxqL>
			{
				new vxqL(armX, 0.0),
				new vxqL(armX, armY),
				new vxqL(0.0, armY),
				new vxqL(0.0, 1.0 - armY),
				new vxqL(armX, 1.0 - armY),
				new vxqL(armX, 1.0),
				new vxqL(1.0 - armX, 1.0),
				new vxqL(1.0 - armX, 1.0 - armY),
				new vxqL(1.0, 1.0 - armY),
				new vxqL(1.0, armY),
				new vxqL(1.0 - armX, armY),
				new vxqL(1.0 - armX, 0.0)
			};
		}

		/// <summary>
		/// The right arrow is the left one mirrored; its handle X is measured from the left, so
		/// the head depth is 1 − X.
		/// </summary>
		private static IEnumerable<vxqL> ArrowRightPoints(qxu8.vxua parameters)
		{
			double arrowX = 0.3;
			double stemY = 0.27;
			if (parameters != null)
			{
				vxqL handle = parameters.JWBG[Quaratia.Platform.Drawing.SmartPoint.RightArrow];
				stemY = handle.Y;
				arrowX = 1.0 - handle.X;
			}
			return LeftArrowPoints(arrowX, stemY).Select(point => new vxqL(1.0 - point.X, point.Y));
		}

		private static IEnumerable<vxqL> ArrowLeftPoints(qxu8.vxua parameters)
		{
			double arrowX = 0.3;
			double stemY = 0.27;
			if (parameters != null)
			{
				vxqL handle = parameters.JWBG[Quaratia.Platform.Drawing.SmartPoint.LeftArrow];
				stemY = handle.Y;
				arrowX = handle.X;
			}
			return LeftArrowPoints(arrowX, stemY);
		}

		private static List<vxqL> LeftArrowPoints(double arrowX, double stemY)
		{
			return new List<vxqL>
			{
				new vxqL(0.0, 0.5),
				new vxqL(arrowX, 0.0),
				new vxqL(arrowX, stemY),
				new vxqL(1.0, stemY),
				new vxqL(1.0, 1.0 - stemY),
				new vxqL(arrowX, 1.0 - stemY),
				new vxqL(arrowX, 1.0)
			};
		}

		private static IEnumerable<vxqL> DoubleArrowPoints(qxu8.vxua parameters)
		{
			double leftArrowX = 0.3;
			double rightArrowX = 0.7;
			double stemY = 0.27;
			if (parameters != null)
			{
				vxqL leftHandle = parameters.JWBG[Quaratia.Platform.Drawing.SmartPoint.LeftDoubleArrow];
				vxqL rightHandle = parameters.JWBG[Quaratia.Platform.Drawing.SmartPoint.RightDoubleArrow];
				leftArrowX = leftHandle.X;
				rightArrowX = rightHandle.X;
				stemY = leftHandle.Y;
			}
			return new List<vxqL>
			{
				new vxqL(0.0, 0.5),
				new vxqL(leftArrowX, 0.0),
				new vxqL(leftArrowX, stemY),
				new vxqL(rightArrowX, stemY),
				new vxqL(rightArrowX, 0.0),
				new vxqL(1.0, 0.5),
				new vxqL(rightArrowX, 1.0),
				new vxqL(rightArrowX, 1.0 - stemY),
				new vxqL(leftArrowX, 1.0 - stemY),
				new vxqL(leftArrowX, 1.0)
			};
		}

		/// <summary>The corners are cut by ratio of the shorter side on each axis.</summary>
		private static IEnumerable<vxqL> OctagonPoints(object bounds, double ratio)
		{
			double cornerX = bWvp(((nxqb.IPointQuad)bounds).RCh7(), ratio);
			double cornerY = vWvX(((nxqb.IPointQuad)bounds).RCh7(), ratio);
			return new List<vxqL>
			{
				new vxqL(cornerX, 0.0),
				new vxqL(1.0 - cornerX, 0.0),
				new vxqL(1.0, cornerY),
				new vxqL(1.0, 1.0 - cornerY),
				new vxqL(1.0 - cornerX, 1.0),
				new vxqL(cornerX, 1.0),
				new vxqL(0.0, 1.0 - cornerY),
				new vxqL(0.0, cornerY)
			};
		}

		private static IEnumerable<vxqL> TrapezoidPoints(object bounds, double ratio)
		{
			double cornerX = bWvp(((nxqb.IPointQuad)bounds).RCh7(), ratio);
			return new List<vxqL>
			{
				new vxqL(cornerX, 0.0),
				new vxqL(1.0 - cornerX, 0.0),
				new vxqL(1.0, 1.0),
				new vxqL(0.0, 1.0)
			};
		}

		private static IEnumerable<vxqL> HexagonPoints(object bounds, double ratio)
		{
			double cornerX = bWvp(((nxqb.IPointQuad)bounds).RCh7(), ratio);
			return new List<vxqL>
			{
				new vxqL(cornerX, 0.0),
				new vxqL(1.0 - cornerX, 0.0),
				new vxqL(1.0, 0.5),
				new vxqL(1.0 - cornerX, 1.0),
				new vxqL(cornerX, 1.0),
				new vxqL(0.0, 0.5)
			};
		}

		private static IEnumerable<vxqL> ParallelogramPoints(object bounds, double ratio)
		{
			double cornerX = bWvp(((nxqb.IPointQuad)bounds).RCh7(), ratio);
			return new List<vxqL>
			{
				new vxqL(cornerX, 0.0),
				new vxqL(1.0, 0.0),
				new vxqL(1.0 - cornerX, 1.0),
				new vxqL(0.0, 1.0)
			};
		}

		/// <summary>
		/// The top cap as a closed curve and the bottom arc as a polygon run.
		/// </summary>
		private static List<List<lxAZ>> DatabaseOutline(object bounds, double offset)
		{
			double capOffset = vWvX(((nxqb.IPointQuad)bounds).RCh7(), 0.2);
			return new List<List<lxAZ>>
			{
				lxAZ.vmDL(DatabaseTopPoints(capOffset)).ToList(),
				DatabaseBottomPoints(bounds, offset, capOffset).Select(point => new lxAZ(point, true)).ToList()
			};
		}

		/// <summary>
		/// The arch squeezed into the top band ending at capOffset, and a half-turned copy appended,
		/// giving 18 points. With 0.1 the arch spans y 0 to 0.1 and its copy 0.9 to 1.
		/// </summary>
		private static List<vxqL> DatabaseTopPoints(double capOffset)
		{
			List<vxqL> points = archPoints.Select(point => ScalePoint(point, 0.0, capOffset, 0.0, 1.0)).ToList();
			points.AddRange(points.Select(RotateHalf).ToList());
			return points;
		}

		/// <summary>
		/// The half-turned arch without its unset pair, seven points. With offset 0 and capOffset
		/// 0.1 it spans y 0.1 to 0.2.
		/// </summary>
		private static List<vxqL> DatabaseBottomPoints(object bounds, double offset, double capOffset)
		{
			double left = offset / ((nxqb.IPointQuad)bounds).Width;
			double top = offset / ((nxqb.IPointQuad)bounds).Height;
			return archPoints.Select(RotateHalf).ToList().GetRange(0, 7).Select(point => ScalePoint(point, capOffset, capOffset * 2.0 - top, left, 1.0 - left)).ToList();
		}
	}
}
