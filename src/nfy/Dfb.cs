/*
 * A centered link label whose height and minimum height both come from
 * norratra.HtN.Current.bvNL().
 */
namespace nfy
{
	public class Dfb : Eff.wfO
	{

		public Dfb (string text)
		{
VxDz.txDm.oWct5B();
			Link = true;
			Text = text;
			Qs8T (true);
			xsGP (Quaratia.Platform.AxStringAlignment.Center);
			double height = norratra.HtN.Current.bvNL ();
			MinimumHeight = height;
			Height = height;

		}

	}
}
