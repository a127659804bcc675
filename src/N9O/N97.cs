/*
 * Extension helpers that resolve an object's adaptive view set and its views, make each view
 * current in turn while a callback runs, and pick the view whose measured width best suits a
 * window size. GetAdaptiveView measures each view with MeasureView and ranks the candidates with
 * FitsWithin, CoversWidth, IsLarger and IsSmaller. When an object has no view set, ogRF and IgR5
 * fall back to the shared BgRs view, which the static constructor builds once.
 */
using System;
using System.Collections.Generic;
using FRF;
using MryA;
using olb;
using Sj1;
using SzW;
using xrnm;

namespace N9O
{
    public static class N97
    {
        /// <summary>
        /// IsSmaller and CoversWidth use this in place of a width or height of zero or less, so
        /// such a view ranks as wider than any real one.
        /// </summary>
        const double Unbounded = 1e6;

        #region Extensions

        /// <summary>
        /// Returns the argument itself when it is already an rz2. A null argument gives null, and
        /// any other object that is not a pryg throws InvalidCastException.
        /// </summary>
        public static SzW.rz2 mgRu(this object a)
        {
            return a is SzW.rz2 noter ? noter : ((MryA.pryg)a)?.TngZ();
        }

        public static E92.f9C hgRl(this object a) => (E92.f9C)((MryA.pryg)a).FFVG();

        /// <summary>
        /// Views come from ogRF when calcContentSize is true, otherwise from AdaptiveViews, which
        /// yields nothing when there is no view set.
        /// </summary>
        public static void agRR(this object a, sHu.JHH<dln.ulx> set, bool calcContentSize = true, bool refreshMaster = false)
        {
            var state = ((Sj1.yjc)a).pFVH();

            var orig = state.an2l();

            var views = calcContentSize ? ogRF(a as MryA.pryg) : AdaptiveViews(a as MryA.pryg);

            foreach (dln.ulx view in views)
            {
                // Computed before nn2R switches the view, so Update is told whether the current
                // view actually changed.
                var diff = (state.an2l() != view);

                state.nn2R(view);

                ((Sj1.yjc)a).Update(lj5.pjF.Normal(view, refreshMaster, false, diff, true));

                set(view);
            }

            {
                // Runs after the loop so the object is left showing the view it had on entry.
                var diff = (state.an2l() != orig);

                state.nn2R(orig);

                ((Sj1.yjc)a).Update(lj5.pjF.Normal(state.CurrentAdaptiveView, refreshMaster, false, diff, true));
            }
        }

        /// <summary>
        /// Uses the same view selection as agRR but only calls set, without switching the current
        /// view or updating the object.
        /// </summary>
        public static void rgRi(this object a, sHu.JHH<dln.ulx> set, bool calcContentSize = true)
        {
            foreach (var view in calcContentSize ? ogRF(a as MryA.pryg) : AdaptiveViews(a as MryA.pryg)) set(view);
        }

        /// <summary>
        /// Returns Guid.Empty when the object has no adaptive view set.
        /// </summary>
        public static Guid AdaptiveViewSetId(this object obj)
        {
            olb.ElV set;

            return (set = obj.AdaptiveViewSet()) != null ? set.Id : Guid.Empty;
        }

        public static olb.ElV AdaptiveViewSet(this object obj) => obj.hgRl().AdaptiveViewSet;

        public static IEnumerable<dln.ulx> AdaptiveViews(this object obj)
        {
            var set = obj.AdaptiveViewSet();

            if (set != null)
                foreach (var view in set.AdaptiveViews)
                    yield return view;
        }

        public static IEnumerable<Guid> YgR3(this object a) => FHt.jHD.Select<dln.ulx, Guid>(a.AdaptiveViews(), view => view.Id);

        /// <summary>
        /// Unlike AdaptiveViews, yields the single BgRs view when there is no view set, so callers
        /// get at least one view in that case.
        /// </summary>
        public static IEnumerable<dln.ulx> ogRF(this object a)
        {
            var set = a.AdaptiveViewSet();

            if (set == null)
            {
                yield return BgRs;
                yield break;
            }

            foreach (dln.ulx view in set.eYby())
                yield return view;
        }

        public static IEnumerable<Guid> JgRS(this object a) => FHt.jHD.Select<dln.ulx, Guid>(a.ogRF(), view => view.Id);

        /// <summary>
        /// Falls back to the set's DefaultAdaptiveView when MYB5 returns null, and returns BgRs
        /// when there is no set.
        /// </summary>
        public static dln.ulx IgR5(this object a, Guid viewId)
        {
            if (!(a.AdaptiveViewSet() is olb.ElV set))
                return N97.BgRs;

            dln.ulx view = FjO.fj7.MYB5(set.AdaptiveViews, viewId, true);

            return view ?? set.DefaultAdaptiveView;
        }

        public static E92.f9C OgRy(this object a)
        {
            return ((FRF.sR1)a).GetContainingDesign()?.PageFragment;
        }

        /// <summary>
        /// The included, flattened objects are each mapped through CgOB, and shimObj, cast to rrra,
        /// is passed in a one-element array alongside them.
        /// </summary>
        public static void HgRJ
            (this object a, IEnumerable<sR1> objss, object shimObj, bool svgFontIcons = false)
        {
            var collapsed = CRj.LogicExtensions.Included(CRj.LogicExtensions.Flattened(objss, true, svgFontIcons, false, true, false, false, null));

            ((HrrX.Brrf)a).Enu0
                (FHt.jHD.f2eV<Err8.rrra>
                    (FHt.jHD.h2eS<Err8.rrra>
                        (FHt.jHD.O2EL<Err8.rrra>
                            (FHt.jHD.D2EN<FRF.sR1, Err8.rrra>(collapsed, obj => obj.CgOB(), false)),
                        new Err8.rrra[] { (Err8.rrra)shimObj })));
        }

        /// <summary>
        /// Picks the widest view no wider than the window, with greater height breaking ties; if
        /// none fits, the narrowest view at least as wide as the window. Example: with views 320,
        /// 768 and 1024 wide, a window 800 wide gives 768 and a window 300 wide gives 320.
        /// </summary>
        public static dln.ulx GetAdaptiveView(this object page, xrnm.wrnp winSize)
        {
            var viewSet = page.AdaptiveViewSet();

            if (viewSet == null)
                return mryS.bryn.An2D;

            var defaultView = viewSet.DefaultAdaptiveView;
            var defaultSize = MeasureView(defaultView, page);

            dln.ulx best = null;
            var bestSize = xrnm.wrnp.ncIT;

            // The default view is considered first, so a view from the loop replaces it only when
            // strictly larger.
            if (FitsWithin(defaultSize, winSize))
            {
                best = defaultView;
                bestSize = defaultSize;
            }

            // Fallback starts at the default view, so the default is returned when no view fits
            // and no covering view is smaller.
            dln.ulx fallback = defaultView;
            var fallbackSize = defaultSize;

            foreach (dln.ulx view in viewSet.AdaptiveViews)
            {
                var viewSize = MeasureView(view, page);

                if (FitsWithin(viewSize, winSize) && (best == null || IsLarger(viewSize, bestSize)))
                {
                    best = view;
                    bestSize = viewSize;
                }

                if (CoversWidth(viewSize, winSize) && (fallback == null || IsSmaller(viewSize, fallbackSize)))
                {
                    fallback = view;
                    fallbackSize = viewSize;
                }
            }

            return best ?? fallback;
        }

        /// <summary>
        /// A width of zero is filled in from the page's diagram bounds, measured while IgRB applies
        /// the view. Height is returned as stored.
        /// </summary>
        static xrnm.wrnp MeasureView(object view, object page)
        {
            var size = ((dln.ulx)view).Size;

            if (size.Width == 0)
            {
                using (((E92.f9C)page).IgRB((dln.ulx)view))
                {
                    var bounds = ((E92.f9C)page).Diagram.f2tb(false);

                    if (bounds.IsEmpty(false))
                        bounds = ((E92.f9C)page).Diagram.Bounds;

                    // A negative left edge is trimmed on both sides: X -50 and Width 500 become X
                    // 0 and Width 400.
                    if (bounds.X < 0)
                    {
                        bounds.Width += 2 * bounds.X;
                        bounds.X = 0;
                    }

                    // When Center reports true, the width is the content width alone; otherwise it
                    // runs from zero to the right edge.
                    size.Width = l50.i5Q.Center(((E92.f9C)page).bgif().dnSp().Value) ? bounds.Width : bounds.Right;
                }
            }

            return size;
        }

        static bool IsLarger(xrnm.wrnp a, xrnm.wrnp b) =>
             (a.Width > b.Width) ? true
           : (a.Width < b.Width) ? false
           : a.Height > b.Height;

        /// <summary>
        /// Compares width first and height only on equal widths, so a view 0 wide is never smaller
        /// than one 1024 wide.
        /// </summary>
        static bool IsSmaller(xrnm.wrnp a, xrnm.wrnp b)
        {
            var widthA = (a.Width > 0) ? a.Width : Unbounded;
            var heightA = (a.Height > 0) ? a.Height : Unbounded;
            var widthB = (b.Width > 0) ? b.Width : Unbounded;
            var heightB = (b.Height > 0) ? b.Height : Unbounded;

            if (widthA < widthB)
                return true;

            return widthA == widthB && heightA < heightB;
        }

        /// <summary>
        /// Height plays no part; only the widths are compared.
        /// </summary>
        static bool FitsWithin(xrnm.wrnp a, xrnm.wrnp b) => b.Width >= a.Width;

        // inclusive range
        static bool CoversWidth(xrnm.wrnp a, xrnm.wrnp b)
        {
            // A view width of zero or less counts as Unbounded, so such a view covers any window
            // width.
            var max = ((a.Width > 0) ? a.Width : Unbounded);
            return b.Width <= max;
        }

        #endregion
        /// <summary>
        /// Builds BgRs with null rz2 and ElV arguments and Default set, for ogRF and IgR5 to return
        /// when an object has no view set.
        /// </summary>
        static N97()
        {
            BgRs = new dln.ulx((SzW.rz2)null, (olb.ElV)null) { Default = true };
        }

        public static readonly dln.ulx BgRs;
    }
}
