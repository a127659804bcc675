using Quaratia.DocumentModel.Interaction;
using Models.Interactions.Repeaters;

namespace Ci1
{
    /// <summary>
    /// Action page of the remove-filter-from-repeater action. Build C's port of build B's tmu.Fm6
    /// (made where B's TALRELIA.YMt makes it) and build A's pcgf.hcgQ (made where A's
    /// tNDH.CaseEditorDialog makes it, as C's Ebc.hbB makes this): a page on C's YMd.CMx (B's
    /// OQe.WQr) whose tree rows are built by CreateNode, with one scope editor, C's
    /// Lir.NamedItemScopeEditor (B's nmG.Hmq, A's kcgX.XcgW), loaded with the selected row on each
    /// update. The row is C's RemoveFilterActionModel (B's Rhb, A's ag3g).
    /// Neither twin sets a caption here, so the page has none.
    /// </summary>
    public class fi5 : YMd.CMx
    {
        private readonly Lir.NamedItemScopeEditor editor;

        public fi5(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(client, diagram, action, CreateNode)
        {
            VxDz.txDm.oWct5B();
            editor = new Lir.NamedItemScopeEditor();
            HMI9.AddControl(editor, true);
        }

        protected override void UpdateEditors()
        {
            // The selected row must be a RemoveFilterActionModel, as CreateNode builds them.
            LoadAction((RemoveFilterActionModel)(object)uMIE().GetSelectedItem());
            base.UpdateEditors();
        }

        private void LoadAction(RemoveFilterActionModel model)
        {
            editor.EditedAction = model;
        }

        /// <summary>
        /// Builds the tree row for a diagram object: a fresh model bound to the picker's tree and
        /// to the picker's action.
        /// </summary>
        public static tQX.ElementBase CreateNode(Gxd9.MxdE diagramObject, tQX.ElementBase parentNode, kbm.bbw picker)
        {
            RemoveFilterActionModel model = new RemoveFilterActionModel();
            model.Hyl9(picker.iMGV().dyZk());
            model.DiagramObject = diagramObject;
            model.Action = picker.LMZo();
            model.SetController(picker.iMGV());
            return model;
        }
    }
}
