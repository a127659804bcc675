/*
 * Defines a repeater action that keeps one AddFilterToRepeaterInfo per repeater key in the base
 * class's PathsInfoMap, and reports that it causes a repeater refresh. CreateInfoForPath supplies
 * the info object for a new key. Every accessor here indexes the map by key, so an entry must
 * exist before any Get or Set call. Setters change one property and then call OnActionChanged.
 * RefreshInfo and ConvertToConditionIfSimpleExpression instead pass the action's DataSet and the
 * key's target data set to the info without raising a change.
 */
using Quaratia.DocumentModel.Expressions;
using lLQ0;
using System.Collections.Generic;
using System;

#nullable enable

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxAddFilterToRepeaterAction : IxRepeaterAction<AddFilterToRepeaterInfo>
    {
        /// <summary>
        /// Passes a null id to the base; the overload below forwards the given Guid instead.
        /// </summary>
        public IxAddFilterToRepeaterAction(gzw.qzn repeater) : base(repeater, null) { }
        public IxAddFilterToRepeaterAction(gzw.qzn repeater, Guid id) : base(repeater, id) { }

        public override bool CausesRepeaterRefresh => true;

        public override string TypeName => ELQe.ULf1(60372);
        /// <summary>
        /// Only the Filter property name is put through a format template; any other name comes
        /// back unchanged whatever id is given.
        /// </summary>
        public override string ModifyDisplayText(CF6.oFZ id, string propertyName) => propertyName switch
        {
            nameof(AddFilterToRepeaterInfo.Filter) => string.Format(ELQe.ULf1(340124), propertyName),
            _ => propertyName
        };




        protected override IEnumerable<string> SectionNames
        {
            // Yields exactly one section name.
            get { yield return ELQe.ULf1(373202); }
        }

        public void SetColumnId(CF6.oFZ repeater, Guid col_id)
        {
            // Each setter indexes PathsInfoMap directly, so a repeater with no entry throws instead of
            // creating one.
            PathsInfoMap[repeater].ColumnId = col_id;
            // Every setter ends with OnActionChanged, so each single property change raises its own
            // notification.
            OnActionChanged();
        }
        public void SetColumnName(CF6.oFZ repeater, string name)
        {
            PathsInfoMap[repeater].ColumnName = name;
            OnActionChanged();
        }
        /// <summary>
        /// The getters read straight from the stored info, so they see each setter's value at once
        /// and throw for keys with no entry.
        /// </summary>
        public string GetColumnName(CF6.oFZ repeater) => PathsInfoMap[repeater].ColumnName;
        public Guid GetColumnId(CF6.oFZ repeater) => PathsInfoMap[repeater].ColumnId;
        public void SetUseCondition(CF6.oFZ repeater, bool cond)
        {
            PathsInfoMap[repeater].UseCondition = cond;
            OnActionChanged();
        }
        public bool GetUseCondition(CF6.oFZ repeater) => PathsInfoMap[repeater].UseCondition;
        public void SetFilterComboType(CF6.oFZ repeater, FilterComboType value)
        {
            PathsInfoMap[repeater].FilterComboType = value;
            OnActionChanged();
        }
        public FilterComboType GetFilterComboType(CF6.oFZ repeater) => PathsInfoMap[repeater].FilterComboType;

        public void SetCondition(CF6.oFZ repeater, Expr value)
        {
            PathsInfoMap[repeater].Condition = value;
            OnActionChanged();
        }
        public Expr GetCondition(CF6.oFZ repeater) => PathsInfoMap[repeater].Condition;
        /// <summary>
        /// Each new info is built from Vmsi(); the key itself is not passed to the constructor.
        /// </summary>
        protected override AddFilterToRepeaterInfo CreateInfoForPath(CF6.oFZ c) => new AddFilterToRepeaterInfo(Vmsi());


        /// <summary>
        /// Hands the info both the action's own DataSet and the target data set resolved for this
        /// repeater, but does not call OnActionChanged.
        /// </summary>
        public void RefreshInfo(CF6.oFZ repeater) => PathsInfoMap[repeater].RegisterRepeaterScope(DataSet, GetTargetDataSet(repeater));
        /// <summary>
        /// Takes the same two data sets as RefreshInfo and likewise raises no change notification.
        /// </summary>
        public void ConvertToConditionIfSimpleExpression(CF6.oFZ repeater) => PathsInfoMap[repeater].MigrateFilters(DataSet, GetTargetDataSet(repeater));
        public string GetLabel(CF6.oFZ repeater) => PathsInfoMap[repeater].Label;
        public string GetFilterText(CF6.oFZ repeater) => PathsInfoMap[repeater].FilterText;
        public StringLiteral? GetFilter(CF6.oFZ repeater) => PathsInfoMap[repeater].Filter;
        public bool GetRemoveOtherFilters(CF6.oFZ repeater) => PathsInfoMap[repeater].RemoveOtherFilters;
        public void SetRemoveOtherFilters(CF6.oFZ repeater, bool value)
        {
            PathsInfoMap[repeater].RemoveOtherFilters = value;
            OnActionChanged();
        }
        /// <summary>
        /// Replaces Filter with a new literal built from the text, the labeled value and both data
        /// sets rather than editing the old one; page is a key into the same map the other methods
        /// call repeater.
        /// </summary>
        public void SetFilter(CF6.oFZ page, string filt, lFX.aFp labeled)
        {
            PathsInfoMap[page].Filter = new(Vmsi(), filt, labeled, DataSet, GetTargetDataSet(page));
            OnActionChanged();
        }
    }
}
