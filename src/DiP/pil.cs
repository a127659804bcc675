using Quaratia.DocumentModel.Interaction;
using Models.Interactions.Repeaters;

namespace DiP
{
    /// <summary>
    /// Action page of the remove-sort-from-repeater action. Build C's port of build A's
    /// Dcg2.mcgJ (made where A's tNDH.CaseEditorDialog makes it, as C's Ebc.hbB makes this; B's
    /// twin kmd.xm3 is declared nowhere), laid out as C's remove-filter page Ci1.fi5: a page on
    /// C's YMd.CMx whose tree rows are built by CreateNode, with one scope editor, C's
    /// xi3.LabeledItemScopeEditor (B's XmX.Qmf, the label editor over a plain Label property),
    /// loaded with the selected row on each update. The row is C's RemoveSortActionModel (A's
    /// Pg3q).
    /// A sets no caption here, so the page has none.
    /// </summary>
    public class pil : YMd.CMx
    {
        private readonly xi3.LabeledItemScopeEditor editor;

        public pil(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(client, diagram, action, CreateNode)
        {
            VxDz.txDm.oWct5B();
            editor = new xi3.LabeledItemScopeEditor();
            HMI9.AddControl(editor, true);
        }

        protected override void UpdateEditors()
        {
            // The model is pushed into the editor before the base refresh runs.
            LoadAction((RemoveSortActionModel)(object)uMIE().GetSelectedItem());
            base.UpdateEditors();
        }

        private void LoadAction(RemoveSortActionModel model)
        {
            editor.EditedAction = model;
        }

        /// <summary>
        /// Builds the tree row for a diagram object: a fresh model bound to the picker's tree and
        /// to the picker's action.
        /// </summary>
        public static tQX.ElementBase CreateNode(Gxd9.MxdE diagramObject, tQX.ElementBase parentNode, kbm.bbw picker)
        {
            RemoveSortActionModel model = new RemoveSortActionModel();
            model.Hyl9(picker.iMGV().dyZk());
            model.DiagramObject = diagramObject;
            model.Action = picker.LMZo();
            model.SetController(picker.iMGV());
            return model;
        }
    }
}
