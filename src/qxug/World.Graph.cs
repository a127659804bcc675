/*
 * Builds and draws stroked outlines. QWqu walks a list of offset curves forward or backward and
 * concatenates each curve's offset pieces. Between consecutive pieces whose ends differ, it
 * inserts a miter, bevel or round connection built by AddLineJoin. The drawing methods share
 * instance state: the pen qW4W, the extra width xW40, the box model rW4m and the stored path
 * lists. They hand the resulting shapes to the graphics object, and vWqO fills before it draws the
 * border. JWqP must set qW4W, IW4v and xW40 and call nWuS before mWqR reads those fields to draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using LineJoin = Quaratia.Platform.Drawing.LineJoin;
using Position = Quaratia.Platform.Position;

namespace qxug {
    public partial class jxuU {
        /// <summary>
        /// Joins per-curve offset pieces into one path. With invert false, curves are visited from
        /// first to last and joins use the end side of the previous curve. With invert true, they
        /// are visited from last to first and the start side is used. displacementIndex selects the
        /// entry in each Distances and offsets array.
        /// </summary>
        internal static List<Oxq5.Axqg> QWqu(List<XxAm.OffsetCurve> segments, bool invert, bool closed, int displacementIndex,
            LineJoin lineJoin) {
            // Records the start of the first non-empty piece visited. It is stored but not read
            // again in this method.
            global::Geometry.Vector2D firstStart = global::Geometry.Vector2D.NaN;
            var result = new List<Oxq5.Axqg>();
            var count = segments.Count;
            var isMiter = lineJoin == LineJoin.Miter;
            double offset = 0;
            var rounded = false;
            XxAm.OffsetCurve previous = null;
            // One piece list per curve, indexed like segments.
            var offsetPaths = (from q in segments
                select new List<Oxq5.Axqg>()).ToArray();
            var previousIndex = -1;
            // Scans in the reverse of the walk order and stops at the first curve with a non-empty
            // piece list. That curve seeds previous, previousIndex and the join radius offset, so
            // a closed path joins its last piece to its first.
            for (int r = 0; r < count; r++) {
                int index;
                if (!invert) {
                    index = count - 1 - r;
                }
                else {
                    index = r;
                }

                if (offsetPaths[index].Any()) {
                    previous = segments[index];
                    previousIndex = index;
                    double displacement;
                    if (!invert) {
                        displacement = previous.marginNodes.First().Distances[displacementIndex];
                    }
                    else {
                        displacement = previous.baseNodes.First().Distances[displacementIndex];
                    }

                    offset = displacement;
                    break;
                }
            }

            // The loop body runs only when the seeding scan found a curve. Otherwise the result
            // stays empty.
            for (var t = 0; previous != null && t < count; t++) {
                global::Geometry.Vector2D tangent, corner;
                var miterPoint = global::Geometry.Vector2D.NaN;
                int position;
                // Walk order, for example with count 4: invert false visits 0,1,2,3 and invert
                // true visits 3,2,1,0.
                if (!invert) {
                    position = t;
                }
                else {
                    position = count - 1 - t;
                }

                var index = position;
                var current = segments[index];
                if (offsetPaths[index].Any()) {
                    var previousEnd = offsetPaths[previousIndex].Last().VWT5;
                    global::Geometry.Vector2D currentStart;
                    // Inverted walking meets the previous curve at its start, so kWTe,
                    // startOffsets, GetStartRange and xCxM(0) are used. The non-inverted branch
                    // uses VWT5, endOffsets, GetEndRange and xCxM(1) instead.
                    if (invert) {
                        if (previous.LmUt) {
                            miterPoint = previous.startOffsets[displacementIndex];
                        }

                        if (isMiter) {
                            var previousDirection = previous.xCxM(0);
                            var currentDirection = current.xCxM(1);
                            // rounded is only assigned under a miter join and is not reset per
                            // step. With other joins it keeps its last value, which starts as
                            // false.
                            rounded = AreNearlyOpposite(previousDirection, currentDirection);
                        }

                        corner = previous.kWTe;
                        var neighbour = previous.GetStartRange();
                        global::Geometry.Vector2D neighbourDirection;
                        if (neighbour != null) {
                            neighbourDirection = neighbour.kWTe - neighbour.VWT5;
                        }
                        else {
                            neighbourDirection = global::Geometry.Vector2D.NaN;
                        }

                        tangent = neighbourDirection;
                    }
                    else {
                        if (previous.LmUt) {
                            miterPoint = previous.endOffsets[displacementIndex];
                        }

                        if (isMiter) {
                            var previousDirection = previous.xCxM(1);
                            var currentDirection = current.xCxM(0);
                            rounded = AreNearlyOpposite(previousDirection, currentDirection);
                        }

                        corner = previous.VWT5;
                        var neighbour = previous.GetEndRange();
                        global::Geometry.Vector2D neighbourDirection;
                        if (neighbour != null) {
                            neighbourDirection = neighbour.VWT5 - neighbour.kWTe;
                        }
                        else {
                            neighbourDirection = global::Geometry.Vector2D.NaN;
                        }

                        tangent = neighbourDirection;
                    }

                    global::Geometry.Vector2D first;
                    first = offsetPaths[index].First().kWTe;
                    currentStart = first;
                    if (firstStart.IsNaN()) {
                        firstStart = currentStart;
                    }

                    // A join is added only when both endpoints and the corner are real points and
                    // the previous piece does not already end where the current one starts.
                    if (!previousEnd.IsNaN() && previousEnd != currentStart && !corner.IsNaN()) {
                        if (previousEnd == currentStart) {
                            rounded = true;
                            miterPoint = global::Geometry.Vector2D.NaN;
                        }

                        // The tangent passed to the round join is built from the neighbour range
                        // of the previous curve and the facing range of the current curve. When
                        // only one of the two exists, that direction is used alone.
                        if (invert) {
                            var next = segments[index].GetEndRange();
                            if (next != null) {
                                var nextDirection = next.VWT5 - next.kWTe;
                                if (!tangent.IsNaN()) {
                                    var sum = tangent + nextDirection;
                                    var difference = tangent - nextDirection;
                                    global::Geometry.Vector2D combined;
                                    // Picks the sum of the two directions unless it is much
                                    // shorter than their difference. For example, tangent (1,0)
                                    // and next (-1,0.05) give a sum (0,0.05) with 0.0025*100 =
                                    // 0.25, below the difference (2,-0.05) at 4.0025, so the
                                    // difference is used.
                                    if (!(sum.LengthSquared() * 100 < difference.LengthSquared())) {
                                        combined = sum;
                                    }
                                    else {
                                        combined = difference;
                                    }

                                    tangent = combined;
                                }
                                else {
                                    tangent = nextDirection;
                                }
                            }
                        }
                        else {
                            var next = segments[index].GetStartRange();
                            if (next != null) {
                                var nextDirection = next.kWTe - next.VWT5;
                                if (!tangent.IsNaN()) {
                                    var sum = tangent + nextDirection;
                                    var difference = tangent - nextDirection;
                                    global::Geometry.Vector2D combined;
                                    if (!(sum.LengthSquared() * 100 < difference.LengthSquared())) {
                                        combined = sum;
                                    }
                                    else {
                                        combined = difference;
                                    }

                                    tangent = combined;
                                }
                                else {
                                    tangent = nextDirection;
                                }
                            }
                        }

                        // The non-short-circuit or adds a join at every step except the first step
                        // of an open path. A closed path also gets the join back to the seeding
                        // curve.
                        if (t != 0 | closed) {
                            LineJoin join;
                            if (!rounded) {
                                join = lineJoin;
                            }
                            else {
                                join = LineJoin.Round;
                            }

                            AddLineJoin(ref result, join, previousEnd, currentStart, corner, offset, miterPoint, tangent);
                        }
                    }

                    // The current pieces are appended after any join, and the current curve
                    // becomes the reference for the next join.
                    result.AddRange(offsetPaths[index]);
                    previous = current;
                    previousIndex = index;
                }
            }

            return result;
        }

        /// <summary>
        /// The ratio dot²/(|a|²|b|²) is the squared cosine of the angle between the vectors. A
        /// negative dot is required first, so only vectors pointing apart can qualify. For example,
        /// (1,0) and (-1,0) give ratio 1 and return true, while perpendicular vectors give dot 0
        /// and return false at the first test.
        /// </summary>
        private static bool AreNearlyOpposite(global::Geometry.Vector2D first, global::Geometry.Vector2D second) {
            var dot = first * second;
            if (!(dot < 0))
                return false;
            return dot * dot / (first.LengthSquared() * second.LengthSquared()) > 0.98443603515625;
        }

        /// <summary>
        /// Appends the connecting segments from start to end to result. The join type picks a route
        /// through miterPoint, through corner, or along a circular arc of the given radius around
        /// corner.
        /// </summary>
        private static void AddLineJoin(ref List<Oxq5.Axqg> result, LineJoin lineJoin, global::Geometry.Vector2D start, global::Geometry.Vector2D end,
            global::Geometry.Vector2D corner, double radius, global::Geometry.Vector2D miterPoint, global::Geometry.Vector2D tangent) {
            switch (lineJoin) {
                case LineJoin.Miter:
                case LineJoin.MiterClipped:
                    // Without a miter point, the miter types fall back to a straight segment from
                    // start to end.
                    if (!miterPoint.IsNaN()) {
                        result.Add(new NxqP.txql(start, miterPoint));
                        result.Add(new NxqP.txql(miterPoint, end));
                    }
                    else {
                        result.Add(new NxqP.txql(start, end));
                    }

                    break;
                case LineJoin.Bevel:
                    result.Add(new NxqP.txql(start, corner));
                    result.Add(new NxqP.txql(corner, end));
                    break;
                case LineJoin.Round:
                    var radiusSquared = radius * radius;
                    global::Geometry.Vector2D toEnd = end - corner, toStart = start - corner;
                    var endRatio = toEnd.LengthSquared() / radiusSquared;
                    var startRatio = toStart.LengthSquared() / radiusSquared;
                    // If either endpoint lies too far from the corner relative to the radius, a
                    // straight segment replaces the arc. For example, radius 10 and an end 11 away
                    // give 121/100 = 1.21, which is not below 1.1, so the segment is drawn
                    // straight unless start equals end.
                    if (!(endRatio < 1.1) || !(startRatio < 1.1)) {
                        if (start != end) {
                            result.Add(new NxqP.txql(start, end));
                        }

                        break;
                    }

                    var endLead = global::Geometry.Vector2D.NaN;
                    if (!global::Shared.Numerics.NumberExtensions.IsOne(endRatio, 1E-05)) {
                        endLead = end;
                        end = corner + toEnd / System.Math.Sqrt(endRatio);
                    }

                    var startLead = global::Geometry.Vector2D.NaN;
                    if (!global::Shared.Numerics.NumberExtensions.IsOne(startRatio, 1E-05)) {
                        startLead = start;
                        start = corner + toStart / System.Math.Sqrt(startRatio);
                    }

                    var arc = new Kxq3.kxqV(start, end, corner, radius, true);
                    var chord = new NxqP.txql(start, end);
                    var direction = new NxqP.txql(corner, corner + tangent);
                    var crossings = chord.zChR(direction, false, true, false);
                    bool crossesBehind;
                    // The chord is intersected with the line from the corner along the tangent.
                    // crossesBehind is true only when the first crossing's BW00 on the chord lies
                    // strictly between 0 and 1 and the tangent line's BW00 is negative. In every
                    // other case it is false.
                    if (crossings.Any() && crossings[0][0].BW00 > 0 && crossings[0][0].BW00 < 1) {
                        crossesBehind = crossings[0][1].BW00 < 0;
                    }
                    else {
                        crossesBehind = false;
                    }

                    // When crossesBehind disagrees with whether kW0b() exceeds π, and kW0b() is
                    // above 2, the arc is rebuilt with the last flag false.
                    if ((crossesBehind ^ (arc.kW0b() > System.Math.PI)) && arc.kW0b() > 2) {
                        arc = new Kxq3.kxqV(start, end, corner, radius, false);
                    }

                    if (!startLead.IsNaN()) {
                        result.Add(new NxqP.txql(startLead, start));
                    }

                    result.AddRange(arc.OW0l());
                    if (!endLead.IsNaN()) {
                        result.Add(new NxqP.txql(end, endLead));
                    }

                    break;
            }
        }


        /// <summary>
        /// Fills the given fill paths and arcs first, then draws the border on top, so the border
        /// is painted over the fill.
        /// </summary>
        public void vWqO(Ix7j.jx7C graphics, IEnumerable<List<Oxq5.Axqg>> fillPaths, IEnumerable<List<Oxq5.Axqg>> fillArcs,
            IEnumerable<List<Oxq5.Axqg>> borderPaths, IEnumerable<List<Oxq5.Axqg>> borderArcs,
            IEnumerable<List<LxAn.xxAf>> borderSegments, IEnumerable<List<LxAn.xxAf>> cornerSegments) {
            FWqg(graphics, fillPaths, fillArcs, null);
            DrawBorder(graphics, borderPaths, borderArcs, borderSegments, cornerSegments);
        }


        /// <summary>
        /// Draws the border from the stored lists UW4w, PW4h, xW4M and iW4y.
        /// </summary>
        public void mWqR(Ix7j.jx7C graphics) {
            DrawBorder(graphics, UW4w, PW4h, xW4M, iW4y);
        }

        /// <summary>
        /// Fills using the stored lists iWqz, pW4t and OW4T.
        /// </summary>
        public void UWqx(Ix7j.jx7C graphics) {
            FWqg(graphics, iWqz, pW4t, OW4T);
        }

        private void DrawBorder(Ix7j.jx7C graphics, IEnumerable<List<Oxq5.Axqg>> paths, IEnumerable<List<Oxq5.Axqg>> arcs,
            IEnumerable<List<LxAn.xxAf>> segments, IEnumerable<List<LxAn.xxAf>> corners) {
            // Outlines are built from the segment lists with width qW4W.Width + xW40 and box model
            // rW4m, then drawn with the pen qW4W.
            var outlines = rxAc.PathData.FromCurves(segments, qW4W.Width + xW40, rW4m);
            var width = qW4W.Width;
            // Drawing runs inside a DisposableAction guard built from graphics.sCyU() and a
            // callback into graphics.rCyS.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => graphics.rCyS(value)), graphics.sCyU())) {
                if (outlines.Any()) {
                    graphics.hCyh(qW4W, outlines);
                }

                qW4W.Width = 1;
                var shapes = paths.Select(q => MWqS(q)).Concat(arcs.Select(q => fWqn(q))).ToList();
                // The shapes are drawn only when BorderVisibility is not None, CornerVisibility is
                // not Center, and at least one shape exists.
                if (LWqA().BorderVisibility != Position.None &&
                    LWqA().CornerVisibility != Position.Center && shapes.Any())
                    graphics.tCyO(qW4W.GmNH(), shapes);
                qW4W.Width = width;
            }
        }

        /// <summary>
        /// Converts each segment with SWTD and sets MmUw flags on the converted list. An empty
        /// input yields a new empty list.
        /// </summary>
        internal static List<lxqe.mxqK> kWqi<TSegment>(List<TSegment> segments) where TSegment : lxqe.mxqK {
            var converted = segments
                .Select<TSegment, lxqe.mxqK>(q => q.SWTD())
                .ToList();
            // For kWTn flags F,F,T,T,F, the second and the fifth segments get MmUw.
            if (converted.Any()) {
                var previous = converted.First();
                foreach (var segment in converted.Skip(1)) {
                    // Marks the last plain segment before each marked run, and the final segment,
                    // as MmUw, which AddLineCaps selects on. SWTD returns LxAn.xxAf.
                    if (!previous.kWTn && segment.kWTn) {
                        ((LxAn.xxAf) previous).MmUw = true;
                    }

                    previous = segment;
                }

                ((LxAn.xxAf) previous).MmUw = true;
                return converted;
            }

            return new List<lxqe.mxqK>();
        }

        /// <summary>
        /// paths must not be null. arcs and segments are optional and skipped when null. Nothing is
        /// drawn when every source is empty.
        /// </summary>
        public void FWqg(Ix7j.jx7C graphics, IEnumerable<List<Oxq5.Axqg>> paths, IEnumerable<List<Oxq5.Axqg>> arcs,
            IEnumerable<List<LxAn.xxAf>> segments) {
            var shapes = paths.Select(MWqS).ToList();
            if (arcs != null) {
                shapes.
                    AddRange(
                        arcs.Select(q => fWqn(q)));
            }

            if (segments != null) {
                shapes.
                    AddRange(
                        segments.Select(q => iWqU(q)));
            }

            if (shapes.Any()) {
                graphics.tCyO(LWqA().Fill.MCx1(dW4s, true), shapes);
            }
        }

        /// <summary>
        /// Draws the border of a single segment with the given stroke. It builds a two-item list of
        /// the segment and a copy running from its VWT5 back to its kWTe with LmUt false, then
        /// stores that list as IW4v.
        /// </summary>
        public void JWqP(global::Strokes.StrokePen stroke, Ix7j.jx7C graphics, LxAn.xxAf segment) {
            var segments = new List<LxAn.xxAf> {
                segment,
                new LxAn.xxAf(segment.VWT5, segment.kWTe, 2) {
                    LmUt = false
                }
            };
            qW4W = stroke;
            IW4v = new List<List<LxAn.xxAf>> { segments };
            // fW4G supplies the scale and overwrites xW40, which DrawBorder and gWqk add to the
            // pen width. It must run before nWuS and mWqR read them.
            kxuF.SxuJ.fW4G(graphics, out var scale, out xW40);
            try {
                nWuS(scale, true);
                mWqR(graphics);
            }
            catch (Exception) {
                // Any exception from nWuS or mWqR is swallowed, unless a3j.f3C.RunDebug is set, in
                // which case it is rethrown.
                if (a3j.f3C.RunDebug)
                    throw;
            }
        }

        /// <summary>
        /// Returns null for a null or empty list. With unmarked false, segments go through kWqi so
        /// that MmUw flags are set. With unmarked true, they are only converted with SWTD.
        /// </summary>
        public rxAc.PathData gWqk<TSegment>(List<TSegment> segments, bool unmarked, bool finish = true)
            where TSegment : lxqe.mxqK {
            if (segments == null)
                return null;
            if (!segments.Any())
                return null;
            IEnumerable<lxqe.mxqK> converted;
            if (!unmarked) {
                var marked = kWqi<TSegment>(segments);
                converted = marked;
            }
            else {
                converted = segments.Select(q => q.SWTD());
            }

            // The shape is inflated by qW4W.Width + xW40 through VmNu, its box model is replaced
            // with rW4m, and its path is closed only when finish is true.
            var shape = new rxAc.PathData(default(global::Quaratia.RectD?), BoxModel.BorderBox);
            shape.VmNu(new global::Quaratia.RectD(qW4W.Width + xW40));
            shape.BoxModel = rW4m;
            shape.AddItems(converted.Select(q => q.HCxc()).ToList(), false);
            if (finish) {
                shape.ClosePath();
            }

            return shape;
        }

        /// <summary>
        /// Collects PathData from the five stored lists in a fixed order: iWqz, pW4t, OW4T, UW4w,
        /// then PW4h.
        /// </summary>
        public List<rxAc.PathData> sWq3() {
            var shapes = iWqz.Select(qWqY).ToList();
            shapes.AddRange(pW4t.Select(QWq6));
            shapes.AddRange(OW4T.Select(RWqr));
            shapes.AddRange(UW4w.Select(RWqp));
            shapes.AddRange(PW4h.Select(zWqX));
            return shapes;
        }

        /// <summary>
        /// Adds caps only when some segment has MmUw. The first and last such segments become the
        /// two ends of the cap object, whose width matches the border width qW4W.Width + xW40.
        /// </summary>
        private void AddLineCaps(List<XxAm.OffsetCurve> segments, VxT4.pxTL capStyle, List<List<Oxq5.Axqg>> result) {
            var marked = segments.Where(q => q.MmUw).ToList();
            if (!marked.Any())
                return;
            var caps = new lxAT.hxAG {
                vmDc = qW4W.Width + xW40,
                NmDN = capStyle,
                jmD0 = marked.First(),
                bmDv = marked.Last()
            };
            // ambL runs before FmDS is read, so the cap pieces appended to result are the ones it
            // produces.
            caps.ambL();
            result.AddRange(caps.FmDS);
        }
    }
}
