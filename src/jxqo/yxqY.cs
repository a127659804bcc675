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
	public class yxqY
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
	}
}
