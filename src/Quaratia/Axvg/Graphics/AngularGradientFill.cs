/*
 * Extends GradientFill with one extra double setting, FromAngle.
 */
namespace Quaratia.Axvg.Graphics
{
    public class AngularGradientFill : GradientFill
    {

        public double FromAngle { get; set; }
    }
}
