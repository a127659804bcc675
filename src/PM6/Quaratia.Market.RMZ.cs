/*
 * Computes the offset that snaps a rectangle to nearby guides, other objects or the grid, with the
 * Y and X axes handled separately, and rebuilds the two lists of guide lines to draw for that
 * snap. Each axis tries guides first, then the object evaluator returned by iMju, then the grid,
 * and a later source runs only when an earlier one has not snapped. For corner positions, an
 * aspect-ratio step can then derive one axis from the other. XyMy and eyMM are replaced on every
 * call, so they describe only the most recent snap.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using DNa;
using exQj;
using G2e;
using gxqi;
using Ix7j;
using Jr9;
using AppRuntime;
using static Quaratia.Events.SnapEvaluation;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using YgM;
using Shared.Numerics;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// Returns the shift to apply to a. d enables the Y pass and e the X pass, and a component
		/// stays zero when its axis does not snap.
		/// </summary>
		internal vxqL AMY0(Qxqy a, Position b, jx7C c, bool d = true, bool e = true)
		{
			// threshold is the width of a size built from OMAr() and converted through jmrm with
			// c; a candidate delta counts only if its absolute value is no larger than this.
			double threshold = exQj.dxQC.jmrm(new UxuM(OMAr(), 0d), c).Width;
			Qxqy rect = a;
			vxqL result = vxqL.Zero;
			// Both lists are reset before any return, so a call that snaps nothing leaves them
			// empty.
			XyMy = new List<HorizontalGuide>();
			eyMM = new List<VerticalGuide>();
			Dictionary<SnappingLocation, VerticalGuide> xResults = new Dictionary<SnappingLocation, VerticalGuide>();
			Dictionary<SnappingLocation, HorizontalGuide> yResults = new Dictionary<SnappingLocation, HorizontalGuide>();
			bool snappedY = false;
			bool snappedX = false;

			if (d)
			{
				if (SnapToGuides)
				{
					brh<int> horizontalGuides = GetGuidePositions(false);
					int bottomGuide = IMYy(horizontalGuides, rect.Bottom, "");
					int topGuide = IMYy(horizontalGuides, rect.Top, "");
					double bottomDelta = bottomGuide - rect.Bottom;
					double topDelta = topGuide - rect.Top;
					// The bottom delta wins when Rvx6(b) holds or when it is no farther than the
					// top delta, unless HvxA(b) holds, which forces the top delta. For example,
					// bottom 3 away and top 5 away gives 3.
					double guideDeltaY = ((G2e.a2K.Rvx6(b) || Math.Abs(bottomDelta) <= Math.Abs(topDelta)) && !G2e.a2K.HvxA(b)) ? bottomDelta : topDelta;
					if (Math.Abs(guideDeltaY) <= threshold)
					{
						snappedY = true;
						result.Y = guideDeltaY;
					}
				}
				// Runs only if guide snapping left Y unsnapped, and Copy is assigned before each
				// evaluation.
				if (!snappedY && (SnapToObjects || SnapToGuides) && iMju() != null)
				{
					iMju().Copy = LMLz();
					double objectDeltaY = iMju().EvaluateVerticalSnap(rect, a, threshold, b, out yResults);
					// Y counts as snapped only when PTqx accepts yResults; otherwise objectDeltaY
					// is discarded and the grid pass may still run.
					if (Wgh.zgc.PTqx<KeyValuePair<SnappingLocation, HorizontalGuide>>(yResults))
					{
						snappedY = true;
						bool doubleY = false;
						if (G2e.a2K.Rvx6(b) || G2e.a2K.HvxA(b))
						{
							// The predicate delegate is built on first use and stored back in fbz,
							// so later calls reuse it.
							YgM.igb<KeyValuePair<SnappingLocation, HorizontalGuide>, bool> yPredicate = si.fbz;
							if (yPredicate == null)
							{
								yPredicate = new YgM.igb<KeyValuePair<SnappingLocation, HorizontalGuide>, bool>(si.faa.fei);
								si.fbz = yPredicate;
							}
							doubleY = Wgh.zgc.WTqi<KeyValuePair<SnappingLocation, HorizontalGuide>>(yResults, yPredicate);
						}
						// When the WTqi test passes, the object delta is doubled (4 becomes 8);
						// otherwise it is used as is.
						result.Y = objectDeltaY * (doubleY ? 2 : 1);
					}
				}
				if (SnapToGrid && !snappedY)
				{
					// Each edge is rounded to the nearest multiple of GridSize.Height, with halves
					// rounded away from zero. With height 10, a bottom of 25 gives 2.5, then 3,
					// then 30, so the delta is 5.
					double gridBottom = global::Shared.Numerics.NumberExtensions.Round(rect.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
					double gridTop = global::Shared.Numerics.NumberExtensions.Round(rect.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
					double gridBottomDelta = gridBottom - rect.Bottom;
					double gridTopDelta = gridTop - rect.Top;
					// Uses the same edge choice as the guide pass at the top of the Y block.
					double gridDeltaY = ((G2e.a2K.Rvx6(b) || Math.Abs(gridBottomDelta) <= Math.Abs(gridTopDelta)) && !G2e.a2K.HvxA(b)) ? gridBottomDelta : gridTopDelta;
					if (Math.Abs(gridDeltaY) <= threshold)
					{
						snappedY = true;
						result.Y = gridDeltaY;
					}
				}
			}

			if (e)
			{
				if (SnapToGuides)
				{
					brh<int> verticalGuides = GetGuidePositions(true);
					int rightGuide = IMYy(verticalGuides, rect.Right, "");
					int leftGuide = IMYy(verticalGuides, rect.Left, "");
					double rightDelta = rightGuide - rect.Right;
					double leftDelta = leftGuide - rect.Left;
					// Mirrors the Y rule: the right delta wins when HvxU(b) holds or when it is no
					// farther than the left delta, unless ivxp(b) holds, which forces the left
					// delta.
					double guideDeltaX = ((G2e.a2K.HvxU(b) || Math.Abs(rightDelta) <= Math.Abs(leftDelta)) && !G2e.a2K.ivxp(b)) ? rightDelta : leftDelta;
					if (Math.Abs(guideDeltaX) <= threshold)
					{
						snappedX = true;
						result.X = guideDeltaX;
					}
				}
				// Same object pass as for Y, filling xResults from BestHorizontalSnap.
				if (!snappedX && (SnapToObjects || SnapToGuides) && iMju() != null)
				{
					iMju().Copy = LMLz();
					double objectDeltaX = iMju().BestHorizontalSnap(rect, a, threshold, b, out xResults);
					if (Wgh.zgc.PTqx<KeyValuePair<SnappingLocation, VerticalGuide>>(xResults))
					{
						snappedX = true;
						bool doubleX = false;
						if (G2e.a2K.HvxU(b) || G2e.a2K.ivxp(b))
						{
							YgM.igb<KeyValuePair<SnappingLocation, VerticalGuide>, bool> xPredicate = si.fca;
							if (xPredicate == null)
							{
								xPredicate = new YgM.igb<KeyValuePair<SnappingLocation, VerticalGuide>, bool>(si.faa.fej);
								si.fca = xPredicate;
							}
							doubleX = Wgh.zgc.WTqi<KeyValuePair<SnappingLocation, VerticalGuide>>(xResults, xPredicate);
						}
						result.X = objectDeltaX * (doubleX ? 2 : 1);
					}
				}
				if (SnapToGrid && !snappedX)
				{
					// With width 8, a right edge of 13 gives 1.625, rounded to 2, so it snaps to
					// 16 with a delta of 3.
					double gridRight = global::Shared.Numerics.NumberExtensions.Round(rect.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
					double gridLeft = global::Shared.Numerics.NumberExtensions.Round(rect.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
					double gridRightDelta = gridRight - rect.Right;
					double gridLeftDelta = gridLeft - rect.Left;
					double gridDeltaX = ((G2e.a2K.HvxU(b) || Math.Abs(gridRightDelta) <= Math.Abs(gridLeftDelta)) && !G2e.a2K.ivxp(b)) ? gridRightDelta : gridLeftDelta;
					if (Math.Abs(gridDeltaX) <= threshold)
					{
						snappedX = true;
						result.X = gridDeltaX;
					}
				}
			}

			// Only the four corner positions enter the proportional step, and only when aTbz
			// returns true for the value from AppHost.Services.
			bool isCorner = b == Position.BottomLeft || b == Position.TopLeft || b == Position.TopRight || b == Position.BottomRight;
			if (isCorner && DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE()))
			{
				// ratio is the original height over width, so a zero width yields an infinite or
				// NaN ratio.
				double ratio = a.Height / a.Width;
				// Y is derived from X when Y did not snap, or when both snapped and the X-implied
				// Y is smaller. For example, with ratio 0.5, X 4 and Y 6, 2 < 6, so Y becomes 2 or
				// -2.
				bool adjustY = !snappedY || (snappedX && Math.Abs(result.X * ratio) < Math.Abs(result.Y));
				// TopLeft and BottomRight move both axes with the same sign; the other two corners
				// use opposite signs.
				int direction = (b == Position.TopLeft || b == Position.BottomRight) ? 1 : -1;
				if (adjustY)
				{
					double proportionalY = direction * result.X * ratio;
					// If the derived value differs by more than 1e-5, it replaces the snapped one
					// and that axis is marked unsnapped, so no guide lines are built for it.
					if (!global::Shared.Numerics.NumberExtensions.IsNear(proportionalY, result.Y, 1E-05))
					{
						result.Y = proportionalY;
						snappedY = false;
					}
				}
				else
				{
					double proportionalX = direction * result.Y / ratio;
					if (!global::Shared.Numerics.NumberExtensions.IsNear(proportionalX, result.X, 1E-05))
					{
						result.X = proportionalX;
						snappedX = false;
					}
				}
			}

			// Guide line thickness is the converted width of a 10-unit size.
			double lineThickness = exQj.dxQC.jmrm(new UxuM(10d, 0d), c).Width;
			double offset = 0d;
			// offset, half of BMAA() floored, is added only to End guide lines.
			if (G2e.a2K.wvRH(Diagram.uCEn().BoxModel))
			{
				offset = global::Shared.Numerics.NumberExtensions.Floor(0.5 * BMAA());
			}

			// Builds one horizontal line per snapped Y location. Begin, Center and End follow the
			// same steps, except that End adds offset to its Y.
			if (snappedY && Wgh.zgc.PTqx<KeyValuePair<SnappingLocation, HorizontalGuide>>(yResults))
			{
				if (yResults.ContainsKey(SnappingLocation.Begin))
				{
					HorizontalGuide beginLine = yResults[SnappingLocation.Begin];
					double beginLeft = beginLine.Left;
					// A line end lying on the rectangle's left edge within 1e-5 moves by result.X,
					// so it follows the shifted rectangle, unless HvxU(b) holds.
					if (global::Shared.Numerics.NumberExtensions.IsNear(beginLeft, a.X, 1E-05) && !G2e.a2K.HvxU(b))
					{
						beginLeft += result.X;
					}
					double beginRight = beginLine.Right;
					if (global::Shared.Numerics.NumberExtensions.IsNear(beginRight, a.Right, 1E-05) && !G2e.a2K.ivxp(b))
					{
						beginRight += result.X;
					}
					// A zero-height rectangle carries the adjusted span at the guide's value.
					Qxqy beginRect = new Qxqy(beginLeft, beginLine.Value, beginRight - beginLeft, 0d);
					XyMy.Add(new HorizontalGuide(beginRect.Y, beginRect.X, beginRect.Right, lineThickness, beginLine.Rects));
				}
				if (yResults.ContainsKey(SnappingLocation.Center))
				{
					HorizontalGuide centerLine = yResults[SnappingLocation.Center];
					double centerLeft = centerLine.Left;
					if (global::Shared.Numerics.NumberExtensions.IsNear(centerLeft, a.X, 1E-05) && !G2e.a2K.HvxU(b))
					{
						centerLeft += result.X;
					}
					double centerRight = centerLine.Right;
					if (global::Shared.Numerics.NumberExtensions.IsNear(centerRight, a.Right, 1E-05) && !G2e.a2K.ivxp(b))
					{
						centerRight += result.X;
					}
					Qxqy centerRect = new Qxqy(centerLeft, centerLine.Value, centerRight - centerLeft, 0d);
					XyMy.Add(new HorizontalGuide(centerRect.Y, centerRect.X, centerRect.Right, lineThickness, centerLine.Rects));
				}
				if (yResults.ContainsKey(SnappingLocation.End))
				{
					HorizontalGuide endLine = yResults[SnappingLocation.End];
					double endLeft = endLine.Left;
					if (global::Shared.Numerics.NumberExtensions.IsNear(endLeft, a.X, 1E-05) && !G2e.a2K.HvxU(b))
					{
						endLeft += result.X;
					}
					double endRight = endLine.Right;
					if (global::Shared.Numerics.NumberExtensions.IsNear(endRight, a.Right, 1E-05) && !G2e.a2K.ivxp(b))
					{
						endRight += result.X;
					}
					Qxqy endRect = new Qxqy(endLeft, endLine.Value, endRight - endLeft, 0d);
					XyMy.Add(new HorizontalGuide(endRect.Y + offset, endRect.X, endRect.Right, lineThickness, endLine.Rects));
				}
			}

			// Without an X snap that PTqx accepts, the method returns here, after any horizontal
			// lines have been built.
			if (!snappedX || !Wgh.zgc.PTqx<KeyValuePair<SnappingLocation, VerticalGuide>>(xResults))
			{
				return result;
			}
			if (xResults.ContainsKey(SnappingLocation.Begin))
			{
				VerticalGuide beginLine = xResults[SnappingLocation.Begin];
				double beginTop = beginLine.Top;
				// Mirrors the horizontal case: ends matching the top or bottom of a move by
				// result.Y, unless Rvx6(b) or HvxA(b) holds respectively.
				if (global::Shared.Numerics.NumberExtensions.IsNear(beginTop, a.Y, 1E-05) && !G2e.a2K.Rvx6(b))
				{
					beginTop += result.Y;
				}
				double beginBottom = beginLine.Bottom;
				if (global::Shared.Numerics.NumberExtensions.IsNear(beginBottom, a.Bottom, 1E-05) && !G2e.a2K.HvxA(b))
				{
					beginBottom += result.Y;
				}
				Qxqy beginRect = new Qxqy(beginLine.Value, beginTop, 0d, beginBottom - beginTop);
				eyMM.Add(new VerticalGuide(beginRect.X, beginRect.Y, beginRect.Bottom, lineThickness, beginLine.Rects));
			}
			if (xResults.ContainsKey(SnappingLocation.Center))
			{
				VerticalGuide centerLine = xResults[SnappingLocation.Center];
				double centerTop = centerLine.Top;
				if (global::Shared.Numerics.NumberExtensions.IsNear(centerTop, a.Y, 1E-05) && !G2e.a2K.Rvx6(b))
				{
					centerTop += result.Y;
				}
				double centerBottom = centerLine.Bottom;
				if (global::Shared.Numerics.NumberExtensions.IsNear(centerBottom, a.Bottom, 1E-05) && !G2e.a2K.HvxA(b))
				{
					centerBottom += result.Y;
				}
				Qxqy centerRect = new Qxqy(centerLine.Value, centerTop, 0d, centerBottom - centerTop);
				eyMM.Add(new VerticalGuide(centerRect.X, centerRect.Y, centerRect.Bottom, lineThickness, centerLine.Rects));
			}
			if (xResults.ContainsKey(SnappingLocation.End))
			{
				VerticalGuide endLine = xResults[SnappingLocation.End];
				double endTop = endLine.Top;
				if (global::Shared.Numerics.NumberExtensions.IsNear(endTop, a.Y, 1E-05) && !G2e.a2K.Rvx6(b))
				{
					endTop += result.Y;
				}
				double endBottom = endLine.Bottom;
				if (global::Shared.Numerics.NumberExtensions.IsNear(endBottom, a.Bottom, 1E-05) && !G2e.a2K.HvxA(b))
				{
					endBottom += result.Y;
				}
				Qxqy endRect = new Qxqy(endLine.Value, endTop, 0d, endBottom - endTop);
				// The End vertical line is shifted by offset, matching the End horizontal line.
				eyMM.Add(new VerticalGuide(endRect.X + offset, endRect.Y, endRect.Bottom, lineThickness, endLine.Rects));
			}
			// The snapped flags are not returned; callers get only the delta and the two rebuilt
			// lists.
			return result;
		}
	}
}
