/*
 * Extension listing a diagram's unlayered sR1 objects, optionally reversed.
 */
namespace qDH
{
  using System.Collections.Generic;
  using System.Linq;
  using FRF;
  using Mret;

  public static class uDU
  {
    public static IEnumerable<sR1> Sgfq(this object diagram, bool reverse = false)
    {
      // The cast throws InvalidCastException unless diagram is a DreD.
      IEnumerable<sR1> source = ((DreD) diagram).DiagramObjects.OfType<sR1>().Where<sR1>(obj => obj.GetLayer() == null);
      if (!reverse)
        return source;
      return source.Reverse<sR1>();
    }
  }
}
