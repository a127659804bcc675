/*
 * Supplies the inspector editor for a master page's default interactions. It uses a
 * DataSetOptionsEditor as the options panel and refreshes the MasterPageAction model before each
 * base editor update.
 */
namespace Quaratia.Editing.Editors {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Editing;
    using Quaratia.Interaction;
    using Quaratia.Localization;
    using Quaratia.Model.Interaction;
    using Quaratia.Model.Reference;

    public class MasterPageOptionEditor : ActionEditor<MasterPageAction> {
        private DataSetOptionsEditor OptionsEditor;

        public MasterPageOptionEditor(IDragDropController dragDropController, IxAction action, IxTarget currentTarget) : base(dragDropController, action, currentTarget) {
            this.Header = StringResources.Inspector.MasterProperty.DefaultInteractions;
        }

        protected override ActionOptionsEditor<MasterPageAction> CreateOptionsEditor(IxTarget currentTarget) {
            // The options editor is built for the DataSet definition and given the action's model;
            // the cast throws unless the model is a MasterPageAction.
            DataSetOptionsEditor editor = new DataSetOptionsEditor(currentTarget, IDataSetDefinition.DataSet);
            editor.Action = (MasterPageAction)this.Action.GetModel();
            this.OptionsEditor = editor;
            // The target is set after Action is assigned, so the editor already holds the model
            // when it receives the action's own target.
            this.OptionsEditor.SetTarget(this.Action.GetTarget(), false);
            return this.OptionsEditor;
        }

        protected override void UpdateEditors() {
            MasterPageAction masterPageAction = this.Action.GetModel() as MasterPageAction;
            if (masterPageAction != null) {
                masterPageAction.Refresh();
            }

            base.UpdateEditors();
        }
    }
}
