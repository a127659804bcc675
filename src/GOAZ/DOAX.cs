/*
 * Vertical thumb that converts its Y offset within the slider's free height to a fraction and
 * back, and moves only along Y when dragged.
 */
namespace GOAZ
{
    using System;
    using EOAm;
    using dAPE = global::Quaratia.Geometry.Vector2D;

    public abstract class DOAX : MOAd
    {
        public override Double CLCo()
        {
            // Slider height 100, thumb height 20 and Y 40 give 40/80 = 0.5. A negative Y is raised
            // to 0.
            return Math.Max(Y / (uOAQ().Height - Height), 0);
        }

        public override void DFrc(Double fraction)
        {
            Y = fraction * (uOAQ().Height - Height);
            uOAQ().COF6(false, false);
        }

        protected override void hFrV(dAPE location)
        {
            fOO0.eOOe slider = uOAQ();
            dAPE raw = slider.UOFd(location);

            if (raw.Y < 0)
            {
                raw.Y = 0;
            }

            if (raw.Y > BOAe())
            {
                raw.Y = BOAe();
            }

            location = slider.uOFt(raw);
            dAPE target = slider.UOFd(location);
            // The clamped point is moved up by half the thumb height, but never above 0, so the
            // thumb centres on the pointer. X stays as it was.
            target.Y = Math.Max(0, target.Y - (Height / 2d));
            target.X = Location.X;
            Location = target;
        }
    }
}
