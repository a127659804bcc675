/*
 * Abstract base for filters that decide whether an item matches. It holds a match-all flag and a
 * set of style ids that subclasses read and fill, and it leaves the test itself to Matches.
 */
using System;
using gAg0;
using zVPW;

namespace StyleFiltering
{
  public abstract class StyleFilter
  {
    private bool matchAll;
    private readonly PVPe<Guid> styleIds;

    protected bool GetMatchAll() => this.matchAll;

    protected void SetMatchAll(bool value)
    {
      this.matchAll = value;
    }

    protected PVPe<Guid> GetStyleIds() => this.styleIds;

    public abstract bool Matches(QAge item);

    protected StyleFilter()
    {
      dLvA.DLvO.MTTr();
      this.styleIds = new PVPe<Guid>();
    }
  }
}
