namespace hOX
{
    /// <summary>
    /// State shared by the drawing cases of TOf.nqMJ: the theme, the hover and selected flags,
    /// and the recolouring of icons to the primary text colour.
    /// </summary>
    internal sealed class bfv
    {
        public TOf mdv;
        public bool drawMouseOver;
        public bool drawSelected;

        public PrKP.xrK4 mdw(PrKP.xrK4 brush) => TOf.Uqam().PrimaryTextColor.mnQn();

        public Rendering.Stroke mdx(Rendering.Stroke stroke) => new Rendering.Stroke(TOf.Uqam().PrimaryTextColor);
    }
}
