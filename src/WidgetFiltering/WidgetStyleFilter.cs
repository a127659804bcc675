/*
 * Decides whether an item passes a style filter by comparing it against stored style ids.
 * SetStyles fills those ids.
 */
using System;
using System.Collections.Generic;
using gAg0;
using StyleSupport;
using UO8i;
using vAUD;

namespace WidgetFiltering
{
  public class WidgetStyleFilter : StyleFiltering.StyleFilter
  {
    public WidgetStyleFilter(bool matchAll = false)
    {
      dLvA.DLvO.MTTr();
      this.SetMatchAll(matchAll);
    }

    /// <summary>
    /// Match-all passes everything. Items lacking the style-name capability fail. A stored
    /// LAU7.kAOB passes the rest; otherwise item.gAgK must accept some stored id.
    /// </summary>
    public override bool Matches(gAg0.QAge item)
    {
      if (this.GetMatchAll())
        return true;
      if (!CapabilityExtensions.StyleName(item.Capabilities))
        return false;
      if (eVaz.mVap.AV7e<Guid>(this.GetStyleIds(), new LVaf.gVah<Guid, bool>(style => style == LAU7.kAOB)))
        return true;
      return eVaz.mVap.AV7e<Guid>(this.GetStyleIds(), new LVaf.gVah<Guid, bool>(item.gAgK));
    }

    public void SetStyles(IEnumerable<zO8b> styles)
    {
      // Clears first, so earlier ids are replaced rather than merged.
      this.GetStyleIds().Clear();
      this.GetStyleIds().Add(eVaz.mVap.Select<zO8b, Guid>(styles, (LVaf.gVah<zO8b, Guid>) (style => style.Id)));
    }
  }
}
