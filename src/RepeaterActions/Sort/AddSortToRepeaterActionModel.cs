/*
 * Presents a repeater's add-sort action settings as plain members, each of which forwards to the
 * matching getter or setter on Def and passes EndEdit along. The model itself stores no state;
 * every value lives behind Def. Column name and remove-all-sorts are offered as method pairs,
 * while the other settings are properties.
 */
using System;
using System.Collections.Generic;
using ActionModels;
using Quaratia.DocumentModel.Interaction;
using Common;
using Quaratia.Utils;

namespace RepeaterActions.Sort
{
    public class AddSortToRepeaterActionModel : ActionModelBase<IxAddSortToRepeaterAction>
    {
        /// <summary>
        /// Casts DiagramObject to Repeater, which throws when it is anything else, and yields the
        /// base diagram's columns as id and name pairs for choosing ColumnId.
        /// </summary>
        public IEnumerable<Pair<Guid, string>> GetColumns()
        {
            return ((Quaratia.DocumentModel.Objects.Repeater)this.DiagramObject).BaseDiagram.Columns;
        }

        public string Label
        {
            get
            {
                // Read-only here; Def computes it from the EndEdit state.
                return this.Def.GetLabel(this.EndEdit);
            }
        }

        public Guid ColumnId
        {
            get
            {
                return this.Def.GetColumnId(this.EndEdit);
            }
            set
            {
                this.Def.SetColumnId(this.EndEdit, value);
            }
        }

        public string GetColumnName()
        {
            return this.Def.GetColumnName(this.EndEdit);
        }

        public void SetColumnName(string value)
        {
            this.Def.SetColumnName(this.EndEdit, value);
        }

        public bool Ascending
        {
            get
            {
                return this.Def.GetAscending(this.EndEdit);
            }
            set
            {
                this.Def.SetAscending(this.EndEdit, value);
            }
        }

        /// <summary>
        /// Stored separately from Ascending, and each one is read and written through its own Def
        /// call.
        /// </summary>
        public bool Toggle
        {
            get
            {
                return this.Def.GetToggle(this.EndEdit);
            }
            set
            {
                this.Def.SetToggle(this.EndEdit, value);
            }
        }

        public Quaratia.DocumentModel.Interaction.SortType Type
        {
            get
            {
                return this.Def.GetSortType(this.EndEdit);
            }
            set
            {
                this.Def.SetSortType(this.EndEdit, value);
            }
        }

        /// <summary>
        /// A get and set pair on Def, passed the same EndEdit as every other member.
        /// </summary>
        public bool GetRemoveAllSorts()
        {
            return this.Def.GetRemoveAllSorts(this.EndEdit);
        }

        public void SetRemoveAllSorts(bool value)
        {
            this.Def.SetRemoveAllSorts(this.EndEdit, value);
        }
    }
}
