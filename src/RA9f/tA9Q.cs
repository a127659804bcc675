using System;
using System.Collections.Generic;
using System.Linq;
using qAHq;

namespace RA9f
{
    /// <summary>
    /// Build A's ordered list of named fields (the annotation fields of a document); the name index
    /// maps each entry's Name to its position and is kept in step with every insert, move, removal
    /// or rename. Build B holds the same class as OldDocumentDatas.DocumentDataList.
    /// </summary>
    public class tA9Q : wORE.RORG
    {
        private readonly Dictionary<string, int> indexByName;
        private List<TAHM> entries;
        private readonly lIy9.WeakEvent<P14K.o14S<TAHM>> entryRemovedHandlers;
        private readonly pIyO.SimpleWeakEvent changedHandlers;

        public tA9Q(cOam.GOad owner) : this(owner, Guid.NewGuid())
        {
        }

        public tA9Q(cOam.GOad owner, Guid id) : base(owner, id)
        {
            this.indexByName = new Dictionary<string, int>();
            this.entries = new List<TAHM>();
            this.entryRemovedHandlers = new lIy9.WeakEvent<P14K.o14S<TAHM>>();
            this.changedHandlers = new pIyO.SimpleWeakEvent();
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307448); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public List<TAHM> QA95()
        {
            return this.entries;
        }

        /// <summary>
        /// Replaces the whole list and rebuilds the name index; of two entries with one name the
        /// later position wins.
        /// </summary>
        public void BA94(List<TAHM> value)
        {
            this.entries = value;
            this.indexByName.Clear();
            for (int i = 0; i < this.entries.Count; i++)
                this.indexByName[this.entries[i].Name] = i;
        }

        public IEnumerable<string> PA9J()
        {
            return this.entries.Select(entry => entry.Name);
        }

        public IEnumerable<aAHd.DAHt> hA9p()
        {
            return this.entries.Select(entry => entry.GetPropertyName());
        }

        public void tAHg(EventHandler<P14K.o14S<TAHM>> handler)
        {
            this.entryRemovedHandlers.Add(handler, true);
        }

        public void RAHN(EventHandler<P14K.o14S<TAHM>> handler)
        {
            this.entryRemovedHandlers.Remove(handler);
        }

        public void HAHV(EventHandler handler)
        {
            this.changedHandlers.Add(handler, true);
        }

        public void AAHI(EventHandler handler)
        {
            this.changedHandlers.Remove(handler);
        }

        /// <summary>A name already present changes nothing; a new entry goes last.</summary>
        public void yA9v(string name, Quaratia.Platform.DocumentDataType type, string value = "")
        {
            if (this.entries.Any(existing => existing.Name == name))
                return;
            TAHM entry = new TAHM(this.FORD(), name, type);
            entry.SetValue(value);
            this.entries.Add(entry);
            this.indexByName[name] = this.entries.Count - 1;
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the entry by offset places (index 2 with offset -1 goes to 1); false, changing
        /// nothing, when the target falls outside the list. An unknown name throws.
        /// </summary>
        public bool jA9n(string name, int offset)
        {
            int index = this.indexByName[name];
            int target = index + offset;
            if (target < 0 || target > this.entries.Count - 1)
                return false;
            TAHM entry = this.entries[index];
            this.entries.RemoveAt(index);
            this.entries.Insert(target, entry);
            this.ReindexFrom(Math.Min(index, target));
            this.changedHandlers.Raise(this, EventArgs.Empty);
            return true;
        }

        private void ReindexFrom(int start)
        {
            for (int i = start; i < this.entries.Count; ++i)
                this.indexByName[this.entries[i].Name] = i;
        }

        /// <summary>
        /// Removal handlers hear the removed entry before the general change notice.
        /// </summary>
        public void FA90(string name)
        {
            int index = this.indexByName[name];
            TAHM entry = this.entries[index];
            this.entries.RemoveAt(index);
            this.indexByName.Remove(entry.Name);
            this.ReindexFrom(index);
            this.entryRemovedHandlers.Raise(this, new P14K.o14S<TAHM>(entry));
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        public bool rA9X(string name)
        {
            return this.indexByName.ContainsKey(name);
        }

        /// <summary>The name lookups below throw for a name that is not in the list.</summary>
        public aAHd.DAHt zA9u(string name)
        {
            return this.entries[this.indexByName[name]].GetPropertyName();
        }

        public Guid jA9K(string name)
        {
            return zA9u(name).PropertyNameId;
        }

        public TAHM nA9l(string name)
        {
            return this.entries[this.indexByName[name]];
        }

        /// <summary>The first field with this property name id, or null.</summary>
        public aAHd.DAHt cA9k(Guid propertyNameId)
        {
            foreach (TAHM entry in this.entries)
                if (entry.GetPropertyName().PropertyNameId == propertyNameId)
                    return entry.GetPropertyName();
            return null;
        }

        public Quaratia.Platform.DocumentDataType IA97(string name)
        {
            return nA9l(name).Type;
        }

        public IEnumerable<string> lA9D(string name)
        {
            return nA9l(name).GetValueLines();
        }

        public string fA9C(string name)
        {
            return nA9l(name).RAHB();
        }

        public void vA9R(string name, string value)
        {
            nA9l(name).SetValue(value);
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Renames the shared name object, so the entry's Name changes with it, and rebuilds the
        /// index; an entry that already has newName is not checked for.
        /// </summary>
        public void iA96(string name, string newName)
        {
            nA9l(name).GetPropertyName().Name = newName;
            this.indexByName.Remove(name);
            this.ReindexFrom(0);
            this.changedHandlers.Raise(this, EventArgs.Empty);
        }
    }
}
