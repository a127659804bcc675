using System;

namespace rvy
{
    /// <summary>
    /// Paint event data of build C: the graphics to draw with and the area that needs painting.
    /// </summary>
    public class pvb : EventArgs
    {
        private readonly Ix7j.jx7C graphics;

        private readonly gxqi.Qxqy clip;

        public pvb(Ix7j.jx7C graphics, gxqi.Qxqy clip)
        {
            VxDz.txDm.oWct5B();
            this.graphics = graphics;
            this.clip = clip;
        }

        public Ix7j.jx7C uvkq()
        {
            return graphics;
        }

        /// <summary>
        /// The area to paint, in the graphics' coordinates.
        /// </summary>
        public gxqi.Qxqy HvkO()
        {
            return clip;
        }
    }
}
