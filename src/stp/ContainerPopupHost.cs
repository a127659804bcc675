using Quaratia.Constants;

namespace stp
{
    /// <summary>
    /// Popup host handed to a windowless control inside a popup container; context menus go to the
    /// parent host and Escape hides the container (build C's containers, nfA.afH, have no
    /// close-on-Enter setting).
    /// </summary>
    public class ContainerPopupHost : FOr.eOI
    {
        private readonly nfA.afH popupContainerInfo;

        private readonly FOr.eOI parentPopupHost;

        /// <summary>
        /// With no parent host the menu is dropped without being shown.
        /// </summary>
        public void ShowContextMenu(mxTP.VxTl menu, gxqi.Qxqy location)
        {
            FOr.eOI parentHost = parentPopupHost;
            if (parentHost != null)
            {
                parentHost.ShowContextMenu(menu, location);
                return;
            }
        }

        public void ProcessCommandKey(Cvq.gv7 msg)
        {
            // The message is marked handled only when Escape hides the popup.
            if (popupContainerInfo.Asaw() && msg.evPk() == AxKeys.Escape)
            {
                popupContainerInfo.Visible = false;
                msg.RvPa(true);
            }
        }

        /// <summary>
        /// Dialog size pushes and pops are ignored for popup containers.
        /// </summary>
        public void PushDialogSize(global::Quaratia.SizeD size, bool ignoreOriginalSize = true)
        {
        }

        public void PopDialogSize()
        {
        }

        public gxqi.Qxqy EditorRect
        {
            get
            {
                // A popup container reports no editor area.
                return gxqi.Qxqy.rWyH;
            }
        }

        public ContainerPopupHost(nfA.afH popupContainerInfo, FOr.eOI parentPopupHost)
        {
            this.popupContainerInfo = popupContainerInfo;
            this.parentPopupHost = parentPopupHost;
        }
    }
}
