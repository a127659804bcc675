using System.Collections.Generic;
using System.Linq;
using irxv;
using LrK2;
using lrVk;
using prKE;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Shared.Numerics;
using vrx0;

namespace drnJ
{
    /// <summary>
    /// Build B's outline of a shape (A: QMVN.oMVg, C: qxug.jxuU): its box, box model, line join
    /// and curve loops, and the static helpers that turn point lists into linked curve loops.
    /// </summary>
    public partial class trno
    {
        public zrxP.Erx4 kce4;
        public BoxModel Uced;
        public LineJoin nceA;
        public Rendering.Stroke ycek;
        public List<List<ErKC>> bceJ;

        // Outline loops that jcE2 (A: hMVI, not ported yet) builds from bceJ; A: cMIE, aMIw, gMIt,
        // AMId and the curve loops after them.
        public List<List<GrxU.urxJ>> Xcel;
        public List<List<GrxU.urxJ>> QceR;
        public List<List<GrxU.urxJ>> gcei;
        public List<List<GrxU.urxJ>> Yce3;
        public List<List<ErKC>> kceF;
        public List<List<ErKC>> tceS;

        /// <summary>
        /// Replaces the caller's list: a loop left with one segment is dropped when that segment's
        /// two ends are not within 1.0, empty loops are left out, and the rest are numbered. Returns
        /// the segment count.
        /// </summary>
        public static int wcEC<T>(ref List<List<T>> loops) where T : CrxQ
        {
            List<List<T>> kept = new List<List<T>>();
            foreach (List<T> loop in loops)
            {
                if (loop.Count == 1 && !hrVA.pnXl(loop[0].UcOj, loop[0].ucO7, 1.0))
                {
                    loop.Remove(loop[0]);
                }
                if (loop.Any())
                {
                    kept.Add(loop);
                }
            }
            loops = kept;
            return NumberLoops(loops);
        }

        /// <summary>
        /// Numbering runs on across loops: loops of sizes 2 and 3 get 0-1 and 2-4, and 5 is
        /// returned.
        /// </summary>
        private static int NumberLoops<T>(List<List<T>> loops) where T : CrxQ
        {
            int number = 0;
            foreach (List<T> loop in loops.Where(candidate => candidate.Count > 0))
            {
                foreach (T item in loop)
                {
                    item.TcO2 = number;
                    number++;
                }
            }
            return number;
        }

        /// <summary>
        /// Links each loop of two or more segments into a ring; single segments are never linked
        /// to themselves.
        /// </summary>
        public static void icEt<T>(IEnumerable<List<T>> loops) where T : CrxQ
        {
            foreach (List<T> loop in loops.Where(candidate => candidate.Count > 1))
            {
                lcEz(loop);
            }
        }

        /// <summary>
        /// Starting from the last item closes the ring: for A, B, C the links are C-A, A-B, B-C.
        /// The sequence is enumerated twice.
        /// </summary>
        public static void lcEz<T>(IEnumerable<T> items) where T : CrxQ
        {
            T previous = items.Last();
            foreach (T item in items)
            {
                previous.Link(item);
                previous = item;
            }
        }

        /// <summary>
        /// Curve i runs from points[i-1] to points[i] (the first from the last point), so the
        /// outline is closed, and the curves are linked into a ring.
        /// </summary>
        public static List<ErKC> ecej(List<frKT> points)
        {
            frKT previous = points.Last();
            List<ErKC> list = new List<ErKC>();
            foreach (frKT point in points)
            {
                list.Add(new ErKC(previous.onU9, previous.hnUU, point.snUm, point.onU9, -1)
                {
                    KnDi = previous.HigherSegmentExists
                });
                previous = point;
            }
            lcEz(list);
            return list;
        }

        /// <summary>
        /// The inverse of ecej: each point takes the start of a curve, the incoming handle from
        /// the previous curve and the outgoing handle from its own; straight curves give none.
        /// </summary>
        public static List<frKT> xceG<T>(List<T> curves) where T : ErKC
        {
            T previous = curves.Last();
            List<frKT> list = new List<frKT>();
            foreach (T curve in curves)
            {
                srxh incoming = previous.FcOg ? srxh.TcjZ : previous.AnDg;
                srxh outgoing = curve.FcOg ? srxh.TcjZ : curve.QnDq;
                list.Add(new frKT(curve.ucO7, incoming, outgoing, curve.KnDi));
                previous = curve;
            }
            return list;
        }

        /// <summary>
        /// Converts each point list with ecej, then filters and numbers the loops, then links
        /// them, so removed curves are never linked.
        /// </summary>
        public static List<List<ErKC>> Kcer(IEnumerable<List<frKT>> outlines)
        {
            List<List<ErKC>> loops = outlines.Select(ecej).ToList();
            wcEC(ref loops);
            icEt(loops);
            return loops;
        }

        /// <summary>
        /// Groups the numbers of consecutive curves whose KnDi is set, walking the list as a ring;
        /// a run that wraps past the end is kept whole. No flagged curve gives an empty list.
        /// </summary>
        public static List<List<int>> YcEJ<T>(List<T> curves) where T : ErKC
        {
            List<List<int>> runs = new List<List<int>>();
            T previous = curves.Last();
            bool started = false;
            List<int> run = new List<int>();
            ErKC stop = null;
            T current = curves.First();
            int n = 0;
            if (curves.Any(curve => curve.KnDi))
            {
                while (current != stop)
                {
                    if (current.KnDi)
                    {
                        if (!started && !previous.KnDi)
                        {
                            stop = current;
                            started = true;
                        }
                        if (started)
                        {
                            run.Add(current.TcO2);
                        }
                    }
                    if (!current.KnDi && previous.KnDi)
                    {
                        if (run.Any())
                        {
                            runs.Add(run);
                        }
                        run = new List<int>();
                    }
                    previous = current;
                    n = n == curves.Count - 1 ? 0 : n + 1;
                    current = curves[n];
                }
            }
            return runs;
        }

        /// <summary>
        /// True only for a loop of exactly two curves of which one has KnDi set, and that one is a
        /// straight segment (FcOg): a line drawn out and back, as arrows are (C: jxuU.hWuj).
        /// </summary>
        public static bool YcE1<T>(List<T> curves) where T : ErKC
        {
            if (curves.Count == 2 && curves.Count(curve => curve.KnDi) == 1)
            {
                return !curves.Any(curve => curve.KnDi && !curve.FcOg);
            }
            return false;
        }

        /// <summary>
        /// Moves each end, with its neighbouring handle, toward center by displacement on each
        /// axis where it lies farther than that.
        /// </summary>
        public static ErKC PcEE(ErKC curve, srxh center, double displacement)
        {
            srxh endOffset = AxisOffset(curve.UcOj, center, displacement);
            srxh startOffset = AxisOffset(curve.ucO7, center, displacement);
            return new ErKC(curve.ucO7 + startOffset, curve.QnDq + startOffset, curve.AnDg + endOffset, curve.UcOj + endOffset, curve.TcO2)
            {
                KnDi = curve.KnDi
            };
        }

        private static srxh AxisOffset(srxh point, srxh reference, double threshold)
        {
            double offsetX = 0.0;
            double deltaX = point.X - reference.X;
            if (System.Math.Abs(deltaX) > threshold)
            {
                offsetX = deltaX < 0.0 ? threshold : -threshold;
            }
            double offsetY = 0.0;
            double deltaY = point.Y - reference.Y;
            if (System.Math.Abs(deltaY) > threshold)
            {
                offsetY = deltaY < 0.0 ? threshold : -threshold;
            }
            return new srxh(offsetX, offsetY);
        }

        /// <summary>
        /// Copies the items as base segments and sets BnDR on every curve that comes right before
        /// a straight one while not straight itself, and always on the last one.
        /// </summary>
        internal static List<CrxQ> icEh<T>(List<T> items) where T : CrxQ
        {
            List<CrxQ> result = items.Select(item => (CrxQ)item).ToList();
            if (result.Any())
            {
                CrxQ previous = result.First();
                foreach (CrxQ current in result.Skip(1))
                {
                    if (!previous.FcOg && current.FcOg)
                    {
                        ((ErKC)previous).BnDR = true;
                    }
                    previous = current;
                }
                ((ErKC)previous).BnDR = true;
                return result;
            }
            // An empty input gives a new empty list rather than the copied result.
            return new List<CrxQ>();
        }

        /// <summary>
        /// Clears every edge before splitEdge at index; the split curve keeps the part after point,
        /// so the route now starts there. The piece keeps the source contour of the curve.
        /// </summary>
        internal static void jcEX(IEnumerable<CrxK.hrxN> edges, int index, object splitEdge, srxh point, object curve)
        {
            if (point.Kcjm())
            {
                return;
            }
            bool clearing = true;
            foreach (CrxK.hrxN edge in edges)
            {
                if (splitEdge == edge)
                {
                    clearing = false;
                }
                if (!clearing)
                {
                    continue;
                }
                edge.qnz5[index] = null;
                edge.Wnzy[index] = null;
                edge.wnzJ[index] = srxh.TcjZ;
            }
            GrxU.urxJ piece = ((GrxU.urxJ)curve).ycOI(point).Last();
            piece.WcOY = ((CrxQ)curve).WcOY;
            // When the trimmed curve is the join piece it becomes the only curve, and the offset
            // piece before it is dropped.
            if (curve == ((CrxK.hrxN)splitEdge).Wnzy[index])
            {
                ((CrxK.hrxN)splitEdge).Wnzy[index] = piece;
                ((CrxK.hrxN)splitEdge).qnz5[index] = null;
            }
            else
            {
                ((CrxK.hrxN)splitEdge).qnz5[index] = piece;
            }
        }

        /// <summary>
        /// The reverse of jcEX: clears every edge after splitEdge and keeps the part of the split
        /// curve before point, so the route ends there.
        /// </summary>
        internal static void ocEB(IEnumerable<CrxK.hrxN> edges, int index, object splitEdge, srxh point, object curve)
        {
            if (point.Kcjm())
            {
                return;
            }
            bool clearing = false;
            foreach (CrxK.hrxN edge in edges)
            {
                if (clearing)
                {
                    edge.qnz5[index] = null;
                    edge.Wnzy[index] = null;
                    edge.wnzJ[index] = srxh.TcjZ;
                }
                if (splitEdge == edge)
                {
                    clearing = true;
                }
            }
            GrxU.urxJ piece = ((GrxU.urxJ)curve).ycOI(point).First();
            piece.WcOY = ((CrxQ)curve).WcOY;
            if (curve == ((CrxK.hrxN)splitEdge).Wnzy[index])
            {
                ((CrxK.hrxN)splitEdge).Wnzy[index] = piece;
            }
            else
            {
                ((CrxK.hrxN)splitEdge).qnz5[index] = piece;
                ((CrxK.hrxN)splitEdge).Wnzy[index] = null;
            }
        }

        /// <summary>
        /// Snaps, in place, the shared corner of two straight edges to the pixel grid relative to
        /// origin when the two points share an x or y within 0.1; both get the same value on that
        /// axis. The first pair is the closing one, from the last point to the first.
        /// </summary>
        public static void Wce7(List<frKT> points, BoxModel boxModel, srxh origin, double width)
        {
            bool isBorderBox = boxModel == BoxModel.BorderBox;
            // The 0.5 offset puts an odd-width line on a pixel centre; under border-box it is kept
            // only when some point has a higher segment.
            double offset = width.IsOdd() ? 0.5 : 0.0;
            double snapOffset = !isBorderBox || points.Any(point => point.HigherSegmentExists) ? offset : 0.0;
            int previousIndex = points.Count - 1;
            for (int i = 0; i < points.Count; i++)
            {
                frKT previous = points[previousIndex];
                if (previous.HigherSegmentExists && previous.hnUU.Kcjm() && points[i].snUm.Kcjm())
                {
                    double x = points[i].onU9.X;
                    double previousX = previous.onU9.X;
                    double y = points[i].onU9.Y;
                    double previousY = previous.onU9.Y;
                    bool changed = false;
                    if (previousX.IsNear(x, 0.1))
                    {
                        x = previousX = ShapeGeometry.ShapePath.SnapToGrid(x, origin.X, snapOffset, isBorderBox);
                        changed = true;
                    }
                    if (previousY.IsNear(y, 0.1))
                    {
                        y = previousY = ShapeGeometry.ShapePath.SnapToGrid(y, origin.Y, snapOffset, isBorderBox);
                        changed = true;
                    }
                    if (changed)
                    {
                        // The previous point is rebuilt with its flag set, so it counts as joined
                        // when the next pair looks back at it.
                        points[i] = new frKT(new srxh(x, y), points[i].snUm, points[i].hnUU, points[i].HigherSegmentExists);
                        points[previousIndex] = new frKT(new srxh(previousX, previousY), previous.snUm, previous.hnUU, true);
                    }
                }
                previousIndex = i;
            }
        }
    }
}
