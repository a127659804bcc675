/*
 * Horizontal thumb that converts its X offset within the slider's free width to a fraction and
 * back, and moves only along X when dragged.
 */
namespace JOAu
{
    using System;
    using EOAm;
    using dAPE = global::Quaratia.Geometry.Vector2D;

    public abstract class POAS : MOAd
    {
        public override Double CLCo()
        {
            // Slider width 200, thumb width 20 and X 90 give 90/180 = 0.5. A negative X is raised
            // to 0.
            return Math.Max(X / (uOAQ().Width - Width), 0);
        }

        public override void DFrc(Double fraction)
        {
            X = fraction * (uOAQ().Width - Width);
            uOAQ().COF6(false, false);
        }

        protected override void hFrV(dAPE location)
        {
            fOO0.eOOe slider = uOAQ();
            dAPE raw = slider.UOFd(location);

            if (raw.X < 0)
            {
                raw.X = 0;
            }

            if (raw.X > jOAv())
            {
                raw.X = jOAv();
            }

            location = slider.uOFt(raw);
            dAPE target = slider.UOFd(location);
            // The pointer X is clamped to the range 0 to jOAv(), then moved left by half the thumb
            // width, but never below 0. Y stays as it was.
            target.X = Math.Max(0, target.X - (Width / 2d));
            target.Y = Location.Y;
            Location = target;
        }
    }
}
