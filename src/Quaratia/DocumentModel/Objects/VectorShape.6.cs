using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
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
				T1xb = value;
			}
			get
			{
				// The curves are built lazily and cached; assigning null through the setter forces
				// a rebuild from the current curve points.
				if (T1xb == null)
				{
					var newCurves = new List<List<Curve>>();
					foreach (var curvePoint in UpdateCurvePoints(0))
					{
						var segments = curvePoint.GetBezierSegments(true);
						var curves = segments.Select(segment => new Curve(segment)).ToList();

						// Starting from the last curve links each path into a closed ring: last to
						// first, then each curve to the one after it.
						var last = curves.Last();
						foreach (var curve in curves)
						{
							last.Link(curve);
							last = curve;
						}

						newCurves.Add(curves);

						// If the VectorShape is a placeholder, just get the first path.
						if (this.Shape == Quaratia.Platform.Shape.Placeholder)
						{
							break;
						}
					}
					UtilsCSDoc.CSClosePath(newCurves);
					T1xb = newCurves;
				}
				return T1xb;
			}
		}

		#region Methods for the editing of the vector graphics

		/**
		 * Snap the opposite handle of a point while one of its handles is dragged
		 */
		public static BezierPoint SnapPoint(Point newHandle, bool editHandleOut, bool independentHandles,
			bool collinearHandles, BezierPoint bezierPoint)
		{
			Point anchor = bezierPoint.ANCHORLOC;
			Point handleIn = editHandleOut ? bezierPoint.HANDLEIN : newHandle;
			Point handleOut = editHandleOut ? newHandle : bezierPoint.HANDLEOUT;
			Point oldHandle = editHandleOut ? bezierPoint.HANDLEOUT : bezierPoint.HANDLEIN;
			Point otherHandle = editHandleOut ? bezierPoint.HANDLEIN : bezierPoint.HANDLEOUT;

			// Independent handles or a missing opposite handle mean only the dragged handle
			// changes.
			if (independentHandles || otherHandle.IsInvalid())
			{
				return new BezierPoint(anchor, handleIn, handleOut, bezierPoint.HigherSegmentExists);
			}

			Point oldOffset = oldHandle - anchor;
			Point otherOffset = otherHandle - anchor;
			Point newOtherHandle;
			if (collinearHandles)
			{
				Point opposite = anchor - newHandle;
				double oppositeLengthSq = opposite.LengthSquared();
				// Below one pixel from the anchor the dragged handle has no usable direction, so
				// the opposite handle is left where it was.
				if (oppositeLengthSq > 1)
				{
					// Rescale the mirrored direction to the opposite handle's old length, so only
					// its angle follows the drag; e.g. old length 20 and a drag 5 px from the
					// anchor gives a handle 20 px out on the far side.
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
				newOtherHandle = anchor * 2 - newHandle;
			}
			else
			{
				double oldLengthSq = oldOffset.LengthSquared();
				double ratio = otherOffset.LengthSquared() / oldLengthSq;
				Point newOffset = newHandle - anchor;
				Point offset;
				// A ratio above 50 means the dragged handle is far shorter than the other one;
				// rotating the other handle by the drag angle keeps its length instead of scaling
				// from a tiny vector.
				if (ratio > 50)
				{
					double cross = oldOffset ^ newOffset;
					double dot = oldOffset * newOffset;
					// Sin and cos are normalised by the combined length, so only the angle between
					// the old and new offsets is used, not their lengths.
					double length = Math.Sqrt(cross * cross + dot * dot);
					double sin = cross / length;
					double cos = dot / length;
					offset = new Matrix(cos, -sin, sin, cos, 0, 0) * otherOffset;
				}
				else
				{
					// These hold the rotation from the dragged handle to the other one, scaled by
					// the length ratio, so applying them to the new offset keeps both the angle
					// between the handles and their length ratio.
					double sin = (oldOffset ^ otherOffset) / oldLengthSq;
					double cos = oldOffset * otherOffset / oldLengthSq;
					offset = new Matrix(cos, -sin, sin, cos, 0, 0) * newOffset;
					double length = offset.Length();
					// The rotated handle is pushed out to at least 10 units so it stays apart from
					// the anchor.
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
			double xMag = sizingRect.GetScaleRect().Width;
			double yMag = sizingRect.GetScaleRect().Height;
			Point scaledPoint = sizingRect.InverseTransform(ptScr - sizingRect.GetOrigin());

			var candidates = NearestPointCurves
				.SelectMany(curves => curves)
				.Where(curve => curve.IsNear(scaledPoint, xMag, yMag, magnification));

			CurveHit closestPointEntryCache = null;
			// Starting bound for the best squared distance; a hit farther than this is never
			// picked.
			double closestDistSqCache = 4e+07;
			foreach (Curve curve in candidates)
			{
				CurveHit closestPoint = curve.ClosestPoint(scaledPoint, xMag, yMag, out double dist, 0.1, 0, 1);
				// Only hits strictly inside a segment count, so an existing anchor at parameter 0
				// or 1 is never returned as a new point.
				if (closestDistSqCache > dist && closestPoint.DistToOn > 0 && closestPoint.DistToOn < 1)
				{
					closestPointEntryCache = closestPoint;
					closestDistSqCache = dist;
				}
			}

			// The hit is kept for ClosestPointParams, and cleared when nothing is found.
			T1xi = closestPointEntryCache;
			if (closestPointEntryCache == null)
			{
				return Point.INVALID;
			}
			return this.ConvertFromRoot(closestPointEntryCache.ANCHORLOC) - sizingRect.Location;
		}

		/// <summary>
		/// Returns the path index and the segment index of the last hit, or (-1, -1). ControlPts
		/// holds five points: the control points before and after the hit, the hit itself, then the
		/// two for the second half. On a line only the middle point is valid.
		/// </summary>
		public Tuple<int, int> ClosestPointParams(out Point[] controlPts)
		{
			Tuple<int, int> notFound = new Tuple<int, int>(-1, -1);
			controlPts = null;
			// Both the cached hit and the cached curves are needed, since the segment is found by
			// reference in those curves.
			if (this.T1xi == null || this.T1xb == null)
			{
				return notFound;
			}
			int curveIndex;
			List<Curve> list;
			Curve curve;
			{
				curveIndex = -1;
				list = null;
				curve = (Curve)this.T1xi.Curve;
				foreach (
					var list2 in
					this.T1xb)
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
			Point globalLoc = this.T1xi.ANCHORLOC;
			Point distpt = this.ConvertFromRoot(globalLoc);
			if (curve.IsLine)
			{
				controlPts = new Point[] { Point.INVALID, Point.INVALID, distpt,
					Point.INVALID, Point.INVALID
				};
			}
			else
			{
				List<Curve> l = curve.BisectAtPoint(
						this.T1xi.DistToOn, Point.INVALID, 0.5).ToList();
				controlPts = new Point[] { this.ConvertFromRoot(l[0].START), this.ConvertFromRoot(l[0].END), distpt,
					this.ConvertFromRoot(l[1].START), this.ConvertFromRoot(l[1].END)
				};
			}
			return new Tuple<int, int>(this.T1xb.IndexOf(list), curveIndex);
		}

		/**
		 * Get the zeroMarker which contains the points without handles.
		 */
		public MarkerApplier GetZeroMarker()
		{
			List<List<BezierPoint>> curvePoints = this.UpdateCurvePoints(0).Select(ClearCurveHandles).ToList();
			MarkerApplier markerApplier = VectorShapeEdit.ShapeToCurvePoints(this, curvePoints);
			return markerApplier;
		}

		/**
		 * Get the cornerMarker which contains the points with smooth corner handles.
		 */
		public MarkerApplier GetCornerMarker()
		{
			List<List<BezierPoint>> list = new List<List<BezierPoint>>();
			foreach (List<BezierPoint> current in this.UpdateCurvePoints(0))
			{
				// A path with fewer than 3 points gets two corner points, each with handles
				// perpendicular to the line toward the other. This assumes at least two points.
				if (current.Count < 3)
				{
					BezierPoint second = this.ClearHandles(current[1]);
					BezierPoint first = this.ClearHandles(current[0]);
					List<BezierPoint> bezierPoint = new List<BezierPoint>();
					bezierPoint.Add(CornerPoint(first, second));
					bezierPoint.Add(CornerPoint(second, first));
					list.Add(bezierPoint);
					continue;
				}
				// The path is closed, so the first point's neighbour before it is the last point.
				int previous = current.Count - 1;
				BezierPoint[] marker = current.Select(ClearHandles).ToArray();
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
					Curve.StartCPsAndOffset(marker[i].ANCHORLOC, marker[previous].ANCHORLOC,
						marker[next].ANCHORLOC, out Point newpos, out Point v);
					marker[i] = new BezierPoint(marker[i].ANCHORLOC,
						marker[i].ANCHORLOC + newpos, marker[i].ANCHORLOC + v,
						marker[i].HigherSegmentExists);
					previous = i;
				}
				list.Add(marker.ToList());
			}
			return VectorShapeEdit.ShapeToCurvePoints(this, list);
		}

		/**
		 * Generate a corner point with handles perpendicular to the direction of another point
		 */
		public static BezierPoint CornerPoint(BezierPoint pt, BezierPoint relPt)
		{
			Point vector = relPt.ANCHORLOC - pt.ANCHORLOC;
			// The handles are a perpendicular of the vector to the other point, scaled by 0.56 and
			// pointing opposite ways.
			Point num = vector.Scale(true) * 0.56;
			return new BezierPoint(pt.ANCHORLOC, pt.ANCHORLOC + num, pt.ANCHORLOC - num, true);
		}

		public bool IsInvisible()
		{
			if (!this.Fill.IsTransparent)
			{
				return false;
			}
			// A transparent fill with a border is invisible only when the border width is
			// effectively zero.
			if (this.BorderFill.IsTransparent)
			{
				return true;
			}
			return Tools.IsZero(this.BorderWidth, 1e-05);
		}

		#endregion

		protected override void FixupAfterLoad()
		{
			if (Location.IsNaN())
			{
				Logger.Warn(StringTable.Get(339390), new object[] { ToString(), Shape, Location, Size });
				q0h3(new Point(100, 100), false, true);
			}

			if (Size.IsNaN())
			{
				Logger.Warn(StringTable.Get(339464), new object[] { ToString(), Shape, Location, Size });
				G0hG(new Size(100, 100), false, true);
			}
			else if (Size.Width > 20000 || Size.Height > 20000)
			{
				Rect bounds = new Rect(Location, Size);
				Rect clipped = d1xG.Intersection(bounds);
				if (clipped.IsEmpty(false))
				{
					clipped = new Rect(Point.ZERO, Math.Min(bounds.Width, 20000), Math.Min(bounds.Height, 20000));
				}
				Logger.Warn(StringTable.Get(339530), new object[] { ToString(), Shape, Location, Size });
				G0hG(clipped.Size, false, true);
				q0h3(clipped.Location, false, true);
			}

			// The base fixup runs after the location and size repairs, so it sees the repaired
			// geometry.
			base.FixupAfterLoad();

			if (LoadedVersion() < FileVersion.BackImageToImage)
			{
				IEnumerable<Style> styles = StyleOverrides.Values.Concat(new Style[] { MyStyle });
				foreach (Style style in styles.Where(style => style != null))
				{
					style.Image = style.BackImage;
					style.OnPropertyChanged(PName.BACK_IMAGE);
				}
			}

			if (LoadedVersion() < FileVersion.ShapeUpdate)
			{
				SetShape(Shape, true, true, false);
			}

			var sizingRect = SizingRect;
			bool rotated90 = Tools.IsRotated90(sizingRect.Rotation);
			bool rotated270 = Tools.IsRotated270(sizingRect.Rotation);
			bool rotatedSideways = rotated90 | rotated270;
			bool oddWidth = Tools.IsOdd(sizingRect.Width);
			bool oddHeight = Tools.IsOdd(sizingRect.Height);

			// The legacy line offsets depend on rotation and odd or even sizes, so the line stays
			// on the same pixel row or column after the upgrade.
			Point location;
			switch (r1x3)
			{
				case VectorLegacyType.RoundedRectangle:
					double ratio;
					if (Shape != Quaratia.Platform.Shape.StackedRect)
					{
						ratio = 0.15;
					}
					else
					{
						ratio = 0.1;
					}
					CornerRadius = Math.Min(sizingRect.Height, sizingRect.Width) * ratio;
					break;
				case VectorLegacyType.HorizontalLine:
					location = sizingRect.Location + new Point(0, Math.Ceiling(5 - BorderWidth / 2));
					if (rotatedSideways)
					{
						if (BoxModel == default)
						{
							if (!oddHeight)
							{
								location = location + new Point(0, -1);
								if (oddWidth & rotated90)
								{
									location = location + new Point(1, 0);
								}
							}
							bool shiftLeft = oddHeight ? !oddWidth : false;
							if (shiftLeft & rotated90)
							{
								location = location + new Point(-1, 0);
							}
						}
						else
						{
							if (oddWidth & oddHeight)
							{
								location = location + new Point(0, 1);
							}
							if (!oddWidth && !oddHeight)
							{
								location = location + new Point(0, -1);
							}
						}
					}
					q0h3(location, false, true);
					break;
				case VectorLegacyType.VerticalLine:
					location = sizingRect.Location + new Point(Math.Ceiling(5 - BorderWidth / 2), 0);
					if (rotatedSideways)
					{
						if (BoxModel == default)
						{
							if (!oddWidth)
							{
								location = location + new Point(-1, 0);
								if (rotated90)
								{
									location = location + new Point(0, 1);
								}
							}
						}
						else
						{
							if (oddWidth & oddHeight)
							{
								location = location + new Point(1, 0);
							}
							if (!oddWidth && !oddHeight)
							{
								location = location + new Point(-1, 0);
							}
						}
					}
					q0h3(location, false, true);
					break;
			}
			// The legacy marker is cleared so these adjustments run only once.
			r1x3 = VectorLegacyType.None;

			if (LoadedVersion() < FileVersion.BorderVisibilityShapes)
			{
				UpgradeLegacyShape();
				// Legacy shapes that showed only one border become rectangles with a single
				// visible border side.
				switch (shape)
				{
					case Quaratia.Platform.Shape.TopBorderRect:
						shape = Quaratia.Platform.Shape.Rectangle;
						GetOwnStyle().BorderVisibility = Quaratia.Platform.Position.TopFill;
						break;
					case Quaratia.Platform.Shape.BottomBorderRect:
						shape = Quaratia.Platform.Shape.Rectangle;
						GetOwnStyle().BorderVisibility = Quaratia.Platform.Position.BottomFill;
						break;
					case Quaratia.Platform.Shape.LeftBorderRect:
						shape = Quaratia.Platform.Shape.Rectangle;
						GetOwnStyle().BorderVisibility = Quaratia.Platform.Position.LeftFill;
						break;
					case Quaratia.Platform.Shape.RightBorderRect:
						shape = Quaratia.Platform.Shape.Rectangle;
						GetOwnStyle().BorderVisibility = Quaratia.Platform.Position.RightFill;
						break;
					default:
						if (shape >= Quaratia.Platform.Shape.LegacyRectangleFirst && shape <= Quaratia.Platform.Shape.LegacyRectangleLast)
						{
							shape = Quaratia.Platform.Shape.Rectangle;
						}
						break;
				}
				Shape = ShapeGeometry.Build(SizingRect, CornerRadius, ref A1xd, Shape);
			}
			else if (LoadedVersion() < FileVersion.ParagraphShape)
			{
				if (Shape == Quaratia.Platform.Shape.Paragraph)
				{
					shape = Quaratia.Platform.Shape.Rectangle;
				}
				else if (Shape == Quaratia.Platform.Shape.SpeechBubbleLeft)
				{
					Shape = ShapeGeometry.Build(SizingRect, CornerRadius, ref A1xd, Shape);
				}
			}

			if (LoadedVersion() < FileVersion.ShapeUpdate)
			{
				UpgradeCurvePoints();
			}
			// Curve points are checked after any upgrade and before the path is refreshed.
			ValidateCurvePoints();
			RefreshPath(false);

			// A custom shape with no curve points falls back to a plain rectangle with the default
			// fill and no border.
			if (!vectorPoints.Any())
			{
				if (ShapeTools.IsCustomShape(Shape))
				{
					Shape = Quaratia.Platform.Shape.Rectangle;
					Fill = FillFactory.DefaultFill();
					BorderWidth = 0;
				}
			}
		}
	} // public class VectorShape
} // namespace Quaratia.DocumentModel.Objects
