/*
 * Builds outlines for a heart, a drop, a tag and a speech bubble, plus flipped drop and tag
 * variants, as point lists in a 0..1 space relative to a rectangle, and turns the chosen one into
 * paths in NFWU. The lists are laid out in groups of three: a point followed by two control
 * entries for the segment leaving it, with TcjZ filling a control slot. Each static generator
 * takes the rectangle (cast to zrxP.Erx4) and an offset distance in absolute units, which becomes
 * a fraction by dividing it by the rectangle's width or height. The speech bubble takes the most
 * steps: jcY3 snaps the tail anchors to the body (AcYS), spreads them apart (VcYy) and fits them
 * onto rounded corners (FitAnchorToCorner). It then walks the Octants ring to emit sides and
 * corners, splicing the tail in through EdgeSegments and CornerSegments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using SmartPoint = Quaratia.Platform.Drawing.SmartPoint;

namespace Erx5 {
    public class NrxF : yrx9.wrxR {
        /// <summary>
        /// The ring that jcY3 walks around the bubble body: even indices are the four sides, odd
        /// indices the corners between their neighbours. Its order matches edgeStarts and corners
        /// in jcY3, where the corner at odd index k is corners[k / 2], e.g. index 5 (Right | Down)
        /// is corners[2].
        /// </summary>
        private static readonly Direction[] Octants = new Direction[]
        {
            Direction.Left,
            Direction.Left | Direction.Up,
            Direction.Up,
            Direction.Up | Direction.Right,
            Direction.Right,
            Direction.Right | Direction.Down,
            Direction.Down,
            Direction.Left | Direction.Down
        };

        /// <summary>
        /// Picks one outline function by Type and calls it up to four times with different
        /// displacements: fcqR for the Kc2Z path when PcqS holds, Ccql (or 0.0) for the main path,
        /// zcqi for the path passed through oc2o, and the main points again for the curves added to
        /// ocqE.
        /// </summary>
        public override void NFWU() {
            // Any Type without a case below keeps this default, so every call yields an empty
            // point list.
            Func<double, List<irxv.srxh>> outline = displacement => new List<irxv.srxh>();
            switch (Type) {
                case Shape.Tag:
                    outline = TagOutline;
                    break;
                case Shape.TagFlipped:
                    outline = FlippedTagOutline;
                    break;
                case Shape.Drop:
                    outline = DropOutline;
                    break;
                case Shape.DropFlipped:
                    outline = FlippedDropOutline;
                    break;
                case Shape.Heart:
                    outline = HeartOutline;
                    break;
                case Shape.SpeechBubbleRight:
                    outline = SpeechBubbleOutline;
                    break;
            }
            if (PcqS) {
                Rc2V(yrx9.wrxR.Kc2Z(bcq3, outline(fcqR)));
            }
            // When SFWs() is true, the main path is built at displacement 0.0 and a second path at
            // zcqi is added next to it; otherwise only one path is built at Ccql.
            bool doubled = SFWs();
            List<irxv.srxh> points = outline(doubled ? 0.0 : Ccql);
            rcqc.Add(yrx9.wrxR.rc2K(bcq3, points));
            if (doubled) {
                rcqc.Add(yrx9.wrxR.rc2K(bcq3, yrx9.wrxR.oc2o(outline(zcqi))));
            }
            // The curves come from the same points as the first path in rcqc, so ocqE follows that
            // outline; only the first curve list is used, each curve mapped through bcq3.
            List<List<LrK2.ErKC>> curves = drnJ.trno.Kcer(yrx9.wrxR.mcgu(points));
            ocqE.Add(curves[0].Select<LrK2.ErKC, vrx0.CrxQ>(curve => curve.iFQi(point => bcq3 * point)).ToList());
        }
        /// <summary>
        /// Heart outline. A b within 1E-05 of zero returns the base list. Any other b rebuilds
        /// every point moved inward by b, using b / width for x and b / height for y, so the same
        /// absolute gap holds on both axes.
        /// </summary>
        internal static IEnumerable<irxv.srxh> XcYu(object a, double b = 0.0) {
            irxv.srxh item = new irxv.srxh(0.5, 0.1);
            bool flag = global::MathUtilities.MathExtensions.IsZero(b, 1E-05);
            List<irxv.srxh> result;
            if (flag) {
                // Six groups of three: for example (0.0, 0.29) has control entries (0.0, 0.7) and
                // TcjZ, and the bottom point (0.5, 1.0) has TcjZ and (1.0, 0.7). The right half
                // mirrors the left about x = 0.5.
                result = new List<irxv.srxh>
                {
                    item,
                    new irxv.srxh(0.4, 0.0),
                    new irxv.srxh(0.3, 0.0),
                    new irxv.srxh(0.25, 0.0),
                    new irxv.srxh(0.15, 0.0),
                    new irxv.srxh(0.0, 0.1),
                    new irxv.srxh(0.0, 0.29),
                    new irxv.srxh(0.0, 0.7),
                    irxv.srxh.TcjZ,
                    new irxv.srxh(0.5, 1.0),
                    irxv.srxh.TcjZ,
                    new irxv.srxh(1.0, 0.7),
                    new irxv.srxh(1.0, 0.29),
                    new irxv.srxh(1.0, 0.1),
                    new irxv.srxh(0.85, 0.0),
                    new irxv.srxh(0.75, 0.0),
                    new irxv.srxh(0.7, 0.0),
                    new irxv.srxh(0.6, 0.0)
                };
            } else {
                // a is read as zrxP.Erx4 only on this branch, so a zero b never touches it. For a
                // 200 x 100 rectangle and b = 10, width = 0.05 and height = 0.1. num is the
                // mirrored right-hand x.
                double width = b / ((zrxP.Erx4)a).Width;
                double height = b / ((zrxP.Erx4)a).Height;
                double num = 1.0 - width;
                irxv.srxh start;
                irxv.srxh end;
                // The top dip and the bottom point are not on straight sides. Each is found by
                // offsetting a base edge with bcgj and reading the y of that offset line at x =
                // 0.5 with Jcg7.
                yrx9.wrxR.bcgj(new BrxG.Trxq(item, new irxv.srxh(0.4, 0.0)), width, height, out start, out end, false);
                double y = yrx9.wrxR.Jcg7(start, end, 0.5);
                irxv.srxh bottomStart;
                irxv.srxh bottomEnd;
                yrx9.wrxR.bcgj(new BrxG.Trxq(new irxv.srxh(0.5, 1.0), new irxv.srxh(0.6, 0.93)), width, height, out bottomStart, out bottomEnd, false);
                double y2 = yrx9.wrxR.Jcg7(bottomStart, bottomEnd, 0.5);
                // Each aligned value keeps its base value when the offset is zero and is pinned
                // where the offset reaches a fixed mark. alignedTileHeight goes from 0.1 at height
                // 0 to 0.29 at height 0.29, e.g. height 0.1 gives 0.29 - 0.19 * 0.19 / 0.29 ≈
                // 0.166. alignedNotchWidth goes from 0.15 to 0.25. alignedNotchHeight goes from
                // 0.7 at y2 = 1 to 0.29 at y2 = 0.29.
                double alignedTileHeight = 0.29 - 0.18999999999999997 * (0.29 - height) / 0.29;
                double alignedNotchWidth = 0.25 - 0.1 * (0.25 - width) / 0.25;
                double alignedNotchHeight = 0.29 + 0.41 * (y2 - 0.29) / 0.71;
                result = new List<irxv.srxh>
                {
                    new irxv.srxh(0.5, y),
                    new irxv.srxh(0.4, height),
                    new irxv.srxh(0.3, height),
                    new irxv.srxh(0.25, height),
                    new irxv.srxh(alignedNotchWidth, height),
                    new irxv.srxh(width, alignedTileHeight),
                    new irxv.srxh(width, 0.29),
                    new irxv.srxh(width, alignedNotchHeight),
                    irxv.srxh.TcjZ,
                    new irxv.srxh(0.5, y2),
                    irxv.srxh.TcjZ,
                    new irxv.srxh(num, alignedNotchHeight),
                    new irxv.srxh(num, 0.29),
                    new irxv.srxh(num, alignedTileHeight),
                    new irxv.srxh(1.0 - alignedNotchWidth, height),
                    new irxv.srxh(0.75, height),
                    new irxv.srxh(0.7, height),
                    new irxv.srxh(0.6, height)
                };
            }
            return result;
        }
        /// <summary>
        /// Drop outline, four groups of three starting at the top point (0.5, 0.0). It uses the
        /// same zero-offset rule and the same b / width and b / height scaling as XcYu.
        /// </summary>
        internal static IEnumerable<irxv.srxh> VcYl(object a, double b = 0.0) {
            irxv.srxh item = new irxv.srxh(0.5, 0.0);
            bool flag = global::MathUtilities.MathExtensions.IsZero(b, 1E-05);
            List<irxv.srxh> result;
            if (flag) {
                result = new List<irxv.srxh>
                {
                    item,
                    new irxv.srxh(0.3, 0.25),
                    new irxv.srxh(0.0, 0.4),
                    new irxv.srxh(0.0, 0.65),
                    new irxv.srxh(0.0, 0.78),
                    new irxv.srxh(0.1, 1.0),
                    new irxv.srxh(0.5, 1.0),
                    new irxv.srxh(0.9, 1.0),
                    new irxv.srxh(1.0, 0.78),
                    new irxv.srxh(1.0, 0.65),
                    new irxv.srxh(1.0, 0.4),
                    new irxv.srxh(0.7, 0.25)
                };
            } else {
                // num is the offset bottom y and num2 the mirrored right-hand x.
                double width = b / ((zrxP.Erx4)a).Width;
                double height = b / ((zrxP.Erx4)a).Height;
                double num = 1.0 - height;
                double num2 = 1.0 - width;
                irxv.srxh start;
                irxv.srxh end;
                yrx9.wrxR.bcgj(new BrxG.Trxq(item, new irxv.srxh(0.3, 0.25)), width, height, out start, out end, false);
                double y = yrx9.wrxR.Jcg7(start, end, 0.5);
                // Each control keeps its base value at zero offset and is squeezed toward the
                // point it is measured from. For example, alignedNotchWidth = width + (0.5 -
                // width) * 0.6 gives 0.3 for width 0 and 0.34 for width 0.1. alignedMainHeight2
                // gives 0.78 at height 0 and 0.65 at height 0.35.
                double alignedNotchWidth = width + (0.5 - width) * 0.3 / 0.5;
                double alignedTileHeight = width + (0.5 - width) * 0.1 / 0.5;
                double alignedNotchHeight = y + (0.65 - y) * 0.25 / 0.65;
                double alignedMainHeight = y + (0.65 - y) * 0.4 / 0.65;
                double alignedMainHeight2 = 0.65 + (0.35 - height) * 0.13 / 0.35;
                result = new List<irxv.srxh>
                {
                    new irxv.srxh(0.5, y),
                    new irxv.srxh(alignedNotchWidth, alignedNotchHeight),
                    new irxv.srxh(width, alignedMainHeight),
                    new irxv.srxh(width, 0.65),
                    new irxv.srxh(width, alignedMainHeight2),
                    new irxv.srxh(alignedTileHeight, num),
                    new irxv.srxh(0.5, num),
                    new irxv.srxh(1.0 - alignedTileHeight, num),
                    new irxv.srxh(num2, alignedMainHeight2),
                    new irxv.srxh(num2, 0.65),
                    new irxv.srxh(num2, alignedMainHeight),
                    new irxv.srxh(1.0 - alignedNotchWidth, alignedNotchHeight)
                };
            }
            return result;
        }
        /// <summary>
        /// Tag outline: a pointed head on the right and a body to its left. b rounds the two left
        /// corners and c offsets the whole outline. Points and controls are returned in groups of
        /// three.
        /// </summary>
        internal static IEnumerable<irxv.srxh> tcYR(object a, double b, double c = 0.0) {
            // num is the head length in absolute units, capped at a fifth of... rather, capped at
            // height / 2.5 and at the full width. For a 100 x 50 rectangle: num = 20, num2 = 0.2,
            // num3 = min(5, 4) / 100 = 0.04 and num4 = 0.02, so the head starts at x = 0.8 and top
            // and bottom sit at x = 0.84.
            double num = Math.Min(((zrxP.Erx4)a).Height / 2.5, ((zrxP.Erx4)a).Width);
            double num2 = num / ((zrxP.Erx4)a).Width;
            double num3 = Math.Min(num / 4.0, 4.0) / ((zrxP.Erx4)a).Width;
            double num4 = num3 / 2.0;
            irxv.srxh bottom = new irxv.srxh(1.0 - num2 + num3, 1.0);
            irxv.srxh top = new irxv.srxh(1.0 - num2 + num3, 0.0);
            // Head points run from the top-left of the head to the tip at (1.0, 0.5) and down to
            // its bottom-left. The two HnX9 points are taken from the top and bottom at x = 1 -
            // num2 + num3 using num4. list2 is the left edge, traversed bottom then top.
            List<irxv.srxh> list = new List<irxv.srxh>
            {
                new irxv.srxh(1.0 - num2, 0.0),
                lrVk.hrVA.HnX9(top, bottom, num4),
                new irxv.srxh(1.0, 0.5),
                lrVk.hrVA.HnX9(bottom, top, num4),
                new irxv.srxh(1.0 - num2, 1.0)
            };
            List<irxv.srxh> list2 = new List<irxv.srxh>
            {
                new irxv.srxh(0.0, 1.0),
                new irxv.srxh(0.0, 0.0)
            };
            // A zero b means no rounded corners. A head that fills the whole width (num2 near 1)
            // leaves no body to round. Either way, everything is emitted as straight segments.
            bool flag = global::MathUtilities.MathExtensions.IsZero(b, 1E-05) || global::MathUtilities.MathExtensions.IsOne(num2, 1E-05);
            List<irxv.srxh> result;
            if (flag) {
                list.AddRange(list2);
                // item starts as the last point, so the check wraps around. This drops each point
                // equal to the one before it, including a first point equal to the last, e.g. when
                // the left edge coincides with the head.
                List<irxv.srxh> list3 = new List<irxv.srxh>();
                irxv.srxh item = list.Last<irxv.srxh>();
                foreach (irxv.srxh current in list)
                {
                    bool flag2 = current != item;
                    if (flag2)
                    {
                        list3.Add(current);
                    }
                    item = current;
                }
                // With a nonzero c, the polygon is replaced by the junction points Lcgr computes
                // for offset c.
                bool flag3 = global::MathUtilities.MathExtensions.IsZero(c, 1E-05);
                if (flag3)
                {
                    return ToStraightSegments(list3);
                }
                return ToStraightSegments(from junction in yrx9.wrxR.Lcgr(list3, a, c, true)
                    select junction.pcOJ);
            } else {
                // num5 is the corner size, clamped to b, to the body width left of the head, and
                // to half the height. For 100 x 50 with num2 = 0.2 and b = 10 it stays 10, giving
                // num6 = 0.1 and num7 = 0.2.
                double num5 = Math.Min(((zrxP.Erx4)a).Width * (1.0 - num2), b);
                num5 = Math.Min(((zrxP.Erx4)a).Height * 0.5, num5);
                double num6 = num5 / ((zrxP.Erx4)a).Width;
                double num7 = num5 / ((zrxP.Erx4)a).Height;
                double num8 = 0.0;
                double num9 = 0.0;
                // Curve controls sit at 0.44 of the corner size from the corner, e.g. num10 =
                // 0.044 and num11 = 0.088 in the example above.
                double num10 = num6 * 0.43999999999999995;
                double num11 = num7 * 0.43999999999999995;
                bool flag4 = !global::MathUtilities.MathExtensions.IsZero(c, 1E-05);
                List<irxv.srxh> list4;
                if (flag4)
                {
                    // With an offset, the corner is pulled in by c / width and c / height. The
                    // controls are rescaled into the shortened span, so num10 still equals num8
                    // when the control fraction is zero.
                    num8 = c / ((zrxP.Erx4)a).Width;
                    num9 = c / ((zrxP.Erx4)a).Height;
                    num10 = num8 + num10 * (num6 - num8) / num6;
                    num11 = num9 + num11 * (num7 - num9) / num7;
                    list.AddRange(list2);
                    // The head and left edge are offset together through Lcgr. Y2eX is applied to
                    // the result, points for which jcjQ is true are dropped, and the rest become
                    // straight segments.
                    IEnumerable<Trxu.xrx6> source = FHt.jHD.Y2eX(yrx9.wrxR.Lcgr(list.ToList(), a, c, true), 5L);
                    list4 = ToStraightSegments((from junction in source
                        select junction.pcOJ).Where((irxv.srxh c2) => !c2.jcjQ())).ToList();
                } else
                {
                    list4 = ToStraightSegments(list).ToList<irxv.srxh>();
                }
                // Closes the outline with two rounded left corners. Bottom-left runs from (num6, 1
                // - num9) with two controls to (num8, 1 - num7), straight up the left edge to
                // (num8, num7), then top-left with two controls to (num6, num9), and straight on
                // to the head.
                list4.AddRange(new irxv.srxh[]
                {
                    new irxv.srxh(num6, 1.0 - num9),
                    new irxv.srxh(num10, 1.0 - num9),
                    new irxv.srxh(num8, 1.0 - num11),
                    new irxv.srxh(num8, 1.0 - num7),
                    irxv.srxh.TcjZ,
                    irxv.srxh.TcjZ,
                    new irxv.srxh(num8, num7),
                    new irxv.srxh(num8, num11),
                    new irxv.srxh(num10, num9),
                    new irxv.srxh(num6, num9),
                    irxv.srxh.TcjZ,
                    irxv.srxh.TcjZ
                });
                result = list4;
            }
            return result;
        }
        /// <summary>
        /// Pairs each point with two TcjZ control entries, the form the outline lists use for a
        /// straight segment. An empty input gives an empty list.
        /// </summary>
        private static IEnumerable<irxv.srxh> ToStraightSegments(IEnumerable<irxv.srxh> points) {
            List<irxv.srxh> list = new List<irxv.srxh>();
            foreach (irxv.srxh point in points) {
                list.Add(point);
                list.Add(irxv.srxh.TcjZ);
                list.Add(irxv.srxh.TcjZ);
            }
            return list;
        }
        /// <summary>
        /// Speech bubble outline. a is the rectangle, b the corner rounding, c an existing
        /// lrnn.xrnx / Qrng.QrnS object or null, d is passed to QcnV, and e is an offset distance.
        /// The result is in the 0..1 space of the rectangle.
        /// </summary>
        internal static IEnumerable<irxv.srxh> jcY3(object a, double b, object c, bool d, double e = 0.0) {
            zrxP.Erx4 rect = (zrxP.Erx4)a;
            Dictionary<SmartPoint, irxv.srxh> points = c == null ? null : ((lrnn.xrnx)c).icnw;
            double radius;
            DrxM.prxs body;
            Direction startSide = Direction.Down;
            Direction endSide = Direction.Down;
            // Without c, the anchors, notch and radius come from QcnV, and the body spans the full
            // width from the top down to the first anchor's y.
            if (c == null) {
                points = Qrng.QrnS.QcnV(rect, b, d, out radius);
                body = new DrxM.prxs(0.0, 0.0, 1.0, points[SmartPoint.SpeechAnchor1].Y);
            } else {
                Qrng.QrnS bubble = (Qrng.QrnS)c;
                body = bubble.kcnX;
                // With c, the body and both anchor sides come from the bubble. The radius is
                // recomputed from b and the absolute height and width the body leaves free in the
                // rectangle.
                radius = Qrng.QrnS.AcnD(rect.pFWB(), b, (1.0 - body.Height) * rect.Height, (1.0 - body.Width) * rect.Width);
                startSide = bubble.wcnp(true);
                endSide = bubble.wcnp(false);
            }
            irxv.srxh start = points[SmartPoint.SpeechAnchor1];
            irxv.srxh end = points[SmartPoint.SpeechAnchor2];
            irxv.srxh notch = points[SmartPoint.SpeechNotchPoint];
            // Order matters: anchors are first snapped onto the body edge facing the notch, then
            // spread apart, and only then moved onto a rounded corner, so each step works on the
            // previous step's position.
            AcYS(body, notch, ref start, ref startSide);
            AcYS(body, notch, ref end, ref endSide);
            VcYy(startSide, endSide, body, rect.pFWB(), ref start, ref end);
            Direction startCorner = FitAnchorToCorner(body, rect.pFWB(), radius, startSide, ref start, notch);
            Direction endCorner = FitAnchorToCorner(body, rect.pFWB(), radius, endSide, ref end, notch);
            // The sign of the ^ product of the notch-to-anchor vectors tells on which side one
            // anchor lies from the other. turnsLeft is for the adjusted anchors and wasLeft for
            // the original ones. When the original anchors differ by BcjK, the adjusted sign is
            // reused.
            bool turnsLeft = ((start - notch) ^ (end - notch)) > 0.0;
            bool wasLeft;
            if (points[SmartPoint.SpeechAnchor1] - points[SmartPoint.SpeechAnchor2] == irxv.srxh.BcjK)
            {
                wasLeft = turnsLeft;
            } else
            {
                irxv.srxh toFirst = points[SmartPoint.SpeechAnchor1] - points[SmartPoint.SpeechNotchPoint];
                irxv.srxh toSecond = points[SmartPoint.SpeechAnchor2] - points[SmartPoint.SpeechNotchPoint];
                wasLeft = (toFirst ^ toSecond) > 0.0;
            }
            // swapped is true when snapping or spreading reversed the order of the anchors. The
            // tail is then emitted from last to first so it does not cross itself.
            bool swapped = turnsLeft ^ wasLeft;
            Direction firstSide;
            Direction lastSide;
            irxv.srxh first;
            irxv.srxh last;
            Direction firstCorner;
            Direction lastCorner;
            // first and last are ordered by the original winding, so first always belongs to the
            // octant the outline reaches earlier.
            if (wasLeft)
            {
                firstSide = endSide;
                lastSide = startSide;
                first = end;
                last = start;
                firstCorner = endCorner;
                lastCorner = startCorner;
            } else
            {
                firstSide = startSide;
                lastSide = endSide;
                first = start;
                last = end;
                firstCorner = startCorner;
                lastCorner = endCorner;
            }
            // Each anchor's octant is its corner if FitAnchorToCorner placed it on one, otherwise
            // its side. Either stays -1 if nothing matches.
            List<Direction> skipped = new List<Direction>();
            int firstOctant = -1;
            int lastOctant = -1;
            for (int i = 0; i < Octants.Length; i++)
            {
                if (MatchesOctant(firstCorner, firstSide, Octants[i]))
                {
                    firstOctant = i;
                }
                if (MatchesOctant(lastCorner, lastSide, Octants[i]))
                {
                    lastOctant = i;
                }
            }
            // Collects the octants strictly between first and last, walking forward and wrapping
            // from 7 to 0. These sides and corners lie under the tail and are not drawn. For
            // example, first 7 and last 1 skip only Left (index 0), and first 2 and last 4 skip
            // only Up | Right.
            for (int i = firstOctant; i != lastOctant; i++) {
                if (i != firstOctant) {
                    skipped.Add(Octants[i]);
                }
                if (i == Octants.Length - 1) {
                    i = -1;
                }
            }
            bool rounded = !global::MathUtilities.MathExtensions.IsZero(b, 1E-05);
            // Nine entries: the first anchor, a straight run to the notch, and a straight run to
            // the other anchor, in normalized coordinates.
            List<irxv.srxh> tail = new List<irxv.srxh>
            {
                swapped ? last : first,
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ,
                notch,
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ,
                swapped ? first : last,
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ
            };
            // scaledTail and the corner arcs are in absolute units, so offsets and arc
            // intersections use real distances.
            List<irxv.srxh> scaledTail = tail.Select(point => point * rect.Size).ToList();
            List<irxv.srxh> result = new List<irxv.srxh>();
            double left = body.Left * rect.Width;
            double right = body.Right * rect.Width;
            double top = body.Top * rect.Height;
            double bottom = body.Bottom * rect.Height;
            // One arc per body corner, in the same order as the odd Octants entries.
            Vrxd.Qrx3[] corners = new Vrxd.Qrx3[]
            {
                CornerArc(Octants[1], left, top, radius),
                CornerArc(Octants[3], right, top, radius),
                CornerArc(Octants[5], right, bottom, radius),
                CornerArc(Octants[7], left, bottom, radius)
            };
            // A nonzero e shrinks or grows the body, the corner arcs and the tail by e, all in
            // absolute units.
            if (!global::MathUtilities.MathExtensions.IsZero(e, 1E-05))
            {
                BrxG.Trxq firstEdge = new BrxG.Trxq(scaledTail[0], scaledTail[3]);
                BrxG.Trxq lastEdge = new BrxG.Trxq(scaledTail[6], scaledTail[3]);
                irxv.srxh sum = firstEdge.FcOx() + lastEdge.FcOx();
                // Compares e times VcjF of the sum of the two edges' FcOx vectors with the size of
                // their ^ product. The result decides below whether an inward offset keeps the
                // tail.
                bool wideNotch = sum.VcjF() * e < Math.Abs(firstEdge.FcOx() ^ lastEdge.FcOx());
                // prxs - e is applied in absolute units, then the body is brought back to
                // fractions so edgeStarts below uses the offset body.
                DrxM.prxs offsetBody = new DrxM.prxs(body.Location * rect.Size, body.Size * rect.Size);
                offsetBody = offsetBody - e;
                body = new DrxM.prxs(offsetBody.Location / rect.Size, offsetBody.Size / rect.Size);
                // Corners are only offset while the radius clearly exceeds e. Otherwise they
                // collapse, and a tail end sitting on a corner (odd octant) is moved to a
                // neighbouring side octant. The neighbour is picked by IsWrapped and removed from
                // skipped so its edge is drawn with the tail.
                if (radius > e && !global::MathUtilities.MathExtensions.IsClose(radius, e, 1E-05)) {
                    for (int i = 0; i < corners.Length; i++) {
                        corners[i] = (Vrxd.Qrx3)corners[i].jFWb(e, true);
                    }
                } else
                {
                    if (firstOctant % 2 == 1)
                    {
                        if (IsWrapped(firstOctant, lastOctant))
                        {
                            global::MathUtilities.MathExtensions.DecrementCyclic(8, ref firstOctant);
                        } else
                        {
                            global::MathUtilities.MathExtensions.IncrementCyclic(8, ref firstOctant);
                        }
                        skipped.Remove(Octants[firstOctant]);
                    }
                    if (lastOctant % 2 == 1)
                    {
                        if (IsWrapped(firstOctant, lastOctant))
                        {
                            global::MathUtilities.MathExtensions.IncrementCyclic(8, ref lastOctant);
                        } else
                        {
                            global::MathUtilities.MathExtensions.DecrementCyclic(8, ref lastOctant);
                        }
                        skipped.Remove(Octants[lastOctant]);
                    }
                }
                // The radius shrinks by |e| and never goes below 0. A zero radius stops corners
                // from being drawn in the loop below.
                radius = Math.Max(radius - Math.Abs(e), 0.0);
                bool inward = e < 0.0;
                // An inward offset of a narrow notch drops the tail: with both octants at -1 and
                // nothing skipped, the loop below draws the plain body.
                if (!wideNotch & inward)
                {
                    firstOctant = -1;
                    lastOctant = -1;
                    skipped = new List<Direction>();
                } else {
                    GrxU.urxJ firstOffset = firstEdge.jFWb(e, true);
                    GrxU.urxJ lastOffset = lastEdge.jFWb(e, false);
                    // The two tail edges are offset to opposite sides by e. Their crossing becomes
                    // the new notch tip, or the midpoint between the anchors when they do not
                    // cross.
                    List<Trxu.xrx6[]> crossings = firstOffset.MFWZ(lastOffset, false, inward, false);
                    irxv.srxh tip;
                    if (!crossings.Any()) {
                        tip = (scaledTail[0] + scaledTail[6]) * 0.5;
                    } else
                    {
                        tip = crossings[0][0].pcOJ;
                    }
                    Direction firstDirection = Octants[firstOctant];
                    Direction lastDirection = Octants[lastOctant];
                    irxv.srxh newFirst;
                    // A tail end on a side octant is moved to where the line through the offset
                    // edge and the tip meets that side of offsetBody. For sides where Vertical
                    // holds the side's y is fixed and x is solved with dcgG; for the others x is
                    // fixed and y is solved with Jcg7.
                    if (firstOctant % 2 == 0)
                    {
                        if (l50.i5Q.Vertical(Octants[firstOctant]))
                        {
                            double y = offsetBody[l50.i5Q.Oq3x[firstDirection]].Y;
                            double x = yrx9.wrxR.dcgG(firstOffset.ucO7, tip, y);
                            newFirst = new irxv.srxh(x, y);
                        } else
                        {
                            double x = offsetBody[l50.i5Q.Oq3x[firstDirection]].X;
                            double y = yrx9.wrxR.Jcg7(firstOffset.ucO7, tip, x);
                            newFirst = new irxv.srxh(x, y);
                        }
                    } else
                    {
                        // A tail end on a corner octant is placed where the offset edge meets that
                        // corner's arc, corners[octant / 2].
                        newFirst = IntersectArc(corners[firstOctant / 2], firstOffset);
                    }
                    irxv.srxh newLast;
                    if (lastOctant % 2 == 0) {
                        if (l50.i5Q.Vertical(Octants[lastOctant])) {
                            double y = offsetBody[l50.i5Q.Oq3x[lastDirection]].Y;
                            double x = yrx9.wrxR.dcgG(lastOffset.UcOj, tip, y);
                            newLast = new irxv.srxh(x, y);
                        } else {
                            double x = offsetBody[l50.i5Q.Oq3x[lastDirection]].X;
                            double y = yrx9.wrxR.Jcg7(lastOffset.UcOj, tip, x);
                            newLast = new irxv.srxh(x, y);
                        }
                    } else
                    {
                        newLast = IntersectArc(corners[lastOctant / 2], lastOffset);
                    }
                    // Only the anchors and the tip change; the TcjZ entries at the other indices
                    // stay as they are.
                    scaledTail[0] = newFirst;
                    scaledTail[3] = tip;
                    scaledTail[6] = newLast;
                    tail = scaledTail.Select(point => point / rect.Size).ToList();
                }
            }
            double radiusX = radius / rect.Width;
            double radiusY = radius / rect.Height;
            // Start of each side, a radius short of the corner it leaves. The order is left side
            // going up, top going right, right going down and bottom going left, matching the even
            // octants 0, 2, 4 and 6.
            irxv.srxh[] edgeStarts = new irxv.srxh[]
            {
                new irxv.srxh(body.Left, body.Bottom - radiusY),
                new irxv.srxh(body.Left + radiusX, body.Top),
                new irxv.srxh(body.Right, body.Top + radiusY),
                new irxv.srxh(body.Right - radiusX, body.Bottom)
            };
            // Each pass emits side i and then corner i + 1. The tail is spliced into whichever
            // octant holds its first or last anchor. Corners are drawn only with a nonzero b and a
            // positive radius.
            for (int i = 0; i < 7; i += 2)
            {
                int corner = i / 2;
                if (!skipped.Contains(Octants[i]))
                {
                    // EdgeSegments and CornerSegments are told separately whether the tail starts
                    // or ends here, since both anchors can fall on the same octant.
                    result.AddRange(EdgeSegments(lastOctant == i, firstOctant == i, edgeStarts[corner], tail));
                }
                Direction cornerDirection = Octants[i + 1];
                if (rounded && !skipped.Contains(cornerDirection) && radius > 0.0) {
                    result.AddRange(CornerSegments(lastOctant == i + 1, firstOctant == i + 1, corners[corner], scaledTail)
                        .Select(point => point / rect.Size));
                }
            }
            return result;
        }
        /// <summary>
        /// True when the forward walk through Octants from first to last is long: at least 4 steps
        /// when first &lt; last, and at least 5 when first &gt; last. For example, (1, 6) and (3,
        /// 0) are true; (6, 1) and (7, 1) are false; equal indices are false.
        /// </summary>
        private static bool IsWrapped(int first, int last) {
            if (first < last) {
                return last >= first + 4;
            }
            if (first > last) {
                return first < last + 4;
            }
            return false;
        }
        /// <summary>
        /// Moves an anchor onto the body edge that faces the notch. It tries the top or bottom edge
        /// first, per ncYJ of the notch, and then the left or right edge. The anchor and side are
        /// left unchanged when no tried edge crosses the tail.
        /// </summary>
        public static void AcYS(DrxM.prxs body, irxv.srxh notch, ref irxv.srxh anchor, ref Direction side) {
            Direction notchSide = ncYJ(notch, body);
            BrxG.Trxq tail = new BrxG.Trxq(notch, anchor);
            // Returning early keeps an anchor snapped to the top or bottom. The left or right edge
            // is only tried when that fails or the notch is level with the body.
            if (l50.i5Q.TqlP(notchSide)) {
                BrxG.Trxq topEdge = new BrxG.Trxq(body.OFWM(), body.lFWF());
                if (TrySnapToEdge(ref anchor, ref side, topEdge, tail, Direction.Up)) {
                    return;
                }
            } else if (l50.i5Q.kqlw(notchSide)) {
                BrxG.Trxq bottomEdge = new BrxG.Trxq(body.GFWh(), body.YFWe());
                if (TrySnapToEdge(ref anchor, ref side, bottomEdge, tail, Direction.Down)) {
                    return;
                }
            }
            if (l50.i5Q.NqlZ(notchSide)) {
                BrxG.Trxq leftEdge = new BrxG.Trxq(body.OFWM(), body.GFWh());
                TrySnapToEdge(ref anchor, ref side, leftEdge, tail, Direction.Left);
            } else {
                BrxG.Trxq rightEdge = new BrxG.Trxq(body.lFWF(), body.YFWe());
                TrySnapToEdge(ref anchor, ref side, rightEdge, tail, Direction.Right);
            }
        }
        /// <summary>
        /// An anchor already on edgeSide counts as snapped and is not moved. Otherwise the anchor
        /// moves to the first crossing of the edge and the tail from notch to anchor, and side
        /// becomes edgeSide.
        /// </summary>
        private static bool TrySnapToEdge(ref irxv.srxh anchor, ref Direction side, object edge, object tail, Direction edgeSide) {
            if (side == edgeSide) {
                return true;
            }
            List<Trxu.xrx6[]> list = ((GrxU.urxJ)edge).MFWZ((GrxU.urxJ)tail, true, false, false);
            bool found = list.Any();
            if (found)
            {
                side = edgeSide;
                anchor = list[0][0].pcOJ;
            }
            return found;
        }
        /// <summary>
        /// Keeps the two anchors at least minGap apart in absolute units. Each moves half the
        /// shortfall away from the other along its own edge: in x for sides where TqlP or kqlw
        /// holds, in y for the rest.
        /// </summary>
        public static void VcYy(Direction startSide, Direction endSide, DrxM.prxs body, DrxM.prxs bounds, ref irxv.srxh start, ref irxv.srxh end) {
            irxv.srxh startPoint = start * bounds.Size;
            irxv.srxh endPoint = end * bounds.Size;
            // For 200 x 100 bounds, minGap = min(50, 20) = 20. With a gap of 8, each anchor moves
            // (20 - 8) / 2 = 6.
            double minGap = Math.Min(Math.Min(bounds.Width, bounds.Height) * 0.5, 20.0);
            irxv.srxh difference = startPoint - endPoint;
            double gap = difference.Kcj3();
            if (!(gap < minGap)) {
                return;
            }
            double shift = (minGap - gap) / 2.0;
            if (l50.i5Q.TqlP(startSide) || l50.i5Q.kqlw(startSide)) {
                if (startPoint.X > endPoint.X) {
                    startPoint.X = startPoint.X + shift;
                } else
                {
                    startPoint.X = startPoint.X - shift;
                }
            } else
            {
                if (startPoint.Y > endPoint.Y)
                {
                    startPoint.Y = startPoint.Y + shift;
                } else
                {
                    startPoint.Y = startPoint.Y - shift;
                }
            }
            // The end anchor is compared with the already moved start. If both anchors had the
            // same x, the start moves by -shift and the end then lies to its right and moves by
            // +shift, so equal positions still separate.
            if (l50.i5Q.TqlP(endSide) || l50.i5Q.kqlw(endSide)) {
                if (endPoint.X > startPoint.X) {
                    endPoint.X = endPoint.X + shift;
                } else
                {
                    endPoint.X = endPoint.X - shift;
                }
            } else
            {
                if (endPoint.Y > startPoint.Y)
                {
                    endPoint.Y = endPoint.Y + shift;
                } else
                {
                    endPoint.Y = endPoint.Y - shift;
                }
            }
            // Converted back to fractions and passed through Ccr8 with the body.
            start = (startPoint / bounds.Size).Ccr8(body);
            end = (endPoint / bounds.Size).Ccr8(body);
        }
        /// <summary>
        /// Sets a flag for each side of the body the point lies beyond. The result is None for a
        /// point inside or on the edge, and a combination such as Up | Left beyond a corner.
        /// </summary>
        public static Direction ncYJ(irxv.srxh point, DrxM.prxs body) {
            Direction side = Direction.None;
            if (point.Y < body.Top) {
                side |= Direction.Up;
            }
            if (point.Y > body.Bottom) {
                side |= Direction.Down;
            }
            if (point.X < body.Left) {
                side |= Direction.Left;
            }
            if (point.X > body.Right) {
                side |= Direction.Right;
            }
            return side;
        }
        /// <summary>
        /// One crossing is returned as is. With two, it takes the one whose second junction has the
        /// largest YcOy. With none or more, it returns HnZA of a CrKq built on the line with Point
        /// set to the arc's WcOX.
        /// </summary>
        private static irxv.srxh IntersectArc(object arc, object line) {
            List<Trxu.xrx6[]> junctions = ((GrxU.urxJ)arc).MFWZ((GrxU.urxJ)line, false, true, false);
            int count = junctions.Count;
            if (count == 1)
            {
                return junctions[0][0].pcOJ;
            }
            if (count == 2) {
                double bestParam = junctions.Max((Trxu.xrx6[] junctionOnLine) => junctionOnLine[1].YcOy);
                return junctions
                    .First((Trxu.xrx6[] junctionOnLine) => global::MathUtilities.MathExtensions.IsClose(junctionOnLine[1].YcOy, bestParam, 1E-05))[1].pcOJ;
            }
            rrKG.CrKq curve = new rrKG.CrKq(((vrx0.CrxQ)line).ucO7, ((vrx0.CrxQ)line).UcOj);
            curve.Point = ((Vrxd.Qrx3)arc).WcOX;
            return curve.HnZA();
        }
        /// <summary>
        /// An anchor placed on a corner matches only that corner's octant. Only when it has no
        /// corner (None) does its side decide.
        /// </summary>
        private static bool MatchesOctant(Direction corner, Direction side, Direction octant) {
            if (corner == octant) {
                return true;
            }
            if (corner != Direction.None) {
                return false;
            }
            return side == octant;
        }
        /// <summary>
        /// Builds a side in the tail's format. It always starts at edgeStart except when only the
        /// tail's end lies here; then the side begins at the tail's last anchor (tail[6..8]). A
        /// tail starting here adds its first anchor and notch groups (tail[0..5]); one starting and
        /// ending here adds all nine entries.
        /// </summary>
        private static IEnumerable<irxv.srxh> EdgeSegments(bool endsHere, bool startsHere, irxv.srxh edgeStart, List<irxv.srxh> tail) {
            List<irxv.srxh> list = new List<irxv.srxh>
            {
                edgeStart,
                irxv.srxh.TcjZ,
                irxv.srxh.TcjZ
            };
            bool flag = endsHere && startsHere;
            List<irxv.srxh> result;
            if (flag) {
                list.AddRange(tail);
                result = list;
            } else
            {
                bool flag2 = startsHere;
                if (flag2)
                {
                    list.AddRange(tail.GetRange(0, 6));
                    result = list;
                } else
                {
                    bool flag3 = endsHere;
                    if (!flag3)
                    {
                        result = list;
                    } else {
                        result = tail.GetRange(6, 3);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Builds a corner as groups of three taken from arcs converted by ycGv. The arc is cut at
        /// tail[0] when the tail starts here and restarts at tail[6] when it ends here. With
        /// neither, the full arc is used.
        /// </summary>
        private static IEnumerable<irxv.srxh> CornerSegments(bool endsHere, bool startsHere, object arc, List<irxv.srxh> tail) {
            bool flag = endsHere && startsHere;
            List<irxv.srxh> result;
            if (flag) {
                // Both ends on the same corner: the arc up to the first anchor, the tail from
                // tail[0] to tail[6], then the controls of the arc from tail[6] to the arc's end.
                // tail[6] is already in the list as the arc's start point.
                LrK2.ErKC curve = new Vrxd.Qrx3(((vrx0.CrxQ)arc).ucO7, tail[0], ((Vrxd.Qrx3)arc).WcOX, ((Vrxd.Qrx3)arc).UcOB, false).ycGv();
                List<irxv.srxh> list = new List<irxv.srxh>
                {
                    curve.ucO7,
                    curve.QnDq,
                    curve.AnDg
                };
                list.AddRange(tail.GetRange(0, 7));
                LrK2.ErKC curve2 = new Vrxd.Qrx3(tail[6], ((vrx0.CrxQ)arc).UcOj, ((Vrxd.Qrx3)arc).WcOX, ((Vrxd.Qrx3)arc).UcOB, false).ycGv();
                list.Add(curve2.QnDq);
                list.Add(curve2.AnDg);
                result = list;
            } else
            {
                bool flag2 = startsHere;
                if (flag2)
                {
                    LrK2.ErKC curve3 = new Vrxd.Qrx3(((vrx0.CrxQ)arc).ucO7, tail[0], ((Vrxd.Qrx3)arc).WcOX, ((Vrxd.Qrx3)arc).UcOB, false).ycGv();
                    List<irxv.srxh> list2 = new List<irxv.srxh>
                    {
                        curve3.ucO7,
                        curve3.QnDq,
                        curve3.AnDg
                    };
                    list2.AddRange(tail.GetRange(0, 6));
                    result = list2;
                } else
                {
                    bool flag3 = endsHere;
                    if (flag3)
                    {
                        LrK2.ErKC curve4 = new Vrxd.Qrx3(tail[6], ((vrx0.CrxQ)arc).UcOj, ((Vrxd.Qrx3)arc).WcOX, ((Vrxd.Qrx3)arc).UcOB, false).ycGv();
                        List<irxv.srxh> list3 = new List<irxv.srxh>
                        {
                            curve4.ucO7,
                            curve4.QnDq,
                            curve4.AnDg
                        };
                        result = list3;
                    } else
                    {
                        LrK2.ErKC curve5 = ((vrx0.CrxQ)arc).ycGv();
                        List<irxv.srxh> list4 = new List<irxv.srxh>
                        {
                            curve5.ucO7,
                            curve5.QnDq,
                            curve5.AnDg
                        };
                        result = list4;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Moves an anchor that lies within radius of a body corner onto that corner's arc and
        /// returns the corner direction. It returns None and leaves the anchor unchanged for a zero
        /// radius or an anchor clear of both corners. Left and Right sides are checked against top
        /// and bottom; every other side against left and right.
        /// </summary>
        private static Direction FitAnchorToCorner(DrxM.prxs body, DrxM.prxs bounds, double radius, Direction side, ref irxv.srxh anchor, irxv.srxh notch) {
            if (global::MathUtilities.MathExtensions.IsZero(radius, 1E-05)) {
                return Direction.None;
            }
            irxv.srxh notchPoint = notch * bounds.Size;
            if (side == Direction.Left || side == Direction.Right) {
                double top = body.Top * bounds.Height;
                double bottom = body.Bottom * bounds.Height;
                double y = anchor.Y * bounds.Height;
                // overTop and overBottom measure how far the anchor lies inside each corner zone.
                // With top = 0, radius = 10 and y = 4, overTop = 6, so the top corner is used; the
                // top also wins when both are positive.
                double overTop = top + radius - y;
                double overBottom = y - (bottom - radius);
                if (overTop <= 0.0 && overBottom <= 0.0) {
                    return Direction.None;
                }
                double x = bounds.Width * (side != Direction.Left ? body.Right : body.Left);
                double cornerY;
                Direction corner;
                if (overTop > 0.0) {
                    cornerY = top;
                    corner = side | Direction.Up;
                } else {
                    cornerY = bottom;
                    corner = side | Direction.Down;
                }
                Vrxd.Qrx3 arc = CornerArc(corner, x, cornerY, radius);
                BrxG.Trxq line = new BrxG.Trxq(notchPoint, new irxv.srxh(x, y));
                int index = 0;
                // Crossings of the arc with the notch-to-anchor line are kept only when the arc's
                // YcOy lies strictly between 0 and 1. When qnXR holds for the second crossing
                // against the first, both taken relative to the notch, the second is used.
                List<Trxu.xrx6[]> crossings = arc.MFWZ(line, false, true, false)
                    .Where((Trxu.xrx6[] junc) => junc[0].YcOy < 1.0 && junc[0].YcOy > 0.0).ToList();
                if (crossings.Any()) {
                    if (crossings.Count > 1 && lrVk.hrVA.qnXR(crossings[1][0].pcOJ - notchPoint, crossings[0][0].pcOJ - notchPoint)) {
                        index = 1;
                    }
                } else {
                    // With no crossing, the line from the arc's WcOX to the anchor position is
                    // intersected instead, and its first crossing is used.
                    line = new BrxG.Trxq(arc.WcOX, new irxv.srxh(x, y));
                    crossings = arc.MFWZ(line, false, false, false);
                }
                anchor = crossings[index][0].pcOJ / bounds.Size;
                return corner;
            } else {
                double left = body.Left * bounds.Width;
                double right = body.Right * bounds.Width;
                double x = anchor.X * bounds.Width;
                double overLeft = left + radius - x;
                double overRight = x - (right - radius);
                if (overLeft <= 0.0 && overRight <= 0.0) {
                    return Direction.None;
                }
                double y = bounds.Height * (side != Direction.Up ? body.Bottom : body.Top);
                double cornerX;
                Direction corner;
                if (overLeft > 0.0) {
                    cornerX = left;
                    corner = side | Direction.Left;
                } else {
                    cornerX = right;
                    corner = side | Direction.Right;
                }
                Vrxd.Qrx3 arc = CornerArc(corner, cornerX, y, radius);
                BrxG.Trxq line = new BrxG.Trxq(notchPoint, new irxv.srxh(x, y));
                int index = 0;
                List<Trxu.xrx6[]> crossings = arc.MFWZ(line, false, true, false)
                    .Where((Trxu.xrx6[] junc) => junc[0].YcOy < 1.0 && junc[0].YcOy > 0.0).ToList();
                if (crossings.Any()) {
                    if (crossings.Count > 1 && lrVk.hrVA.qnXR(crossings[1][0].pcOJ - notchPoint, crossings[0][0].pcOJ - notchPoint)) {
                        index = 1;
                    }
                } else {
                    line = new BrxG.Trxq(arc.WcOX, new irxv.srxh(x, y));
                    crossings = arc.MFWZ(line, false, false, false);
                }
                anchor = crossings[index][0].pcOJ / bounds.Size;
                return corner;
            }
        }
        /// <summary>
        /// Builds the arc for one body corner at (x, y). It starts on the edge that comes before
        /// the corner in the outline order and ends on the next one. For Left | Up the arc runs
        /// from (x, y + radius) to (x + radius, y) around (x + radius, y + radius). Any other
        /// direction gives an arc made of TcjZ points.
        /// </summary>
        private static Vrxd.Qrx3 CornerArc(Direction corner, double x, double y, double radius) {
            irxv.srxh start = irxv.srxh.TcjZ;
            irxv.srxh end = irxv.srxh.TcjZ;
            irxv.srxh center = irxv.srxh.TcjZ;
            if (l50.i5Q.NqlZ(corner) && l50.i5Q.TqlP(corner)) {
                start = new irxv.srxh(x, y + radius);
                end = new irxv.srxh(x + radius, y);
                center = new irxv.srxh(x + radius, y + radius);
            } else if (l50.i5Q.NqlZ(corner) && l50.i5Q.kqlw(corner)) {
                start = new irxv.srxh(x + radius, y);
                end = new irxv.srxh(x, y - radius);
                center = new irxv.srxh(x + radius, y - radius);
            } else if (l50.i5Q.lqlW(corner) && l50.i5Q.kqlw(corner)) {
                start = new irxv.srxh(x, y - radius);
                end = new irxv.srxh(x - radius, y);
                center = new irxv.srxh(x - radius, y - radius);
            } else if (l50.i5Q.lqlW(corner) && l50.i5Q.TqlP(corner)) {
                start = new irxv.srxh(x - radius, y);
                end = new irxv.srxh(x, y + radius);
                center = new irxv.srxh(x - radius, y + radius);
            }
            return new Vrxd.Qrx3(start, end, center, radius, false);
        }
        /// <summary>
        /// The instance wrappers pass Mcgv() as the rectangle and, where needed, ocq7() as the
        /// rounding and kcg8() as the bubble object.
        /// </summary>
        private List<irxv.srxh> HeartOutline(double displacement) {
            return XcYu(Mcgv(), displacement).ToList();
        }
        private List<irxv.srxh> DropOutline(double displacement) {
            return VcYl(Mcgv(), displacement).ToList();
        }
        private List<irxv.srxh> FlippedDropOutline(double displacement) {
            // Same drop points, each mapped through Scgl.
            return VcYl(Mcgv(), displacement).Select<irxv.srxh, irxv.srxh>(yrx9.wrxR.Scgl).ToList();
        }
        private List<irxv.srxh> TagOutline(double displacement) {
            return tcYR(Mcgv(), ocq7(), displacement).ToList();
        }
        private List<irxv.srxh> FlippedTagOutline(double displacement) {
            // Same tag points, each mapped through ocgR.
            return tcYR(Mcgv(), ocq7(), displacement).Select<irxv.srxh, irxv.srxh>(yrx9.wrxR.ocgR).ToList();
        }
        private List<irxv.srxh> SpeechBubbleOutline(double displacement) {
            // d is always false here, and kcg8() may be null, in which case jcY3 takes its anchors
            // from QcnV.
            return jcY3(Mcgv(), ocq7(), kcg8(), false, displacement).ToList();
        }
    }
}
