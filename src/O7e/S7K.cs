/*
 * Sets four boolean options and a regular control size when constructed.
 */
namespace O7e
{
	public class S7K : Eff.wfO
	{
		public S7K()
		{
			VxDz.txDm.oWct5B();
			esGr(false);
			vsGA(true);
			rsEJ(true);
			Qs8T(false);
			WsGT(Quaratia.Platform.ControlSize.Regular);
		}
	}
}
