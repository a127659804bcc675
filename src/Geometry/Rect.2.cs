namespace Geometry
{
    /// <summary>
    /// The constructors of Rect, which build A's callers know as QA5e.pA5n (and QA5e.Rectangle).
    /// Rect.cs holds the rest of the struct.
    /// </summary>
    public partial struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(global::Quaratia.Geometry.Vector2D location, global::Geometry.Size2D size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public Rect(double x, double y, global::Geometry.Size2D size)
            : this(x, y, size.Width, size.Height)
        {
        }

        public Rect(global::Quaratia.Geometry.Vector2D location, double width, double height)
            : this(location.X, location.Y, width, height)
        {
        }
    }
}
