/*
 * MC6H builds the detail view by creating a G6V and passing it the list's selected item cast to
 * lT6.
 */
namespace VariableDetails
{
	public class VariableDetailsDropDown : hGS.LGi<PTR.lT6>
	{
		public VariableDetailsDropDown(pJE.tJh action, Quaratia.DocumentModel.Interaction.IxAction parentAction, hdw.Xdn client) : base(action, parentAction, client)
		{
		}

		protected override jGp.oGD<PTR.lT6> MC6H(hdw.Xdn a)
		{
			T63.G6V view = new T63.G6V();
			view.KtpZ((PTR.lT6)this.uMIE().GetSelectedItem());
			return view;
		}
	}
}
