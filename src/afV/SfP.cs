namespace afV
{
	public class SfP : Eff.wfO
	{

		public SfP ()
		{
VxDz.txDm.oWct5B();
			Text = null;
			EsQz (Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel);
		}

	}
}
