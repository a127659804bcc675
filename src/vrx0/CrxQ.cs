/*
 * Defines an abstract base for path segments that each carry two endpoints (UcOj and ucO7), an
 * integer id (TcO2) and optional previous/next links. Subclasses override the virtual hooks for
 * evaluation, splitting and winding pieces. Shared helpers work over loops of segments and over
 * xrx6 intersection records, where index 0/1 belong to one segment and 2/3 to another. bcGp ties
 * these together: it maps a parameter on one segment onto the segments it intersects, then sums
 * FrSL pieces around each loop into two counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using irxv;
using DrxM;
using Kdn;
using ShapeGeometry;
using Trxu;
using vrSc;
using lrVk;
using Quaratia.Platform.Drawing;

namespace vrx0
{
    public abstract class CrxQ
    {
        /// <summary>
        /// Reset to prxs.tc7z both by the constructor and by AFQU, which the default eFQs and uFQk
        /// call after an endpoint change.
        /// </summary>
        protected prxs IcOr;
        public srxh UcOj;
        public srxh ucO7;
        public bool FcOg;
        internal bool PcOq;
        /// <summary>
        /// Id used by bcGp to match segments against each other and against the FcO5.TcO2 of xrx6
        /// records.
        /// </summary>
        public int TcO2;
        internal QrKw.vrKW WcOY;
        private CrxQ previous;
        private CrxQ next;

        protected CrxQ()
        {
            this.IcOr = prxs.tc7z;
        }

        public abstract CrxQ VFQb();

        public abstract CrxQ iFQi(Func<srxh, srxh> A_1);

        public CrxQ wcGN()
        {
            return this.previous;
        }

        private void SetPrevious(CrxQ a)
        {
            this.previous = a;
        }

        public CrxQ UcG8()
        {
            return this.next;
        }

        private void SetNext(CrxQ a)
        {
            this.next = a;
        }

        public virtual ShapeGeometry.ShapePath.PathSegment xFQx()
        {
            return null;
        }
        
        public virtual bool kFQR(double a)
        {
            // Passes both endpoints and the tolerance a to hrVA.pnXl, the same test bcGp uses with
            // its overlap tolerance.
            return hrVA.pnXl(this.ucO7, this.UcOj, a);
        }

        internal virtual xrx6[] MFQA(CrxQ a, double b, ref bool c)
        {
            return null;
        }

        /// <summary>
        /// Picks the implementation by this segment's HFW8 and casts a to the same class, so a must
        /// be of that class too; d reaches only the non-Bezier branch.
        /// </summary>
        public List<xrx6[]> PcGH(CrxQ a, bool b, bool c, bool d = false)
        {
            if (HFW8() == PathDataType.Bezier)
            {
                return ((LrK2.ErKC)this).wnVo((LrK2.ErKC)a, b);
            }
            else
            {
                return ((GrxU.urxJ)this).MFWZ((GrxU.urxJ)a, b, c, d);
            }
        }
        
        /// <summary>
        /// Counts the true flags among a to d, then subtracts one per endpoint category found in e:
        /// (0,1), (1,1), (0,0) or (1,0) on the YcOy of elements 0 and 1, within 1E-05. Each
        /// category subtracts at most once, however many records match. Example: a and b true gives
        /// 2; one record at (0, 1) lowers it to 1. The result can be negative.
        /// </summary>
        protected static int jcGV(bool a, bool b, bool c, bool d, IEnumerable<xrx6[]> e)
        {
            int count = 0;
            if (a)
            {
                count++;
            }
            if (b)
            {
                count++;
            }
            if (c)
            {
                count++;
            }
            if (d)
            {
                count++;
            }
            bool zeroToOne = false;
            bool oneToOne = false;
            bool zeroToZero = false;
            bool oneToZero = false;
            foreach (xrx6[] array in e)
            {
                if (global::MathUtilities.MathExtensions.IsZero(array[0].YcOy, 1E-05))
                {
                    if (global::MathUtilities.MathExtensions.IsZero(array[1].YcOy, 1E-05))
                    {
                        zeroToZero = true;
                    }
                    if (global::MathUtilities.MathExtensions.IsOne(array[1].YcOy, 1E-05))
                    {
                        zeroToOne = true;
                    }
                }
                if (global::MathUtilities.MathExtensions.IsOne(array[0].YcOy, 1E-05))
                {
                    if (global::MathUtilities.MathExtensions.IsZero(array[1].YcOy, 1E-05))
                    {
                        oneToZero = true;
                    }
                    if (global::MathUtilities.MathExtensions.IsOne(array[1].YcOy, 1E-05))
                    {
                        oneToOne = true;
                    }
                }
            }
            if (zeroToOne)
            {
                count--;
            }
            if (oneToOne)
            {
                count--;
            }
            if (zeroToZero)
            {
                count--;
            }
            if (oneToZero)
            {
                count--;
            }
            return count;
        }

        /// <summary>
        /// Reduces a to two records and splits their element 0 and element 1 values into min/max
        /// pairs with ascending flags; a needs at least two entries.
        /// </summary>
        protected static void RcGD(List<xrx6[]> a, out xrx6 DImin, out xrx6 DImax, out xrx6 DJmin, out xrx6 DJmax, out bool firstAscending, out bool secondAscending)
        {
            if(a.Count > 2)
            {
            // With three or more records, sorts on whichever element index has the wider YcOy
            // spread, index 0 on a tie. Example: element 0 values 0.1, 0.5, 0.9 against element 1
            // values 0.2, 0.3, 0.25 gives spreads 0.8 and 0.1, so index 0 is used. Only the first
            // and last records of that sort are kept.
            int paramToSort = ((a.Max((xrx6[] x) => x[1].YcOy) - a.Min((xrx6[] x) => x[1].YcOy) > a.Max((xrx6[] x) => x[0].YcOy) - a.Min((xrx6[] x) => x[0].YcOy)) ? 1 : 0);
            IOrderedEnumerable<xrx6[]> sorted = a.OrderBy((xrx6[] x) => x[paramToSort].YcOy);
            List<xrx6[]> extremes = new List<xrx6[]>();
            extremes.Add(sorted.First<xrx6[]>());
            extremes.Add(sorted.Last<xrx6[]>());
            // Rebinds only the local parameter; the caller's list is left unchanged.
            a = extremes;
            }
            // Equal values make the flag false, so the second record supplies the min.
            firstAscending = a[0][0].YcOy < a[1][0].YcOy;
            if(firstAscending)
            {
                DImin = a[0][0];
                DImax = a[1][0];
            }
            else
            {
                DImin = a[1][0];
                DImax = a[0][0];
            }
            secondAscending = a[0][1].YcOy < a[1][1].YcOy;
            if(secondAscending)
            {
                DJmin = a[0][1];
                DJmax = a[1][1];
            }
            else
            {
                DJmin = a[1][1];
                DJmax = a[0][1];
            }
        }

        internal virtual srxh WFQ8(double A_1)
        {
            return srxh.TcjZ;
        }

        internal virtual double Length()
        {
            return double.NaN;
        }

        protected virtual void AFQU()
        {
            this.IcOr = prxs.tc7z;
        }

        internal virtual srxh lFQ6(double A_1)
        {
            return srxh.TcjZ;
        }

        public virtual prxs XFQV()
        {
            return prxs.tc7z;
        }

        internal virtual FrSL MFQ7(srxh a)
        {
            return null;
        }

        internal virtual void eFQs(srxh a)
        {
            this.AFQU();
        }

        internal virtual void uFQk(srxh a)
        {
            this.AFQU();
        }

        public virtual PathDataType HFW8()
        {
            return PathDataType.Bezier;
        }

        /// <summary>
        /// Default pieces ignore b: both are built from the vectors from a to ucO7 and to UcOj and
        /// differ only in the final flag.
        /// </summary>
        internal virtual void oFQS(srxh a, double b, out FrSL c, out FrSL d)
        {
            srxh toStart = this.UcOj - a;
            srxh toEnd = this.ucO7 - a;
            c = new FrSL(toEnd, toStart, false, false);
            d = new FrSL(toEnd, toStart, false, true);
        }

        internal virtual srxh hFQZ(double A_1)
        {
            return srxh.TcjZ;
        }

        /// <summary>
        /// Evaluates p at parameter b and adds the zc3d totals of the two FrSL sums built around
        /// every loop in a into c and d. Records in e first map b onto the parameters of segments
        /// that intersect p.
        /// </summary>
        internal static void bcGp<xrxZ, srxa>(IEnumerable<List<srxa>> a, xrxZ p, double b, out int c, out int d, IEnumerable<xrx6[]> e = null, double overlap = 0.5) where xrxZ : srxa where srxa : CrxQ
        {
            srxh point = p.hFQZ(b);
            c = 0;
            d = 0;
            List<ValueTypes.ValuePair<int, double>> list = new List<ValueTypes.ValuePair<int, double>>();
            if (e != null)
            {
                foreach (xrx6[] array in e)
                {
                    // Matches when elements 0 and 1 belong to p and b lies in their YcOy range,
                    // with 1E-05 slack. b is then mapped linearly onto the range of elements 2 and
                    // 3, forward when hrVA.qnXR holds and reversed otherwise. Example: ranges
                    // 0.2–0.6 and 0.1–0.5 with b = 0.3 give 0.2 forward or 0.4 reversed.
                    if (array[0].FcO5.TcO2 == p.TcO2 && (array[0].YcOy < b || global::MathUtilities.MathExtensions.IsClose(array[0].YcOy, b, 1E-05)) && (array[1].YcOy > b || global::MathUtilities.MathExtensions.IsClose(array[1].YcOy, b, 1E-05)))
                    {
                        double item;
                        if (hrVA.qnXR(array[0].pcOJ - array[2].pcOJ, array[1].pcOJ - array[2].pcOJ))
                        {
                            item = array[2].YcOy + (array[3].YcOy - array[2].YcOy) * (b - array[0].YcOy) / (array[1].YcOy - array[0].YcOy);
                        }
                        else
                        {
                            item = array[3].YcOy - (array[3].YcOy - array[2].YcOy) * (b - array[0].YcOy) / (array[1].YcOy - array[0].YcOy);
                        }
                        list.Add(new ValueTypes.ValuePair<int, double>(array[2].FcO5.TcO2, item));
                    }
                    else if (array[2].FcO5.TcO2 == p.TcO2 && (array[2].YcOy < b || global::MathUtilities.MathExtensions.IsClose(array[2].YcOy, b, 1E-05)) && (array[3].YcOy > b || global::MathUtilities.MathExtensions.IsClose(array[3].YcOy, b, 1E-05)))
                    {
                        double item;
                        if (hrVA.qnXR(array[0].pcOJ - array[2].pcOJ, array[1].pcOJ - array[2].pcOJ))
                        {
                            item = array[0].YcOy + (array[1].YcOy - array[0].YcOy) * (b - array[2].YcOy) / (array[3].YcOy - array[2].YcOy);
                        }
                        else
                        {
                            item = array[1].YcOy - (array[1].YcOy - array[0].YcOy) * (b - array[2].YcOy) / (array[3].YcOy - array[2].YcOy);
                        }
                        list.Add(new ValueTypes.ValuePair<int, double>(array[0].FcO5.TcO2, item));
                    }
                }
            }
            foreach (List<srxa> loop in a)
            {
                FrSL primary = null;
                FrSL secondary = null;
                int count = loop.Count;
                int start = 0;
                // Skips leading segments whose ucO7 passes hrVA.pnXl with the point under the
                // overlap tolerance; if every segment is skipped, the loop adds nothing to c or d.
                while (start < count && hrVA.pnXl(point, loop[start].ucO7, overlap))
                {
                    start++;
                }
                if (start != count)
                {
                    int index = 0;
                    for (int j = 0; j < loop.Count; j++)
                    {
                        // Walks the whole loop once, starting at start and wrapping past the end.
                        index = start + j;
                        if (index >= count)
                        {
                            index -= count;
                        }
                        CrxQ curve1 = loop[index];
                        // Deferred query for the mapped parameters recorded for the current
                        // segment's id.
                        IEnumerable<ValueTypes.ValuePair<int, double>> enumerable = from pair in list
                                                                   where pair.First == curve1.TcO2
                                                                   select pair;
                        // p itself contributes its two pieces at b.
                        if (curve1.TcO2 == p.TcO2)
                        {
                            FrSL ownFirst;
                            FrSL ownSecond;
                            p.oFQS(point, b, out ownFirst, out ownSecond);
                            if (primary == null)
                            {
                                primary = ownFirst;
                                secondary = ownSecond;
                            }
                            else
                            {
                                primary = primary.Add(ownFirst);
                                secondary = secondary.Add(ownSecond);
                            }
                        }
                        else if (Enumerable.Any<ValueTypes.ValuePair<int, double>>(enumerable))
                        {
                            double position;
                            if (curve1.HFW8() == PathDataType.Bezier)
                            {
                                LrK2.ErKC curve = (LrK2.ErKC)curve1;
                                position = curve.MnVx(point, enumerable.First<ValueTypes.ValuePair<int, double>>().Second, 0.5);
                            }
                            else
                            {
                                position = ((GrxU.urxJ)curve1).XFWi(point);
                            }
                            FrSL partFirst;
                            FrSL partSecond;
                            curve1.oFQS(point, position, out partFirst, out partSecond);
                            if (primary == null)
                            {
                                primary = partFirst;
                                secondary = partSecond;
                            }
                            else
                            {
                                primary = primary.Add(partFirst);
                                secondary = secondary.Add(partSecond);
                            }
                        }
                        else
                        {
                            // Any other segment adds one piece from MFQ7 to both sums.
                            FrSL part = curve1.MFQ7(point);
                            if (primary == null)
                            {
                                primary = part;
                                secondary = part;
                            }
                            else
                            {
                                primary = primary.Add(part);
                                secondary = secondary.Add(part);
                            }
                        }
                    }
                    // After the walk, index holds the last visited segment. If its UcOj differs
                    // from the start segment's ucO7, a straight BrxG.Trxq between them closes the
                    // gap.
                    if (Enumerable.Any<srxa>(loop) && loop[index].UcOj != loop[start].ucO7)
                    {
                        FrSL closing = new BrxG.Trxq(loop[index].UcOj, loop[start].ucO7).MFQ7(point);
                        primary = primary.Add(closing);
                        secondary = secondary.Add(closing);
                    }
                    // When Fc35 is false, the sum is added to its own qc3y before zc3d is read.
                    if (!primary.Fc35())
                    {
                        primary = primary.Add(primary.qc3y(primary));
                    }
                    if (!secondary.Fc35())
                    {
                        secondary = secondary.Add(secondary.qc3y(secondary));
                    }
                    c += primary.zc3d;
                    d += secondary.zc3d;
                }
            }
        }

        /// <summary>
        /// Converts this segment to an ErKC with BnDR false: a line through its two endpoints and
        /// srxh.TcjZ, or an arc through the four control points from ArcToBezier. Any other type
        /// gives null.
        /// </summary>
        public LrK2.ErKC ycGv()
        {
            switch (this.HFW8())
            {
                case PathDataType.Line:
                    {
                        LrK2.ErKC curve = new LrK2.ErKC(this.ucO7, irxv.srxh.TcjZ, irxv.srxh.TcjZ, this.UcOj, -1)
                        {
                            BnDR = false
                        };
                        return curve;
                    }
                case PathDataType.Arc:
                    {
                        Vrxd.Qrx3 arc = (Vrxd.Qrx3)this;
                        srxh[] controlPoints = ShapeGeometry.ShapePath.ArcToBezier(this.ucO7, this.UcOj, arc.WcOX.X, arc.WcOX.Y, arc.ycO0);
                        LrK2.ErKC curve = new LrK2.ErKC(controlPoints[0], controlPoints[1], controlPoints[2], controlPoints[3], -1)
                        {
                            BnDR = false
                        };
                        return curve;
                    }
                case PathDataType.Bezier:
                    {
                        LrK2.ErKC bezier = (LrK2.ErKC)this;
                        // A Bezier is returned as the same instance, so this assignment changes
                        // this segment itself.
                        bezier.BnDR = false;
                        return bezier;
                    }
            }
            return null;
        }

        /// <summary>
        /// Splits this segment at the points in a. ordinals and str are used only by the Bezier
        /// path.
        /// </summary>
        internal IEnumerable<CrxQ> FcGX(List<srxh> a, List<double> ordinals = null, double str = 0.5)
        {
            if(HFW8() == PathDataType.Bezier)
            {
                LrK2.ErKC curve = (LrK2.ErKC)this;
                return curve.EnVv(a, ordinals, str);
            }
            var line = (GrxU.urxJ)this;
            var num = a.Count;
            if (num == 1)
            {
                return line.ycOI(a.First<srxh>());
            }
            if (num == 0)
            {
                // No split points leaves the segment whole, as a one-element sequence.
                return new CrxQ[]
                {
                    this
                };
            }
            // Splits the line at the middle point and recurses on each piece with the points on
            // its side. Example: five points give capacity 3, so a[0..1] go left, a[2] is the cut
            // and a[3..4] go right. Two points give an empty left list, cut a[0] and a[1] on the
            // right.
            int capacity = (int)Math.Ceiling((double)num / 2.0);
            List<srxh> vertices = a.GetRange(0, capacity - 1);
            List<srxh> list2 = a.GetRange(capacity, num - capacity);
            srxh item = a[capacity - 1];
            GrxU.urxJ[] array = line.ycOI(item).ToArray();
            IEnumerable<CrxQ> first = array[0].FcGX(vertices, null, 0.5);
            IEnumerable<CrxQ> second = array[1].FcGX(list2, null, 0.5);
            // Union yields distinct elements under their equality, so equal pieces from both
            // halves appear once.
            return first.Union(second);
        }

        /// <summary>
        /// Sets only the two links between this and other; any earlier neighbours keep their links.
        /// </summary>
        public void Link(CrxQ other)
        {
            this.SetNext(other);
            other.SetPrevious(this);
        }

        /// <summary>
        /// True when a is either linked neighbour.
        /// </summary>
        public bool ecGB(CrxQ a)
        {
            return this.wcGN() == a || this.UcG8() == a;
        }

        /// <summary>
        /// Builds new nested lists of the same shape, with each segment replaced by its iFQi copy
        /// shifted by b. The cast requires iFQi to return the same subclass.
        /// </summary>
        public static List<List<grxo>> dcGb<grxo>(IEnumerable<List<grxo>> a, srxh b) where grxo : CrxQ
        {
            return a.Select(loop => loop.Select(segment => (grxo)segment.iFQi(point => point + b)).ToList()).ToList();
        }
    }
}
