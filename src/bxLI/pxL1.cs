using System.Collections.Generic;

namespace bxLI
{
    /// <summary>
    /// A message handler of a drawing control that also draws over the control's content, such as
    /// a popup; the control draws it last, after all its panels (build C).
    /// </summary>
    public interface pxL1 : Qxik.VxiN
    {
        /// <summary>
        /// Draws into the frame's context; rects are the dirty areas of the frame. True when it drew
        /// anything.
        /// </summary>
        bool tCda(Ix7j.jx7C context, List<gxqi.Qxqy> rects);
    }
}
