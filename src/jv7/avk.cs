using System;
using b14t;
using q1JU;
using Quaratia.Platform;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace jv7
{
    /// <summary>
    /// Split button of build A that opens a popup placed 5 units below its bottom edge (the twin of
    /// build C's aHl.GHr).
    /// </summary>
    public class avk : oOIL.zOIq
    {
        private readonly JU8a.Popup popup;

        private readonly bool isToggle;

        public avk(EAkj.xAkT image, JU8a.Popup popup, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Panel, string toolTip = "", bool isToggle = false, bool isLink = true)
        {
            dLvA.DLvO.MTTr();
            this.isToggle = isToggle;
            BOyW(true);
            // Mini size gets a one-unit upward shift.
            mOIh(size != ControlSize.Mini ? new dAPE(0.0, 0.0) : new dAPE(0.0, -1.0));
            nOIp(size);
            TOIt(context);
            Image = image;
            ToolTip = toolTip;
            JOyk(isLink);
            this.popup = popup;
            // The offset uses the height after the size is applied.
            popup.Owner = this;
            popup.Position = new dAPE(0.0, Height + 5.0);
            popup.IsTopMost = false;
        }

        protected override void GL0S(c14w e)
        {
            if (CO95())
            {
                // A toggle only closes an open popup here; otherwise the click opens or closes it.
                if (isToggle || popup.Visible)
                {
                    ClosePopupIfOpen();
                }
                else
                {
                    popup.Show();
                }
            }
            base.GL0S(e);
        }

        private void ClosePopupIfOpen()
        {
            if (popup.Visible)
            {
                popup.Hide();
            }
        }

        protected override void OnSplitClick(P1J1 e)
        {
            // The popup goes to the host only once it has settled, as C's GHr:79-84 and B's
            // WNw:58-71 hand it over (Register, eYUW) before the base handling.
            if (popup.IsSettled)
            {
                XOF4(popup);
            }
            base.OnSplitClick(e);
        }
    }
}
