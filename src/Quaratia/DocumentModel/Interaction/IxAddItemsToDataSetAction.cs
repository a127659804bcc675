using System;
using System.Collections.Generic;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// This interaction will add a set of items to a repater DataSet. The items will not
    /// be added to the dataset in Quaratia, but will instead appear in the published page.
    /// </summary>
    public class IxAddItemsToDataSetAction : IxRepeaterAction<AddItemsToDataSetInfo>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent context of this interaction instance.</param>
        public IxAddItemsToDataSetAction(InteractionContext parent)
            : base(parent, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent context of this interaction instance.</param>
        /// <param name="id">Id of this interaction instance.</param>
        public IxAddItemsToDataSetAction(InteractionContext parent, Guid id)
            : base(parent, id)
        {
        }

        /// <summary>
        /// Whether or not this interaction, in its current state, will cause a
        /// Repeater it is attached to to refresh.
        /// </summary>
        public override bool CausesRepeaterRefresh
        {
            // Always true, because adding items changes what the repeater shows.
            get { return true; }
        }

        protected override IEnumerable<string> SectionNames
        {
            get { yield return Localizer.Translate("AddedBlocks"); }
        }

        protected override string GetActionGroupName(KeyValuePair<ActionTarget, AddItemsToDataSetInfo> actionInfoPair)
        {
            return Localizer.Format("Step {0}: Add Items to Data Set on {1}", actionInfoPair.Value.GetDescription(null), actionInfoPair.Key.GetDisplayName());
        }

        public override string TypeName => "IxAddItemsToDataSet";

        /// <summary>
        /// Expression targets are wrapped in [[ ]] so they display as expressions instead of plain
        /// text.
        /// </summary>
        public override string FormatTargetValue(ActionTarget key, string val) => IsExpressionTarget(key) ? Localizer.Format("[[ {0} ]]", val) : val;

        protected override AddItemsToDataSetInfo CreateActionInfo(ActionTarget key) => new AddItemsToDataSetInfo(GetDocumentContext());

        /// <summary>
        /// Maps ids of the repeater's own columns to ids in the add set; this throws if no action
        /// info exists for the key.
        /// </summary>
        public IDictionary<Guid, Guid> GetColumnMapping(ActionTarget key) => ActionInfos[key].ActualColToAddCol;

        /// <summary>
        /// Gives back a copy, so changes to it have no effect until they are passed to
        /// SetAddDataSet.
        /// </summary>
        public RepeaterDataSet CopyAddDataSet(ActionTarget key) => (RepeaterDataSet) ActionInfos[key].AddDataSet.Copy(GetDocumentContext());

        public void SetAddDataSet(ActionTarget key, RepeaterDataSet newDataSet)
        {
            ActionInfos[key].UpdateAddDataSet(newDataSet);
            SetModified();
        }

        public void RemoveColumnFromAddSet(ActionTarget key, RepeaterDataSet col)
        {
            // The action is marked modified only when a column was actually removed.
            if (ActionInfos[key].RemoveColFromAddSet(col))
            {
                SetModified();
            }
        }

        protected override string GetHorizontalOffset(RelativePosition xPos)
        {
            // Positions at or beyond Center anchor to the far edge (100%); the rest anchor at 0.
            if (xPos >= LayoutConstants.Center)
            {
                return "100%";
            }

            return "0";
        }

        protected override string GetVerticalOffset(RelativePosition yPos)
        {
            if (yPos >= LayoutConstants.Center)
            {
                return "100%";
            }

            return "0";
        }
    }
}
