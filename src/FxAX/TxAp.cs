/*
 * Holds a paint whose stops and point array live on the CxAe.sxAK base, plus one extra vector,
 * Im7D. bCy2 clones it with every stop colour passed through nm7U(saturation). jm7C turns two
 * vectors into a perpendicular pair.
 */
using System;
using System.Linq;

using nxAg;
using static exQj.dxQC;

namespace FxAX
{
  public class TxAp : CxAe.sxAK
  {
    public global::Geometry.Vector2D Im7D;

    protected override yxAb.GxAR bCy2(double saturation)
    {
      var result = new TxAp();

      result.Vm73(this.km7k());
      result.om7Q(Wgh.zgc.ITqD(this.cm7K().Select(
        x => new QxQ9.WxQE(x.umAQ(), x.Color.nm7U(saturation))
        )));

      result.jm7l = Wgh.zgc.vTqL(this.jm7l);
      result.Im7D = this.Im7D;

      return result;
    }

    /// <summary>
    /// Rotates _o and _d by t, half of atan2(2·o·d, |o|²−|d|²), giving p1 = o·cos t + d·sin t and
    /// p2 = o·sin t − d·cos t, which are perpendicular. A near-zero input zeroes its output and
    /// returns true. Already-perpendicular inputs are returned unchanged with false.
    /// </summary>
    public static bool jm7C(global::Geometry.Vector2D _o, global::Geometry.Vector2D _d, out global::Geometry.Vector2D p1, out global::Geometry.Vector2D p2)
    {
      p1 = _o;
      p2 = _d;

      {
        if (_o.ManhattanLength() < 0.001)
        {
          p1 = global::Geometry.Vector2D.Zero;
          return true;
        }
        if (_d.ManhattanLength() < 0.001)
        {
          p2 = global::Geometry.Vector2D.Zero;
          return true;
        }

        var ac_2 = System.Math.Atan2(_o * _d * 2.0, _o.LengthSquared() - _d.LengthSquared()) * 0.5; //atan(2ac/(a² - c²))
        if (global::Shared.Numerics.NumberExtensions.IsZero(_o * _d, 0.00001))
        {
          return false;
        }

        global::Geometry.AffineTransform pivot = default(global::Geometry.AffineTransform);
        pivot.SetM11(_o.X);
        pivot.SetM21(_o.Y);
        pivot.SetM12(_d.X);
        pivot.SetM22(_d.Y);

        p1 = pivot * new global::Geometry.Vector2D(System.Math.Cos(ac_2), System.Math.Sin(ac_2)); //the simple rotation
        p2 = pivot * new global::Geometry.Vector2D(System.Math.Sin(ac_2), -System.Math.Cos(ac_2));  //the simple rotation
      }

      return true;
    }

    /// <summary>
    /// Maps the third stored point by km7k().RChr(), so jm7l must hold at least three points.
    /// </summary>
    public global::Geometry.Vector2D vm7b()
    {
      return this.km7k().RChr() * this.jm7l[2];
    }
  }
}
