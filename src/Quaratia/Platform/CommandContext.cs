/*
 * Six contexts numbered 0 to 5, with Global at 0 and the default.
 */
namespace Quaratia.Platform
{
    public enum CommandContext
    {
        Global,
        WireframeEditorWorkspace,
		Sitemap,
		Mastermap,
		DynamicPanel,
		Interaction,
    }
}
