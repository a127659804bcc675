/*
 * Keeps a gradient stop's position, cut to two decimal places, and its colour. CommitObjectData
 * writes both under two keys and LoadObjectData reads them back under the same key numbers, so the
 * two must stay in step. Stops are compared by packed colour and by position in whole hundredths.
 */
using System;
using gzw;
using nxAg;
using pxsC;

namespace GradientStops
{
  public class GradientStop : gxsT
  {
    private float position;
    private NxAU color;

    public float Position
    {
      get => this.position;
      set
      {
        if (value == 0f)
          this.position = 0f;
        else
          this.position = (int) (value * 100f) / 100f;
      }
    }

    public NxAU Color
    {
      get => this.color;
      set => this.color = value;
    }

    public GradientStop(qzn owner)
      : base(owner)
    {
      VxDz.txDm.oWct5B();
    }

    public GradientStop(qzn owner, Guid id)
      : base(owner, id)
    {
      VxDz.txDm.oWct5B();
    }

    public override void CommitObjectData()
    {
      this.Lmsk().CszB(wxDc.FxDB.bJku(219402), global::Scalars.ScalarValue.Create(this.Position));
      this.Lmsk().CszB(wxDc.FxDB.bJku(271228), global::Scalars.ScalarValue.Create(this.Color.rm7e()));
    }

    /// <summary>
    /// Reads back what CommitObjectData writes: the position (truncated as the setter does) and
    /// the colour from its packed value.
    /// </summary>
    public override void LoadObjectData()
    {
      this.Position = (float) this.Lmsk().Vszu(wxDc.FxDB.bJku(219402));
      this.Color = NxAU.Um7f((int) this.Lmsk().Vszu(wxDc.FxDB.bJku(271228)));
    }

    public bool IsSameAs(GradientStop other)
    {
      // A null stop never matches, so DiffersFrom(null) returns true.
      if (other == null)
        return false;
      if (this.Color.rm7e() != other.Color.rm7e())
        return false;
      // Positions are compared in whole hundredths, so 0.451 and 0.459 both give 45 and count as
      // equal.
      return (int) (this.Position * 100f) == (int) (other.Position * 100f);
    }

    public bool DiffersFrom(GradientStop other) => !this.IsSameAs(other);

    public override string TypeName => wxDc.FxDB.bJku(300938);
  }
}
