using Quaratia.Constants;
using Quaratia.Events;
using Quaratia.Interface;
using AxSize = global::Geometry.Size2D;

namespace stp
{
    /// <summary>
    /// Popup host handed to a windowless control inside a popup container; context menus go to the
    /// parent host and Escape or Enter hide the container.
    /// </summary>
    public class ContainerPopupHost : IPopupHost
    {
        private readonly PopupContainerInfo popupContainerInfo;

        private readonly IPopupHost parentPopupHost;

        /// <summary>
        /// With no parent host the menu is dropped without being shown.
        /// </summary>
        public void ShowContextMenu(AxContextMenu menu, AxRectangle location)
        {
            IPopupHost parentHost = parentPopupHost;
            if (parentHost != null)
            {
                parentHost.ShowContextMenu(menu, location);
                return;
            }
        }

        public void ProcessCommandKey(CommandKeyMessage msg)
        {
            // Escape is checked first, so a key that matches both settings takes the Escape
            // branch; the message is marked handled only when one of them hides the popup.
            if (popupContainerInfo.IsCloseOnEscape() && msg.GetKeyCode() == AxKeys.Escape)
            {
                popupContainerInfo.Visible = false;
                msg.SetHandled(true);
            }
            else if (popupContainerInfo.IsCloseOnEnter() && msg.GetKeyCode() == AxKeys.Enter)
            {
                popupContainerInfo.Visible = false;
                msg.SetHandled(true);
            }
        }

        /// <summary>
        /// Dialog size pushes and pops are ignored for popup containers.
        /// </summary>
        public void PushDialogSize(AxSize size, bool ignoreOriginalSize)
        {
        }

        public void PopDialogSize()
        {
        }

        public AxRectangle EditorRect
        {
            get
            {
                // A popup container reports no editor area.
                return AxRectangle.Empty;
            }
        }

        public ContainerPopupHost(PopupContainerInfo popupContainerInfo, IPopupHost parentPopupHost)
        {
            this.popupContainerInfo = popupContainerInfo;
            this.parentPopupHost = parentPopupHost;
        }
    }
}
