/*
 * Implements a text box that holds a number. Its text is parsed into a clamped value, and setting
 * Value rewrites the text in decimal, integer or hexadecimal form. Typed input is checked before
 * it is accepted. The value can be stepped by arrow and page keys or by the embedded spin button,
 * with each step clamped or wrapped between the minimum and maximum. A static active-control slot
 * and the stepping flag track which box is in a stepping run. Value-changed handlers run on each
 * unsuppressed text change, and stepped handlers run only when a step changes the value.
 */
using UxuM = global::Quaratia.SizeD;
using L9J;
using P0y;
using rVz;
using rvy;
using System.Globalization;
using tvx;
using Uvp;
using UvM;

namespace R0q;
using System;
using ugr;
using QvZ;

public partial class G07 : H0b
{
  private readonly SpinButton spinButton;
  /// <summary>
  /// Holds the value last stored through avp1. ParseValue falls back to it for the special lookup
  /// text and for text that no parser accepts.
  /// </summary>
  private double numericValue;
  private string blankText;
  private double blankValue;
  private string blankDisplayText;
  private qVm valueChangedHandlers;
  private qVm steppedHandlers;
  private double minimum;
  private double maximum;
  private readonly int pageStepFactor;
  private bool keyStepping;
  private bool wrapAround;
  private int numberBase;
  private bool integerOnly;
  private bool commitOnLeave;
  private readonly bool checkTextOnCommit;
  private bool allowBlank;
  private bool hideSpinButton;
  private bool accessible;
  private bool suppressTextChanged;
  private double step;
  /// <summary>
  /// Shared by all instances: the box whose stepping run is current, which nCld compares against.
  /// </summary>
  private static G07 activeControl;
  private bool stepping;
  private bool indeterminate;

  public G07(bool withSpinButton = true)
  {
    VxDz.txDm.oWct5B();
    blankText = wxDc.FxDB.bJku(19750);
    blankDisplayText = wxDc.FxDB.bJku(93232);
    accessible = true;
    step = 1.0;
    // The default range is about plus or minus 9.22e18, so clamping has little effect until a
    // narrower range is set.
    jvpI(-9.223372036854776E+18);
    gvpC(9.223372036854776E+18);
    pageStepFactor = 5;
    Avp8(true);
    hvp5(true);
    Base = 10;
    dvpN(true);
    checkTextOnCommit = true;
    avp1(0.0);
    Jvje(false);
    if (withSpinButton)
    {
      spinButton = new SpinButton(this)
      {
        Width = 10.0,
        Height = Height,
        Visible = false
      };
      AddControl(spinButton, true);
    }
  }

  /// <summary>
  /// With allowBlank the box starts blank and shows the given blank text (build A's
  /// NumericTextBox placeholder constructor).
  /// </summary>
  public G07(bool allowBlank, bool withSpinButton, string blankText = null) : this(withSpinButton)
  {
    if (!allowBlank)
      return;
    Nvp6(true);
    if (!global::MelsaVan.StringExtensions.IsNullOrEmpty(blankText))
      this.blankText = blankText;
    Text = this.blankText;
  }

  public double fvp3() => numericValue;

  public void avp1(double value) => numericValue = value;

  public void gvpQ(string text)
  {
    Nvp6(true);
    blankText = text;
  }

  public override string GetStyleName()
  {
    if (RvpY() && Text == blankText)
      return blankDisplayText;
    return base.GetStyleName();
  }

  protected override void oCl1()
  {
    ((JOT.cOG)FvzP).MC1U(new EventHandler<h2J.VariableEventArgs>(Wvpa));
    base.oCl1();
  }

  protected override void hClG()
  {
    ((JOT.cOG)FvzP).XC1S(new EventHandler<h2J.VariableEventArgs>(Wvpa));
    base.hClG();
  }

  public virtual double Value
  {
    get => ParseValue();
    set
    {
      // Clamps as Max(Min(value, max), min): with range 0..10, 12 becomes 10 and -3 becomes 0.
      var clamped = Math.Max(Math.Min(value, tvpZ()), WvpE());
      avp1(clamped);
      if (RvpY() && global::Shared.Numerics.NumberExtensions.IsNear(clamped, blankValue, 1E-05))
      {
        Text = blankText;
        return;
      }

      if (Base == 16 || Vvpf())
      {
        // Integer and hex modes round away from zero before the int cast, so 2.5 shows as 3 and
        // -2.5 shows as -3.
        var rounded = (int)global::Shared.Numerics.NumberExtensions.Round(clamped, 0, MidpointRounding.AwayFromZero);
        Text = Base != 16 ? rounded.ToString() : rounded.ToString(wxDc.FxDB.bJku(392714)).Substring(2);
      }
      else
      {
        Text = clamped.ToString(wxDc.FxDB.bJku(392722));
      }
    }
  }

  private double ParseValue()
  {
    var text = Text;
    double result = WvpE();
    if (global::MelsaVan.StringExtensions.IsEmpty(text) || (RvpY() && text == blankText))
    {
      // Empty or blank text resets the stored value to 0. The final clamp still lifts that 0 to
      // the minimum when the minimum is above 0.
      avp1(0.0);
      result = 0.0;
    }
    else if (Base == 16)
    {
      if (long.TryParse(text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out var hexNumber))
        result = hexNumber;
    }
    else if (Vvpf() && int.TryParse(text, out var wholeNumber))
    {
      result = wholeNumber;
    }
    else if (text == wxDc.FxDB.bJku(1512))
    {
      result = fvp3();
    }
    else if (!Vvpf() && double.TryParse(text, out var number))
    {
      result = number;
    }
    else
    {
      // Reached in integer mode for text that int.TryParse rejects, such as "2.5", and for any
      // other unparsed text. A null result keeps the stored value.
      var parsed = L9J.e9k.LvuG(text, Vvpf());
      result = parsed.HasValue ? parsed.GetValueOrDefault() : fvp3();
    }

    return Math.Max(Math.Min(result, tvpZ()), WvpE());
  }

  public void pvXv(EventHandler handler)
  {
    if (valueChangedHandlers == null) valueChangedHandlers = new qVm();
    valueChangedHandlers.Add(handler, true);
  }

  public void DvXs(EventHandler handler) => valueChangedHandlers?.Remove(handler);

  protected void mvpR()
  {
    valueChangedHandlers?.Raise(this, EventArgs.Empty);
  }

  public void avXW(EventHandler handler)
  {
    if (steppedHandlers == null) steppedHandlers = new qVm();
    steppedHandlers.Add(handler, true);
  }

  public void QvXB(EventHandler handler) => steppedHandlers?.Remove(handler);

  protected void Nvpx() => steppedHandlers?.Raise(this, EventArgs.Empty);

  public double WvpE() => minimum;

  public void jvpI(double value) => minimum = value;

  public double tvpZ() => maximum;

  public void gvpC(double value) => maximum = value;

  public int IvpD() => pageStepFactor;

  public bool Hvpo() => keyStepping;

  public void Avp8(bool value) => keyStepping = value;

  public bool Dvp9() => wrapAround;

  public void TvpH(bool value) => wrapAround = value;

  public int Base
  {
    get => numberBase;
    set => numberBase = value;
  }

  public bool Vvpf() => integerOnly;

  public void hvp5(bool value) => integerOnly = value;

  public bool Vvpc() => commitOnLeave;

  public void dvpN(bool value) => commitOnLeave = value;

  public bool Qvpn() => checkTextOnCommit;

  public bool RvpY() => allowBlank;

  public void Nvp6(bool value) => allowBlank = value;

  public bool xvpp() => hideSpinButton;

  public void JvpX(bool value) => hideSpinButton = value;

  protected internal override void OnTextInput(vvi input)
  {
    // Inputs for which Xvkg() is true skip validation. Other inputs are flagged through EvkP when
    // IsValidInput rejects them.
    if (!input.Xvkg())
      input.EvkP(!IsValidInput(input.Text));
    base.OnTextInput(input);
  }

  private bool IsValidInput(string input)
  {
    try
    {
      // Builds the text as it would read after the input: Text before position vvLa(), then the
      // input, then Text from vvLa()+evLg(), capped at its length.
      var newText = string.Concat(global::MelsaVan.StringExtensions.SubstringRange(Text, 0L, vvLa()), input, global::MelsaVan.StringExtensions.SubstringFrom(Text, Math.Min(vvLa() + evLg(), Text.Length)));
      if (newText != wxDc.FxDB.bJku(19750))
      {
        if (Base == 16)
        {
          if (input.Trim() != input)
            return false;
          if (newText.StartsWith(wxDc.FxDB.bJku(34780)))
            newText = newText.Substring(1, newText.Length - 1);
          // A parse failure or overflow throws, and the catch below rejects the input; a value
          // beyond eight hex digits, such as 1FFFFFFFF, overflows int.
          int.Parse(newText, NumberStyles.HexNumber);
        }
        else
        {
          foreach (var ch in input.ToCharArray())
          {
            if (ch == '.' && Vvpf())
              return false;
            if (!char.IsNumber(ch) && !e9k.gvuo.Contains(ch))
              return false;
          }

          // Each run of characters between e9k.gvuo separators must fit an int, so "3000000000" is
          // refused even though a double could hold it.
          var parts = newText.Split(Wgh.zgc.vTqL<char>(e9k.gvuo), StringSplitOptions.RemoveEmptyEntries);
          foreach (var part in parts)
          {
            if (!int.TryParse(part, out _))
              return false;
          }
        }
      }
    }
    catch
    {
      return false;
    }

    // Only accepted input gets here, and the first accepted input after a step ends the stepping
    // run and calls cvjT.
    if (stepping)
    {
      stepping = false;
      cvjT();
    }

    return true;
  }

  protected override void sClE(EventArgs e)
  {
    if (suppressTextChanged)
      return;
    base.sClE(e);
    using (DvI.Yv1.Nv1u())
      mvpR();
  }

  public override bool jCly() => accessible;

  public override void hClx(bool value) => accessible = value;

  public override void OnGotFocus(EventArgs e)
  {
    if (spinButton != null)
      spinButton.Visible = false;
    base.OnGotFocus(e);
  }

  public override void OnLostFocus(EventArgs e)
  {
    if (Vvpc())
      CvpP();
    if (RsoB() && IsEffectivelyActive() && !xvpp())
      spinButton.Visible = true;
    base.OnLostFocus(e);
  }

  protected override void mC2Q(EventArgs e)
  {
    if (spinButton != null)
      spinButton.Visible = RsoB() && !gs8e() && IsEffectivelyActive() && !xvpp();
    base.mC2Q(e);
  }

  protected override void OnResize(DvW e)
  {
    LayoutSpinButton();
    base.OnResize(e);
  }

  public override void lCMn(Sv4 e)
  {
    if (spinButton != null && spinButton.Bounds.Contains(e.Location))
      e.evkM(true);
    else
      base.lCMn(e);
  }

  protected override void rCla(evs e)
  {
    base.rCla(e);
    LayoutSpinButton();
  }

  public override void KClh()
  {
    base.KClh();
    LayoutSpinButton();
  }

  private void LayoutSpinButton()
  {
    if (spinButton == null)
      return;
    // Right-aligns the button, then moves it further left by VvjX()'s width plus a 2-unit gap when
    // VvjX() is present.
    spinButton.X = ClientRectangle.Right - spinButton.Width;
    if (VvjX() != null)
      spinButton.X -= VvjX().Width + 2.0;
    IvL9();
    spinButton.Size = new UxuM(12.0, Height - 1.0);
    // With Height 24, the button becomes 12 by 23, and Y works out to 24 - 23 - 1 = 0.
    spinButton.Y = Height - spinButton.Size.Height - 1.0;
    spinButton.Insets = new global::Quaratia.RectD(2.0, 3.0, 2.0, 3.0);
  }

  public void CvpP()
  {
    // When checkTextOnCommit is set and the text is empty, commit leaves both the text and the
    // stored value as they are.
    if (Qvpn() && !global::MelsaVan.StringExtensions.IsNotEmpty(Text))
      return;
    using (Disposables.DisposableAction.Guard(new Callback<bool>(SetSuppressTextChanged), suppressTextChanged))
    {
      // Re-parsing and assigning back normalizes the text: in integer mode "007" becomes "7", and
      // out-of-range text is clamped. This runs inside a guard built from SetSuppressTextChanged;
      // while suppressTextChanged is true, sClE raises no value-changed handlers.
      Value = ParseValue();
    }
  }

  public double yvpj() => step;

  public void nvpL(double value) => step = value;

  protected internal override void OnKeyStroke(Cvq.gv7 e)
  {
    if (Hvpo())
    {
      // With step 1, PageUp while svPl() is true moves by pageStepFactor 5 times 10, which is 50.
      var amount = (e.svPl() ? 10 : 1) * yvpj();
      switch (e.evPk())
      {
        case Quaratia.Constants.AxKeys.Up:
          nCld(amount);
          e.RvPa(true);
          break;
        case Quaratia.Constants.AxKeys.Down:
          nCld(-amount);
          e.RvPa(true);
          break;
        case Quaratia.Constants.AxKeys.PageUp:
          nCld(IvpD() * amount);
          e.RvPa(true);
          break;
        case Quaratia.Constants.AxKeys.Next:
          nCld(-IvpD() * amount);
          e.RvPa(true);
          break;
      }
    }

    base.OnKeyStroke(e);
  }

  public static G07 jvXw() => activeControl;

  public static void SvXt(object control) => activeControl = (G07) control;

  protected virtual void nCld(double delta)
  {
    // A new run starts when no run is active or another box holds the static slot. In that case
    // this box's cvjT is called if any box held the slot before.
    if (!stepping || jvXw() != this)
    {
      stepping = true;
      if (jvXw() != null)
        cvjT();
      SvXt(this);
    }

    using (DvI.Yv1.Nv1u())
    {
      var oldValue = Value;
      var newValue = oldValue + delta;
      if (Dvp9())
      {
        var max = tvpZ();
        var min = WvpE();
        if (newValue > max)
          Value = !(delta > 1.0) || oldValue == max ? min : max;
        else if (newValue < min)
          Value = !(delta < -1.0) || oldValue == min ? max : min;
        else
          Value = newValue;
      }
      else
        Value = newValue;

      // Compares against the re-parsed value after assignment, so a step absorbed by clamping
      // raises no stepped handlers.
      if (oldValue == Value)
        return;
      Nvpx();
    }
  }

  public bool Indeterminate
  {
    get => indeterminate;
    set => indeterminate = value;
  }

  public virtual void iClH(yxda.Cxdq<double> property, double dpi = 72)
  {
    // Names that ET73 accepts are scaled by 100, so 0.25 becomes 25.
    var d = !KNC.iNT.ET73(property.Name) ? property.Value : property.Value * 100.0;
    if (property.Name == Quaratia.Constants.PName.CHARACTER_SPACING || property.Name == Quaratia.Constants.PName.LINE_SPACING)
    {
      d = pxAF.gxAJ.qm5b(d, 72.0);
    }
    else if (property.Name == Quaratia.Constants.PName.FONT_SIZE && Wgh.zgc.tTqa<char>(norratra.HtN.bvex(property, dpi)))
      d = double.Parse(norratra.HtN.bvex(property, dpi));

    if (!(Text == "") && !(Value != d) && !(Indeterminate != property.Indeterminate))
      return;

    Indeterminate = property.Indeterminate;
    if (Indeterminate)
      Text = "";
    else
      Value = d;
  }

  public override void OnPaint(pvb e)
  {
    base.OnPaint(e);
    if (spinButton == null || !spinButton.Visible)
      return;
    spinButton.Draw(e.uvkq());
  }

  public bool JvXT()
  {
    return spinButton != null && spinButton.csoO();
  }

  private void SetSuppressTextChanged(bool value) => suppressTextChanged = value;
}
