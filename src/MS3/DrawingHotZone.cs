using cSr;
using gxqi;
using ISP;
using Ix7j;
using StringUtil = global::MelsaVan.StringExtensions;
namespace MS3
{
	/// <summary>
	/// Hot zone that draws itself in its bounds, and holds the two tooltip labels of the displayed
	/// bounds (left and width, top and height).
	/// </summary>
	public abstract class DrawingHotZone : ModeHotZone
	{
		protected readonly UKd.SKx.TooltipLabel JyiL;
		protected readonly UKd.SKx.TooltipLabel ryiz;
		protected abstract void Render(jx7C renderer, Qxqy bounds);
		protected DrawingHotZone(DiagramMode mode)
			: base(mode)
		{
			JyiL = new UKd.SKx.TooltipLabel();
			ryiz = new UKd.SKx.TooltipLabel();
		}
		public override void Render(jx7C renderer)
		{
			Render(renderer, GetBounds().RCh7());
		}
		public Qxqy DisplayedBounds
		{
			set
			{
				// Bounds are rounded to whole units and shifted by the mode origin first, so the
				// shown values are relative to the origin; for example left 12.6 with origin 10
				// shows 3.
				Qxqy pmt = value.MWMV(0) - Mode.Origin;
				JyiL.Set(StringUtil.Format(EncryptedStrings.Get(197508), (object)pmt.Left, (object)pmt.Width));
				ryiz.Set(StringUtil.Format(EncryptedStrings.Get(197538), (object)pmt.Top, (object)pmt.Height));
			}
		}
	}
}
