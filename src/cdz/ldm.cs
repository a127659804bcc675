using System;
using System.Collections.Generic;

namespace cdz
{
    /// <summary>
    /// The adaptive view bar of a page tab (iHx.QHs, row 1 under the tab strip; build B's
    /// Rez.nel): one button for each adaptive view of the bound document, default view first,
    /// with the current view pressed. A click on a button makes that view current. The page shows
    /// the bar only while the document has an adaptive view set, and a click anywhere on it
    /// activates the page (MouseDown, handled by the page).
    /// </summary>
    public class ldm : VnM.jni
    {
        private VJc.ProjectDocument document;

        /// <summary>
        /// Whether the view buttons are offered; cleared when the last adaptive view goes.
        /// </summary>
        private bool showViews = true;

        /// <summary>
        /// The client is the page's; the bar reads everything it shows from the document bound
        /// with Uip.
        /// </summary>
        public ldm(hdw.Xdn client)
            : base(false, 4d, true, (IEnumerable<GnV.JnP>)null)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Binds the bar to a document (null unbinds it) and rebuilds the buttons.
        /// </summary>
        public void Uip(VJc.ProjectDocument value)
        {
            document = value;
            showViews = true;
            jie();
        }

        /// <summary>
        /// Turns the view buttons on or off; off clears the bar.
        /// </summary>
        public void rib(bool value)
        {
            if (showViews == value)
                return;
            showViews = value;
            jie();
        }

        /// <summary>
        /// Rebuilds the buttons from the document's adaptive view set, so the bar follows views
        /// that were added, renamed or switched.
        /// </summary>
        public void jie()
        {
            ClearControls();
            if (!showViews || document == null || document.bm09() == null)
                return;
            Jm8.Pma current = document.CurrentAdaptiveView ?? document.DefaultAdaptiveView;
            List<GnV.JnP> buttons = new List<GnV.JnP>();
            foreach (Jm8.Pma view in document.bm09())
            {
                Eff.wfO button = new Eff.wfO(view.DisplayName(), Quaratia.Platform.ControlSize.Small, true, false, Quaratia.Platform.ControlContext.Panel);
                button.KsEv(current != null && view.Id == current.Id);
                Jm8.Pma target = view;
                button.osDP(new EventHandler<C20.a2t>((sender, e) => SelectView(target)));
                buttons.Add(button);
            }
            AddControls(buttons.ToArray());
        }

        private void SelectView(Jm8.Pma view)
        {
            if (document == null)
                return;
            document.vm0T(view, null, false);
            jie();
        }
    }
}
