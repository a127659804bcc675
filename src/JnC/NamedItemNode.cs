/*
 * Wraps an item as a tree node whose text is the item's name, and toggles expansion through the
 * owning tree when qFmr is called. CommitEdit ends renaming before passing the new text to the
 * tree. Dispose runs the base cleanup, then drops the item reference.
 */
#pragma warning disable 1591

namespace JnC
{
    public class NamedItemNode : snF.Un1
    {
        private m9H.C9U item;
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetItem(m9H.C9U value)
        {
            this.item = value;
            // A null value clears the stored item but leaves the current Text unchanged.
            if (this.item != null) {
                this.Text = this.item.Name;
            }
        }
        
        public NamedItemNode(m9H.C9U item)
        {
            Lraj.eraw.uYtZJ6();
            this.xVe(0);
            this.FH9(true);
            // SetItem runs after the other setup calls.
            this.SetItem(item);
        }
        
        public override void Dispose()
        {
            base.Dispose();
            this.SetItem(null);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public override string gFmJ()
        {
            // Returns one of two looked-up strings, chosen by whether the node is expanded.
            if (this.IsExpanded()) {
                return fraD.xraI.qESJ(64114);
            }
            return fraD.xraI.qESJ(64086);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public override void IFmB(string value)
        {
            base.IFmB(value);
        }
        
        public override void qFmr()
        {
            // Acts as a toggle: an expanded node is collapsed, any other node is expanded.
            if (this.IsExpanded()) {
                this.GetTree().Collapse(((jVJ.OVo)(this)), true, true);
            } else {
                this.GetTree().Expand(this, true, true, true);
            }
        }
        
        public override void CommitEdit(string text)
        {
            // Renaming is switched off before the tree receives the edited text.
            this.SetIsRenaming(false);
            this.GetTree().RFdr(this, text);
        }
    }
    
}
