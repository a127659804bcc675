/*
 * Stores a location and a size, unchecked.
 */
namespace Quaratia.Axvg.Graphics
{
  public class Rect
  {
    private Point _location;
    private Size _size;

    /// <summary>
    /// Returns a copy of the Point struct; assign a new Point to move the rectangle.
    /// </summary>
    public Point Location
    {
      get
      {
        return _location;
      }
      set
      {
        _location = value;
      }
    }

    public Size Size
    {
      get
      {
        return _size;
      }
      set
      {
        _size = value;
      }
    }
  }
}
