/*
 * Three states: Unselected (0, the default), Selected and Undetermined.
 */
namespace Quaratia.Platform
{
	public enum ButtonState
	{
		Unselected, Selected, Undetermined
	}
}
