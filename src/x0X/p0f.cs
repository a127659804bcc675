namespace x0X
{
    /// <summary>
    /// A hot zone that draws itself in its bounds. Build C's twin is the readable
    /// MS3.DrawingHotZone; its two tooltip labels and the DisplayedBounds text (which needs this
    /// build's hidden strings and its tooltip label type) are not here yet.
    /// </summary>
    public abstract class p0f : y0d.k03
    {
        protected p0f(E0G.Q0q mode)
            : base(mode)
        {
        }

        /// <summary>Draws the zone in its unturned bounds.</summary>
        protected abstract void Render(lrbk.FrbA graphics, DrxM.prxs bounds);

        public override void Render(lrbk.FrbA graphics)
        {
            Render(graphics, fOSb().pcG6());
        }
    }
}
