/*
 * Edits a set-focus-on-widget action in the inspector by adding a description and one checkbox for
 * its select-text-on-focus flag to the base sub-inspector's tree list. The checkbox starts from
 * the action's current flag, and every change is written straight back to the action. The checkbox
 * is visible only when the view model points at a TextBox or TextArea. This is checked once at
 * construction and again on each UpdateEditors call.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Model;
using Quaratia.Client.Resources;
using Quaratia.Platform;
using DiagramObjectPath = global::iygO.AygU;

namespace Quaratia.UIAndHtmlGeneration.Inspector.ActionInspectors
{
    public class SetFocusOnWidgetSubInspector : ActionSubInspector
    {
        private readonly BooleanControl selectText;

        public SetFocusOnWidgetSubInspector(ActionOwner owner, IxAction action, Client.Client client) : base(client, owner, action, null, false)
        {
            this.HasDescription = true;
            this.SetDescription(Strings.Action_SetFocusOnWidget_Description);
            this.selectText = new BooleanControl("", ControlSize.Regular, true, false, false, true);
            this.selectText.Text = Strings.Action_SelectTextOnFocus;
            this.selectText.SetStandAlone(true);
            this.selectText.Selected = ((IxSetFocusOnWidgetAction)Action).SelectTextOnFocus;
            this.selectText.Changed += UpdateAction;
            // Initial visibility comes from the view model of the action's cached diagram object
            // path label; later calls use the inspector's current view model instead.
            this.UpdateWidgetText(ViewModels.ViewModelFor(DocumentReferenceManager.CachedLabel<DiagramObjectPath>(((IxDiagramObjectPathsAction)Action).DiagramObjectPaths)));
            this.TreeListView.Add(this.selectText, true);
        }

        private void UpdateAction(object sender, EventArgs e)
        {
            ((IxSetFocusOnWidgetAction)Action).SelectTextOnFocus = this.selectText.Selected;
        }

        protected override void UpdateEditors()
        {
            this.UpdateWidgetText(ViewModels.CurrentViewModel() as CurrentWidgetViewModel);
            base.UpdateEditors();
        }

        private void UpdateWidgetText(CurrentWidgetViewModel viewModel)
        {
            // A null view model hides the checkbox, and so does any object that is neither a
            // TextBox nor a TextArea.
            if (viewModel == null || (!(viewModel.DiagramObject is DocumentModel.Objects.TextBox) && !(viewModel.DiagramObject is DocumentModel.Objects.TextArea)))
            {
                this.selectText.SetVisible(false);
            }
            else
            {
                this.selectText.SetVisible(true);
            }
        }
    }
}
