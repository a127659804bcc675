/*
 * Host for the action editor: sets its own title text on construction and, when asked for an
 * editor, builds an My7.oyQ bound to the selected item.
 */
using Quaratia.DocumentModel.Interaction;

namespace WyA
{
	public class fyH : hGS.LGi<STz.aTm>
	{
		public fyH(pJE.tJh action_, IxAction parentAction_, hdw.Xdn client_) : base(action_, parentAction_, client_)
		{
			UMIZ(hVv.VV2.DT1g(wxDc.FxDB.bJku(180412)));
		}

		protected override jGp.oGD<STz.aTm> MC6H(hdw.Xdn client)
		{
			My7.oyQ editor = new My7.oyQ();
			editor.KtpZ((STz.aTm)uMIE().GetSelectedItem());
			return editor;
		}
	}
}
