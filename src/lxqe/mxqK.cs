using System;
using System.Collections.Generic;
using System.Linq;
using Bxqr;
using Quaratia.Platform.Drawing;
using vxqL = global::Geometry.Vector2D;

namespace lxqe
{
    /// <summary>
    /// Base of build C's path segments (lines, arcs and Bezier curves): the two end points, the
    /// segment's index in its path, links to the previous and next segment of the path, and a
    /// cached bounding box. Build B's twin is vrx0.CrxQ; the subclasses here are Oxq5.Axqg (the
    /// line-like segments, such as the arc Kxq3.kxqV) and LxAn.xxAf (the Bezier curve).
    /// </summary>
    public abstract class mxqK
    {
        /// <summary>
        /// The cached bounding box. The NaN rect means "not computed"; ICxs restores it whenever an
        /// end moves.
        /// </summary>
        protected gxqi.Qxqy uWTf;

        /// <summary>The start point.</summary>
        public vxqL kWTe;

        /// <summary>The end point.</summary>
        public vxqL VWT5;

        public bool kWTn;

        internal bool sWTU;

        /// <summary>The segment's index, which identifies it among the segments of a set of paths.</summary>
        public int wWTS;

        /// <summary>The outline curve this segment was made from, if any.</summary>
        internal LxAn.xxAf aWTY;

        private mxqK previous;

        private mxqK next;

        /// <summary>
        /// Starts with the NaN bounds, which ICxs restores when an end moves.
        /// </summary>
        protected mxqK()
        {
            VxDz.txDm.oWct5B();
            this.uWTf = gxqi.Qxqy.BWy2;
        }

        /// <summary>
        /// The same segment traced backwards.
        /// </summary>
        public abstract mxqK SCxP();

        /// <summary>
        /// A copy with every point passed through the function.
        /// </summary>
        public abstract mxqK NCxD(Func<vxqL, vxqL> f);

        /// <summary>The previous segment of the path, or null.</summary>
        public mxqK LWTd()
        {
            return this.previous;
        }

        /// <summary>The next segment of the path, or null.</summary>
        public mxqK nWTF()
        {
            return this.next;
        }

        /// <summary>
        /// True when other is the segment just before or just after this one in its path (build
        /// B's twin is vrx0.CrxQ.ecGB).
        /// </summary>
        public bool nWTo(mxqK other)
        {
            return this.previous == other || this.next == other;
        }

        /// <summary>
        /// The drawing data of the segment. The base has none.
        /// </summary>
        public virtual rxAc.PathData.PathDataItem HCxc()
        {
            return null;
        }

        /// <summary>
        /// True when the two ends lie within the tolerance of each other.
        /// </summary>
        public virtual bool SCxS(double tolerance)
        {
            return exQj.dxQC.Im6z(this.kWTe, this.VWT5, tolerance);
        }

        internal virtual AxqI[] FCxU(mxqK other, double tolerance, ref bool connectTouch)
        {
            return null;
        }

        /// <summary>
        /// Dispatches to the curve or line form; other must be the same kind as this, or the cast
        /// throws.
        /// </summary>
        public List<AxqI[]> dWTl(mxqK other, bool unbounded, bool count, bool splitIntersect = false)
        {
            if (hChM() == PathDataType.Bezier)
            {
                return ((LxAn.xxAf)this).Dmng((LxAn.xxAf)other, unbounded);
            }
            return ((Oxq5.Axqg)this).zChR((Oxq5.Axqg)other, unbounded, count, splitIntersect);
        }

        /// <summary>
        /// Number of true flags minus one for each end pairing (0 to 0, 0 to 1, 1 to 0, 1 to 1)
        /// found in pairs, with 1E-05 tolerance on the parameters. Each pairing is taken off once
        /// however often it occurs.
        /// </summary>
        protected static int VWTZ(bool a, bool b, bool c, bool d, IEnumerable<AxqI[]> pairs)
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
            foreach (AxqI[] pair in pairs)
            {
                if (global::Shared.Numerics.NumberExtensions.IsZero(pair[0].BW00, 1E-05))
                {
                    if (global::Shared.Numerics.NumberExtensions.IsZero(pair[1].BW00, 1E-05))
                    {
                        zeroToZero = true;
                    }
                    if (global::Shared.Numerics.NumberExtensions.IsOne(pair[1].BW00, 1E-05))
                    {
                        zeroToOne = true;
                    }
                }
                if (global::Shared.Numerics.NumberExtensions.IsOne(pair[0].BW00, 1E-05))
                {
                    if (global::Shared.Numerics.NumberExtensions.IsZero(pair[1].BW00, 1E-05))
                    {
                        oneToZero = true;
                    }
                    if (global::Shared.Numerics.NumberExtensions.IsOne(pair[1].BW00, 1E-05))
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
        /// Takes the two pairs of the list (when there are more than two, the two extremes along
        /// the side with the wider parameter span) and orders each side's points by parameter. The
        /// list needs at least two entries.
        /// </summary>
        protected static void LWTC(List<AxqI[]> pairs, out AxqI firstMin, out AxqI firstMax, out AxqI secondMin, out AxqI secondMax, out bool firstAscending, out bool secondAscending)
        {
            if (pairs.Count > 2)
            {
                // Sorts on whichever side spans more, so the extremes are well spread; e.g. spans
                // 0.3 and 0.8 pick side 1.
                int side = (pairs.Max((AxqI[] x) => x[1].BW00) - pairs.Min((AxqI[] x) => x[1].BW00) > pairs.Max((AxqI[] x) => x[0].BW00) - pairs.Min((AxqI[] x) => x[0].BW00)) ? 1 : 0;
                IOrderedEnumerable<AxqI[]> sorted = pairs.OrderBy((AxqI[] x) => x[side].BW00);
                List<AxqI[]> extremes = new List<AxqI[]>();
                extremes.Add(sorted.First<AxqI[]>());
                extremes.Add(sorted.Last<AxqI[]>());
                pairs = extremes;
            }
            // The flags tell whether each side rises from the first kept pair to the second.
            firstAscending = pairs[0][0].BW00 < pairs[1][0].BW00;
            if (firstAscending)
            {
                firstMin = pairs[0][0];
                firstMax = pairs[1][0];
            }
            else
            {
                firstMin = pairs[1][0];
                firstMax = pairs[0][0];
            }
            secondAscending = pairs[0][1].BW00 < pairs[1][1].BW00;
            if (secondAscending)
            {
                secondMin = pairs[0][1];
                secondMax = pairs[1][1];
            }
            else
            {
                secondMin = pairs[1][1];
                secondMax = pairs[0][1];
            }
        }

        /// <summary>
        /// The tangent (direction) at parameter t; XCxR gives the point. The base has no geometry
        /// and gives the NaN vector.
        /// </summary>
        internal virtual vxqL xCxM(double t)
        {
            return vxqL.NaN;
        }

        internal virtual double Length()
        {
            return double.NaN;
        }

        /// <summary>
        /// Clears the cached bounds.
        /// </summary>
        protected virtual void ICxs()
        {
            this.uWTf = gxqi.Qxqy.BWy2;
        }

        internal virtual vxqL wCx2(double t)
        {
            return vxqL.NaN;
        }

        public virtual gxqi.Qxqy VCxa()
        {
            return gxqi.Qxqy.BWy2;
        }

        internal virtual Gxa9.TxaE SCx5(vxqL point)
        {
            return null;
        }

        /// <summary>
        /// Default split at a point on the segment: both results come from the vectors from the
        /// point to the two ends and differ only in the last flag. Subclasses refine this.
        /// </summary>
        internal virtual void mCxF(vxqL point, double parameter, out Gxa9.TxaE before, out Gxa9.TxaE after)
        {
            vxqL toEnd = this.VWT5 - point;
            vxqL toStart = this.kWTe - point;
            before = new Gxa9.TxaE(toStart, toEnd, false, false);
            after = new Gxa9.TxaE(toStart, toEnd, false, true);
        }

        /// <summary>
        /// Called after the end point moved.
        /// </summary>
        internal virtual void PCx6(vxqL point)
        {
            this.ICxs();
        }

        /// <summary>
        /// Called after the start point moved.
        /// </summary>
        internal virtual void LCx4(vxqL point)
        {
            this.ICxs();
        }

        public virtual PathDataType hChM()
        {
            return PathDataType.Bezier;
        }

        internal virtual vxqL XCxR(double t)
        {
            return vxqL.NaN;
        }

        /// <summary>
        /// Splits the segment at the given points. Lines are split at the middle point and each
        /// half takes the points on its side, so the depth grows as log of the count.
        /// </summary>
        internal IEnumerable<mxqK> SWT7(List<vxqL> points, List<double> ordinals = null, double tolerance = 0.5)
        {
            if (hChM() == PathDataType.Bezier)
            {
                LxAn.xxAf curve = (LxAn.xxAf)this;
                return curve.BmnD(points, ordinals, tolerance);
            }
            Oxq5.Axqg line = (Oxq5.Axqg)this;
            int count = points.Count;
            if (count == 1)
            {
                return line.bWTp(points.First<vxqL>());
            }
            // No points leaves the segment whole.
            if (count == 0)
            {
                return new mxqK[]
                {
                    this
                };
            }
            // Example: five points give capacity 3: points 0 and 1 go to the first half, point 2
            // is the split and points 3 and 4 go to the second half.
            int capacity = (int)Math.Ceiling((double)count / 2.0);
            List<vxqL> firstPoints = points.GetRange(0, capacity - 1);
            List<vxqL> secondPoints = points.GetRange(capacity, count - capacity);
            vxqL split = points[capacity - 1];
            Oxq5.Axqg[] halves = line.bWTp(split).ToArray();
            IEnumerable<mxqK> first = halves[0].SWT7(firstPoints, null, 0.5);
            IEnumerable<mxqK> second = halves[1].SWT7(secondPoints, null, 0.5);
            // Union drops duplicates by reference equality.
            return first.Union(second);
        }

        /// <summary>
        /// Returns this segment as a Bezier curve with MmUw cleared. A line becomes a straight curve
        /// from its two ends; an arc goes through its control points. A curve is returned as itself
        /// and changed in place, not copied. Other kinds give null.
        /// </summary>
        public LxAn.xxAf SWTD()
        {
            switch (hChM())
            {
                case PathDataType.Line:
                    {
                        LxAn.xxAf curve = new LxAn.xxAf(this.kWTe, vxqL.NaN, vxqL.NaN, this.VWT5, -1);
                        curve.MmUw = false;
                        return curve;
                    }
                case PathDataType.TrueArc:
                    {
                        Kxq3.kxqV arc = (Kxq3.kxqV)this;
                        vxqL[] controlPoints = rxAc.PathData.GetArcControlPoints(this.kWTe, this.VWT5, arc.IW07.X, arc.IW07.Y, arc.yW09);
                        LxAn.xxAf curve = new LxAn.xxAf(controlPoints[0], controlPoints[1], controlPoints[2], controlPoints[3], -1);
                        curve.MmUw = false;
                        return curve;
                    }
                case PathDataType.Bezier:
                    {
                        LxAn.xxAf bezier = (LxAn.xxAf)this;
                        bezier.MmUw = false;
                        return bezier;
                    }
            }
            return null;
        }

        /// <summary>
        /// Sets both directions of the link; the old neighbours of this and other keep their own
        /// links.
        /// </summary>
        public void Link(mxqK other)
        {
            this.next = other;
            other.previous = this;
        }

        /// <summary>
        /// Returns new loops with every segment copied and moved by offset; the input loops are left
        /// as they are.
        /// </summary>
        public static List<List<T>> sWT8<T>(IEnumerable<List<T>> loops, vxqL offset) where T : mxqK
        {
            return loops.Select(loop => loop.Select(segment => (T)segment.NCxD(point => point + offset)).ToList()).ToList();
        }
    }
}
