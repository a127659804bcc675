/*
 * Adds one stored length to the gradient fill; the setter accepts any double without checks.
 */
namespace Quaratia.Axvg.Graphics
{
  public class RadialGradientFill : GradientFill
  {
    private double _ellipseLength;

    public double EllipseLength
    {
      get
      {
        return _ellipseLength;
      }
      set
      {
        _ellipseLength = value;
      }
    }
  }
}
