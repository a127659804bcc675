/*
 * Three indicator kinds: None (0, the default), Arrow and Triangle.
 */
namespace Quaratia.Platform
{
	public enum HeaderControlIndicatorType
	{
		None, Arrow, Triangle
	}
}
