/*
 * Shows a list of strings as clickable items in this control, hides the control when one is
 * clicked and passes the chosen text and its index to handlers held in a weak event. The
 * constructor and HY3R both go through BuildList, which calls gY3i to set up a new ListWidget and
 * then fills and sizes it. KY3F swaps one item's text in place, and lY3S widens the list to a
 * minimum width.
 */
namespace iWK
{

  using System;
  using nWe = nWe.TWr;
    public class YWN : nWe
    {
        private f21.ListWidget<eCr.MCy> itemList;

        private readonly orKY.DrKi itemStyle;

        private WeakEvents.WeakEvent<K7Q.X7m> itemChosenHandlers;

        [System.Runtime.CompilerServices.SpecialName]
        public void yY3k(EventHandler<K7Q.X7m> handler) 
        {
            // The weak event is created on the first subscription, so it stays null until then.
            if (itemChosenHandlers == null) 
            {
                itemChosenHandlers = new WeakEvents.WeakEvent<K7Q.X7m>();
            }
            itemChosenHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void nY3A(EventHandler<K7Q.X7m> handler) 
        {
            // Removing a handler before any has been added does nothing.
            itemChosenHandlers?.Remove(handler);
        }

        public YWN() : base(true) 
        {
            itemStyle = B7o.O78.cq50().uqHr();
            MYlo(false);
        }

        public YWN(Qw3.kwG content, System.Collections.Generic.IEnumerable<string> items = null, orKY.DrKi style = null) : this() 
        {
            cYRs(content);
            // The style is set before the items are built because CreateItem reads itemStyle.
            if (style != null) 
            {
                itemStyle = style;
            }
            if (items != null) 
            {
                LYRm(BuildList(FHt.jHD.c2ed<string>(items)));
            }
        }

        private Qw3.kwG BuildList(System.Collections.Generic.IEnumerable<string> items) {
            System.Collections.Generic.List<eCr.MCy> list = FHt.jHD.c2ed<eCr.MCy>(FHt.jHD.Select<string, eCr.MCy>(items, new kHp.VHP<string, eCr.MCy>(CreateItem)));
            // gY3i replaces itemList with a new widget, so every rebuild starts from an empty
            // list.
            gY3i(6);
            itemList.InsertItemRange(list);
            // The size is the widest item plus 2 and the content height plus 2. For example, a
            // widest item of 80 and a height of 60 give 82 by 62.
            itemList.Size = new xrnm.wrnp(itemList.ListData.WidestItemWidth + 2.0, itemList.ContentHeight + 2.0);
            itemList.ItemChanged += new EventHandler<M52.L5O<eCr.MCy>>(OnItemClicked);
            return itemList;
        }

        public void HY3R(System.Collections.Generic.IEnumerable<string> items) 
        {
            // The current content is disposed first. With null items nothing takes its place.
            cYR9()?.Dispose();
            if (items != null) {
                LYRm(BuildList(FHt.jHD.c2ed<string>(items)));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected xrnm.wrnp EY3y() {
            return new xrnm.wrnp(11.0, 8.0);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected int SY34() {
            return 0;
        }

        protected void gY3i(int itemHeight) 
        {
            f21.ListWidget<eCr.MCy> list = new f21.ListWidget<eCr.MCy>(null);
            list.iYe9(true);
            list.dYeo(true);
            list.VYeW(false);
            list.OYej(false);
            list.cYea(false);
            // The left padding is EY3y's width plus SY34, so 11 + 0 = 11. The vertical padding is
            // the given item height.
            list.Padding = new NrVy.prKz(EY3y().Width + SY34(), (double)itemHeight);
            list.PYL2(new NrVy.prKz(0.0, 7.0));
            itemList = list;
        }

        private void OnItemClicked(object sender, M52.L5O<eCr.MCy> e) {
            Hide();
            // The control hides before the handlers run. The index comes from the clicked item's
            // position in itemList.
            itemChosenHandlers?.Raise(sender, new K7Q.X7m(e.GqF3().Text, FHt.jHD.O21y<eCr.MCy>(itemList, e.GqF3())));
        }

        public void KY3F(string oldText, string newText) 
        {
            eCr.MCy mCy = null;
            // Only the first item whose text matches is replaced. If no item matches, nothing
            // changes.
            foreach (var item in itemList.Items) 
            {
                if (item.Text == oldText) 
                {
                    mCy = item;
                    break;
                }
            }
            if (mCy != null) 
            {
                int index = FHt.jHD.O21y<eCr.MCy>(itemList, mCy);
                itemList.RemoveItem(mCy);
                // The replacement item uses the default style from B7o rather than itemStyle.
                itemList.InsertItem(index, new eCr.MCy(newText, B7o.O78.cq50().uqHr(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true));
                itemList.Size = new xrnm.wrnp(itemList.ListData.WidestItemWidth + 2.0, itemList.ContentHeight + 2.0);
            }
        }

        public void lY3S(double minWidth) 
        {
            // For example, minWidth 100 with a widest item of 80 gives 100. A widest item of 120
            // gives 122.
            itemList.Width = Math.Max(minWidth, itemList.ListData.WidestItemWidth + 2.0);
        }

        private eCr.MCy CreateItem(string text) {
            return new eCr.MCy(text, itemStyle, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
        }
    }
}
