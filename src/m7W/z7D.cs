/*
 * A toggle control with a search image; when CCDp fires, it copies VsE0() into its owning panel's
 * Info.Value, then runs the base handler.
 */
using System;
using jxTc;
using O7e;
using SxQx = global::Quaratia.RectD;
using hVv;
using uvO;
using wxDc;
using VxDz;

namespace m7W
{
	public class z7D : S7K
	{
		private readonly fxTB owner;

		public z7D(fxTB ownerPanel)
		{
			txDm.oWct5B();
			Image = Hv0.search;
			owner = ownerPanel;
			Toggle = true;
			ToolTip = VV2.DT1g(FxDB.bJku(36116));
			Margin = new SxQx(0.0, 3.0);
		}

		protected override void CCDp(EventArgs e)
		{
			owner.Info.Value = VsE0();
			base.CCDp(e);
		}
	}
}
