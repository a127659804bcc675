/*
 * Builds a search-image toggle button holding the given site; each pLSE call stores dOyz's result
 * in the site's Info before base handling.
 */
using System;
using System.Windows.Forms;
using Quaratia.Platform;
using Quaratia.Controls;

namespace Quaratia.Search
{
    public class SearchToggleButton : PaneToolbarButton
    {
        private readonly HMfC.RMfD searchSite;

        public SearchToggleButton(HMfC.RMfD site)
            : base()
        {
            dLvA.DLvO.MTTr();

            Image = pU1q.HU1M.search;
            searchSite = site;
            Toggle = true;
            ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34970));
            KO99(new BAW8.BoundingBox(0d, 3d));
        }

        protected override void pLSE(EventArgs e)
        {
            // Done first so the base handler already sees the new value.
            searchSite.Info.Value = dOyz();
            base.pLSE(e);
        }
    }
}
