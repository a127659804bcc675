/*
 * Event arguments that carry a single VxTl item, which lWom hands back unchanged.
 */
#pragma warning disable CS1591 // To disable missing xml comment warnings.

namespace PxTr
{
  using mxTP;
  using System;
  using VxDz;

  public class JxTI : EventArgs
  {
    private readonly VxTl item;

    public VxTl lWom()
    {
      return this.item;
    }

    public JxTI(VxTl item)
    {
      txDm.oWct5B();
      this.item = item;
    }
  }
}
