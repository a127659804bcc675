using System.Collections.Generic;
using Quaratia.Localization;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Members of another version of this action: the entry text (it needs the base's out half
    /// and the path's display name oFZ.C0Jv), and overrides whose base members (FormatTargetValue,
    /// GetHorizontalOffset, GetVerticalOffset) and types (ActionTarget, RelativePosition,
    /// LayoutConstants) the tree does not hold; nothing calls them.
    /// </summary>
    public partial class IxAddItemsToDataSetAction
    {
        protected override string GetInfoText(KeyValuePair<CF6.oFZ, AddItemsToDataSetInfo> actionInfoPair)
        {
            return Localizer.Format("Step {0}: Add Items to Data Set on {1}", actionInfoPair.Value.GetText(null), actionInfoPair.Key.C0Jv());
        }

        /// <summary>
        /// Expression targets are wrapped in [[ ]] so they display as expressions instead of plain
        /// text.
        /// </summary>
        public override string FormatTargetValue(ActionTarget key, string val) => IsExpressionTarget(key) ? Localizer.Format("[[ {0} ]]", val) : val;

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
