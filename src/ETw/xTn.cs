/*
 * Exposes the settings of an add-sort-to-repeater action as properties. Every property except
 * Columns forwards to the object returned by ntp7(), passing VylF() as the target, so the class
 * keeps no sort state of its own.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using oP8;
using System;
using System.Collections.Generic;
using YG1;

namespace ETw
{
    public class xTn : kGg<IxAddSortToRepeaterAction>
    {
        /// <summary>
        /// The column list comes from the repeater's base diagram, so DiagramObject must be a
        /// Repeater or the cast throws InvalidCastException.
        /// </summary>
        public IEnumerable<ValueTypes.ValuePair<Guid, string>> Columns { get { return ((Repeater)DiagramObject).BaseDiagram.Columns; } }

        /// <summary>
        /// Read-only: the label can be queried but not set through this class.
        /// </summary>
        public string Label
        {
            get { return ntp7().GetLabel(VylF()); }
        }

        public Guid ColumnId
        {
            get { return ntp7().GetColumnId(VylF()); }
            set { ntp7().SetColumnId(VylF(), value); }
        }

        public string ColumnName
        {
            get { return ntp7().GetColumnName(VylF()); }
            set { ntp7().SetColumnName(VylF(), value); }
        }

        public bool Ascending
        {
            get { return ntp7().GetAscending(VylF()); }
            set { ntp7().SetAscending(VylF(), value); }
        }

        public bool Toggle
        {
            get { return ntp7().GetToggle(VylF()); }
            set { ntp7().SetToggle(VylF(), value); }
        }

        public SortType Type
        {
            get { return ntp7().GetSortType(VylF()); }
            set { ntp7().SetSortType(VylF(), value); }
        }

        public bool RemoveAllSorts
        {
            get { return ntp7().GetRemoveAllSorts(VylF()); }
            set { ntp7().SetRemoveAllSorts(VylF(), value); }
        }
    }
}
