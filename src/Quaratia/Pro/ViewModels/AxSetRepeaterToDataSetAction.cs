/*
 * Holds its own reference to a set-repeater-to-data-set action instead of deriving from
 * ActionViewModel. It refreshes the info text when the action is assigned, when the action raises
 * ActionChanged, and when OnActionChanged runs. OnActionChanged also adds or removes this Path in
 * the action's repeater info, depending on selection.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.DocumentModel;
using Quaratia.Pro.Support;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quaratia.Pro.ViewModels
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    public class AxSetRepeaterToDataSetAction : ViewModelBase
    {
        private IxSetRepeaterToDataSetAction _action;

        public IxSetRepeaterToDataSetAction Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
                // The handler is subscribed only when the diagram object is a Repeater, but the
                // info text is refreshed for any object. _action must be assigned first because
                // Action reads it.
                if (DiagramObject is Repeater)
                {
                    Action.ActionChanged += Action_ActionChanged;
                }
                UpdateInfoText();
            }
        }

        private void Action_ActionChanged(object sender, EventArgs e)
        {
            UpdateInfoText();
        }

        private void UpdateInfoText()
        {
            // This reads Action, so it needs an action to have been assigned.
            SetInfoText(TargetString(), Action.GetInfoText(Path));
        }

        protected override void OnActionChanged()
        {
            // Selection decides membership: when selected, Path is added; otherwise it is removed.
            // This happens before the info text is rebuilt and before the base handler runs.
            if (IsSelected())
                Action.AddRepeaterPathToSetRepeaterInfo(Path);
            else
                Action.RemoveRepeaterPathToSetRepeaterInfo(Path);

            UpdateInfoText();

            base.OnActionChanged();
        }

        /// <summary>
        /// SetToSelf
        /// </summary>
        public bool SetToSelf
        {
            // This property is read-only here.
            get { return Action.GetSetToSelf(Path); }
        }

        /// <summary>
        /// OtherLocalDataSet
        /// </summary>
        public LocalDataSet OtherLocalDataSet
        {
            get { return Action.GetOtherLocalDataSet(Path); }
            set { Action.SetOtherLocalDataSet(Path, value); }
        }
    }
}
