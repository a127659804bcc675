using System;

namespace hdw
{
    // The members of Xdn that use the menu component tHQ.iHA and its popups OGN and PGc.
    public abstract partial class Xdn : Ppf.opO
    {
        partial void AddMenuComponent()
        {
            tHQ.iHA ihA = new tHQ.iHA();
            ihA.WGq(new EventHandler<h2J.VariableEventArgs>(this.oRT));
            this.Components.Add(ihA);
            this.UCAg(ihA);
        }

        partial void ReleaseTourPopUp()
        {
            if (tHQ.iHA.OGN != null)
            {
                Xdn client = tHQ.iHA.OGN.Client;
                // OGN is released only when its client equals this window, so closing one window
                // leaves another window's client intact.
                if (Xdn.kxd().Equals(client))
                {
                    tHQ.iHA.OGN.HhGN();
                }
            }
        }

        partial void HideSharedPopUp()
        {
            if (tHQ.iHA.PGc != null && ReferenceEquals(tHQ.iHA.PGc.Client, this))
            {
                tHQ.iHA.PGc.Hide();
            }
        }

        /// <summary>
        /// Shows the product tour at most once across sessions, because the shown flag is stored in
        /// settings before the popup is created.
        /// </summary>
        public void ShowTourPopUp(Xdn window)
        {
            // When this check passes, the method returns without reading or setting the shown
            // flag, so the tour is still pending for a later call.
            if (a3j.f3C.fTGa())
            {
                return;
            }
            if (!ets.AppSettings.HasShownTourPopUpDialog)
            {
                // The flag is set before the popup is built, so if construction throws, the tour
                // is never tried again.
                ets.AppSettings.HasShownTourPopUpDialog = true;
                tHQ.iHA.OGN = new VjU.BjX(window);
            }
        }
    }
}
