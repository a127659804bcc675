/*
 * Wraps a BqHc host that holds one yqi0 control, built in the constructor. Size, viewport size,
 * content size and scroll location are read from and written to the host returned by OqFO. The
 * enabled flag and the two actions go to YqTB() when it is a yqi0, and otherwise do nothing or
 * report false.
 */
namespace xqFU
{
  using OqTb;
  using oU71;
  using System;
  using System.Runtime.CompilerServices;
  using QqHV;
  using hqiW;
  using xOim = Quaratia.UI.Controls.ControlHost;
  using Size2D = global::Geometry.Size2D;
  using XUkp;
  using dAPE = global::Quaratia.Geometry.Vector2D;

  public class WqF1 : oqTj, gU7y, FUk2, IDisposable
  {
    xOim gU7y.WindowlessControlHost => this.YqTB().Host;

    [SpecialName]
    public BqHc OqFO()
    {
      return this.YqTB().Host;
    }

    [SpecialName]
    public Size2D uLzz()
    {
      return this.OqFO().Size;
    }

    [SpecialName]
    public Size2D BFxx()
    {
      return this.OqFO().ViewportSize;
    }

    public WqF1(bool disabled = false)
    {
      dLvA.DLvO.MTTr();
      // The control is given this host before it is added, and is enabled unless the constructor
      // was asked for a disabled one.
      this.Host = new BqHc();
      BqHc host = this.Host;
      yqi0 control = new yqi0();
      control.Host = this.Host;
      control.bqBI(!disabled);
      host.GqHF(control);
      this.dqTY(this.Host.rqHL());
    }

    [SpecialName]
    public Size2D qFxr()
    {
      return this.OqFO().ContentSize;
    }

    [SpecialName]
    public void WFxg(Size2D value)
    {
      this.OqFO().ContentSize = value;
    }

    public dAPE ScrollLocation
    {
      get => this.OqFO().ScrollLocation;
      set => this.OqFO().ScrollLocation = value;
    }

    [SpecialName]
    public bool EFxV()
    {
      // Always false, and its setter gFxI ignores the value it is given.
      return false;
    }

    [SpecialName]
    public void gFxI(bool value)
    {
    }

    [SpecialName]
    public bool dFxy()
    {
      // When YqTB() is not a yqi0, this reports false and the setter below does nothing.
      yqi0 host = this.YqTB() as yqi0;
      if (host == null)
        return false;
      return host.qqBV();
    }

    [SpecialName]
    public void CFx1(bool value)
    {
      yqi0 host = this.YqTB() as yqi0;
      if (host != null)
        host.bqBI(value);
    }

    public void LFxU()
    {
      yqi0 host = this.YqTB() as yqi0;
      if (host == null)
        return;
      host.Bqi4();
    }

    public void qFxO()
    {
      yqi0 host = this.YqTB() as yqi0;
      if (host == null)
        return;
      host.Wqi5();
    }
  }
}
