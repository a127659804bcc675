/*
 * View model for an action that removes sorts from a repeater. RemoveAll and Label forward to the
 * action at Path. Each action change rebuilds the info text from the target string and the
 * action's text.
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
    public class AxRemoveSortFromRepeaterAction : ActionViewModel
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
        /// Label
        /// </summary>
        public string Label
        {
            get { return Action.GetLabel(Path); }
            set { Action.SetLabel(Path, value); }
        }

        public IEnumerable<string> SortChoiceLabels()
        {
            // Collects the labels of all AddSortToRepeaterInfo actions, drops duplicates and
            // orders them with the default string comparer. For example, "z", "a", "z" gives "a",
            // "z".
            return this.GetActionsOfType<AddSortToRepeaterInfo>().Select(info => info.Label).Distinct().OrderBy(label => label);
        }

        public new IxRemoveSortFromRepeaterAction Action
        {
            get
            {
                // The cast throws InvalidCastException when the base action is not an
                // IxRemoveSortFromRepeaterAction.
                return (IxRemoveSortFromRepeaterAction)base.Action;
            }
        }

        protected override void OnActionChanged()
        {
            var target = TargetString();
            var infoText = Action.GetInfoText(Path);

            // StringConstants.Sp is added only when there is info text after the target, so an
            // empty info text adds nothing.
            if (infoText.Length > 0)
            {
                target = String.Concat(target, StringConstants.Sp);
            }

            SetInfoText(target, infoText);

            base.OnActionChanged();
        }
    }
}
