/*
 * Lets the user pick which adaptive view a set-adaptive-view action switches to from a dropdown. A
 * specific view stores its repository id with the flag false. The item whose text matches the
 * action's MatchingSizeViewText stores Guid.Empty with the flag true.
 */
using System;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.UI.PlatformLayoutEngine;
using Quaratia.Model;

namespace Quaratia.UI.FDInteractions
{
    public class SetAdaptiveViewActionEditor : ActionEditorPanel
    {
        private readonly IxSetAdaptiveViewAction _action;
        private readonly DropdownMenuButton _viewDropdownList;

        public override void SetupInteractions()
        {
            _viewDropdownList.RefreshItems();
        }

        private void viewDropdownList_ValueChanged(object sender, EventArgs e)
        {
            // An item that is not an AdaptiveView gives null here and falls through to the text
            // comparison. Any other non-view item leaves the action unchanged.
            var selectedView = _viewDropdownList.SelectedItem as DocumentModel.AdaptiveView;

            if (selectedView != null) 
            {   // adaptive view is set to a specific view
				_action.SetAdaptiveView(selectedView.RepoView.Id, false);
            }
            else if (_viewDropdownList.SelectedItem.Text.Equals(_action.MatchingSizeViewText))
            {// adaptive view is set back to "Auto" for size adaptation
				_action.SetAdaptiveView(Guid.Empty, true); 
            }
        }

        /// <summary>
        /// Compares against the action's current AdaptiveViewId.
        /// </summary>
        private bool IsSelectedView(AdaptiveViewDefinition view)
        {
            return view.Id == _action.AdaptiveViewId;
        }
    }
}
