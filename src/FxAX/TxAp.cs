using System;
using System.Linq;

using nxAg;
using static exQj.dxQC;

namespace FxAX
{
  public class TxAp : CxAe.sxAK
  {
    public Vxq4.vxqL Im7D;

    protected override yxAb.GxAR bCy2(double saturation)
    {
      var result = new TxAp();

      result.Vm73(this.km7k());
      result.om7Q(Wgh.zgc.ITqD(this.cm7K().Select(
        x => new QxQ9.WxQE(x.umAQ(), x.Color.nm7U(saturation))
        )));

      result.jm7l = Wgh.zgc.vTqL(this.jm7l);
      result.Im7D = this.Im7D;

      // Returns false when the axes are nearly perpendicular, since the rotation angle is then
      // undefined. Returns true early when a radius is shorter than 0.001, with that axis replaced
      // by LWMP.
      return result;
    }

    public static bool jm7C(Vxq4.vxqL _o, Vxq4.vxqL _d, out Vxq4.vxqL p1, out Vxq4.vxqL p2)
    {
      p1 = _o;
      p2 = _d;

      {
        if (_o.IWMh() < 0.001)
        {
          p1 = Vxq4.vxqL.LWMP;
          return true;
        }
        if (_d.IWMh() < 0.001)
        {
          p2 = Vxq4.vxqL.LWMP;
          return true;
        }

        // Half of atan2(2ac, a²-c²), taken from the dot product and the two GWMt values, gives the
        // angle that makes the axes orthogonal. For example, with a dot product of 0 and a
        // positive difference the angle is 0.
        var ac_2 = System.Math.Atan2(_o * _d * 2.0, _o.GWMt() - _d.GWMt()) * 0.5; //atan(2ac/(a² - c²))
        if (YUv.eU2.lTBJ(_o * _d, 0.00001))
        {
          return false;
        }

        // The pivot matrix holds _o and _d as its columns, so the unit rotation vectors are mapped
        // back into the ellipse's frame.
        qU0.pUt pivot = default(qU0.pUt);
        pivot.XTJW(_o.X);
        pivot.CTJO(_o.Y);
        pivot.nTJu(_d.X);
        pivot.vTJa(_d.Y);

        p1 = pivot * new Vxq4.vxqL(System.Math.Cos(ac_2), System.Math.Sin(ac_2)); //the simple rotation
        p2 = pivot * new Vxq4.vxqL(System.Math.Sin(ac_2), -System.Math.Cos(ac_2));  //the simple rotation
      }

      return true;
    }

    public Vxq4.vxqL vm7b()
    {
      return this.km7k().RChr() * this.jm7l[2];
    }
  }
}
