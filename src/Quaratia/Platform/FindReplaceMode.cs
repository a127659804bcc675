/*
 * Three modes: Search (0, the default), SearchAll and Replace.
 */
namespace Quaratia.Platform
{
    public enum FindReplaceMode
    {
        Search,
		SearchAll,
        Replace
    }
}
