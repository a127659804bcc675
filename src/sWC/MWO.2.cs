namespace sWC
{
	public partial class MWO
	{
		/// <summary>
		/// A plain button: active, focusable, clicked by Space and by the Down key (not Up), flat,
		/// compact, in the Panel context, with the theme's text padding and a corner radius of 2.
		/// </summary>
		public MWO()
		{
			Lraj.eraw.uYtZJ6();
			// The font is set before any sizing runs, because the size calculations below measure
			// Text with it.
			base.Font = HYAU;
			SetActive(true);
			SetFocusable(true);
			gYkv(true);
			downKeyClicks = true;
			upKeyClicks = false;
			PYkZ(0d);
			uYkm(true);
			NYkL(true);
			vYdR(Quaratia.Platform.ControlContext.Panel);
			CYdp(B7o.O78.cq50().sqVY);
			CornerRadius = 2d;
			// Called directly because fYdw ignores a value equal to the current one, so a fresh
			// Regular button would otherwise never get its font and height applied.
			ApplyControlSize();
			hYAr(GetStateName());
		}
	}
}
