/*
 * Holds a name and an ordered list of ItemType attributes. It raises nameChanged on each Name
 * assignment and attributesChanged when the list is modified. Built with a NamespaceManager, it
 * subscribes qmIz to that manager's removal event, so a type deleted there is dropped here too.
 * The Guid constructor makes no such subscription and leaves the name unset.
 */
using AxHn;
using gzw;
using MmN;
using MxHm;
using pxsC;
using rVz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using IxHz = global::DocumentNames.DocumentNameProperty;
using wxDc;
using xxHt;
using Shared.Numerics;


namespace nxH2
{

    public class NameManager : gxsT, Em3
    {
        private readonly List<ItemType> attributes = new List<ItemType>();
        private string name;
        private readonly qVm nameChanged = new qVm();
        private readonly qVm attributesChanged = new qVm();


        public NameManager(qzn node, string id, NamespaceManager manager)
                : base(node)
        {
            // Assigned through the property, so nameChanged is raised here as well.
            Name = id;
            manager.bmlV(qmIz);
        }
        public NameManager(qzn node, Guid id)
                : base(node, id) { }

        [SpecialName] public void uCa3(EventHandler a) { nameChanged.Add(a, true); }
        [SpecialName] public void rCam(EventHandler a) { nameChanged.Remove(a); }

        private void OnNameChanged(EventArgs a) { nameChanged.Raise(this, a); }

        [SpecialName] public void mmlT(EventHandler a) { attributesChanged.Add(a, true); }
        [SpecialName] public void fml0(EventHandler a) { attributesChanged.Remove(a); }

        public override string TypeName => FxDB.bJku(300324);

        public string Name
        {
            get { return name; }
            set
            {
                // There is no equality check, so assigning the same value still raises
                // nameChanged.
                name = value;
                OnNameChanged(EventArgs.Empty);
            }
        }

        [SpecialName] public IEnumerable<ItemType> jmlw() { return attributes; }

        [SpecialName] public IEnumerable<IxHz> pmlh() { return attributes.Select(item => item.BmlX()); }

        public bool fmIp(IxHz name)
        {
            return attributes.Any(item => item.BmlX() == name);
        }

        private void OnAttributesChanged(EventArgs a) { attributesChanged.Raise(this, a); }

        public void cmIX(ItemType name) {
            // Duplicates are allowed, so one item may appear more than once.
            attributes.Add(name);
            OnAttributesChanged(EventArgs.Empty);
        }
        public void DmIA()
        {
            // Raises attributesChanged even when the list was already empty.
            attributes.Clear();
            OnAttributesChanged(EventArgs.Empty);
        }
        public void mmIj(ItemType name)
        {
            // An absent item is ignored with no event; List.Remove drops only the first
            // occurrence.
            if (attributes.Contains(name))
            {
                attributes.Remove(name);
                OnAttributesChanged(EventArgs.Empty);
            }
        }
        public bool ImIL(ItemType name, int moveToStep)
        {
            if (!attributes.Contains(name)) { return false; }
            // Uses the first occurrence. The move succeeds only if the destination stays within 0
            // and Count - 1; for example, index 0 with step -1 returns false.
            var index = attributes.IndexOf(name);
            if (NumberExtensions.IsBetween(index + moveToStep, 0, attributes.Count - 1, true))
            {
                attributes.RemoveAt(index);
                attributes.Insert(index + moveToStep, name);
                OnAttributesChanged(EventArgs.Empty);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void qmIz(object sender, ItemTypeEventArgs e)
        {
            // Forwards the removed item to mmIj, so a type this instance never held causes no
            // event.
            mmIj(e.tmlJ());
        }
    }
}
