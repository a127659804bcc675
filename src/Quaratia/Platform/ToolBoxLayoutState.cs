/*
 * Layout states run 1 to 5, so the default value 0 matches no member.
 */
namespace Quaratia.Platform
{
	public enum ToolBoxLayoutState
	{
		DockedExpanded = 1,
		FloatingWindow,
		DockedCollapsed,
		Closed,
		DockedHidden
	}
}
