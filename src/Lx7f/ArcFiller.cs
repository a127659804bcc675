/*
 * Builds fill outlines for one arc of offset curves drawn with a line width. FillGap links the
 * arc's curves into a cycle and collects nodes where their offsets meet, including nodes from
 * corner lines added at outer joints and Straight nodes at curve starts. It then cuts every curve
 * into intervals between those nodes, labels each interval against the line width and the other
 * arcs, and chains the intervals into closed loops kept in intervalLists. FillStrips and Fill turn
 * those loops into segment lists, so FillGap must run first. All state lives in instance fields
 * that FillGap fills in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lx7f
{
    /// <summary>
    /// One instance handles one arc. The fields below are filled by FillGap and never reset, so
    /// each instance serves a single run.
    /// </summary>
    class ArcFiller
    {
        /// <summary>
        /// Every node found for the arc: offset junctions, nodes added for extensions, crossings
        /// between extensions and Straight nodes at curve starts. Later the rWwy copy of each node
        /// is added as well. MakeArcIntervals files each node under its qWws curve.
        /// </summary>
        private readonly List<Cx7w.xx7n> intersections;
        /// <summary>
        /// Holds two entries per Outer joint that got a corner. The entry with PWwa false belongs
        /// to the curve before the joint; the entry with PWwa true belongs to the curve after it.
        /// </summary>
        private readonly List<ixqs.dx7z> extensions;
        /// <summary>
        /// MakeArcIntervals builds these in arc order and links them into a ring, with rWw7
        /// pointing forward and xWwo pointing back.
        /// </summary>
        private readonly List<wxqd.exqx> arcIntervals;
        /// <summary>
        /// Spatial index over every arc passed to the constructor, not just this one. Its isInside
        /// and sideCoverage results decide which points and intervals are kept.
        /// </summary>
        private readonly YxaO.Manifold<XxAm.OffsetCurve> arcIndex;
        /// <summary>
        /// Signed value: the constructor multiplies the given width by -1 and by the first curve's
        /// side. Example: width 2 with side 1 gives -2, and with side -1 gives 2. Math.Abs is used
        /// wherever only the size matters.
        /// </summary>
        private readonly double halfLineWidth;
        private readonly List<XxAm.OffsetCurve> arc;

        /// <summary>
        /// Closed chains of intervals from GetInterval, set at the end of FillGap. FillStrips, Fill
        /// and Extension iterate it, so it must be set before they run.
        /// </summary>
        private List<List<wxqd.exqx>> intervalLists;
        /// <summary>
        /// Covered parameter ranges for each curve, indexed by wWTS, sorted and merged by AddStrip.
        /// Bounds of -0.1 and 1.1 mark ranges that run past a curve end.
        /// </summary>
        private List<ValueTypes.ValuePair<double, double>>[] strips;
        /// <summary>
        /// Joints between consecutive kept curves, built by MakeCriticalPoints. CreateExtension and
        /// CreateIntersection may later change a joint's Kind to Straight.
        /// </summary>
        private List<GxqA.SegmentJoint> joints;
        /// <summary>
        /// Pieces of each curve, indexed by wWTS, that remain of each hmn0 span once its strip
        /// ranges are cut away. The intersection searches run piece by piece.
        /// </summary>
        private List<GxQs.jxAz>[] pieces;

        /// <summary>
        /// arc[0].side is read here, so the selected arc needs at least one curve. The Manifold
        /// gets every arc, so inside tests also see curves of other arcs.
        /// </summary>
        internal ArcFiller(List<List<XxAm.OffsetCurve>> arcs, int arcIndex_, double halfLineWidth)
        {
            arc = arcs[arcIndex_];
            this.arcIndex = new YxaO.Manifold<XxAm.OffsetCurve>(arcs, 0.5);
            intersections = new List<Cx7w.xx7n>();
            this.halfLineWidth = halfLineWidth * -1 * arc[0].side;
            extensions = new List<ixqs.dx7z>();
            arcIntervals = new List<wxqd.exqx>();
        }

        /// <summary>
        /// The steps depend on each other in order. Strips feed MakeCriticalPoints and MakePieces,
        /// joints feed CreateExtension, and extensions and pieces feed the intersection searches.
        /// The finished node list then feeds ClassifyIntervals and GetInterval.
        /// </summary>
        internal void FillGap()
        {
            if (!arc.Any()) return;
            // previousCurve starts at the last curve, so the loop also links the last curve to the
            // first and closes the chain of Link calls.
            XxAm.OffsetCurve previousCurve = arc.Last();
            foreach (var item in arc)
            {
                item.XCxR(0d);
                previousCurve.Link(item);
                previousCurve = item;
            }

            // Arrays indexed by wWTS need room for the largest index; slots for indices no curve
            // uses stay null. maxIndex is also the base from which CreateExtension numbers new
            // curves.
            int maxIndex = arc.Max(c => c.wWTS);
            strips = new List<ValueTypes.ValuePair<double, double>>[maxIndex + 1];
            foreach (var item in arc)
            {
                // Each curve's own junction nodes join the node list and also become covered
                // ranges in its strip. AddStrip may move the curve's StartParameter and
                // EndParameter, and later steps read the moved values.
                List<Cx7w.xx7n> offsetNodes = item.FindJunctions(halfLineWidth);
                intersections.AddRange(offsetNodes);
                AddStrip(item, offsetNodes);
            }

            // MakeCriticalPoints needs every strip filled, MakePieces needs the bounds AddStrip
            // adjusted, and CreateExtension needs the joints.
            joints = MakeCriticalPoints();
            MakePieces(maxIndex);
            CreateExtension(maxIndex);

            // Each unordered pair of curves is tested once, because k stays below j. Crossings
            // with extensions are searched per curve only after CreateExtension has built every
            // extension.
            for (int j = 0; j < arc.Count; j++)
            {
                XxAm.OffsetCurve current = arc[j];
                for (int k = 0; k < j; k++)
                {
                    intersections.AddRange(CreateIntersection(current, arc[k]));
                }
                intersections.AddRange(intersectsWithExtensions(current));
            }

            if (extensions.Any())
            {
                List<LxAn.xxAf> extensionCurves = extensions.Select(e => e.jWwi).ToList();
                // Extension curves go into an array at their wWTS, which CreateExtension set above
                // maxIndex, so the lower slots stay null. findCandidatePairs returns index pairs
                // into this array.
                var byIndex = new LxAn.xxAf[extensionCurves.Max(c => c.wWTS) + 1];
                foreach (LxAn.xxAf extensionCurve in extensionCurves)
                {
                    byIndex[extensionCurve.wWTS] = extensionCurve;
                }
                foreach (ValueTypes.ValuePair<int, int> pair in YxaO.Manifold<LxAn.xxAf>.findCandidatePairs(byIndex))
                {
                    LxAn.xxAf lower = byIndex[pair.First];
                    LxAn.xxAf upper = byIndex[pair.Second];
                    // A pair is skipped when lower.nWTo(upper) holds, and only the first crossing
                    // dWTl reports is kept, so each pair adds at most one node. That node has both
                    // UWwu and hWwq set, so it takes part in the redundancy pass below.
                    if (lower.nWTo(upper)) continue;
                    List<Bxqr.AxqI[]> crossings = lower.dWTl(upper, false, false, false);
                    if (!crossings.Any()) continue;
                    Bxqr.AxqI[] crossing = crossings[0];
                    intersections.Add(new Cx7w.xx7n()
                    {
                        qWws = lower,
                        JWwm = upper,
                        oWwW = crossing[0].cW0v,
                        EWwB = crossing[0].BW00,
                        NWwJ = crossing[1].BW00,
                        UWwu = true,
                        hWwq = true,
                        MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Junction
                    });
                }
            }

            // A curve gets a Straight node at parameter 0, tied to LWTd(), when no joint ends at
            // it or the first joint that does is Straight. Straight joints include outer joints
            // CreateExtension could not extend and inner joints CreateIntersection found no
            // crossing for, so this loop must run after both.
            foreach (var curve in arc)
            {
                var incoming = joints.Where(joint => (object)joint.Next == curve).ToList();
                if (!incoming.Any() || incoming.First().Kind == Quaratia.Platform.Drawing.Elbow.Straight)
                {
                    intersections.Add(new Cx7w.xx7n()
                    {
                        qWws = curve,
                        JWwm = (XxAm.OffsetCurve)curve.LWTd(),
                        oWwW = curve.FmSL(0d, halfLineWidth),
                        EWwB = 0d,
                        NWwJ = 1d,
                        UWwu = false,
                        hWwq = false,
                        MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Straight
                    });
                }
            }

            // Only Junction nodes with both UWwu and hWwq set are compared. Two nodes meeting at
            // one spot, found by a shared curve and parameters within 1e-05 in one of three
            // pairings, leave one redundant when SplitCurve finds one's other curve followed by
            // the other's. Example: first has qWws C at 0.4 and JWwm D at 0.97; second has qWws C
            // at 0.4 and JWwm E at 0.02; D.nWTF() is E. SplitCurve returns 1 and first is dropped.
            var redundant = new List<Cx7w.xx7n>();
            for (int i = 0; i < intersections.Count; i++)
            {
                Cx7w.xx7n first = intersections[i];
                if (first.MWwR != Quaratia.Platform.Drawing.OffsetNodeType.Junction || !first.UWwu || !first.hWwq) continue;
                for (int j = i + 1; j < intersections.Count; j++)
                {
                    Cx7w.xx7n second = intersections[j];
                    if (second.MWwR != Quaratia.Platform.Drawing.OffsetNodeType.Junction || !second.UWwu || !second.hWwq) continue;
                    int split = 0;
                    if ((object)first.qWws == second.qWws && global::Shared.Numerics.NumberExtensions.IsNear(first.EWwB, second.EWwB, 1e-05))
                    {
                        split = SplitCurve(first.JWwm, second.JWwm, first.NWwJ, second.NWwJ);
                    }
                    else if ((object)first.JWwm == second.JWwm && global::Shared.Numerics.NumberExtensions.IsNear(first.NWwJ, second.NWwJ, 1e-05))
                    {
                        split = SplitCurve(first.qWws, second.qWws, first.EWwB, second.EWwB);
                    }
                    else if ((object)first.JWwm == second.qWws && global::Shared.Numerics.NumberExtensions.IsNear(first.NWwJ, second.EWwB, 1e-05))
                    {
                        split = SplitCurve(first.qWws, second.JWwm, first.EWwB, second.NWwJ);
                    }
                    if (split == 1) redundant.Add(first);
                    else if (split == 2) redundant.Add(second);
                }
            }
            // A node can be listed more than once. Each Remove takes out one occurrence, and
            // removing a node already gone does nothing.
            foreach (var item in redundant)
            {
                intersections.Remove(item);
            }

            // The rWwy copies are made from the pruned list and appended, which doubles the count.
            // Every node then gets OWwO set; ClassifyIntervals clears it again on nodes around
            // Materialize intervals.
            List<Cx7w.xx7n> mirrored = intersections.Select(node => node.rWwy()).ToList();
            intersections.AddRange(mirrored);
            foreach (var node in intersections)
            {
                node.OWwO = true;
            }

            // ClassifyIntervals builds and labels arcIntervals, and GetInterval chains the
            // labelled intervals into loops, so these two calls must stay in this order.
            ClassifyIntervals();
            intervalLists = GetInterval();
        }

        /// <summary>
        /// Walks from the first curve through nWTF until it returns to the first curve. A curve is
        /// kept unless its strip is a single range that starts below 0 and ends above 1. A
        /// reversed-parameter curve, whose strip AddStrip sets to (-0.1, 1.1), is therefore
        /// dropped. The walk ends only when nWTF leads back to the first curve.
        /// </summary>
        private List<GxqA.SegmentJoint> MakeCriticalPoints()
        {
            var criticalPointList = new List<XxAm.OffsetCurve>();
            XxAm.OffsetCurve firstCurve = arc.First();
            XxAm.OffsetCurve previous = null;
            while ((object)previous != firstCurve)
            {
                if (previous == null) previous = firstCurve;
                var strip = strips[previous.wWTS];
                // A strip with no ranges falls into the else branch and keeps the curve, because
                // its Count is not 1.
                if (strip.Count == 1)
                {
                    var interval = strip.First();
                    if (!(isOutBottom(interval) && isOutTop(interval)))
                    {
                        criticalPointList.Add(previous);
                    }
                }
                else
                {
                    criticalPointList.Add(previous);
                }
                previous = (XxAm.OffsetCurve)previous.nWTF();
            }

            // Joints are made between each kept curve and the next kept one, wrapping from last to
            // first, when both have LmUt set. Example: kept curves A, B and C give joints (C, A),
            // (A, B) and (B, C).
            var result = new List<GxqA.SegmentJoint>();
            XxAm.OffsetCurve current = criticalPointList.Last();
            foreach (XxAm.OffsetCurve j in criticalPointList)
            {
                if (current.LmUt && j.LmUt)
                    result.Add(new GxqA.SegmentJoint(current, j));
                current = j;
            }
            return result;
        }

        /// <summary>
        /// True when the range starts before parameter 0, as the -0.1 end range does.
        /// </summary>
        private static bool isOutBottom(ValueTypes.ValuePair<double, double> a)
        {
            return a.First < 0;
        }

        /// <summary>
        /// True when the range ends after parameter 1, as the 1.1 end range does.
        /// </summary>
        private static bool isOutTop(ValueTypes.ValuePair<double, double> a)
        {
            return a.Second > 1;
        }

        /// <summary>
        /// True only when strip lies strictly between the range's ends; a value equal to either end
        /// does not count. Example: (0.2, 0.5) contains 0.3 but not 0.2 or 0.5.
        /// </summary>
        private static bool isInStrip(ValueTypes.ValuePair<double, double> a, double strip)
        {
            if (a.Second > strip) return a.First < strip;
            return false;
        }

        /// <summary>
        /// Each junction node of the curve adds the range between its two parameters. A range below
        /// StartParameter is added when that is not 0, and one above EndParameter when that is not
        /// 1. After merging, ranges past 1 pull EndParameter down to their lowest start, and ranges
        /// below 0 push StartParameter up to their highest end. Example: StartParameter 0.2,
        /// EndParameter 1 and a node at 0.1 and 0.3 give (-0.1, 0.2) and (0.1, 0.3). These merge to
        /// (-0.1, 0.3), so StartParameter becomes 0.3.
        /// </summary>
        private void AddStrip(XxAm.OffsetCurve s, List<Cx7w.xx7n> intersections)
        {
            // A curve whose start parameter exceeds its end is marked covered over its whole
            // range, and its parameters are left as they are.
            if (s.StartParameter > s.EndParameter)
            {
                strips[s.wWTS] = new List<ValueTypes.ValuePair<double, double>> { new ValueTypes.ValuePair<double, double>(-0.1, 1.1) };
                return;
            }
            List<ValueTypes.ValuePair<double, double>> new_strip = new List<ValueTypes.ValuePair<double, double>>();
            foreach (var item in intersections)
            {
                // Order puts the smaller parameter in low, so every range has First no greater
                // than Second, whatever order EWwB and NWwJ come in.
                global::Shared.Numerics.NumberExtensions.Order(item.EWwB, item.NWwJ, out double low, out double high);
                new_strip.Add(new ValueTypes.ValuePair<double, double>(low, high));
            }
            // The -0.1 and 1.1 bounds lie outside 0 to 1, so isOutBottom and isOutTop still find
            // these end ranges after merging.
            if (!global::Shared.Numerics.NumberExtensions.IsZero(s.StartParameter, 1e-05)) new_strip.Add(new ValueTypes.ValuePair<double, double>(-0.1, s.StartParameter));
            if (!global::Shared.Numerics.NumberExtensions.IsOne(s.EndParameter, 1e-05)) new_strip.Add(new ValueTypes.ValuePair<double, double>(s.EndParameter, 1.1));
            List<ValueTypes.ValuePair<double, double>> new_strip_sorted = MergeStrip(new_strip);
            var outBottom = new_strip_sorted.Where(a => isOutTop(a)).ToList();
            if (outBottom.Any())
            {
                s.EndParameter = Math.Min(s.EndParameter, outBottom.Min(_ => _.First));
            }
            var outTop = new_strip_sorted.Where(a => isOutBottom(a)).ToList();
            if (outTop.Any())
            {
                s.StartParameter = Math.Max(s.StartParameter, outTop.Max(_ => _.Second));
            }
            strips[s.wWTS] = new_strip_sorted;
        }


        /// <summary>
        /// Sorts the ranges by start, then merges overlapping or touching neighbours until none
        /// remain. A list with fewer than two ranges is returned as the same object. Each merge
        /// removes one entry, so the loop runs at most Count - 1 times.
        /// </summary>
        private List<ValueTypes.ValuePair<double, double>> MergeStrip(List<ValueTypes.ValuePair<double, double>> strip)
        {
            if (strip.Count < 2) return strip;
            var result = strip.OrderBy(_ => _.First).ToList();
            while (RemoveFirstIntersection(result)) { }
            return result;
        }


        /// <summary>
        /// Each match overwrites index_to_remove, so the pair handled is the last adjacent one
        /// whose earlier range ends at or after the later one's start. That pair becomes one range
        /// from the earlier start to the later end. Returning false ends MergeStrip's loop.
        /// Requires a non-empty list sorted by First. Example: (0, 0.3) and (0.3, 0.6) touch and
        /// become (0, 0.6).
        /// </summary>
        private bool RemoveFirstIntersection(List<ValueTypes.ValuePair<double, double>> strip)
        {
            int index_to_remove = -1;
            ValueTypes.ValuePair<double, double> previous = strip.First();
            for (int index = 1; index < strip.Count; index++)
            {
                var current = strip[index];
                if (previous.Second >= current.First)
                {
                    index_to_remove = index;
                }
                previous = current;
            }
            if (index_to_remove < 0) return false;
            var j = index_to_remove - 1;
            strip[j] = new ValueTypes.ValuePair<double, double>(strip[j].First, strip[index_to_remove].Second);
            strip.RemoveAt(index_to_remove);
            return true;
        }

        /// <summary>
        /// Returns 1 when curveA is followed by curveB through nWTF, with twA above 0.95 and twB
        /// below 0.05, so the node sits near A's end and B's start. Returns 2 for the same case
        /// with the roles swapped, and 0 otherwise. FillGap drops the first or the second node to
        /// match.
        /// </summary>
        private int SplitCurve(LxAn.xxAf curveA, LxAn.xxAf curveB, double twA, double twB)
        {
            if ((object)(curveA.nWTF()) == curveB && twA > 0.95 && twB < 0.05) return 1;
            if ((object)(curveB.nWTF()) == curveA && twB > 0.95 && twA < 0.05) return 2;
            return 0;
        }

        /// <summary>
        /// For each Outer joint, crosses a line from the previous curve's end with one from the
        /// next curve's start. A crossing with both parameters positive yields two linked line
        /// curves, one from py to crossing[1].cW0v and one from crossing[0].cW0v to px. Each is
        /// wrapped in an extension entry and tied in by three nodes. Any other outcome turns the
        /// joint Straight.
        /// </summary>
        private void CreateExtension(int index)
        {
            foreach (GxqA.SegmentJoint joint in joints)
            {
                if (joint.Kind != Quaratia.Platform.Drawing.Elbow.Outer) continue;
                XxAm.OffsetCurve x = joint.Next;
                // px and py are FmSL points at halfLineWidth, taken at the next curve's
                // StartParameter and the previous curve's EndParameter. p and pb are the xCxM
                // values at those same parameters.
                global::Geometry.Vector2D px = x.FmSL(x.StartParameter, halfLineWidth);
                global::Geometry.Vector2D p = x.xCxM(x.StartParameter);
                XxAm.OffsetCurve xBeforeT = joint.Previous;
                global::Geometry.Vector2D py = xBeforeT.FmSL(xBeforeT.EndParameter, halfLineWidth);
                global::Geometry.Vector2D pb = xBeforeT.xCxM(xBeforeT.EndParameter);
                var firstlegZ = new NxqP.txql(px, px - p);
                var firstlegA = new NxqP.txql(py, py + pb);
                List<Bxqr.AxqI[]> bot1 = firstlegZ.zChR(firstlegA, false, true, false);
                bool extended = false;
                if (bot1.Any())
                {
                    Bxqr.AxqI[] crossing = bot1[0];
                    // Both crossing parameters must be positive. A crossing at or behind either
                    // line's start leaves extended false, and the joint becomes Straight below.
                    if (crossing[0].BW00 > 0d && crossing[1].BW00 > 0d)
                    {
                        extended = true;
                        global::Geometry.Vector2D corner = crossing[1].cW0v;
                        // index is this method's own copy of maxIndex. It rises once per new curve
                        // and carries across joints, so every extension curve gets a distinct wWTS
                        // above all arc curves. Example: maxIndex 4 with two extended joints gives
                        // 5, 6, 7 and 8.
                        index += 1;
                        LxAn.xxAf A_ = new LxAn.xxAf(py, corner, index);
                        ixqs.dx7z dx7z1 = new ixqs.dx7z();
                        dx7z1.oWwx = xBeforeT;
                        dx7z1.PWwa = false;
                        dx7z1.jWwi = A_;
                        index += 1;
                        LxAn.xxAf C_ = new LxAn.xxAf(crossing[0].cW0v, px, index);
                        ixqs.dx7z Z_ = new ixqs.dx7z();
                        Z_.oWwx = x;
                        Z_.PWwa = true;
                        Z_.jWwi = C_;

                        // The three nodes chain the corner. First, A_ at 0 meets the previous
                        // curve at its EndParameter as a Straight node. Then C_ meets A_ at the
                        // corner as an Extension node. Last, the next curve at its StartParameter
                        // meets C_ at 1 as a Straight node. Only the middle node has both UWwu and
                        // hWwq set.
                        Cx7w.xx7n tempVar3 = new Cx7w.xx7n();
                        tempVar3.qWws = A_;
                        tempVar3.JWwm = dx7z1.oWwx;
                        tempVar3.oWwW = py;
                        tempVar3.EWwB = 0.0;
                        tempVar3.NWwJ = dx7z1.oWwx.EndParameter;
                        tempVar3.UWwu = true;
                        tempVar3.hWwq = false;
                        tempVar3.MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Straight;
                        intersections.Add(tempVar3);
                        Cx7w.xx7n tempVar4 = new Cx7w.xx7n();
                        tempVar4.qWws = C_;
                        tempVar4.JWwm = A_;
                        tempVar4.oWwW = corner;
                        tempVar4.EWwB = 0.0;
                        tempVar4.NWwJ = 1.0;
                        tempVar4.UWwu = true;
                        tempVar4.hWwq = true;
                        tempVar4.MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Extension;
                        intersections.Add(tempVar4);
                        Cx7w.xx7n tempVar5 = new Cx7w.xx7n();
                        tempVar5.qWws = Z_.oWwx;
                        tempVar5.JWwm = C_;
                        tempVar5.oWwW = px;
                        tempVar5.EWwB = Z_.oWwx.StartParameter;
                        tempVar5.NWwJ = 1.0;
                        tempVar5.UWwu = false;
                        tempVar5.hWwq = true;
                        tempVar5.MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Straight;
                        intersections.Add(tempVar5);
                        A_.Link(C_);
                        // dx7z1, with PWwa false, belongs to the previous curve, and Z_, with PWwa
                        // true, to the next one. MakeArcIntervals places their intervals after and
                        // before those curves' own intervals.
                        extensions.Add(dx7z1);
                        extensions.Add(Z_);
                    }
                }
                if (!extended)
                {
                    // A Straight joint makes CreateIntersection skip the piece pair at that joint,
                    // and makes FillGap add a Straight node at the start of the next curve.
                    joint.Kind = Quaratia.Platform.Drawing.Elbow.Straight;
                }
            }
        }

        /// <summary>
        /// Gives every interval a CurveIntervalStatus. Small corner polygons are built first where
        /// two consecutive kWwC intervals lie on different curves. Each interval is then tested at
        /// its middle. OutsideLoop means its inside result disagrees with the arc's own.
        /// InsideStrip means it lies within the line width of an arc curve or inside a corner
        /// polygon. Otherwise it is Materialize. Materialize intervals lacking a node at either end
        /// then become InsideStrip.
        /// </summary>
        private void ClassifyIntervals()
        {
            MakeArcIntervals();
            var corners = new List<List<Oxq5.Axqg>>();
            arcIndex.sideCoverage(arc[0], 0.5, out int windingA, out int windingB);
            // inside combines two things: which winding from sideCoverage has the smaller
            // magnitude, and the sign of the first curve's side. An interval becomes OutsideLoop
            // when arcIndex.isInside at its test point differs from this value.
            bool inside = Math.Abs(windingA) < Math.Abs(windingB) ^ arc[0].side > 0;
            foreach (wxqd.exqx interval in arcIntervals)
            {
                if (!interval.kWwC || !interval.xWwo.kWwC) continue;
                if ((object)interval.lWwG == interval.xWwo.lWwG) continue;
                // Each corner polygon uses four points: the kWTe of the previous interval's curve,
                // the kWTe and VWT5 of this interval's curve, and the kWTe of the curve of the
                // next interval. That next interval is the first reached through rWw7 with kWwC
                // false.
                wxqd.exqx next = interval.rWw7;
                while (next.kWwC) next = next.rWw7;
                var points = new List<global::Geometry.Vector2D>
                {
                    interval.xWwo.lWwG.kWTe,
                    interval.lWwG.kWTe,
                    interval.lWwG.VWT5,
                    next.lWwG.kWTe
                };
                corners.Add(Oxq5.Axqg.UWTX(points));
            }

            YxaO.Manifold<Oxq5.Axqg> cornerIndex = null;
            if (corners.Any())
            {
                // The corner list passes through fWqH, which may replace it through ref, and BWqV
                // before the Manifold is built. With no corners, cornerIndex stays null and the
                // corner test below is skipped.
                qxug.jxuU.fWqH<Oxq5.Axqg>(ref corners);
                qxug.jxuU.BWqV<Oxq5.Axqg>(corners);
                cornerIndex = new YxaO.Manifold<Oxq5.Axqg>(corners, 0.5);
            }

            double squaredWidth = halfLineWidth * halfLineWidth;
            foreach (wxqd.exqx interval in arcIntervals)
            {
                // The test point sits at the interval's middle parameter, on the curve itself
                // (offset 0) for kWwC intervals and at halfLineWidth otherwise. Example: an
                // interval from 0.2 to 0.6 is tested at 0.4.
                double middle = (interval.EWwE + interval.VWwI) * 0.5;
                double offset = interval.kWwC ? 0d : halfLineWidth;
                global::Geometry.Vector2D point = interval.lWwG.FmSL(middle, offset);
                if (inside ^ arcIndex.isInside(point))
                {
                    interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.OutsideLoop;
                }
                else
                {
                    double distance;
                    // Qmnv distances are compared with halfLineWidth squared; a value within 1e-05
                    // of it counts as not near. On the interval's own curve, only [0, EWwE - 0.01]
                    // and [EWwE + 0.01, 1] are searched, each only when EWwE is above 0.01 or VWwI
                    // is below 0.99. The first near curve sets InsideStrip and ends the loop.
                    foreach (XxAm.OffsetCurve curve in arc)
                    {
                        bool near = false;
                        if ((object)curve == interval.lWwG)
                        {
                            if (interval.EWwE > 0.01)
                            {
                                curve.Qmnv(point, 1d, 1d, out distance, 1e-05, 0d, interval.EWwE - 0.01);
                                near = distance < squaredWidth && !global::Shared.Numerics.NumberExtensions.IsNear(distance, squaredWidth, 1e-05);
                            }
                            if (!near && interval.VWwI < 0.99)
                            {
                                curve.Qmnv(point, 1d, 1d, out distance, 1e-05, interval.EWwE + 0.01, 1d);
                                near = distance < squaredWidth && !global::Shared.Numerics.NumberExtensions.IsNear(distance, squaredWidth, 1e-05);
                            }
                        }
                        else
                        {
                            curve.Qmnv(point, 1d, 1d, out distance, 1e-05, 0d, 1d);
                            near = distance < squaredWidth && !global::Shared.Numerics.NumberExtensions.IsNear(distance, squaredWidth, 1e-05);
                        }
                        if (near)
                        {
                            interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip;
                            break;
                        }
                    }
                    // Corner polygons are checked only for intervals that no curve marked as near.
                    if (cornerIndex != null
                        && interval.dWwb != Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip
                        && cornerIndex.isInside(point))
                    {
                        interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip;
                    }
                }

                // When the arc has a single interval, the distance to its own curve over the full
                // range alone decides. This replaces whatever the tests above set.
                if (arcIntervals.Count == 1)
                {
                    interval.lWwG.Qmnv(point, 1d, 1d, out double own, 1e-05, 0d, 1d);
                    if (own < squaredWidth && !global::Shared.Numerics.NumberExtensions.IsNear(own, squaredWidth, 1e-05))
                        interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip;
                    else
                        interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.OutsideLoop;
                }

                // Intervals still WhatIsThis after all tests become Materialize. Intervals
                // MakeArcIntervals already marked Materialize keep that status unless a test above
                // changed it.
                if (interval.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.WhatIsThis)
                {
                    interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize;
                }
            }

            // sWwD is cleared here because GetInterval uses it as its visited mark.
            foreach (wxqd.exqx interval in arcIntervals)
            {
                interval.sWwD = false;
            }

            // The list is copied, so status changes inside the loop do not disturb the
            // enumeration. A missing UWwl or vWwZ makes the interval InsideStrip. Where a node
            // exists, OWwO is cleared on it and on its UWw4, even if the other end had no node.
            foreach (wxqd.exqx interval in arcIntervals.Where(x => x.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize).ToList())
            {
                if (interval.UWwl == null)
                {
                    interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip;
                }
                else
                {
                    interval.UWwl.OWwO = false;
                    interval.UWwl.UWw4.OWwO = false;
                }
                if (interval.vWwZ == null)
                {
                    interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.InsideStrip;
                }
                else
                {
                    interval.vWwZ.OWwO = false;
                    interval.vWwZ.UWw4.OWwO = false;
                }
            }
        }

        /// <summary>
        /// Cuts every arc curve, and every extension next to it, into intervals between the nodes
        /// that name it as qWws. The intervals are appended to arcIntervals in arc order and linked
        /// into a ring. arcIntervals is not cleared first. Every node's qWws must be an arc or
        /// extension curve, because looking up any other key in the dictionary throws.
        /// </summary>
        internal void MakeArcIntervals()
        {
            var nodes = new Dictionary<LxAn.xxAf, List<Cx7w.xx7n>>();
            var curveExtensions = new Dictionary<LxAn.xxAf, ixqs.dx7z[]>();
            foreach (XxAm.OffsetCurve curve in arc)
            {
                nodes[curve] = new List<Cx7w.xx7n>();
                curveExtensions[curve] = new ixqs.dx7z[2];
            }
            foreach (ixqs.dx7z extension in extensions)
            {
                nodes[extension.jWwi] = new List<Cx7w.xx7n>();
                // An extension with PWwa set goes before its curve's intervals, in slot 0; one
                // without goes after them, in slot 1. A later extension for the same slot replaces
                // the earlier one.
                if (extension.PWwa)
                {
                    curveExtensions[extension.oWwx][0] = extension;
                }
                else
                {
                    curveExtensions[extension.oWwx][1] = extension;
                }
            }
            foreach (Cx7w.xx7n node in intersections)
            {
                nodes[node.qWws].Add(node);
            }

            foreach (XxAm.OffsetCurve curve in arc)
            {
                ixqs.dx7z before = curveExtensions[curve][0];
                if (before != null) AddExtensionIntervals(before, nodes);

                List<Cx7w.xx7n> curveNodes = nodes[curve].OrderBy(n => n.EWwB).ToList();
                if (curveNodes.Any())
                {
                    // Straight nodes at parameter 0 or 1 are taken out of the sorted list and used
                    // as fixed start and end nodes. Other nodes at the same parameter therefore
                    // cannot sort ahead of them or behind them.
                    List<Cx7w.xx7n> ends = curveNodes.Where(n => n.MWwR == Quaratia.Platform.Drawing.OffsetNodeType.Straight
                        && (global::Shared.Numerics.NumberExtensions.IsZero(n.EWwB, 1e-05) || global::Shared.Numerics.NumberExtensions.IsOne(n.EWwB, 1e-05))).ToList();
                    Cx7w.xx7n startNode = null;
                    Cx7w.xx7n endNode = null;
                    foreach (Cx7w.xx7n end in ends)
                    {
                        curveNodes.Remove(end);
                        if (global::Shared.Numerics.NumberExtensions.IsZero(end.EWwB, 1e-05)) startNode = end;
                        if (global::Shared.Numerics.NumberExtensions.IsOne(end.EWwB, 1e-05)) endNode = end;
                    }

                    Cx7w.xx7n previous;
                    // With no start node, the first interval runs from 0 with no UWwl; with no end
                    // node, the last runs to 1 with no vWwZ. Example: nodes at 0.3 and 0.7 and no
                    // Straight end nodes give [0, 0.3], [0.3, 0.7] and [0.7, 1].
                    if (curveNodes.Any())
                    {
                        previous = curveNodes.First();
                        if (startNode == null)
                        {
                            arcIntervals.Add(new wxqd.exqx()
                            {
                                EWwE = 0d,
                                VWwI = previous.EWwB,
                                UWwl = null,
                                vWwZ = previous,
                                kWwC = false,
                                lWwG = curve
                            });
                        }
                        else
                        {
                            arcIntervals.Add(new wxqd.exqx(startNode, previous));
                        }
                        foreach (Cx7w.xx7n node in curveNodes.Skip(1))
                        {
                            arcIntervals.Add(new wxqd.exqx(previous, node));
                            previous = node;
                        }
                    }
                    else
                    {
                        previous = startNode;
                    }

                    double start = previous.EWwB;
                    if (endNode == null)
                    {
                        arcIntervals.Add(new wxqd.exqx()
                        {
                            EWwE = start,
                            VWwI = 1d,
                            UWwl = previous,
                            vWwZ = null,
                            kWwC = false,
                            lWwG = curve
                        });
                    }
                    else
                    {
                        arcIntervals.Add(new wxqd.exqx(previous, endNode));
                    }
                }
                else
                {
                    // A curve with no nodes becomes one interval from 0 to 1, with no node at
                    // either end.
                    arcIntervals.Add(new wxqd.exqx()
                    {
                        EWwE = 0d,
                        VWwI = 1d,
                        UWwl = null,
                        vWwZ = null,
                        kWwC = false,
                        lWwG = curve
                    });
                }

                ixqs.dx7z after = curveExtensions[curve][1];
                if (after != null) AddExtensionIntervals(after, nodes);
            }

            // last starts at the final interval, so the first interval's xWwo is the final one and
            // the final one's rWw7 is the first. This closes the ring that ClassifyIntervals and
            // GetInterval follow. Intervals with both UWwl and vWwZ set are marked Materialize
            // here, and ClassifyIntervals may change that.
            wxqd.exqx last = arcIntervals.Last();
            foreach (wxqd.exqx interval in arcIntervals)
            {
                if (interval.UWwl != null && interval.vWwZ != null)
                {
                    interval.dWwb = Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize;
                }
                last.rWw7 = interval;
                interval.xWwo = last;
                last = interval;
            }
        }

        /// <summary>
        /// Sorts the extension curve's nodes by parameter, then moves the first non-Junction node
        /// at 0 to the front and the first non-Junction node at 1 to the back. One interval is
        /// added between each pair of neighbours. Junction nodes at 0 or 1 keep their sorted place,
        /// and a single node yields no interval.
        /// </summary>
        private void AddExtensionIntervals(ixqs.dx7z extension, Dictionary<LxAn.xxAf, List<Cx7w.xx7n>> nodes)
        {
            List<Cx7w.xx7n> sorted = nodes[extension.jWwi].OrderBy(n => n.EWwB).ToList();
            var ordered = new List<Cx7w.xx7n>();
            List<Cx7w.xx7n> starts = sorted.Where(n => global::Shared.Numerics.NumberExtensions.IsZero(n.EWwB, 1e-05)
                && n.MWwR != Quaratia.Platform.Drawing.OffsetNodeType.Junction).ToList();
            if (starts.Any())
            {
                sorted.Remove(starts.First());
                ordered.Add(starts.First());
            }
            List<Cx7w.xx7n> ends = sorted.Where(n => global::Shared.Numerics.NumberExtensions.IsOne(n.EWwB, 1e-05)
                && n.MWwR != Quaratia.Platform.Drawing.OffsetNodeType.Junction).ToList();
            if (ends.Any())
            {
                Cx7w.xx7n end = ends.First();
                sorted.Remove(end);
                ordered.AddRange(sorted);
                ordered.Add(end);
            }
            else
            {
                ordered.AddRange(sorted);
            }
            Cx7w.xx7n previous = ordered.First();
            foreach (Cx7w.xx7n node in ordered.Skip(1))
            {
                arcIntervals.Add(new wxqd.exqx(previous, node));
                previous = node;
            }
        }

        /// <summary>
        /// Each curve's pieces are stored at its wWTS. Slots for indices no curve uses stay null.
        /// </summary>
        private void MakePieces(int maxIndex)
        {
            pieces = new List<GxQs.jxAz>[maxIndex + 1];
            foreach (XxAm.OffsetCurve curve in arc)
            {
                pieces[curve.wWTS] = SplitIntoPieces(curve).ToList();
            }
        }

        /// <summary>
        /// Takes each span between consecutive hmn0 values and trims it against every range of the
        /// curve's strip with CutInterval. A span is dropped once it is fully covered, which shows
        /// as a NaN start. Example: the span (0.2, 0.6) becomes (0.2, 0.5) against (0.5, 0.9), and
        /// (0.3, 0.6) against (0.1, 0.3).
        /// </summary>
        private IEnumerable<GxQs.jxAz> SplitIntoPieces(XxAm.OffsetCurve curve)
        {
            List<ValueTypes.ValuePair<double, double>> strip = strips[curve.wWTS];
            double[] splits = curve.hmn0();
            var result = new List<ValueTypes.ValuePair<double, double>>();
            for (int i = 0; i < splits.Length - 1; i++)
            {
                var interval = new ValueTypes.ValuePair<double, double>(splits[i], splits[i + 1]);
                foreach (ValueTypes.ValuePair<double, double> covered in strip)
                {
                    interval = CutInterval(interval, covered);
                    if (global::Shared.Numerics.NumberExtensions.IsNaN(interval.First)) break;
                }
                if (!global::Shared.Numerics.NumberExtensions.IsNaN(interval.First))
                {
                    result.Add(interval);
                }
            }
            return result.Select(piece => new GxQs.jxAz(curve, piece.First, piece.Second));
        }

        /// <summary>
        /// A start strictly inside the covered range moves to the range's end, and an end strictly
        /// inside moves to the range's start. When both are inside, the result is NaN, which
        /// callers treat as removed. Endpoints equal to a range bound count as outside.
        /// </summary>
        private ValueTypes.ValuePair<double, double> CutInterval(ValueTypes.ValuePair<double, double> interval, ValueTypes.ValuePair<double, double> covered)
        {
            bool startCovered = isInStrip(covered, interval.First);
            bool endCovered = isInStrip(covered, interval.Second);
            if (startCovered)
            {
                if (!endCovered)
                {
                    return ValueTypes.ValuePair<double, double>.New(covered.Second, interval.Second);
                }
                return ValueTypes.ValuePair<double, double>.New(double.NaN, double.NaN);
            }
            if (!endCovered)
            {
                return interval;
            }
            return ValueTypes.ValuePair<double, double>.New(interval.First, covered.First);
        }

        /// <summary>
        /// Tests the two curves' pieces pairwise with the hxA0 solver, using halfLineWidth on both.
        /// Each solution gives t.X on thisCurve and t.Y on other. It is kept only when its FmSL
        /// point passes arcIndex.isInside and both parameters lie within their curve's
        /// StartParameter and EndParameter. When the pair yields no crossing, any Inner joint
        /// between the two curves becomes Straight.
        /// </summary>
        internal List<Cx7w.xx7n> CreateIntersection(XxAm.OffsetCurve thisCurve, XxAm.OffsetCurve other)
        {
            GxqA.SegmentJoint thisJoint = joints.FirstOrDefault(_ => (object)_.Previous == thisCurve && (object)_.Next == other);
            GxqA.SegmentJoint otherJoint = joints.FirstOrDefault(_ => (object)_.Previous == other && (object)_.Next == thisCurve);
            var result = new List<Cx7w.xx7n>();
            // margin widens the bounds tests by the full line width plus 0.5. Example:
            // halfLineWidth -2 gives 4.5.
            double margin = Math.Abs(halfLineWidth * 2d) + 0.5;
            var bounds = thisCurve.VCxa();
            if (!bounds.qWMU(other.VCxa(), margin)) return result;

            var list1 = pieces[thisCurve.wWTS];
            var list2 = pieces[other.wWTS];

            int skipIndex1 = -1;
            int skipIndex2 = -1;
            // At a Straight joint from thisCurve to other, the last piece of thisCurve is not
            // paired with the first piece of other. At a Straight joint the other way round, the
            // first piece of thisCurve is not paired with the last piece of other.
            if (thisJoint != null && thisJoint.Kind == Quaratia.Platform.Drawing.Elbow.Straight)
            {
                skipIndex1 = list1.Count - 1;
                skipIndex2 = 0;
            }
            if (otherJoint != null && otherJoint.Kind == Quaratia.Platform.Drawing.Elbow.Straight)
            {
                skipIndex1 = 0;
                skipIndex2 = list2.Count - 1;
            }

            for (int ix_1 = 0; ix_1 < list1.Count; ix_1++)
            {
                var curve1 = list1[ix_1];
                for (int ix_2 = 0; ix_2 < list2.Count; ix_2++)
                {
                    var curve2 = list2[ix_2];
                    if (ix_1 == skipIndex1 && ix_2 == skipIndex2) continue;
                    if (!curve1.tmUH().qWMU(curve2.tmUH(), margin)) continue;
                    var solver = new AxAO.hxA0();
                    solver.DmS2 = thisCurve.nmnt();
                    solver.gmSf = other.nmnt();
                    solver.hmS6 = new ValueTypes.ValuePair<double, double>(curve1.AmY0, curve1.EmYv);
                    solver.FmSr = new ValueTypes.ValuePair<double, double>(curve2.AmY0, curve2.EmYv);
                    solver.imSU = halfLineWidth;
                    solver.SmSY = halfLineWidth;
                    // OmSd receives tolerance 0.0001 and the XmU2 value of the two pieces. Each
                    // Vector2D it yields holds a parameter pair, not a point: X for thisCurve and
                    // Y for other.
                    foreach (global::Geometry.Vector2D t in solver.OmSd(0.0001, curve1.XmU2(curve2)))
                    {
                        global::Geometry.Vector2D endPoint = thisCurve.FmSL(t.X, halfLineWidth);
                        if (!arcIndex.isInside(endPoint)) continue;
                        if (t.X < thisCurve.StartParameter || t.X > thisCurve.EndParameter) continue;
                        if (t.Y < other.StartParameter || t.Y > other.EndParameter) continue;
                        result.Add(
                            new Cx7w.xx7n()
                            {
                                qWws = thisCurve,
                                JWwm = other,
                                oWwW = thisCurve.FmSL(t.X, halfLineWidth),
                                EWwB = t.X,
                                NWwJ = t.Y,
                                UWwu = false,
                                hWwq = false,
                                MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Junction
                            });
                    }
                }
            }

            if (!result.Any())
            {
                if (thisJoint != null && thisJoint.Kind == Quaratia.Platform.Drawing.Elbow.Inner) thisJoint.Kind = Quaratia.Platform.Drawing.Elbow.Straight;
                if (otherJoint != null && otherJoint.Kind == Quaratia.Platform.Drawing.Elbow.Inner) otherJoint.Kind = Quaratia.Platform.Drawing.Elbow.Straight;
            }
            else if (result.Count > 1)
            {
                result = result.OrderBy(_ => _.EWwB).ToList();
                var duplicates = new List<Cx7w.xx7n>();

                Cx7w.xx7n prev = result.First();
                foreach (var item in result.Skip(1))
                {
                    if (global::Shared.Numerics.NumberExtensions.IsNear(prev.EWwB, item.EWwB, 1e-05) && global::Shared.Numerics.NumberExtensions.IsNear(prev.NWwJ, item.NWwJ, 1e-05))
                    {
                        duplicates.Add(prev);
                    }
                    prev = item;
                }

                foreach (var item in duplicates)
                {
                    result.Remove(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Tests each piece of the curve against each extension line, using offset halfLineWidth on
        /// the curve and 0 on the line, over the line's whole range from 0 to 1. The first piece
        /// skips an extension attached before this curve, and the last piece one attached after it;
        /// CreateExtension already recorded those meetings as nodes. Found nodes get hWwq set, with
        /// no inside or parameter filter.
        /// </summary>
        internal List<Cx7w.xx7n> intersectsWithExtensions(XxAm.OffsetCurve item)
        {
            var result = new List<Cx7w.xx7n>();
            var piece = pieces[item.wWTS];
            for (int i = 0; i < piece.Count; i++)
            {
                foreach (var extension in extensions)
                {
                    if ((object)item == extension.oWwx && (i == 0 && extension.PWwa || i == piece.Count - 1 && !extension.PWwa)) continue;
                    var pieceT = piece[i];
                    var curveG = extension.jWwi;
                    var padding = pieceT.tmUH();
                    if (!padding.qWMU(curveG.VCxa(), Math.Abs(halfLineWidth) + 0.5d)) continue;
                    AxAO.hxA0 objectX = new AxAO.hxA0();
                    objectX.DmS2 = item.nmnt();
                    objectX.gmSf = new LxAn.xxAf(curveG.kWTe, curveG.VWT5, 0);
                    objectX.hmS6 = new ValueTypes.ValuePair<double, double>(pieceT.AmY0, pieceT.EmYv);
                    objectX.FmSr = new ValueTypes.ValuePair<double, double>(0, 1.0);
                    objectX.imSU = halfLineWidth;
                    objectX.SmSY = 0.0;
                    foreach (global::Geometry.Vector2D ipoint in objectX.OmSd(0.0001, pieceT.lmUf(curveG)))
                    {
                        var tempVar99 = new Cx7w.xx7n();
                        tempVar99.qWws = item;
                        tempVar99.JWwm = curveG;
                        tempVar99.oWwW = item.FmSL(ipoint.X, halfLineWidth);
                        tempVar99.EWwB = ipoint.X;
                        tempVar99.NWwJ = ipoint.Y;
                        tempVar99.UWwu = false;
                        tempVar99.hWwq = true;
                        tempVar99.MWwR = Quaratia.Platform.Drawing.OffsetNodeType.Junction;
                        result.Add(tempVar99);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Chains arcIntervals into closed loops. Each loop starts at the first interval with kWwC
        /// false not yet visited. From each interval, the walk moves to the interval whose UWwl is
        /// the UWw4 of its vWwZ, or to rWw7 if none matches. An interval without a vWwZ continues
        /// at the first interval on the curve nWTF returns. A loop ends only when the walk reaches
        /// its start again.
        /// </summary>
        private List<List<wxqd.exqx>> GetInterval()
        {
            var result = new List<List<wxqd.exqx>>();
            var topmosts = new List<wxqd.exqx>();
            // Some intervals are marked visited up front, so no loop starts from them, though a
            // walk may still pass through. These are intervals at or before a trimmed
            // StartParameter ending at a node with hWwq set, and intervals at or after a trimmed
            // EndParameter starting at such a node. Extension intervals fail the OffsetCurve cast
            // and are never marked here.
            foreach (wxqd.exqx interval in arcIntervals)
            {
                var curve = interval.lWwG as XxAm.OffsetCurve;
                if (curve != null)
                {
                    if (!global::Shared.Numerics.NumberExtensions.IsZero(curve.StartParameter, 1e-05) && interval.vWwZ != null && interval.vWwZ.hWwq)
                    {
                        if (global::Shared.Numerics.NumberExtensions.IsNear(interval.VWwI, curve.StartParameter, 1e-05) || interval.VWwI < curve.StartParameter)
                        {
                            topmosts.Add(interval);
                        }
                    }
                    if (!global::Shared.Numerics.NumberExtensions.IsOne(curve.EndParameter, 1e-05) && interval.UWwl != null && interval.UWwl.hWwq)
                    {
                        if (global::Shared.Numerics.NumberExtensions.IsNear(interval.EWwE, curve.EndParameter, 1e-05) || interval.EWwE > curve.EndParameter)
                        {
                            topmosts.Add(interval);
                        }
                    }
                }
            }
            foreach (wxqd.exqx item in topmosts) item.sWwD = true;

            while (arcIntervals.Any(_ => !_.sWwD && !_.kWwC))
            {
                wxqd.exqx first = arcIntervals.First(_ => !_.sWwD && !_.kWwC);
                wxqd.exqx previous = null;
                List<wxqd.exqx> intervalList = new List<wxqd.exqx>();
                while ((object)previous != first)
                {
                    if (previous == null) previous = first;
                    var currentJoint = previous.vWwZ;
                    wxqd.exqx next;
                    if (currentJoint == null)
                    {
                        var higherCurve = previous.lWwG.nWTF();
                        next = arcIntervals.First(candidate => (object)candidate.lWwG == (object)higherCurve);
                    }
                    else
                    {
                        var pHigherInterval = arcIntervals.Where(candidate => (object)candidate.UWwl == currentJoint.UWw4).ToList();
                        next = pHigherInterval.Any() ? pHigherInterval.First() : previous.rWw7;
                    }
                    previous.sWwD = true;
                    intervalList.Add(previous);
                    previous = next;
                }
                result.Add(intervalList);
            }

            // The visited marks are cleared, so every sWwD is false on return.
            foreach (wxqd.exqx item in arcIntervals) item.sWwD = false;

            return result;
        }

        /// <summary>
        /// Each Materialize interval with kWwC false is turned into segments by SWwK, at half of
        /// the absolute halfLineWidth with 0.5. They are converted by SWTD and appended as one list
        /// to the caller's arcs, with MmUw set on the last entry. Example: halfLineWidth -2 gives w
        /// = 1. The returned list holds one FillFully outline per loop, then the outlines from
        /// Extension.
        /// </summary>
        internal List<List<Oxq5.Axqg>> FillStrips(List<List<LxAn.xxAf>> arcs)
        {
            var result = new List<List<Oxq5.Axqg>>();
            double w = Math.Abs(halfLineWidth) * 0.5;
            foreach (List<wxqd.exqx> intervalList in intervalLists)
            {
                foreach (wxqd.exqx interval in intervalList)
                {
                    if (interval.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize && !interval.kWwC)
                    {
                        var segmentList = interval.SWwK(w, 0.5);
                        var ss = segmentList.Select(_ => _.SWTD()).ToList();
                        ss.Last().MmUw = true;
                        arcs.Add(ss);
                    }
                }
            }
            foreach (var item in intervalLists)
            {
                FillFully(item, result);
            }
            result.AddRange(Extension());
            return result;
        }

        /// <summary>
        /// Works only on loops containing a Materialize interval with kWwC false. Intervals whose
        /// flag is set (kWwC, or a status other than Materialize) are gathered into groups of
        /// consecutive intervals. Each group is drawn as a closed outline: kWwC intervals forward
        /// from node to node, the others backward from end to start, with joining lines between
        /// them.
        /// </summary>
        private List<List<Oxq5.Axqg>> Extension()
        {
            var v = new List<List<Oxq5.Axqg>>();
            foreach (var intervalList in intervalLists)
            {
                if (intervalList.Any(_ => _.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize && !_.kWwC))
                {
                    var answerMaterializeList = intervalList.Select(_ => _.kWwC || _.dWwb != Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize).ToArray();
                    bool previousMaterialized = false;
                    List<List<wxqd.exqx>> materializedLists = new List<List<wxqd.exqx>>();
                    var materializedList = new List<wxqd.exqx>();
                    // A group ends at the first unflagged interval after flagged ones. The loop is
                    // circular, so when it starts and ends flagged with more than one group, the
                    // first group is appended to the last. Example: flags T, F, T, T give groups
                    // {0} and {2, 3}, which merge into {2, 3, 0}.
                    for (int k = 0; k < intervalList.Count; k++)
                    {
                        var isMaterialized = answerMaterializeList[k];
                        if (isMaterialized) materializedList.Add(intervalList[k]);
                        if (!isMaterialized && previousMaterialized)
                        {
                            materializedLists.Add(materializedList);
                            materializedList = new List<wxqd.exqx>();
                        }
                        previousMaterialized = isMaterialized;
                    }
                    if (materializedList.Any()) materializedLists.Add(materializedList);
                    if (materializedLists.Count > 1 && answerMaterializeList.First() && answerMaterializeList.Last())
                    {
                        var firstList = materializedLists[0];
                        materializedLists.Last().AddRange(firstList);
                        materializedLists.Remove(firstList);
                    }
                    foreach (var list in materializedLists)
                    {
                        var li = new List<Oxq5.Axqg>();
                        // previousKind starts opposite to the first interval's kWwC, so the first
                        // interval always opens a run. Each later change of kWwC starts a new run.
                        bool previousKind = !list.First().kWwC;
                        var runs = new List<List<wxqd.exqx>>();
                        List<wxqd.exqx> run = null;
                        foreach (var interval in list)
                        {
                            if (interval.kWwC != previousKind)
                            {
                                if (run != null) runs.Add(run);
                                run = new List<wxqd.exqx>();
                            }
                            run.Add(interval);
                            previousKind = interval.kWwC;
                        }
                        runs.Add(run);
                        var first = list.First();
                        // lastPoint carries across the runs of one group, so each run is joined to
                        // the end of the one before. It starts as NaN, so nothing is joined ahead
                        // of the first line.
                        var lastPoint = global::Geometry.Vector2D.NaN;
                        if (first.kWwC && first.aWwk())
                        {
                            li.Add(new NxqP.txql(first.xWwo.lWwG.VWT5, first.UWwl.oWwW));
                        }
                        foreach (var bi in runs)
                        {
                            if (bi.First().kWwC)
                            {
                                wxqd.exqx al = null;
                                foreach (var interval in bi)
                                {
                                    // Within a kWwC run, a joining line from lastPoint is added
                                    // unless the interval directly follows the run's previous
                                    // interval through xWwo. These intervals read both UWwl and
                                    // vWwZ, so they need nodes at both ends.
                                    if (!lastPoint.HasNaN() && (object)al != interval.xWwo)
                                    {
                                        li.Add(new NxqP.txql(lastPoint, interval.UWwl.oWwW));
                                    }
                                    lastPoint = interval.vWwZ.oWwW;
                                    li.Add(new NxqP.txql(interval.UWwl.oWwW, lastPoint));
                                    al = interval;
                                }
                            }
                            else
                            {
                                // Other runs are drawn from their last interval back to the first.
                                // Each line goes from the end (vWwZ point or the curve's VWT5) to
                                // the start (UWwl point or the curve's kWTe).
                                for (int j = bi.Count - 1; j >= 0; j--)
                                {
                                    var interval = bi[j];
                                    var start_ = interval.UWwl != null ? interval.UWwl.oWwW : interval.lWwG.kWTe;
                                    var end_ = interval.vWwZ != null ? interval.vWwZ.oWwW : interval.lWwG.VWT5;
                                    if (!lastPoint.HasNaN())
                                    {
                                        li.Add(new NxqP.txql(lastPoint, end_));
                                    }
                                    lastPoint = start_;
                                    li.Add(new NxqP.txql(end_, lastPoint));
                                }
                            }
                        }
                        var last = list.Last();
                        // The leading line (when aWwk holds) and the trailing line (when qWw3
                        // holds) tie a group that starts or ends with a kWwC interval to the
                        // neighbouring curves in the ring.
                        if (last.kWwC && last.qWw3())
                        {
                            li.Add(new NxqP.txql(last.lWwG.VWT5, last.rWw7.lWwG.kWTe));
                        }
                        // A group with more than one line is closed by a line from the last end
                        // back to the first start, when the two differ.
                        if (li.Count > 1)
                        {
                            var A1 = li.First().kWTe;
                            var A2 = li.Last().VWT5;
                            if (A2 != A1) li.Add(new NxqP.txql(A2, A1));
                        }

                        v.Add(li);
                    }
                }
            }
            return v;
        }

        /// <summary>
        /// Draws one outline through every interval with kWwC false whose status is not
        /// Materialize. Each interval follows its curve through RWw1(0d), flattened by Kmnd(0.1).
        /// Straight lines join consecutive intervals and close the last back to the first. Nothing
        /// is added when no such interval exists.
        /// </summary>
        private void FillFully(IEnumerable<wxqd.exqx> intervals, List<List<Oxq5.Axqg>> arcs)
        {
            var insideStrips = intervals.Where(_ => !_.kWwC && _.dWwb != Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize).ToList();
            if (insideStrips.Any())
            {
                var key = new List<Oxq5.Axqg>();
                global::Geometry.Vector2D previousEnd = global::Geometry.Vector2D.NaN;
                global::Geometry.Vector2D firstPoint = global::Geometry.Vector2D.NaN;
                foreach (var item in insideStrips)
                {
                    var stripBegin = item.lWwG.XCxR(item.EWwE);
                    var stripEnd = item.lWwG.XCxR(item.VWwI);
                    global::Geometry.Vector2D startNode = item.UWwl == null ? global::Geometry.Vector2D.NaN : item.UWwl.oWwW;
                    global::Geometry.Vector2D endNode = item.vWwZ == null ? global::Geometry.Vector2D.NaN : item.vWwZ.oWwW;
                    // An interval begins at its UWwl point when that node exists and lies inside
                    // arcIndex, and otherwise at the XCxR point for EWwE. A vWwZ point inside
                    // arcIndex likewise extends the end. Short lines link these node points to the
                    // curve points when they differ.
                    global::Geometry.Vector2D begin = !startNode.HasNaN() && arcIndex.isInside(startNode) ? startNode : stripBegin;
                    if (previousEnd.HasNaN())
                    {
                        firstPoint = begin;
                    }
                    else if (previousEnd != begin)
                    {
                        key.Add(new NxqP.txql(previousEnd, begin));
                    }
                    if (begin != stripBegin)
                    {
                        key.Add(new NxqP.txql(begin, stripBegin));
                    }
                    // The curve part comes from RWw1(0d) rather than from the node points, so the
                    // node lines above bridge any gap to it.
                    LxAn.xxAf centerCurve = item.RWw1(0d);
                    key.AddRange(centerCurve.Kmnd(0.1));
                    previousEnd = stripEnd;
                    if (!endNode.HasNaN() && endNode != stripEnd && arcIndex.isInside(endNode))
                    {
                        key.Add(new NxqP.txql(stripEnd, endNode));
                        previousEnd = endNode;
                    }
                }
                if (!firstPoint.HasNaN() && previousEnd != firstPoint)
                {
                    key.Add(new NxqP.txql(previousEnd, firstPoint));
                }
                arcs.Add(key);
            }
        }

        /// <summary>
        /// Builds one closed outline per loop that has a Materialize interval with kWwC false,
        /// walking the loop's Materialize intervals in order. A kWwC interval becomes a straight
        /// line between its ends; any other goes through SWwK at the absolute halfLineWidth with 0.
        /// Straight lines join consecutive intervals, and the outline is closed back to its first
        /// point. Fill does not depend on FillStrips.
        /// </summary>
        internal List<List<Oxq5.Axqg>> Fill()
        {
            var arcs = new List<List<Oxq5.Axqg>>();
            var lw = Math.Abs(halfLineWidth);
            foreach (var intervalList in intervalLists)
            {
                var vs = intervalList;
                if (vs.Any(_ => _.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize && !_.kWwC))
                {
                    var outline = new List<Oxq5.Axqg>();
                    global::Geometry.Vector2D previous = global::Geometry.Vector2D.NaN;
                    foreach (var interval in intervalList)
                    {
                        if (interval.dWwb == Quaratia.Platform.Drawing.CurveIntervalStatus.Materialize)
                        {
                            global::Geometry.Vector2D start;
                            global::Geometry.Vector2D end;
                            Cx7w.xx7n d = interval.UWwl;
                            {
                                // With no start node, the start is the FmSL point at curve
                                // parameter 0 with halfLineWidth. With no end node, the end is the
                                // FmSL point at parameter 1.
                                if (d == null)
                                {
                                    start = interval.lWwG.FmSL(0, halfLineWidth);
                                }
                                else
                                {
                                    start = d.oWwW;
                                }
                            }
                            Cx7w.xx7n d1 = interval.vWwZ;
                            {
                                if (d1 == null)
                                {
                                    end = interval.lWwG.FmSL(1, halfLineWidth);
                                }
                                else
                                {
                                    end = d1.oWwW;
                                }
                            }
                            if (!previous.HasNaN()) outline.Add(new NxqP.txql(previous, start));
                            if (interval.kWwC)
                            {
                                outline.Add(new NxqP.txql(start, end));
                            }
                            else
                            {
                                outline.AddRange(interval.SWwK(lw, 0));
                            }
                            previous = end;
                        }
                    }
                    if (outline.Any())
                    {
                        // The closing line runs from the last end to the kWTe of the first entry
                        // and is added only when the two differ.
                        var lastP = outline.First().kWTe;
                        if (previous != lastP) outline.Add(new NxqP.txql(previous, lastP));
                        arcs.Add(outline);
                    }
                }
            }
            return arcs;
        }
    }
}
