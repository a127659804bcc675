/*
 * A hot zone that draws itself. The public Render converts the region's view bounds to logical
 * coordinates and hands them to the subclass overload. DisplayedBounds formats rounded bounds into
 * the width and height properties.
 */
using Quaratia.Models;
using Quaratia.PmtGraph;
using cSr;
using ISP;
using StringUtil = global::MelsaVan.StringExtensions;
namespace MS3
{
	public abstract class DrawingHotZone : ModeHotZone
	{
		protected readonly Property _width;
		protected readonly Property _height;
		protected abstract void Render(IRenderer renderer, Pmt bounds);
		protected DrawingHotZone(DiagramMode mode)
			: base(mode)
		{
			_width = new Property();
			_height = new Property();
		}
		public override void Render(IRenderer renderer)
		{
			Render(renderer, Editor.ViewToLogical(GetRegion().GetViewBounds()));
		}
		public Pmt DisplayedBounds
		{
			set
			{
				// Rounding happens before the mode origin is subtracted, so the stored values are
				// origin-relative whole numbers.
				Pmt pmt = value.Round(0) - Mode.Origin;
				_width.Set(StringUtil.Format(EncryptedStrings.Get(197508), (object)pmt.Left, (object)pmt.Width));
				_height.Set(StringUtil.Format(EncryptedStrings.Get(197538), (object)pmt.Top, (object)pmt.Height));
			}
		}
	}
}
