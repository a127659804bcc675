/*
 * Strip of small toggle buttons, one per Bxsc.sxsB item, each trimming its text with an ellipsis
 * and copying its Selected state back to the item it is mapped to.
 */
using System;

namespace jAy
{
  public class ToggleButtonStrip : yAq.DAA<Htz.utm, Bxsc.sxsB>
  {
    public ToggleButtonStrip(double borderSize = 0)
        : base(7, 7, borderSize)
    {
      VxDz.txDm.oWct5B();
    }
    #region Event Handlers
    private void OnButtonSelectedChanged(object sender, System.EventArgs e)
    {
      Htz.utm button = (Htz.utm)sender;
      Bxsc.sxsB target = e7f[button];
      if (target != null)
      {
        target.Selected = button.Selected;
      }
    }
    #endregion Event Handlers

    protected override Htz.utm dCMk(Bxsc.sxsB item)
    {
      var button = new Htz.utm(item);
      button.Uv6v(Quaratia.Platform.ControlSize.Small);
      button.gvYU(Quaratia.Platform.AxStringTrimming.EllipsisCharacter);
      button.Av6m(OnButtonSelectedChanged);
      return button;
    }

    /// <summary>
    /// Detaches the same handler that dCMk attached, so a removed button no longer writes to its
    /// item.
    /// </summary>
    protected override void iCMz(Htz.utm button)
    {
      button.ov6W(OnButtonSelectedChanged);
    }

  }
}
