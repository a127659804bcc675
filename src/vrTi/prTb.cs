/*
 * Draws a docked side indicator that lives inside its own popup. The constructor configures the
 * popup and makes this control its content, Show places the popup at a point, and Hide closes it.
 * The dock side set through krTG only changes how OnPaint fills the bounds.
 */
using Quaratia.Platform;
using B12G;
using f1JK;
using gUig;
using JU8a;
using KABK;
using NA5v;
using oABs;
using pA5n = global::Geometry.Rect;
using VABn;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;

namespace vrTi
{
    public class prTb : YOFg
    {
        private readonly Popup popup;

        private DockStyle dock;

        public Popup brTB()
        {
            return popup;
        }

        public DockStyle vrT3()
        {
            return dock;
        }

        public void krTG(DockStyle dockStyle)
        {
            dock = dockStyle;
        }

        public override bool kLSk()
        {
            return false;
        }

        public prTb()
        {
            dLvA.DLvO.MTTr();
            // The popup is constructed with closeOnClickOutside true, but the property is set to
            // false a few lines later, so the later value applies; hit testing is off.
            Popup newPopup = new Popup(closeOnClickOutside: true);
            newPopup.sUpf = true;
            newPopup.CloseOnClickOutside = false;
            newPopup.fUpm = true;
            newPopup.ShowsInformation = true;
            newPopup.HitTestEnabled = false;
            popup = newPopup;
            eOsH(BorderStyle.None);
            brTB().Content = this;
        }

        public void Hide()
        {
            brTB().Hide();
        }

        public void Show(dAPE location)
        {
            C123.O127().dL2S(brTB(), location, null);
        }

        public override void OnPaint(i1Ju args)
        {
            fABu color = yUir.zUBD().YUrp();
            // Left dock draws a solid 4-unit strip at the left edge, then a gradient over the rest
            // that fades from alpha 100 to 0. For a width of 50, the strip covers 4 and the
            // gradient covers 46.
            if (vrT3() == DockStyle.Left)
            {
                args.a1Jl().aFg7(new ColorBrush(color), new pA5n(GO90().Location, 4.0, GO90().Height));
                pA5n gradientBounds = new pA5n(new dAPE(GO90().X + 4.0, GO90().Y), GO90().Width - 4.0, GO90().Height);
                args.a1Jl().aFg7(new hABv((GA5f)gradientBounds, color.WithAlpha(100), color.WithAlpha(0), 0.0), gradientBounds);
            }
            else if (vrT3() == DockStyle.Right)
            {
                // Right dock mirrors the left case: the strip sits at the right edge, and the
                // gradient, turned 180 degrees, fills the remaining width to its left.
                args.a1Jl().aFg7(new ColorBrush(color), new pA5n(new dAPE(GO90().Right - 4.0, GO90().Y), 4.0, GO90().Height));
                pA5n gradientBounds = new pA5n(new dAPE(GO90().X, GO90().Y), GO90().Width - 4.0, GO90().Height);
                args.a1Jl().aFg7(new hABv((GA5f)gradientBounds, color.WithAlpha(100), color.WithAlpha(0), 180.0), gradientBounds);
            }
            else
            {
                // Any other dock fills the whole bounds with the solid color.
                args.a1Jl().aFg7(new ColorBrush(color), GO90());
            }
        }
    }
}
