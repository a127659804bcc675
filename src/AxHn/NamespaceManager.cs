/*
 * Keeps an ordered list of ItemType entries and a dictionary from each name to its position, so
 * name lookups become direct list reads. Each change (adding, moving, removing, renaming,
 * replacing the list) edits the list first. It then rewrites the shifted dictionary positions and
 * raises namesChanged. Removal also raises typeMapChangedSafe with the removed item before
 * namesChanged. Lookups that index the dictionary directly throw for an unknown name, while tmlP,
 * omli and smlQ report absence as -1, false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using gzw;
using global::Events;
using MxHm;
using pxsC;
using rVz;
using IxHz = global::DocumentNames.DocumentNameProperty;
using wxDc;
using xxHt;
using Shared.Numerics;

namespace AxHn
{
    public class NamespaceManager : gxsT
    {
        /// <summary>
        /// Invariant: each value is that name's current index in types, so any reorder or removal
        /// must rewrite the entries that moved.
        /// </summary>
        private readonly Dictionary<string, int> nameIndexMap = new Dictionary<string, int>();
        private List<ItemType> types = new List<ItemType>();
        private readonly global::Events.WeakEvent<ItemTypeEventArgs> typeMapChangedSafe = new global::Events.WeakEvent<ItemTypeEventArgs>();
        private readonly global::Events.WeakEvent<EventArgs> namesChanged = new global::Events.WeakEvent<EventArgs>();


        public NamespaceManager(qzn node) : base(node) { }
        public NamespaceManager(qzn node, Guid id) : base(node, id) { }

        public override string TypeName => FxDB.bJku(299716);

        [SpecialName] public List<ItemType> Ymlb() { return types; }

        [SpecialName]
        public void rmlD(List<ItemType> types)
        {
            this.types = types;
            // Stale positions from the old list are cleared before rebuilding; if the new list
            // repeats a name, its last index wins.
            nameIndexMap.Clear();
            for (int index = 0; index < this.types.Count; ++index) { nameIndexMap[Ymlb()[index].Name] = index; }
        }
        [SpecialName] public IEnumerable<string> umlo() { return from item in types select item.Name; }
        [SpecialName] public IEnumerable<IxHz> cmld() { return from item in types select item.BmlX(); }
        [SpecialName] public IEnumerable<Guid> mmlH() { return from item in types select item.BmlX().PropertyNameId; }

        [SpecialName] public void bmlV(EventHandler<ItemTypeEventArgs> a) { typeMapChangedSafe.Add(a, true); }
        [SpecialName] public void Xml2(EventHandler<ItemTypeEventArgs> a) { typeMapChangedSafe.Remove(a); }

        [SpecialName] public void cml5(EventHandler a) { namesChanged.Add(a, true); }
        [SpecialName] public void Jmle(EventHandler a) { namesChanged.Remove(a); }

        public void Nml4(string name, DocumentDataType type, string superName = "")
        {
            // A duplicate name is ignored with no event.
            if (types.Any(item => item.Name == name)) { return; }
            var superType = new ItemType(Vmsi(), name, type);
            superType.gmZt(superName);
            types.Add(superType);
            // The new item is last, so its position is Count - 1 and no other entry shifts.
            nameIndexMap[name] = types.Count - 1;
            namesChanged.Raise(this, EventArgs.Empty);
        }
        public bool NmlO(string name, int moveToStep)
        {
            // Throws KeyNotFoundException for an unknown name.
            var index = nameIndexMap[name];
            // The destination index + moveToStep is checked against 0 and Count - 1; outside that,
            // the method returns false with no change and no event.
            if (NumberExtensions.IsBetween(index + moveToStep, 0, types.Count - 1, true))
            {
                var target = types[index];
                types.RemoveAt(index);
                types.Insert(index + moveToStep, target);
                // Only positions from the lower of the old and new index onward shift. Example:
                // with four items, moving index 1 by +2 inserts at 3 and reindexes from 1, and
                // moving index 3 by -2 inserts at 1 and also reindexes from 1.
                ReindexFrom(Math.Min(index, index + moveToStep));
                namesChanged.Raise(this, EventArgs.Empty);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the entries for every item from start to the end of the list and leaves earlier
        /// entries untouched.
        /// </summary>
        private void ReindexFrom(int start)
        {
            var index = start;
            while (true)
            {
                if (index >= types.Count) { return; }
                nameIndexMap[types[index].Name] = index;
                ++index;
            }
        }

        public void Hmlx(string name) { fmla(nameIndexMap[name]); }
        public void fmla(int index)
        {
            var target = types[index];
            types.RemoveAt(index);
            if (nameIndexMap.ContainsKey(target.Name))
            {
                nameIndexMap.Remove(target.Name);
            }
            // After RemoveAt each later item sits one place lower, so reindexing starts at the
            // removed index.
            ReindexFrom(index);
            // Subscribers such as NameManager.qmIz get the removed item before the general names
            // notification.
            typeMapChangedSafe.Raise(this, new ItemTypeEventArgs(target));
            namesChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// tmlP returns -1 for unknown names, which is out of range, so the result is false.
        /// </summary>
        public bool omli(string type) { return NumberExtensions.IsBetween(tmlP(type), 0, types.Count - 1, true); }
        public bool Mmlg(Guid propertyNameId) { return types.Any(item => item.BmlX().PropertyNameId == propertyNameId); }

        public int tmlP(string type) { return !nameIndexMap.ContainsKey(type) ? -1 : nameIndexMap[type]; }

        public IxHz Jmlk(string type) { return types[nameIndexMap[type]].BmlX(); }

        public Guid Cml3(string type) { return Jmlk(type).PropertyNameId; }

        public ItemType aml1(string name) { return types[nameIndexMap[name]]; }

        public ItemType XmlK(int index) { return types[index]; }

        /// <summary>
        /// Linear scan that returns the first match, or null when no entry has that id.
        /// </summary>
        public IxHz smlQ(Guid propertyNameId)
        {
            foreach (var current in types)
            {
                if (current.BmlX().PropertyNameId == propertyNameId)
                {
                    return current.BmlX();
                }
            }
            return null;
        }
        public DocumentDataType KmlG(string name) { return types[nameIndexMap[name]].Type; }
        public IEnumerable<string> kmlE(string name) { return types[nameIndexMap[name]].TmlL(); }
        public string gmlI(string name) { return types[nameIndexMap[name]].YmZw(); }

        public void amll(string name, string superName)
        {
            types[nameIndexMap[name]].gmZt(superName);
            namesChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Renaming drops the old name's entry from the map; all positions are rewritten so the new
        /// name resolves.
        /// </summary>
        public void wmlZ(string name, string newName)
        {
            // Throws for an unknown name before anything is changed.
            types[nameIndexMap[name]].BmlX().Name = newName;
            nameIndexMap.Remove(name);
            ReindexFrom(0);
            namesChanged.Raise(this, EventArgs.Empty);
        }
    }
}
