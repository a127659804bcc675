namespace uQ8
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Platform;

    /// <summary>
    /// A list of check boxes, one per entry; box i always stands for entries[i], and ticking a box
    /// sets its entry's Selected. Build B holds it as DVg.CheckItemList.
    /// </summary>
    public class YQa : MelsaVan.DotNet.Forms.Controls.LinesPanel<Htz.utm>
    {
        private List<Bxsc.sxsB> entries = new List<Bxsc.sxsB>();

        private readonly rVz.qVm selectionChangedHandlers = new rVz.qVm();

        private ControlSize itemSize;

        private bool allowMultipleSelection = true;

        /// <summary>
        /// Entries of boxes taken out by RemoveItem, kept until the same box is put back by
        /// InsertItem (the panel's moves remove a box and insert it again elsewhere).
        /// </summary>
        private readonly Dictionary<GnV.JnP, Bxsc.sxsB> detachedEntries = new Dictionary<GnV.JnP, Bxsc.sxsB>();

        /// <summary>Adds a handler for a change of any entry's Selected.</summary>
        public void rfP(EventHandler handler)
        {
            this.selectionChangedHandlers.Add(handler, true);
        }

        /// <summary>The size of the boxes made from here on.</summary>
        public void ifO(ControlSize value)
        {
            this.itemSize = value;
        }

        /// <summary>Shows the entries, one box each; null gives an empty list.</summary>
        public void Efu(List<Bxsc.sxsB> value)
        {
            // Old boxes are unhooked before they are removed, so a discarded box can no longer
            // write into the new entries by index.
            foreach (Htz.utm item in new List<Htz.utm>(this))
            {
                item.ov6W(this.HandleItemSelectedChanged);
                // The base removal leaves the old entries list as it is (RemoveItem below would
                // take each box's entry out of it).
                base.RemoveItem(item);
            }
            this.detachedEntries.Clear();
            this.entries = value ?? new List<Bxsc.sxsB>();
            this.AddItems(this.entries.Select(this.CreateItem));
            // A new entry set may arrive with several entries already ticked; with single
            // selection only the first ticked box is kept.
            this.EnforceSingleSelection();
        }

        private Htz.utm CreateItem(Bxsc.sxsB entry)
        {
            Htz.utm item = new Htz.utm(entry.lmmb(), this.itemSize, true, entry.Selected, false, true);
            item.gvYU(AxStringTrimming.EllipsisCharacter);
            item.Av6m(this.HandleItemSelectedChanged);
            return item;
        }

        private void HandleItemSelectedChanged(object sender, EventArgs e)
        {
            Htz.utm item = (Htz.utm)sender;
            // With single selection, ticking a box clears the others first; each cleared box
            // raises this handler again, so the change event can fire once per box that changes.
            if (!this.allowMultipleSelection && item.Selected)
            {
                foreach (Htz.utm other in this)
                {
                    if (other != item)
                        other.Selected = false;
                }
            }
            this.entries[this.IndexOf(item)].Selected = item.Selected;
            this.selectionChangedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>Ticks every box.</summary>
        public void Ofh()
        {
            foreach (Htz.utm item in this)
                item.Selected = true;
        }

        /// <summary>Clears every box.</summary>
        public void TfM()
        {
            foreach (Htz.utm item in this)
                item.Selected = false;
        }

        /// <summary>True when every entry is selected.</summary>
        public bool jfy()
        {
            return this.entries.All(entry => entry.Selected);
        }

        /// <summary>Sets the text shown for an entry.</summary>
        public void pfT(Bxsc.sxsB entry, string text)
        {
            this.ElementAt(this.entries.IndexOf(entry)).Text = text;
        }

        /// <summary>
        /// When false, at most one box is ticked: ticking one clears the others (build B's
        /// DVg.CheckItemList.AllowMultipleSelection). True by default.
        /// </summary>
        public bool AllowMultipleSelection
        {
            get { return this.allowMultipleSelection; }
            set
            {
                if (this.allowMultipleSelection == value)
                    return;
                this.allowMultipleSelection = value;
                this.EnforceSingleSelection();
            }
        }

        /// <summary>Keeps only the first ticked box when single selection is on.</summary>
        private void EnforceSingleSelection()
        {
            if (this.allowMultipleSelection)
                return;
            Htz.utm first = this.FirstOrDefault(item => item.Selected);
            foreach (Htz.utm item in this)
            {
                if (item != first)
                    item.Selected = false;
            }
        }

        /// <summary>
        /// Puts a box for the entry at the index, and the entry at the same index of the entries
        /// list, so box i still stands for entries[i].
        /// </summary>
        public void InsertEntry(int index, Bxsc.sxsB entry)
        {
            base.InsertItem(index, this.CreateItem(entry));
            this.entries.Insert(index, entry);
        }

        /// <summary>
        /// The entry of the selected box, or null when none is selected (A's Xl8.mai, B's
        /// CheckItemList.SelectedEntry).
        /// </summary>
        public Bxsc.sxsB SelectedEntry
        {
            get { return this.SelectedIndex == -1 ? null : this.entries[this.SelectedIndex]; }
        }

        /// <summary>
        /// Takes the box out together with its entry; the entry is kept aside in case the box is
        /// put back (a move).
        /// </summary>
        public override void RemoveItem(GnV.JnP item)
        {
            // The index is read while the box is still in the list.
            int index = this.IndexOf(item);
            base.RemoveItem(item);
            if (index >= 0 && index < this.entries.Count)
            {
                this.detachedEntries[item] = this.entries[index];
                this.entries.RemoveAt(index);
            }
        }

        /// <summary>
        /// Puts a box back; a box taken out by RemoveItem brings its entry back to the same index.
        /// </summary>
        public override void InsertItem(int dropInsertionIndex, Htz.utm item)
        {
            base.InsertItem(dropInsertionIndex, item);
            if (this.detachedEntries.TryGetValue(item, out Bxsc.sxsB entry))
            {
                this.detachedEntries.Remove(item);
                this.entries.Insert(dropInsertionIndex, entry);
            }
        }
    }
}
