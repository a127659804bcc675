using System;

namespace exQj
{
    /// <summary>
    /// Build C's drawing scopes (build A's twin is eAZd.PAZt.iAZm, build B's lrVk.hrVA.vnvb).
    /// </summary>
    public static partial class dxQC
    {
        /// <summary>
        /// Saves the drawing state, then moves the origin by offset (unless it is the zero point),
        /// sets the opacity and turns by rotation degrees (each unless NaN). Dispose puts the saved
        /// state back.
        /// </summary>
        public static IDisposable km68(object graphics, global::Geometry.Vector2D offset = default(global::Geometry.Vector2D), double opacity = double.NaN, double rotation = double.NaN)
        {
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            if (offset != default(global::Geometry.Vector2D))
            {
                gfx.BCxN(offset);
            }

            if (!double.IsNaN(opacity))
            {
                gfx.SetOpacity(opacity);
            }

            if (!double.IsNaN(rotation))
            {
                gfx.MCyz(rotation);
            }

            return new RUk.lUN(() => gfx.kCyG(state), null);
        }
    }
}
