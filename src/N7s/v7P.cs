using System;

namespace N7s
{
    /// <summary>
    /// Build B's paint arguments: the render target to draw on and the clip rect, in the painted
    /// element's own coordinates.
    /// </summary>
    public class v7P : EventArgs
    {
        private readonly lrbk.FrbA graphics;
        private readonly DrxM.prxs clip;

        public v7P(lrbk.FrbA graphics, DrxM.prxs clip)
        {
            this.graphics = graphics;
            this.clip = clip;
        }

        /// <summary>The render target to draw on.</summary>
        public lrbk.FrbA OqSN() => graphics;

        /// <summary>The area to repaint.</summary>
        public DrxM.prxs SqSC() => clip;
    }
}
