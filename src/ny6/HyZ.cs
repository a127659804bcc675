namespace ny6
{
    /// <summary>
    /// Rotate action; its editor is lyb.GyR, built for the TT9.QTE row taken from uMIE. Build A
    /// holds the same class as xNPQ.hNPo.
    /// The title is A's ULf1(184734) at bJku(180626), pinned by the readable twin
    /// Quaratia/Client/Interaction/ActionPanels/SetFunctionActionPanel.cs, which holds it at the
    /// same site (the same constructor, title, then the default layout set before the editor is
    /// built with it, then the selected row).
    /// </summary>
    public class HyZ : hGS.LGi<TT9.QTE>
    {
        public HyZ(pJE.tJh pageList, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn client = null) : base(pageList, action, client)
        {
            VxDz.txDm.oWct5B();
            UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(180626)));
        }

        protected override jGp.oGD<TT9.QTE> MC6H(hdw.Xdn client)
        {
            // LMGC must run before nMGZ, because the editor receives the result of nMGZ.
            LMGC(JbL.sbj.mMGk());
            var editor = new lyb.GyR(client, nMGZ());
            editor.KtpZ((TT9.QTE)(object)uMIE().GetSelectedItem());
            return editor;
        }
    }
}
