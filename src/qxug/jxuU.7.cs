/*
 * Converts between closed point lists and closed curve loops, snaps nearly aligned neighbouring
 * coordinates to a pixel grid, and gathers segment references from offset curves. SWqc turns a
 * curve loop into one point per curve, IWq5 turns points back into a wrapped, linked curve loop,
 * and WWqe edits a point list in place between them. The nested classes include a comparison key
 * over stroke settings and loops, a plain holder of loop lists, and small classes whose fields
 * carry values into their methods. bvr and bvt each keep a single shared instance whose methods
 * back static delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Bxqr;
using CxA6;
using Overrides;
using gxqi;
using gzw;
using HxxX;
using lxqe;
using LxAn;
using Oxq5;
using rxAc;
using Sxxh;
using Txq7;
using vxqL = global::Geometry.Vector2D;
using VxT4;
using Wgh;
using wxDc;
using XxAm;
using YgM;
using Shared.Numerics;

namespace qxug
{
    public partial class jxuU
    {
        /// <summary>
        /// Builds a closed loop in which the first curve runs from the last point to the first, and
        /// each later curve runs from the previous point to the current one, so n points give n
        /// curves. An empty list makes Last throw InvalidOperationException.
        /// </summary>
        public static List<xxAf> IWq5(List<lxAZ> points)
        {
            lxAZ previous = points.Last<lxAZ>();
            List<xxAf> list = new List<xxAf>();
            foreach (lxAZ point in points)
            {
                xxAf item = new xxAf(previous, point, -1);
                list.Add(item);
                previous = point;
            }
            // The second pass links each curve to its successor, starting with the last curve
            // linking to the first, so the Link chain wraps around. It needs every curve to exist
            // first.
            xxAf last = list.Last<xxAf>();
            foreach (xxAf curve in list)
            {
                last.Link(curve);
                last = curve;
            }
            return list;
        }

        /// <summary>
        /// Snaps pairs of neighbouring points in place when their x or y values lie within 0.1 of
        /// each other, wrapping from the last point to the first. A pair qualifies only when the
        /// earlier point has HigherSegmentExists set and a NaN Gm7u, and the later point has a NaN
        /// ym7J. For points built by SWqc, these NaN values come from curves with kWTn set.
        /// </summary>
        public static void WWqe(List<lxAZ> points, BoxModel boxModel, vxqL origin, double width)
        {
            bool isBorderBox = boxModel == BoxModel.BorderBox;
            // An offset of 0.5 is applied only when the width is odd, which puts the line
            // centre on a half pixel.
            double offset = width.IsOdd() ? 0.5 : 0.0;
            // In border-box mode the offset is dropped unless some point has HigherSegmentExists, so
            // the snap then lands on whole pixels.
            double snapOffset = isBorderBox && !Wgh.zgc.WTqi<lxAZ>(points, jxuU.bvr.osc.ovg) ? 0.0 : offset;
            // Starting at the last index pairs the first point with the last. Points rewritten in
            // one step are read back in the next step as its previous point.
            int previousIndex = points.Count - 1;
            for (int i = 0; i < points.Count; i++)
            {
                lxAZ previous = points[previousIndex];
                if (previous.HigherSegmentExists && previous.Gm7u.IsNaN())
                {
                    if (points[i].ym7J.IsNaN())
                    {
                        double x = points[i].Mm7B.X;
                        double previousX = points[previousIndex].Mm7B.X;
                        double y = points[i].Mm7B.Y;
                        double previousY = points[previousIndex].Mm7B.Y;
                        bool changed = false;
                        // Both coordinates take the snapped value of the current point, not the
                        // previous one. Example: previous (10.04, 5) and current (10.0, 20) differ
                        // by 0.04 in x, so both x values become SnapRadius(10.0, ...), while y
                        // differs by 15 and stays.
                        if (previousX.IsNear(x, 0.1))
                        {
                            x = (previousX = rxAc.PathData.SnapRadius(x, origin.X, snapOffset, isBorderBox));
                            changed = true;
                        }
                        if (previousY.IsNear(y, 0.1))
                        {
                            y = (previousY = rxAc.PathData.SnapRadius(y, origin.Y, snapOffset, isBorderBox));
                            changed = true;
                        }
                        if (changed)
                        {
                            // The lxAZ values are rebuilt rather than mutated. The current point
                            // keeps its own flag, and the previous point is stored with true,
                            // which matches the check that let this pair in.
                            points[i] = new lxAZ(new vxqL(x, y), points[i].ym7J, points[i].Gm7u, points[i].HigherSegmentExists);
                            points[previousIndex] = new lxAZ(new vxqL(previousX, previousY), points[previousIndex].ym7J, points[previousIndex].Gm7u, true);
                        }
                    }
                }
                previousIndex = i;
            }
        }

        /// <summary>
        /// Turns a curve loop into one point per curve, placed at the curve's kWTe. Its ym7J comes
        /// from the previous curve's Imnn and its Gm7u from this curve's GmnU, and each becomes NaN
        /// when the curve it comes from has kWTn set. The first curve's previous curve is the last
        /// one. HigherSegmentExists comes from LmUt, in the argument order WWqe uses. Empty input
        /// throws from Last.
        /// </summary>
        public static List<lxAZ> SWqc<TCurve>(List<TCurve> curves) where TCurve : xxAf
        {
            TCurve previous = curves.Last<TCurve>();
            List<lxAZ> list = new List<lxAZ>();
            foreach (TCurve curve in curves)
            {
                vxqL start = previous.kWTn ? vxqL.NaN : previous.Imnn;
                vxqL end = curve.kWTn ? vxqL.NaN : curve.GmnU;
                list.Add(new lxAZ(curve.kWTe, start, end, curve.LmUt));
                previous = curve;
            }
            return list;
        }

        /// <summary>
        /// items must be an object array whose entries from first to last, inclusive, are
        /// OffsetCurve. The Reference of every marginNodes entry is appended in curve order. If
        /// first is greater than last, the result is an empty list.
        /// </summary>
        internal static List<Axqg> MWqN(object items, int first, int last)
        {
            List<Axqg> list = new List<Axqg>();
            for (int i = first; i <= last; i++)
            {
                list.AddRange(((OffsetCurve)((object[])items)[i]).marginNodes.Select<OffsetSegment, Axqg>(jxuU.bvr.osc.ovh));
            }
            return list;
        }

        /// <summary>
        /// Seeds LW4J with an overridable value that holds two lxxp entries: one built from a null
        /// qzn and a looked-up string, then the shared lxxp.om4G.
        /// </summary>
        public jxuU()
        {
            this.LW4J = new global::Overrides.OverridableValue<ixxc>(new ixxc(new lxxp[]
            {
                new lxxp((qzn)null, FxDB.bJku(526876), false),
                lxxp.om4G
            }), true);
        }

        /// <summary>
        /// Each of the eight wrappers below calls gWqk with true as its last argument. MWqS, qWqY
        /// and RWqp pass false as the first flag and the others pass true. iWqU and RWqr take xxAf
        /// lists, while the rest take Axqg lists.
        /// </summary>
        private PathData MWqS(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, false, true);
        }

        private PathData fWqn(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, true, true);
        }

        private PathData iWqU(List<xxAf> a)
        {
            return this.gWqk<xxAf>(a, true, true);
        }

        private PathData qWqY(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, false, true);
        }

        private PathData QWq6(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, true, true);
        }

        private PathData RWqr(List<xxAf> a)
        {
            return this.gWqk<xxAf>(a, true, true);
        }

        private PathData RWqp(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, false, true);
        }

        private PathData zWqX(List<Axqg> a)
        {
            return this.gWqk<Axqg>(a, true, true);
        }

        /// <summary>
        /// Comparison key over stroke parameters and loop geometry. Doubles match within 1E-05 and
        /// curves are compared pairwise through QmnV. Every field is readonly, so a key never
        /// changes after construction.
        /// </summary>
        private class Txje
        {
            public Txje(double thickness, bool flag, List<List<xxAf>> loops, double firstLength, double secondLength, pxTL paint, LineStyle lineStyle, bool firstOption, bool secondOption)
            {
                this.thickness = thickness;
                this.flag = flag;
                this.loops = loops;
                this.firstLength = firstLength;
                this.secondLength = secondLength;
                this.paint = paint;
                this.lineStyle = lineStyle;
                this.firstOption = firstOption;
                this.secondOption = secondOption;
            }

            /// <summary>
            /// Both arguments are cast to Txje, so passing any other type throws
            /// InvalidCastException. A null left side equals only a null right side, compared by
            /// reference.
            /// </summary>
            public static bool op_Equality(object left, object right)
            {
                return ((Txje)left)?.EqualsKey((Txje)right) ?? (right == null);
            }

            public static bool op_Inequality(object left, object right)
            {
                return !Txje.op_Equality(left, right);
            }

            public override bool Equals(object other)
            {
                return this.EqualsKey(other as Txje);
            }

            /// <summary>
            /// Scalar fields are checked first, so unequal keys exit before any loop is walked. The
            /// loop counts must match, and each loop must hold the same number of curves in the
            /// same order, so a rotated loop compares unequal.
            /// </summary>
            private bool EqualsKey(Txje other)
            {
                bool result;
                if (other != null && this.thickness.IsNear(other.thickness, 1E-05) && this.flag == other.flag && this.firstLength.IsNear(other.firstLength, 1E-05) && this.secondLength.IsNear(other.secondLength, 1E-05) && !(this.paint != other.paint) && !(this.lineStyle != other.lineStyle) && this.firstOption == other.firstOption && this.secondOption == other.secondOption && this.loops.Count == other.loops.Count)
                {
                    for (int i = 0; i < this.loops.Count; i++)
                    {
                        List<xxAf> list = this.loops[i];
                        List<xxAf> otherList = other.loops[i];
                        if (list.Count != otherList.Count)
                        {
                            return false;
                        }
                        for (int j = 0; j < list.Count; j++)
                        {
                            if (!list[j].QmnV(otherList[j]))
                            {
                                return false;
                            }
                        }
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }

            /// <summary>
            /// Mixes values by multiplying by 397 and then xoring. Beyond the scalar fields, only
            /// the loop count, the first loop's curve count and the second curve of that first loop
            /// are hashed. Keys that differ only in other curves therefore share a hash, and
            /// EqualsKey tells them apart.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 0;
                hash = (hash * 397 ^ this.thickness.GetHashCode());
                hash = (hash * 397 ^ this.flag.GetHashCode());
                hash = (hash * 397 ^ this.firstLength.GetHashCode());
                hash = (hash * 397 ^ this.secondLength.GetHashCode());
                hash = (hash * 397 ^ this.paint.GetHashCode());
                hash = (hash * 397 ^ this.lineStyle.GetHashCode());
                hash = (hash * 397 ^ this.firstOption.GetHashCode());
                hash = (hash * 397 ^ this.secondOption.GetHashCode());
                int loopCount = this.loops.Count;
                hash = (hash * 397 ^ loopCount.GetHashCode());
                // An empty loop list, or a first loop with fewer than two curves, stops here
                // because index 1 would not exist.
                if (loopCount <= 0)
                {
                    return hash;
                }
                List<xxAf> list = this.loops[0];
                int curveCount = list.Count;
                hash = (hash * 397 ^ curveCount.GetHashCode());
                if (curveCount <= 1)
                {
                    return hash;
                }
                xxAf curve = list[1];
                hash = (hash * 397 ^ curve.GmnU.GetHashCode());
                hash = (hash * 397 ^ curve.kWTe.GetHashCode());
                hash = (hash * 397 ^ curve.Imnn.GetHashCode());
                hash = (hash * 397 ^ curve.VWT5.GetHashCode());
                return hash;
            }

            private readonly double thickness;

            private readonly bool flag;

            private readonly List<List<xxAf>> loops;

            private readonly double firstLength;

            private readonly double secondLength;

            private readonly pxTL paint;

            private readonly LineStyle lineStyle;

            private readonly bool firstOption;

            private readonly bool secondOption;
        }

        /// <summary>
        /// Plain holder for four Axqg loop lists, three xxAf loop lists and one Qxqy, each with a
        /// getter and a setter and no checks. Entries that were never set read as null.
        /// </summary>
        private class exjD
        {
            public List<List<Axqg>> AB04()
            {
                return this.wB0d;
            }

            public void kB0O(List<List<Axqg>> a)
            {
                this.wB0d = a;
            }

            public List<List<Axqg>> CB0x()
            {
                return this.uB09;
            }

            public void mB0a(List<List<Axqg>> a)
            {
                this.uB09 = a;
            }

            public List<List<Axqg>> BB0g()
            {
                return this.rB0H;
            }

            public void MB0P(List<List<Axqg>> a)
            {
                this.rB0H = a;
            }

            public List<List<Axqg>> OB03()
            {
                return this.dB0F;
            }

            public void kB01(List<List<Axqg>> a)
            {
                this.dB0F = a;
            }

            public List<List<xxAf>> WB0Q()
            {
                return this.fB0V;
            }

            public void BB0G(List<List<xxAf>> a)
            {
                this.fB0V = a;
            }

            public List<List<xxAf>> wB0I()
            {
                return this.jB02;
            }

            public void RB0l(List<List<xxAf>> a)
            {
                this.jB02 = a;
            }

            public List<List<xxAf>> qB0C()
            {
                return this.UB0f;
            }

            public void OB0b(List<List<xxAf>> a)
            {
                this.UB0f = a;
            }

            public Qxqy MB07()
            {
                return this.DB05;
            }

            public void mB0o(Qxqy a)
            {
                this.DB05 = a;
            }

            private List<List<Axqg>> wB0d;

            private List<List<Axqg>> uB09;

            private List<List<Axqg>> rB0H;

            private List<List<Axqg>> dB0F;

            private List<List<xxAf>> fB0V;

            private List<List<xxAf>> jB02;

            private List<List<xxAf>> UB0f;

            private Qxqy DB05;
        }

        /// <summary>
        /// Holds allBorderWidth, which bvq.osb reads at call time. Changes made to the shared
        /// instance after the bvq is built are seen by later calls.
        /// </summary>
        private sealed class bvo
        {
            public bvo()
            {
            }

            public double allBorderWidth;
        }

        private sealed class bvp
        {
            public bvp()
            {
            }

            /// <summary>
            /// Passes the curve to DWuX with the stored center and halfBorder, so both fields must
            /// be assigned before use.
            /// </summary>
            internal xxAf orw(xxAf curve)
            {
                return jxuU.DWuX(curve, this.center, this.halfBorder);
            }

            public vxqL center;

            public double halfBorder;

            public igb<xxAf, xxAf> orv;
        }

        private sealed class bvq
        {
            public bvq()
            {
            }

            internal xxAf osa(xxAf curve)
            {
                return jxuU.DWuX(curve, this.center, this.halfBorder);
            }

            /// <summary>
            /// Same as osa, but uses the full allBorderWidth from orx instead of halfBorder. If orx
            /// is not set, this throws NullReferenceException.
            /// </summary>
            internal xxAf osb(xxAf curve)
            {
                return jxuU.DWuX(curve, this.center, this.orx.allBorderWidth);
            }

            public vxqL center;

            public double halfBorder;

            public jxuU.bvo orx;

            public igb<xxAf, xxAf> ory;

            public igb<xxAf, xxAf> orz;
        }

        private sealed class bwb
        {
            /// <summary>
            /// Contains on a list of lists uses List's default reference equality. Only the exact
            /// list instances held in rejected are filtered out, not other lists with equal
            /// contents.
            /// </summary>
            internal bool owo(List<Axqg> x)
            {
                return !rejected.Contains(x);
            }

            public List<List<Axqg>> rejected;
        }

        private sealed class bwc
        {
            /// <summary>
            /// Keeps loops that contain slicedSegment, matched through Axqg's Equals.
            /// </summary>
            internal bool owp(List<Axqg> x)
            {
                return x.Contains(slicedSegment);
            }

            public Axqg slicedSegment;
        }

        private sealed class bvs<TShape> where TShape : mxqK
        {
            /// <summary>
            /// Maps a shape through NCxD with ovl as the point transform, so newRect, oldRect and
            /// oldTopCorner must be set first. The cast assumes NCxD returns the same shape type it
            /// was called on.
            /// </summary>
            internal TShape ovk(TShape shape)
            {
                return (TShape)shape.NCxD(ovl);
            }

            /// <summary>
            /// The point is made relative to oldTopCorner, mapped to oldRect's unit space, then
            /// placed into newRect.
            /// </summary>
            internal vxqL ovl(vxqL point)
            {
                return exQj.dxQC.Jmrh(newRect, oldRect.PChB(point - oldTopCorner));
            }

            public nxqb.IPointQuad newRect;

            public nxqb.IPointQuad oldRect;

            public vxqL oldTopCorner;

            public igb<TShape, TShape> ovj;
        }

        [Serializable]
        private sealed class bvt<TSegment> where TSegment : xxAf
        {
            internal bool ovp(TSegment x)
            {
                return x.LmUt;
            }

            /// <summary>
            /// Like ovp, but also excludes curves that have kWTn set.
            /// </summary>
            internal bool ovq(TSegment x)
            {
                return x.LmUt && !x.kWTn;
            }

            /// <summary>
            /// Shared stateless instance whose methods serve as predicates. There is one such
            /// instance for each TSegment type.
            /// </summary>
            public static readonly jxuU.bvt<TSegment> ovm = new jxuU.bvt<TSegment>();

            public static igb<TSegment, bool> ovn;

            public static igb<TSegment, bool> ovo;
        }

        [Serializable]
        private sealed partial class bvr
        {
            public bvr()
            {
            }

            /// <summary>
            /// Wraps each curve of a loop, in order, in a new OffsetCurve and passes the sequence
            /// to ITqD.
            /// </summary>
            internal List<OffsetCurve> ots(List<xxAf> x)
            {
                return x.Select<xxAf, OffsetCurve>(jxuU.bvr.osc.ott).ITqD<OffsetCurve>();
            }

            internal OffsetCurve ott(xxAf y)
            {
                return new OffsetCurve(y);
            }

            internal IEnumerable<OffsetCurve> otu(List<OffsetCurve> loop)
            {
                return loop;
            }

            /// <summary>
            /// True only for curves that have LmUt set and kWTn clear.
            /// </summary>
            internal bool otv(OffsetCurve curve)
            {
                return !curve.kWTn && curve.LmUt;
            }

            internal bool otw(OffsetCurve x)
            {
                return !x.LmUt;
            }

            internal xxAf otx(OffsetCurve curve)
            {
                return curve;
            }

            internal Qxqy oty(OffsetCurve x)
            {
                return x.VCxa();
            }

            /// <summary>
            /// The 0.0001 tolerance is the same in otz and oua; change them together.
            /// </summary>
            internal bool otz(xxAf curve)
            {
                return curve.SCxS(0.0001);
            }

            internal bool oua(xxAf curve)
            {
                return curve.SCxS(0.0001);
            }

            internal Axqg oub(OffsetSegment frag)
            {
                return frag.Reference;
            }

            internal bool ouc(List<Axqg> shavedLoop)
            {
                return Wgh.zgc.PTqx<Axqg>(shavedLoop);
            }

            internal bool oud(List<Axqg> closedLoop)
            {
                // On the first call, the oso field is filled with a delegate over oue and is
                // reused afterwards. sWTU is the test passed to WTqi.
                return Wgh.zgc.WTqi<Axqg>(closedLoop, jxuU.bvr.oso ?? (jxuU.bvr.oso = new igb<Axqg, bool>(jxuU.bvr.osc.oue)));
            }

            internal bool oue(Axqg x)
            {
                return x.sWTU;
            }

            internal bool ouf(List<Axqg> x)
            {
                return Wgh.zgc.PTqx<Axqg>(x);
            }

            internal double oup(AxqI[] junction)
            {
                // Reads only the first entry's BW00, so an empty junction array throws
                // IndexOutOfRangeException.
                return junction[0].BW00;
            }

            internal double ouq(double x)
            {
                return x;
            }

            /// <summary>
            /// our keeps non-null segments, while ous and ouu are identical null tests.
            /// </summary>
            internal bool our(Axqg segment)
            {
                return segment != null;
            }

            internal bool ous(Axqg x)
            {
                return x == null;
            }

            internal bool ouu(Axqg x)
            {
                return x == null;
            }

            internal Qxqy ouv(Axqg segment)
            {
                return segment.VCxa();
            }

            internal Qxqy ouw(mxqK x)
            {
                return x.VCxa();
            }

            /// <summary>
            /// WWqe passes this predicate to WTqi when deciding whether border-box mode keeps the
            /// half-pixel offset.
            /// </summary>
            internal bool ovg(lxAZ point)
            {
                return point.HigherSegmentExists;
            }

            internal Axqg ovh(OffsetSegment x)
            {
                return x.Reference;
            }

            /// <summary>
            /// Single shared instance whose methods back the delegate fields below. oud shows how
            /// such a field is filled on first use and then reused.
            /// </summary>
            public static readonly jxuU.bvr osc = new jxuU.bvr();

            public static igb<xxAf, OffsetCurve> osd;

            public static igb<List<xxAf>, List<OffsetCurve>> ose;

            public static igb<List<OffsetCurve>, IEnumerable<OffsetCurve>> osf;

            public static igb<OffsetCurve, bool> osg;

            public static igb<OffsetCurve, bool> osh;

            public static igb<OffsetCurve, xxAf> osi;

            public static igb<OffsetCurve, Qxqy> osj;

            public static Predicate<xxAf> osk;

            public static Predicate<xxAf> osl;

            public static igb<OffsetSegment, Axqg> osm;

            public static igb<List<Axqg>, bool> osn;

            public static igb<Axqg, bool> oso;

            public static igb<List<Axqg>, bool> osp;

            public static igb<List<Axqg>, bool> osq;

            public static igb<OffsetCurve, xxAf> osr;

            public static igb<OffsetCurve, xxAf> oss;

            public static igb<OffsetCurve, bool> ost;

            public static igb<OffsetCurve, double> osu;

            public static igb<List<Axqg>, bool> osv;

            public static igb<OffsetCurve, bool> osw;

            public static igb<OffsetCurve, bool> osx;

            public static igb<OffsetCurve, bool> osy;

            public static igb<AxqI[], double> osz;

            public static igb<double, double> ota;

            public static igb<Axqg, bool> otb;

            public static Predicate<Axqg> otc;

            public static Predicate<Axqg> otd;

            public static igb<Axqg, Qxqy> ote;

            public static igb<mxqK, Qxqy> otf;

            public static igb<AxqI[], bool> otg;

            public static igb<List<AxqI[]>, bool> oth;

            public static igb<List<AxqI[]>, double> otj;

            public static igb<List<AxqI[]>, bool> otk;

            public static igb<List<AxqI[]>, double> otl;

            public static igb<List<AxqI[]>, bool> otm;

            public static igb<List<AxqI[]>, double> otn;

            public static igb<List<AxqI[]>, bool> oto;

            public static igb<List<AxqI[]>, double> otp;

            public static igb<lxAZ, bool> otq;

            public static igb<OffsetSegment, Axqg> otr;
        }
    }
}
