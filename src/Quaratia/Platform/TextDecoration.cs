/*
 * Three decorations: None (0, the default), Underline and Overline.
 */
namespace Quaratia.Platform
{
	public enum TextDecoration
	{
		None,
		Underline,
		Overline
	}
}
