/*
 * Supplies the inspector editor for a set-page-type action, titled from the sitemap strings, with
 * a SetPageTypeOptionsEditor as its options panel.
 */
namespace Quaratia.Editing.Editors {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Editing;
    using Quaratia.Interaction;
    using Quaratia.Localization;

    public class ChangeSetPageTypeActionEditor : ActionEditor<SetPageTypeAction> {

        public ChangeSetPageTypeActionEditor(IDragDropController dragDropController, IxAction action, IxTarget currentTarget) : base(dragDropController, action, currentTarget) {
            this.Header = StringResources.Inspector.Sitemap.ChangeSetPageType;
        }

        protected override ActionOptionsEditor<SetPageTypeAction> CreateOptionsEditor(IxTarget currentTarget) {
            SetPageTypeOptionsEditor editor = new SetPageTypeOptionsEditor(currentTarget);
            // Assigning Action hands the model to the options editor; the cast throws unless the
            // model is a SetPageTypeAction.
            editor.Action = (SetPageTypeAction)this.Action.GetModel();
            return editor;
        }
    }
}
