/*
 * Three units: Inches at 0 and so the default, then Pixels and Centimeters.
 */
namespace Quaratia.Platform
{
	public enum DiagramUnits
	{
		Inches, Pixels, Centimeters
	}
}
