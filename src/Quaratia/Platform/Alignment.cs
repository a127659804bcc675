/*
 * Explicit values 0 to 5 mix vertical positions (Top, Middle, Bottom) with horizontal ones (Left,
 * Right).
 */
namespace Quaratia.Platform
{
	public enum Alignment
	{
		None = 0,
		Top = 1,
		Middle = 2,
		Bottom = 3,
		Left = 4,
		Right = 5
	}
}
