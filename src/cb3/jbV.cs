/*
 * Page for an IxAction whose MC6H creates a kbN editor and gives it the currently selected item,
 * cast to FTv.UT2.
 */
namespace cb3
{
    public class jbV : hGS.LGi<FTv.UT2>
    {
        public jbV(pJE.tJh pageList, Quaratia.DocumentModel.Interaction.IxAction action, hdw.Xdn client) : base(pageList, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<FTv.UT2> MC6H(hdw.Xdn client)
        {
            var editor = new Bbk.kbN(client);
            editor.KtpZ((FTv.UT2)uMIE().GetSelectedItem());
            return editor;
        }
    }
}
