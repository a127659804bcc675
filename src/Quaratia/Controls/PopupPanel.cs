/*
 * Wraps itself in an nWe.TWr that the constructor creates, configures and stores, so Hide and Show
 * act on that popup; Show passes it and a location to B7o.O78.jq5V().iFRW. OnPaint fills the
 * bounds with one color, or, when ShadowSide is Left or Right, paints a 4-unit solid strip on that
 * edge and a gradient over the remaining width.
 */
using Quaratia.Platform;

namespace Quaratia.Controls
{
    public class PopupPanel : Qw3.kwG
    {
        private readonly nWe.TWr popup;
        /// <summary>
        /// Read only by OnPaint; any value other than Left or Right gives a plain fill of the whole
        /// bounds.
        /// </summary>
        private DockStyle shadowSide;
        public nWe.TWr Popup
        {
            get
            {
                return this.popup;
            }
        }
        public DockStyle ShadowSide
        {
            get
            {
                return this.shadowSide;
            }
            set
            {
                this.shadowSide = value;
            }
        }
        public override bool NFNU()
        {
            return false;
        }
        public PopupPanel()
        {
            Lraj.eraw.uYtZJ6();
            nWe.TWr twr = new nWe.TWr(true);
            twr.MY3E = true;
            twr.WYRZ(false);
            twr.SY3Y = true;
            twr.UYRN(true);
            twr.LYir(false);
            this.popup = twr;
            this.iYQg(BorderStyle.None);
            this.Popup.LYRm(this);
        }
        public void Hide()
        {
            this.Popup.Hide();
        }
        public void Show(irxv.srxh location)
        {
            B7o.O78.jq5V().iFRW(this.Popup, location, null);
        }
        public override void OnPaint(N7s.v7P args)
        {
            XrKJ.WrKo color = hOX.TOf.Uqam().Aqda();
            if (this.ShadowSide == DockStyle.Left)
            {
                // Example: with bounds X=0 and Width=200 the strip covers 0–4 and the gradient
                // covers 4–200, going from alpha 100 to alpha 0.
                args.OqSN().FFQD(new FrKM.ErKs(color), new DrxM.prxs(this.xYLk().Location, 4.0, this.xYLk().Height));
                DrxM.prxs area = new DrxM.prxs(new irxv.srxh(this.xYLk().X + 4.0, this.xYLk().Y), this.xYLk().Width - 4.0, this.xYLk().Height);
                args.OqSN().FFQD(new crKZ.LinearGradient(area, color.WithAlpha(100), color.WithAlpha(0), 0.0), area);
            }
            else if (this.ShadowSide == DockStyle.Right)
            {
                // Mirror of the Left case: the strip covers the last 4 units and the gradient
                // covers the first Width-4 units at angle 180.
                args.OqSN().FFQD(new FrKM.ErKs(color), new DrxM.prxs(new irxv.srxh(this.xYLk().Right - 4.0, this.xYLk().Y), 4.0, this.xYLk().Height));
                DrxM.prxs area = new DrxM.prxs(new irxv.srxh(this.xYLk().X, this.xYLk().Y), this.xYLk().Width - 4.0, this.xYLk().Height);
                args.OqSN().FFQD(new crKZ.LinearGradient(area, color.WithAlpha(100), color.WithAlpha(0), 180.0), area);
            }
            else
            {
                args.OqSN().FFQD(new FrKM.ErKs(color), this.xYLk());
            }
        }
    }
}
