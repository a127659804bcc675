/*
 * Builds the offset outline of one closed chain of connected curves, testing points against a
 * region built from all groups. cACy must run first. It links the chain into a ring and gathers
 * offset nodes from each curve, from curve pairs, from outer-corner extension segments and from
 * straight joints. It then prunes duplicate junctions, cuts every curve and extension into
 * intervals, classifies them and walks them into loops. hACt, Extension, AddRejectedPath and Fill
 * only read the loops and intervals that cACy leaves behind. coveredAreas and openPieces are
 * arrays indexed by each curve's YAJV, with one slot per level up to the largest in the chain.
 */
using System.Collections.Generic; 
using System.Linq; 
using aAe1; 
using gACS; 
using cAJU = global::PathGeometry.PathSegment; 
using LVaf; 
using MV8j; 
using nA0X; 
using dAPE = global::Quaratia.Geometry.Vector2D; 
using hAJm; 
using iA8Z; 
using PathGeometry.Intersections;  
using System; 
using Quaratia.Platform.Drawing;
using CACp;
using CAed;
using nACI;
using dARB;
using UMq8;
using pA5n = global::Geometry.Rect;
using YAWH;
using Utilities.Numerics;
using VARN;
using eVaz;
using pVaY;

namespace nACI
{
    /// <summary>
    /// 一组首尾相连曲线的偏移路径计算
    /// </summary>
    internal class XACV
    {
        /// <summary>
        /// Every node found for the chain. cACy appends self, pairwise, extension, straight-joint
        /// and corner nodes, removes redundant junctions, then appends each remaining node's pACu()
        /// result. cACH later groups the list by mAC7.
        /// </summary>
        private readonly List<iACZ> offsetNodes;
        /// <summary>
        /// Corner extensions added by ExtendOuterJoints, two per outer joint that could be
        /// extended. uACz is the chain curve they attach to, and UARx is true for the segment
        /// before that curve and false for the one after it.
        /// </summary>
        private readonly List<OAC2> extensions;
        /// <summary>
        /// Filled by cACH in ring order: for each curve, its before-extension intervals, its own
        /// intervals, then its after-extension intervals, linked circularly through uART and DARj.
        /// </summary>
        private readonly List<cARg> curveIntervals;
        /// <summary>
        /// Built over every curve group, so containment and winding tests take all groups into
        /// account, not only this chain.
        /// </summary>
        private readonly Polygon<BA0W> curveRegion;
        /// <summary>
        /// Signed value whose absolute value is the requested distance; it is the offset argument
        /// given to HAef and to the solvers.
        /// </summary>
        private readonly double offset;
        private readonly List<BA0W> curves;//当前所引用的curves

        ///当前系列曲线组成的环路
        private List<List<cARg>> loops;

        //每条曲线上被覆盖的参数区域
        private List<ValueTypes.ValuePair<double, double>>[] coveredAreas;//下标为 CurveNode.YAJV

        //曲线连接点
        private List<TARi> joints;
        //每条曲线上未被覆盖的片段
        private List<vAW9>[] openPieces;//下标为 CurveNode.YAJV

        /// <summary>
        /// Only stores the chain, the region and the signed offset; no nodes or intervals exist
        /// until cACy runs.
        /// </summary>
        internal XACV(List<List<BA0W>> curveGroups, int index, double distance)
        {
          dLvA.DLvO.MTTr();
          this.curves = curveGroups[index];
          this.curveRegion = new Polygon<BA0W>(curveGroups, 0.5);
          this.offsetNodes = new List<iACZ>();
          // The sign of the offset follows side of the first curve, so the whole chain is offset
          // to one side. For example, a distance of 3 with side = 1 gives an offset of -3.
          this.offset = distance * -1 * this.curves[0].side;
          this.extensions = new List<OAC2>();
          this.curveIntervals = new List<cARg>();
        }

        /// <summary>
        /// The order of steps matters. coveredAreas must be complete before FindJoints and
        /// ComputeOpenPieces run. Joints and openPieces must exist before ExtendOuterJoints, fACB
        /// and nACY. All nodes must be in place before ClassifyIntervals (which runs cACH) and
        /// BuildLoops.
        /// </summary>
        internal void cACy()
        {
          // An empty chain returns at once, leaving joints, coveredAreas, openPieces and loops
          // unset, so loops stays null for hACt and Fill.
          if (!eVaz.mVap.yV7Q<BA0W>(curves))
            return;

          // Starting with the last curve as predecessor means the final Link call joins the last
          // curve to the first, closing the chain into a ring.
          BA0W lastCurve = eVaz.mVap.Last<BA0W>(curves);
          foreach (BA0W thisCurve in curves) // 首尾相连
          {
            thisCurve.hFNj(0);
            lastCurve.Link(thisCurve);
            lastCurve = thisCurve;
          }
          // maxLevel is the largest YAJV in the chain; sizing the arrays maxLevel + 1 lets each
          // curve index them by its YAJV directly.
          int maxLevel = eVaz.mVap.IVC2<BA0W, int>(curves, levelCurve => levelCurve.YAJV);//最大level
          coveredAreas = new List<ValueTypes.ValuePair<double, double>>[maxLevel + 1];
          foreach (BA0W curve in curves)
          {
            // The curve's own nodes serve twice: as offset nodes, and as input to
            // ComputeCoveredAreas, which can move the curve's cAWM and tAWq inward.
            var extFlow = curve.FindOffsetNodes(offset);
            offsetNodes.AddRange(extFlow);
            ComputeCoveredAreas(curve, extFlow);
          }

          // FindJoints and ComputeOpenPieces read coveredAreas, so they run only after every curve
          // has been processed above.
          joints = FindJoints();
          ComputeOpenPieces(maxLevel);
          // maxLevel is passed so the level numbers given to new extension segments start above
          // it; with maxLevel 4 the first outer joint uses levels 5 and 6.
          ExtendOuterJoints(maxLevel);
          // Each unordered pair of curves is tested once (j < i). nACY runs after
          // ExtendOuterJoints so it can see the extension segments.
          for (int i = 0; i < curves.Count; i++)
          {
            var pathThis = curves[i];
            for (int j = 0; j < i; j++)
            {
              var pathOther = curves[j];
              offsetNodes.AddRange(fACB(pathThis, pathOther));
            }

            offsetNodes.AddRange(nACY(pathThis));
          }
          //处理Ext偏移曲线的交叉问题
          if (eVaz.mVap.yV7Q<OAC2>(extensions))
          {
            // Extension segments are placed in an array indexed by their YAJV, because
            // FindCandidatePairs returns pairs of indices into that array.
            List<aAet> extCurv = eVaz.mVap.lVD1<aAet>(eVaz.mVap.Select<OAC2, aAet>(extensions, ext => ext.uARr));
            int arrLen = eVaz.mVap.IVC2<aAet, int>(extCurv, extLevel => extLevel.YAJV) + 1;
            var arr = new aAet[arrLen];
            foreach (var extCurve in extCurv)//placement to idxed
              arr[extCurve.YAJV] = extCurve;
            var res = Polygon<aAet>.FindCandidatePairs(arr);
            foreach (var p in res)
            {
              var c1 = arr[p.First];
              var c2 = arr[p.Second];
              // Pairs that UA86 reports as adjacent are skipped. Only the first hit of the first
              // intersection group becomes a Junction node, with AACP and gAC5 both true.
              if (c1.UA86(c2)) continue;//两个extCurve是相邻的
              List<SegmentIntersection[]> intxs = c1.bA8S(c2, false, false, false);
              if (!eVaz.mVap.yV7Q<SegmentIntersection[]>(intxs)) continue;
              SegmentIntersection[] firstInt = intxs[0];
              offsetNodes.Add(new iACZ { mAC7 = c1, dACD = c2, XACC = firstInt[0].Point, DACR = firstInt[0].Parameter, YAC6 = firstInt[1].Parameter, AACP = true, gAC5 = true, sACJ = OffsetNodeType.Junction });
            }
          }

          // A curve gets a Straight node at its parameter 0 when no joint has it as BAR3, or when
          // its first such joint is Straight. The node pairs it with lA84() at parameter 1 on that
          // curve.
          foreach (BA0W NURBSCurve in curves)
          {
            //只处理没有连接点或直线连接的曲线
            List<TARi> curveJoints = eVaz.mVap.lVD1<TARi>(eVaz.mVap.CVkx<TARi>(joints, joint => joint.BAR3 == NURBSCurve));
            if (eVaz.mVap.yV7Q<TARi>(curveJoints) && eVaz.mVap.First<TARi>(curveJoints).lARE != Elbow.Straight) continue;
            offsetNodes.Add(new iACZ { mAC7 = NURBSCurve, dACD = (BA0W)NURBSCurve.lA84(), XACC = NURBSCurve.HAef(0, offset), DACR = 0, YAC6 = 1, AACP = false, gAC5 = false, sACJ = OffsetNodeType.Straight });
          }
          // Junction nodes with AACP and gAC5 both true are compared pairwise. Two nodes that
          // describe the same contact go to PickRedundant: same primary and parameter, same
          // partner and partner parameter, or one node's partner equal to the other's primary. The
          // node PickRedundant names is collected in sE.
          List<iACZ> sE = new List<iACZ>();
          for (int i = 0; i < offsetNodes.Count; i++)
          {
            var offNode = offsetNodes[i];
            if ((offNode.sACJ != OffsetNodeType.Junction) || (offNode.AACP != true)) continue;
            if (offNode.gAC5 != true) continue;
            for (int j = i + 1; j < offsetNodes.Count; j++)
            {
              var otherExt = offsetNodes[j];
              if ((otherExt.sACJ != OffsetNodeType.Junction)) continue;
              if ((otherExt.AACP != true)) continue;
              if (otherExt.gAC5 != true) continue;
              int onstrip = 0;
              if ((offNode.mAC7 == otherExt.mAC7) && global::Utilities.Numerics.NumericExtensions.IsNear(offNode.DACR, otherExt.DACR, 1e-05))
              {
                onstrip = PickRedundant(offNode.dACD, otherExt.dACD, offNode.YAC6, otherExt.YAC6);
              }
              else
              {
                if ((offNode.dACD == otherExt.dACD) && global::Utilities.Numerics.NumericExtensions.IsNear(offNode.YAC6, otherExt.YAC6, 1e-05))
                  onstrip = this.PickRedundant(offNode.mAC7, otherExt.mAC7, offNode.DACR, otherExt.DACR);
                else if ((offNode.dACD == otherExt.mAC7) && global::Utilities.Numerics.NumericExtensions.IsNear(offNode.YAC6, otherExt.DACR, 1e-05))
                  onstrip = this.PickRedundant(offNode.mAC7, otherExt.dACD, offNode.DACR, otherExt.YAC6);
              }

              // A result of 1 drops offNode and 2 drops otherExt. Removal waits until both loops
              // finish so the indices i and j stay valid.
              if (onstrip == 1)
              {
                sE.Add(offNode);
              }
              else if (onstrip == 2)
              {
                sE.Add(otherExt);
              }
            }
          }
          foreach (iACZ redundant in sE)
          {
            this.offsetNodes.Remove(redundant);
          }
          // Each remaining node's pACu() result is appended only after pruning, so these added
          // nodes never take part in the redundancy test.
          var ea = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.Select<iACZ, iACZ>(offsetNodes, node => node.pACu()));
          offsetNodes.AddRange(ea);
          // pAC8 starts true on every node; ClassifyIntervals later clears it on the nodes that
          // bound materialized intervals and on their gAC4 nodes.
          foreach (var item in offsetNodes)
            item.pAC8 = true;
          // ClassifyIntervals builds the intervals through cACH before classifying them;
          // BuildLoops needs the uART links and statuses that both produce.
          ClassifyIntervals();
          loops = BuildLoops();
        }

        /// <summary>
        /// Walks the ring from the first curve through tA82, keeping each curve whose covered areas
        /// are not a single area running past both ends. Consecutive kept curves, with the last
        /// paired with the first, become joints when both have UA0e set. A curve with areas [(-0.1,
        /// 1.1)] is dropped; one with [(-0.1, 0.3)] or with two areas is kept.
        /// </summary>
        private List<TARi> FindJoints()//相邻的受限曲线之间的连接点
        {
            List<BA0W> limits = new List<BA0W>();
            BA0W curHead = eVaz.mVap.First<BA0W>(this.curves);
            BA0W c0 = null;
            // The loop ends only when tA82 leads back to the first curve.
            while (c0 != curHead)
            {
                if (c0 == null)
                    c0 = curHead;
                var flow = coveredAreas[c0.YAJV];
                if (flow.Count == 1)
                {
                    var first = eVaz.mVap.First<ValueTypes.ValuePair<double, double>>(flow);
                    if (!StartsBeforeCurve(first) || !EndsAfterCurve(first))
                    {
                        limits.Add(c0);
                    }
                }
                else
                {
                    limits.Add(c0);
                }
                c0 = (BA0W)c0.tA82();
            }
            List<TARi> jo = new List<TARi>();
            // Starting with the last kept curve makes the final pair wrap from the end of the list
            // back to its start.
            var last = eVaz.mVap.Last<BA0W>(limits);
            foreach (var c1 in limits)
            {
                if (last.UA0e && c1.UA0e)
                    jo.Add(new TARi(last, c1));
                last = c1;
            }
            return jo;
        }

        #region 相邻系列曲线的连接处理
        //区域从曲线起点之前开始
        private static bool StartsBeforeCurve(ValueTypes.ValuePair<double, double> a) { return a.First < 0; }
        //区域的右端点在曲线之外
        private static bool EndsAfterCurve(ValueTypes.ValuePair<double, double> a) { return a.Second > 1; }
        //区域包含该参数
        private static bool Covers(ValueTypes.ValuePair<double, double> a, double b) { if (a.Second > b) return a.First < b; return false; }
        //计算区域
        void ComputeCoveredAreas(BA0W curveNode, List<iACZ> nodes)
        {
          //整条曲线都被覆盖
          if (curveNode.cAWM > curveNode.tAWq)
          {
            // A curve whose trimmed start cAWM lies past its trimmed end tAWq is treated as wholly
            // covered. The values -0.1 and 1.1 make this single area satisfy both
            // StartsBeforeCurve and EndsAfterCurve.
            coveredAreas[curveNode.YAJV] = new List<ValueTypes.ValuePair<double, double>>() { new ValueTypes.ValuePair<double, double>(-0.1, 1.1) };
            return;
          }
          // Each node's DACR and YAC6 are ordered into one interval. The parts before cAWM and
          // after tAWq are added as areas reaching past the curve ends, unless those ends are
          // within 1e-05 of 0 or 1.
          var intervals = new List<ValueTypes.ValuePair<double, double>>();
          foreach (var node in nodes)
          {
            global::Utilities.Numerics.NumericExtensions.Order(node.DACR, node.YAC6, out double x0, out double x1);
            intervals.Add(new ValueTypes.ValuePair<double, double>(x0, x1));
          }
          if (!global::Utilities.Numerics.NumericExtensions.IsZero(curveNode.cAWM, 1e-05))
            intervals.Add(new ValueTypes.ValuePair<double, double>(-0.1, curveNode.cAWM));
          if (!global::Utilities.Numerics.NumericExtensions.IsOne(curveNode.tAWq, 1e-05))
            intervals.Add(new ValueTypes.ValuePair<double, double>(curveNode.tAWq, 1.1));
          // After merging, tAWq drops to the smallest start among areas running past 1, and cAWM
          // rises to the largest end among areas starting before 0. Example: cAWM 0.1, tAWq 0.8
          // and one node (0.3, 0.05) give (0.05, 0.3), (-0.1, 0.1) and (0.8, 1.1). Merging yields
          // (-0.1, 0.3) and (0.8, 1.1), so cAWM becomes 0.3 and tAWq stays 0.8.
          List<ValueTypes.ValuePair<double, double>> areas = MergeAreas(intervals);
          List<ValueTypes.ValuePair<double, double>> areas1 = eVaz.mVap.lVD1<ValueTypes.ValuePair<double, double>>(eVaz.mVap.CVkx<ValueTypes.ValuePair<double, double>>(areas, EndsAfterCurve));
          if (eVaz.mVap.yV7Q<ValueTypes.ValuePair<double, double>>(areas1))
            curveNode.tAWq = Math.Min(curveNode.tAWq, eVaz.mVap.NVCk<ValueTypes.ValuePair<double, double>, double>(areas1, area => area.First));
          List<ValueTypes.ValuePair<double, double>> de = eVaz.mVap.lVD1<ValueTypes.ValuePair<double, double>>(eVaz.mVap.CVkx<ValueTypes.ValuePair<double, double>>(areas, StartsBeforeCurve));
          if (eVaz.mVap.yV7Q<ValueTypes.ValuePair<double, double>>(de))
            curveNode.cAWM = Math.Max(curveNode.cAWM, eVaz.mVap.IVC2<ValueTypes.ValuePair<double, double>, double>(de, area => area.Second));
          coveredAreas[curveNode.YAJV] = areas;
        }
        //将区域并集简化
        List<ValueTypes.ValuePair<double, double>> MergeAreas(List<ValueTypes.ValuePair<double, double>> intervals)
        {
          // A list of zero or one interval is returned as the same object. Otherwise a new list,
          // ordered through vV7r on First, is merged in place until MergeOverlap finds nothing
          // more.
          if (intervals.Count < 2)
            return intervals;
          var intervals_ = eVaz.mVap.lVD1<ValueTypes.ValuePair<double, double>>(eVaz.mVap.vV7r<ValueTypes.ValuePair<double, double>, double>(intervals, i => i.First));
          while (MergeOverlap(intervals_)) ;
          return intervals_;
        }
        bool MergeOverlap(List<ValueTypes.ValuePair<double, double>> intervals)
        {
          // One merge per call. The last neighbour pair where the left end reaches the right start
          // (touching counts, via >=) is merged into the left entry, keeping the larger end.
          // Example: (0, 0.4), (0.3, 0.5), (0.45, 0.6) first becomes (0, 0.4), (0.3, 0.6), then
          // (0, 0.6).
          int mergeIdx = -1;
          var left = eVaz.mVap.First<ValueTypes.ValuePair<double, double>>(intervals);
          for (int i = 1; i < intervals.Count; i++)//后继有交集的
          {
            var right = intervals[i];
            if (left.Second >= right.First)
              mergeIdx = i;
            left = right;
          }
          // Returning false ends the while loop in MergeAreas; a one-element list also returns
          // false because the for loop never runs.
          if (mergeIdx < 0) return false;
          int leftIdx = mergeIdx - 1;
          intervals[leftIdx] = new ValueTypes.ValuePair<double, double>(intervals[leftIdx].First, Math.Max(intervals[leftIdx].Second, intervals[mergeIdx].Second));
          intervals.RemoveAt(mergeIdx);
          return true;
        }

        /// <summary>
        /// Returns 1 when c1 is c0's tA82(), the first parameter is above 0.95 and the second below
        /// 0.05, meaning the first node sits at the end of c0 and the other at the start of c1.
        /// Returns 2 for the mirrored case. Returns 0 otherwise, which keeps both nodes.
        /// </summary>
        int PickRedundant(aAet c0, aAet c1, double realValueC1, double realValueOther)
        {
            if (c0.tA82() == c1 && realValueC1 > 0.95 && realValueOther < 0.05)
                return 1;
            if (c1.tA82() == c0 && realValueOther > 0.95 && realValueC1 < 0.05)
                return 2;
            return 0;
        }
        #endregion

        #region 偏移之后曲线的插入
        /// <summary>
        /// 外侧连接处延长两端的偏移曲线直到相交，不相交时改为直线连接
        /// </summary>
        void ExtendOuterJoints(int level)
        {
            // Only Outer joints are handled. Any Outer joint whose rays do not meet ahead of both
            // endpoints is downgraded to Straight, which changes how fACB and the straight-node
            // step in cACy treat it.
            foreach (TARi joint in this.joints)
            {
                if (joint.lARE != Elbow.Outer)
                    continue;
                BA0W nextCurve = joint.BAR3;
                // Both rays start at offset points of the trimmed ends: one runs backward from the
                // next curve's start against its tangent, the other forward from the previous
                // curve's end along its tangent.
                dAPE nextStart = nextCurve.HAef(nextCurve.cAWM, this.offset);
                dAPE nextTangent = nextCurve.iFNH(nextCurve.cAWM);
                BA0W prevCurve = joint.gARG;
                dAPE prevEnd = prevCurve.HAef(prevCurve.tAWq, this.offset);
                dAPE prevTangent = prevCurve.iFNH(prevCurve.tAWq);
                XAJd backward = new XAJd(nextStart, nextStart - nextTangent);
                XAJd forward = new XAJd(prevEnd, prevEnd + prevTangent);
                List<SegmentIntersection[]> hits = backward.Intersect(forward, false, true, false);
                bool extended = false;
                if (eVaz.mVap.yV7Q<SegmentIntersection[]>(hits))
                {
                    SegmentIntersection[] hit = hits[0];
                    // A hit counts only when both ray parameters are positive, so a corner lying
                    // behind either endpoint is rejected.
                    if (hit[0].Parameter > 0 && hit[1].Parameter > 0)
                    {
                        extended = true;
                        dAPE corner = hit[1].Point;
                        // level is incremented before each new segment so each extension gets its
                        // own level number, and the increments carry over to later joints in the
                        // same call.
                        level++;
                        aAet prevExt = new aAet(prevEnd, hit[1].Point, level);
                        OAC2 prevExtension = new OAC2 { uACz = prevCurve, UARx = false, uARr = prevExt };
                        level++;
                        aAet nextExt = new aAet(hit[0].Point, nextStart, level);
                        OAC2 nextExtension = new OAC2 { uACz = nextCurve, UARx = true, uARr = nextExt };
                        // Three nodes chain the corner. The first joins prevExt at 0 with the
                        // previous curve at its tAWq. The second joins nextExt at 0 with prevExt
                        // at 1, at the corner. The third joins the next curve at its cAWM with
                        // nextExt at 1.
                        this.offsetNodes.Add(new iACZ { mAC7 = prevExt, dACD = prevExtension.uACz, XACC = prevEnd, DACR = 0, YAC6 = prevExtension.uACz.tAWq, AACP = true, gAC5 = false, sACJ = OffsetNodeType.Straight });
                        this.offsetNodes.Add(new iACZ { mAC7 = nextExt, dACD = prevExt, XACC = corner, DACR = 0, YAC6 = 1, AACP = true, gAC5 = true, sACJ = OffsetNodeType.Extension });
                        this.offsetNodes.Add(new iACZ { mAC7 = nextExtension.uACz, dACD = nextExt, XACC = nextStart, DACR = nextExtension.uACz.cAWM, YAC6 = 1, AACP = false, gAC5 = true, sACJ = OffsetNodeType.Straight });
                        prevExt.Link(nextExt);
                        this.extensions.Add(prevExtension);
                        this.extensions.Add(nextExtension);
                    }
                }
                if (!extended)
                    joint.lARE = Elbow.Straight;
            }
        }

        /// <summary>
        /// Sets each interval's AAR9. A probe on the wrong side of curveRegion gives OutsideLoop. A
        /// probe closer than |offset| to some curve, or inside a corner polygon, gives InsideStrip.
        /// Anything else gives Materialize. The method then clears pAC8 on the nodes that bound
        /// materialized intervals.
        /// </summary>
        private void ClassifyIntervals()
        {
            // cACH runs here first, because curveIntervals gets its entries from it.
            cACH();
            List<List<cAJU>> corners = new List<List<cAJU>>();
            // Winding counts around the first curve, combined with the sign of side, decide
            // whether the region test below must be inverted.
            curveRegion.PredictWindingNumbers(curves[0], 0.5, out int inner, out int outer);
            // Example: inner 1, outer 0 and side 1 give flipped = false ^ true = true, so
            // OutsideLoop is chosen for probes that ContainsPoint reports outside the region.
            bool flipped = (Math.Abs(inner) < Math.Abs(outer)) ^ (curves[0].side > 0);
            foreach (cARg interval in curveIntervals)
            {
                // A corner quadrilateral is made only where an oARs interval follows another oARs
                // interval on a different segment. Its fourth point is the start of the next
                // interval that is not oARs.
                if (!interval.oARs || !interval.DARj.oARs || interval.zARA == interval.DARj.zARA)
                    continue;
                cARg next = interval.uART;
                while (next.oARs)
                    next = next.uART;
                corners.Add(cAJU.CreatePolygon(new List<dAPE> { interval.DARj.zARA.mAJg, interval.zARA.mAJg, interval.zARA.SAJr, next.zARA.mAJg }));
            }
            Polygon<cAJU> cornerRegion = null;
            if (eVaz.mVap.yV7Q<List<cAJU>>(corners))
            {
                QMVN.oMVg.UMIg<cAJU>(ref corners);
                QMVN.oMVg.EMII<cAJU>(corners);
                cornerRegion = new Polygon<cAJU>(corners, 0.5);
            }
            // limit is offset squared and is compared with the squared distances from IAeu. With
            // offset 3 the limit is 9, and a distSq within 1e-05 of 9 does not count as inside.
            double limit = offset * offset;
            foreach (cARg interval in curveIntervals)
            {
                // The probe sits at the interval's mid-parameter. Curve intervals are offset by
                // offset, while oARs intervals are probed on the segment itself at distance 0.
                double mid = (interval.AARM + interval.QARq) * 0.5;
                double distance = interval.oARs ? 0 : offset;
                dAPE probe = interval.zARA.HAef(mid, distance);
                if (flipped ^ curveRegion.ContainsPoint(probe))
                {
                    interval.AAR9 = CurveIntervalStatus.OutsideLoop;
                }
                else
                {
                    foreach (BA0W curve in curves)
                    {
                        double distSq;
                        // On the interval's own curve, its own range widened by 0.01 on each side
                        // is left out of the search, so the probe is not matched to the part it
                        // came from. For AARM 0.3 and QARq 0.6 the searched spans are [0, 0.29]
                        // and [0.61, 1].
                        if (curve == interval.zARA)
                        {
                            if (interval.AARM > 0.01)
                            {
                                curve.IAeu(probe, 1, 1, out distSq, 1e-05, 0, interval.AARM - 0.01);
                                if (distSq < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(distSq, limit, 1e-05))
                                {
                                    interval.AAR9 = CurveIntervalStatus.InsideStrip;
                                    break;
                                }
                            }
                            if (interval.QARq < 0.99)
                            {
                                curve.IAeu(probe, 1, 1, out distSq, 1e-05, interval.QARq + 0.01, 1);
                                if (distSq < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(distSq, limit, 1e-05))
                                {
                                    interval.AAR9 = CurveIntervalStatus.InsideStrip;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            curve.IAeu(probe, 1, 1, out distSq, 1e-05, 0, 1);
                            if (distSq < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(distSq, limit, 1e-05))
                            {
                                interval.AAR9 = CurveIntervalStatus.InsideStrip;
                                break;
                            }
                        }
                    }
                    // The corner region is consulted only when no curve came near enough.
                    if (cornerRegion != null && interval.AAR9 != CurveIntervalStatus.InsideStrip && cornerRegion.ContainsPoint(probe))
                        interval.AAR9 = CurveIntervalStatus.InsideStrip;
                }
                // With a single interval, the status depends only on the distance to its own whole
                // curve, overriding the tests above.
                if (curveIntervals.Count == 1)
                {
                    interval.zARA.IAeu(probe, 1, 1, out double ownSq, 1e-05, 0, 1);
                    if (ownSq < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(ownSq, limit, 1e-05))
                        interval.AAR9 = CurveIntervalStatus.InsideStrip;
                    else
                        interval.AAR9 = CurveIntervalStatus.OutsideLoop;
                }
                // Any interval still WhatIsThis after these tests becomes Materialize. Intervals
                // that cACH already marked Materialize keep that status unless a test above
                // changed it.
                if (interval.AAR9 == CurveIntervalStatus.WhatIsThis)
                    interval.AAR9 = CurveIntervalStatus.Materialize;
            }
            // JARH is reset here because BuildLoops uses it as its visited flag.
            foreach (cARg interval in curveIntervals)
                interval.JARH = false;
            List<cARg> materialized = eVaz.mVap.lVD1<cARg>(eVaz.mVap.CVkx<cARg>(curveIntervals, x => x.AAR9 == CurveIntervalStatus.Materialize));
            foreach (cARg interval in materialized)
            {
                // A materialized interval missing either end node is demoted to InsideStrip.
                // Otherwise both end nodes and their gAC4 nodes have pAC8 cleared.
                if (interval.PARL != null)
                {
                    interval.PARL.pAC8 = false;
                    interval.PARL.gAC4.pAC8 = false;
                }
                else
                {
                    interval.AAR9 = CurveIntervalStatus.InsideStrip;
                }
                if (interval.zARF != null)
                {
                    interval.zARF.pAC8 = false;
                    interval.zARF.gAC4.pAC8 = false;
                }
                else
                {
                    interval.AAR9 = CurveIntervalStatus.InsideStrip;
                }
            }
        }

        /// <summary>
        /// Splits every chain curve and extension segment into intervals between its nodes, ordered
        /// by DACR, appends them to curveIntervals in ring order, then links them circularly. Every
        /// node's mAC7 must be a chain curve or an extension segment, or the dictionary lookup
        /// throws KeyNotFoundException.
        /// </summary>
        internal void cACH()
        {
            var nodesByCurve = new Dictionary<aAet, List<iACZ>>();
            var extensionsByCurve = new Dictionary<aAet, OAC2[]>();
            foreach (BA0W curve in curves)
            {
                nodesByCurve[curve] = new List<iACZ>();
                extensionsByCurve[curve] = new OAC2[2];
            }
            foreach (OAC2 ext in extensions)
            {
                nodesByCurve[ext.uARr] = new List<iACZ>();
                // Slot 0 holds the extension before a curve (UARx true) and slot 1 the one after
                // it, so intervals come out as before-extension, curve, after-extension.
                if (ext.UARx)
                    extensionsByCurve[ext.uACz][0] = ext;
                else
                    extensionsByCurve[ext.uACz][1] = ext;
            }
            foreach (iACZ offNode in offsetNodes)
                nodesByCurve[offNode.mAC7].Add(offNode);
            foreach (BA0W curve in curves)
            {
                OAC2 before = extensionsByCurve[curve][0];
                if (before != null)
                    LinkExtension(before, nodesByCurve);
                List<iACZ> sorted = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.vV7r<iACZ, double>(nodesByCurve[curve], x => x.DACR));
                if (!eVaz.mVap.yV7Q<iACZ>(sorted))
                {
                    // A curve with no nodes becomes a single interval over [0, 1] with no end
                    // nodes.
                    curveIntervals.Add(new cARg { AARM = 0, QARq = 1, PARL = null, zARF = null, oARs = false, zARA = curve });
                }
                else
                {
                    // Straight nodes within 1e-05 of parameter 0 or 1 are pulled out as the
                    // curve's start and end nodes; the remaining nodes bound the inner intervals
                    // in DACR order.
                    List<iACZ> ends = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.CVkx<iACZ>(sorted, x => x.sACJ == OffsetNodeType.Straight && (global::Utilities.Numerics.NumericExtensions.IsZero(x.DACR, 1e-05) || global::Utilities.Numerics.NumericExtensions.IsOne(x.DACR, 1e-05))));
                    iACZ startNode = null;
                    iACZ endNode = null;
                    foreach (iACZ end in ends)
                    {
                        sorted.Remove(end);
                        if (global::Utilities.Numerics.NumericExtensions.IsZero(end.DACR, 1e-05))
                            startNode = end;
                        if (global::Utilities.Numerics.NumericExtensions.IsOne(end.DACR, 1e-05))
                            endNode = end;
                    }
                    iACZ previous;
                    if (eVaz.mVap.yV7Q<iACZ>(sorted))
                    {
                        previous = eVaz.mVap.First<iACZ>(sorted);
                        if (startNode != null)
                            curveIntervals.Add(new cARg(startNode, previous));
                        else
                            curveIntervals.Add(new cARg { AARM = 0, QARq = previous.DACR, PARL = null, zARF = previous, oARs = false, zARA = curve });
                        foreach (iACZ following in eVaz.mVap.qVCM<iACZ>(sorted, 1))
                        {
                            curveIntervals.Add(new cARg(previous, following));
                            previous = following;
                        }
                    }
                    else
                    {
                        previous = startNode;
                    }
                    double lastValue = previous.DACR;
                    if (endNode != null)
                        curveIntervals.Add(new cARg(previous, endNode));
                    else
                        curveIntervals.Add(new cARg { AARM = lastValue, QARq = 1, PARL = previous, zARF = null, oARs = false, zARA = curve });
                }
                OAC2 after = extensionsByCurve[curve][1];
                if (after != null)
                    LinkExtension(after, nodesByCurve);
            }
            // Starting from the last interval links the first one back to the last through DARj,
            // closing the ring. Intervals with nodes at both ends start out as Materialize.
            cARg previousInterval = eVaz.mVap.Last<cARg>(curveIntervals);
            foreach (cARg interval in curveIntervals)
            {
                if (interval.PARL != null && interval.zARF != null)
                    interval.AAR9 = CurveIntervalStatus.Materialize;
                previousInterval.uART = interval;
                interval.DARj = previousInterval;
                previousInterval = interval;
            }
        }

        /// <summary>
        /// Builds the intervals of one extension segment. A non-Junction node at parameter 0 goes
        /// first and a non-Junction node at 1 goes last, with the other nodes between them in DACR
        /// order. Each consecutive pair becomes an interval, so a single node yields none.
        /// </summary>
        private void LinkExtension(OAC2 ext, Dictionary<aAet, List<iACZ>> nodesByCurve)
        {
            List<iACZ> sorted = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.vV7r<iACZ, double>(nodesByCurve[ext.uARr], x => x.DACR));
            List<iACZ> chain = new List<iACZ>();
            List<iACZ> starts = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.CVkx<iACZ>(sorted, x => global::Utilities.Numerics.NumericExtensions.IsZero(x.DACR, 1e-05) && x.sACJ != OffsetNodeType.Junction));
            if (eVaz.mVap.yV7Q<iACZ>(starts))
            {
                sorted.Remove(eVaz.mVap.First<iACZ>(starts));
                chain.Add(eVaz.mVap.First<iACZ>(starts));
            }
            List<iACZ> ends = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.CVkx<iACZ>(sorted, x => global::Utilities.Numerics.NumericExtensions.IsOne(x.DACR, 1e-05) && x.sACJ != OffsetNodeType.Junction));
            if (eVaz.mVap.yV7Q<iACZ>(ends))
            {
                iACZ end = eVaz.mVap.First<iACZ>(ends);
                sorted.Remove(end);
                chain.AddRange(sorted);
                chain.Add(end);
            }
            else
            {
                chain.AddRange(sorted);
            }
            iACZ previous = eVaz.mVap.First<iACZ>(chain);
            foreach (iACZ following in eVaz.mVap.qVCM<iACZ>(chain, 1))
            {
                curveIntervals.Add(new cARg(previous, following));
                previous = following;
            }
        }
        #endregion

        #region offsetCurves 区域处理
        /// <summary>
        /// Stores, per YAJV, the pieces of each curve left after removing its covered areas; fACB
        /// and nACY search only these pieces for intersections.
        /// </summary>
        void ComputeOpenPieces(int maxLevel)
        {
            openPieces = new List<vAW9>[maxLevel + 1];
            foreach (BA0W NURBSCurve in this.curves)
            {
                this.openPieces[NURBSCurve.YAJV] = eVaz.mVap.lVD1<vAW9>(this.CollectOpenPieces(NURBSCurve));
            }
        }
        IEnumerable<vAW9> CollectOpenPieces(BA0W curve)
        {
            var label_offsetLevel_ = this.coveredAreas[curve.YAJV];
            var areas = new List<ValueTypes.ValuePair<double, double>>();
            // Each span between consecutive values from hAeS is trimmed by every covered area in
            // turn and is dropped once an area swallows it.
            double[] u = curve.hAeS();
            for (int i = 0; i < u.Length - 1; i++)
            {
                var area = new ValueTypes.ValuePair<double, double>(u[i], u[i + 1]);
                foreach (var label in label_offsetLevel_)
                {
                    area = Subtract(area, label);
                    // NaN marks a span that is fully covered; later areas are not applied to it.
                    if (global::Utilities.Numerics.NumericExtensions.IsNaN(area.First))
                        break;
                }
                if (!global::Utilities.Numerics.NumericExtensions.IsNaN(area.First))
                    areas.Add(area);
            }
            return eVaz.mVap.Select<ValueTypes.ValuePair<double, double>, vAW9>(areas, interval => new vAW9(curve, interval.First, interval.Second));
        }
        ValueTypes.ValuePair<double, double> Subtract(ValueTypes.ValuePair<double, double> a, ValueTypes.ValuePair<double, double> b)
        {
            // Uses the strict Covers test. If b covers both ends of a, the result is (NaN, NaN).
            // If it covers only the start, the result is (b.Second, a.Second); only the end gives
            // (a.First, b.First). If b lies strictly inside a, a is returned whole. Example: a =
            // (0.2, 0.6), b = (-0.1, 0.3) gives (0.3, 0.6).
            bool d = XACV.Covers(b, a.First);
            bool c = XACV.Covers(b, a.Second);
            if (d)
            {
                if (c) return ValueTypes.ValuePair<double, double>.New(double.NaN, double.NaN);
                return ValueTypes.ValuePair<double, double>.New(b.Second, a.Second);
            }
            if (!c) return a;
            return ValueTypes.ValuePair<double, double>.New(a.First, b.First);
        }
        #endregion

        #region 计算两条曲线偏移后的交点
        /// <summary>
        /// Finds where the offsets of two chain curves cross and returns Junction nodes with DACR
        /// on thisCurve and YAC6 on other. When no crossing is found, it downgrades Inner joints
        /// between the two curves to Straight.
        /// </summary>
        internal List<iACZ> fACB(BA0W thisCurve, BA0W other)
        {
          TARi forwardJoint = eVaz.mVap.vV7G<TARi>(this.joints, joint => joint.gARG == thisCurve && joint.BAR3 == other);
          TARi backwardJoint = eVaz.mVap.vV7G<TARi>(this.joints, joint => joint.gARG == other && joint.BAR3 == thisCurve);
          List<iACZ> list = new List<iACZ>();
          // radius 2|offset| + 0.5 is the margin given to PA55 when comparing the bounding boxes
          // of whole curves and of piece pairs before the solver runs; offset 3 gives 6.5.
          double radius = Math.Abs(this.offset * 2) + 0.5;
          pA5n src = thisCurve.IFNm();
          if (!src.PA55(other.IFNm(), radius))
            return list;
          List<vAW9> values1 = this.openPieces[thisCurve.YAJV];
          List<vAW9> values2 = this.openPieces[other.YAJV];
          int i = -1;
          int j = -1;
          // Across a Straight joint, the two pieces that meet at it are excluded: for a forward
          // joint, thisCurve's last piece with other's first; for a backward joint, thisCurve's
          // first with other's last. If both joints are Straight, only the backward pair is
          // skipped, because it overwrites i and j.
          if (forwardJoint != null && forwardJoint.lARE == Elbow.Straight)
          {
            i = values1.Count - 1;
            j = 0;
          }
          if (backwardJoint != null && backwardJoint.lARE == Elbow.Straight)
          {
            i = 0;
            j = values2.Count - 1;
          }
          for (int k = 0; k < values1.Count; k++)
          {
            vAW9 item = values1[k];
            for (int l = 0; l < values2.Count; l++)
            {
              vAW9 other2 = values2[l];
              if (k != i || l != j)
              {
                src = item.wAWj();
                if (src.PA55(other2.wAWj(), radius))
                {
                  rAey solver = new rAey
                  {
                    gAe9 = thisCurve.FAee(),
                    WAeH = other.FAee(),
                    RAeE = new ValueTypes.ValuePair<double, double>(item.UAWa, item.RAWk),
                    jAew = new ValueTypes.ValuePair<double, double>(other2.UAWa, other2.RAWk),
                    kAe3 = offset,
                    uAeG = offset,
                  };
                  foreach (dAPE item2 in solver.HAeM(0.0001, item.XAWB(other2)))
                  {
                    dAPE point = thisCurve.HAef(item2.X, this.offset);
                    // A solution is kept only if its offset point lies in curveRegion and both
                    // parameters fall inside the trimmed ranges [cAWM, tAWq] of their curves.
                    if (curveRegion.ContainsPoint(point) && !(item2.X < thisCurve.cAWM) && !(item2.X > thisCurve.tAWq) && !(item2.Y < other.cAWM) && !(item2.Y > other.tAWq))
                      list.Add(new iACZ { mAC7 = thisCurve, dACD = other, XACC = thisCurve.HAef(item2.X, this.offset), DACR = item2.X, YAC6 = item2.Y, AACP = false, gAC5 = false, sACJ = OffsetNodeType.Junction });
                  }
                }
              }
            }
          }
          if (!eVaz.mVap.yV7Q<iACZ>(list))
          {
            if (forwardJoint != null && forwardJoint.lARE == Elbow.Inner)
              forwardJoint.lARE = Elbow.Straight;
            if (backwardJoint != null && backwardJoint.lARE == Elbow.Inner)
              backwardJoint.lARE = Elbow.Straight;
          }
          else if (list.Count > 1)
          {
            // After sorting by DACR, a node is dropped when the next one has DACR and YAC6 both
            // within 1e-05 of it, so only the last of each run of near-duplicates survives.
            list = eVaz.mVap.lVD1<iACZ>(eVaz.mVap.vV7r<iACZ, double>(list, offNode => offNode.DACR));
            List<iACZ> list2 = new List<iACZ>();
            iACZ second = eVaz.mVap.First<iACZ>(list);
            foreach (iACZ item4 in eVaz.mVap.qVCM<iACZ>(list, 1))
            {
              if (global::Utilities.Numerics.NumericExtensions.IsNear(second.DACR, item4.DACR, 1e-05) && global::Utilities.Numerics.NumericExtensions.IsNear(second.YAC6, item4.YAC6, 1e-05))
                list2.Add(second);
              second = item4;
            }
            foreach (iACZ item5 in list2)
              list.Remove(item5);
          }
          return list;
        }
        #endregion

        #region 计算曲线N与本级曲线其它曲线的extCurve之间的交点
        /// <summary>
        /// Intersects the offset of one curve's open pieces with the extension segments, giving
        /// Junction nodes on that curve with gAC5 set and the extension segment n as partner.
        /// </summary>
        internal List<iACZ> nACY(BA0W curve)
        {
          List<iACZ> list = new List<iACZ>();
          List<vAW9> list2 = this.openPieces[curve.YAJV];
          for (int idx = 0; idx < list2.Count; idx++)
          {
            foreach (OAC2 item in extensions)
            {
              // Every extension is tried against every piece except two combinations: the curve's
              // own before-extension (UARx true) with its first piece, and its own after-extension
              // with its last piece, where ExtendOuterJoints has already added nodes. With only
              // one piece, both of the curve's own extensions are skipped.
              if (curve != item.uACz ||
              ((idx != 0 || !item.UARx) &&
              (idx != list2.Count - 1 || item.UARx)))
              {
                vAW9 node = list2[idx];
                var n = item.uARr;
                if (node.wAWj().PA55(n.IFNm(), Math.Abs(this.offset) + 0.5))
                {
                  // The solver gets a new aAet with n's endpoints at level 0 and a zero offset on
                  // that side, so it intersects the segment as drawn.
                  rAey solver = new rAey
                  {
                    gAe9 = curve.FAee(),
                    WAeH = new aAet(n.mAJg, n.SAJr, 0),
                    RAeE = new ValueTypes.ValuePair<double, double>(node.UAWa, node.RAWk),
                    jAew = new ValueTypes.ValuePair<double, double>(0.0, 1.0),
                    kAe3 = offset,
                    uAeG = 0.0
                  };
                  foreach (dAPE point in solver.HAeM(0.0001, node.iAWY(n)))
                  {
                    list.Add(new iACZ { mAC7 = curve, dACD = n, XACC = curve.HAef(point.X, this.offset), DACR = point.X, YAC6 = point.Y, AACP = false, gAC5 = true, sACJ = OffsetNodeType.Junction });
                  }
                }
              }
            }
          }
          return list;
        }
        #endregion

        #region 最终路径
        /// <summary>
        /// Chains intervals into closed loops by following end nodes. An interval with zARF leads
        /// to the interval whose PARL is zARF.gAC4, or to uART when none exists. An interval
        /// without zARF leads to the first interval on zARA.tA82(). A walk ends only when it
        /// returns to its start.
        /// </summary>
        List<List<cARg>> BuildLoops()
        {
          List<List<cARg>> list = new List<List<cARg>>();
          List<cARg> list2 = new List<cARg>();
          foreach (cARg oke in curveIntervals)
          {
            if (oke.zARA is BA0W a)
            {
              // Some curve intervals are pre-marked visited so no loop starts there: those ending
              // at or before a trimmed start cAWM above 0 with a gAC5 end node, and those starting
              // at or after a trimmed end tAWq below 1 with a gAC5 start node. Extension intervals
              // are never pre-marked.
              if (!global::Utilities.Numerics.NumericExtensions.IsZero(a.cAWM, 1e-05) && oke.zARF != null && oke.zARF.gAC5
                && (global::Utilities.Numerics.NumericExtensions.IsNear(oke.QARq, a.cAWM, 1e-05) || oke.QARq < a.cAWM))
              {
                list2.Add(oke);
              }
              if (!global::Utilities.Numerics.NumericExtensions.IsOne(a.tAWq, 1e-05) && oke.PARL != null && oke.PARL.gAC5
                && (global::Utilities.Numerics.NumericExtensions.IsNear(oke.AARM, a.tAWq, 1e-05) || oke.AARM > a.tAWq))
              {
                list2.Add(oke);
              }
            }
          }
          foreach (cARg skipped in list2)
          {
            skipped.JARH = true;
          }
          // Each new loop starts at the first unvisited interval that is not oARs. The walk itself
          // does not check JARH, so pre-marked and oARs intervals can still appear inside a loop.
          while (eVaz.mVap.AV7e<cARg>(curveIntervals, x => !x.JARH && !x.oARs))
          {
            cARg start = eVaz.mVap.First<cARg>(curveIntervals, x => !x.JARH && !x.oARs);
            cARg current = null;
            List<cARg> list3 = new List<cARg>();
            while (current != start)
            {
              if (current == null)
              {
                current = start;
              }
              iACZ higherNode = current.zARF;
              cARg next;
              if (higherNode == null)
              {
                var higherCurve = current.zARA.tA82();
                next = eVaz.mVap.First<cARg>(curveIntervals, x => x.zARA == higherCurve);
              }
              else
              {
                List<cARg> list4 = eVaz.mVap.lVD1<cARg>(eVaz.mVap.CVkx<cARg>(curveIntervals, x => x.PARL == higherNode.gAC4));
                if (!eVaz.mVap.yV7Q<cARg>(list4))
                {
                  next = current.uART;
                }
                else
                {
                  next = eVaz.mVap.First<cARg>(list4);
                }
              }
              current.JARH = true;
              list3.Add(current);
              current = next;
            }
            list.Add(list3);
          }
          // Visited flags are cleared so later passes over curveIntervals see JARH false again.
          foreach (cARg interval4 in curveIntervals)
          {
            interval4.JARH = false;
          }
          return list;
        }
        #endregion

        /// <summary>
        /// For each materialized curve interval of each loop, adds its lARU(|offset|/2, 0.5)
        /// pieces, converted with jA8C, to o and flags the last of each list with KA0n. It returns
        /// one rejected path per loop that has unmaterialized curve intervals, followed by the
        /// lists from Extension.
        /// </summary>
        internal List<List<cAJU>> hACt(List<List<aAet>> o)
        {
          List<List<cAJU>> l = new List<List<cAJU>>();
          double num = Math.Abs(this.offset) * 0.5;
          foreach (List<cARg> os in loops)
          {
            foreach (cARg interval in os)
            {
              if (interval.AAR9 == CurveIntervalStatus.Materialize && !interval.oARs)
              {
                List<cAJU> mC = interval.lARU(num, 0.5);
                List<aAet> tm = eVaz.mVap.lVD1<aAet>(eVaz.mVap.Select<cAJU, aAet>(mC, s => s.jA8C()));
                eVaz.mVap.Last<aAet>(tm).KA0n = true;
                o.Add(tm);
              }
            }
          }
          foreach (List<cARg> os in loops)
          {
            AddRejectedPath(os, l);
          }
          l.AddRange(Extension());
          return l;
        }

        List<List<cAJU>> Extension()
        {
          List<List<cAJU>> list = new List<List<cAJU>>();
          foreach (List<cARg> items in loops)
          {
            // Loops without any materialized curve interval are skipped.
            if (!eVaz.mVap.AV7e<cARg>(items, x => x.AAR9 == CurveIntervalStatus.Materialize && !x.oARs))
              continue;
            // The mask is true for intervals not drawn as offset curves (oARs or not Materialize).
            // Consecutive true intervals are gathered into runs, and when both ends of the loop
            // are true, the run at the end is joined with the one at the start.
            bool[] list3 = eVaz.mVap.eVCO<bool>(eVaz.mVap.Select<cARg, bool>(items, x => x.oARs || x.AAR9 != CurveIntervalStatus.Materialize));
            bool flag = false;
            List<List<cARg>> list4 = new List<List<cARg>>();
            List<cARg> list5 = new List<cARg>();
            for (int num = 0; num < items.Count; num++)
            {
              bool flag2 = list3[num];
              if (flag2)
              {
                list5.Add(items[num]);
              }
              if (!flag2 && flag)
              {
                list4.Add(list5);
                list5 = new List<cARg>();
              }
              flag = flag2;
            }
            if (list5.Count > 0)
            {
              list4.Add(list5);
            }
            if (list4.Count > 1 && eVaz.mVap.First<bool>(list3) && eVaz.mVap.Last<bool>(list3))
            {
              List<cARg> list6 = list4[0];
              eVaz.mVap.Last<List<cARg>>(list4).AddRange(list6);
              list4.Remove(list6);
            }
            foreach (List<cARg> list7 in list4)
            {
              List<cAJU> list8 = new List<cAJU>();
              // Each run is cut into blocks of equal oARs. lastOARs starts as the opposite of the
              // first item's flag, so the first item always opens a block.
              bool lastOARs = !eVaz.mVap.First<cARg>(list7).oARs;
              List<List<cARg>> list9 = new List<List<cARg>>();
              List<cARg> list10 = null;
              foreach (cARg item in list7)
              {
                if (item.oARs ^ lastOARs)
                {
                  if (list10 != null)
                  {
                    list9.Add(list10);
                  }
                  list10 = new List<cARg>();
                }
                list10.Add(item);
                lastOARs = item.oARs;
              }
              list9.Add(list10);
              cARg item2 = eVaz.mVap.First<cARg>(list7);
              dAPE cursor = dAPE.NaN;
              // If the run opens with an oARs interval and cARI() holds, a segment from the end of
              // the previous interval's segment to this interval's start node leads in.
              if (item2.oARs && item2.cARI())
              {
                list8.Add(new XAJd(item2.DARj.zARA.SAJr, item2.PARL.XACC));
              }
              foreach (List<cARg> thisBlock in list9)
              {
                // Offset blocks are traced forward as straight node-to-node segments, bridged from
                // the cursor whenever an interval does not directly follow the previous one in the
                // ring.
                if (thisBlock[0].oARs)
                {
                  cARg previous = null;
                  foreach (cARg item3 in thisBlock)
                  {
                    if (!cursor.HasNaN && previous != item3.DARj)
                    {
                      list8.Add(new XAJd(cursor, item3.PARL.XACC));
                    }
                    cursor = item3.zARF.XACC;
                    list8.Add(new XAJd(item3.PARL.XACC, cursor));
                    previous = item3;
                  }
                  continue;
                }
                // Curve blocks are traced backward, from end point to start point, using the
                // curve's own end points where a node is missing, and each is bridged from the
                // cursor.
                for (int num2 = thisBlock.Count - 1; num2 >= 0; num2--)
                {
                  cARg interval = thisBlock[num2];
                  dAPE start = interval.PARL == null ? interval.zARA.mAJg : interval.PARL.XACC;
                  dAPE end = interval.zARF == null ? interval.zARA.SAJr : interval.zARF.XACC;
                  if (!cursor.HasNaN)
                  {
                    list8.Add(new XAJd(cursor, end));
                  }
                  cursor = start;
                  list8.Add(new XAJd(end, cursor));
                }
              }
              cARg lastItem = eVaz.mVap.Last<cARg>(list7);
              // If the run closes with an oARs interval and DARy() holds, a segment to the next
              // interval's curve start leads out.
              if (lastItem.oARs && lastItem.DARy())
              {
                list8.Add(new XAJd(lastItem.zARA.SAJr, lastItem.uART.zARA.mAJg));
              }
              // A list with two or more segments is closed back to its first point when the ends
              // differ; a single-segment list is left open.
              if (list8.Count > 1)
              {
                dAPE firstPoint = eVaz.mVap.First<cAJU>(list8).mAJg;
                dAPE lastPoint = eVaz.mVap.Last<cAJU>(list8).SAJr;
                if (lastPoint != firstPoint)
                {
                  list8.Add(new XAJd(lastPoint, firstPoint));
                }
              }
              list.Add(list8);
            }
          }
          return list;
        }
        private void AddRejectedPath(IEnumerable<cARg> interval_hasJoint, List<List<cAJU>> sourceList)
        {
          // Only curve intervals (not oARs) whose status is not Materialize are traced, in loop
          // order, into one closed path.
          List<cARg> list = eVaz.mVap.lVD1<cARg>(eVaz.mVap.CVkx<cARg>(interval_hasJoint, interval => !interval.oARs && interval.AAR9 != CurveIntervalStatus.Materialize));
          if (eVaz.mVap.yV7Q<cARg>(list))
          {
            List<cAJU> list2 = new List<cAJU>();
            dAPE cursor = dAPE.NaN;
            dAPE firstPoint = dAPE.NaN;
            foreach (cARg oke in list)
            {
              dAPE start = oke.zARA.hFNj(oke.AARM);
              dAPE end = oke.zARA.hFNj(oke.QARq);
              dAPE lowNode = (oke.PARL != null) ? oke.PARL.XACC : dAPE.NaN;
              dAPE highNode = (oke.zARF != null) ? oke.zARF.XACC : dAPE.NaN;
              // The path enters at the start node when that node exists and lies in curveRegion,
              // otherwise at the curve point at AARM. It then follows SAR1(0) sampled with
              // XA0L(0.1), and leaves toward the end node under the same region test.
              dAPE entry = (!lowNode.HasNaN && this.curveRegion.ContainsPoint(lowNode)) ? lowNode : start;
              if (cursor.HasNaN)
              {
                firstPoint = entry;
              }
              else if (cursor != entry)
              {
                list2.Add(new XAJd(cursor, entry));
              }
              if (entry != start)
              {
                list2.Add(new XAJd(entry, start));
              }
              aAet member = oke.SAR1(0);
              list2.AddRange(eVaz.mVap.lVD1<cAJU>(member.XA0L(0.1)));
              cursor = end;
              if (!highNode.HasNaN && highNode != end && this.curveRegion.ContainsPoint(highNode))
              {
                list2.Add(new XAJd(end, highNode));
                cursor = highNode;
              }
            }
            // The path is closed from the last cursor to the first entry point when they differ.
            if (!firstPoint.HasNaN && cursor != firstPoint)
            {
              list2.Add(new XAJd(cursor, firstPoint));
            }
            sourceList.Add(list2);
          }
        }
        /// <summary>
        /// Builds one closed segment list per loop that has a materialized curve interval, joining
        /// its materialized intervals in loop order. oARs intervals become straight start-to-end
        /// segments and curve intervals go through lARU(|offset|, 0), with straight segments
        /// bridging any gaps.
        /// </summary>
        internal List<List<cAJU>> Fill()
        {
          List<List<cAJU>> list = new List<List<cAJU>>();
          double absM = Math.Abs(offset);
          foreach (List<cARg> loop in loops)
          {
            if (eVaz.mVap.AV7e<cARg>(loop, interval => interval.AAR9 == CurveIntervalStatus.Materialize && !interval.oARs))
            {
              List<cAJU> list2 = new List<cAJU>();
              dAPE cursor = dAPE.NaN;
              foreach (cARg item in loop)
              {
                if (item.AAR9 == CurveIntervalStatus.Materialize)
                {
                  // Missing end nodes fall back to the offset points at parameters 0 and 1 of the
                  // interval's curve.
                  dAPE start = item.PARL != null ? item.PARL.XACC : item.zARA.HAef(0, offset);
                  dAPE end = item.zARF != null ? item.zARF.XACC : item.zARA.HAef(1, offset);
                  if (!cursor.HasNaN)
                  {
                    list2.Add(new XAJd(cursor, start));
                  }
                  if (item.oARs)
                  {
                    list2.Add(new XAJd(start, end));
                  }
                  else
                  {
                    list2.AddRange(item.lARU(absM, 0));
                  }
                  cursor = end;
                }
              }
              // A loop whose list stays empty adds nothing to the result.
              if (eVaz.mVap.yV7Q<cAJU>(list2))
              {
                dAPE firstPoint = eVaz.mVap.First<cAJU>(list2).mAJg;
                if (cursor != firstPoint)
                {
                  list2.Add(new XAJd(cursor, firstPoint));
                }
                list.Add(list2);
              }
            }
          }
          return list;
        }
    }
}
