/*
 * Holds unit suffix strings grouped into five public arrays, filled once by the static
 * constructor.
 */
namespace RP.Text
{
	using Quaratia;
	using Quaratia.Platform;
	using Quaratia.Platform.RichTextServices;

	public abstract class RichTextUnits
	{
		public static readonly string[] PointUnits, PercentUnits, PixelUnits, InchUnits, MetricUnits;

		static RichTextUnits()
		{
			PointUnits = new[] { "pt", "pi", "em", "ex" };
			PercentUnits = new [] { "%" };
			PixelUnits = new[] { "px" };
			InchUnits = new[] { "inches", "in" };
			MetricUnits = new[] { "cm", "mm", "pc" };
		}
	}
}
