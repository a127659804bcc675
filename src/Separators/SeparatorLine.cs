/*
 * Draws a thin horizontal separator line across the control's full width.
 */
namespace Separators
{
	public class SeparatorLine : GnV.JnP
	{
		public SeparatorLine()
		{
			Height = 5;
		}

		public override void OnPaint(rvy.pvb args)
		{
			// y = 2 is the middle row of the height of 5.
			args.uvkq().oCyy(
				norratra.HtN.avcn().SoftContrastUiColor.lm7n(1d),
				new global::Geometry.Vector2D(0, 2),
				new global::Geometry.Vector2D(Width, 2));
			base.OnPaint(args);
		}
	}
}
