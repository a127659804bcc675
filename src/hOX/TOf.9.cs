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

    /// <summary>
    /// The team icon for a check-in status; modifiers not listed get none (C twin: HtN.Ovc8).
    /// </summary>
    public BrbP.Jrb4 dqaS(Quaratia.Platform.IconModifierType a) {
      switch (a) {
        case Quaratia.Platform.IconModifierType.CheckedIn:
          return t7O.c77.team_checkedin;
        case Quaratia.Platform.IconModifierType.CheckedOut:
          return t7O.c77.team_checkedout;
        case Quaratia.Platform.IconModifierType.Conflict:
          return t7O.c77.team_conflict;
        case Quaratia.Platform.IconModifierType.NewLocal:
          return t7O.c77.team_new;
        case Quaratia.Platform.IconModifierType.UnsafeCheckOut:
          return t7O.c77.team_unsafe;
        case Quaratia.Platform.IconModifierType.ExternalCheckedOut:
          return t7O.c77.team_externalcheckedout;
        default:
          return null;
      }
    }

    /// <summary>
    /// Fills b with stripes c high, cycling through the theme colours named in d; the last stripe
    /// may run past the bottom. d must not be empty and c must be positive (C twin: HtN.mvcy).
    /// </summary>
    public void xqMV(lrbk.FrbA a, DrxM.prxs b, double c, System.Collections.Generic.List<string> d) {
      int index = 0;
      for (double y = b.Y; y < b.Bottom; y += c) {
        ShapeGeometry.ShapePath stripe = ShapeGeometry.ShapePath.Rectangle(new DrxM.prxs(b.X, y, b.Width, c), new NrVy.prKz(0d), Quaratia.Platform.BoxModel.BorderBox, 0d);
        a.kFQ9(Uqam().GetThemeColor(d[index]).mnQn(), stripe);
        index = (index + 1) % d.Count;
      }
    }

    /// <summary>
    /// Paints an editable combo box through WqMc (C twin: HtN.Cvcv, readable twin:
    /// ControlPainter.DrawComboBox). The control description has no edit-all flag, so f is not
    /// passed on, as in the twins.
    /// </summary>
    public void iqMv(lrbk.FrbA a, DrxM.prxs b, Quaratia.Platform.ButtonRenderState c, Quaratia.Platform.ControlSize d, Quaratia.Platform.ControlContext e, bool f) {
      var control = new g7i.Q7X();
      control.PqsL(e);
      control.Pqsx(Quaratia.Platform.ControlType.ComboBox);
      control.State = l50.i5Q.gq3g(c);
      control.nqsK(d);
      control.Iqsw(b);
      // The box draws no label of its own; the control paints its text itself.
      control.Text = "";
      WqMc(a, control);
    }

    /// <summary>
    /// Fills b in the button-group selected colour as a folder-like tab: the body starts one unit
    /// below b's top, and a 6 by 1 strip fills the top-left corner, so the top edge is drawn only
    /// over that strip (C twin: HtN.Pvc3).
    /// </summary>
    public static void LqMX(object a, DrxM.prxs b) {
      var body = new DrxM.prxs(b.Location.X, b.Location.Y + 1, b.Size.Width, b.Size.Height - 1);
      var tab = new DrxM.prxs(b.Location.X, b.Location.Y, 6, 1);
      var color = Uqam().ButtonGroupSelectedColor;
      ((lrbk.FrbA)a).FFQD(color.mnQn(), body);
      ((lrbk.FrbA)a).FFQD(color.mnQn(), tab);
    }

    // Only a recorded drawing can be recoloured, so any other image leaves the target unpainted.
    // The icon keeps the colour mapping afterwards, as in the twins.
    static void DrawStateIcon(BrbP.Jrb4 image, lrbk.FrbA a, DrxM.prxs b, bool mouseOver, irxv.srxh offset, bool disabled, bool primary) {
      var icon = image as orK9.drKR;
      if (icon == null)
        return;
      icon.HnM1(brush => StateIconColor(mouseOver, disabled, primary).mnQn());
      using (lrVk.hrVA.vnvb(a, b.Location + offset, double.NaN, double.NaN))
        icon.lnMY(a, new xrnm.wrnp?(image.Size));
    }

    // Disabled wins over hover; primary only matters in the plain state (C twin: HtN.svc5 with
    // selected false, whose theme names these IconUnfocusedColor and IconSelectedColor).
    static XrKJ.WrKo StateIconColor(bool mouseOver, bool disabled, bool primary) {
      if (disabled)
        return Uqam().SoftContrastUiColor;
      if (mouseOver)
        return Uqam().PrimaryUiAccentColor;
      return primary ? Uqam().DynamicPanelColor : Uqam().PanelUIColor;
    }
  }
}
