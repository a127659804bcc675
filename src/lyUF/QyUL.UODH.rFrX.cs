/*
 * Extension helpers that reach a page's adaptive views through the page helper (jyU9) and its
 * AdaptiveViewSet. They enumerate the views, look them up by id, and run actions with each view
 * switched in and the original restored afterwards. GetAdaptiveView picks a view for a window
 * width: the widest view that fits, otherwise the narrowest one at least as wide as the window.
 * When a page has no set, view enumeration and lookup fall back to the shared default view RyUh.
 */
namespace lyUF 
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using wORE;
    using oyUQ;
    using COnD;
    using uODH;
    using Size2D = global::Geometry.Size2D;

    public static class QyUL
    {
        /// <summary>
        /// Shared fallback view with no page and no set, marked Default. It is built in the static
        /// constructor and returned wherever a page has no AdaptiveViewSet.
        /// </summary>
        public static readonly COnD.eOn7 RyUh;

        /// <summary>
        /// Returns null for anything that is not an RORG. A GOad is returned as itself, and any
        /// other RORG is resolved through FORD().
        /// </summary>
        public static cOam.GOad PyUs(
            this object a)
        {
            if ((a as wORE.RORG) == null)
            {
                return null;
            }

            if (a is cOam.GOad page)
            {
                return page;
            }

            return ((wORE.RORG)a).FORD();
        }

        /// <summary>
        /// Uses hard casts, so a non-RORG argument or a PFrl() result that is not a gyUo throws
        /// instead of returning null.
        /// </summary>
        public static oyUQ.gyUo jyU9(
            this object a)
        {
            return (oyUQ.gyUo)((wORE.RORG)a).PFrl();
        }

        public static qOlw.IOlE XyUH(
            this object a)
        {
            if (!(((wORE.RORG)a).PFrl() is oyUQ.gyUo adaptiveViewHelperImpl))
            {
                return null;
            }

            return adaptiveViewHelperImpl.Diagram;
        }

        /// <summary>
        /// For each view, switches the helper to that view, updates the object and then runs the
        /// action, so the action sees the view already applied. The captured original view is
        /// switched back in at the end with one more update. With layoutOrder false and no set, the
        /// loop does nothing and only the restore update runs.
        /// </summary>
        public static void yyUT(
            this object a,
            bVak.tVal<COnD.eOn7> action,
            bool layoutOrder = true,
            bool silent = false)
        {
            uODH.DOD9 adaptiveViewHelper = ((TOf6.sOfR)a).rFrX();
            COnD.eOn7 originalView = adaptiveViewHelper.dOCi();
            var rORG = a as wORE.RORG;
            foreach (var view in (!layoutOrder) ? rORG.AdaptiveViews() : rORG.WyUi())
            {
                // Computed before fOCB, because afterwards the current view always equals the new
                // one.
                var changed = adaptiveViewHelper.dOCi() != view;
                adaptiveViewHelper.fOCB(view);
                ((TOf6.sOfR)a).Update(cOf5.oOfP.Normal(view, silent, false, changed, true));
                action.Invoke(view);
            }

            var restored = adaptiveViewHelper.dOCi() != originalView;
            adaptiveViewHelper.fOCB(originalView);
            ((TOf6.sOfR)a).Update(cOf5.oOfP.Normal(adaptiveViewHelper.CurrentAdaptiveView, silent, false, restored, true));
        }

        /// <summary>
        /// Runs the action over the same sequence as yyUT but never switches the current view.
        /// </summary>
        public static void PyUj(
            this object a,
            bVak.tVal<COnD.eOn7> action,
            bool layoutOrder = true)
        {
            var rORG = a as wORE.RORG;
            foreach (var view in (!layoutOrder) ? rORG.AdaptiveViews() : rORG.WyUi())
            {
                action.Invoke(view);
            }
        }

        /// <summary>
        /// Guid.Empty stands for "no set", so callers can compare ids without checking for null.
        /// </summary>
        public static System.Guid AdaptiveViewSetId(
            this object obj)
        {
            var adaptiveViewSet = obj.AdaptiveViewSet();
            return (adaptiveViewSet != null) ? adaptiveViewSet.Id : Guid.Empty;
        }

        public static iOnT.AdaptiveViewSet AdaptiveViewSet(
            this object obj)
        {
            oyUQ.gyUo gyUo = obj.jyU9();
            return gyUo.AdaptiveViewSet;
        }

        /// <summary>
        /// Yields nothing when there is no set, unlike WyUi, which falls back to RyUh.
        /// </summary>
        public static IEnumerable<COnD.eOn7> AdaptiveViews(
            this object obj)
        {
            var set = ((wORE.RORG)obj).AdaptiveViewSet();
            if (set != null)
            {
                foreach (var view in set.AdaptiveViews)
                {
                    yield return view;
                }
            }
        }

        public static IEnumerable<System.Guid> TyUb(
            this object a)
        {
            return from c in a.AdaptiveViews()
            select c.Id;
        }

        /// <summary>
        /// Always yields at least one view: GetAllViews from the set, or RyUh alone when the page
        /// has no set.
        /// </summary>
        public static IEnumerable<COnD.eOn7> WyUi(
            this object a)
        {
            var set = ((wORE.RORG)a).AdaptiveViewSet();
            if (set != null)
            {
                foreach (var view in set.GetAllViews())
                {
                    yield return view;
                }
            }
            else
            {
                yield return RyUh;
            }
        }

        public static IEnumerable<System.Guid> YyUB(
            this object a)
        {
            return from c in a.WyUi()
            select c.Id;
        }

        /// <summary>
        /// Without a set the result is RyUh; when the id matches no view, the set's
        /// DefaultAdaptiveView is returned.
        /// </summary>
        public static COnD.eOn7 yyUY(
            this object a,
            System.Guid viewId)
        {
            var adaptiveViewSet = a.AdaptiveViewSet();
            if (adaptiveViewSet == null)
            {
                return RyUh;
            }

            return cOvH.nOv9.aOvi(adaptiveViewSet.AdaptiveViews, viewId, true) ?? adaptiveViewSet.DefaultAdaptiveView;
        }

        public static oyUQ.gyUo XyU3(
            this object a)
        {
            var fragment = ((eI6b.FI6j)a).OI4z();
            if (fragment is null)
            {
                return null;
            }

            return fragment.PageFragment;
        }

        /// <summary>
        /// Expands the widgets to their visible descendants, maps each through UI8e, adds the item
        /// and passes the combined sequence to the editor's WArh.
        /// </summary>
        public static void SyUG(
            this object editor,
            IEnumerable<eI6b.FI6j> widgets,
            object item,
            bool option = false)
        {
            IEnumerable<eI6b.FI6j> selection = eIpl.DiagramObjectExtensions.Visible(eIpl.DiagramObjectExtensions.Descendants(widgets, true, option, false, true, false, false, null));
            var related = eVaz.mVap.DVkI<UO8i.zO8b>(eVaz.mVap.mVkR<eI6b.FI6j, UO8i.zO8b>(selection, (eI6b.FI6j obj) => obj.UI8e(), false));
            ((dArd.nArt)editor).WArh(eVaz.mVap.VVCV<UO8i.zO8b>(eVaz.mVap.gV7p<UO8i.zO8b>(related, new UO8i.zO8b[] { (UO8i.zO8b)item })));
        }

        /// <summary>
        /// Tries to find the widest view not wider than winSize, with height breaking width ties.
        /// Failing that, it takes the narrowest view at least as wide. Example: window 800, views
        /// 320, 768 and 1024, default measuring 1024: 320 and then 768 fit, so 768 is returned. For
        /// a window of 200, none fit, and 320 beats the default as the narrower covering view.
        /// </summary>
        public static COnD.eOn7 GetAdaptiveView(
            this object page,
            global::Geometry.Size2D winSize)
        {
            var adaptiveViewSet = page.AdaptiveViewSet();
            if (adaptiveViewSet == null)
            {
                return uODH.DOD9.cOC4;
            }

            var defaultAdaptiveView = adaptiveViewSet.DefaultAdaptiveView;
            var defaultSize = MeasureViewSize(defaultAdaptiveView, page);
            COnD.eOn7 fittingView = null;
            global::Geometry.Size2D fittingSize = Size2D.Zero;
            if (FitsWithin(defaultSize, winSize))
            {
                fittingView = defaultAdaptiveView;
                fittingSize = defaultSize;
            }

            // The default seeds the covering candidate, so it is returned when nothing fits and no
            // view is narrower while still covering.
            COnD.eOn7 coveringView = defaultAdaptiveView;
            global::Geometry.Size2D coveringSize = defaultSize;
            foreach (var view in adaptiveViewSet.AdaptiveViews)
            {
                var size = MeasureViewSize(view, page);
                if (FitsWithin(size, winSize) && (fittingView == null || IsLarger(size, fittingSize)))
                {
                    fittingView = view;
                    fittingSize = size;
                }

                if (CoversWidth(size, winSize) && (coveringView == null || IsSmaller(size, coveringSize)))
                {
                    coveringView = view;
                    coveringSize = size;
                }
            }

            return fittingView ?? coveringView;
        }

        /// <summary>
        /// A view whose stored width is 0 is measured by laying the page out in that view inside a
        /// scope, which ends when the if block does.
        /// </summary>
        private static Size2D MeasureViewSize(
            object view,
            object page)
        {
            var xMN = ((COnD.eOn7)view).Size;
            if (xMN.Width == 0.0)
            {
                using var viewScope = ((oyUQ.gyUo)page).ByUJ((COnD.eOn7)view);
                var result = ((oyUQ.gyUo)page).Diagram.rICB(false);
                if (result.IsEmpty(false))
                {
                    result = ((oyUQ.gyUo)page).Diagram.Bounds;
                }

                // A negative X trims the width by twice the offset, keeping the area symmetric
                // about the origin. Example: X -50, width 700 becomes X 0, width 600.
                if (result.X < 0.0)
                {
                    result.Width = result.Width + 2.0 * result.X;
                    result.X = 0.0;
                }

                // Non-centred pages use Right, which also counts the left offset; centred pages
                // use the width alone.
                xMN.Width = ((!global::Quaratia.Platform.PlatformEnumExtensions.Center(((oyUQ.gyUo)page).nyOu().AAyS().Value)) ? result.Right : result.Width);
            }

            return xMN;
        }

        private static bool IsLarger(
            global::Geometry.Size2D size,
            global::Geometry.Size2D other)
        {
            if (size.Width > other.Width)
            {
                return true;
            }

            if (size.Width == other.Width)
            {
                return size.Height > other.Height;
            }

            return false;
        }

        /// <summary>
        /// Non-positive dimensions count as 1000000, so a view without a size loses to any sized
        /// one. Example: widths 0 and 500 compare as 1000000 and 500, so the 500 view is smaller.
        /// </summary>
        private static bool IsSmaller(
            global::Geometry.Size2D size,
            global::Geometry.Size2D other)
        {
            var x = ((!(other.Width > 0.0)) ? 1000000.0 : other.Width);
            var x2 = ((!(other.Height > 0.0)) ? 1000000.0 : other.Height);
            var x3 = ((!(size.Width > 0.0)) ? 1000000.0 : size.Width);
            var x4 = ((!(size.Height > 0.0)) ? 1000000.0 : size.Height);
            if (x3 < x)
            {
                return true;
            }

            if (x3 == x)
            {
                return x4 < x2;
            }

            return false;
        }

        /// <summary>
        /// Only width is compared; height plays no part in fitting.
        /// </summary>
        private static bool FitsWithin(
            global::Geometry.Size2D size,
            global::Geometry.Size2D winSize)
        {
            return winSize.Width >= size.Width;
        }

        private static bool CoversWidth(
            global::Geometry.Size2D size,
            global::Geometry.Size2D winSize)
        {
            // A zero-width view counts as 1000000 wide, so it covers any narrower window.
            return winSize.Width <= (size.Width > 0.0 ? size.Width : 1000000.0);
        }

        static QyUL()
        {
            RyUh = new COnD.eOn7((cOam.GOad)null, (iOnT.AdaptiveViewSet)null) { Default = true };
        }
    }
}
