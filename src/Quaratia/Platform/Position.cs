namespace Quaratia.Platform
{
    /// <summary>
    /// Sides, corners and centres of a box as flags. A corner is the OR of its two sides
    /// (TopLeft = Top | Left), FillHorizontal is the left and right sides, FillVertical the top
    /// and bottom, and a "Fill" side is every side but the opposite one (TopFill has no bottom).
    /// ConstrainTo clears Top, Bottom and CenterVertical (8 + 2 + 512) or Left, Right and
    /// CenterHorizontal (4 + 1 + 256). The side bits follow build B's box renderer (nrxI), whose
    /// raw sets for the Top and Left shapes (2 and 4) are 13 and 14: the TopFill and LeftFill
    /// that every build's shape picker gives those shapes, and what build A's twin (TAzD) draws.
    /// North, East, South and West name the sides by compass.
    /// </summary>
    [System.Flags]
    public enum Position
    {
        None = 0,
        Left = 4,
        Top = 8,
        Right = 1,
        Bottom = 2,
        TopLeft = Top | Left,
        TopRight = Top | Right,
        BottomLeft = Bottom | Left,
        BottomRight = Bottom | Right,
        FillHorizontal = Left | Right,
        FillVertical = Top | Bottom,
        TopFill = Left | Top | Right,
        RightFill = Top | Right | Bottom,
        BottomFill = Left | Right | Bottom,
        LeftFill = Left | Top | Bottom,
        All = Left | Top | Right | Bottom,
        CenterHorizontal = 256,
        CenterVertical = 512,
        Center = CenterHorizontal | CenterVertical,
        North = Top,
        East = Right,
        South = Bottom,
        West = Left
    }
}
