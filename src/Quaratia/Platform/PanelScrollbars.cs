/*
 * Four scrollbar modes: None (0, the default) and three as-needed modes.
 */
namespace Quaratia.Platform
{
    public enum PanelScrollbars
    {
        None,
        BothAsNeeded,
        VerticalAsNeeded,
        HorizontalAsNeeded
    }
}
