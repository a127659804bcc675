using Quaratia.DocumentModel.Interaction;

namespace aim
{
    /// <summary>
    /// Action page of the delete-items-from-data-set action. Build C's port of build B's oml.Vmj
    /// (made where B's TALRELIA.YMt makes it, as C's Ebc.hbB makes this; build A's twin wcVc.ecVN
    /// is declared nowhere). The model is C's BTL.XTj (B's tkT.Wkv); B's editor gm8.gma, built
    /// from the host and the action's data set, is C's xiW.LinkOptionsEditor (the only editor on
    /// BTL.XTj, constructor (client, data set)).
    /// B's page caption (qESJ(185090)) is a hidden string whose build C id is not known, so the
    /// page has no caption.
    /// </summary>
    public class siw : hGS.LGi<BTL.XTj>
    {
        public siw(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(diagram, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<BTL.XTj> MC6H(hdw.Xdn client)
        {
            // The editor offers the this-item choice only for rows of this action's data set.
            xiW.LinkOptionsEditor editor = new xiW.LinkOptionsEditor(client, PMIH.DataSet);
            editor.KtpZ((BTL.XTj)(object)uMIE().GetSelectedItem());
            return editor;
        }
    }
}
