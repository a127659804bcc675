/*
 * Builds an editing panel for a rotate action and keeps it in two-way sync with the model object
 * returned by Wgce. The constructor lays out the controls and wires their events. Each change
 * handler writes one field back to the model unless egcZ is set, and tLKO reloads every control
 * from the model, or blanks them when there is none. The angle and the two offsets are expression
 * fields, each keeping its text together with a scope. Their function buttons open an editor
 * through Qgcv, whose callback stores the new scope and text and writes both to the model.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using iU02;
using WUWq;

namespace dNPv
{
  public class RotateActionPanel : kgcm.lgct<Egiv.mgif>
  {
    /// <summary>
    /// Supplies the move-behavior dropdown entries, in this order.
    /// </summary>
    private static readonly MoveBehavior[] MoveBehaviors = new MoveBehavior[2]
    {
      MoveBehavior.Location,
      MoveBehavior.Delta
    };
    private readonly qsM.MsA context;
    private readonly Quaratia.Components.ComboBox moveBehaviorDropdown;
    private readonly Quaratia.Components.ComboBox directionDropdown;
    private readonly KUQl.PUQK angleTextBox;
    private readonly kcxB.Rcxi anchorPicker;
    private readonly KUQl.PUQK offsetXTextBox;
    private readonly KUQl.PUQK offsetYTextBox;
    private readonly mUmu.NumericTextBox durationInput;
    private readonly Quaratia.Components.ComboBox easingDropdown;
    /// <summary>
    /// Each scope travels with its matching text box's text on every model write. Scopes are loaded
    /// in tLKO and replaced by the function-editor callbacks.
    /// </summary>
    private lyIT.IyIH offsetXScope;
    private lyIT.IyIH offsetYScope;
    private lyIT.IyIH angleScope;

    public RotateActionPanel(qsM.MsA context, mtr.Jtx section)
    {
      this.context = context;
      hOM0.wOMe layoutControl = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>) null);
      layoutControl.IOM4(14.0);
      this.Content = layoutControl;

      GridDefinition lay1 = new GridDefinition();
      lay1.iUWR(new iU02.GridSize[2]
      {
        iU02.GridSize.Fixed(120.0, double.MinValue),
        iU02.GridSize.PUWI
      });
      lay1.bUWD(new iU02.GridSize[1]
      {
        iU02.GridSize.VUWy
      });
      lay1.pUWp(10.0);

      this.moveBehaviorDropdown = new Quaratia.Components.ComboBox();
      this.moveBehaviorDropdown.IsEditable = false;
      this.moveBehaviorDropdown.OpenOnClick = true;
      this.moveBehaviorDropdown.AutoSizeDropDownWidth = true;
      this.moveBehaviorDropdown.PONF(tNpM.jNpA.NNpq(MoveBehaviors));
      this.moveBehaviorDropdown.KO99(new BAW8.BoundingBox(0.0, 0.0, 5.0, 0.0));
      this.moveBehaviorDropdown.nON7(new EventHandler<B148.r144>(this.OnMoveBehaviorChanged));
      this.directionDropdown = new Quaratia.Components.ComboBox();
      this.directionDropdown.IsEditable = false;
      this.directionDropdown.OpenOnClick = true;
      this.directionDropdown.AutoSizeDropDownWidth = true;
      // Item order matters: index 0 is read as clockwise in OnDirectionChanged and is written for
      // Clockwise in tLKO, so swapping these entries inverts the direction.
      this.directionDropdown.PONF(new string[2]
      {
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184794)),
        AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184816))
      });
      this.directionDropdown.nON7(new EventHandler<B148.r144>(this.OnDirectionChanged));
      GridDefinition lay2 = new GridDefinition((IEnumerable<iU02.GridSize>) new iU02.GridSize[1]
      {
        iU02.GridSize.VUWy
      }, (IEnumerable<iU02.GridSize>) new iU02.GridSize[2]
      {
        iU02.GridSize.Fixed(40.0, double.MinValue),
        iU02.GridSize.PUWI
      });
      lay2.pUWp(10.0);

      EOVT.MOVH angleFunctionButton;
      lay2.WOFX(new XOFN.YOFg[2]
      {
        this.moveBehaviorDropdown,
        FNaU.aNa1.jNaL("", out this.angleTextBox, out angleFunctionButton, double.MaxValue)
      });
      lay1.WOFX(new XOFN.YOFg[2]
      {
        this.directionDropdown,
        lay2
      });
      // This initial text is assigned before the change handler is attached a few lines below, so
      // it does not reach the model.
      this.angleTextBox.Text = lLQ0.ELQe.ULf1(31112);
      this.angleTextBox.OUfX(new nUd5.yUdP(lLQ0.ELQe.ULf1(56570), null, AxStringAlignment.Near, AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true));
      angleFunctionButton.GOLJ(new EventHandler<b14t.c14w>(this.OnAngleFunctionClicked));
      this.angleTextBox.FUv8(new EventHandler(this.OnAngleChanged));
      this.Content.vOFS(FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(90322)), lay1, true), true);

      // WNaT creates the easing dropdown and the duration input through its out parameters and
      // returns the layout that holds both.
      hOM0.wOMe layout = FNaU.aNa1.WNaT(out this.easingDropdown, out this.durationInput, null, 10.0);
      this.easingDropdown.nON7(new EventHandler<B148.r144>(this.OnEasingChanged));
      this.easingDropdown.PONF(IxConstants.ValidAnimationEasings());
      this.durationInput.FUv8(new EventHandler(this.OnDurationChanged));
      this.Content.vOFS(layout, true);

      EOVT.MOVH offsetXFunctionButton;
      GridDefinition offsetXLayout = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79912)), out this.offsetXTextBox, out offsetXFunctionButton, double.MaxValue);
      this.offsetXTextBox.FUv8(new EventHandler(this.OnOffsetXChanged));
      offsetXFunctionButton.GOLJ(new EventHandler<b14t.c14w>(this.OnOffsetXFunctionClicked));

      EOVT.MOVH offsetYFunctionButton;
      GridDefinition offsetYLayout = FNaU.aNa1.jNaL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79918)), out this.offsetYTextBox, out offsetYFunctionButton, double.MaxValue);
      this.offsetYTextBox.FUv8(new EventHandler(this.OnOffsetYChanged));
      offsetYFunctionButton.GOLJ(new EventHandler<b14t.c14w>(this.OnOffsetYFunctionClicked));

      // The anchor picker is built around the two offset rows. The combined grid goes into the
      // section's inner container, and the section is appended to the panel last.
      GridDefinition anchorLayout = FNaU.aNa1.INam(offsetXLayout, offsetYLayout, out this.anchorPicker);
      this.anchorPicker.Ocxv(new EventHandler<EventArgs>(this.OnAnchorChanged));

      section.Utw().vOFS(FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(184852)), anchorLayout, true), true);
      this.Content.vOFS(section, true);
    }

    private void OnAnchorChanged(object sender, EventArgs e)
    {
      // Shared guard for every change handler: while egcZ is true, control changes are not written
      // to the model.
      if (this.egcZ)
        return;
      this.Wgce().Anchor = this.anchorPicker.UcxE();
    }

    private void OnEasingChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().KgiW(this.easingDropdown.cOrm());
      // Whether duration is available depends on easing, so it is recomputed right after the
      // easing is stored.
      this.UpdateDurationEnabled();
    }

    private void UpdateDurationEnabled()
    {
      // Enabled only for an easing index above zero, matching the index tLKO selects from pgiC:
      // index 0 disables the duration field, and index 2 enables it.
      this.durationInput.nO94((this.Wgce().pgiC() > 0));
    }

    private void OnAngleFunctionClicked(object sender, b14t.c14w e)
    {
      // Opens the expression editor seeded with the current angle text and scope;
      // SetAngleExpression receives the result.
      this.Qgcv(this.context, this.angleScope, this.angleTextBox.Text, false, new Action<lyIT.IyIH, string>(this.SetAngleExpression));
    }

    private void OnDurationChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().Rgie(this.durationInput.Value);
    }

    private void OnAngleChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().ygin(this.angleTextBox.Text, this.angleScope);
    }

    private void OnMoveBehaviorChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().ngi0(this.moveBehaviorDropdown.gOra());
    }

    private void OnDirectionChanged(object sender, B148.r144 e)
    {
      if (this.egcZ)
        return;
      // Index 0 maps to clockwise, and any other index maps to counter-clockwise.
      this.Wgce().Clockwise = this.directionDropdown.cOrm() == 0;
    }

    private void OnOffsetXFunctionClicked(object sender, b14t.c14w e)
    {
      this.Qgcv(this.context, this.offsetXScope, this.offsetXTextBox.Text, false, new Action<lyIT.IyIH, string>(this.SetOffsetXExpression));
    }

    private void OnOffsetXChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().wgiX(this.offsetXTextBox.Text, this.offsetXScope);
    }

    private void OnOffsetYFunctionClicked(object sender, b14t.c14w e)
    {
      this.Qgcv(this.context, this.offsetYScope, this.offsetYTextBox.Text, false, new Action<lyIT.IyIH, string>(this.SetOffsetYExpression));
    }

    private void OnOffsetYChanged(object sender, EventArgs e)
    {
      if (this.egcZ)
        return;
      this.Wgce().ugiZ(this.offsetYTextBox.Text, this.offsetYScope);
    }

    protected override void tLKO()
    {
      // With no model object, the text fields are emptied and the dropdowns are given an empty
      // selection value; the scopes keep their last values.
      if (this.Wgce() == null)
      {
        this.angleTextBox.Text = "";
        this.moveBehaviorDropdown.sOrk("");
        this.durationInput.Text = "";
        this.directionDropdown.sOrk("");
        this.easingDropdown.sOrk("");
        this.offsetXTextBox.Text = "";
        this.offsetYTextBox.Text = "";
      }
      else
      {
        // Each expression field loads both its literal text and its scope, so later writes reuse
        // the model's scope.
        this.angleTextBox.Text = this.Wgce().YgiS().LiteralTextValue;
        this.angleScope = this.Wgce().YgiS().Scope;
        this.offsetXTextBox.Text = this.Wgce().OffsetX.LiteralTextValue;
        this.offsetXScope = this.Wgce().OffsetX.Scope;
        this.offsetYTextBox.Text = this.Wgce().OffsetY.LiteralTextValue;
        this.offsetYScope = this.Wgce().OffsetY.Scope;
        kcxB.Rcxi picker = this.anchorPicker;
        string str;
        // A null or empty anchor falls back to a fixed default key, so the picker always receives
        // a value.
        if (!EVXj.StringExtensions.IsNullOrEmpty(this.Wgce().Anchor))
          str = this.Wgce().Anchor;
        else
          str = lLQ0.ELQe.ULf1(184886);
        picker.Kcxw(str);
        this.moveBehaviorDropdown.sOrk(this.Wgce().Lgi7());
        this.durationInput.Text = this.Wgce().bgiK();
        this.easingDropdown.MOrh(this.Wgce().pgiC());
        // Called after the easing index is set, so the duration field reflects the loaded easing.
        this.UpdateDurationEnabled();
        this.directionDropdown.MOrh(this.Wgce().Clockwise ? 0 : 1);
      }
    }

    private void SetAngleExpression(lyIT.IyIH scope, string text)
    {
      // Unlike the change handlers, this callback does not check egcZ. It stores the scope first
      // because the model write passes both the text and the scope.
      this.angleScope = scope;
      this.angleTextBox.Text = text;
      this.Wgce().ygin(this.angleTextBox.Text, this.angleScope);
    }

    private void SetOffsetXExpression(lyIT.IyIH scope, string text)
    {
      this.offsetXScope = scope;
      this.offsetXTextBox.Text = text;
      this.Wgce().wgiX(this.offsetXTextBox.Text, this.offsetXScope);
    }

    private void SetOffsetYExpression(lyIT.IyIH scope, string text)
    {
      this.offsetYScope = scope;
      this.offsetYTextBox.Text = text;
      this.Wgce().ugiZ(this.offsetYTextBox.Text, this.offsetYScope);
    }
  }
}
