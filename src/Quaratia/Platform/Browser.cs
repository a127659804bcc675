/*
 * Browser choices numbered 0 to 6; Default, at 0, is distinct from None, at 1.
 */
namespace Quaratia.Platform
{
	public enum Browser
	{
		Default,
		None,
		InternetExplorer,
		Firefox,
		Safari,
		Chrome,
		Edge
	}
}
