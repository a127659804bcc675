using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// Single-bit flags Left, Up, Right and Down (1, 2, 4, 8); None is 0.
    /// </summary>
    [Flags]
    public enum Direction
    {
        Left = 1,
        Up = 2,
        Right = 4,
        Down = 8,
        None = 0
    }
}
