/*
 * Lists widget filter choices; All is 0, the default, and the rest run from 1 to 5.
 */
namespace Quaratia.Platform
{
	public enum WidgetFilter
	{
		All = 0,
		DynamicPanel,
		Masters,
		DynamicPanelOrMaster,
		Repeater,
		DynamicPanelAndRepeater
	}
}
