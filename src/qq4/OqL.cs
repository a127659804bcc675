using Quaratia.Platform;
using GnV;
using gxAW;
using gxqi;
using norratra;
using nfA;
using AppRuntime;
using nxAg;
using rvy;
using vxqL = global::Geometry.Vector2D;
using bxAi;

namespace qq4
{
	/// <summary>
	/// Popup panel that docks to a side and draws a 4-unit solid edge with a fading shade next to
	/// it.
	/// </summary>
	public class OqL : JnP
	{
		private readonly afH popup;

		private DockStyle dock;

		internal static OqL eeN;

		public afH wtqC()
		{
			return this.popup;
		}

		public DockStyle LtqD()
		{
			return this.dock;
		}

		public void Ktq7(DockStyle value)
		{
			this.dock = value;
		}

		public override bool QCD6()
		{
			return false;
		}

		public OqL()
		{
			afH afH = new afH(true);
			afH.BsiI = true;
			afH.WsxL(false);
			afH.DsiK = true;
			afH.rsaJ(true);
			afH.Psax(false);
			this.popup = afH;
			// The panel registers itself as the popup's content.
			base.hs7F(Quaratia.Platform.BorderStyle.None);
			this.wtqC().fsxn(this);
		}

		public void Hide()
		{
			this.wtqC().Hide();
		}

		public void Show(vxqL location)
		{
			AppRuntime.AppHost.Services.xCti(this.wtqC(), location, null);
		}

		/// <summary>
		/// Left dock: the solid strip is at the left edge and the shade fades rightward across the
		/// remaining width, from alpha 100 to 0 at angle 0. Right dock mirrors this with the strip
		/// at the right and the gradient at 180. Any other dock just fills the bounds.
		/// </summary>
		public override void OnPaint(pvb e)
		{
			NxAU color = HtN.avcn().ivGT();
			bool flag = this.LtqD() == DockStyle.Left;
			if (flag)
			{
				e.uvkq().tCym(new MxAy(color), new Qxqy(base.Bounds.Location, 4.0, base.Bounds.Height));
				Qxqy shadow = new Qxqy(new vxqL(base.Bounds.X + 4.0, base.Bounds.Y), base.Bounds.Width - 4.0, base.Bounds.Height);
				e.uvkq().tCym(new VxAD(shadow, color.WithAlpha(100), color.WithAlpha(0), 0.0), shadow);
				return;
			}
			bool flag2 = this.LtqD() == DockStyle.Right;
			if (flag2)
			{
				e.uvkq().tCym(new MxAy(color), new Qxqy(new vxqL(base.Bounds.Right - 4.0, base.Bounds.Y), 4.0, base.Bounds.Height));
				Qxqy shadow = new Qxqy(new vxqL(base.Bounds.X, base.Bounds.Y), base.Bounds.Width - 4.0, base.Bounds.Height);
				e.uvkq().tCym(new VxAD(shadow, color.WithAlpha(100), color.WithAlpha(0), 180.0), shadow);
				return;
			}
			e.uvkq().tCym(new MxAy(color), base.Bounds);
		}

		internal static bool Mep()
		{
			return OqL.eeN == null;
		}

		internal static OqL leP()
		{
			return OqL.eeN;
		}
	}
}
