/*
 * Turns the thumb's X into a 0-to-1 position over the slider's free travel and, during a drag,
 * moves the thumb so its centre stays within the slider.
 */
using System;
using Quaratia.Core;
using Quaratia.Core.Drawing;
using Quaratia.Platform.WindowlessControls;

namespace Quaratia.Drawing
{
    public abstract class HorizontalSliderThumb : SliderThumb
    {
        protected HorizontalSliderThumb()
        {
        }

        public override double Position
        {
            get
            {
                // Travel is slider width minus thumb width: on a 110-wide slider a 10-wide thumb
                // at X 50 reads 0.5, and a negative X reads 0.
                return Math.Max(X / (ParentSlider.Width - Width), 0d);
            }
            set
            {
                X = value * (ParentSlider.Width - Width);
                ParentSlider.Invalidate(false, false);
            }
        }

        protected override void MoveTo(Point2D location)
        {
            Slider slider = ParentSlider;
            Point2D sliderLocation = slider.PointFromHost(location);
            if (sliderLocation.X < 0d)
            {
                sliderLocation.X = 0d;
            }
            // On that slider MaxCenterX is 105, so the left edge set below tops out at 100, the
            // end of travel.
            if (sliderLocation.X > MaxCenterX)
            {
                sliderLocation.X = MaxCenterX;
            }
            location = slider.PointToHost(sliderLocation);
            Point2D newLocation = slider.PointFromHost(location);

            newLocation.X = Math.Max(0d, newLocation.X - Width / 2d);
            newLocation.Y = Location.Y;
            Location = newLocation;
        }
    }
}
