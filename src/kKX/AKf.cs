/*
 * A horizontal row pairing a 65-wide micro-sized label with a wKd.sK3 numeric editor that accepts
 * fractional values within the given range, step and increment, starting at initialValue.
 */
using System.Collections.Generic;

namespace kKX
{
  public class AKf : cwp.AwM
  {
    public wKd.sK3 Bhw;

    public AKf(string labelText, string format, double minimum, double maximum, double step, double initialValue, double increment = 0.01)
      : base(true, 0.0, true, (IEnumerable<Qw3.kwG>) null)
    {
      Lraj.eraw.uYtZJ6();
      this.Bhw = new wKd.sK3(format, minimum, maximum, step, false, 37.0, increment, false, 122.0);
      this.Vertical = false;
      this.Bhw.phf.SetIntegerOnly(false);
      eCr.MCy label = new eCr.MCy(DfF.nf1.i2JE(labelText), (orKY.DrKi) null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
      label.fqBU(Quaratia.Platform.ControlSize.Micro);
      label.Width = 65.0;
      this.LYU6(label, this.Bhw);
      this.Value = initialValue;
    }

    public double Value
    {
      get => this.Bhw.ghT.Value;
      set
      {
        // The setter records the value in phf before setting it on ghT; the getter reads ghT only.
        this.Bhw.phf.SetLastValue(value);
        this.Bhw.ghT.Value = value;
      }
    }
  }
}
