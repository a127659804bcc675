/*
 * Extension methods that treat an object as a page (through the Application alias) to reach its
 * adaptive view set, list that set's views, visit views and pick one for a window size. When a
 * page has no set, several methods return y0xF, a shared view built in the static constructor.
 * V0xE makes each view current in turn, refreshes the render result and runs the callback, then
 * restores the starting view. GetAdaptiveView compares view widths from GetViewSize, which
 * measures the diagram when a view's stored width is zero.
 */
using System;
using System.Collections.Generic;

namespace RFO
{
    using Application = pxsC.gxsT;

    public static class SF0
    {
        public static readonly Jm8.Pma y0xF;
        #region Accessors

        public static gzw.qzn c0xQ(this object a)
        {
            // Null gives null, an object that is already a gzw.qzn is returned as is, and anything
            // else must cast to Application or the cast throws.
            if (a == null) return null;
            var b = a as gzw.qzn;
            if (b != null) return b;
            return ((Application)a).Vmsi();
        }

        
        public static yFn.SFf X0xG(this object a)
        {
            return (yFn.SFf)((Application)a).qCEh();
        }
        #endregion
        #region Adaptive Views Handling

        public static void V0xE(this object a, ugr.Callback<Jm8.Pma> b, bool c = true, bool d = false)
        {
            var views = ((mw2.ITextRenderResult)a).uCEn();
            var original = views.Im0p();
            var page = a as Application;
            // With c true, J0xZ yields y0xF for a page with no set, so the callback runs once.
            // With c false, AdaptiveViews yields nothing then.
            foreach (var view in !c ? page.AdaptiveViews() : page.J0xZ())
            {
                // The current view is compared before switching, so Update is told whether the
                // view really changed.
                bool changed = views.Im0p() != view;
                views.sm0X(view);
                ((mw2.ITextRenderResult)a).Update(Qwt.awv.Normal(view, d, false, changed, true));
                b(view);
            }
            // Restores the view that was current on entry, again passing whether that is a real
            // change.
            bool restored = views.Im0p() != original;
            views.sm0X(original);
            ((mw2.ITextRenderResult)a).Update(Qwt.awv.Normal(views.CurrentAdaptiveView, d, false, restored, true));
        }
        public static void C0xI(this object a, ugr.Callback<Jm8.Pma> b, bool c = true)
        {
            var page = a as Application;
            foreach (var view in !c ? page.AdaptiveViews() : page.J0xZ())
            {
                b(view);
            }
        }
        public static Guid AdaptiveViewSetId(this object obj)
        {
            var set = obj.AdaptiveViewSet();
            if (set != null) return set.Id;
            // A page without a set reports Guid.Empty rather than null.
            return Guid.Empty;
        }
        public static gmu.Cmq AdaptiveViewSet(this object obj) => ((yFn.SFf)obj.X0xG()).AdaptiveViewSet;
        public static IEnumerable<Jm8.Pma> AdaptiveViews(this object obj)
        {   // Iterator block
            // Iterator body, so the set is read only when enumeration starts, not when the method
            // is called.
            var set = ((Application)obj).AdaptiveViewSet();
            if (set != null) foreach (var view in set.AdaptiveViews)
            {
                yield return view;
            }
        }
        public static IEnumerable<Guid> D0xl(this object a)
        {
            return Wgh.zgc.Select<Jm8.Pma, Guid>(AdaptiveViews(a), view => view.Id);
        }
        public static IEnumerable<Jm8.Pma> J0xZ(this object a)
        {   // Iterator block
            var set = ((Application)a).AdaptiveViewSet();
            if (set != null)
            {
                foreach (var view in set.dsXt())
                {
                    yield return view;
                }
            }
            else
            {
                // Without a set, the single shared default view stands in for the page.
                yield return SF0.y0xF;
            }
        }
        public static IEnumerable<Guid> F0xC(this object a)
        {
            return Wgh.zgc.Select<Jm8.Pma, Guid>(J0xZ(a), view => view.Id);
        }
        /// <summary>
        /// Attempts to retrieve the indicated view Id from the assigned adaptive view set.
        /// </summary>
        public static Jm8.Pma P0xb(this object a, Guid b)
        {
            var set = a.AdaptiveViewSet();
            if (set != null)
            {
                // An Id not found in the set yields the set's DefaultAdaptiveView; a page without
                // a set yields y0xF.
                var view = WwO.Gw0.Find(set.AdaptiveViews, b, true);
                if (view != null)
                {
                    return view;
                }
                return set.DefaultAdaptiveView;
            }
            return SF0.y0xF;
        }
        #endregion
        #region Helper Functions
        public static yFn.SFf b0xD(this object a)
        {
            var b = ((YJv.oJ2)a).M0TD();
            // Null when M0TD finds nothing.
            if (b != null) return b.PageFragment;
            return null;
        }
        public static void h0x7(this object a, IEnumerable<YJv.oJ2> b, object c, bool d = false)
        {
            // Flattens b, passing d as the third flag, and keeps the visible objects. Each is
            // mapped with p00y, the chain combines the results with c, and the final sequence goes
            // to kmRD on a.
            var items = LJz.DiagramObjectExtensions.Visible(LJz.DiagramObjectExtensions.FlattenObjects(b, true, d, false, true, false, false, null));
            ((Oxxk.dxxN)a).kmRD(
                Wgh.zgc.KTqA<HxxX.lxxp>(
                    Wgh.zgc.STqI<HxxX.lxxp>(
                        Wgh.zgc.ATuf<HxxX.lxxp>(
                            Wgh.zgc.ATqM<YJv.oJ2, HxxX.lxxp>(items, obj => obj.p00y(), false)),
                        new[] { (HxxX.lxxp)c }))
            );
        }
        #endregion
        #region Adaptive View Selection
        public static Jm8.Pma GetAdaptiveView(this object page, global::Quaratia.SizeD winSize)
        {
            var set = page.AdaptiveViewSet();
            // Without a set, wxsG.ixs8.DmvG is returned.
            if (set == null) return wxsG.ixs8.DmvG;
            // best is the widest view that fits the window, with ties broken by height. fallback
            // is the narrowest view at least as wide as the window and starts as the default view.
            // Example: window 800 and widths 1024 (default), 320, 768 gives best 768. Window 200
            // gives no best, and the fallback moves from 1024 to 320.
            Jm8.Pma defaultView = set.DefaultAdaptiveView, best = null, fallback = defaultView;
            global::Quaratia.SizeD defaultSize = GetViewSize(defaultView, page), bestSize = global::Quaratia.SizeD.Zero, fallbackSize = defaultSize;
            if (Fits(defaultSize, winSize))
            {
                best = defaultView;
                bestSize = defaultSize;
            }
            foreach (var view in set.AdaptiveViews)
            {
                var size = GetViewSize(view, page);
                if (Fits(size, winSize) && (best == null || IsLarger(size, bestSize)))
                {
                    best = view;
                    bestSize = size;
                }
                if (IsWithin(size, winSize) && (fallback == null || IsSmaller(size, fallbackSize)))
                {
                    fallback = view;
                    fallbackSize = size;
                }
            }
            return best ?? fallback;
        }
        private static global::Quaratia.SizeD GetViewSize(object view, object page)
        {
            global::Quaratia.SizeD size = ((Jm8.Pma)view).Size;
            // A stored nonzero width is used as is. The stored height is kept in both cases.
            if (size.Width != 0) return size;
            // M0ay scopes the page to this view while it is measured, and the scope is disposed
            // right after.
            using (((yFn.SFf)page).M0ay((Jm8.Pma)view))
            {
                var bounds = ((yFn.SFf)page).Diagram.S0w0(false);
                if (bounds.IsEmpty(false))
                {
                    bounds = ((yFn.SFf)page).Diagram.Bounds;
                }
                if (bounds.X < 0)
                {
                    // Trace: X = -50 and Width = 500 become X = 0 and Width = 400.
                    bounds.Width = bounds.Width + 2 * bounds.X;
                    bounds.X = 0;
                }
                // When the Center check holds, only the content width counts. Otherwise the width
                // reaches from the origin to the right edge, so X = 20 and Width = 300 give 320.
                size.Width = G2e.a2K.Center(((yFn.SFf)page).f0aU().qmkI().Value) ? bounds.Width : bounds.Right;
            }
            return size;
        }
        private static bool IsLarger(global::Quaratia.SizeD first, global::Quaratia.SizeD second)
        {
            // Width decides; height breaks only exact width ties.
            if (first.Width == second.Width) return first.Height > second.Height;
            if (first.Width > second.Width) return true;
            return false;
        }
        private static bool IsSmaller(global::Quaratia.SizeD first, global::Quaratia.SizeD second)
        {
            // A width or height of zero or less counts as 1,000,000, so unset sizes sort as the
            // largest.
            double firstWidth = first.Width > 0 ? first.Width : 1000 * 1000;
            double secondWidth = second.Width > 0 ? second.Width : 1000 * 1000;
            if (firstWidth < secondWidth) return true;
            if (firstWidth == secondWidth)
            {
                return (first.Height > 0 ? first.Height : 1000 * 1000) < (second.Height > 0 ? second.Height : 1000 * 1000);
            }
            return false;
        }
        /// <summary>
        /// Only widths are compared.
        /// </summary>
        private static bool Fits(global::Quaratia.SizeD viewSize, global::Quaratia.SizeD winSize) => winSize.Width >= viewSize.Width;
        /// <summary>
        /// A view with no positive width covers any window.
        /// </summary>
        private static bool IsWithin(global::Quaratia.SizeD viewSize, global::Quaratia.SizeD winSize) => winSize.Width <= (viewSize.Width > 0 ? viewSize.Width : 1000 * 1000);
        #endregion
        static SF0()
        {
            // Built with null arguments and Default set, and used wherever a page has no adaptive
            // view set.
            y0xF = new Jm8.Pma((gzw.qzn)null, (gmu.Cmq)null) { Default = true };
        }
    }
}
