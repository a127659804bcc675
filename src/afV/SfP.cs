/*
 * Control with no text, drawn with the Cancel custom draw type.
 */
namespace afV
{
	public class SfP : OfI.pf1
	{

		public SfP ()
		{
VxDz.txDm.oWct5B();
			Text = null;
			EsQz (Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel);
		}

	}
}
