/*
 * Builds the fill, border and placeholder geometry for a rectangular shape whose edges can each be
 * shown or hidden and whose corners can each be rounded. Init reads border and corner visibility
 * masks from a style context and passes them to XcqQ. XcqQ sets the visible edges, the
 * rounded-corner flags and the clamped corner radius that NFWU and BuildOutline later read, so it
 * has to run before them. BuildOutline produces the segments for corners and edges, and the
 * split-path and closed-outline helpers reshape that list. ScqK sizes the inset of the
 * placeholder's diagonal cross.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace IrxD {
    // Renderer elements representing a bordered wireframe shape and its border.
    public class nrxI : yrx9.wrxR {
        /// <summary>
        /// The four inner fields are the bounds shrunk by cornerRadius on every side; BuildOutline
        /// uses them as arc centres and as the points where straight edges meet an arc.
        /// </summary>
        private double innerTop; // top horizontal axis coordinate
        private double innerBottom; // bottom horizontal axis coordinate
        private double innerLeft; // left vertical axis coordinate
        private double innerRight; // right vertical axis coordinate
        private double cornerRadius; // corner radius used as edge offset

        /// <summary>
        /// Assigned by reference, not copied, to the corner fields, so an in-place change would
        /// reach every instance.
        /// </summary>
        private static readonly List<bool> NoRoundedCorners = new List<bool> {
            false, false, false, false
        };

        /// <summary>
        /// The four corners of the unit square, listed in order around it.
        /// </summary>
        public static readonly List<irxv.srxh> ccqV = new List<irxv.srxh> {
            new irxv.srxh(0.0, 0.0),
            new irxv.srxh(1.0, 0.0),
            new irxv.srxh(1.0, 1.0),
            new irxv.srxh(0.0, 1.0)
        };

        // rounded flag per corner: top left, top right, bottom right, bottom left
        private List<bool> roundedCorners;

        // corners whose curve joins two visible border edges, same order as above
        private List<bool> curvedBorderCorners;

        // visibility per edge: top, right, bottom, left
        private bool[] visibleEdges;

        protected override void Init(
          OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> branchPointContext,
          Shape branchPointShape,
          DrxM.prxs branchPointBackground,
          double scaletoFit,
          BoxModel boxModel,
          double uiScale,
          bool shouldScaleFromDevicePixel,
          lrnn.xrnx branchPointRenderContext) {
            base.Init(branchPointContext, branchPointShape, branchPointBackground, scaletoFit, boxModel, uiScale, shouldScaleFromDevicePixel, branchPointRenderContext);
            // ScqA is used when no context is passed, and XcqQ may still override the masks by
            // shape type.
            var context = branchPointContext ?? ScqA;
            var backgroundCorner = context.Value;
            var borderVisibility = backgroundCorner.BorderVisibility;
            var cornerVisibility = backgroundCorner.CornerVisibility;
            XcqQ(branchPointBackground, borderVisibility, cornerVisibility);
        }

        internal void XcqQ(DrxM.prxs bounds, Position borderVisibility, Position cornerVisibility) {
            // Some shape types force both masks to one fixed value, which discards the style's
            // masks; any other type keeps the masks passed in.
            switch ((int)Type) {
            case 2:
                cornerVisibility = (Position)13;
                borderVisibility = (Position)13;
                break;
            case 3:
                cornerVisibility = (Position)7;
                borderVisibility = (Position)7;
                break;
            case 4:
                cornerVisibility = (Position)14;
                borderVisibility = (Position)14;
                break;
            case 5:
                cornerVisibility = (Position)11;
                borderVisibility = (Position)11;
                break;
            case 10:
                cornerVisibility = (Position)15;
                borderVisibility = (Position)15;
                break;
            }

            Wcq6.BorderVisibility = borderVisibility;
            // Edge flags are read back through BorderVisibility after the mask is stored, in top,
            // right, bottom, left order.
            visibleEdges = new[] {
                l50.i5Q.VqRU(BorderVisibility), l50.i5Q.YqRL(BorderVisibility), l50.i5Q.JqRo(BorderVisibility), l50.i5Q.wqR9(BorderVisibility)
            };

            // BuildOutline subtracts the inset from the radius, so a corner only curves when the
            // radius reaches the border inset (Ccql) or the fill inset (fcqR).
            var isBorderRadiusReached = ocq7() >= Ccql;
            var isFillRadiusReached = ocq7() >= fcqR;

            // A radius within 1E-05 of zero leaves every corner square.
            if (global::MathUtilities.MathExtensions.IsZero(ocq7(), 1E-05)) {
                roundedCorners = NoRoundedCorners;
            } else {
                // A fill corner rounds only if its flag is set and its two neighbouring edges are
                // both shown or both hidden; when both are shown the fill radius must also be
                // reached. Top left, for example, checks left (3) and top (0).
                roundedCorners = new List<bool> {
                    l50.i5Q.OqRH(cornerVisibility) && visibleEdges[3] == visibleEdges[0] && (isFillRadiusReached || !visibleEdges[3]),
                    l50.i5Q.AqRV(cornerVisibility) && visibleEdges[0] == visibleEdges[1] && (isFillRadiusReached || !visibleEdges[0]),
                    l50.i5Q.CqRD(cornerVisibility) && visibleEdges[1] == visibleEdges[2] && (isFillRadiusReached || !visibleEdges[1]),
                    l50.i5Q.pqRp(cornerVisibility) && visibleEdges[2] == visibleEdges[3] && (isFillRadiusReached || !visibleEdges[2])
                };
            }

            if (!isBorderRadiusReached || global::MathUtilities.MathExtensions.IsZero(ocq7(), 1E-05)) {
                curvedBorderCorners = NoRoundedCorners;
            } else {
                // A border corner curves only when both of its edges are visible.
                curvedBorderCorners = new List<bool> {
                    l50.i5Q.OqRH(cornerVisibility) && visibleEdges[3] && visibleEdges[0],
                    l50.i5Q.AqRV(cornerVisibility) && visibleEdges[0] && visibleEdges[1],
                    l50.i5Q.CqRD(cornerVisibility) && visibleEdges[1] && visibleEdges[2],
                    l50.i5Q.pqRp(cornerVisibility) && visibleEdges[2] && visibleEdges[3]
                };
            }

            // Two rounded corners on one side may each take only half of it. Example: bounds 100
            // by 40, ocq7() 30, top left and bottom left rounded: height is shared, so
            // verticalMargin is 20; width is not, so horizontalMargin is 100 and cornerRadius
            // becomes 20.
            var isHeightShared = (roundedCorners[0] && roundedCorners[3]) || (roundedCorners[1] && roundedCorners[2]);
            var isWidthShared = (roundedCorners[0] && roundedCorners[1]) || (roundedCorners[3] && roundedCorners[2]);
            var verticalMargin = isHeightShared ? bounds.Height / 2.0 : bounds.Height;
            var horizontalMargin = isWidthShared ? bounds.Width / 2.0 : bounds.Width;

            cornerRadius = Math.Min(ocq7(), Math.Min(verticalMargin, horizontalMargin));
            innerTop = bounds.Top + cornerRadius;
            innerBottom = bounds.Bottom - cornerRadius;
            innerLeft = bounds.Left + cornerRadius;
            innerRight = bounds.Right - cornerRadius;
        }

        public override void NFWU() {
            // The fill outline uses the fill inset and the rounded-corner flags, and emits every
            // edge.
            if (PcqS) {
                Rc2V(BuildClosedOutline(fcqR, false));
            }

            ocqE.AddRange(SplitIntoVisiblePaths(Ccql));

            // With every edge visible the border paths stay in ocqE and rcqc gets their stroke,
            // plus a merged closed outline at the zcqi inset when SFWs() holds.
            if (BorderVisibility == Position.All) {
                rcqc.AddRange(wc2h(ocqE, BorderWidth));
                if (SFWs()) {
                    rcqc.Add(FHt.jHD.c2ed(FHt.jHD.Select(BuildClosedOutline(zcqi, true), segment => segment.xFQx())));
                }
            } else {
                // With any edge hidden, the paths and their stroke move to Tcqe and PcqI, leaving
                // ocqE and rcqc empty.
                Tcqe.AddRange(ocqE);
                PcqI = wc2h(ocqE, BorderWidth);
                ocqE.Clear();
                rcqc.Clear();
            }

            if (Type != Shape.Placeholder) {
                return;
            }

            // The inset is zero unless Cql5 accepts fcq4, so without it the diagonals run from 0
            // to 1 in the coordinates multiplied by bcq3.
            var nearInset = ScqK(Mcgv(), l50.i5Q.Cql5(fcq4) ? BorderWidth * 0.5 : 0.0);
            var farInset = 1.0 - nearInset;
            var topLeft = bcq3 * new irxv.srxh(nearInset, nearInset);
            var topRight = bcq3 * new irxv.srxh(farInset, nearInset);
            var bottomLeft = bcq3 * new irxv.srxh(nearInset, farInset);
            var bottomRight = bcq3 * new irxv.srxh(farInset, farInset);
            // Tcqe is replaced, so for a placeholder only the two crossing diagonals remain there
            // and in PcqI.
            Tcqe = new List<List<vrx0.CrxQ>> {
                new List<vrx0.CrxQ> {new BrxG.Trxq(topLeft, bottomRight)},
                new List<vrx0.CrxQ> {new BrxG.Trxq(topRight, bottomLeft)}
            };
            PcqI = wc2h(Tcqe, BorderWidth);
        }

        private IEnumerable<List<vrx0.CrxQ>> SplitIntoVisiblePaths(double inset) {
            // Hidden edges come back as null here because segment combining is off.
            IEnumerable<vrx0.CrxQ> enumerable = BuildOutline(inset, curvedBorderCorners, false);
            var source = new List<vrx0.CrxQ>();
            var source2 = new List<List<vrx0.CrxQ>> {source};
            var list = source2;
            foreach (var segment in enumerable) {
                // A null ends the current path, and a new one is opened only when F2en accepts the
                // current path.
                if (segment == null) {
                    if (FHt.jHD.F2en(source)) {
                        source = new List<vrx0.CrxQ>();
                        list.Add(source);
                    }
                } else {
                    source.Add(segment);
                }
            }

            // A trailing path that F2en rejects is dropped.
            var arg = FHt.jHD.Last(list);
            if (!FHt.jHD.F2en(arg)) {
                list.Remove(arg);
            }

            // The outline begins with the top-left corner and ends with the left edge, so when top
            // and left are both visible the last path is prepended to the first to join the run
            // across that corner.
            if (list.Count > 1 && visibleEdges[0] && visibleEdges[3]) {
                var arg2 = FHt.jHD.Last(list);
                list.Remove(arg2);
                arg2.AddRange(list[0]);
                list[0] = arg2;
            }

            return list;
        }

        private List<vrx0.CrxQ> BuildClosedOutline(double inset, bool merge) {
            // A copy is passed, so BuildOutline cannot alias the shared corner list.
            var corners = new List<bool>(roundedCorners);
            var outline = FHt.jHD.c2ed(BuildOutline(inset, corners, true));
            var segments = merge ? GrxU.urxJ.EcOc(outline) : outline;
            // Segments for which kFQR(0.01) holds are removed after the optional EcOc merge.
            return FHt.jHD.c2ed(FHt.jHD.G2Em(segments, segment => !segment.kFQR(0.01)));
        }

        /// <summary>
        /// Emits, for i from 0 to 3, corner i's arc when its flag is set, then edge i. A hidden
        /// edge becomes null unless shouldCombineSegments is true.
        /// </summary>
        private IEnumerable<vrx0.CrxQ> BuildOutline(double inset, IList<bool> isCurveSegmentMerged,
          bool shouldCombineSegments) {
            var array = new Vrxd.Qrx3[4];
            var edgePoints = new[] {irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ};
            // A hidden edge gets no inset, so the outline keeps to the bounds on that side.
            var topInset = !visibleEdges[0] ? 0.0 : inset;
            var rightInset = !visibleEdges[1] ? 0.0 : inset;
            var bottomInset = !visibleEdges[2] ? 0.0 : inset;
            var leftInset = !visibleEdges[3] ? 0.0 : inset;
            var left = Mcgv().Left + leftInset;
            var top = Mcgv().Top + topInset;
            var right = Mcgv().Right - rightInset;
            var bottom = Mcgv().Bottom - bottomInset;
            // Each arc joins two points on adjacent inset sides around an inner-corner centre. Its
            // radius is cornerRadius minus the top inset for top corners and minus the bottom
            // inset for bottom corners.
            if (isCurveSegmentMerged[0]) {
                array[0] = new Vrxd.Qrx3(new irxv.srxh(left, innerTop), new irxv.srxh(innerLeft, top),
                    new irxv.srxh(innerLeft, innerTop), cornerRadius - topInset, false);
            } else {
                edgePoints[0] = new irxv.srxh(left, top);
            }

            if (isCurveSegmentMerged[1]) {
                array[1] = new Vrxd.Qrx3(new irxv.srxh(innerRight, top), new irxv.srxh(right, innerTop),
                    new irxv.srxh(innerRight, innerTop), cornerRadius - topInset, false);
            } else {
                edgePoints[1] = new irxv.srxh(right, top);
            }

            if (isCurveSegmentMerged[2]) {
                array[2] = new Vrxd.Qrx3(new irxv.srxh(right, innerBottom), new irxv.srxh(innerRight, bottom),
                    new irxv.srxh(innerRight, innerBottom), cornerRadius - bottomInset, false);
            } else {
                edgePoints[2] = new irxv.srxh(right, bottom);
            }

            if (isCurveSegmentMerged[3]) {
                array[3] = new Vrxd.Qrx3(new irxv.srxh(innerLeft, bottom), new irxv.srxh(left, innerBottom),
                    new irxv.srxh(innerLeft, innerBottom), cornerRadius - bottomInset, false);
            } else {
                edgePoints[3] = new irxv.srxh(left, bottom);
            }

            // previous starts at 3, so corner 0 supplies the end of the left edge as well as the
            // start of the top edge.
            var previous = 3;
            var list = new List<vrx0.CrxQ>();
            var starts = new[] {irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ};
            var ends = new[] {irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ, irxv.srxh.TcjZ};
            for (var i = 0; i < 4; i++) {
                // An arc gives edge i its start and the previous edge its end; a square corner
                // gives both edges the same point.
                if (isCurveSegmentMerged[i]) {
                    starts[i] = array[i].UcOj;
                    ends[previous] = array[i].ucO7;
                } else {
                    starts[i] = ends[previous] = edgePoints[i];
                }

                previous = i;
            }

            for (var i = 0; i < 4; i++) {
                if (isCurveSegmentMerged[i]) {
                    list.Add(array[i]);
                }

                list.Add(visibleEdges[i] || shouldCombineSegments ? new BrxG.Trxq(starts[i], ends[i]) : null);
            }

            return list;
        }

        /// <summary>
        /// Returns halfBorderWidth times longer over diagonal, divided by the shorter side. When
        /// Width equals Height, Height is taken as shorter, which gives the same result.
        /// </summary>
        internal static double ScqK(object bounds, double halfBorderWidth) {
            var size = (zrxP.Erx4)bounds;
            double shorter;
            double longer;
            if (size.Width < size.Height) {
                shorter = size.Width;
                longer = size.Height;
            } else {
                shorter = size.Height;
                longer = size.Width;
            }

            // Example: 30 by 40, halfBorderWidth 2: ratio 0.75, factor 1/1.25 = 0.8, result 2 ×
            // 0.8 / 30 ≈ 0.0533, so farInset is about 0.9467.
            var ratio = shorter / longer;
            var factor = 1.0 / Math.Sqrt(ratio * ratio + 1.0);
            return halfBorderWidth * factor / shorter;
        }
    }
}
