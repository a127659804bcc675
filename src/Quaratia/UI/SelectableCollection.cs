/*
 * Holds widgets that can be selected or deselected all at once. Each change of a hooked child is
 * passed on as ChildChanged, with that child as the event's item.
 */
using System;
using System.Linq;
using Quaratia.Core;
using Quaratia.DataModel;
namespace Quaratia.UI
{
    /// <summary>
    /// Modified controlled collection for <see cref="IWidget"/>.
    /// </summary>
    public class SelectableCollection<T> : ControlledCollection<T> where T : IWidget
    {
        readonly HandlerList<EventArgs<T>> childChangedHandlers = new HandlerList<EventArgs<T>>();

        public event EventHandler<EventArgs<T>> ChildChanged
        {
            add { childChangedHandlers.Add(value, true); }
            remove { childChangedHandlers.Remove(value); }
        }

        /// <summary>
        /// Only the first item of the change gets the child handler.
        /// </summary>
        void handleOnChanged(object sender, ItemsEventArgs e)
        {
            ((IWidget)e.Items.Item(0)).AddChangedHandler(this.handleChildPropsChanged);
        }

        void handleChildPropsChanged(object sender, EventArgs a)
        {
            this.childChangedHandlers.Raise(this, new EventArgs<T>((T)sender));
        }

        public bool AllSelected
        {
            // An empty collection counts as all selected, because All returns true when there are
            // no items.
            get { return this.Items.All(widget => widget.Selected); }
        }

        public void SelectAll()
        {
            foreach (var widget in this.Items) {
                widget.Selected = true;
            }
        }

        public void DeselectAll()
        {
            foreach (var widget in this.Items) {
                widget.Selected = false;
            }
        }
    }
}
