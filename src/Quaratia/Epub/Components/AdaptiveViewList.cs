/*
 * Keeps a check list of views, reports every item change as one SelectionChanged event, and reads
 * or writes the selection as view ids. The constructor hooks OnItemChanged, so each item change
 * the base model reports is passed on to SelectionChanged handlers with this list as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdaptiveView = global::dln.ulx;
using EventHandlers = global::rVz.qVm;
using Quaratia.Platform;

namespace Quaratia.Epub.Components
{
    public class AdaptiveViewList : CheckListModel<AdaptiveViewItem>
    {
        private readonly EventHandlers selectionChanged;

        public AdaptiveViewList()
        {
            selectionChanged = new EventHandlers();
            AddItemChangedHandler(new EventHandler<ItemEventArgs<AdaptiveViewItem>>(OnItemChanged));
        }

        private void OnItemChanged(object a, ItemEventArgs<AdaptiveViewItem> b)
        {
            selectionChanged.Raise(this, System.EventArgs.Empty);
        }

        public IEnumerable<AdaptiveView> AdaptiveViews
        {
            set
            {
                // Only appends one item per view; items already in the list are kept, and a
                // repeated view becomes a separate row.
                foreach (var item in value)
                {
                    AddItem(new AdaptiveViewItem(item));
                }
            }
        }

        public IEnumerable<Guid> SelectedViewIds
        {
            // Lazy: each enumeration reads the Selected flags as they are at that moment.
            get => Items.Where(item => item.Selected).Select(item => item.View.Id);
            set
            {
                // Only selects items whose view id is in value; items already selected stay
                // selected, and ids with no matching item are ignored.
                foreach (var item in Items.Where(item => value.Contains(item.View.Id)))
                {
                    item.Selected = true;
                }
            }
        }

        public event EventHandler SelectionChanged
        {
            add
            {
                selectionChanged.Add(value, true);
            }
            remove
            {
                selectionChanged.Remove(value);
            }
        }
    }
}
