using System;

namespace hOX {
  public abstract partial class TOf {

    /// <summary>
    /// Draws the duplicate icon at b's location shifted by d, every fill in the colour chosen
    /// from hover (c), disabled (e) and canvas (f) state (C twin: HtN.rvce).
    /// </summary>
    public void Gqas(lrbk.FrbA a, DrxM.prxs b, bool c, irxv.srxh d, bool e = false, bool f = true) {
      DrawStateIcon(t7O.c77.duplicate, a, b, c, d, e, f);
    }

    /// <summary>Draws the trash icon like Gqas (C twin: HtN.ovcc).</summary>
    public void Iqax(lrbk.FrbA a, DrxM.prxs b, bool c, irxv.srxh d, bool e = false, bool f = true) {
      DrawStateIcon(t7O.c77.trash, a, b, c, d, e, f);
    }

    /// <summary>
    /// Draws the add-state icon one unit right of b's location, filled in the accent colour when
    /// c (hover) holds and in the icon colour otherwise (C twin: HtN.yvc2).
    /// </summary>
    public void mqak(lrbk.FrbA a, DrxM.prxs b, bool c) {
      var icon = t7O.c77.add_state as orK9.drKR;
      if (icon == null)
        return;
      icon.HnM1(brush => (c ? Uqam().PrimaryUiAccentColor : Uqam().StrongContrastUiColor).mnQn());
      using (lrVk.hrVA.vnvb(a, b.Location + new irxv.srxh(1, 0), double.NaN, double.NaN))
        icon.lnMY(a, new xrnm.wrnp?(t7O.c77.add_state.Size));
    }

    /// <summary>
    /// Draws the show-layer icon, or the hide-layer one when d holds, one unit in from b's
    /// location, its strokes in the accent colour on hover (c) and the icon colour otherwise
    /// (C twin: HtN.evcV).
    /// </summary>
    public void Xqad(lrbk.FrbA a, DrxM.prxs b, bool c, bool d) {
      BrbP.Jrb4 image = !d ? t7O.c77.show_layer : t7O.c77.hide_layer;
      var icon = image as orK9.drKR;
      if (icon == null)
        return;
      icon.tnMR(pen => (c ? Uqam().PrimaryUiAccentColor : Uqam().StrongContrastUiColor).cnQc(1d));
      using (lrVk.hrVA.vnvb(a, b.Location + new irxv.srxh(1, 1), double.NaN, double.NaN))
        icon.lnMY(a, new xrnm.wrnp?(image.Size));
    }

    /// <summary>Fills b in the menu separator colour (C twin: HtN.Mvcb).</summary>
    public void NqaR(lrbk.FrbA a, DrxM.prxs b) {
      a.FFQD(Uqam().MenuSeparatorColor.mnQn(), b);
    }

    // Only a recorded drawing can be recoloured, so any other image leaves the target unpainted.
    // The icon keeps the colour mapping afterwards, as in the twins.
    static void DrawStateIcon(BrbP.Jrb4 image, lrbk.FrbA a, DrxM.prxs b, bool mouseOver, irxv.srxh offset, bool disabled, bool primary) {
      var icon = image as orK9.drKR;
      if (icon == null)
        return;
      icon.HnM1(brush => StateIconColor(mouseOver, disabled, false, primary).mnQn());
      using (lrVk.hrVA.vnvb(a, b.Location + offset, double.NaN, double.NaN))
        icon.lnMY(a, new xrnm.wrnp?(image.Size));
    }

    // Disabled wins over everything; hover and selection share one colour; primary only matters
    // in the plain state (C twin: HtN.svc5, whose theme names these IconUnfocusedColor and
    // IconSelectedColor).
    static XrKJ.WrKo StateIconColor(bool mouseOver, bool disabled, bool selected, bool primary) {
      if (disabled)
        return Uqam().SoftContrastUiColor;
      if (mouseOver | selected)
        return Uqam().PrimaryUiAccentColor;
      return primary ? Uqam().DynamicPanelColor : Uqam().PanelUIColor;
    }
  }
}
