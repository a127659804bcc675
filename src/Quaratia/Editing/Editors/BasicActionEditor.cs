/*
 * Supplies the inspector editor for a basic action. The constructor sets a localized header,
 * CreateOptionsEditor builds a BasicActionOptionsEditor bound to the action's model, and
 * UpdateEditors refreshes that model before the base update runs.
 */
namespace Quaratia.Editing.Editors {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Editing;
    using Quaratia.Interaction;
    using Quaratia.Localization;
    using Quaratia.Platform;

    public class BasicActionEditor : ActionEditor<BasicAction> {

        public BasicActionEditor(IDragDropController dragDropController, IxAction action, IxTarget currentTarget) : base(dragDropController, action, currentTarget) {
            this.Header = StringResources.Inspector.Interactions.BasicActionHeader;
        }

        protected override ActionOptionsEditor<BasicAction> CreateOptionsEditor(IxTarget currentTarget) {
            BasicActionOptionsEditor editor = new BasicActionOptionsEditor(currentTarget);
            editor.MinHeight = 30.0;
            editor.HorizontalAlignment = LayoutAlignment.Center;
            editor.Margin = new Thickness(5.0, 5.0, 5.0, 0.0);
            // The cast throws if the action's model is not a BasicAction, so this editor must be
            // paired only with basic actions.
            editor.Action = (BasicAction)this.Action.GetModel();
            return editor;
        }

        protected override void UpdateEditors() {
            BasicAction basicAction = this.Action.GetModel() as BasicAction;
            // A model of another type is not refreshed, but the base update still runs.
            if (basicAction != null) {
                basicAction.Refresh();
            }

            base.UpdateEditors();
        }
    }
}
