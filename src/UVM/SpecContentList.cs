/*
 * Shows a section's content entries as list rows and keeps a parallel list of those entries in the
 * same order as the rows. SetSection hands the section's Contents to LoadContent, which clears the
 * rows, adopts that list and builds one row per listed entry kind through AddContentRows. The two
 * move overrides reorder the rows and then apply the same reordering to the entry list, so a row's
 * position is also its entry's index. When Contents is non-null, the entry list is that same list
 * object, so moves reorder the section's Contents directly.
 */
namespace UVM
{
    using Quaratia.DocumentModel.SpecGen;
    using Quaratia.Platform;
    using System;
    using System.Collections.Generic;

    public class SpecContentList : H29.T2R
    {
        /// <summary>
        /// Indexed in step with the rows: entry i belongs to row i. It is null until SetSection
        /// runs.
        /// </summary>
        private List<ValueTypes.ValuePair<ContentType, object>> contentItems;
        private YDK.SpecGenPrefs section;

        public YDK.SpecGenPrefs GetSection()
        {
            return this.section;
        }

        public void SetSection(YDK.SpecGenPrefs value)
        {
            this.section = value;
            // The value must be non-null, because its Contents is read without a check.
            this.LoadContent(this.section.Contents);
        }

        private void LoadContent(List<ValueTypes.ValuePair<ContentType, object>> items)
        {
            // Existing rows are cleared between the two calls on ListData, so a reload replaces rather
            // than appends.
            this.ListData.BeginUpdate(true);
            foreach (Qw3.kwG item in FHt.jHD.c2ed<Qw3.kwG>(this.Items))
            {
                this.RemoveItem(item);
            }
            if (items != null)
            {
                // Keeps the caller's list reference, so later moves change section.Contents
                // itself.
                this.contentItems = items;
                this.AddContentRows();
            }
            else
            {
                // With no contents, a fresh empty list is used; it is not written back to the
                // section, whose Contents stays null.
                this.contentItems = new List<ValueTypes.ValuePair<ContentType, object>>();
            }
            this.ListData.EndUpdate();
        }

        private void AddContentRows()
        {
            foreach (ValueTypes.ValuePair<ContentType, object> entry in this.contentItems)
            {
                // Only the kinds listed here add a row. Most labels join a name taken from the
                // entry or the section, a fixed separator and text from DfF.nf1.i2JE; column
                // breaks and page interactions use that text alone.
                switch (entry.First)
                {
                    case ContentType.ColumnBreak:
                        this.AddItem(new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(32942)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.PageNote:
                        {
                            // The cast throws if Second holds another type, and a null Second
                            // fails at pageNote.Name.
                            DocumentDataNames.PropertyNameData pageNote = (DocumentDataNames.PropertyNameData)entry.Second;
                            this.AddItem(new eCr.MCy(string.Concat(pageNote.Name, fraD.xraI.qESJ(3272), DfF.nf1.i2JE(fraD.xraI.qESJ(32738))), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                            break;
                        }
                    case ContentType.PageInteractions:
                        this.AddItem(new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(32764)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.Screenshot:
                        this.AddItem(new eCr.MCy(string.Concat(this.GetSection().ScreenshotHeading, fraD.xraI.qESJ(3272), DfF.nf1.i2JE(fraD.xraI.qESJ(32844))), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.WidgetTable:
                        {
                            GIl.YIj widgetTable = (GIl.YIj)entry.Second;
                            this.AddItem(new eCr.MCy(string.Concat(widgetTable.Header, fraD.xraI.qESJ(3272), DfF.nf1.i2JE(fraD.xraI.qESJ(32872))), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                            break;
                        }
                    case ContentType.MasterList:
                        this.AddItem(new eCr.MCy(string.Concat(this.GetSection().qg6R(), fraD.xraI.qESJ(3272), DfF.nf1.i2JE(fraD.xraI.qESJ(32904))), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.MasterUsage:
                        this.AddItem(new eCr.MCy(string.Concat(this.GetSection().sgx9(), fraD.xraI.qESJ(3272), DfF.nf1.i2JE(fraD.xraI.qESJ(32806))), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                }
            }
        }

        protected override void MoveSelectedItem(int offset)
        {
            int index = this.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            // For example, index 2 with offset -1 gives 1 and the item moves up one place; index 0
            // with offset -1 gives -1 and nothing moves.
            int newIndex = index + offset;
            if (newIndex > -1 && newIndex < this.ListData.GetItemCount())
            {
                Qw3.kwG item = this.SelectedItem;
                this.RemoveItem(item);
                this.InsertItem(newIndex, item);
                this.SelectedIndex = newIndex;
                // index is still the position before the move, so the entry is taken from where
                // the row was and reinserted at newIndex, mirroring the row move.
                ValueTypes.ValuePair<ContentType, object> entry = this.contentItems[index];
                this.contentItems.RemoveAt(index);
                this.contentItems.Insert(newIndex, entry);
            }
        }

        protected override void MoveSelectedItemsTo(int targetIndex)
        {
            if (FHt.jHD.IsEmpty((object)this.ListData))
            {
                return;
            }
            using (this.cYUy(true))
            {
                List<int> list = FHt.jHD.N2eA<int>(this.ListData.selectedIndices);
                list.Reverse();
                // Removing selected rows above the target shifts the target down by their count.
                // For example, with rows 1 and 3 selected and a target of 5, 5 - 2 gives 3.
                int num = targetIndex - FHt.jHD.Count<int>(list, new Predicate<int>(index => index < targetIndex));
                List<Qw3.kwG> list2 = FHt.jHD.c2ed<Qw3.kwG>(FHt.jHD.Select<int, Qw3.kwG>(list, i => this.ListData.GetItem(i)));
                List<ValueTypes.ValuePair<ContentType, object>> list3 = FHt.jHD.c2ed<ValueTypes.ValuePair<ContentType, object>>(FHt.jHD.Select<int, ValueTypes.ValuePair<ContentType, object>>(list, i => this.contentItems[i]));
                foreach (Qw3.kwG item in list2)
                {
                    this.RemoveItem(item);
                }
                // Every row goes in at the same index, so each insert lands ahead of the previous
                // one; when selectedIndices is ascending, the earlier reversal restores the rows'
                // original order.
                foreach (Qw3.kwG item2 in list2)
                {
                    this.InsertItem(num, item2);
                }
                // Entries are moved exactly as the rows were, so both lists keep matching
                // positions.
                foreach (ValueTypes.ValuePair<ContentType, object> item3 in list3)
                {
                    this.contentItems.Remove(item3);
                }
                foreach (ValueTypes.ValuePair<ContentType, object> item4 in list3)
                {
                    this.contentItems.Insert(num, item4);
                }
                this.SelectItemRange(num, num + this.SelectedIndices.Count - 1);
                // Raised only after both the rows and the entries are updated.
                this.OnItemsMoved(EventArgs.Empty);
            }
        }

        public SpecContentList()
        {
        }
    }
}
