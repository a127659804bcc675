/*
 * A link label that paints its text vertically centered, fills a hover background when enabled and
 * under the mouse, and can draw a small triangle near its right edge.
 */
namespace sfh
{
	public class Cfc : Eff.wfO
	{

		private bool showArrow;

		public Cfc (string text, bool showArrow = false) : base(text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel)
		{
VxDz.txDm.oWct5B();
			Link = true;
			WsGT (Quaratia.Platform.ControlSize.Small);
			this.showArrow = showArrow;
		}

		public override void OnPaint (rvy.pvb e)
		{
			var g = e.uvkq();
			var format = new bxAt.VxAv(
				Quaratia.Platform.AxStringAlignment.Near,
				Quaratia.Platform.AxStringAlignment.Near,
				Quaratia.Platform.AxStringTrimming.None,
				Quaratia.Platform.Drawing.AxStringFormatFlags.None
			) {
				VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center
			};
			var text = Text;
			var font = Font;
			var current = VsQb();
			var textColor = norratra.HtN.avcn().DefaultTextColor;
			// Normal and hover text use the same color, so hover shows only through the background
			// fill.
			var colorScheme = G2e.a2K.Qvik(current, textColor, textColor, norratra.HtN.avcn().DisabledTextColor);

			if (!G2e.a2K.Disabled(current) && G2e.a2K.MouseOver(current)) {
				g.tCym(norratra.HtN.avcn().GvIv().Pm7S(), ClientRectangle);
			}

			g.fCxL(text, font, colorScheme, ClientRectangle, format);

			if (showArrow) {
				var arrowWidth = 7;
				// The arrow area is 7 units wide, starts 8 left of the point from bWyB, and spans
				// the full height.
				var arrowOrigin = ClientRectangle.bWyB() - new global::Geometry.Vector2D(arrowWidth + 1, 0);
				var arrowArea = new gxqi.Qxqy(arrowOrigin, new global::Quaratia.SizeD(arrowWidth, ClientRectangle.Height));
				var arrow = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
				// The triangle fills a 4-unit-high band starting 12 above the area's bottom, is
				// turned 180 degrees, and is painted with the text's color scheme.
				var arrowBounds = new gxqi.Qxqy(new global::Geometry.Vector2D(arrowArea.Left, arrowArea.Bottom - 12), new global::Quaratia.SizeD(arrowArea.Width, 4));
				arrow.AddTriangle((nxqb.IPointQuad)arrowBounds, 180.0, Quaratia.Platform.Drawing.TurnDirection.None);
				g.gCy3(colorScheme, arrow);
			}
		}

	}
}
