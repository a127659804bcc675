using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace Vrr4
{
    /// The rest of GroupElement: the members its callers know by their build-B names.
    public abstract partial class GroupElement
    {
        /// Whether this is a local default style: such a style keeps every prop and only marks
        /// cleared ones not overridden (see ClearProp).
        public bool CnnV
        {
            get { return IsLocalDefaultStyle; }
            set { IsLocalDefaultStyle = value; }
        }

        /// Keeps only the props of the given names: every other prop is dropped. Names that have
        /// no prop yet are not added (AddDefaultProps does that).
        public void Hnnj(IEnumerable<PName> pnames)
        {
            BGc.IGt<PName> keep = FHt.jHD.I2eH<PName>(pnames);
            foreach (PName pn in FHt.jHD.c2ed<PName>(PropNames))
            {
                if (!keep.Contains(pn))
                    DropProp(pn);
            }
        }

        /// Sets this element's props from the given ones: SetFromProps, with actual as its
        /// dropIfDefault and fromOverride as its excludeSourceNames.
        public bool Onnu(IEnumerable<qreK.PropertyValue> source, bool actual = true, bool fromOverride = false)
        {
            return SetFromProps(source, actual, fromOverride);
        }

        public void rnn2(PName name, object value, bool markIndeterminate = false)
        {
            GetSetPropValue(name, value, markIndeterminate);
        }

        /// Props that are overridden
        public IEnumerable<qreK.PropertyValue> YnnL()
        {
            return OverriddenProps;
        }

        public void tnnf(EventHandler<u7n.R7b<PName>> handler)
        {
            PropChanged += handler;
        }

        public void EnnP(EventHandler<C5a.j5B<qreK.PropertyValue>> handler)
        {
            PropObjectChanged += handler;
        }

        /// Gives the fills the element's size once the props are all set (a style read from an
        /// older file gets its fills before its size); an element without a size is left as it is.
        public void PnnO()
        {
            if (props.ContainsKey(PName.SIZE))
                UpdateFillSizes();
        }

        /// The copy gets props of its own, equal to this element's, and no listeners; the
        /// element's own fields (name, id, capabilities) are taken as they are.
        public override MryA.pryg KngJ(SzW.rz2 newOwner, bool saveExternally = false)
        {
            GroupElement copy = (GroupElement)base.KngJ(newOwner, saveExternally);
            copy.props = new Dictionary<PName, qreK.PropertyValue>();
            copy.propChangedListeners = null;
            copy.propObjectChangedListeners = null;
            copy.pendingChanges = null;
            foreach (qreK.PropertyValue prop in Props)
            {
                qreK.PropertyValue own = qreK.PropertyValue.Create(prop.Name, prop.Value, fraD.xraI.qESJ(407894) + Name);
                own.CopyFrom(prop, true, true, newOwner);
                copy.AddProp(own);
            }
            return copy;
        }
    }
}
