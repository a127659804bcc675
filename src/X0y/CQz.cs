/*
 * Draws an image for the icon name given at construction, filling whatever bounds the caller
 * passes in.
 */
using Quaratia;

namespace X0y
{
    public class CQz : x0X.p0f
    {
        private readonly string iconName;

        /// <summary>
        /// Called from Render, so the lookup repeats on every draw and no image is kept between
        /// draws.
        /// </summary>
        private PrKP.xrK4 GetImage()
        {
            var img = hOX.TOf.Uqam().GetThemeColor(iconName);
            return img.mnQn();
        }

        public CQz(E0G.Q0q parent, string icon)
            : base(parent)
        {
            iconName = icon;
        }

        protected override void Render(lrbk.FrbA canvas, DrxM.prxs bounds)
        {
            canvas.FFQD(GetImage(), bounds);
        }
    }
}
