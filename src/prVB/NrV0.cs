/*
 * Holds a vector path as an ordered list of drawing steps (moves, lines, cubic curves, arcs,
 * closes), turns those steps into loops of curves, and writes them back out as SVG path data. The
 * builder methods append to KnbZ, and the path-data importers go through the same builders. Hnbd
 * turns the steps into curveLoops through Inbk and sets Geometry from them. znbA reads those
 * loops, may displace them for the stroke, and stores the result in anbP, so it depends on Hnbd
 * having run first. tnb9 and Snbm produce path text through lnbU, and bnb4 does a point-in-polygon
 * test on move and line steps only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using BrxG;
using DrxM;
using Quaratia.View.Core;
using erbb;
using Quaratia.View.Core;
using irxv;
using IrVl;
using lrVk;
using LrK2;
using MrSQ;
using MrVw;
using NU7;
using prKE;
using qrbe;
using RrV2;
using vrby;
using xrnm;
using zrbK;
using zrxP;

namespace prVB
{
    public class NrV0 : VectorShape
    {
        /// <summary>
        /// Ordered step list that every builder appends to; lnbU concatenates each step's text in
        /// exactly this order.
        /// </summary>
        public readonly List<QrVC> KnbZ;

        /// <summary>
        /// Per-loop output of znbA, after any stroke displacement and after Effects has been
        /// applied to each loop.
        /// </summary>
        public List<List<frKT>> anbP;

        /// <summary>
        /// Set by Hnbd and read, and possibly replaced, by znbA; it stays null until Hnbd runs.
        /// </summary>
        private List<List<ErKC>> curveLoops;

        /// <summary>
        /// The steps are added to a new list, so steps appended to this shape later do not change
        /// the caller's sequence.
        /// </summary>
        public NrV0(IEnumerable<QrVC> operations, double b = double.NaN, brSm c = null, double[] d = null, brSm e = null, FillRuleSvg f = FillRuleSvg.Unspecified)
            : base(b, c, d, e, f)
        {
            KnbZ = new List<QrVC>();
            KnbZ.AddRange(operations);
        }

        public NrV0(double a = double.NaN, brSm b = null, double[] c = null, brSm d = null, FillRuleSvg e = FillRuleSvg.Unspecified)
            : base(a, b, c, d, e)
        {
            KnbZ = new List<QrVC>();
        }

        /// <summary>
        /// The new list holds the same step objects as this one, and the styling values are passed
        /// straight through.
        /// </summary>
        public NrV0 Copy()
        {
            return new NrV0(new List<QrVC>(KnbZ), StrokeWidth, Line, DashArray, Fill, FillRule);
        }

        private void Add(QrVC op)
        {
            KnbZ.Add(op);
        }

        /// <summary>
        /// A move step begins a new subpath; in Inbk it also finishes any loop still pending.
        /// </summary>
        public void Knb1(irxv.srxh point)
        {
            Add(new trVW(point));
        }

        public void Mnbu(double x, double y)
        {
            Add(new trVW(x, y));
        }

        public void ynbl(irxv.srxh point)
        {
            Add(new zrVj(point));
        }

        public void wnbR(double x, double y)
        {
            Add(new zrVj(x, y));
        }

        public void Rnbi(xrnm.wrnp radii, bool largeArc, bool sweep, irxv.srxh end, double rotation)
        {
            Add(new QrVz(radii, largeArc, sweep, end, rotation));
        }

        public void Mnb3(irxv.srxh firstControl, irxv.srxh secondControl, irxv.srxh end)
        {
            Add(new Orbr(firstControl, secondControl, end));
        }

        public void pnbF(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            Mnb3(new irxv.srxh(x1, y1), new irxv.srxh(x2, y2), new irxv.srxh(x3, y3));
        }

        /// <summary>
        /// The first control point is the end point of the last step, so the curve leaves the
        /// current point with that point as its first handle; with no steps there is no current
        /// point, so this throws.
        /// </summary>
        public void enbS(irxv.srxh secondControl, irxv.srxh end)
        {
            if (KnbZ.Count == 0)
            {
                throw new InvalidOperationException(DfF.nf1.i2JE("Must call to start graphics path."));
            }
            irxv.srxh lastPoint = KnbZ[KnbZ.Count - 1].DFWo();
            Add(new Orbr(lastPoint, secondControl, end));
        }

        public void Hnb5(double x1, double y1, double x2, double y2)
        {
            enbS(new irxv.srxh(x1, y1), new irxv.srxh(x2, y2));
        }

        public void xnby(irxv.srxh start, irxv.srxh end)
        {
            Add(new PrbN(start, end));
        }

        /// <summary>
        /// The segment starts at the end point of the last step, so at least one step must already
        /// exist.
        /// </summary>
        public void LnbJ(irxv.srxh end)
        {
            if (KnbZ.Count == 0)
            {
                throw new InvalidOperationException(DfF.nf1.i2JE("Attempted to add a line with an undefined starting point, potentially from an undefined polygon"));
            }
            irxv.srxh start = KnbZ[KnbZ.Count - 1].DFWo();
            Add(new PrbN(start, end));
        }

        public void Close()
        {
            Add(new drbV());
        }

        /// <summary>
        /// Even-odd ray casting: the move and line points of all subpaths are gathered into one
        /// vertex list, close steps are skipped, and any other step type throws. Example: for the
        /// square (0,0),(10,0),(10,10),(0,10) and the point (5,5), the left edge crosses at x=0,
        /// which does not toggle, and the right edge crosses at x=10, which toggles once, so the
        /// result is true.
        /// </summary>
        public bool bnb4(irxv.srxh point)
        {
            List<irxv.srxh> points = new List<irxv.srxh>();
            foreach (QrVC operation in KnbZ)
            {
                if (operation is trVW move)
                {
                    points.Add(move.Un0E);
                }
                else if (operation is zrVj line)
                {
                    points.Add(line.wn01);
                }
                else if (!(operation is drbV))
                {
                    throw new NotSupportedException(DfF.nf1.i2JE("Unsupported path operation: " + operation?.ToString()));
                }
            }
            bool inside = false;
            int count = points.Count;
            double x = point.X;
            double y = point.Y;
            // previous starts at the last index, so the first edge tested wraps from the last
            // point back to the first; an empty list skips the loop and returns false.
            int previous = count - 1;
            for (int current = 0; current < count; previous = current++)
            {
                irxv.srxh currentPoint = points[current];
                irxv.srxh previousPoint = points[previous];
                // The strict > test counts a vertex lying exactly on the ray's y for only one of
                // its two edges, and it guarantees that the two Y values differ, so the division
                // below never divides by zero.
                if ((currentPoint.Y > y) == (previousPoint.Y > y))
                {
                    continue;
                }
                double crossingX = (previousPoint.X - currentPoint.X) * (y - currentPoint.Y) / (previousPoint.Y - currentPoint.Y) + currentPoint.X;
                if (x < crossingX)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} operations", KnbZ.Count);
        }

        /// <summary>
        /// The loops are rebuilt from the current steps on every call; under EvenOdd they also pass
        /// through Trbo.Rrb8.XnCR. Geometry combines the XFQV of each curve per loop, then combines
        /// the loops, and znbA later reads its Size and Center.
        /// </summary>
        public void Hnbd()
        {
            curveLoops = Inbk(KnbZ);
            if (FillRule == FillRuleSvg.EvenOdd)
            {
                curveLoops = Trbo.Rrb8.XnCR<ErKC>(curveLoops);
            }
            Geometry = hrVA.vnXE(curveLoops.Select(loop => hrVA.vnXE(loop.Select(curve => curve.XFQV()), false)), false);
        }

        /// <summary>
        /// The current point is passed by ref into each step's converter, so every converter starts
        /// where the previous one ended. Steps that come before any move start from srxh.BcjK. Arcs
        /// can add several curves. Two moves in a row never add an empty loop, and a close on an
        /// empty loop is ignored.
        /// </summary>
        public static List<List<ErKC>> Inbk(List<QrVC> a)
        {
            List<ErKC> list = new List<ErKC>();
            List<List<ErKC>> list2 = new List<List<ErKC>>();
            irxv.srxh current = irxv.srxh.BcjK;
            foreach (QrVC item in a)
            {
                if (item is trVW move)
                {
                    if (list.Any())
                    {
                        // An implicit close created by a move is flagged false, which sets it
                        // apart from an explicit close step.
                        CloseLoop(list, false);
                        list2.Add(list);
                        list = new List<ErKC>();
                    }
                    current = new irxv.srxh(move.Un0E.X, move.Un0E.Y);
                }
                else if (item is zrVj line)
                {
                    list.Add(line.on0e(ref current));
                }
                else if (item is Orbr curve)
                {
                    list.Add(curve.gn05(ref current));
                }
                else if (item is PrbN segment)
                {
                    list.Add(segment.Yn0d(ref current));
                }
                else if (item is QrVz arc)
                {
                    list.AddRange(arc.tn0l(ref current));
                }
                else if (item is drbV && list.Any())
                {
                    // An explicit close flags its joining curve true, and Snbm and DisplaceCurves
                    // later inspect that flag.
                    CloseLoop(list, true);
                    list2.Add(list);
                    list = new List<ErKC>();
                }
            }
            if (list.Any())
            {
                CloseLoop(list, false);
                list2.Add(list);
            }
            return list2;
        }

        /// <summary>
        /// Displacement happens only when requested, the alignment is not Inwards, and the scaled
        /// stroke width is not within 1E-05 of zero. The offset is minus half the width, so a width
        /// of 4 gives -2. A single loop is displaced about Geometry's center, while several loops
        /// each use their own combined center. Any loop whose size makes vcIx true is kept
        /// unchanged.
        /// </summary>
        public void znbA(bool applyStrokeOffset)
        {
            if (applyStrokeOffset && Alignment != Quaratia.Platform.StrokeAlignment.Inwards && !global::MathUtilities.MathExtensions.IsZero(ScaledStrokeWidth, 1E-05))
            {
                wrnp size = Geometry.Size;
                if (!size.vcIx())
                {
                    double displacement = ScaledStrokeWidth * -0.5;
                    if (curveLoops.Count == 1)
                    {
                        curveLoops = new List<List<ErKC>>
                        {
                            FHt.jHD.c2ed(DisplaceCurves(curveLoops[0], Geometry.Center, displacement))
                        };
                    }
                    else
                    {
                        List<List<ErKC>> list = new List<List<ErKC>>();
                        foreach (List<ErKC> item in curveLoops)
                        {
                            prxs bounds = hrVA.vnXE(item.Select(curve => curve.XFQV()), false);
                            wrnp loopSize = bounds.Size;
                            if (!loopSize.vcIx())
                            {
                                list.Add(FHt.jHD.c2ed(DisplaceCurves(item, bounds.Center, displacement)));
                            }
                            else
                            {
                                list.Add(item);
                            }
                        }
                        curveLoops = list;
                    }
                }
            }
            // Each loop is converted to an frKT list, and Effects is applied per loop only when
            // one is set.
            IEnumerable<List<frKT>> loops = curveLoops.Select(loop => drnJ.trno.xceG(loop));
            anbP = (Effects != null) ? FHt.jHD.c2ed(loops.Select(TransformLoop)) : FHt.jHD.c2ed(loops);
        }

        /// <summary>
        /// Each curve is displaced about center only when b2eI returns false for the predicate
        /// "curve has no closing flag"; otherwise the list is returned as it is.
        /// </summary>
        private IEnumerable<ErKC> DisplaceCurves(List<ErKC> curves, irxv.srxh center, double displacement)
        {
            if (!FHt.jHD.b2eI(curves, curve => !curve.KnDi))
            {
                return FHt.jHD.c2ed(curves.Select(curve => drnJ.trno.PcEE(curve, center, displacement)));
            }
            return curves;
        }

        /// <summary>
        /// A straight joining curve is added only when the loop's end differs from its start, so an
        /// already closed loop gets nothing. The list must not be empty, because First and Last
        /// would throw; both callers check Any first.
        /// </summary>
        private static void CloseLoop(List<ErKC> curves, bool closing)
        {
            irxv.srxh start = curves.First().ucO7;
            irxv.srxh end = curves.Last().UcOj;
            if (start != end)
            {
                ErKC closingCurve = new Trxq(end, start).ycGv();
                closingCurve.KnDi = closing;
                curves.Add(closingCurve);
            }
        }

        /// <summary>
        /// Every ShapePath's segments are appended to the steps, and then Effects is replaced
        /// outright by a matrix transform built from b, so any earlier Effects is lost.
        /// </summary>
        public void Enbx(IEnumerable<ShapeGeometry.ShapePath> a, LU5 b)
        {
            foreach (ShapeGeometry.ShapePath item in a)
            {
                AddPathData(item.TnaU());
            }
            Effects = new SvgImport.MatrixTransforms.MatrixTransform(b, (SvgImport.Transforms.Transform)null);
        }

        /// <summary>
        /// a selects stroke output (true) or fill output (false), and b is the extra element
        /// produced by the matching attribute method. The fill rule is written only when it is
        /// specified.
        /// </summary>
        public XElement tnb9(bool a, out XElement b)
        {
            XElement xElement = new XElement(VectorElement.StandardNamespace + "path");
            MrnF.Trn1.LcuJ(xElement, "d", lnbU());
            if (FillRule != FillRuleSvg.Unspecified)
            {
                VectorShape.WriteFillRule(xElement, FillRule);
            }
            if (a)
            {
                WriteStroke(xElement);
            }
            Dictionary<string, string> dictionary = a ? GetLineAttributes(out b) : GetFillAttributes(out b);
            AddTransformAttribute(dictionary);
            VectorShape.SetAttributes(dictionary, xElement);
            return xElement;
        }

        /// <summary>
        /// If b2eI holds for "no curve has the closing flag", the curves are wrapped as a single
        /// loop, processed by wcEC, and split into index chains by YcEJ. Each chain starts with a
        /// move to its first curve's start. Otherwise one move, all the curves and a close step are
        /// emitted.
        /// </summary>
        public static string Snbm(List<ErKC> a)
        {
            bool noClosingCurves = FHt.jHD.b2eI(a, curve => !curve.KnDi);
            NrV0 path = new NrV0();
            if (noClosingCurves)
            {
                List<List<ErKC>> loops = FHt.jHD.B2eT<List<ErKC>>(a);
                drnJ.trno.wcEC(ref loops);
                a = loops[0];
                List<List<int>> chains = drnJ.trno.YcEJ(a);
                // Curves are placed by their TcO2 value, so each TcO2 must lie between 0 and
                // Count-1 of the processed list.
                ErKC[] byIndex = new ErKC[a.Count];
                foreach (ErKC item in a)
                {
                    byIndex[item.TcO2] = item;
                }
                foreach (List<int> chain in chains)
                {
                    ErKC first = byIndex[chain[0]];
                    path.Knb1(first.ucO7);
                    foreach (int index in chain)
                    {
                        path.AddCurve(byIndex[index]);
                    }
                }
            }
            else
            {
                path.Knb1(FHt.jHD.First(a).ucO7);
                foreach (ErKC item in a)
                {
                    path.AddCurve(item);
                }
                path.Close();
            }
            return path.lnbU();
        }

        internal string lnbU()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (QrVC operation in KnbZ)
            {
                stringBuilder.Append(operation.oFWl());
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// A curve flagged FcOg becomes a straight line to its end point; any other curve becomes a
        /// cubic with QnDq and AnDg as its controls.
        /// </summary>
        private void AddCurve(ErKC curve)
        {
            if (curve.FcOg)
            {
                ynbl(curve.UcOj);
            }
            else
            {
                Mnb3(curve.QnDq, curve.AnDg, curve.UcOj);
            }
        }

        /// <summary>
        /// Adds the four corners of a as a closed subpath of one move, three lines and a close;
        /// when G2cb is false, each corner is first multiplied by b.
        /// </summary>
        public void xnbL(Erx4 a, LU5 b)
        {
            if (b.G2cb())
            {
                Knb1(a.OFWM());
                ynbl(a.lFWF());
                ynbl(a.YFWe());
                ynbl(a.GFWh());
                Close();
            }
            else
            {
                Knb1(b * a.OFWM());
                ynbl(b * a.lFWF());
                ynbl(b * a.YFWe());
                ynbl(b * a.GFWh());
                Close();
            }
        }

        /// <summary>
        /// started makes only the first segment emit a move, taken from that segment's start; later
        /// segments continue from the current point. A close does not reset started, so steps after
        /// a close get no new move. rotation stays 0.0 throughout.
        /// </summary>
        private void AddPathData(IEnumerable<ShapeGeometry.ShapePath.PathSegment> pathData)
        {
            bool started = false;
            foreach (ShapeGeometry.ShapePath.PathSegment item in pathData)
            {
                double rotation = 0.0;
                switch (item.PathType)
                {
                    case PathDataType.Arc:
                        {
                            ShapeGeometry.ShapePath.ArcSegment arc = (ShapeGeometry.ShapePath.ArcSegment)item;
                            wrnp size = new wrnp(arc.Width, arc.Height);
                            prxs bounds = new prxs(arc.X, arc.Y, size);
                            // Maps the unit square onto the arc's box, and PointOnUnitEllipse
                            // works in that unit square.
                            LU5 transform = bounds.qFWI();
                            if (!started)
                            {
                                Knb1(PointOnUnitEllipse(arc.mI7M(), transform));
                                started = true;
                            }
                            irxv.srxh end = PointOnUnitEllipse(arc.mI7M() + arc.jI7H(), transform);
                            wrnp radii = size * 0.5;
                            // Example: a sweep of 270 gives large-arc true and sweep flag true,
                            // while a sweep of -90 gives false for both.
                            bool largeArc = arc.jI7H() > 180.0 || arc.jI7H() < -180.0;
                            Rnbi(radii, largeArc, arc.jI7H() > 0.0, end, rotation);
                            break;
                        }
                    case PathDataType.Close:
                        Close();
                        break;
                    case PathDataType.Line:
                        {
                            ShapeGeometry.ShapePath.LineSegment line = (ShapeGeometry.ShapePath.LineSegment)item;
                            if (!started)
                            {
                                Knb1(line.Start);
                                started = true;
                            }
                            ynbl(line.End);
                            break;
                        }
                    case PathDataType.Bezier:
                        {
                            irxv.srxh[] controlPoints = ((ShapeGeometry.ShapePath.BezierSegment)item).ControlPoints;
                            if (!started)
                            {
                                Knb1(controlPoints[0]);
                                started = true;
                            }
                            Mnb3(controlPoints[1], controlPoints[2], controlPoints[3]);
                            break;
                        }
                    case PathDataType.PolyBezier:
                        {
                            irxv.srxh[] controlPoints = ((ShapeGeometry.ShapePath.BezierSegment)item).ControlPoints;
                            if (!started)
                            {
                                Knb1(controlPoints[0]);
                                started = true;
                            }
                            // The points after the first are taken three at a time, so 7 points
                            // give curves starting at indexes 1 and 4; the length is expected to
                            // be 1 + 3n.
                            for (int index = 1; index < controlPoints.Length; index += 3)
                            {
                                Mnb3(controlPoints[index], controlPoints[index + 1], controlPoints[index + 2]);
                            }
                            break;
                        }
                    case PathDataType.TrueArc:
                        {
                            ShapeGeometry.ShapePath.TrueArcSegment trueArc = (ShapeGeometry.ShapePath.TrueArcSegment)item;
                            if (!started)
                            {
                                irxv.srxh start = new irxv.srxh(trueArc.vI7C(), trueArc.XI7t());
                                Knb1(start);
                                started = true;
                            }
                            // The large-arc flag is true when CcOM of the difference is positive
                            // and LIGg is true, or when it is not positive and LIGg is false; the
                            // sweep flag is !LIGg.
                            bool largeArc = (Vrxd.Qrx3.CcOM(trueArc.WIGE() - trueArc.eIGn()) > 0.0) ^ !trueArc.LIGg();
                            wrnp radii = new wrnp(trueArc.Width, trueArc.Height);
                            irxv.srxh end = new irxv.srxh(trueArc.PIGr(), trueArc.IIG7());
                            Rnbi(radii, largeArc, !trueArc.LIGg(), end, trueArc.Rotation + rotation);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The angle is given in degrees and lies on the ellipse inscribed in the unit square,
        /// centred on (0.5,0.5) with radius 0.5. An angle of 0 gives (1,0.5) and 90 gives (0.5,1),
        /// both before the transform is applied.
        /// </summary>
        private static irxv.srxh PointOnUnitEllipse(double angle, LU5 transform)
        {
            double num = global::MathUtilities.MathExtensions.ToRadians(angle);
            irxv.srxh point = new irxv.srxh(0.5 * (1.0 + Math.Cos(num)), 0.5 * (1.0 + Math.Sin(num)));
            return transform * point;
        }

        /// <summary>
        /// Rebuilds loops first so the bounds from UpdateDerivedData use current steps.
        /// </summary>
        internal prxs onbK()
        {
            Hnbd();
            UpdateDerivedData(true);
            // UpdateDerivedData has just refreshed Derived, so vnBb reflects the loops rebuilt by
            // Hnbd.
            return Derived.vnBb();
        }

        /// <summary>
        /// With no Effects set, a is simply adopted. Otherwise the two combined matrices are
        /// multiplied: if the product satisfies G2cb, Effects is cleared altogether; if not, the
        /// existing Effects becomes a's parent and a takes its place.
        /// </summary>
        public void Rnbf(SvgImport.Transforms.Transform a)
        {
            if (Effects == null)
            {
                Effects = a;
                return;
            }
            LU5 lU = a.GetCombinedMatrix();
            LU5 lU2 = Effects.GetCombinedMatrix();
            LU5 combined = lU * lU2;
            if (combined.G2cb())
            {
                Effects = null;
            }
            else
            {
                a.AppendParent(Effects);
                Effects = a;
            }
        }

        /// <summary>
        /// Called only from znbA, and only when Effects is non-null.
        /// </summary>
        private List<frKT> TransformLoop(List<frKT> loop)
        {
            return Effects.ApplyToAll(loop);
        }
    }
}
