using System;

namespace SOPd
{
    /// <summary>
    /// Build A's list entry pairing an item (a style, a field name text or an aAHd.DAHt field) with
    /// a chosen flag. Build B holds the same class as jryD.SelectableObject.
    /// </summary>
    public class IOPt : wORE.RORG
    {
        private object item;
        private bool selected;

        /// <summary>The item is set before Selected.</summary>
        public IOPt(cOam.GOad owner, object item, bool selected) : base(owner, Guid.NewGuid())
        {
            this.item = item;
            Selected = selected;
        }

        /// <summary>This overload leaves the item null and the flag false.</summary>
        public IOPt(cOam.GOad owner, Guid id) : base(owner, id)
        {
        }

        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        public object nOPh()
        {
            return this.item;
        }

        /// <summary>
        /// The style's name, the item's text, or the field's name; an item of any other type
        /// throws InvalidCastException, a null item gives null.
        /// </summary>
        public string HOPn()
        {
            CO4U.gO41 style = this.item as CO4U.gO41;
            if (style != null)
                return style.Name;
            return this.item as string ?? ((aAHd.DAHt)this.item)?.Name;
        }

        public void rOPe(string name)
        {
            this.item = name;
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307486); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
