/*
 * Three editions: Pro (0, the default), Team and Enterprise.
 */
namespace Quaratia.Platform
{
	public enum RpEdition
	{
        Pro,
		Team,
		Enterprise
	}
}
