/*
 * Base class for filter drop-down menus. A subclass calls CreateItem for each entry, which hooks
 * the click to OnItemClicked and queues the item. It then calls LayoutItems once to size the menu
 * and pass the items on. FilterChanged subscribers are notified through RaiseFilterChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.WindowlessControls;
using B12G;
using b14t;
using hOM0;
using pIyO;
using V6f;
using XOFN;

namespace FilterMenus
{
    public abstract class FilterMenuBase : wOMe
    {
        private readonly List<YOFg> items;
        private readonly SimpleWeakEvent changedHandlers;

        protected FilterMenuBase() : base(true, 0d, true, (IEnumerable<YOFg>)null)
        {
            items = new List<YOFg>();
            changedHandlers = new SimpleWeakEvent();
        }

        public event EventHandler FilterChanged
        {
            add { changedHandlers.Add(value, true); }
            remove { changedHandlers.Remove(value); }
        }

        protected abstract void OnItemClicked(object sender, c14w e);

        protected void AddItem(YOFg item)
        {
            items.Add(item);
        }

        protected void LayoutItems()
        {
            // Max throws InvalidOperationException on an empty list, so at least one item must be
            // added before layout.
            Width = items.Max(item => item.Width);
            jOFZ(items);
            // Clearing leaves the pending list holding only items added after this layout.
            items.Clear();
        }

        protected FilterMenuItem CreateItem(string text, bool selected, SelectedType type = SelectedType.CheckBox, string toolTip = null)
        {
            var item = new FilterMenuItem(text, selected, C123.v128().iUY9(), type, toolTip);
            item.GOLJ(new EventHandler<c14w>(OnItemClicked));
            AddItem(item);
            return item;
        }

        protected void RaiseFilterChanged()
        {
            changedHandlers.Raise(this, EventArgs.Empty);
        }
    }
}
