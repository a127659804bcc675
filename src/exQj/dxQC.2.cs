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

        /// <summary>
        /// The rectangle taken from world to page units through graphics. Only the top-left and
        /// bottom-right corners are moved, so a rotation is not carried into the result (build A's
        /// twin is eAZd.PAZt.WAZz).
        /// </summary>
        public static gxqi.Qxqy Cmr0(gxqi.Qxqy rect, object graphics)
        {
            var corners = new[] { rect.Location, new global::Geometry.Vector2D(rect.Right, rect.Bottom) };
            ((Ix7j.jx7C)graphics).UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace.Page, Quaratia.Platform.Drawing.AxCoordinateSpace.World, corners);
            return corners[0].RectTo(corners[1]);
        }

        /// <summary>
        /// The scope an element paints in: the drawing state is saved and painting is clipped to
        /// the element's own area; Dispose pops the clip and puts the saved state back.
        /// </summary>
        public static IDisposable Bm6H(object graphics, GnV.JnP element)
        {
            var gfx = (Ix7j.jx7C)graphics;
            var state = gfx.Save();
            gfx.UCx7(element.ClientRectangle, Quaratia.Platform.Drawing.CombineMode.Intersect);
            return new RUk.lUN(() =>
            {
                gfx.mCxC();
                gfx.kCyG(state);
            }, null);
        }
    }
}
