using System;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The list of clickable items under the name the readable callers use: build C's QOo.LOY.
    /// </summary>
    public class ItemListControl : QOo.LOY
    {
        /// <summary>Called when an item is clicked, with the item's control.</summary>
        public void AddItemClickedHandler(EventHandler<k2n.VariableEventArgs<GnV.JnP>> handler)
        {
            InternalListBox.HsJ2(handler);
        }
    }
}
