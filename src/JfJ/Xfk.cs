/*
 * A 10-by-10 control that stores a collapsed flag and paints through a shared asset routine,
 * passing the inverted flag and its active state.
 */
namespace JfJ
{
	public class Xfk : Eff.wfO
	{

		private bool isCollapsed;

		public bool XsKL ()
		{
			return isCollapsed;
		}

		public void KsKz (bool collapsed)
		{
			isCollapsed = collapsed;
		}

		public Xfk ()
		{
VxDz.txDm.oWct5B();
			Width = 10;
			Height = 10;
			MinimumSize = new global::Quaratia.SizeD(Width, Height);
			Qs8T (false);
		}

		public override void OnPaint (rvy.pvb e)
		{
AppRuntime.AppHost.Assets.NvcD(e.uvkq(), ClientRectangle,!XsKL(), IsEffectivelyActive());
		}

	}
}
