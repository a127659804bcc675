/*
 * Three stroke positions: Centered (0, the default), Inwards and Outwards.
 */
namespace Quaratia.Platform
{
	public enum StrokeAlignment
	{
		Centered,
		Inwards,
		Outwards
	}
}
