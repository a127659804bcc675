/*
 * Sizes numbered 0 to 9 in order: four plain sizes, then six Regular variants.
 */
namespace Quaratia.Platform
{
	public enum ControlSize
	{
		Regular = 0,
		Small,
		Mini,
		Micro,

		RegularTall,
		RegularTallLargeFont,
		RegularLargeFont,
		RegularDoubleTall,
		RegularDoubleTallRegularFont,
		RegularWide
	}
}
