/*
 * Computes the offset that snaps a moved or resized rectangle, and rebuilds the marker lines that
 * show each snap. The vertical axis is handled first, then the horizontal one. On each axis it
 * tries guides, then objects, then the grid, and a later stage runs only if no earlier stage
 * locked that axis. If Shift is held on a corner position, one axis is then recomputed from the
 * other using the initial rectangle's aspect ratio. Finally, marker lines from the object snap
 * dictionaries are put into xO7S and iO7F, which each call replaces with new lists.
 */
using System;
using System.Collections.Generic;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        internal irxv.srxh DGv9(DrxM.prxs initialRectangle, Quaratia.Platform.Position position, lrbk.FrbA matrix, bool snapVertically = true, bool snapHorizontally = true)
        {
            // The snap threshold is a gGCF()-wide vector put through matrix. Its Width is the one
            // limit used by the guide, object and grid stages on both axes.
            double snapDistance = lrVk.hrVA.lnXd(new xrnm.wrnp(gGCF(), 0d), matrix).Width;
            var rect = initialRectangle;
            var result = irxv.srxh.BcjK;
            // The marker lists are replaced, not cleared, so a caller holding the old list does
            // not see it change. Only the latest call's markers are reachable through the fields.
            xO7S = new List<r9L.u9t.u1l>();
            iO7F = new List<r9L.u9t.E1z>();
            var xSnaps = new Dictionary<r9L.u9t.SnappingLocation, r9L.u9t.E1z>();
            // These start empty. Only the object queries fill them, through their out parameters,
            // so a guide or grid lock leaves them as these empty dictionaries.
            var ySnaps = new Dictionary<r9L.u9t.SnappingLocation, r9L.u9t.u1l>();
            bool yLockFound = false;
            bool xLockFound = false;

            if (snapVertically)
            {
                if (SnapToGuides)
                {
                    var yGuides = IGvY(false);
                    int bottomGuide = xGvs(yGuides, rect.Bottom, "");
                    int topGuide = xGvs(yGuides, rect.Top, "");
                    double bottomDiff = bottomGuide - rect.Bottom;
                    double topDiff = topGuide - rect.Top;
                    // The bottom difference wins when VqRU(position) holds, or when it is no
                    // larger in magnitude than the top one. JqRo(position) overrides both and
                    // forces the top. For example, bottom 3 and top -5 gives 3, and a tie also
                    // picks bottom.
                    double guideDiff = (l50.i5Q.VqRU(position) || Math.Abs(bottomDiff) <= Math.Abs(topDiff)) && !l50.i5Q.JqRo(position) ? bottomDiff : topDiff;
                    // The test is inclusive, so a difference exactly equal to snapDistance still
                    // snaps.
                    if (Math.Abs(guideDiff) <= snapDistance)
                    {
                        yLockFound = true;
                        result.Y = guideDiff;
                    }
                }

                // Object snapping runs only without a guide lock and only when HGCh() returns an
                // object. HGCh() is called again on each use.
                if (!yLockFound && (SnapToObjects || SnapToGuides) && HGCh() != null)
                {
                    // Copy is assigned from IGtS() right before each query, so the query sees the
                    // value current at this call.
                    HGCh().Copy = IGtS();
                    double objectDiff = HGCh().JglG(rect, initialRectangle, snapDistance, position, out ySnaps);
                    // The axis locks only when F2en accepts the dictionary returned by JglG.
                    if (FHt.jHD.F2en<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.u1l>>(ySnaps))
                    {
                        yLockFound = true;
                        bool doubled = (l50.i5Q.VqRU(position) || l50.i5Q.JqRo(position))
                            && FHt.jHD.b2eI<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.u1l>>(ySnaps, new kHp.VHP<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.u1l>, bool>(HQ4.sq.ezj.fdn));
                        // The offset is doubled when position passes VqRU or JqRo and b2eI holds
                        // over the snaps with fdn. For example, 4 becomes 8.
                        result.Y = objectDiff * (doubled ? 2 : 1);
                    }
                }

                if (SnapToGrid && !yLockFound)
                {
                    // Each edge is rounded to the nearest grid multiple, with halves rounded away
                    // from zero. With height 10, a bottom of 47 rounds to 50 for a diff of 3. A
                    // bottom of 45 also gives 50, for a diff of 5.
                    double bottomGrid = global::MathUtilities.MathExtensions.Round(rect.Bottom / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                    double topGrid = global::MathUtilities.MathExtensions.Round(rect.Top / GridSize.Height, 0, MidpointRounding.AwayFromZero) * GridSize.Height;
                    double bottomDiff = bottomGrid - rect.Bottom;
                    double topDiff = topGrid - rect.Top;
                    double gridDiff = (l50.i5Q.VqRU(position) || Math.Abs(bottomDiff) <= Math.Abs(topDiff)) && !l50.i5Q.JqRo(position) ? bottomDiff : topDiff;
                    if (Math.Abs(gridDiff) <= snapDistance)
                    {
                        yLockFound = true;
                        result.Y = gridDiff;
                    }
                }
            }

            // This mirrors the vertical pass, using Right/Left, GridSize.Width, zglO, fdo, and
            // wqR9/YqRL in place of VqRU/JqRo.
            if (snapHorizontally)
            {
                if (SnapToGuides)
                {
                    var xGuides = IGvY(true);
                    int rightGuide = xGvs(xGuides, rect.Right, "");
                    int leftGuide = xGvs(xGuides, rect.Left, "");
                    double rightDiff = rightGuide - rect.Right;
                    double leftDiff = leftGuide - rect.Left;
                    // A tie again favours the right edge, unless YqRL(position) forces the left
                    // one.
                    double guideDiff = (l50.i5Q.wqR9(position) || Math.Abs(rightDiff) <= Math.Abs(leftDiff)) && !l50.i5Q.YqRL(position) ? rightDiff : leftDiff;
                    if (Math.Abs(guideDiff) <= snapDistance)
                    {
                        xLockFound = true;
                        result.X = guideDiff;
                    }
                }

                if (!xLockFound && (SnapToObjects || SnapToGuides) && HGCh() != null)
                {
                    HGCh().Copy = IGtS();
                    double objectDiff = HGCh().zglO(rect, initialRectangle, snapDistance, position, out xSnaps);
                    if (FHt.jHD.F2en<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.E1z>>(xSnaps))
                    {
                        xLockFound = true;
                        bool doubled = (l50.i5Q.wqR9(position) || l50.i5Q.YqRL(position))
                            && FHt.jHD.b2eI<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.E1z>>(xSnaps, new kHp.VHP<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.E1z>, bool>(HQ4.sq.ezj.fdo));
                        result.X = objectDiff * (doubled ? 2 : 1);
                    }
                }

                if (SnapToGrid && !xLockFound)
                {
                    double rightGrid = global::MathUtilities.MathExtensions.Round(rect.Right / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                    double leftGrid = global::MathUtilities.MathExtensions.Round(rect.Left / GridSize.Width, 0, MidpointRounding.AwayFromZero) * GridSize.Width;
                    double rightDiff = rightGrid - rect.Right;
                    double leftDiff = leftGrid - rect.Left;
                    double gridDiff = (l50.i5Q.wqR9(position) || Math.Abs(rightDiff) <= Math.Abs(leftDiff)) && !l50.i5Q.YqRL(position) ? rightDiff : leftDiff;
                    if (Math.Abs(gridDiff) <= snapDistance)
                    {
                        xLockFound = true;
                        result.X = gridDiff;
                    }
                }
            }

            // Only the four corner positions can trigger proportional adjustment.
            bool isCorner = position == Quaratia.Platform.Position.BottomLeft
                || position == Quaratia.Platform.Position.TopLeft
                || position == Quaratia.Platform.Position.TopRight
                || position == Quaratia.Platform.Position.BottomRight;
            // Shift is read from the key state given by B7o.O78.jq5V().TFR2().
            if (isCorner && Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2()))
            {
                // The ratio comes from initialRectangle, not from the snapped offsets, so the
                // proportion kept is the rectangle's original one.
                double ratio = initialRectangle.Height / initialRectangle.Width;
                // X drives when there is no vertical lock, or when both axes locked and X scaled
                // by the ratio is smaller than Y. For example, with ratio 0.5, X 4 and Y 3, |2| <
                // 3, so Y becomes ±2.
                bool followX = !yLockFound || (xLockFound && Math.Abs(result.X * ratio) < Math.Abs(result.Y));
                // TopLeft and BottomRight give Y the same sign as X, while the other two corners
                // flip it.
                int direction = position == Quaratia.Platform.Position.TopLeft || position == Quaratia.Platform.Position.BottomRight ? 1 : -1;
                if (followX)
                {
                    double height = direction * result.X * ratio;
                    if (!global::MathUtilities.MathExtensions.IsClose(height, result.Y, 1e-05))
                    {
                        result.Y = height;
                        // The overwritten axis loses its lock, so no marker lines are drawn for it
                        // below.
                        yLockFound = false;
                    }
                }
                else
                {
                    double width = direction * result.Y / ratio;
                    if (!global::MathUtilities.MathExtensions.IsClose(width, result.X, 1e-05))
                    {
                        result.X = width;
                        xLockFound = false;
                    }
                }
            }

            // Marker size is a 10-unit vector put through the same matrix as snapDistance.
            double markerSize = lrVk.hrVA.lnXd(new xrnm.wrnp(10d, 0d), matrix).Width;
            double offset = 0d;
            // The offset is half of xGCy(), floored. It is used only when zqlS accepts the
            // diagram's BoxModel, and only on End markers.
            if (l50.i5Q.zqlS(Diagram.pFVH().BoxModel))
            {
                offset = global::MathUtilities.MathExtensions.Floor(0.5 * xGCy());
            }

            // Lines are drawn only if the vertical axis is still locked and the dictionary passes
            // F2en.
            if (yLockFound && FHt.jHD.F2en<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.u1l>>(ySnaps))
            {
                if (ySnaps.ContainsKey(r9L.u9t.SnappingLocation.Begin))
                {
                    var snap = ySnaps[r9L.u9t.SnappingLocation.Begin];
                    double left = snap.Jqg6;
                    // A line endpoint that coincides with the initial rectangle's left edge is
                    // moved by result.X, so the line follows the snapped rectangle. This is
                    // skipped when wqR9(position) holds.
                    if (global::MathUtilities.MathExtensions.IsClose(left, initialRectangle.X, 1e-05) && !l50.i5Q.wqR9(position))
                        left = left + result.X;
                    double right = snap.Pqgs;
                    if (global::MathUtilities.MathExtensions.IsClose(right, initialRectangle.Right, 1e-05) && !l50.i5Q.YqRL(position))
                        right = right + result.X;
                    // The line is a zero-height rectangle at bqgA. Its Y, X and Right, plus
                    // markerSize and Uqg9, feed the u1l marker.
                    var line = new DrxM.prxs(left, snap.bqgA, right - left, 0d);
                    xO7S.Add(new r9L.u9t.u1l(line.Y, line.X, line.Right, markerSize, snap.Uqg9));
                }

                if (ySnaps.ContainsKey(r9L.u9t.SnappingLocation.Center))
                {
                    var snap = ySnaps[r9L.u9t.SnappingLocation.Center];
                    double left = snap.Jqg6;
                    if (global::MathUtilities.MathExtensions.IsClose(left, initialRectangle.X, 1e-05) && !l50.i5Q.wqR9(position))
                        left = left + result.X;
                    double right = snap.Pqgs;
                    if (global::MathUtilities.MathExtensions.IsClose(right, initialRectangle.Right, 1e-05) && !l50.i5Q.YqRL(position))
                        right = right + result.X;
                    var line = new DrxM.prxs(left, snap.bqgA, right - left, 0d);
                    xO7S.Add(new r9L.u9t.u1l(line.Y, line.X, line.Right, markerSize, snap.Uqg9));
                }

                if (ySnaps.ContainsKey(r9L.u9t.SnappingLocation.End))
                {
                    var snap = ySnaps[r9L.u9t.SnappingLocation.End];
                    double left = snap.Jqg6;
                    if (global::MathUtilities.MathExtensions.IsClose(left, initialRectangle.X, 1e-05) && !l50.i5Q.wqR9(position))
                        left = left + result.X;
                    double right = snap.Pqgs;
                    if (global::MathUtilities.MathExtensions.IsClose(right, initialRectangle.Right, 1e-05) && !l50.i5Q.YqRL(position))
                        right = right + result.X;
                    var line = new DrxM.prxs(left, snap.bqgA, right - left, 0d);
                    // Only the End marker is shifted by offset. Begin and Center keep their raw
                    // coordinates.
                    xO7S.Add(new r9L.u9t.u1l(line.Y + offset, line.X, line.Right, markerSize, snap.Uqg9));
                }
            }

            // Horizontal snaps give vertical lines. Top and bottom endpoints are adjusted by
            // result.Y, mirroring the block above, under VqRU and JqRo.
            if (xLockFound && FHt.jHD.F2en<KeyValuePair<r9L.u9t.SnappingLocation, r9L.u9t.E1z>>(xSnaps))
            {
                if (xSnaps.ContainsKey(r9L.u9t.SnappingLocation.Begin))
                {
                    var snap = xSnaps[r9L.u9t.SnappingLocation.Begin];
                    double top = snap.TqgU;
                    if (global::MathUtilities.MathExtensions.IsClose(top, initialRectangle.Y, 1e-05) && !l50.i5Q.VqRU(position))
                        top = top + result.Y;
                    double bottom = snap.HqgQ;
                    if (global::MathUtilities.MathExtensions.IsClose(bottom, initialRectangle.Bottom, 1e-05) && !l50.i5Q.JqRo(position))
                        bottom = bottom + result.Y;
                    // The line is a zero-width rectangle at Xqgm, spanning top to bottom.
                    var line = new DrxM.prxs(snap.Xqgm, top, 0d, bottom - top);
                    iO7F.Add(new r9L.u9t.E1z(line.X, line.Y, line.Bottom, markerSize, snap.yqgh));
                }

                if (xSnaps.ContainsKey(r9L.u9t.SnappingLocation.Center))
                {
                    var snap = xSnaps[r9L.u9t.SnappingLocation.Center];
                    double top = snap.TqgU;
                    if (global::MathUtilities.MathExtensions.IsClose(top, initialRectangle.Y, 1e-05) && !l50.i5Q.VqRU(position))
                        top = top + result.Y;
                    double bottom = snap.HqgQ;
                    if (global::MathUtilities.MathExtensions.IsClose(bottom, initialRectangle.Bottom, 1e-05) && !l50.i5Q.JqRo(position))
                        bottom = bottom + result.Y;
                    var line = new DrxM.prxs(snap.Xqgm, top, 0d, bottom - top);
                    iO7F.Add(new r9L.u9t.E1z(line.X, line.Y, line.Bottom, markerSize, snap.yqgh));
                }

                if (xSnaps.ContainsKey(r9L.u9t.SnappingLocation.End))
                {
                    var snap = xSnaps[r9L.u9t.SnappingLocation.End];
                    double top = snap.TqgU;
                    if (global::MathUtilities.MathExtensions.IsClose(top, initialRectangle.Y, 1e-05) && !l50.i5Q.VqRU(position))
                        top = top + result.Y;
                    double bottom = snap.HqgQ;
                    if (global::MathUtilities.MathExtensions.IsClose(bottom, initialRectangle.Bottom, 1e-05) && !l50.i5Q.JqRo(position))
                        bottom = bottom + result.Y;
                    var line = new DrxM.prxs(snap.Xqgm, top, 0d, bottom - top);
                    // As with the horizontal lines, offset is applied only to the End marker's X.
                    iO7F.Add(new r9L.u9t.E1z(line.X + offset, line.Y, line.Bottom, markerSize, snap.yqgh));
                }
            }

            // An axis that did not snap keeps the value it had in irxv.srxh.BcjK.
            return result;
        }
    }
}
