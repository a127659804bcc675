using System;
using System.Collections.Generic;

namespace vf7
{
    /// <summary>
    /// A pop-up list of strings under an owner control (build B's iWK.YWN). Picking an item hides
    /// the pop-up and then raises the item-picked event with the item's text.
    /// </summary>
    public class ufQ : nfA.afH
    {
        private MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel> itemList;

        private readonly pxAF.gxAJ itemFont;

        private global::Events.WeakEvent<QvK.zvS> itemPickedHandlers;

        public void Csif(EventHandler<QvK.zvS> handler)
        {
            if (itemPickedHandlers == null)
            {
                itemPickedHandlers = new global::Events.WeakEvent<QvK.zvS>();
            }
            itemPickedHandlers.Add(handler, true);
        }

        public ufQ() : base(true)
        {
            itemFont = AppRuntime.AppHost.Assets.BvNx();
            dsRp(false);
        }

        public ufQ(GnV.JnP owner, IEnumerable<string> items = null, pxAF.gxAJ font = null) : this()
        {
            qsxc(owner);
            if (font != null)
            {
                itemFont = font;
            }
            if (items != null)
            {
                fsxn(BuildList(items));
            }
        }

        /// <summary>
        /// A new list each time, sized 2 larger than its content in each direction.
        /// </summary>
        private GnV.JnP BuildList(IEnumerable<string> items)
        {
            var list = new MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel>(null);
            list.HotTracking = true;
            list.ScrollEnabled = true;
            list.ShowBorder = false;
            list.EnableMenu = false;
            list.AllowDrag = false;
            // Item padding 11 by 6 and a margin of 7 above and below, as B's YWN.gY3i and A's BUp0.bUpS.
            list.ListPadding = new global::Quaratia.RectD(11d, 6d);
            list.Margin = new global::Quaratia.RectD(0d, 7d);
            list.AddItems(Wgh.zgc.Select<string, V0H.TextLabel>(items, CreateItem));
            list.Size = new global::Quaratia.SizeD(list.InternalListBox.gsJ3() + 2d, list.ContentHeight + 2d);
            list.InternalListBox.HsJ2(new EventHandler<k2n.VariableEventArgs<V0H.TextLabel>>(OnItemPicked));
            itemList = list;
            return list;
        }

        /// <summary>
        /// The current list is disposed first, so null leaves the pop-up empty.
        /// </summary>
        public void TsiD(IEnumerable<string> items)
        {
            gsxS()?.Dispose();
            if (items != null)
            {
                fsxn(BuildList(items));
            }
        }

        private void OnItemPicked(object sender, k2n.VariableEventArgs<V0H.TextLabel> e)
        {
            Hide();
            itemPickedHandlers?.Raise(sender, new QvK.zvS(e.nvgd().Text));
        }

        /// <summary>
        /// The width never drops below the content width plus 2.
        /// </summary>
        public void osid(double minWidth)
        {
            itemList.Width = Math.Max(minWidth, itemList.InternalListBox.gsJ3() + 2d);
        }

        private V0H.TextLabel CreateItem(string text)
        {
            return new V0H.TextLabel(text, itemFont, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        }
    }
}
