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
                this.RemoveItem(item);
            }
            this.entries = value ?? new List<Bxsc.sxsB>();
            this.AddItems(this.entries.Select(this.CreateItem));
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
    }
}
