/*
 * Keeps a named, ordered list of data entries and raises weak events whenever the name or the list
 * changes. Add, clear, remove and move all change the list and then raise the items event, so
 * listeners see each change after it is made. The first constructor links the list to a source
 * list through Pn6F, so an item carried by an ErNF from there is removed here. Moves keep the item
 * within the current bounds of the list.
 */
using FHt;
using kHp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace hrN1
{
    public class hrNc : MryA.pryg, Glf.old
    {
        private readonly List<DocumentDataItems.DocumentDataEntry> items;

        private string name;

        private readonly EventHelpers.WeakEvent itemsChanged;

        private readonly EventHelpers.WeakEvent nameChanged;

        /// <summary>
        /// Creates the events before Name is assigned, because the setter raises nameChanged and
        /// would fail on an unset field.
        /// </summary>
        public hrNc(SzW.rz2 owner, string name, OldDocumentDatas.DocumentDataList source)
            : base(owner)
        {
            this.items = new List<DocumentDataItems.DocumentDataEntry>();
            this.nameChanged = new EventHelpers.WeakEvent();
            this.itemsChanged = new EventHelpers.WeakEvent();
            // Gives the source a handler wrapping Pn6F, whose ErNF arguments name the entry to
            // drop here.
            source.Kns7(new EventHandler<qrN5.ErNF>(this.Pn6F));
            this.Name = name;
        }

        /// <summary>
        /// Leaves name null and links to no source list, so nothing outside can trigger removals.
        /// </summary>
        public hrNc(SzW.rz2 owner, Guid id)
            : base(owner, id)
        {
            this.items = new List<DocumentDataItems.DocumentDataEntry>();
            this.nameChanged = new EventHelpers.WeakEvent();
            this.itemsChanged = new EventHelpers.WeakEvent();
        }

        public event EventHandler pn6z
        {
            add
            {
                this.nameChanged.Add(value, true);
            }
            remove
            {
                this.nameChanged.Remove(value);
            }
        }

        private void OnNameChanged(EventArgs e)
        {
            this.nameChanged.Raise(this, e);
        }

        public event EventHandler hn6d
        {
            add
            {
                this.itemsChanged.Add(value, true);
            }
            remove
            {
                this.itemsChanged.Remove(value);
            }
        }

        private void OnItemsChanged(EventArgs e)
        {
            this.itemsChanged.Raise(this, e);
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(299974);
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Raises the event on every assignment, even when the value is unchanged.
                this.name = value;
                this.OnNameChanged(EventArgs.Empty);
            }
        }

        public IEnumerable<DocumentDataItems.DocumentDataEntry> mn6S()
        {
            // Returns the list itself rather than a copy, so callers see later changes.
            return this.items;
        }

        public IEnumerable<DocumentDataNames.PropertyNameData> vn6y()
        {
            return FHt.jHD.Select<DocumentDataItems.DocumentDataEntry, DocumentDataNames.PropertyNameData>(this.items, (DocumentDataItems.DocumentDataEntry item) => item.Cnsl());
        }

        public bool Ln6u(DocumentDataNames.PropertyNameData target)
        {
            return FHt.jHD.b2eI<DocumentDataItems.DocumentDataEntry>(this.items, (DocumentDataItems.DocumentDataEntry item) => item.Cnsl() == target);
        }

        /// <summary>
        /// Adds no duplicate check, so an entry can appear more than once.
        /// </summary>
        public void Tn6l(DocumentDataItems.DocumentDataEntry item)
        {
            this.items.Add(item);
            this.OnItemsChanged(EventArgs.Empty);
        }

        public void Gn6R()
        {
            this.items.Clear();
            this.OnItemsChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Raises no event when the entry is absent. With duplicates, only the first occurrence is
        /// removed.
        /// </summary>
        public void hn6i(DocumentDataItems.DocumentDataEntry item)
        {
            if (this.items.Contains(item))
            {
                this.items.Remove(item);
                this.OnItemsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns false, without raising an event, if the entry is missing or its target index
        /// falls outside the list. IndexOf finds the first occurrence.
        /// </summary>
        public bool Kn63(DocumentDataItems.DocumentDataEntry item, int offset)
        {
            bool result;
            if (!this.items.Contains(item))
            {
                result = false;
            }
            else
            {
                int num = this.items.IndexOf(item);
                // The target must lie within 0 to Count-1 of the unchanged list. After RemoveAt,
                // that upper bound equals the new Count, which is still a valid insert index.
                if (global::MathUtilities.MathExtensions.IsBetween(num + offset, 0, this.items.Count - 1, true))
                {
                    this.items.RemoveAt(num);
                    // Example: with [a,b,c], moving c by -1 gives num 2 and target 1, so [a,b]
                    // becomes [a,c,b].
                    this.items.Insert(num + offset, item);
                    this.OnItemsChanged(EventArgs.Empty);
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public void Pn6F(object sender, qrN5.ErNF e)
        {
            this.hn6i(e.yn6m());
        }
    }
}
