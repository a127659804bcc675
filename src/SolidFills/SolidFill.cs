/*
 * A single-color fill that counts as transparent when its color equals one particular value or has
 * zero alpha.
 */
using System;
using Fills;
using nxAg;

namespace SolidFills
{
  public class SolidFill : Fill
  {
    private NxAU color;

    public SolidFill(gzw.qzn owner, Guid id)
      : base(owner, id)
    {
      VxDz.txDm.oWct5B();
      this.Color = NxAU.gmHA();
    }

    public NxAU Color
    {
      get => this.color;
      set => this.color = value;
    }

    public override bool IsTransparent
    {
      get
      {
        // Either condition is enough: a color with alpha 0 is transparent whatever its other
        // channels hold.
        if (this.Color == NxAU.Lmoe())
          return true;
        return this.Color.A == (byte) 0;
      }
    }

    public override string TypeName => wxDc.FxDB.bJku(300888);

    public override bool IsSameAs(Fill other)
    {
      SolidFill otherSolid = other as SolidFill;
      // The cast yields null for any fill that is not a SolidFill, and for null input, so such a
      // fill is never the same.
      if (otherSolid is null)
        return false;
      return this.Color == otherSolid.Color;
    }

    public override string ToString()
    {
      return this.Color.ToString() + wxDc.FxDB.bJku(13712) + base.ToString();
    }
  }
}
