/*
 * Keeps an ordered list of document data entries plus a dictionary from each entry's name to its
 * position, so name lookups need no scan of the list. Add, Move, RemoveAt and Rename update the
 * affected dictionary slots before raising events, and each of them then raises the changed event.
 * Removal raises the entry-removed event first. SetEntries rebuilds the index but raises nothing.
 * Name-based accessors index the dictionary directly, so an unknown name throws
 * KeyNotFoundException, while IndexOf and Contains report absence instead.
 */
namespace OldDocumentDatas
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class DocumentDataList : MryA.pryg
    {
        /// <summary>
        /// Maps each entry's Name to its index in entries; it must be rewritten whenever positions
        /// or names change, and every name-based accessor reads it.
        /// </summary>
        private readonly Dictionary<string, int> indexByName;
        private List<DocumentDataItems.DocumentDataEntry> entries;
        private readonly WeakEvents.WeakEvent<qrN5.ErNF> entryRemovedHandlers;
        private readonly EventHelpers.WeakEvent changedHandlers;

        public DocumentDataList(SzW.rz2 document) :
            base(document)
        {
            this.indexByName = new Dictionary<string, int>();
            this.entries = new List<DocumentDataItems.DocumentDataEntry>();
            entryRemovedHandlers = new WeakEvents.WeakEvent<qrN5.ErNF>();
            changedHandlers = new EventHelpers.WeakEvent();

        }

        public DocumentDataList(SzW.rz2 document, Guid id) : base(document, id)
        {
            this.indexByName = new Dictionary<string, int>();
            this.entries = new List<DocumentDataItems.DocumentDataEntry>();
            entryRemovedHandlers = new WeakEvents.WeakEvent<qrN5.ErNF>();
            this.changedHandlers = new EventHelpers.WeakEvent();
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(299366); }
        }

        public List<DocumentDataItems.DocumentDataEntry> GetEntries()
        {
            // Returns the list itself, so adding, removing or reordering through it leaves
            // indexByName stale.
            return this.entries;
        }

        public void SetEntries(List<DocumentDataItems.DocumentDataEntry> value)
        {
            // Takes the caller's list as is and rebuilds the index from scratch; with duplicate
            // names the later position wins, e.g. [A, B, A] maps A to 2.
            this.entries = value;
            this.indexByName.Clear();
            for (int i = 0; i < this.entries.Count; i++)
                this.indexByName[this.GetEntries()[i].Name] = i;
        }

        public IEnumerable<string> GetNames()
        {
            return this.entries.Select(entry => entry.Name);
        }

        public IEnumerable<DocumentDataNames.PropertyNameData> GetPropertyNames()
        {
            return entries.Select(i => i.GetPropertyName());
        }

        public IEnumerable<Guid> GetPropertyNameIds()
        {
            return entries.Select(i => i.GetPropertyName().PropertyNameId);
        }

        public void AddEntryRemovedHandler(EventHandler<qrN5.ErNF> handler)
        {
            this.entryRemovedHandlers.Add(handler, true);
        }

        public void RemoveEntryRemovedHandler(EventHandler<qrN5.ErNF> handler)
        {
            this.entryRemovedHandlers.Remove(handler);
        }

        public void AddChangedHandler(EventHandler handler)
        {
            this.changedHandlers.Add(handler, true);
        }

        public void RemoveChangedHandler(EventHandler handler)
        {
            this.changedHandlers.Remove(handler);
        }

        public void Add(string name, Quaratia.Platform.DocumentDataType type, string value = "")
        {
            // A name already present makes the call a silent no-op: nothing is replaced and no
            // event is raised.
            if (this.entries.Any(existing => existing.Name == name))
                return;
            var newEntry = new DocumentDataItems.DocumentDataEntry(this.TngZ(), name, type);
            newEntry.SetValue(value);
            var item = newEntry;
            this.entries.Add(item);
            // The new entry sits at the end, so its index is Count - 1; adding to three entries
            // stores 3.
            this.indexByName[name] = this.entries.Count - 1;
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        public bool Move(string name, int offset)
        {
            var index = 0;
            index = this.indexByName[name];
            // The target is checked against Count - 1 before removal, which matches the valid
            // insert positions after removal; out of range returns false with nothing changed and
            // no event.
            if (!global::MathUtilities.MathExtensions.IsBetween(index + offset, 0, this.entries.Count - 1, true))
                return false;
            var entry = this.entries[index];
            this.entries.RemoveAt(index);
            this.entries.Insert(index + offset, entry);
            // Only positions from the smaller of the old and new index onward shift. Example: [A,
            // B, C, D] with Move("D", -2) gives index 3 and target 1, so the list becomes [A, D,
            // B, C], and reindexing from 1 fixes D, B and C.
            this.ReindexFrom(Math.Min(index, index + offset));
            this.changedHandlers.Raise(this, EventArgs.Empty);
            return true;
        }

        private void ReindexFrom(int start)
        {
            int i;
            // Writes each entry's current position from start to the end; slots before start must
            // already be correct, and names no longer in the list are not removed here.
            for (i = start; i < this.entries.Count; ++i)
                this.indexByName[this.entries[i].Name] = i;
        }

        public void Remove(string name)
        {
            this.RemoveAt(this.indexByName[name]);
        }

        public void RemoveAt(int index)
        {
            var item = this.entries[index];
            this.entries.RemoveAt(index);
            // The old name is dropped before reindexing so the removed entry leaves no key behind;
            // later entries then shift down by one.
            if (this.indexByName.ContainsKey(item.Name))
                this.indexByName.Remove(item.Name);
            this.ReindexFrom(index);
            // Both handler sets run after the list and index are already updated.
            this.entryRemovedHandlers.Raise(this, new qrN5.ErNF(item));
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        public bool Contains(string name)
        {
            // IndexOf yields -1 for an unknown name, which lies below the lower bound 0 passed
            // here.
            return global::MathUtilities.MathExtensions.IsBetween(this.IndexOf(name), 0, this.entries.Count - 1, true);
        }

        public bool ContainsPropertyNameId(Guid propertyNameId)
        {
            // Scans the list, since the dictionary is keyed by name only.
            return this.entries.Any(entry => entry.GetPropertyName().PropertyNameId == propertyNameId);
        }

        public int IndexOf(string name)
        {
            var num = -1;
            if (this.indexByName.ContainsKey(name))
                num = this.indexByName[name];
            return num;
        }

        public DocumentDataNames.PropertyNameData GetPropertyName(string name)
        {
            return this.entries[this.indexByName[name]].GetPropertyName();
        }

        public Guid GetPropertyNameId(string name)
        {
            return GetPropertyName(name).PropertyNameId;
        }

        public DocumentDataItems.DocumentDataEntry GetEntry(string name)
        {
            return this.entries[this.indexByName[name]];
        }

        public DocumentDataItems.DocumentDataEntry GetEntryAt(int index)
        {
            return this.entries[index];
        }

        public DocumentDataNames.PropertyNameData FindPropertyName(Guid propertyNameId)
        {
            // Linear scan returning the first match in list order, or null when no entry has this
            // id.
            foreach (var current in this.entries)
                if (current.GetPropertyName().PropertyNameId == propertyNameId)
                    return current.GetPropertyName();
            return null;
        }

        public Quaratia.Platform.DocumentDataType GetDataType(string name)
        {
            return this.entries[this.indexByName[name]].Type;
        }

        public IEnumerable<string> GetValueLines(string name)
        {
            return this.entries[this.indexByName[name]].GetValueLines();
        }

        public string GetValue(string name)
        {
            return this.entries[this.indexByName[name]].GetValue();
        }

        public void SetValue(string name, string value)
        {
            // This method raises the changed event; calling SetValue on the entry itself does not.
            this.entries[this.indexByName[name]].SetValue(value);
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        public void Rename(string name, string newName)
        {
            // The new name goes into the entry's PropertyNameData, so its Name changes at once;
            // the old key is then removed and the whole index rebuilt from 0.
            this.entries[this.indexByName[name]].GetPropertyName().Name = newName;
            this.indexByName.Remove(name);
            // If newName already belongs to another entry, the rebuild leaves that key pointing at
            // whichever of the two comes later.
            this.ReindexFrom(0);
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        private bool ContainsEntry(DocumentDataItems.DocumentDataEntry entry)
        {
            // Tests by name only, so a different entry object with the same name counts as
            // contained.
            return this.indexByName.ContainsKey(entry.Name);
        }

        // Build B's callers know the members below by these names; each one is the readable
        // member it calls.

        public List<DocumentDataItems.DocumentDataEntry> Xn6b()
        {
            return this.GetEntries();
        }

        public void rn6N(List<DocumentDataItems.DocumentDataEntry> value)
        {
            this.SetEntries(value);
        }

        public IEnumerable<string> un6C()
        {
            return this.GetNames();
        }

        public IEnumerable<DocumentDataNames.PropertyNameData> bn6t()
        {
            return this.GetPropertyNames();
        }

        public IEnumerable<Guid> Pnsr()
        {
            return this.GetPropertyNameIds();
        }

        public void Kns7(EventHandler<qrN5.ErNF> handler)
        {
            this.AddEntryRemovedHandler(handler);
        }

        public void ynsG(EventHandler<qrN5.ErNF> handler)
        {
            this.RemoveEntryRemovedHandler(handler);
        }

        public void wns2(EventHandler handler)
        {
            this.AddChangedHandler(handler);
        }

        public void wnsg(EventHandler handler)
        {
            this.RemoveChangedHandler(handler);
        }

        public void xn6L(string name, Quaratia.Platform.DocumentDataType type, string value = "")
        {
            this.Add(name, type, value);
        }

        /// <summary>
        /// As with Move, an unknown name throws and an out-of-range offset returns false.
        /// </summary>
        public bool kn6h(string name, int offset)
        {
            return this.Move(name, offset);
        }

        public void pn6K(string name)
        {
            this.Remove(name);
        }

        public bool yn6T(string name)
        {
            return this.Contains(name);
        }

        public bool xn6Z(Guid propertyNameId)
        {
            return this.ContainsPropertyNameId(propertyNameId);
        }

        public DocumentDataNames.PropertyNameData Dn6W(string name)
        {
            return this.GetPropertyName(name);
        }

        public Guid cn6w(string name)
        {
            return this.GetPropertyNameId(name);
        }

        public DocumentDataItems.DocumentDataEntry Yn6M(string name)
        {
            return this.GetEntry(name);
        }

        public DocumentDataNames.PropertyNameData An6H(Guid propertyNameId)
        {
            return this.FindPropertyName(propertyNameId);
        }

        public Quaratia.Platform.DocumentDataType In6V(string name)
        {
            return this.GetDataType(name);
        }

        public IEnumerable<string> Jn6D(string name)
        {
            return this.GetValueLines(name);
        }

        public string Kn6p(string name)
        {
            return this.GetValue(name);
        }

        public void Sn6v(string name, string value)
        {
            this.SetValue(name, value);
        }

        public void Jn6X(string name, string newName)
        {
            this.Rename(name, newName);
        }
    }
}
