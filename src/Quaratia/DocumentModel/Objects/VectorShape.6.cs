/*
 * Supports editing of a vector shape's bezier paths. The NearestPointCurves getter lazily builds a
 * settable cache holding one curve list per path from MultipleControlPoints(0). ClosestPath
 * searches that cache and stores its best hit in cachedPath, and ClosestPointParams reads both
 * caches, so it returns (-1, -1) until ClosestPath has found a hit. Other methods snap the
 * opposite handle of a dragged handle, build edits that strip handles from or add handles to every
 * point, and test whether both fill and border are transparent or the border has zero width.
 */
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using Matrix = global::Geometry.AffineTransform;
using BezierPoint = CxA6.lxAZ;
using Curve = LxAn.xxAf;
using CurveHit = Bxqr.AxqI;
namespace Quaratia.DocumentModel.Objects
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Quaratia.Constants;
	using Quaratia.Platform;

	// VectorShape.cs
	/**
	 * The class of vector graphics.
	 */
	public partial class VectorShape : TextRectObject
	{
		/**
		 * The property for the segmented lines converted from bezier segments of the vector graphics
		 */
		public List<List<Curve>> NearestPointCurves
		{
			set
			{
				// Assigning null makes the next get rebuild the lists.
				cachedPolyLines = value;
			}
			get
			{
				if (cachedPolyLines == null)
				{
					var newCurves = new List<List<Curve>>();
					foreach (var curvePoint in MultipleControlPoints(0))
					{
						// The curves come linked into a closed ring: last to first, then each curve to
						// the one after it.
						var curves = qxug.jxuU.IWq5(curvePoint);

						newCurves.Add(curves);

						// If the VectorShape is a placeholder, just get the first path.
						if (this.Shape == Quaratia.Platform.Shape.Placeholder)
						{
							// A placeholder shape keeps only its first path, so the cache then
							// holds a single list.
							break;
						}
					}
					cachedPolyLines = newCurves;
				}
				return cachedPolyLines;
			}
		}

		#region Methods for the editing of the vector graphics

		/**
		 * Snap the opposite handle of a point while one of its handles is dragged
		 */
		public static BezierPoint SnapPoint(Point newHandle, bool editHandleOut, bool independentHandles,
			bool collinearHandles, BezierPoint bezierPoint)
		{
			Point anchor = bezierPoint.Mm7B;
			// The dragged side takes newHandle; the other side keeps its old value until it is
			// replaced below.
			Point handleIn = editHandleOut ? bezierPoint.ym7J : newHandle;
			Point handleOut = editHandleOut ? newHandle : bezierPoint.Gm7u;
			Point oldHandle = editHandleOut ? bezierPoint.Gm7u : bezierPoint.ym7J;
			Point otherHandle = editHandleOut ? bezierPoint.ym7J : bezierPoint.Gm7u;

			// With independent handles, or when the opposite handle is NaN, only the dragged
			// handle changes.
			if (independentHandles || otherHandle.IsNaN())
			{
				return new BezierPoint(anchor, handleIn, handleOut, bezierPoint.HigherSegmentExists);
			}

			Point oldOffset = oldHandle - anchor;
			Point otherOffset = otherHandle - anchor;
			Point newOtherHandle;
			if (collinearHandles)
			{
				// The opposite handle goes on the line from newHandle through the anchor and keeps
				// its old length. Example: anchor (0,0), newHandle (3,4), other handle 10 long:
				// opposite is (-3,-4), lengthSq is 25, the scale is sqrt(100/25)=2, and the result
				// is (-6,-8). When newHandle lies within 1 unit of the anchor, the other handle
				// stays where it is.
				Point opposite = anchor - newHandle;
				double oppositeLengthSq = opposite.LengthSquared();
				if (oppositeLengthSq > 1)
				{
					opposite = opposite * Math.Sqrt(otherOffset.LengthSquared() / oppositeLengthSq);
					newOtherHandle = anchor + opposite;
				}
				else
				{
					newOtherHandle = otherHandle;
				}
			}
			else if ((oldOffset + otherOffset).Length() < 10)
			{
				// The old handle and the other handle nearly cancelled out (their offset sum is
				// under 10), so the new handle is mirrored through the anchor.
				newOtherHandle = anchor * 2 - newHandle;
			}
			else
			{
				double oldLengthSq = oldOffset.LengthSquared();
				double ratio = otherOffset.LengthSquared() / oldLengthSq;
				Point newOffset = newHandle - anchor;
				Point offset;
				// When the other handle is more than about 7 times longer than the old one (ratio
				// over 50 in squared length), the other offset is turned by the angle from
				// oldOffset to newOffset, taken from their cross and dot products, and keeps its
				// own length.
				if (ratio > 50)
				{
					double cross = oldOffset ^ newOffset;
					double dot = oldOffset * newOffset;
					double length = Math.Sqrt(cross * cross + dot * dot);
					double sin = cross / length;
					double cos = dot / length;
					offset = new Matrix(cos, -sin, sin, cos, 0, 0) * otherOffset;
				}
				else
				{
					// Otherwise the rotation and scale that take oldOffset to otherOffset are
					// applied to newOffset, which keeps the angle and the length ratio between the
					// two handles; a result shorter than 10 is stretched to length 10.
					double sin = (oldOffset ^ otherOffset) / oldLengthSq;
					double cos = oldOffset * otherOffset / oldLengthSq;
					offset = new Matrix(cos, -sin, sin, cos, 0, 0) * newOffset;
					double length = offset.Length();
					if (length < 10)
					{
						offset = offset * (10 / length);
					}
				}
				newOtherHandle = anchor + offset;
			}

			if (editHandleOut)
			{
				handleIn = newOtherHandle;
			}
			else
			{
				handleOut = newOtherHandle;
			}
			return new BezierPoint(anchor, handleIn, handleOut, bezierPoint.HigherSegmentExists);
		}

		public Point ClosestPath(Point ptScr, double magnification)
		{
			var sizingRect = SizingRect;
			double xMag = sizingRect.Width;
			double yMag = sizingRect.Height;
			// The screen point is mapped through the sizing rect, and kmna then filters the curves
			// using the rect's width, height and the magnification.
			Point scaledPoint = sizingRect.PChB(ptScr - sizingRect.wChI());

			var candidates = NearestPointCurves
				.SelectMany(curves => curves)
				.Where(curve => curve.kmna(scaledPoint, xMag, yMag, magnification));

			CurveHit closestPointEntryCache = null;
			// A hit counts only if its distance beats this start value and the best so far, and
			// its BW00 lies strictly between 0 and 1.
			double closestDistSqCache = 4e+07;
			foreach (Curve curve in candidates)
			{
				CurveHit closestPoint = curve.Qmnv(scaledPoint, xMag, yMag, out double dist, 0.1, 0, 1);
				if (closestDistSqCache > dist && closestPoint.BW00 > 0 && closestPoint.BW00 < 1)
				{
					closestPointEntryCache = closestPoint;
					closestDistSqCache = dist;
				}
			}

			// The result is stored even when it is null, so ClosestPointParams always sees the
			// latest search.
			cachedPath = closestPointEntryCache;
			if (closestPointEntryCache == null)
			{
				return Point.NaN;
			}
			// The result is relative to the sizing rect's location.
			return ToAbsolute(closestPointEntryCache.cW0v, sizingRect) - sizingRect.Location;
		}

		public Tuple<int, int> ClosestPointParams(out Point[] controlPts)
		{
			Tuple<int, int> notFound = new Tuple<int, int>(-1, -1);
			controlPts = null;
			if (this.cachedPath == null || this.cachedPolyLines == null)
			{
				return notFound;
			}
			int curveIndex;
			List<Curve> list;
			Curve curve;
			{
				curveIndex = -1;
				list = null;
				// Finds the list and the index that hold the curve of the last hit, compared with
				// ==.
				curve = (Curve)this.cachedPath.aW0T;
				foreach (
					var list2 in
					this.cachedPolyLines)
				{
					int curveIndex2;
					for (curveIndex2 = 0; curveIndex2 < list2.Count; curveIndex2++)
					{
						if (list2[curveIndex2] == curve)
						{
							list = list2;
							curveIndex = curveIndex2;
							break;
						}
					}
					if (list != null)
					{
						break;
					}
				}
			}
			if (list == null || curve == null)
			{
				return notFound;
			}
			Point globalLoc = this.cachedPath.cW0v;
			Point distpt = ToAbsolute(globalLoc, SizingRect);
			// The array always has five entries with the hit point in the middle; when kWTn is
			// set, the other four are NaN, otherwise they come from the two pieces Jmn8 returns
			// when it splits the curve at BW00.
			if (curve.kWTn)
			{
				controlPts = new Point[] { Point.NaN, Point.NaN, distpt,
					Point.NaN, Point.NaN
				};
			}
			else
			{
				List<Curve> l = curve.Jmn8(
						this.cachedPath.BW00, Point.NaN, 0.5).ToList();
				controlPts = new Point[] { ToAbsolute(l[0].GmnU, SizingRect), ToAbsolute(l[0].Imnn, SizingRect), distpt,
					ToAbsolute(l[1].GmnU, SizingRect), ToAbsolute(l[1].Imnn, SizingRect)
				};
			}
			// Returns the index of the list and the index of the curve within it.
			return new Tuple<int, int>(this.cachedPolyLines.IndexOf(list), curveIndex);
		}

		/**
		 * Get the edit that sets the points without handles.
		 */
		public MelsaVanLib.Edits.CommandEditBase RemoveAllHandlesEdit()
		{
			// Each path's points pass through CopyControlPoints before the edit is built.
			List<List<BezierPoint>> curvePoints = this.MultipleControlPoints(0).Select(CopyControlPoints).ToList();
			return VectorShapeEdit.DoBezierPointsEdit(this, curvePoints);
		}

		/**
		 * Get the edit that sets the points with smooth corner handles.
		 */
		public MelsaVanLib.Edits.CommandEditBase AddAllHandlesEdit()
		{
			List<List<BezierPoint>> list = new List<List<BezierPoint>>();
			foreach (List<BezierPoint> current in this.MultipleControlPoints(0))
			{
				// Short paths use only their first two points, and each point gets handles
				// perpendicular to the direction of the other.
				if (current.Count < 3)
				{
					BezierPoint second = this.CopyControlPoint(current[1]);
					BezierPoint first = this.CopyControlPoint(current[0]);
					List<BezierPoint> bezierPoint = new List<BezierPoint>();
					bezierPoint.Add(AddHandlesTwoPoints(first, second));
					bezierPoint.Add(AddHandlesTwoPoints(second, first));
					list.Add(bezierPoint);
					continue;
				}
				// Neighbours wrap around the path. With 4 points, i=0 uses previous 3 and next 1,
				// and i=3 uses previous 2 and next 0.
				int previous = current.Count - 1;
				BezierPoint[] marker = current.Select(CopyControlPoint).ToArray();
				for (int i = 0; i < marker.Length; i++)
				{
					int next;
					if (i == marker.Length - 1)
					{
						next = 0;
					}
					else
					{
						next = i + 1;
					}
					// GmnZ takes the anchors of this point and its two neighbours and returns two
					// offsets, which are added to the anchor to give the new handles.
					Curve.GmnZ(marker[i].Mm7B, marker[previous].Mm7B,
						marker[next].Mm7B, out Point newpos, out Point v);
					marker[i] = new BezierPoint(marker[i].Mm7B,
						marker[i].Mm7B + newpos, marker[i].Mm7B + v,
						marker[i].HigherSegmentExists);
					previous = i;
				}
				list.Add(marker.ToList());
			}
			return VectorShapeEdit.DoBezierPointsEdit(this, list);
		}

		/**
		 * Generate a corner point with handles perpendicular to the direction of another point
		 */
		public static BezierPoint AddHandlesTwoPoints(BezierPoint pt, BezierPoint relPt)
		{
			Point vector = relPt.Mm7B - pt.Mm7B;
			// Example: pt (0,0) and relPt (10,0) give handles 5.6 from the anchor, on opposite
			// sides along the perpendicular.
			Point num = vector.Perpendicular(true) * 0.56;
			return new BezierPoint(pt.Mm7B, pt.Mm7B + num, pt.Mm7B - num, true);
		}

		public bool IsInvisible()
		{
			// An opaque fill always makes the shape visible. With a transparent fill, a
			// transparent border makes it invisible, and otherwise it is invisible only when the
			// border width is within 1e-05 of zero.
			if (!this.Fill.IsTransparent)
			{
				return false;
			}
			if (this.BorderFill.IsTransparent)
			{
				return true;
			}
			return global::Utilities.Numerics.NumericExtensions.IsZero(this.BorderWidth, 1e-05);
		}

		#endregion
	} // public class VectorShape
} // namespace Quaratia.DocumentModel.Objects
