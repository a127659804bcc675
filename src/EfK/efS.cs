/*
 * Control showing the delete image with a looked-up tooltip, which QsKN(false) clears.
 */
namespace EfK
{
	public sealed class efS : Eff.wfO
	{

		public void QsKN (bool enabled)
		{
			if (!enabled) {
				ToolTip = "";
			}
		}

		public efS ()
		{
VxDz.txDm.oWct5B();
			Image = uvO.Hv0.delete;
			esGr (false);
			ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(113006));
		}

	}
}
