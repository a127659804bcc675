/*
 * Keeps a list of AdaptiveViewItem entries built from eOn7 views and reads or sets their selection
 * by view Id. OnItemsChanged is registered with the base list in the constructor, and each call to
 * it raises selectionChanged. Subscribers attach through AddSelectionChanged and detach through
 * RemoveSelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdaptiveViewItems;
using COnD;
using oU6G;
using P14K;
using pIyO;

namespace AdaptiveViewLists
{
    public class AdaptiveViewList : hU6Y<AdaptiveViewItem>
    {
        private readonly SimpleWeakEvent selectionChanged;

        public AdaptiveViewList()
        {
            this.selectionChanged = new SimpleWeakEvent();
            // The handler given to base.TU6o receives o14S<AdaptiveViewItem> arguments;
            // OnItemsChanged ignores them and raises selectionChanged for every call.
            base.TU6o(new EventHandler<o14S<AdaptiveViewItem>>(this.OnItemsChanged));
        }

        private void OnItemsChanged(object sender, o14S<AdaptiveViewItem> e)
        {
            this.selectionChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Setter only: each view is wrapped in a new AdaptiveViewItem and passed to HU6J, in the
        /// order of the sequence.
        /// </summary>
        public IEnumerable<eOn7> AdaptiveViews {
			set{
                foreach (eOn7 adaptiveView in value)
                {
                    HU6J(new AdaptiveViewItem(adaptiveView));
                }
            }
		}

        /// <summary>
        /// The query is lazy, so Selected is read when the result is enumerated, not when this
        /// method returns.
        /// </summary>
        public IEnumerable<Guid> GetSelectedIds()
        {
            return from x in base.Items
                   where x.Selected
                   select x.GetView().Id;
        }

        /// <summary>
        /// Only sets matching items to selected. Items whose Id is not in value keep their current
        /// state, so this adds to the selection rather than replacing it. value is searched once
        /// per item through Contains.
        /// </summary>
        public void SetSelectedIds(IEnumerable<Guid> value)
        {
            foreach (AdaptiveViewItem item in from x in base.Items
                                where value.Contains(x.GetView().Id)
                                select x)
            {
                item.Selected = true;
            }
        }

        public void AddSelectionChanged(EventHandler a)
        {
            this.selectionChanged.Add(a, true);
        }

        public void RemoveSelectionChanged(EventHandler a)
        {
            this.selectionChanged.Remove(a);
        }
    }
}
