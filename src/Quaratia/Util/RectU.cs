namespace Quaratia.Util
{
    /// <summary>
    /// Rectangle helpers of the readable vector shape (VectorShape.TransformToInnerRectValue),
    /// on build C's rect types.
    /// </summary>
    public static class RectU
    {
        /// <summary>
        /// The offset and relative scale that carry coordinates given as fractions of previous
        /// into fractions of current: a fraction f of previous is offset + f * (1 + scale) of
        /// current. Both are measured in units of current's size; equal rects give zero for both.
        /// </summary>
        public static void GetOffsetAndScale(nxqb.IPointQuad current, nxqb.IPointQuad previous, out global::Geometry.Vector2D offset, out global::Geometry.Vector2D scale)
        {
            global::Geometry.Vector2D shift = previous.Location - current.Location;
            offset = new global::Geometry.Vector2D(shift.X / current.Width, shift.Y / current.Height);
            scale = new global::Geometry.Vector2D((previous.Width - current.Width) / current.Width, (previous.Height - current.Height) / current.Height);
        }
    }
}
