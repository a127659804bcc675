using Quaratia.DocumentModel.Interaction;

namespace kiE
{
    /// <summary>
    /// Action page of the set-repeater-to-page action. Its twins in build A (Fccr.wccx, made by
    /// A's tNDH.CaseEditorDialog) and build B (nm1.Umc, made by B's TALRELIA.YMt) are declared
    /// nowhere, so this page is made like C's sibling repeater page mik.ActionEditorHost: the
    /// model is C's RepeaterPageActionViewModels.SetRepeaterToPageActionViewModel and the editor
    /// C's lit.Riv (the only editor on that model, constructor (client)).
    /// No build holds this page's caption, so the page has none.
    /// </summary>
    public class wih : hGS.LGi<RepeaterPageActionViewModels.SetRepeaterToPageActionViewModel>
    {
        public wih(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(diagram, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<RepeaterPageActionViewModels.SetRepeaterToPageActionViewModel> MC6H(hdw.Xdn client)
        {
            lit.Riv editor = new lit.Riv(client);
            editor.KtpZ((RepeaterPageActionViewModels.SetRepeaterToPageActionViewModel)(object)uMIE().GetSelectedItem());
            return editor;
        }
    }
}
