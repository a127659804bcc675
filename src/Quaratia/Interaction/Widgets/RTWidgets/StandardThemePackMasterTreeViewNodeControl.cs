/*
 * Tree-view node control that shows a MasterItem: it follows the item's MasterChanged event to
 * redraw itself in the parent tree, reads its text from the item and picks a tooltip by the item's
 * master mode.
 */
using System;
using System.ComponentModel.Design;
using Quaratia.Types.Document;
using Quaratia.Interaction.Layout;
using Quaratia.Platform;

namespace Quaratia.Interaction.Widgets.RTWidgets
{
    public class StandardThemePackMasterTreeViewNodeControl : XDLibMasterTreeViewNodeControl
    {
        public override IDrawable Item
        {
            get
            {
                return base.Item;
            }
            set
            {
                // The old item's handler is removed before the swap so that item no longer
                // refreshes this node; any non-null item must be a MasterItem or the cast throws.
                if (Item != null)
                {
                    ((MasterItem)Item).MasterChanged -= MasterItem_MasterChanged;
                }
                base.Item = value;
                if (Item != null)
                {
                    ((MasterItem)Item).MasterChanged += MasterItem_MasterChanged;
                }
            }
        }
        private void MasterItem_MasterChanged(object sender, EventArgs e)
        {
            base.GetParentTreeView().UpdateNode(this, -1);
        }
        public override string NodeText
        {
            get
            {
                // The text always comes from the item, not from the value stored through the base
                // setter.
                return ((MasterItem)Item).GetText();
            }
            set
            {
                base.NodeText = value;
            }
        }
        public override string NodeToolTip
        {
            get
            {
                // Three modes map to localized strings; any other mode gives null.
                switch (((MasterItem)Item).GetMasterMode())
                {
                case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal:
                    return LocalizedStrings.Get(StringTable.Get(64526));
                case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background:
                    return LocalizedStrings.Get(StringTable.Get(64558));
                case Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget:
                    return LocalizedStrings.Get(StringTable.Get(64634));
                }
                return null;
            }
        }
    }
}
