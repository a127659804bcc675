/*
 * Pairs an arbitrary item with a selection flag kept in an OverridableValue<bool> and derives a
 * display name from the item. The first constructor stores the item and the initial selection. The
 * second also hands a Guid to the base and leaves the item null until SetName replaces it with a
 * string.
 */
using System;
namespace jryD
{
    public class SelectableObject : MryA.pryg
    {
        private object item;
        private readonly OverrideValues.OverridableValue<bool> selected;
        public SelectableObject(SzW.rz2 a, object b, bool c)
          : base(a)
        {
            // The flag object must exist before Selected is assigned below, since the setter
            // writes through it.
            selected = new OverrideValues.OverridableValue<bool>(false, true);
            SetItem(b);
            Selected = c;
        }
        public SelectableObject(SzW.rz2 a, Guid b)
          : base(a, b)
        {
            this.selected = new OverrideValues.OverridableValue<bool>(false, true);
        }
        public bool Selected
        {
            get
            {
                return this.selected.Value;
            }
            set
            {
                this.selected.Value = value;
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public object GetItem()
        {
            return this.item;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetItem(object a)
        {
            this.item = a;
        }
        public void BindSelected(Interactions.OverrideOptions a)
        {
            this.selected.e2nF(a, null);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public string GetName()
        {
            Vrr4.GroupElement named = this.GetItem() as Vrr4.GroupElement;
            if (named != null)
                return named.Name;
            // An item that is neither named nor a string is cast to DocumentDataNames.PropertyNameData, which throws for
            // any other type; a null item gives a null name.
            return this.GetItem() as string ?? ((DocumentDataNames.PropertyNameData)this.GetItem()).Name;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetName(string a)
        {
            this.SetItem(a);
        }
        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(299404);
            }
        }
    }
}
