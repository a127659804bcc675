/*
 * Abstract base for fills: subclasses report whether they are transparent and define equality
 * through IsSameAs, which DiffersFrom simply negates.
 */
using System;
using pxsC;

namespace Fills
{
  public abstract class Fill : gxsT
  {
    public abstract bool IsTransparent { get; }

    protected Fill(gzw.qzn owner)
      : base(owner)
    {
      VxDz.txDm.oWct5B();
    }

    protected Fill(gzw.qzn owner, Guid id)
      : base(owner, id)
    {
      VxDz.txDm.oWct5B();
    }

    public abstract bool IsSameAs(Fill other);

    public bool DiffersFrom(Fill other) => !this.IsSameAs(other);
  }
}
