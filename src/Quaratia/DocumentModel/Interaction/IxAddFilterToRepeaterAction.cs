using AOCU;
using Quaratia.DocumentModel.Expressions;
using GO01;
using iygO;
using lLQ0;
using System.Collections.Generic;
using System;
using lyIT;
using tV0a;
using xIFu;

#nullable enable

namespace Quaratia.DocumentModel.Interaction
{
    public class IxAddFilterToRepeaterAction : IxRepeaterAction<AddFilterToRepeaterInfo>
    {
        public IxAddFilterToRepeaterAction(gzw.qzn repeater) : base(repeater, null) { }
        public IxAddFilterToRepeaterAction(gzw.qzn repeater, Guid id) : base(repeater, id) { }

        /// <summary>
        /// Any change to this action makes the repeater refresh its rows.
        /// </summary>
        public override bool CausesRepeaterRefresh => true;

        public override string TypeName => ELQe.ULf1(60372);
        protected override string ToStringDesc(KeyValuePair<AygU, AddFilterToRepeaterInfo> kvp) => string.Format(ELQe.ULf1(340100), kvp.Value.ToString(null), kvp.Key.pygT());

        public override string LocalizeProp(AygU id, string propertyName) => propertyName switch
        {
            nameof(AddFilterToRepeaterInfo.Filter) => string.Format(ELQe.ULf1(340124), propertyName),
            _ => propertyName
        };




        protected override IEnumerable<string> SectionNames
        {
            get { yield return ELQe.ULf1(373202); }
        }

        public void register_column_id(AygU repeater, Guid col_id)
        {
            // Each setter indexes InfoDict directly, so a repeater with no entry throws instead of
            // creating one.
            InfoDict[repeater].ColumnId = col_id;
            // Every setter ends with NotifyChanged, so each single property change raises its own
            // notification.
            NotifyChanged();
        }
        public void register_column_name(AygU repeater, string name)
        {
            InfoDict[repeater].ColumnName = name;
            NotifyChanged();
        }
        public string column_name(AygU repeater) => InfoDict[repeater].ColumnName;
        public Guid column_id(AygU repeater) => InfoDict[repeater].ColumnId;
        public void register_use_condition(AygU repeater, bool cond)
        {
            InfoDict[repeater].UseCondition = cond;
            NotifyChanged();
        }
        public bool use_condition(AygU repeater) => InfoDict[repeater].UseCondition;
        public void register_filter_combo_type(AygU repeater, FilterComboType value)
        {
            InfoDict[repeater].FilterComboType = value;
            NotifyChanged();
        }
        public FilterComboType filter_combo_type(AygU repeater) => InfoDict[repeater].FilterComboType;

        public void register_condition(AygU repeater, Expr value)
        {
            InfoDict[repeater].Condition = value;
            NotifyChanged();
        }
        public Expr condition(AygU repeater) => InfoDict[repeater].Condition;
        protected override AddFilterToRepeaterInfo CreateNew(AygU c) => new AddFilterToRepeaterInfo(GetAccessibility());


        public void RefreshInfo(AygU repeater) => InfoDict[repeater].Refresh(DataSet, GetRepeaterQueryAndNames(repeater));
        public string label(AygU repeater) => InfoDict[repeater].Label;
        public string filter_text(AygU repeater) => InfoDict[repeater].FilterText;
        public StringLiteral? filter(AygU repeater) => InfoDict[repeater].Filter;
        public bool remove_other_filters(AygU repeater) => InfoDict[repeater].RemoveOtherFilters;
        public void register_remove_other_filters(AygU repeater, bool value)
        {
            InfoDict[repeater].RemoveOtherFilters = value;
            NotifyChanged();
        }
        public void register_filter_expr(AygU page, string filt, IyIH labeled)
        {
            // The filter is rebuilt from the text on every call, not edited in place, and resolves
            // against the data set and query names current at that moment.
            InfoDict[page].Filter = new(GetAccessibility(), filt, labeled, DataSet, GetRepeaterQueryAndNames(page));
            NotifyChanged();
        }

        /// <summary>
        /// Documents at or above version xIFS.aIsF use the newer key; older ones keep the earlier
        /// key.
        /// </summary>
        protected override string LocalizeKVP(TV0l v) => v >= xIFS.aIsF ? ELQe.ULf1(340176) : ELQe.ULf1(340144);

        protected override string LocalizeLabel(TV0l v) => v >= xIFS.aIsF ? ELQe.ULf1(340242) : ELQe.ULf1(340206);

        public void LocalizeData(JO0c<Guid, Guid, string> lookup)
        {
            // Legacy labels are registered only for documents from editors older than xIFS.rIst;
            // newer documents return without touching the lookup.
            if (GetEditorVersion() >= xIFS.rIst) return;
            foreach (var (id, info) in InfoDict)
            {
                // Refresh runs before the legacy label is read, so LegacyLabel and Label reflect
                // the current data set and query names.
                info.Refresh(DataSet, GetRepeaterQueryAndNames(id));
                if (!string.IsNullOrEmpty(info.LegacyLabel))
                {
                    // Keyed by the repeater's index as a string, so two entries for the same
                    // repeater would share a key.
                    lookup.Register(Index(id).ToString(), AddFilterToRepeaterInfo.LabelKey, info.LegacyLabel!, info.Label);
                }
            }
        }
    }
}
