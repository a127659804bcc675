using Quaratia.DocumentModel.Interaction;

namespace Xyn
{
    /// <summary>
    /// Action page of the set-panel-order action: the target picker with one editor choosing
    /// bring-to-front or send-to-back. Build C's port of build B's npw.QpW (made where B's
    /// TALRELIA.YMt makes it, as C's Ebc.hbB and wTM.fTi make this; build A's twin LNzg.GNzr,
    /// made at the same place in A's tNDH.CaseEditorDialog, is declared nowhere). B's row
    /// JhT.Ahv is C's Models.Objects.Panels.SetPanelOrderActionModel and B's editor Rpl.vpj is
    /// C's Editors.Ordering.BringToFrontEditor (the oGD editor over that row). B's page caption
    /// (qESJ(181782)) is a hidden string whose build C id is not known, so the caption is left unset.
    /// </summary>
    public class wyf : hGS.LGi<Models.Objects.Panels.SetPanelOrderActionModel>
    {
        public wyf(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(diagram, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<Models.Objects.Panels.SetPanelOrderActionModel> MC6H(hdw.Xdn client)
        {
            // A fresh editor is built for each request and bound to the current row, cast through
            // object to the row type.
            Editors.Ordering.BringToFrontEditor editor = new Editors.Ordering.BringToFrontEditor();
            editor.KtpZ((Models.Objects.Panels.SetPanelOrderActionModel)(object)uMIE().GetSelectedItem());
            return editor;
        }
    }
}
