/*
 * Works out how far a rectangle being dragged or resized by a handle should move to snap, and
 * rebuilds the alignment lines in Qc3L (horizontal) and Lc3q (vertical). Each axis tries guides
 * first, then object alignment through IcTi(), then the grid. It keeps the first result that falls
 * within a tolerance derived from LcTc(). With a corner handle and the shift key held, one axis is
 * then recomputed from the other to keep the rectangle's height-to-width ratio. Lines found by
 * object snapping are moved to follow the snapped edges before being added, and both lists are
 * replaced on every call.
 */
using System;
using System.Collections.Generic;

namespace Lc1K
{
    public partial class Mc1u : WUWq.GridDefinition
    {
        /// <summary>
        /// Returns the offset to add to bounds; an axis that does not snap keeps 0. snapY and snapX
        /// switch each axis off entirely, and the returned line lists then hold nothing for that
        /// axis.
        /// </summary>
        internal global::Quaratia.Geometry.Vector2D ycqO(global::Geometry.Rect bounds, Quaratia.Platform.Position handle, xAkU.PAk1 scale, bool snapY = true, bool snapX = true)
        {
            // The tolerance and, further down, the line length both come from a width passed
            // through EASg with the same scale, so they change together with it.
            global::Geometry.Size2D toleranceSize = eAZd.PAZt.EASg(new global::Geometry.Size2D(LcTc(), 0d), scale);
            double tolerance = toleranceSize.Width;
            global::Quaratia.Geometry.Vector2D offset = global::Quaratia.Geometry.Vector2D.Zero;
            // New lists are assigned on each call, so lines from an earlier call are never carried
            // over; callers reading Qc3L or Lc3q see only this call's lines.
            Qc3L = new List<wyy6.eyyR.h1n8>();
            Lc3q = new List<wyy6.eyyR.f1er>();
            // These stay empty unless object snapping fills them through its out argument, so a
            // guide or grid snap draws no lines.
            Dictionary<wyy6.eyyR.SnappingLocation, wyy6.eyyR.f1er> verticalLines = new Dictionary<wyy6.eyyR.SnappingLocation, wyy6.eyyR.f1er>();
            Dictionary<wyy6.eyyR.SnappingLocation, wyy6.eyyR.h1n8> horizontalLines = new Dictionary<wyy6.eyyR.SnappingLocation, wyy6.eyyR.h1n8>();
            // These flags gate the later stages on each axis and decide which line lists are built
            // at the end.
            bool snappedY = false;
            bool snappedX = false;

            if (snapY)
            {
                if (SnapToGuides)
                {
                    // The guide positions for the vertical axis are requested with false and those
                    // for the horizontal axis with true; Rcq1 picks an integer guide position for
                    // each edge.
                    zVPW.PVPe<int> guides = ccMD(false);
                    int bottomGuide = Rcq1(guides, bounds.Bottom, "");
                    int topGuide = Rcq1(guides, bounds.Top, "");
                    double bottomDelta = bottomGuide - bounds.Bottom;
                    double topDelta = topGuide - bounds.Top;
                    // The bottom edge is used when A16E(handle) holds or its move is no larger
                    // than the top's, but never when K16m(handle) holds. A tie between the two
                    // edges goes to the bottom.
                    bool useBottom = (global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle) || Math.Abs(bottomDelta) <= Math.Abs(topDelta)) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle);
                    double delta = useBottom ? bottomDelta : topDelta;
                    // A guide farther away than the tolerance is ignored, which leaves snappedY
                    // false so object and grid snapping still get a chance.
                    if (Math.Abs(delta) <= tolerance)
                    {
                        snappedY = true;
                        offset.Y = delta;
                    }
                }
                // Object snapping also runs when only guide snapping is on, and it is skipped when
                // IcTi() returns null.
                if (!snappedY && (SnapToObjects || SnapToGuides) && IcTi() != null)
                {
                    // Copy is set again before each alignment call, so Jyyp and Pyyz work from
                    // zcbO()'s current value.
                    IcTi().Copy = zcbO();
                    double objectDelta = IcTi().Jyyp(bounds, bounds, tolerance, handle, out horizontalLines);
                    if (eVaz.mVap.yV7Q<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.h1n8>>(horizontalLines))
                    {
                        snappedY = true;
                        // When the handle passes A16E or K16m and AV7e holds for the lines with
                        // sh.eyr.fcx, the object delta is doubled; for example, 3 becomes 6.
                        bool bothEdges = (global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle) || global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle))
                            && eVaz.mVap.AV7e<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.h1n8>>(horizontalLines, sh.eyr.fcx);
                        offset.Y = objectDelta * (bothEdges ? 2 : 1);
                    }
                }
                // The grid is only consulted when neither guides nor objects snapped this axis.
                if (SnapToGrid && !snappedY)
                {
                    // Each edge is rounded to the nearest grid multiple, with halves rounded away
                    // from zero. For example, with a grid height of 10, Bottom 47 gives 50 (delta
                    // 3) and Top 22 gives 20 (delta -2).
                    double gridBottom = global::Utilities.Numerics.NumericExtensions.Round(bounds.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                    double gridTop = global::Utilities.Numerics.NumericExtensions.Round(bounds.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                    double bottomDelta = gridBottom - bounds.Bottom;
                    double topDelta = gridTop - bounds.Top;
                    // Continuing that example, |3| > |-2|, so the top's -2 is used unless
                    // A16E(handle) forces the bottom; it applies if the tolerance is at least 2.
                    bool useBottom = (global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle) || Math.Abs(bottomDelta) <= Math.Abs(topDelta)) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle);
                    double delta = useBottom ? bottomDelta : topDelta;
                    if (Math.Abs(delta) <= tolerance)
                    {
                        snappedY = true;
                        offset.Y = delta;
                    }
                }
            }

            // The horizontal axis repeats the vertical steps, with M163 and w16t playing the roles
            // that A16E and K16m play above.
            if (snapX)
            {
                if (SnapToGuides)
                {
                    zVPW.PVPe<int> guides = ccMD(true);
                    int rightGuide = Rcq1(guides, bounds.Right, "");
                    int leftGuide = Rcq1(guides, bounds.Left, "");
                    double rightDelta = rightGuide - bounds.Right;
                    double leftDelta = leftGuide - bounds.Left;
                    // Right is preferred on a tie or when M163(handle) holds, and never used when
                    // w16t(handle) holds.
                    bool useRight = (global::Quaratia.Platform.PlatformEnumExtensions.M163(handle) || Math.Abs(rightDelta) <= Math.Abs(leftDelta)) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle);
                    double delta = useRight ? rightDelta : leftDelta;
                    if (Math.Abs(delta) <= tolerance)
                    {
                        snappedX = true;
                        offset.X = delta;
                    }
                }
                if (!snappedX && (SnapToObjects || SnapToGuides) && IcTi() != null)
                {
                    IcTi().Copy = zcbO();
                    double objectDelta = IcTi().Pyyz(bounds, bounds, tolerance, handle, out verticalLines);
                    if (eVaz.mVap.yV7Q<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.f1er>>(verticalLines))
                    {
                        snappedX = true;
                        // Doubling follows the same rule as the vertical case, using fcy instead
                        // of fcx.
                        bool bothEdges = (global::Quaratia.Platform.PlatformEnumExtensions.M163(handle) || global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle))
                            && eVaz.mVap.AV7e<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.f1er>>(verticalLines, sh.eyr.fcy);
                        offset.X = objectDelta * (bothEdges ? 2 : 1);
                    }
                }
                if (SnapToGrid && !snappedX)
                {
                    double gridRight = global::Utilities.Numerics.NumericExtensions.Round(bounds.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                    double gridLeft = global::Utilities.Numerics.NumericExtensions.Round(bounds.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                    double rightDelta = gridRight - bounds.Right;
                    double leftDelta = gridLeft - bounds.Left;
                    bool useRight = (global::Quaratia.Platform.PlatformEnumExtensions.M163(handle) || Math.Abs(rightDelta) <= Math.Abs(leftDelta)) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle);
                    double delta = useRight ? rightDelta : leftDelta;
                    if (Math.Abs(delta) <= tolerance)
                    {
                        snappedX = true;
                        offset.X = delta;
                    }
                }
            }

            // Only the four corner handles take part in ratio locking; edge and other handles skip
            // it.
            bool isCorner = handle == Quaratia.Platform.Position.BottomLeft
                || handle == Quaratia.Platform.Position.TopLeft
                || handle == Quaratia.Platform.Position.TopRight
                || handle == Quaratia.Platform.Position.BottomRight;
            if (isCorner && global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D()))
            {
                // The ratio comes from the bounds before the offset is applied.
                double ratio = bounds.Height / bounds.Width;
                bool deriveY;
                // An axis that did not snap is the one derived; if both snapped, the derived axis
                // is the one whose ratio-based value would be the smaller move.
                if (!snappedY)
                {
                    deriveY = true;
                }
                else if (!snappedX)
                {
                    deriveY = false;
                }
                else
                {
                    deriveY = Math.Abs(offset.X * ratio) < Math.Abs(offset.Y);
                }
                // The TopLeft and BottomRight handles move both axes in the same sign, while the
                // other two corners move them in opposite signs. For example, with a ratio of 0.5
                // and offset.X = 4, TopLeft gives Y = 2 and TopRight gives Y = -2.
                int direction = (handle == Quaratia.Platform.Position.TopLeft || handle == Quaratia.Platform.Position.BottomRight) ? 1 : -1;
                if (deriveY)
                {
                    // Clearing snappedY after overwriting offset.Y stops horizontal lines from
                    // being drawn, since the edge no longer sits on them.
                    double adjustedY = direction * offset.X * ratio;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(adjustedY, offset.Y, 1e-05))
                    {
                        offset.Y = adjustedY;
                        snappedY = false;
                    }
                }
                else
                {
                    // Clearing snappedX here makes the method return before any vertical lines are
                    // built.
                    double adjustedX = direction * offset.Y / ratio;
                    if (!global::Utilities.Numerics.NumericExtensions.IsNear(adjustedX, offset.X, 1e-05))
                    {
                        offset.X = adjustedX;
                        snappedX = false;
                    }
                }
            }

            // This is the length passed to each new line; it is scaled the same way as the
            // tolerance.
            global::Geometry.Size2D lineSize = eAZd.PAZt.EASg(new global::Geometry.Size2D(10d, 0d), scale);
            double lineLength = lineSize.Width;
            double lineShift = 0d;
            // With this box model setting, lines at the End location are shifted by half of
            // Zoom, passed through XVu7.
            if (global::Quaratia.Platform.PlatformEnumExtensions.u1RL(Diagram.rFrX().BoxModel))
            {
                lineShift = global::Utilities.Numerics.NumericExtensions.Floor(0.5 * Zoom);
            }

            // Horizontal lines are only built when the Y axis is still snapped and object snapping
            // filled the dictionary; each of the up to three locations yields at most one line.
            if (snappedY && eVaz.mVap.yV7Q<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.h1n8>>(horizontalLines))
            {
                if (horizontalLines.ContainsKey(wyy6.eyyR.SnappingLocation.Begin))
                {
                    wyy6.eyyR.h1n8 line = horizontalLines[wyy6.eyyR.SnappingLocation.Begin];
                    double start = line.a1n2;
                    // An endpoint that coincides with the moving left edge is shifted by offset.X
                    // so the line reaches the edge after it moves. The shift is skipped when
                    // M163(handle) holds, which is also the case where the right edge is
                    // preferred.
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(start, bounds.X, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.M163(handle))
                    {
                        start += offset.X;
                    }
                    double end = line.c1np;
                    // The same applies to the right end: it follows offset.X unless w16t(handle)
                    // holds.
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(end, bounds.Right, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle))
                    {
                        end += offset.X;
                    }
                    global::Geometry.Rect lineRect = new global::Geometry.Rect(start, line.J1nJ, end - start, 0d);
                    Qc3L.Add(new wyy6.eyyR.h1n8(lineRect.Y, lineRect.X, lineRect.Right, lineLength, line.M1ex));
                }
                if (horizontalLines.ContainsKey(wyy6.eyyR.SnappingLocation.Center))
                {
                    wyy6.eyyR.h1n8 line = horizontalLines[wyy6.eyyR.SnappingLocation.Center];
                    double start = line.a1n2;
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(start, bounds.X, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.M163(handle))
                    {
                        start += offset.X;
                    }
                    double end = line.c1np;
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(end, bounds.Right, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle))
                    {
                        end += offset.X;
                    }
                    global::Geometry.Rect lineRect = new global::Geometry.Rect(start, line.J1nJ, end - start, 0d);
                    Qc3L.Add(new wyy6.eyyR.h1n8(lineRect.Y, lineRect.X, lineRect.Right, lineLength, line.M1ex));
                }
                if (horizontalLines.ContainsKey(wyy6.eyyR.SnappingLocation.End))
                {
                    wyy6.eyyR.h1n8 line = horizontalLines[wyy6.eyyR.SnappingLocation.End];
                    double start = line.a1n2;
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(start, bounds.X, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.M163(handle))
                    {
                        start += offset.X;
                    }
                    double end = line.c1np;
                    if (global::Utilities.Numerics.NumericExtensions.IsNear(end, bounds.Right, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.w16t(handle))
                    {
                        end += offset.X;
                    }
                    global::Geometry.Rect lineRect = new global::Geometry.Rect(start, line.J1nJ, end - start, 0d);
                    // Only the End line gets lineShift, and it is added to its Y coordinate.
                    Qc3L.Add(new wyy6.eyyR.h1n8(lineRect.Y + lineShift, lineRect.X, lineRect.Right, lineLength, line.M1ex));
                }
            }

            // When X did not snap or no vertical lines were found, the method returns here, with
            // Qc3L already complete and Lc3q left empty.
            if (!snappedX || !eVaz.mVap.yV7Q<KeyValuePair<wyy6.eyyR.SnappingLocation, wyy6.eyyR.f1er>>(verticalLines))
            {
                return offset;
            }

            if (verticalLines.ContainsKey(wyy6.eyyR.SnappingLocation.Begin))
            {
                wyy6.eyyR.f1er line = verticalLines[wyy6.eyyR.SnappingLocation.Begin];
                double top = line.H1eN;
                // The vertical line's top follows offset.Y when it sits on bounds.Y, unless
                // A16E(handle) holds; its bottom likewise follows unless K16m(handle) holds.
                if (global::Utilities.Numerics.NumericExtensions.IsNear(top, bounds.Y, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle))
                {
                    top += offset.Y;
                }
                double bottom = line.W1ec;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bottom, bounds.Bottom, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle))
                {
                    bottom += offset.Y;
                }
                global::Geometry.Rect lineRect = new global::Geometry.Rect(line.H1eg, top, 0d, bottom - top);
                Lc3q.Add(new wyy6.eyyR.f1er(lineRect.X, lineRect.Y, lineRect.Bottom, lineLength, line.o1eI));
            }
            if (verticalLines.ContainsKey(wyy6.eyyR.SnappingLocation.Center))
            {
                wyy6.eyyR.f1er line = verticalLines[wyy6.eyyR.SnappingLocation.Center];
                double top = line.H1eN;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(top, bounds.Y, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle))
                {
                    top += offset.Y;
                }
                double bottom = line.W1ec;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bottom, bounds.Bottom, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle))
                {
                    bottom += offset.Y;
                }
                global::Geometry.Rect lineRect = new global::Geometry.Rect(line.H1eg, top, 0d, bottom - top);
                Lc3q.Add(new wyy6.eyyR.f1er(lineRect.X, lineRect.Y, lineRect.Bottom, lineLength, line.o1eI));
            }
            if (verticalLines.ContainsKey(wyy6.eyyR.SnappingLocation.End))
            {
                wyy6.eyyR.f1er line = verticalLines[wyy6.eyyR.SnappingLocation.End];
                double top = line.H1eN;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(top, bounds.Y, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.A16E(handle))
                {
                    top += offset.Y;
                }
                double bottom = line.W1ec;
                if (global::Utilities.Numerics.NumericExtensions.IsNear(bottom, bounds.Bottom, 1e-05) && !global::Quaratia.Platform.PlatformEnumExtensions.K16m(handle))
                {
                    bottom += offset.Y;
                }
                global::Geometry.Rect lineRect = new global::Geometry.Rect(line.H1eg, top, 0d, bottom - top);
                // The End vertical line takes lineShift on X, matching the Y shift of the End
                // horizontal line.
                Lc3q.Add(new wyy6.eyyR.f1er(lineRect.X + lineShift, lineRect.Y, lineRect.Bottom, lineLength, line.o1eI));
            }
            // The offset returned here includes any ratio adjustment, which is the value both line
            // lists were built against.
            return offset;
        }
    }
}
