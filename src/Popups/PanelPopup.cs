/*
 * Popup wrapping one nKG.OKq panel built from the owner and option; the handler registered on that
 * panel through phd hides the popup.
 */
using System;

namespace Popups {
    public class PanelPopup : nWe.TWr {
        private nKG.OKq panel;

        public PanelPopup(iej.eew owner, bool option, bool baseOption = true) : base(baseOption) {
            panel = new nKG.OKq(owner, option);
            panel.phd(new EventHandler(OnPanelCloseRequested));
            LYRm(panel);
            MYlo(true);
        }

        private void OnPanelCloseRequested(object sender, EventArgs e) {
            Hide();
        }
    }
}
