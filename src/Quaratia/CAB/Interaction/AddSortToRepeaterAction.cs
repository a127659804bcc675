/*
 * Exposes the settings of an add-sort-to-repeater interaction: the label, the chosen column by id
 * and by name, sort direction, toggle, sort type and whether other sorts are removed. Every
 * property reads or writes Model through Accessor, so changes go straight to the model and nothing
 * is held in this class.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;

namespace Quaratia.CAB.Interaction
{
    public class AddSortToRepeaterAction : CabObject<IxAddSortToRepeaterAction>
    {
        /// <summary>
        /// Offers the columns of the repeater's base diagram to choose from; the cast throws
        /// InvalidCastException if DiagramObject is not a Repeater.
        /// </summary>
        public IEnumerable<Pair<Guid, string>> Columns
        {
            get
            {
                return ((Repeater)this.DiagramObject).BaseDiagram.Columns;
            }
        }

        public string Label
        {
            get
            {
                return Accessor.GetLabel(Model);
            }
        }

        public Guid ColumnId
        {
            get
            {
                return Accessor.GetColumnId(Model);
            }
            set
            {
                Accessor.SetColumnId(Model, value);
            }
        }

        public string ColumnName
        {
            get
            {
                return Accessor.GetColumnName(Model);
            }
            set
            {
                Accessor.SetColumnName(Model, value);
            }
        }

        public bool Ascending
        {
            get
            {
                return Accessor.GetAscending(Model);
            }
            set
            {
                Accessor.SetAscending(Model, value);
            }
        }

        public bool Toggle
        {
            get
            {
                return Accessor.GetToggle(Model);
            }
            set
            {
                Accessor.SetToggle(Model, value);
            }
        }

        public SortType Type
        {
            get
            {
                return Accessor.GetSortType(Model);
            }
            set
            {
                Accessor.SetSortType(Model, value);
            }
        }

        public bool RemoveOtherSorts
        {
            get
            {
                return Accessor.GetRemoveOtherSorts(Model);
            }
            set
            {
                Accessor.SetRemoveOtherSorts(Model, value);
            }
        }
    }
}
