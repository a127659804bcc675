/*
 * A fixed 20-by-14 control drawn with the platform's Browse custom draw type.
 */
namespace Of5
{
	public class Sfg : Eff.wfO
	{

		public Sfg ()
		{
VxDz.txDm.oWct5B();
			Width = 20;
			Height = 14;
			MinimumSize = new global::Quaratia.SizeD(Width, Height);
			EsQz (Quaratia.Platform.WindowlessControls.CustomDrawType.Browse);
			esGr (false);
		}

	}
}
