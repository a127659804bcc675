/*
 * Adapts a popup to the DUR8.YUR4 host interface for its windowless control host. Context menus go
 * to the parent host when there is one, and Escape or Enter can hide the popup. Dialog-size pushes
 * and pops throw NotSupportedException.
 */
using System;
using Quaratia.Constants;

namespace ControlImplementation.Popups
{
    public class PopupHostAdapter : DUR8.YUR4
    {
        private readonly JU8a.Popup popup;
        private readonly DUR8.YUR4 parentHost;

        public PopupHostAdapter(JU8a.Popup popup, DUR8.YUR4 parentHost)
        {
            this.popup = popup;
            this.parentHost = parentHost;
        }

        public void ShowContextMenu(global::Menus.MenuItem menu, global::Geometry.Rect bounds)
        {
            if (parentHost != null) {
                parentHost.ShowContextMenu(menu, bounds);
            }
        }

        public void ProcessCommandKey(S18i.p18b args)
        {
            // Escape closes only with CloseOnEscape set, Enter only when dUJ3() returns true; any
            // other key is left unhandled.
            bool close = (popup.CloseOnEscape && args.Q18m() == AxKeys.Escape)
                || (popup.dUJ3() && args.Q18m() == AxKeys.Enter);

            if (!close) {
                return;
            }

            popup.Visible = false;
            // Marks the key handled through J18n(true) once the popup is hidden.
            args.J18n(true);
        }

        public void PushDialogSize(global::Geometry.Size2D size, bool animate)
        {
            throw new NotSupportedException();
        }

        public void PopDialogSize()
        {
            throw new NotSupportedException();
        }

        public global::Geometry.Rect EditorRect
        {
            get { return global::Geometry.Rect.Empty; }
        }
    }
}
