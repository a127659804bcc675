namespace ny6
{
    /// <summary>
    /// Rotate action; its editor is lyb.GyR, built for the TT9.QTE row taken from uMIE. Build A
    /// holds the same class as xNPQ.hNPo.
    /// </summary>
    public class HyZ : hGS.LGi<TT9.QTE>
    {
        public HyZ(pJE.tJh pageList, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn client = null) : base(pageList, action, client)
        {
            VxDz.txDm.oWct5B();
            // Build A sets the panel title here (UMIZ); build C's id for that text is not known,
            // so the title is left unset.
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
