/*
 * A text control with a small arrow that opens a popup showing the given content beside itself.
 * The constructor attaches the popup to this host and optionally links a companion popup, whose
 * enabled state follows the content and whose hiding also closes this popup. LNIA shows the popup
 * and BNIM hides it, and both check visibility first, so repeated calls change nothing.
 */
using Quaratia;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using System;
using System.Windows.Forms;

namespace NNI1
{
    public class VNIy : nUd5.yUdP
    {
        private readonly JU8a.Popup popup;
        private readonly JU8a.Popup companionPopup;

        public VNIy(string text, double width, XOFN.YOFg content, FontServices.FontSpec font = null, JU8a.Popup companion = null) : base(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
        {
            dLvA.DLvO.MTTr();
            Width = width;
            JU8a.Popup newPopup = new JU8a.Popup(false);
            newPopup.IsDetached = false;
            newPopup.Host = this;
            newPopup.Content = content;
            newPopup.HitTestEnabled = false;
            newPopup.UseHostHitTest = true;
            newPopup.AllowFocus = true;
            this.popup = newPopup;
            // Each change in the content calls OnContentChanged, which updates the companion's
            // enabled state.
            content.jOTf(new EventHandler(this.OnContentChanged));
            this.companionPopup = companion;
            if (this.companionPopup != null)
            {
                // When the companion popup hides, this popup hides with it.
                this.companionPopup.VisibleChanged += new EventHandler(this.OnCompanionVisibilityChanged);
            }
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            // The companion stays enabled only while the content's YOs7 returns false.
            this.companionPopup.IsEnabled = !((XOFN.YOFg)sender).YOs7();
        }

        private void OnCompanionVisibilityChanged(object sender, EventArgs e)
        {
            if (!this.companionPopup.Visible)
            {
                this.BNIM();
            }
        }

        public override void OnPaint(f1JK.i1Ju context)
        {
            base.OnPaint(context);
            global::Geometry.Size2D arrowSize = new global::Geometry.Size2D(10.0, 5.0);
            // The 10 by 5 arrow box ends 10 units inside the right edge.
            double left = this.Right - arrowSize.Width - 10.0;
            double Height = this.Height;
            // The arrow is centred vertically: for Height 30, its top is at 15 - 2.5 = 12.5.
            global::Geometry.Rect arrowBounds = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(left, Height / 2.0 - arrowSize.Height / 2.0), arrowSize);
            AAfl.ShapePath arrow = new AAfl.ShapePath(0.0, BoxModel.BorderBox);
            arrow.AddTriangle(new FA45.EA4P(arrowBounds, 90.0), 0.0, TurnDirection.None);
            arrow.Close();
            xAkU.PAk1 graphics = context.a1Jl();
            // The fill is the primary text colour while base.TOsR() is false and the strong
            // contrast colour while it is true.
            graphics.QFgk(new oABs.ColorBrush(!base.TOsR() ? gUig.yUir.zUBD().PrimaryTextColor : gUig.yUir.zUBD().StrongContrastTextColor), arrow);
        }

        protected override void GL0S(b14t.c14w e)
        {
            // If the popup is closed, the event opens it and is flagged with U14n(true) before
            // base handling. If it is already open, the event passes through unflagged.
            if (!this.popup.Visible)
            {
                this.LNIA();
                e.U14n(true);
            }
            base.GL0S(e);
        }

        protected override void HLlh(EventArgs e)
        {
            base.HLlh(e);
            // Hiding the control also closes its popup, so the popup is not left open without its
            // host.
            if (!this.Visible)
            {
                this.BNIM();
            }
        }

        public void LNIA()
        {
            if (!this.popup.Visible)
            {
                // The popup is placed at the right edge, raised by a third of its content height.
                // For Top 20 and content height 90, y = 20 - 30 = -10, and uOFt converts that
                // point.
                global::Quaratia.Geometry.Vector2D location = this.uOFt(new global::Quaratia.Geometry.Vector2D(this.Right, this.Top - this.popup.Content.Height / 3.0));
                B12G.C123.O127().dL2S(this.popup, location, null);
            }
        }

        public void BNIM()
        {
            if (this.popup.Visible)
            {
                this.popup.Hide();
            }
        }
    }
}
