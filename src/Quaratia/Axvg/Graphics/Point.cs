/*
 * Holds a mutable pair of double coordinates, with subtraction producing the componentwise
 * difference as a new point.
 */
namespace Quaratia.Axvg.Graphics
{
  public struct Point
  {
    private double _x;
    private double _y;

    public Point(double x, double y)
    {
      _x = x;
      _y = y;
    }

    public double X
    {
      readonly get
      {
        return _x;
      }
      set
      {
        _x = value;
      }
    }

    public double Y
    {
      readonly get
      {
        return _y;
      }
      set
      {
        _y = value;
      }
    }

    /// <summary>
    /// Example: (5, 3) minus (2, 1) gives (3, 2).
    /// </summary>
    public static Point operator -(Point a, Point b)
    {
      return new Point(a.X - b.X, a.Y - b.Y);
    }
  }
}
