/*
 * Keeps a pool of point handles in ncXq in step with a shape's path segments, and supports
 * selection, insertion, deletion and rounding or sharpening on those handles. tc0p places the
 * sizing-transformed path points onto handles in order, reusing pooled handles by index and
 * passing every leftover handle to NV3g. Every query starts from ActivePoints, the filtered view
 * of ncXq, so segment lookups, neighbour walks and selection all see the same subset in the same
 * order. Deletion and per-point edits run inside a scope taken from a point's EVY5(true) before
 * the follow-up calls.
 */
namespace sc0H
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Objects;

    public partial class Yc09 : dctP.uct6
    {
        /// <summary>
        /// Handles are filled with one running offset across segments. For example, with segments
        /// of 3 and 4 points, handles 0 to 2 take segment 0, handles 3 to 6 take segment 1, and
        /// handles from 7 on get NV3g.
        /// </summary>
        public void tc0p(bool okToSwitch = false)
        {
            // gcXr is stored before either early return, so it is updated even when no handles are
            // placed.
            gcXr = QcWJ.SizingRect;
            if (okToSwitch && Bcum.mcud.ucuQ(Editor.McTM()))
            {
                return;
            }

            if (!Bcum.mcud.mcuo(Editor.McTM()))
            {
                return;
            }

            global::Geometry.Matrix sizing = QcWJ.SizingRect.VFcL();
            int segmentIndex = 0;
            int usedHandles = 0;
            foreach (List<zAia.PathAdjuster> segmentPoints in QcWJ.UypO(0d))
            {
                List<zAia.PathAdjuster> placedPoints = CA2X.YA2W.VA2z(sizing, segmentPoints);
                for (int i = 0; i < placedPoints.Count; i++)
                {
                    // GetHandle creates a handle when the pool is too short, so the pool grows to
                    // fit the largest path seen.
                    GetHandle(i + usedHandles).yV3r(placedPoints[i], segmentIndex);
                }

                segmentIndex++;
                // The offset advances by the source point count, which is what later positions and
                // the NV3g cut-off use.
                usedHandles += segmentPoints.Count;
            }

            for (int k = usedHandles; k < ncXq.Count; k++)
            {
                ncXq[k].NV3g();
            }
        }

        /// <summary>
        /// Returns the pooled handle at the index when that lookup gives a non-null result, and
        /// otherwise falls back to sc02.
        /// </summary>
        private PV3x GetHandle(int index)
        {
            PV3x handle = eVaz.mVap.OVRH<PV3x>(ncXq, index);
            if (handle != null)
            {
                return handle;
            }

            return sc02();
        }

        /// <summary>
        /// Reads entries 0 to 4 of points: 1 to 3 build the new point, and 0 and 4 go to its
        /// neighbours unless entry 0 has NaN. position.First is the segment and position.Second is
        /// the index of the existing point the new one goes before.
        /// </summary>
        private void InsertPoint(global::Quaratia.Geometry.Vector2D[] points, ValueTypes.ValuePair<int, int> position)
        {
            zAia.PathAdjuster newPoint = new zAia.PathAdjuster(points[2], points[1], points[3], true);
            // Asking for the index just past the active count picks the next unused pooled handle,
            // or a new one.
            PV3x handle = GetHandle(eVaz.mVap.Count(ActivePoints));
            handle.Visible = true;
            handle.yV3r(newPoint, position.First);
            // The handle is taken out of ncXq before the anchor's index is looked up, so that
            // index is not shifted by the new handle.
            ncXq.Remove(handle);
            PV3x anchor = GetSegmentPoints(position.First)[position.Second];
            int index = ncXq.IndexOf(anchor);
            ncXq.Insert(index, handle);
            if (!points[0].HasNaN)
            {
                List<PV3x> segmentPoints = GetSegmentPoints(handle.xV3t);
                PreviousIn(handle, segmentPoints).cV3F(points[0]);
                NextIn(handle, segmentPoints).vV3L(points[4]);
            }

            // Selection moves to the new handle alone before OcWd(true) runs.
            SelectPoint(handle, false);
            OcWd(true);
        }

        /// <summary>
        /// The filter delegate is created once in vp.fsu and reused, and the points come back in
        /// ncXq order.
        /// </summary>
        internal IEnumerable<PV3x> ActivePoints
        {
            get
            {
                if (vp.fsu == null)
                {
                    vp.fsu = new LVaf.gVah<PV3x, bool>(vp.fst.ftg);
                }

                return eVaz.mVap.CVkx<PV3x>(ncXq, vp.fsu);
            }
        }

        /// <summary>
        /// Builds a new list on each call, so callers can index it and later changes to ncXq do not
        /// alter a list already returned.
        /// </summary>
        internal List<PV3x> GetSegmentPoints(int segmentIndex)
        {
            vq context = new vq();
            context.loop = segmentIndex;
            return eVaz.mVap.lVD1<PV3x>(eVaz.mVap.CVkx<PV3x>(ActivePoints, new LVaf.gVah<PV3x, bool>(context.fts)));
        }

        private PV3x FirstPointOfSegment(int segmentIndex = 0)
        {
            return eVaz.mVap.First<PV3x>(GetSegmentPoints(segmentIndex));
        }

        private PV3x LastPointOfSegment(int segmentIndex = 0)
        {
            return eVaz.mVap.Last<PV3x>(GetSegmentPoints(segmentIndex));
        }

        /// <summary>
        /// The first handle gets vV3I(false) and the rest vV3I(true). All of them are then moved to
        /// the end of ncXq in reverse, so [a, b, c] ends the list as c, b, a.
        /// </summary>
        private void AppendInReverse(List<PV3x> handles)
        {
            bool isFirst = true;
            foreach (PV3x handle in handles)
            {
                handle.vV3I(!isFirst);
                ncXq.Remove(handle);
                isFirst = false;
            }

            for (int i = handles.Count - 1; i >= 0; i--)
            {
                ncXq.Add(handles[i]);
            }
        }

        /// <summary>
        /// Counts the groups formed over active points by the int key selector cached in vp.fsv.
        /// </summary>
        internal int SegmentCount
        {
            get
            {
                if (vp.fsv == null)
                {
                    vp.fsv = new LVaf.gVah<PV3x, int>(vp.fst.fth);
                }

                return eVaz.mVap.Count(eVaz.mVap.RV7y<PV3x, int>(ActivePoints, vp.fsv));
            }
        }

        internal IEnumerable<PV3x> SelectedPoints
        {
            get
            {
                if (vp.fsw == null)
                {
                    vp.fsw = new LVaf.gVah<PV3x, bool>(vp.fst.fti);
                }

                return eVaz.mVap.CVkx<PV3x>(ActivePoints, vp.fsw);
            }
        }

        internal IEnumerable<PV3x> MarkedPoints
        {
            get
            {
                if (vp.fsx == null)
                {
                    vp.fsx = new LVaf.gVah<PV3x, bool>(vp.fst.ftj);
                }

                return eVaz.mVap.CVkx<PV3x>(ActivePoints, vp.fsx);
            }
        }

        private PV3x FirstSelectedPoint
        {
            get
            {
                return eVaz.mVap.First<PV3x>(SelectedPoints);
            }
        }

        /// <summary>
        /// Uses the xV3t of the first selected point, and falls back to 0 when nothing is selected.
        /// </summary>
        private int SelectedSegmentIndex
        {
            get
            {
                if (eVaz.mVap.yV7Q<PV3x>(SelectedPoints))
                {
                    return FirstSelectedPoint.xV3t;
                }

                return 0;
            }
        }

        private PV3x NextPoint(PV3x point)
        {
            return NextIn(point, eVaz.mVap.lVD1<PV3x>(ActivePoints));
        }

        private PV3x PreviousPoint(PV3x point)
        {
            return PreviousIn(point, eVaz.mVap.lVD1<PV3x>(ActivePoints));
        }

        private PV3x NextPointInSegment(PV3x point)
        {
            List<PV3x> segmentPoints = GetSegmentPoints(point.xV3t);
            return NextIn(point, segmentPoints);
        }

        /// <summary>
        /// Takes object but casts to PV3x, so a point of another type throws here. The step is
        /// delegated to IncrementWrap with the list count as its bound, so the segment is walked as
        /// a ring.
        /// </summary>
        private static PV3x NextIn(object point, List<PV3x> handles)
        {
            int index = handles.IndexOf((PV3x)point);
            global::Utilities.Numerics.NumericExtensions.IncrementWrap(handles.Count, ref index);
            return handles[index];
        }

        private PV3x PreviousPointInSegment(PV3x point)
        {
            List<PV3x> segmentPoints = GetSegmentPoints(point.xV3t);
            return PreviousIn(point, segmentPoints);
        }

        /// <summary>
        /// The mirror of NextIn, using DecrementWrap with the same bound.
        /// </summary>
        private static PV3x PreviousIn(object point, List<PV3x> handles)
        {
            int index = handles.IndexOf((PV3x)point);
            global::Utilities.Numerics.NumericExtensions.DecrementWrap(handles.Count, ref index);
            return handles[index];
        }

        /// <summary>
        /// Clears the point's own flag and those on xV3E and jV3w, and drops the pending point in
        /// NcXL, so ReselectPendingPoint has nothing to restore afterwards.
        /// </summary>
        internal void ClearSelection()
        {
            foreach (PV3x point in ActivePoints)
            {
                point.Selected = false;
                point.xV3E.Selected = false;
                point.jV3w.Selected = false;
            }

            NcXL = null;
        }

        /// <summary>
        /// When addToSelection is false, the earlier selection is cleared first. Points the rect
        /// predicate rejects keep their state only when adding.
        /// </summary>
        internal void SelectPointsIn(global::Geometry.Rect rect, bool addToSelection)
        {
            vr context = new vr();
            context.rect = rect;
            if (!addToSelection)
            {
                ClearSelection();
            }

            if (context.ftt == null)
            {
                context.ftt = new LVaf.gVah<PV3x, bool>(context.ftu);
            }

            foreach (PV3x point in eVaz.mVap.CVkx<PV3x>(ActivePoints, context.ftt))
            {
                point.Selected = true;
            }

            Fct4().ycdZ();
        }

        /// <summary>
        /// Does nothing unless CcWS() is true. Otherwise every point inside the shape's bounding
        /// rect is added to the current selection.
        /// </summary>
        public void hcWq()
        {
            if (!CcWS())
            {
                return;
            }

            SelectPointsIn(QcWJ.BoundingRect, true);
        }

        internal void SelectFirstPoint(int segmentIndex = 0)
        {
            SelectPoint(FirstPointOfSegment(segmentIndex), false);
        }

        internal void SelectLastPoint(int segmentIndex = 0)
        {
            SelectPoint(LastPointOfSegment(segmentIndex), false);
        }

        /// <summary>
        /// NcXL is cleared even when adding to the selection, so a pending point is never restored
        /// after an explicit pick.
        /// </summary>
        internal void SelectPoint(PV3x point, bool addToSelection = false)
        {
            NcXL = null;
            if (!addToSelection)
            {
                ClearSelection();
            }

            point.Selected = true;
            Fct4().ycdZ();
        }

        /// <summary>
        /// SelectedSegmentIndex is read before and after the delete. If the delete leaves nothing
        /// selected, the second read falls back to segment 0.
        /// </summary>
        internal void FinishAddingPoints()
        {
            if (nc0D())
            {
                return;
            }

            OcWd(false);
            dcWn(zAia.PathAdjuster.Empty);
            LastPointOfSegment(SelectedSegmentIndex).dV3G.HigherSegmentExists = false;
            DeleteSelectedPoints(false);
            LastPointOfSegment(SelectedSegmentIndex).Selected = true;
        }

        /// <summary>
        /// Works in this order: if every active point passes vp.fsy, the whole shape is removed.
        /// Otherwise selected points are deleted. If none are selected, the first marked point gets
        /// AV3N instead.
        /// </summary>
        internal void DeleteSelectedPoints(bool fromContextMenu)
        {
            if (fromContextMenu)
            {
                ReselectPendingPoint();
            }

            if (vp.fsy == null)
            {
                vp.fsy = new LVaf.gVah<PV3x, bool>(vp.fst.ftk);
            }

            if (eVaz.mVap.All<PV3x>(ActivePoints, vp.fsy))
            {
                Editor.ycM1(Editor.hcMq(eVaz.mVap.yVDZ<VectorShape>(QcWJ), true, RetainAnn.None), true);
                Editor.McTM().TcuS();
                return;
            }

            if (vp.fsz == null)
            {
                vp.fsz = new LVaf.gVah<PV3x, int>(vp.fst.ftl);
            }

            List<sVPy.lVPc<int, PV3x>> segments = eVaz.mVap.lVD1<sVPy.lVPc<int, PV3x>>(eVaz.mVap.RV7y<PV3x, int>(ActivePoints, vp.fsz));
            // This must run before the selection snapshot below, so points it deselects are not
            // deleted.
            DeselectLonePoints(segments);
            List<PV3x> selectedPoints = eVaz.mVap.lVD1<PV3x>(SelectedPoints);
            if (eVaz.mVap.yV7Q<PV3x>(selectedPoints))
            {
                using (eVaz.mVap.First<PV3x>(selectedPoints).EVY5(true))
                {
                    // Runs before any Delete call because it reads the Selected flags of the
                    // points about to go.
                    ReleaseSegmentEnds(segments);
                    foreach (PV3x point in selectedPoints)
                    {
                        point.Delete();
                    }

                    CcWt(false);
                    kcdN.lI6G(false, null);
                    // WcXV is set only on the selected-points branch, not after the marked-point
                    // branch.
                    WcXV = true;
                }

                return;
            }

            List<PV3x> markedPoints = eVaz.mVap.lVD1<PV3x>(MarkedPoints);
            if (eVaz.mVap.yV7Q<PV3x>(markedPoints))
            {
                PV3x currentPoint = eVaz.mVap.First<PV3x>(markedPoints);
                using (currentPoint.EVY5(true))
                {
                    currentPoint.AV3N();
                    CcWt(false);
                    kcdN.lI6G(false, null);
                }

                // Selection is set after the scope closes, so the reselection is not part of the
                // wrapped edit.
                currentPoint.Selected = true;
            }
        }

        /// <summary>
        /// When exactly one point of a group passes vp.fta, every point in that group is
        /// deselected. For example, a five-point group with one match has all five spared from
        /// deletion.
        /// </summary>
        private void DeselectLonePoints(IEnumerable<sVPy.lVPc<int, PV3x>> segments)
        {
            foreach (sVPy.lVPc<int, PV3x> segment in segments)
            {
                if (vp.fta == null)
                {
                    vp.fta = new Predicate<PV3x>(vp.fst.ftm);
                }

                if (eVaz.mVap.Count<PV3x>(segment, vp.fta) == 1)
                {
                    foreach (PV3x point in segment)
                    {
                        point.Selected = false;
                    }
                }
            }
        }

        /// <summary>
        /// For each group whose last point is selected and has HigherSegmentExists false, the last
        /// point kept by the vp.ftb filter also gets HigherSegmentExists false on its dV3G.
        /// </summary>
        private void ReleaseSegmentEnds(IEnumerable<sVPy.lVPc<int, PV3x>> segments)
        {
            foreach (sVPy.lVPc<int, PV3x> segment in segments)
            {
                PV3x lastPoint = eVaz.mVap.Last<PV3x>(segment);
                if (lastPoint.Selected && !lastPoint.HigherSegmentExists)
                {
                    if (vp.ftb == null)
                    {
                        vp.ftb = new LVaf.gVah<PV3x, bool>(vp.fst.ftn);
                    }

                    List<PV3x> remaining = eVaz.mVap.lVD1<PV3x>(eVaz.mVap.CVkx<PV3x>(segment, vp.ftb));
                    if (eVaz.mVap.yV7Q<PV3x>(remaining))
                    {
                        eVaz.mVap.Last<PV3x>(remaining).dV3G.HigherSegmentExists = false;
                    }
                }
            }
        }

        /// <summary>
        /// handleMode, 3 by default, is captured in the closure so the per-point action sees it.
        /// </summary>
        internal void RoundSelectedPoints(bool fromContextMenu, int handleMode = 3)
        {
            vs context = new vs();
            context.handleMode = handleMode;
            if (vp.ftc == null)
            {
                vp.ftc = new Func<PV3x, bool>(vp.fst.fto);
            }

            ApplyToSelectedPoints(fromContextMenu, new Action<PV3x>(context.ftv), vp.ftc);
        }

        internal void SharpenSelectedPoints(bool fromContextMenu)
        {
            if (vp.ftd == null)
            {
                vp.ftd = new Action<PV3x>(vp.fst.ftp);
            }

            if (vp.fte == null)
            {
                vp.fte = new Func<PV3x, bool>(vp.fst.ftq);
            }

            ApplyToSelectedPoints(fromContextMenu, vp.ftd, vp.fte);
        }

        /// <summary>
        /// Selected points are copied to a list first, so actions that change selection flags do
        /// not change the loop. Nothing runs when AV7e rejects the list under testToProceed.
        /// </summary>
        private void ApplyToSelectedPoints(bool fromContextMenu, Action<PV3x> pointAction, Func<PV3x, bool> testToProceed)
        {
            vt context = new vt();
            context.testToProceed = testToProceed;
            if (fromContextMenu)
            {
                ReselectPendingPoint();
            }

            List<PV3x> selectedPoints = eVaz.mVap.lVD1<PV3x>(SelectedPoints);
            if (!eVaz.mVap.AV7e<PV3x>(selectedPoints, new LVaf.gVah<PV3x, bool>(context.ftw)))
            {
                return;
            }

            // Rc0R(true) is called only when both CcWS() and nc0D() are false.
            if (!CcWS() && !nc0D())
            {
                Rc0R(true);
            }

            using (eVaz.mVap.First<PV3x>(selectedPoints).EVY5(true))
            {
                foreach (PV3x point in selectedPoints)
                {
                    pointAction(point);
                }

                // When Ecdr() is false, the CcWt and lI6G calls are skipped in favour of setting
                // TcWz and calling oLa2().
                if (Ecdr())
                {
                    CcWt(false);
                    kcdN.lI6G(false, null);
                }
                else
                {
                    TcWz = true;
                    oLa2();
                }
            }
        }

        /// <summary>
        /// Restores the pending point that the ClearSelection and SelectPoint calls reset, for
        /// context-menu commands.
        /// </summary>
        private void ReselectPendingPoint()
        {
            if (NcXL != null)
            {
                NcXL.Selected = true;
            }
        }
    }
}
