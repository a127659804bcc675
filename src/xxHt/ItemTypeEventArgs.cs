/*
 * Event data holding one ItemType, which NamespaceManager fills with a removed entry and tmlJ
 * returns.
 */
using System;
using System.Runtime.CompilerServices;
using MxHm;

namespace xxHt
{
    public class ItemTypeEventArgs : EventArgs
    {
        private readonly ItemType target;

        public ItemTypeEventArgs(ItemType itemType) { target = itemType; }

        [SpecialName] public ItemType tmlJ() { return target; }
    }
}
