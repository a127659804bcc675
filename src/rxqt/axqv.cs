using Quaratia.Platform;

namespace rxqt
{
    /// <summary>
    /// The speech bubble's notch geometry; only the side test is here so far (build B holds the
    /// class as Erx5.NrxF).
    /// </summary>
    public partial class axqv
    {
        /// <summary>
        /// Which sides of the bounds the point lies outside of. A point inside gives None, and
        /// diagonal regions combine two flags, for example Up | Left.
        /// </summary>
        public static Direction BWWv(global::Geometry.Vector2D point, gxqi.Qxqy bounds)
        {
            Direction side = Direction.None;
            if (point.Y < bounds.Top)
                side |= Direction.Up;
            if (point.Y > bounds.Bottom)
                side |= Direction.Down;
            if (point.X < bounds.Left)
                side |= Direction.Left;
            if (point.X > bounds.Right)
                side |= Direction.Right;
            return side;
        }
    }
}
