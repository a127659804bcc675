/*
 * An image control whose left margin FsKY sets to 6, or to -3 when shifted.
 */
namespace Kfp
{
	public class bfW : Eff.wfO
	{

		public void FsKY (bool shifted)
		{
			Margin = shifted ? new global::Quaratia.RectD(-3, 0, 0, 0) : new global::Quaratia.RectD(6, 0, 0, 0);
		}

		public bfW ()
		{
VxDz.txDm.oWct5B();
			Image = uvO.Hv0.fx_button;
			Qs8T (true);
			esGr (false);
			NsGz (true);
		}

	}
}
