using System;

namespace Quaratia.Client.Interface
{
    /// <summary>
    /// Sides of a tool window, as flags: which edge snaps or docks to another window. All is the
    /// four sides; snapping tests a side with (borders &amp; side) &gt; None.
    /// </summary>
    [Flags]
    public enum ToolWindowBorders
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        All = Left | Top | Right | Bottom
    }
}
