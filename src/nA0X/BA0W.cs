/*
 * Models a curve offset from a source curve: it copies the source's geometry, adds a side sign,
 * rows of segments and margin rows, and cached clearance segments at both ends. For an offset
 * distance a, UpdateCoveredRange collects the values qVln yields in [0,1] for two polynomials from
 * hAe7 into crossings and sets the span cAWM..tAWq. FindOffsetNodes runs that first, then finds
 * where the offset curve meets itself and labels each meeting a Junction, Flat or NotActive node
 * using those crossings. The row builders cut the curve or its parts into segments, wrap each in a
 * FARw row and point each segment's dAJ1 at an owner curve; the numbering methods then stamp ids
 * on those rows and segments.
 */
#pragma warning disable CS0108
using System;
using System.Collections.Generic;

namespace nA0X {
    public partial class BA0W : CAed.aAet {
        /// <summary>
        /// Sign of the offset side. SFNb negates it, FindOffsetNodes returns an empty list while it
        /// is 0, and IsCloseAt can only pass when sidePolynomial has the opposite sign to it.
        /// </summary>
        internal int side;
        internal CARt.FARw[] segmentRows;
        internal CARt.FARw[] marginRows;
        /// <summary>
        /// Both arrays start as two NaN entries; readonly fixes only the array reference, so its
        /// elements can still be replaced.
        /// </summary>
        internal readonly global::Quaratia.Geometry.Vector2D[] headVectors;
        internal readonly global::Quaratia.Geometry.Vector2D[] tailVectors;
        internal bool isHandled;
        internal bool isExcluded;
        /// <summary>
        /// Written through the out parameter of hAe7 in UpdateCoveredRange and read by IsCloseAt,
        /// so IsCloseAt needs UpdateCoveredRange to have run first.
        /// </summary>
        private global::Algebra.Polynomial sidePolynomial;
        /// <summary>
        /// Sorted values from both polynomials in [0,1], set by UpdateCoveredRange; IsAnySpanClose
        /// and AreAllSpansClose split parameter spans at them.
        /// </summary>
        private System.Collections.Generic.List<double> crossings;
        /// <summary>
        /// Start and end of the covered span (cAWM, tAWq), reset to 0 and 1 by each
        /// UpdateCoveredRange call and read through an owner by BuildSplitSegmentRows.
        /// </summary>
        public double cAWM;
        public double tAWq;
        /// <summary>
        /// Computed on first read and then cached; nothing in this class clears them.
        /// </summary>
        private hAJm.XAJd startClearance;
        private hAJm.XAJd endClearance;
        internal CAed.aAet[] parts;

        internal hAJm.XAJd StartClearance {
            get {
                if (startClearance != null) return startClearance;
                // Needs at least one margin row with a uAR8 entry, otherwise indexing throws.
                double width = marginRows[0].uAR8[0];
                double distToStart = 0.1;
                global::Quaratia.Geometry.Vector2D tang = iFNH(0d);

                // Steps forward by 0.1 while cAZP holds for the start point, the probe point and
                // the width, and the tangent there still points the same way as the start tangent
                // (positive dot product); the first failing probe or 1 ends the walk.
                while (eAZd.PAZt.cAZP(mAJg, hFNj(distToStart), width) && distToStart < 1d && tang * iFNH(distToStart) > 0d) {
                    distToStart += 0.1;
                }

                // The clearance runs from the start point to the last probe reached, e.g. if cAZP
                // fails at the first probe the segment ends at parameter 0.1.
                startClearance = new hAJm.XAJd(mAJg, hFNj(distToStart));
                return startClearance;
            }
        }

        internal hAJm.XAJd EndClearance {
            get {
                if (endClearance == null) {
                    double width = marginRows[0].uAR8[0];
                    double distToEnd = 0.9;
                    global::Quaratia.Geometry.Vector2D tang = iFNH(1d);
                    // Mirror of StartClearance: walks back from 0.9 in steps of 0.1 toward 0,
                    // comparing tangents against the end tangent.
                    while (eAZd.PAZt.cAZP(SAJr, hFNj(distToEnd), width) && distToEnd > 0d && tang * iFNH(distToEnd) > 0d) {
                        distToEnd -= 0.1;
                    }
                    endClearance = new hAJm.XAJd(hFNj(distToEnd), SAJr);
                }
                return endClearance;
            }
        }

        /// <summary>
        /// Reads dAJ1 on every non-null segment in the first HARz slots of each margin and segment
        /// row, only to run that getter; the values are discarded and null row arrays are skipped.
        /// </summary>
        internal void TouchSegmentOwners() {
            if (marginRows != null) {
                for (int i = 0; i < marginRows.Length; i++) {
                    var margin = marginRows[i];
                    for (int j = 0; j < margin.HARz; j++) {
                        var segment = margin.tEVLAREL[j];
                        if (segment != null) _ = segment.dAJ1;
                    }
                }
            }
            if (segmentRows != null) {
                for (int i = 0; i < segmentRows.Length; i++) {
                    var margin = segmentRows[i];
                    for (int j = 0; j < margin.HARz; j++) {
                        var segment = margin.tEVLAREL[j];
                        if (segment != null) _ = segment.dAJ1;
                    }
                }
            }
        }


        /// <summary>
        /// Copies the source curve's fields but leaves LA0w and WA0t null; side stays 0 and parts
        /// and both row arrays stay null until set.
        /// </summary>
        internal    BA0W(CAed.aAet curve) {
            // Runs before any field is set.
            dLvA.DLvO.MTTr();
            global::Quaratia.Geometry.Vector2D[] dAPEArray = new global::Quaratia.Geometry.Vector2D[2];
            dAPEArray[0] = global::Quaratia.Geometry.Vector2D.NaN;
            dAPEArray[1] = global::Quaratia.Geometry.Vector2D.NaN;
            headVectors = dAPEArray;
            global::Quaratia.Geometry.Vector2D[] dAPEArray2 = new global::Quaratia.Geometry.Vector2D[2];
            dAPEArray2[0] = global::Quaratia.Geometry.Vector2D.NaN;
            dAPEArray2[1] = global::Quaratia.Geometry.Vector2D.NaN;
            tailVectors = dAPEArray2;
            vAJI = curve.vAJI;
            SAJr = curve.SAJr;
            yA0G = curve.yA0G;
            WA0E = curve.WA0E;
            mAJg = curve.mAJg;
            LA0w = null;
            WA0t = null;
            YAJV = curve.YAJV;
            UA0e = curve.UA0e;
        }


        internal    System.Collections.Generic.IEnumerable<CARt.FARw> MarginRowsAt(int index) {
            // Keeps only the margin rows whose slot index holds a segment.
            return eVaz.mVap.CVkx<CARt.FARw>(marginRows, x => x.tEVLAREL[index] != null);
        }


        internal    System.Collections.Generic.IEnumerable<CARt.FARw> SegmentRowsAt(int index) {
            return eVaz.mVap.CVkx<CARt.FARw>(segmentRows, x => x.tEVLAREL[index] != null);
        }


        /// <summary>
        /// showNothingLine picks margin rows, otherwise segment rows; from each row with a segment
        /// in that slot it adds the segment and, when present, its paired dAR5 segment.
        /// </summary>
        internal    System.Collections.Generic.List<global::PathGeometry.PathSegment> CollectSegments(bool showNothingLine, int index) {
            System.Collections.Generic.List<global::PathGeometry.PathSegment> result = new System.Collections.Generic.List<global::PathGeometry.PathSegment>();
            System.Collections.Generic.IEnumerable<CARt.FARw> enumerable;
            if (!showNothingLine) enumerable = SegmentRowsAt(index);
            else enumerable = MarginRowsAt(index);
            foreach (CARt.FARw i in enumerable) {
                result.Add(i.tEVLAREL[index]);
                if (i.dAR5[index] != null) result.Add(i.dAR5[index]);
            }
            eVaz.mVap.yV7Q(result);
            return result;
        }

        public override iA8Z.nA8X SFNb() {
            // The copy gets only what the constructor copies from the base result, with the side
            // flipped: 1 becomes -1, while 0 stays 0.
            BA0W bA0W = new BA0W((CAed.aAet) base.SFNb());
            bA0W.side = -side;
            return bA0W;
        }


        internal    static void NumberMarginRows(System.Collections.Generic.IEnumerable<BA0W> curves) {
            int id = 0;
            // Numbers margin rows across all given curves in one sequence, e.g. curves with 2 and
            // 3 rows get ids 0–1 and 2–4.
            foreach (CARt.FARw x in eVaz.mVap.mVkR<BA0W, CARt.FARw>(curves, curve => curve.marginRows, false)) {
                x.gAR2 = id;
                id++;
            }
        }


        internal    void NumberOwnMarginRows() {
            // Own margin rows get -1, -2, …, so they never share an id with the non-negative ids
            // from NumberMarginRows.
            int id = -1;
            CARt.FARw[] rows = marginRows;
            for (int i = 0; i < rows.Length; i++) {
                AssignMarginRowId(rows[i], id);
                id--;
            }
        }


        internal    void NumberSegmentRows() {
            int id = 0;
            CARt.FARw[] rows = segmentRows;
            for (int i = 0; i < rows.Length; i++) {
                // Needs segmentRows to be built first; the id goes to each row's jA6x segment.
                rows[i].jA6x.SegmentIndex = id;
                id++;
            }
        }


        /// <summary>
        /// The first slot's segment is marked Marked false and its paired dAR5 segment true, both
        /// carrying the row id.
        /// </summary>
        private static void AssignMarginRowId(CARt.FARw row, int id) {
            // Only slot 0 is stamped; an empty slot or dAR5 entry is skipped.
            row.gAR2 = id;
            if (row.tEVLAREL[0] != null) {
                row.tEVLAREL[0].SegmentIndex = id;
                row.tEVLAREL[0].Marked = false;
            }
            if (row.dAR5[0] != null) {
                row.dAR5[0].SegmentIndex = id;
                row.dAR5[0].Marked = true;
            }
        }


        internal    System.Collections.Generic.List<EdgeOverlaps.EdgeOverlap> FindOffsetNodes(double a) {
            System.Collections.Generic.List<EdgeOverlaps.EdgeOverlap> result = new System.Collections.Generic.List<EdgeOverlaps.EdgeOverlap>();
            // With no side there are no offset nodes to report.
            if (side == 0) {
                return result;
            }
            // Must come first: IsAnySpanClose below reads the crossings this sets.
            UpdateCoveredRange(a);
            System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> inters = FindSelfIntersections(a);
            if (!eVaz.mVap.yV7Q<global::Quaratia.Geometry.Vector2D>(inters)) {
                return result;
            }
            // With several meetings, each meeting's X and Y parameters become two keyed entries;
            // the list is ordered by that key, and a meeting whose two entries end up next to each
            // other has no other meeting's parameter between them.
            if (inters.Count > 1) {
                System.Collections.Generic.List<ValueTypes.ValuePair<int, bool>> del1 = 
                    new System.Collections.Generic.List<ValueTypes.ValuePair<int, bool>>();
                for (int j = 0; j < inters.Count; j++) {
                    del1.Add(new ValueTypes.ValuePair<int, bool>(j, true));
                    del1.Add(new ValueTypes.ValuePair<int, bool>(j, false));
                }
                System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> listCopy = inters;
                // Example: meetings (0.2, 0.8) and (0.4, 0.6) order as 0.2(0), 0.4(1), 0.6(1),
                // 0.8(0), so only meeting 1 is adjacent and goes to del2.
                del1 = eVaz.mVap.lVD1<ValueTypes.ValuePair<int, bool>>(eVaz.mVap.vV7r<ValueTypes.ValuePair<int, bool>, double>(del1, pair => pair.Second ? listCopy[pair.First].X : 
listCopy[pair.First].Y));
                int id = -1;
                System.Collections.Generic.List<int> del2 = new System.Collections.Generic.List<int>();
                // An index repeats only when its two entries are consecutive, so each index enters
                // del2 at most once.
                foreach (var pair2 in del1) {
                    if (id == pair2.First) del2.Add(pair2.First);
                    id = pair2.First;
                }
                System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> inters1 = new System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D>();
                for (int k = 0; k < inters.Count; k++) {
                    global::Quaratia.Geometry.Vector2D iPosition = inters[k];
                    // Meetings that enclose another become Junction nodes; the adjacent ones are
                    // kept for the classification below, so in the example meeting 0 is a Junction
                    // and meeting 1 is classified.
                    if (!del2.Contains(k)) {
                        result.Add(new EdgeOverlaps.EdgeOverlap() {
                            Curve = this, OtherCurve = this, Point = HAef(iPosition.X, a), 
                            Parameter = iPosition.X, OtherParameter = iPosition.Y, 
                            NodeType = Quaratia.Platform.Drawing.OffsetNodeType.Junction
                        });
                    }
                    else inters1.Add(iPosition);
                }
                inters = inters1;
            }
            // A single meeting skips the junction step and is always classified here.
            foreach (var pos in inters) {
                double lower;
                double higher;
                // The parameters are ordered because X need not be below Y.
                global::Utilities.Numerics.NumericExtensions.Order(pos.X, pos.Y, out lower, out higher);
                // NotActive when some span between the two parameters is within |a| on the wrong
                // side, otherwise Flat.
                result.Add(new EdgeOverlaps.EdgeOverlap() {
                    Curve = this, OtherCurve = this, Point = HAef(pos.X, a), 
                    Parameter = pos.X, OtherParameter = pos.Y, NodeType = (IsAnySpanClose(lower, higher, Math.Abs(a)) 
                                                        ? Quaratia.Platform.Drawing.OffsetNodeType.NotActive 
                                                        : Quaratia.Platform.Drawing.OffsetNodeType.Flat) 
                });
            }
            return result;
        }


        internal    void UpdateCoveredRange(double a) {
            // hAe7 also returns the side polynomial, kept in the field for later IsCloseAt calls.
            global::Algebra.Polynomial offsetPolynomial = hAe7(a, out sidePolynomial);
            // An end counts as covered when the offset polynomial is positive there and the side
            // polynomial's sign agrees with a's; for a = 0 that needs the side polynomial at or
            // below 0.
            bool startCovered = offsetPolynomial.Evaluate(0d) > 0d && (sidePolynomial.Evaluate(0d) > 0d == a > 0d);
            bool endCovered = offsetPolynomial.Evaluate(1d) > 0d && (sidePolynomial.Evaluate(1d) > 0d == a > 0d);
            sVle.qVln offsetRoots = new sVle.qVln(offsetPolynomial, 1E-05);
            offsetRoots.SetVisibleRange(0.0, 1.0);
            offsetRoots.yVlW();
            sVle.qVln sideRoots = new sVle.qVln(sidePolynomial, 1E-05);
            sideRoots.SetVisibleRange(0.0, 1.0);
            sideRoots.yVlW();
            // Values from both polynomials are merged and sorted into one list.
            System.Collections.Generic.List<double> roots = eVaz.mVap.lVD1<double>(offsetRoots.VisibleValues());
            roots.AddRange(sideRoots.VisibleValues());
            roots.Sort();
            crossings = roots;
            // Default span is the whole curve, 0 to 1.
            cAWM = 0d;
            tAWq = 1d;
            if (!eVaz.mVap.yV7Q<double>(crossings)) {
                // With no crossings and both ends covered the span is inverted to 1..0; with at
                // most one end covered it stays 0..1.
                if (startCovered & endCovered) {
                    cAWM = 1d;
                    tAWq = 0d;
                }
                return;
            }
            if (startCovered) {
                // A covered start moves cAWM to a value picked from crossings by gVCS.
                cAWM = eVaz.mVap.gVCS(crossings);
                if (!global::Utilities.Numerics.NumericExtensions.IsZero(cAWM, 1E-05)) {
                    global::Quaratia.Geometry.Vector2D startOffset = mAJg - HAef(cAWM, a);
                    startOffset.LengthSquared();
                }
            }
            // An uncovered end leaves tAWq at 1.
            if (!endCovered) return;
            tAWq = eVaz.mVap.rVCP(crossings);
            if (!global::Utilities.Numerics.NumericExtensions.IsOne(tAWq, 1E-05)) {
                global::Quaratia.Geometry.Vector2D endOffset = SAJr - HAef(tAWq, a);
                endOffset.LengthSquared();
            }
        }


        internal    bool IsAnySpanClose(double lowerIntersect, double higherIntersect, double distance) {
            // Example: bounds 0.2 and 0.8 with a crossing at 0.5 test the midpoints 0.35 and 0.65;
            // crossings on the bounds themselves are excluded.
            System.Collections.Generic.List<double> roots = eVaz.mVap.lVD1<double>(eVaz.mVap.CVkx<double>(crossings, x => x > lowerIntersect && x < higherIntersect));
            roots.Sort();
            double previous = lowerIntersect;
            foreach (double root in roots) {
                double middle = (previous + root) / 2d;
                if (IsCloseAt(distance, middle)) return true;
                previous = root;
            }
            return IsCloseAt(distance, (previous + higherIntersect) / 2d);
        }


        private bool IsCloseAt(double distance, double t) {
            // Fails when the side polynomial has the same sign as side, or side is 0, or the
            // product is NaN; only then is AA0N compared with the distance.
            if (!(sidePolynomial.Evaluate(t) * side < 0d)) return false;
            return AA0N(t) < distance;
        }


        internal    bool AreAllSpansClose(double lowerIntersect, double higherIntersect, double offset) {
            double distance = Math.Abs(offset);
            System.Collections.Generic.List<double> roots = eVaz.mVap.lVD1<double>(eVaz.mVap.CVkx<double>(crossings, x => x > lowerIntersect && x < higherIntersect));
            roots.Sort();
            double previous = lowerIntersect;
            foreach (double root in roots) {
                double middle = (previous + root) / 2d;
                // Each sub-span's midpoint must be close by IsCloseAt or by a neighbouring part;
                // the first midpoint failing both returns false.
                if (!IsCloseAt(distance, middle) && !IsNearNeighbourPart(middle, offset)) return false;
                previous = root;
            }
            double last = (previous + higherIntersect) / 2d;
            if (IsCloseAt(distance, last)) return true;
            // IsCloseAt gets the absolute distance, while the neighbour test gets the signed
            // offset.
            return IsNearNeighbourPart(last, offset);
        }


        internal    bool IsNearNeighbourPart(double t, double offset) {
            global::Quaratia.Geometry.Vector2D point = HAef(t, offset);
            // Distances from IAeu are compared against the offset squared.
            double limit = offset * offset;
            System.Collections.Generic.List<YAWH.vAW9> pieces = xAeZ();
            int first = -1;
            int last = 0;
            int index = 0;
            foreach (YAWH.vAW9 piece in pieces) {
                double end = piece.RAWk;
                double start = piece.UAWa;
                // A piece contains t when t is within 1e-5 of either end or strictly inside; first
                // and last record the first and last such pieces.
                if (global::Utilities.Numerics.NumericExtensions.IsNear(t, start, 1E-05) || global::Utilities.Numerics.NumericExtensions.IsNear(t, end, 1E-05) || (start < t && end > t)) {
                    last = index;
                    if (first == -1) first = index;
                }
                index++;
            }
            double distance;
            // When t is not in the first piece, the curve before the containing piece's start is
            // searched.
            if (first != 0) {
                IAeu(point, 1d, 1d, out distance, 1E-05, 0d, pieces[first].UAWa);
                // A distance near the limit does not count, so a point at the offset distance
                // within 1e-5 is not near.
                if (distance < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(distance, limit, 1E-05)) return true;
            }
            // After the final piece there is nothing left to search.
            if (last == pieces.Count - 1) return false;
            // The later search starts at the end of the first containing piece and runs to 1.
            IAeu(point, 1d, 1d, out distance, 1E-05, pieces[first].RAWk, 1d);
            return distance < limit && !global::Utilities.Numerics.NumericExtensions.IsNear(distance, limit, 1E-05);
        }


        private System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> FindSelfIntersections(double a) {
            System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> result = new System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D>();
            System.Collections.Generic.List<YAWH.vAW9> pieces = xAeZ();
            // Each unordered pair of pieces is tested once (j < i).
            for (int i = 0; i < pieces.Count; i++) {
                YAWH.vAW9 piece = pieces[i];
                for (int j = 0; j < i; j++) {
                    YAWH.vAW9 other = pieces[j];
                    double from = piece.UAWa;
                    double to = other.RAWk;
                    // Neighbouring pieces share an end, so 0.001 is cut off each side of that
                    // joint to keep it from being reported; pieces [0,0.5] and [0.5,1] become
                    // [0.501,1] against [0,0.499].
                    if (i == j + 1) {
                        from += 0.001;
                        to -= 0.001;
                    }
                    global::CurveGeometry.CurveIntersector solver = new global::CurveGeometry.CurveIntersector();
                    solver.FirstCurve = FAee();
                    solver.SecondCurve = FAee();
                    solver.FirstRange = new ValueTypes.ValuePair<double, double>(from, piece.RAWk);
                    solver.SecondRange = new ValueTypes.ValuePair<double, double>(other.UAWa, to);
                    solver.FirstParameter = a;
                    solver.SecondParameter = a;
                    // Each hit holds the parameter in piece i's range as X and in piece j's as Y,
                    // both on the curve offset by a.
                    System.Collections.Generic.List<global::Quaratia.Geometry.Vector2D> hits = solver.FindIntersections(0.0001, piece.XAWB(other));
                    // Hits containing NaN are dropped.
                    result.AddRange(eVaz.mVap.lVD1<global::Quaratia.Geometry.Vector2D>(eVaz.mVap.CVkx<global::Quaratia.Geometry.Vector2D>(hits, pair => !pair.HasNaN)));
                }
            }
            return result;
        }


        internal    bool AllPartsConstrained(double a) {
            System.Collections.Generic.List<YAWH.vAW9> pieces = xAeZ();
            int count = pieces.Count;
            // A curve of zero or one piece is never reported as constrained.
            if (count <= 1) return false;
            double limit = a * a;
            for (int i = 0; i < count; i++) {
                double start = pieces[i].UAWa;
                double end = pieces[i].RAWk;
                double middle = (start + end) * 0.5;
                global::Quaratia.Geometry.Vector2D point = HAef(middle, a);
                bool clearBefore = true;
                bool clearAfter = true;
                double distance;
                // Pieces starting at 0 have nothing before them, so clearBefore stays true;
                // likewise clearAfter for pieces ending at 1.
                if (start > 0d && !global::Utilities.Numerics.NumericExtensions.IsZero(start, 1E-05)) {
                    IAeu(point, 1d, 1d, out distance, 1E-05, 0d, start);
                    clearBefore = limit < distance && !global::Utilities.Numerics.NumericExtensions.IsNear(limit, distance, 1E-05);
                }
                if (end < 1d && !global::Utilities.Numerics.NumericExtensions.IsOne(end, 1E-05)) {
                    IAeu(point, 1d, 1d, out distance, 1E-05, end, 1d);
                    clearAfter = limit < distance && !global::Utilities.Numerics.NumericExtensions.IsNear(limit, distance, 1E-05);
                }
                // One piece whose midpoint is clear of the rest of the curve on both sides is
                // enough to return false; true means every midpoint is within the limit of another
                // part.
                if (clearBefore & clearAfter) return false;
            }
            return true;
        }


        internal    void BuildSegmentRows(BA0W owner, int numberOfMargins) {
            System.Collections.Generic.List<global::PathGeometry.PathSegment> segments;
            if (parts != null) {
                segments = new System.Collections.Generic.List<global::PathGeometry.PathSegment>();
                foreach (CAed.aAet part in parts) {
                    segments.AddRange(part.XA0L(0.1));
                }
            }
            else segments = eVaz.mVap.lVD1<global::PathGeometry.PathSegment>(XA0L(0.1));
            // Each segment becomes one row with numberOfMargins margin slots, in the order the
            // segments came.
            segmentRows = eVaz.mVap.eVCO<CARt.FARw>(eVaz.mVap.Select<global::PathGeometry.PathSegment, CARt.FARw>(segments, x => new CARt.FARw(x, numberOfMargins)));
            foreach (global::PathGeometry.PathSegment segment in segments) {
                // owner may be another curve; its dAJ1 link lets TouchSegmentOwners reach it
                // later.
                segment.dAJ1 = owner;
            }
        }


        internal    void BuildSplitSegmentRows(BA0W owner, int numberOfMargins) {
            System.Collections.Generic.List<ValueTypes.ValuePair<global::PathGeometry.PathSegment, global::Quaratia.Geometry.Vector2D>> pieces;
            // Without parts only the owner's covered span cAWM..tAWq is split, so the owner needs
            // UpdateCoveredRange run first; each segment's paired vector is passed to its row.
            if (parts != null) {
                pieces = new System.Collections.Generic.List<ValueTypes.ValuePair<global::PathGeometry.PathSegment, global::Quaratia.Geometry.Vector2D>>();
                foreach (CAed.aAet part in parts) {
                    pieces.AddRange(part.nA0F(0.1));
                }
            }
            else pieces = eVaz.mVap.lVD1<ValueTypes.ValuePair<global::PathGeometry.PathSegment, global::Quaratia.Geometry.Vector2D>>(SA0A(owner.cAWM, owner.tAWq).nA0F(0.1));
            segmentRows = eVaz.mVap.eVCO<CARt.FARw>(eVaz.mVap.Select<ValueTypes.ValuePair<global::PathGeometry.PathSegment, global::Quaratia.Geometry.Vector2D>, CARt.FARw>(pieces, x => new CARt.FARw(x.First, numberOfMargins, x.Second)));
            foreach (ValueTypes.ValuePair<global::PathGeometry.PathSegment, global::Quaratia.Geometry.Vector2D> piece in pieces) {
                piece.First.dAJ1 = owner;
            }
        }
    }
}
