/*
 * A grid control that shows a text label, optionally followed by an image, and holds per-item
 * state: a linked account, a flag and a disabled state. The constructor sets two track lists,
 * builds the label from the given text and sizes the control to fit it. gtqV can later append an
 * image.
 */
#nullable enable
using System;

namespace wqi
{
    public class Wqy : global::MelsaVan.Models.Grid.GridTrackSizeList, Sq6.wqZ
    {

        public string ktqS;
        public string Btqn;
        public string RtqU;
        public Quaratia.Platform.ShortcutFileType XtqY;
        /// <summary>
        /// Comes from the account set through utq2, or Guid.Empty while none is set.
        /// </summary>
        public Guid UserId
        {
            get
            {

                if (account != null)
                {
                    return account.UserId;
                }
                return Guid.Empty;
            }
        }

        private Hvl.kvr account = null;

        public Hvl.kvr MCDs()
        {
            return account;
        }

        public void utq2(Hvl.kvr value)
        {
            account = value;
        }

        private bool flagged = false;

        public bool ntqf()
        {
            return flagged;
        }

        public void Jtq5(bool value)
        {
            flagged = value;
        }

        private bool disabled = false;

        public bool Ktqp;

        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                // Changing the state also swaps the label's style name, so the label's look
                // follows the state.
                disabled = value;
                this.label.SetStyleName(disabled ? wxDc.FxDB.bJku(53554) : wxDc.FxDB.bJku(53518));
            }
        }

        /// <summary>
        /// Reads the label, which was built from the constructor text, so assigning Btqn afterwards
        /// does not change it.
        /// </summary>
        public override string Text
        {
            get
            {
                return label.Text;
            }
        }

        private readonly V0H.TextLabel label;

        public bool CtqL = false;

        public string? etqj = null;

        public Wqy(string _Text)
        {
            VxDz.txDm.oWct5B();
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Btqn = _Text;
            label = new V0H.TextLabel(Btqn, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // Minimum size is the label's measured size plus 20 units of width. The height then
            // starts at that minimum.
            MinimumSize = label.LvrX() + new global::Quaratia.SizeD(20d, 0d);
            Height = MinimumHeight;
            AddControls(new GnV.JnP[] { label });
        }

        public void gtqV(ox7b.IImage source)
        {
            y0m.v0w d = new y0m.v0w();
            d.csmg(hKg.eKU.IyKk(source, "", 0, true));
            d.zssn(false);
            d.Wsmt(false);
            // Reserves 25 more units of width for the image. Each call adds another image and
            // another 25.
            MinimumWidth = MinimumWidth + 25d;
            Tto.JnPProvider imageElement = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, default(global::Quaratia.RectD));
            imageElement.Content = d;
            AddControl(imageElement, true);
        }
    }
}
