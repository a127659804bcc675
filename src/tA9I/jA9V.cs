using System;
using System.Collections.Generic;
using System.Linq;
using qAHq;

namespace tA9I
{
    /// <summary>
    /// Build A's named view over a field set (RA9f.tA9Q): an ordered pick of its entries. It raises
    /// events when its name or its entries change; entries are dropped when the field set reports
    /// them removed. Build B holds the same class as hrN1.hrNc.
    /// </summary>
    public class jA9V : wORE.RORG
    {
        private readonly List<TAHM> items;
        private string name;
        private readonly pIyO.SimpleWeakEvent itemsChanged;
        private readonly pIyO.SimpleWeakEvent nameChanged;

        /// <summary>
        /// Subscribing here is what removes an entry on its own when the field set removes it; the
        /// Guid constructor does not subscribe.
        /// </summary>
        public jA9V(cOam.GOad owner, string name, RA9f.tA9Q source) : base(owner)
        {
            this.items = new List<TAHM>();
            this.nameChanged = new pIyO.SimpleWeakEvent();
            this.itemsChanged = new pIyO.SimpleWeakEvent();
            source.tAHg(this.nA9L);
            this.Name = name;
        }

        /// <summary>No name is set and no field set is followed.</summary>
        public jA9V(cOam.GOad owner, Guid id) : base(owner, id)
        {
            this.items = new List<TAHM>();
            this.nameChanged = new pIyO.SimpleWeakEvent();
            this.itemsChanged = new pIyO.SimpleWeakEvent();
        }

        public void TL6o(EventHandler handler)
        {
            this.nameChanged.Add(handler, true);
        }

        public void FL6Q(EventHandler handler)
        {
            this.nameChanged.Remove(handler);
        }

        public void QA9j(EventHandler handler)
        {
            this.itemsChanged.Add(handler, true);
        }

        public void GA9b(EventHandler handler)
        {
            this.itemsChanged.Remove(handler);
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(308056); }
        }

        // The stored keys of a view are hidden strings; nothing is written or read here.
        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public string Name
        {
            get { return this.name; }
            set
            {
                // The event fires on every assignment, even when the value is unchanged.
                this.name = value;
                this.nameChanged.Raise(this, EventArgs.Empty);
            }
        }

        public IEnumerable<TAHM> XA9F()
        {
            return this.items;
        }

        public IEnumerable<aAHd.DAHt> fA99()
        {
            return this.items.Select(item => item.GetPropertyName());
        }

        public bool UA9U(aAHd.DAHt property)
        {
            return this.items.Any(item => item.GetPropertyName() == property);
        }

        public void TA9O(TAHM item)
        {
            this.items.Add(item);
            this.itemsChanged.Raise(this, EventArgs.Empty);
        }

        public void YA9A()
        {
            this.items.Clear();
            this.itemsChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>Removing something absent raises no event.</summary>
        public void RA9M(TAHM item)
        {
            if (this.items.Remove(item))
                this.itemsChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Moves the entry by offset; false when it is absent or the target falls outside
        /// 0..Count-1. Example: index 1, offset 2, Count 4 moves it to index 3.
        /// </summary>
        public bool jA9q(TAHM item, int offset)
        {
            int index = this.items.IndexOf(item);
            if (index < 0 || index + offset < 0 || index + offset > this.items.Count - 1)
                return false;
            this.items.RemoveAt(index);
            this.items.Insert(index + offset, item);
            this.itemsChanged.Raise(this, EventArgs.Empty);
            return true;
        }

        public void nA9L(object sender, P14K.o14S<TAHM> e)
        {
            this.RA9M(e.o147());
        }
    }
}
