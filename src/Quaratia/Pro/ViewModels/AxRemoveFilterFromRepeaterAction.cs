/*
 * View model for an action that removes filters from a repeater. RemoveAll and FilterToRemove
 * forward to the action at Path. Each action change rebuilds the info text from the target string
 * and the action's own text.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.DocumentModel;
using Quaratia.Pro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Pro.ViewModels
{
    public class AxRemoveFilterFromRepeaterAction : ActionViewModel
    {
        /// <summary>
        /// RemoveAll
        /// </summary>
        public bool RemoveAll
        {
            get { return Action.GetRemoveAll(Path); }
            set { Action.SetRemoveAll(Path, value); }
        }

        /// <summary>
        /// FilterToRemove
        /// </summary>
        public string FilterToRemove
        {
            get { return Action.GetFilterToRemove(Path); }
            set { Action.SetFilterToRemove(Path, value); }
        }

        internal IEnumerable<string> FilterChoiceLabels()
        {
            // Collects the labels of every AddFilterToRepeaterInfo action, drops duplicates and
            // sorts them with the default string comparer. For example, "b", "a", "b" yields "a",
            // "b".
            return this.GetActionsOfType<AddFilterToRepeaterInfo>().Select(info => info.Label).Distinct().OrderBy(label => label);
        }

        public new IxRemoveFilterFromRepeaterAction Action
        {
            get
            {
                // The new Action hides the base property with a typed view of it. The cast throws
                // InvalidCastException if the base action is not an
                // IxRemoveFilterFromRepeaterAction.
                return (IxRemoveFilterFromRepeaterAction)base.Action;
            }
        }

        protected override void OnActionChanged()
        {
            var target = TargetString();
            var infoText = Action.GetInfoText(Path);

            // StringConstants.Sp is appended only when info text follows, so an empty info text
            // leaves the target string unchanged.
            if (infoText.Length > 0)
            {
                target = String.Concat(target, StringConstants.Sp);
            }

            SetInfoText(target, infoText);

            // The base handler runs after the info text has been set.
            base.OnActionChanged();
        }
    }
}
