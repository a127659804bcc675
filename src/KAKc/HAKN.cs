/*
 * Keeps an ordered list of path operations for a shape that is written out as an SVG path element.
 * The operations come from helper methods that each append one, from ShapePath segment data, or
 * from a transformed rectangle. vAK9 turns the operations into loops of curves, closes each loop
 * and sets Bounds. cAKT then may offset those loops by half the stroke width and converts them
 * into point lists stored in iAKQ, so vAK9 has to run before cAKT. dAK3 and OAKB serialize the
 * operations as path data, and gAKY builds path data directly from a list of curves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace KAKc
{
    public class HAKN : SvgShapes.SvgShape
    {
        /// <summary>
        /// The operations in the order they were appended; wAKH, mAKs and dAK3 all read them in
        /// this order.
        /// </summary>
        public readonly List<mAao.DAah> yAKo;

        /// <summary>
        /// Point lists produced by cAKT from curveLoops, one inner list per loop, already passed
        /// through Transform when one is set; null until cAKT runs.
        /// </summary>
        public List<List<zAia.PathAdjuster>> iAKQ;

        /// <summary>
        /// One list of curves per loop, built by vAK9 and possibly replaced with offset loops by
        /// cAKT; null until vAK9 runs.
        /// </summary>
        private List<List<CAed.aAet>> curveLoops;

        public HAKN(IEnumerable<mAao.DAah> ops, double strokeWidth = double.NaN, oMML.kMMq stroke = null, double[] dashArray = null, oMML.kMMq fill = null, FillRuleSvg fillRule = FillRuleSvg.Unspecified)
                : base(strokeWidth, stroke, dashArray, fill, fillRule)
        {
            // The operations are copied into a list owned by this shape, so later changes to the
            // caller's sequence do not affect it.
            yAKo = new List<mAao.DAah>();
            yAKo.AddRange(ops);
        }

        public HAKN(double strokeWidth = double.NaN, oMML.kMMq stroke = null, double[] dashArray = null, oMML.kMMq fill = null, FillRuleSvg fillRule = FillRuleSvg.Unspecified)
                : base(strokeWidth, stroke, dashArray, fill, fillRule)
        {
            yAKo = new List<mAao.DAah>();
        }

        public HAKN Copy()
        {
            // The operation list is copied but the operation objects are shared. curveLoops, iAKQ
            // and Transform are not carried over, so the copy needs vAK9 and cAKT again.
            return new HAKN(new List<mAao.DAah>(yAKo), StrokeWidth, Stroke, StrokeDashArray, Fill, FillRule);
        }

        private void Add(mAao.DAah op)
        {
            yAKo.Add(op);
        }

        public void MAKV(global::Quaratia.Geometry.Vector2D point)
        {
            this.Add(new LAaf.iAaQ(point));
        }

        public void pAKI(double x, double y)
        {
            this.Add(new LAaf.iAaQ(x, y));
        }

        public void eAKy(global::Quaratia.Geometry.Vector2D point)
        {
            this.Add(new pAae.FAan(point));
        }

        public void oAK1(double x, double y)
        {
            this.Add(new pAae.FAan(x, y));
        }

        public void OAKU(global::Geometry.Size2D radii, bool largeArc, bool sweep, global::Quaratia.Geometry.Vector2D end, double rotation)
        {
            this.Add(new XAaZ.aAaX(radii, largeArc, sweep, end, rotation));
        }

        public void oAKO(global::Quaratia.Geometry.Vector2D control1, global::Quaratia.Geometry.Vector2D control2, global::Quaratia.Geometry.Vector2D end)
        {
            this.Add(new fAaC.fAaD(control1, control2, end));
        }

        public void rAKA(double x1, double y1, double x2, double y2, double x, double y)
        {
            this.oAKO(new global::Quaratia.Geometry.Vector2D(x1, y1), new global::Quaratia.Geometry.Vector2D(x2, y2), new global::Quaratia.Geometry.Vector2D(x, y));
        }

        public void HAKM(global::Quaratia.Geometry.Vector2D control2, global::Quaratia.Geometry.Vector2D end)
        {
            // The new operation's first point is taken from KFNl() of the last operation, so a
            // previous operation is required.
            global::Quaratia.Geometry.Vector2D start;
            if (this.yAKo.Count == 0)
            {
                throw new InvalidOperationException("Invalid starting point");
            }
            start = yAKo[yAKo.Count - 1].KFNl();
            this.Add(new fAaC.fAaD(start, control2, end));
        }

        public void TAKq(double x2, double y2, double x, double y)
        {
            this.HAKM(new global::Quaratia.Geometry.Vector2D(x2, y2), new global::Quaratia.Geometry.Vector2D(x, y));
        }

        public void MAKL(global::Quaratia.Geometry.Vector2D control, global::Quaratia.Geometry.Vector2D end)
        {
            this.Add(new mAa8.VAa4(control, end));
        }

        public void hAKF(global::Quaratia.Geometry.Vector2D end)
        {
            // Same rule as HAKM: the control point is KFNl() of the last operation, and an empty
            // list throws.
            global::Quaratia.Geometry.Vector2D control;
            if (this.yAKo.Count == 0)
            {
                throw new InvalidOperationException("Invalid starting point");
            }
            control = this.yAKo[this.yAKo.Count - 1].KFNl();
            this.Add(new mAa8.VAa4(control, end));
        }

        public void Close()
        {
            this.Add(new uAkx.SAaz());
        }

        /// <summary>
        /// Even-odd ray-crossing test against the vertices of the LAaf.iAaQ and pAae.FAan
        /// operations, joined into one polygon in order. Close operations are skipped, and any
        /// other operation type throws NotSupportedException.
        /// </summary>
        public bool mAKs(global::Quaratia.Geometry.Vector2D point)
        {
            List<global::Quaratia.Geometry.Vector2D> vertices = new List<global::Quaratia.Geometry.Vector2D>();
            foreach (mAao.DAah op in this.yAKo)
            {
                LAaf.iAaQ move = op as LAaf.iAaQ;
                if (move != null)
                {
                    vertices.Add(move.mAav);
                    continue;
                }

                pAae.FAan line = op as pAae.FAan;
                if (line != null)
                {
                    vertices.Add(line.XAaW);
                    continue;
                }

                if (!(op is uAkx.SAaz))
                {
                    throw new NotSupportedException(string.Concat("Unknown OP: ##", (op != null ? op.ToString() : null)));
                }
            }

            bool inside = false;
            double x = point.X;
            double y = point.Y;
            int count = vertices.Count;
            // previous starts at the last vertex, so the first edge tested joins the last vertex
            // back to the first and the polygon is always treated as closed.
            int previous = count - 1;
            for (int current = 0; current < count; previous = current++)
            {
                // An edge counts when it straddles the horizontal line through the point and
                // crosses it to the right of the point. Example: square (0,0),(2,0),(2,2),(0,2)
                // with point (1,1). The edge (2,0)-(2,2) crosses at x=2 and toggles inside on. The
                // edge (0,2)-(0,0) crosses at x=0, which is not right of 1, so the result is true.
                if ((vertices[current].Y > y) != (vertices[previous].Y > y)
                        && x < ((vertices[previous].X - vertices[current].X) * (y - vertices[current].Y)) / (vertices[previous].Y - vertices[current].Y) + vertices[current].X)
                {
                    inside = !inside;
                }
            }

            return inside;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} ops", new object[] { this.yAKo.Count });
        }

        public void vAK9()
        {
            // Rebuilds the loops from scratch on each call, which discards any offsets cAKT
            // applied earlier.
            curveLoops = wAKH(this.yAKo);
            if (this.FillRule == FillRuleSvg.EvenOdd)
            {
                // Only the EvenOdd fill rule sends the loops through fAkD.HAk7.HA7H; other rules
                // keep the loops exactly as wAKH built them.
                curveLoops = fAkD.HAk7.HA7H<CAed.aAet>(curveLoops);
            }
            // Bounds is computed by BAZD in two levels: first over the IFNm() rectangles of each
            // loop's curves, then over the per-loop results. cAKT depends on it.
            this.Bounds = eAZd.PAZt.BAZD(eVaz.mVap.Select<List<CAed.aAet>, global::Geometry.Rect>(curveLoops, (List<CAed.aAet> pathLoop) => eAZd.PAZt.BAZD(eVaz.mVap.Select<CAed.aAet, global::Geometry.Rect>(pathLoop, (CAed.aAet curve) => curve.IFNm()), false)), false);
        }

        /// <summary>
        /// Builds loops by walking the operations while sharing one running position, which each
        /// segment builder reads and advances by ref.
        /// </summary>
        public static List<List<CAed.aAet>> wAKH(List<mAao.DAah> ops)
        {
            List<CAed.aAet> loop = new List<CAed.aAet>();
            List<List<CAed.aAet>> loops = new List<List<CAed.aAet>>();
            // The position starts at Zero, so segments that appear before any LAaf.iAaQ operation
            // begin at the origin.
            global::Quaratia.Geometry.Vector2D position = global::Quaratia.Geometry.Vector2D.Zero;
            foreach (mAao.DAah op in ops)
            {
                LAaf.iAaQ move = op as LAaf.iAaQ;
                if (move != null)
                {
                    // An LAaf.iAaQ operation ends the loop in progress, if yV7Q accepts it. The
                    // loop is closed with closedExplicitly false before the position jumps to the
                    // operation's point.
                    if (eVaz.mVap.yV7Q<CAed.aAet>(loop))
                    {
                        CloseLoop(loop, false);
                        loops.Add(loop);
                        loop = new List<CAed.aAet>();
                    }
                    position = new global::Quaratia.Geometry.Vector2D(move.mAav.X, move.mAav.Y);
                }
                else
                {
                    pAae.FAan line = op as pAae.FAan;
                    if (line != null)
                    {
                        loop.Add(line.JAa0(ref position));
                    }
                    else
                    {
                        fAaC.fAaD cubic = op as fAaC.fAaD;
                        if (cubic != null)
                        {
                            loop.Add(cubic.xAaR(ref position));
                        }
                        else
                        {
                            mAa8.VAa4 quadratic = op as mAa8.VAa4;
                            if (quadratic != null)
                            {
                                loop.Add(quadratic.xAaJ(ref position));
                            }
                            else
                            {
                                XAaZ.aAaX arc = op as XAaZ.aAaX;
                                if (arc != null)
                                {
                                    // An arc operation can contribute several curves at once,
                                    // hence AddRange.
                                    loop.AddRange(arc.uAau(ref position));
                                }
                                else if (op is uAkx.SAaz && eVaz.mVap.yV7Q<CAed.aAet>(loop))
                                {
                                    CloseLoop(loop, true);
                                    loops.Add(loop);
                                    loop = new List<CAed.aAet>();
                                }
                            }
                        }
                    }
                }
            }

            // Whatever loop is still open at the end is flushed and closed implicitly.
            if (eVaz.mVap.yV7Q<CAed.aAet>(loop))
            {
                CloseLoop(loop, false);
                loops.Add(loop);
            }

            return loops;
        }

        public void cAKT(bool applyStrokeAlignment)
        {
            // The offset is applied only when requested, when StrokeAlignment is not Inwards, and
            // when ScaledStrokeWidth is not zero within 1e-05.
            if (applyStrokeAlignment
                    && this.StrokeAlignment != StrokeAlignment.Inwards
                    && !global::Utilities.Numerics.NumericExtensions.IsZero(this.ScaledStrokeWidth, 1e-05))
            {
                global::Geometry.Size2D size = this.Bounds.Size;
                if (!size.IsEmpty())
                {
                    // Moves the curves by half the stroke width, negated; for example, a scaled
                    // stroke width of 4 gives a displacement of -2.
                    double displacement = this.ScaledStrokeWidth * -0.5;
                    // A single loop is offset around the centre of the whole shape's Bounds. With
                    // several loops, each is offset around the centre of its own bounds.
                    if (this.curveLoops.Count == 1)
                    {
                        this.curveLoops = new List<List<CAed.aAet>>()
                        {
                            eVaz.mVap.lVD1<CAed.aAet>(OffsetLoop(this.curveLoops[0], this.Bounds.Center, displacement))
                        };
                    }
                    else
                    {
                        List<List<CAed.aAet>> offsetLoops = new List<List<CAed.aAet>>();
                        foreach (List<CAed.aAet> loop in this.curveLoops)
                        {
                            global::Geometry.Rect bounds = eAZd.PAZt.BAZD(eVaz.mVap.Select<CAed.aAet, global::Geometry.Rect>(loop, (CAed.aAet curve) => curve.IFNm()), false);
                            // Loops whose own bounds are empty are kept unchanged, as they have no
                            // meaningful centre.
                            if (bounds.Size.IsEmpty())
                            {
                                offsetLoops.Add(loop);
                            }
                            else
                            {
                                offsetLoops.Add(eVaz.mVap.lVD1<CAed.aAet>(OffsetLoop(loop, bounds.Center, displacement)));
                            }
                        }

                        this.curveLoops = offsetLoops;
                    }
                }
            }

            // UMIq converts each curve loop into a list of PathAdjuster points. When a Transform
            // is set, each point list also goes through TransformPoints, and lVD1 builds the
            // stored List from the sequence.
            IEnumerable<List<zAia.PathAdjuster>> pointLoops = eVaz.mVap.Select<List<CAed.aAet>, List<zAia.PathAdjuster>>(this.curveLoops, QMVN.oMVg.UMIq<CAed.aAet>);
            this.iAKQ = (this.Transform == null
                    ? eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(pointLoops)
                    : eVaz.mVap.lVD1<List<zAia.PathAdjuster>>(eVaz.mVap.Select<List<zAia.PathAdjuster>, List<zAia.PathAdjuster>>(pointLoops, this.TransformPoints)));
        }

        private IEnumerable<CAed.aAet> OffsetLoop(List<CAed.aAet> pathLoop, global::Quaratia.Geometry.Vector2D center, double displaced)
        {
            // The loop is offset only when AV7e accepts it with the predicate !UA0e, which
            // CloseLoop sets false for implicit closing curves; otherwise the loop is returned
            // unchanged.
            if (!eVaz.mVap.AV7e<CAed.aAet>(pathLoop, (CAed.aAet curve) => !curve.UA0e))
            {
                return eVaz.mVap.lVD1<CAed.aAet>(eVaz.mVap.Select<CAed.aAet, CAed.aAet>(pathLoop, (CAed.aAet curve) => QMVN.oMVg.VMVL(curve, center, displaced)));
            }
            return pathLoop;
        }

        private static void CloseLoop(List<CAed.aAet> loop, bool closedExplicitly)
        {
            // Needs a loop with at least one curve. A closing curve is added only when the last
            // curve's SAJr differs from the first curve's mAJg. Example: curves (0,0)→(5,0)→(5,5)
            // gain a closing curve from (5,5) to (0,0).
            global::Quaratia.Geometry.Vector2D start = eVaz.mVap.First<CAed.aAet>(loop).mAJg;
            global::Quaratia.Geometry.Vector2D end = eVaz.mVap.Last<CAed.aAet>(loop).SAJr;
            if (start != end)
            {
                CAed.aAet closingCurve = new hAJm.XAJd(end, start).jA8C();
                // The flag records whether the closing curve came from a close operation (true) or
                // from a new start or the end of the operations (false); OffsetLoop and gAKY both
                // branch on it.
                closingCurve.UA0e = closedExplicitly;
                loop.Add(closingCurve);
            }
        }

        /// <summary>
        /// Operations from every path are appended first. The given matrix then replaces any
        /// existing Transform rather than being combined with it.
        /// </summary>
        public void SAKi(IEnumerable<AAfl.ShapePath> paths, global::Geometry.Matrix transform)
        {
            foreach (AAfl.ShapePath path in paths)
            {
                this.AddPathData(path.tAvu());
            }

            this.Transform = new SvgImport.Transforms.MatrixTransform(transform, null);
        }

        /// <summary>
        /// Builds the SVG path element with its d attribute from dAK3. When full is true it adds
        /// stroke details and takes styles from the stroke attributes; otherwise the styles come
        /// from the fill attributes. In both cases extraElement comes from that style call.
        /// </summary>
        public System.Xml.Linq.XElement OAKB(bool full, out XElement extraElement)
        {
            XElement xElement;
            xElement = new XElement(SvgElements.SvgElement.SvgNamespace + "path");
            oM1j.fM1T.eM1l(xElement, "d", this.dAK3());
            if (this.FillRule != FillRuleSvg.Unspecified)
            {
                WriteFillRule(xElement, this.FillRule);
            }

            if (full)
            {
                this.WriteStrokeDetails(xElement);
            }

            Dictionary<string, string> styles;
            if (full)
            {
                styles = this.GetStrokeAttributes(out extraElement);
            }
            else
            {
                styles = this.GetFillAttributes(out extraElement);
            }

            // The transform attribute goes into the styles dictionary so it is written together
            // with the other attributes.
            this.AddTransformAttribute(styles);
            WriteAttributes(styles, xElement);
            return xElement;
        }

        public static string gAKY(List<CAed.aAet> curves)
        {
            // Curves with UA0e false everywhere are reordered into chains, and each chain becomes
            // its own unclosed subpath. Otherwise the curves are written in their given order as a
            // single subpath that ends with a close operation.
            bool noClosingCurves = eVaz.mVap.AV7e<CAed.aAet>(curves, (CAed.aAet curve) => !curve.UA0e);
            HAKN path = new HAKN(double.NaN, null, null, null, FillRuleSvg.Unspecified);
            if (noClosingCurves)
            {
                List<List<CAed.aAet>> loops = eVaz.mVap.yVDZ<List<CAed.aAet>>(curves);
                // UMIg may replace the loop list through ref, and only its first loop is used
                // afterwards.
                QMVN.oMVg.UMIg<CAed.aAet>(ref loops);
                curves = loops[0];
                List<List<int>> chains = QMVN.oMVg.EMVE<CAed.aAet>(curves);
                CAed.aAet[] curvesByIndex = new CAed.aAet[curves.Count];
                foreach (CAed.aAet indexedCurve in curves)
                {
                    // Curves are stored by their YAJV value, so each YAJV has to lie between 0 and
                    // Count-1, or the assignment throws. The chains from EMVE refer to curves by
                    // those same values.
                    curvesByIndex[indexedCurve.YAJV] = indexedCurve;
                }

                foreach (List<int> chain in chains)
                {
                    CAed.aAet first = curvesByIndex[chain[0]];
                    // Each chain starts at the mAJg point of its first curve. Further curves are
                    // appended without new starting points, so each is assumed to follow the end
                    // of the previous one.
                    path.MAKV(first.mAJg);
                    foreach (int index in chain)
                    {
                        path.AddCurve(curvesByIndex[index]);
                    }
                }
            }
            else
            {
                path.MAKV(eVaz.mVap.First<CAed.aAet>(curves).mAJg);
                foreach (CAed.aAet segment in curves)
                {
                    path.AddCurve(segment);
                }

                path.Close();
            }
            return path.dAK3();
        }

        internal string dAK3()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The RFNa() strings are joined with no separator, so any spacing or command letters
            // have to come from RFNa itself.
            foreach (mAao.DAah op in this.yAKo)
            {
                stringBuilder.Append(op.RFNa());
            }
            return stringBuilder.ToString();
        }

        private void AddCurve(CAed.aAet curve)
        {
            // Curves flagged vAJI become a single operation to SAJr. All others become cubic
            // operations with WA0E and yA0G as control points and SAJr as the end.
            if (curve.vAJI)
            {
                this.eAKy(curve.SAJr);
            }
            else
            {
                this.oAKO(curve.WA0E, curve.yA0G, curve.SAJr);
            }
        }

        public void mAKE(NA5v.GA5f rect, global::Geometry.Matrix transform)
        {
            // The four corners are emitted in the order rFN8, lFNJ, WFNp, SFN2 and then closed.
            // When UVKw() holds they are used as given; otherwise each is multiplied by the
            // matrix.
            if (transform.UVKw())
            {
                this.MAKV(rect.rFN8());
                this.eAKy(rect.lFNJ());
                this.eAKy(rect.WFNp());
                this.eAKy(rect.SFN2());
                this.Close();
            }
            else
            {
                this.MAKV(transform * rect.rFN8());
                this.eAKy(transform * rect.lFNJ());
                this.eAKy(transform * rect.WFNp());
                this.eAKy(transform * rect.SFN2());
                this.Close();
            }
        }

        private void AddPathData(IEnumerable<AAfl.ShapePath.PathSegment> pathData)
        {
            // Only the first segment that produces geometry adds a starting operation from its own
            // start point. Later segments assume they continue from the previous end, and a close
            // does not reset this.
            bool started = false;
            foreach (AAfl.ShapePath.PathSegment current in pathData)
            {
                // rotation is never changed from zero, so the TrueArc branch uses trueArc.Rotation
                // on its own.
                double rotation = 0;
                PathDataType pathType = current.PathType;
                switch (pathType)
                {
                    case PathDataType.Arc:
                        {
                            AAfl.ShapePath.ArcSegment arc = (AAfl.ShapePath.ArcSegment)current;
                            global::Geometry.Size2D size = new global::Geometry.Size2D(arc.Width, arc.Height);
                            global::Geometry.Rect bounds = new global::Geometry.Rect(arc.X, arc.Y, size);
                            // Arc angles are in degrees and are placed on the ellipse inscribed in
                            // the X, Y, Width, Height box through PointOnEllipse and this matrix.
                            global::Geometry.Matrix boundsTransform = bounds.VFcL();
                            if (!started)
                            {
                                MAKV(PointOnEllipse(arc.fqrK(), boundsTransform));
                                started = true;
                            }
                            global::Quaratia.Geometry.Vector2D end = PointOnEllipse(arc.fqrK() + arc.cqra(), boundsTransform);
                            global::Geometry.Size2D radii = size * 0.5;
                            // Example: a start angle of 0 with a sweep of 270 gives largeArc true
                            // and sweep true, and a sweep of -90 gives both false. A sweep of
                            // exactly ±180 counts as not large. A 100 by 50 box gives radii 50 by
                            // 25.
                            bool largeArc = arc.cqra() > 180 || arc.cqra() < -180;
                            bool sweep = arc.cqra() > 0;
                            OAKU(radii, largeArc, sweep, end, rotation);
                            break;
                        }
                    case PathDataType.Close:
                        {
                            Close();
                            break;
                        }
                    // These segment types add nothing to the path and do not set started.
                    case PathDataType.Ellipse:
                    case PathDataType.Transform:
                    case PathDataType.Curve:
                        {
                            break;
                        }
                    case PathDataType.Line:
                        {
                            AAfl.ShapePath.LineSegment line = (AAfl.ShapePath.LineSegment)current;
                            if (!started)
                            {
                                MAKV(line.Start);
                                started = true;
                            }
                            eAKy(line.End);
                            break;
                        }
                    case PathDataType.Bezier:
                        {
                            global::Quaratia.Geometry.Vector2D[] controlPoints = ((AAfl.ShapePath.BezierSegment)current).ControlPoints;
                            if (!started)
                            {
                                MAKV(controlPoints[0]);
                                started = true;
                            }
                            oAKO(controlPoints[1], controlPoints[2], controlPoints[3]);
                            break;
                        }
                    case PathDataType.TrueArc:
                        {
                            AAfl.ShapePath.EllipticalArcSegment trueArc = (AAfl.ShapePath.EllipticalArcSegment)current;
                            if (!started)
                            {
                                var pos = new global::Quaratia.Geometry.Vector2D(trueArc.StartX, trueArc.StartY);
                                MAKV(pos);
                                started = true;
                            }
                            // largeArc is the XOR of whether wAJ5 of the angle span is positive
                            // and whether the arc runs clockwise. The sweep flag is true exactly
                            // when the arc is clockwise.
                            bool largeArc = oAJZ.dAJX.wAJ5(trueArc.EndAngle - trueArc.StartAngle) > 0 ^ !trueArc.IsCounterClockwise;
                            global::Geometry.Size2D radii = new global::Geometry.Size2D(trueArc.Width, trueArc.Height);
                            global::Quaratia.Geometry.Vector2D end = new global::Quaratia.Geometry.Vector2D(trueArc.EndX, trueArc.EndY);
                            OAKU(radii, largeArc, !trueArc.IsCounterClockwise, end, trueArc.Rotation + rotation);
                            break;
                        }
                    case PathDataType.PolyBezier:
                        {
                            // After the shared first point, the control points come in groups of
                            // three. Index runs 1, 4, 7, …, so the array length has to be 1 plus a
                            // multiple of 3, or indexing runs past the end.
                            global::Quaratia.Geometry.Vector2D[] controlPoints = ((AAfl.ShapePath.BezierSegment)current).ControlPoints;
                            if (!started)
                            {
                                MAKV(controlPoints[0]);
                                started = true;
                            }
                            int index = 1;
                            while (index < controlPoints.Length)
                            {
                                oAKO(controlPoints[index], controlPoints[index + 1], controlPoints[index + 2]);
                                index = index + 3;
                            }
                            break;
                        }
                }
            }
        }

        private static global::Quaratia.Geometry.Vector2D PointOnEllipse(double angle, global::Geometry.Matrix boundsTransform)
        {
            global::Quaratia.Geometry.Vector2D pos;
            double radians = global::Utilities.Numerics.NumericExtensions.ToRadians(angle);
            // Maps the angle onto the unit square. For example, 0° gives (1, 0.5), 90° gives (0.5,
            // 1) and 180° gives (0, 0.5); the matrix then carries this point into the arc's box.
            pos = new global::Quaratia.Geometry.Vector2D(0.5 * (1 + Math.Cos(radians)), 0.5 * (1 + Math.Sin(radians)));
            return boundsTransform * pos;
        }

        internal global::Geometry.Rect PAKd()
        {
            // vAK9 runs first so curveLoops and Bounds are current before Prepare(true); the
            // result is pAuZ() of TransformedBounds.
            this.vAK9();
            this.Prepare(true);
            return TransformedBounds.pAuZ();
        }

        public void VAKm(SvgImport.Transforms.SvgTransform transform)
        {
            if (this.Transform != null)
            {
                // The new transform is multiplied in front of the existing one. If the product
                // satisfies UVKw(), the shape drops its Transform entirely; otherwise the new
                // transform is chained to the old one and becomes the shape's Transform.
                global::Geometry.Matrix combined = transform.GetCombinedMatrix() * this.Transform.GetCombinedMatrix();
                if (combined.UVKw())
                {
                    this.Transform = null;
                    return;
                }
                transform.ChainTo(this.Transform);
            }
            this.Transform = transform;
        }

        private List<zAia.PathAdjuster> TransformPoints(List<zAia.PathAdjuster> points)
        {
            // Called only from cAKT, and only when Transform is non-null.
            return this.Transform.TransformPolygons(points);
        }
    }
}
