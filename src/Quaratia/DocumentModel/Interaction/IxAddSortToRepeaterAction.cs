/*
 * Repeater action that keeps one AddSortToRepeaterInfo per widget path, created through
 * CreateInfoForPath, and exposes paired getters and setters for its column id and name, direction,
 * toggle, sort type and remove-all flag. Setters write into the PathsInfoMap entry for the widget
 * and then raise OnActionChanged so listeners see the edit. Getters read the same entry back.
 */
using System;
using System.Collections.Generic;
using lLQ0;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxAddSortToRepeaterAction : IxRepeaterAction<AddSortToRepeaterInfo>
    {
        public IxAddSortToRepeaterAction(gzw.qzn page)
            : base(page)
        {
        }

        public IxAddSortToRepeaterAction(gzw.qzn page, Guid setId)
            : base(page, setId)
        {
        }

        /// <summary>
        /// Reports that running this action requires the repeater to be refreshed.
        /// </summary>
        public override bool CausesRepeaterRefresh => true;

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return Localizer.Translate(ELQe.ULf1(373290));
            }
        }

        public override string TypeName => ELQe.ULf1(60558);

        /// <summary>
        /// Only widgets this action holds a path for get the formatted name; all others keep the
        /// name unchanged.
        /// </summary>
        public override string ModifyDisplayText(CF6.oFZ widget, string name)
        {
            if (ContainsPath(widget))
            {
                return Localizer.Format(ELQe.ULf1(340124), name);
            }

            return name;
        }

        /// <summary>
        /// The widget argument is not used; every path starts from a fresh info constructed from
        /// Vmsi().
        /// </summary>
        protected override AddSortToRepeaterInfo CreateInfoForPath(CF6.oFZ widget)
        {
            return new AddSortToRepeaterInfo(Vmsi());
        }

        /// <summary>
        /// Each accessor indexes PathsInfoMap directly, so the widget must already have an entry
        /// created through CreateInfoForPath.
        /// </summary>
        public void SetColumnId(CF6.oFZ widget, Guid colId)
        {
            PathsInfoMap[widget].ColId = colId;
            OnActionChanged();
        }

        public void SetColumnName(CF6.oFZ widget, string colName)
        {
            PathsInfoMap[widget].ColName = colName;
            OnActionChanged();
        }

        public void SetAscending(CF6.oFZ widget, bool value)
        {
            PathsInfoMap[widget].Ascending = value;
            OnActionChanged();
        }

        /// <summary>
        /// Unlike the other setters, changing Toggle does not call OnActionChanged.
        /// </summary>
        public void SetToggle(CF6.oFZ widget, bool toggle)
        {
            PathsInfoMap[widget].Toggle = toggle;
        }

        public void SetSortType(CF6.oFZ widget, SortType type)
        {
            PathsInfoMap[widget].Type = type;
            OnActionChanged();
        }

        public void SetRemoveAllSorts(CF6.oFZ widget, bool removeAllSorts)
        {
            PathsInfoMap[widget].RemoveAllSorts = removeAllSorts;
            OnActionChanged();
        }

        /// <summary>
        /// Label is read straight from the stored info; this class has no setter for it.
        /// </summary>
        public string GetLabel(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].Label;
        }

        public Guid GetColumnId(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].ColId;
        }

        public string GetColumnName(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].ColName;
        }

        public bool GetAscending(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].Ascending;
        }

        public bool GetToggle(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].Toggle;
        }

        public SortType GetSortType(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].Type;
        }

        public bool GetRemoveAllSorts(CF6.oFZ widget)
        {
            return PathsInfoMap[widget].RemoveAllSorts;
        }
    }
}
