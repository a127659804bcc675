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
            // Fixed at construction; every click writes into it.
            searchSite = site;
            Toggle = true;
            ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34970));
            KO99(new BAW8.BoundingBox(0d, 3d));
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Each click toggles the button; the new state is stored in the search site before the
            // change handlers run, so they read the updated value.
            searchSite.Info.Value = dOyz();
            base.OnCheckedChanged(e);
        }
    }
}
