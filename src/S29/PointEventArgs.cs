/*
 * Carries a point in event data, NaN until a handler assigns it.
 */
using vxqL = global::Geometry.Vector2D;

namespace S29
{
  public class PointEventArgs : System.EventArgs
  {
    public vxqL Point { get; set; } = vxqL.NaN;
  }
}
