/*
 * Adds two double arrays to a vector shape with no length check; the getters return the stored
 * arrays themselves, so editing their elements changes this shape.
 */
namespace Quaratia.Axvg.Graphics
{
  public class RectShape : VectorShape
  {
    private double[] _corners;
    private double[] _border;

    public double[] Corners
    {
      get
      {
        return _corners;
      }
      set
      {
        _corners = value;
      }
    }

    public double[] Border
    {
      get
      {
        return _border;
      }
      set
      {
        _border = value;
      }
    }
  }
}
