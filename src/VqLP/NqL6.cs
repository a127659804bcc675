/*
 * Holds a DXGI Factory2 that the constructor creates only when sqIA.UqIO.jqIE is true; otherwise
 * aqL5 returns null.
 */
namespace VqLP
{
  using DXGI = SharpDX.DXGI;
  using System.Runtime.CompilerServices;

  public class NqL6
  {
    private DXGI::Factory2 factory;

    [SpecialName]
    public DXGI::Factory2 aqL5()
    {
      return this.factory;
    }

    [SpecialName]
    private void SetFactory(DXGI::Factory2 value)
    {
      this.factory = value;
    }

    public NqL6()
    {
      dLvA.DLvO.MTTr();
      _ = cqAG.NqA3.BqAw().rqMT().FeatureLevel;
      if (sqIA.UqIO.jqIE)
        this.SetFactory(new DXGI::Factory2(false));
    }
  }
}
