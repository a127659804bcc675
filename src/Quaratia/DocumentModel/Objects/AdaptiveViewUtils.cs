using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Walks the adaptive views of a model's document (build C's view settings wxsG.ixs8 and view
    /// set gmu.Cmq).
    /// </summary>
    public static class AdaptiveViewUtils
    {
        /// <summary>
        /// Calls the action once for each view of the document's current view set, the default
        /// view first (left out unless includeDefault). With makeCurrent each view is made the
        /// current one while the action runs, so what the action evaluates is that view's
        /// layout; the view that was current before is restored afterwards, also on an exception.
        /// Without a view set only the default view is visited.
        /// </summary>
        public static void ForEachView(pxsC.gxsT owner, Action<Jm8.Pma> action, bool includeDefault, bool makeCurrent)
        {
            wxsG.ixs8 settings = owner.uCEn();
            gmu.Cmq set = settings.bm09();
            List<Jm8.Pma> views = set != null ? set.ToList() : new List<Jm8.Pma> { settings.DefaultAdaptiveView };
            if (!includeDefault)
                views = views.Where(view => !view.Default).ToList();

            if (!makeCurrent)
            {
                foreach (Jm8.Pma view in views)
                    action(view);
                return;
            }

            Jm8.Pma saved = settings.CurrentAdaptiveView;
            try
            {
                foreach (Jm8.Pma view in views)
                    settings.vm0T(view, () => action(view), false);
            }
            finally
            {
                settings.vm0T(saved, null, false);
            }
        }
    }
}
