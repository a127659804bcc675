/*
 * Tree-node control for a master descriptor: the constructor sets image index 0, marks the node
 * expandable and copies the descriptor's name into Text. Expand, collapse and rename requests go
 * to the parent tree view, and the displayed node text switches between two string-table entries
 * by expansion state.
 */
using Quaratia.MapModel;
using System.Windows.Forms;

namespace Quaratia.Interaction.Widgets.RTWidgets
{
    public class RTMasterTreeViewNodeControl : Quaratia.Interaction.RTMasterTreeViewNodeControlBase
    {
        private MasterDescriptor _masterDesc;

        public MasterDescriptor MasterDesc
        {
            set
            {
                this._masterDesc = value;
                // Assigning null clears the stored descriptor but leaves Text unchanged, which is
                // what happens in Dispose.
                if (this._masterDesc != null)
                {
                    base.Text = this._masterDesc.Name;
                }
            }
        }
        public RTMasterTreeViewNodeControl(MasterDescriptor md)
        {
            base.SetImageIndex(0);
            base.SetExpandable(true);
            this.MasterDesc = md;
        }
        public override void Dispose()
        {
            base.Dispose();
            this.MasterDesc = null;
        }
        public override string NodeText
        {
            get
            {
                // The getter ignores both the descriptor name and the stored text and returns one
                // of two fixed strings chosen only by whether the node is expanded.
                if (base.IsExpanded())
                {
                    return StringTable.Get(64502);
                }
                return StringTable.Get(64474);
            }
            set
            {
                base.NodeText = value;
            }
        }
        public override void ToggleExpand()
        {
            if (base.IsExpanded())
            {
                base.GetParentTreeView().Collapse(this, true, true);
            }
            else
            {
                base.GetParentTreeView().Expand(this, true, true, true);
            }
        }
        public override void NodeRenamed(string newName)
        {
            // Renaming mode is turned off before the tree view applies the new name.
            base.SetRenaming(false);
            base.GetParentTreeView().RenameNode(this, newName);
        }
    }
}
