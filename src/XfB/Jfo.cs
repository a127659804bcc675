/*
 * A link label that keeps the text it was built with and paints its text bottom-aligned, using a
 * softer color and an alternate font while the text still equals that original.
 */
namespace XfB
{
	public class Jfo : Eff.wfO
	{

		private string originalText;

		public Jfo (string text) : base(text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel)
		{
VxDz.txDm.oWct5B();
			originalText = text;
			Link = true;
			WsGT (Quaratia.Platform.ControlSize.Small);
			Qs8T (true);
		}

		public bool fsQv ()
		{
			// Ordinal string equality, so this stays true until Text is set to a different value.
			return Text == originalText;
		}

		public override void OnPaint (rvy.pvb e)
		{
			var format = new bxAt.VxAv(
				Quaratia.Platform.AxStringAlignment.Near,
				Quaratia.Platform.AxStringAlignment.Near,
				Quaratia.Platform.AxStringTrimming.None,
				Quaratia.Platform.Drawing.AxStringFormatFlags.None
			) {
				VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far
			};
			var text = Text;
			var font = Font;
			var current = VsQb();
			var color = fsQv () ? norratra.HtN.avcn().SoftContrastUiColor : norratra.HtN.avcn().PrimaryTextColor;
			var colorScheme = G2e.a2K.Qvik(
				current,
				color,
				norratra.HtN.avcn().LinkMouseoverColor,
				norratra.HtN.avcn().SoftContrastUiColor
			);

			// The alternate font applies only when the control is enabled and either unchanged or
			// under the mouse.
			var finalFont = (!G2e.a2K.Disabled(current) && (fsQv () || G2e.a2K.MouseOver(current))) ? font.vm5G() : font;
			e.uvkq().fCxL(text, finalFont, colorScheme, ClientRectangle, format);
		}

	}
}
