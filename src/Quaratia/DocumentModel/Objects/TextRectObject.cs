/*
 * Lays out rich text inside a rectangular object and keeps the object's rectangle and its text
 * panel in step. UpdateRect is the central path: it lays out the panel, takes a size from
 * GetMinSize according to the auto-fit flags, shifts the position so the text's alignment edge
 * stays put, applies the rectangle, and then ApplyRichTextPanelSizing lays out the panel again and
 * places it inside the padding. Resizes, property changes, style updates, load completion and
 * auto-fit changes lead into UpdateRect or ApplyRichTextPanelSizing, and the _updating flag blocks
 * re-entry while a pass runs. The panel is held in an override holder, so a style override can
 * swap in a cloned panel and later restore it. A second group of methods measures copies of one
 * string to fill the object's height or stretch the text to a given width.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;

namespace Quaratia.DocumentModel.Objects
{
  public abstract partial class TextRectObject : RichTextObject
  {
    /// <summary>
    /// Assigned once, in the static constructor, from AIVB.sIVi.UIVh.
    /// </summary>
    public static readonly string FormattedText;

    /// <summary>
    /// Holds the panel through overrides, so RichTextPanel reads and writes whichever value the
    /// active override layer exposes.
    /// </summary>
    private readonly global::Overrides.OverridableValue<RichTextPanel> _richTextPanel;
    /// <summary>
    /// Only meaningful once _isOriginalTextOverriden is set, which the OriginalTextOverride setter
    /// does on its first call.
    /// </summary>
    private string _originalText;
    private bool _isOriginalTextOverriden;
    private bool _autoFitHeight;
    /// <summary>
    /// When ResizeRect.jWyl() is false, UpdateRect takes its base size and position from this
    /// rectangle instead of the current Size, X and Y.
    /// </summary>
    public gxqi.Qxqy ResizeRect;
    private bool _updating;
    /// <summary>
    /// Written by TextLayoutWidth as a side effect; ApplyVerticalAlignment reads it right after
    /// calling that method, so the two must stay in that order.
    /// </summary>
    private gxqi.Qxqy _computedRect;

    protected TextRectObject(gzw.qzn doc, Guid id) : base(doc, id)
    {
      // The override holder starts with a null panel, so RichTextPanel is null until a panel is
      // assigned.
      _richTextPanel = new global::Overrides.OverridableValue<RichTextPanel>(null, true);
      ResizeRect = gxqi.Qxqy.BWy2;
    }

    /// <summary>A new object with a fresh id and its own style, based on the named style when given.</summary>
    protected TextRectObject(gzw.qzn doc, string styleName) : this(doc, Guid.NewGuid())
    {
      d0M4(styleName);
    }

    public override RichTextPanel RichTextPanel
    {
      get
      {
        return _richTextPanel.Value;
      }
      protected set
      {
        _richTextPanel.Value = value;
      }
    }

    public string OriginalText
    {
      get
      {
        // Once an override has been set, it wins even if it is null; otherwise the live Text is
        // returned.
        if (_isOriginalTextOverriden)
        {
          return OriginalTextOverride;
        }
        return Text;
      }
    }

    public string OriginalTextOverride
    {
      get
      {
        return _originalText;
      }
      set
      {
        // Only the first assignment takes effect; later sets are ignored and nothing here clears
        // the flag.
        if (_isOriginalTextOverriden)
        {
          return;
        }
        _isOriginalTextOverriden = true;
        _originalText = value;
      }
    }

    public override IEnumerable<System.ValueTuple<Quaratia.Constants.IxEventType, string>> CommonInteractions
    {
      get
      {
        // Two OnClick entries, each paired with a different string.
        return new System.ValueTuple<Quaratia.Constants.IxEventType, string>[]
        {
          new System.ValueTuple<Quaratia.Constants.IxEventType, string>(Quaratia.Constants.IxEventType.OnClick, lLQ0.ELQe.ULf1(57494)),
          new System.ValueTuple<Quaratia.Constants.IxEventType, string>(Quaratia.Constants.IxEventType.OnClick, lLQ0.ELQe.ULf1(4638))
        };
      }
    }

    public override IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> CommonStyleEffects
    {
      get
      {
        return new Quaratia.Platform.ObjectPersistanceContext.IxStyleState[]
        {
          Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver
        };
      }
    }

    protected virtual double AdditionalWidthPadding
    {
      get
      {
        return 0.0;
      }
    }

    private double WidthPadding
    {
      get
      {
        // Subclasses widen the horizontal padding through AdditionalWidthPadding; the vertical
        // padding has no such hook.
        return PaddingLeft + PaddingRight + AdditionalWidthPadding;
      }
    }

    protected double HeightPadding
    {
      get
      {
        return PaddingTop + PaddingBottom;
      }
    }

    public bool AutoFitHeight
    {
      get
      {
        // Auto-fit height applies only when the flag is set, the style state is Normal and no state
        // style override is active. The stored flag can therefore be true while this returns false.
        if (_autoFitHeight && global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(n0se.Value))
        {
          return !q0sS.IsOverrideActive();
        }
        return false;
      }
      set
      {
        // Only a real change re-fits the object, so setting the same value again causes no layout
        // pass.
        if (_autoFitHeight == value)
        {
          return;
        }
        _autoFitHeight = value;
        UpdateRect(true);
      }
    }

    internal virtual gxqi.Qxqy OriginalRect()
    {
      global::Quaratia.SizeD size = Size;
      return size.ToRect();
    }

    /// <summary>
    /// The area the text is laid out in, in the object's own coordinates (0,0 at its top left);
    /// here the whole object. Exporters write it as fractions of the size, so an area that fills
    /// the object writes nothing. A shape whose body is smaller than its box (speech bubble, pie)
    /// gives its body's rectangle instead.
    /// </summary>
    public virtual gxqi.Qxqy RelativeRectangleForText()
    {
      return OriginalRect();
    }

    protected virtual global::Quaratia.SizeD XLRH(global::Quaratia.SizeD a)
    {
      // Forwards to GetMinSize, so subclasses can change the minimum size without touching the
      // auto-fit rules.
      return GetMinSize(a);
    }

    public double TextFullWidth
    {
      get
      {
        var panel = RichTextPanel;
        if (panel == null)
        {
          // No panel means zero width rather than an exception.
          return 0.0;
        }
        return panel.fullWidth;
      }
    }

    private global::Quaratia.SizeD GetMinSize(global::Quaratia.SizeD a)
    {
      double width;

      // An empty object keeps the size it was given, whatever the auto-fit flags say.
      if (IsEmpty)
      {
        return a;
      }

      if (AutoFitWidth)
      {
        // Auto-fit width makes the object exactly as wide as the laid-out text plus the left,
        // right and extra padding.
        width = this.RichTextPanel.Width + WidthPadding;
      }
      else
      {
        width = a.Width;
      }

      double height;

      if (AutoFitHeight)
      {
        // Uses the AutoFitHeight property, so the height follows the text only in the Normal style
        // state with no override active.
        height = this.RichTextPanel.Height + HeightPadding;
      }
      else
      {
        height = a.Height;
      }

      return new global::Quaratia.SizeD(width, height);
    }

    protected internal override void OnResized(EventArgs a)
    {
      // The rectangle is re-fitted before the base class handles the resize.
      UpdateRect(true);
      base.OnResized(a);
    }

    public override bool ForceUpdate
    {
      get
      {
        return false;
      }
    }

    /// <summary>Auto-fit refits the rect to the text.</summary>
    public override void FitObjectBounds(bool fit = true)
    {
      UpdateRect(true);
    }

    public override void UpdateRect(bool remeasureLines = true)
    {
      // A reentry guard stops recursion, because resizing through j0hZ and u0hF can raise property
      // changes that call back into this method. _updating is set for the scope below and reset
      // when it is disposed.
      if (_updating)
      {
        return;
      }

      // Guard hands the flag to SetUpdating for the scope, and the disposal at scope exit undoes
      // it.
      using var updatingScope = Disposables.DisposableAction.Guard(SetUpdating, _updating);

      // With remeasureLines false the object is not resized; only the panel is re-laid out and
      // positioned in the current rectangle.
      if (remeasureLines)
      {
        global::Quaratia.SizeD rect = !ResizeRect.jWyl() ? ResizeRect.Size : Size;

        // Auto-fit width lays out at the panel's own size so the text sets the width; auto-fit
        // height instead wraps the text at the layout width minus padding so only the height
        // follows the text.
        if (AutoFitWidth)
        {
          this.RichTextPanel.Layout(this.RichTextPanel.Size);
        }
        else if (AutoFitHeight)
        {
          this.RichTextPanel.Layout(new global::Quaratia.SizeD(TextLayoutWidth() - WidthPadding, 1d));
        }

        global::Quaratia.SizeD size = GetMinSize(rect);

        double left = ResizeRect.jWyl() ? X : ResizeRect.X;
        // The position moves only when the width actually changes. With a base width of 100 and a
        // new width of 60, Far moves left by 100 minus 60, so it grows by 40 and the right edge
        // stays put, while Center adds floor(50) minus floor(30), which is 20.
        if (!global::Utilities.Numerics.NumericExtensions.IsNear(size.Width, rect.Width, 1e-05))
        {
          var alignment = AttributedString.yv4c().HorizontalAlignment;
          if (alignment == Quaratia.Platform.AxStringAlignment.Far)
          {
            left = left - size.Width + rect.Width;
          }
          else if (alignment == Quaratia.Platform.AxStringAlignment.Center)
          {
            left = left + global::Utilities.Numerics.NumericExtensions.Floor(rect.Width / 2d) - global::Utilities.Numerics.NumericExtensions.Floor(size.Width / 2d);
          }
        }

        double top = ResizeRect.jWyl() ? Y : ResizeRect.Y;
        // The same anchoring is applied vertically, using the object's VerticalAlignment rather
        // than the text's horizontal alignment.
        if (!global::Utilities.Numerics.NumericExtensions.IsNear(size.Height, rect.Height, 1e-05))
        {
          var alignment = VerticalAlignment;
          if (alignment == Quaratia.Platform.AxStringAlignment.Far)
          {
            top = top - size.Height + rect.Height;
          }
          else if (alignment == Quaratia.Platform.AxStringAlignment.Center)
          {
            top = top + global::Utilities.Numerics.NumericExtensions.Floor(rect.Height / 2d) - global::Utilities.Numerics.NumericExtensions.Floor(size.Height / 2d);
          }
        }

        // The panel is sized and placed only after the rectangle is applied, because
        // ApplyRichTextPanelSizing reads OriginalRect, which comes from the new Size.
        j0hZ(new gxqi.Qxqy(left, top, size), false);
      }
      ApplyRichTextPanelSizing();
      u0hF(false, true);
    }

    internal void ApplyRichTextPanelSizing()
    {
      // Lays the text out at the inner width first, then ApplyVerticalAlignment positions it using
      // the resulting panel height.
      this.RichTextPanel.Layout(new global::Quaratia.SizeD(TextLayoutWidth() - WidthPadding, 1d));
      ApplyVerticalAlignment();
    }

    private double TextLayoutWidth()
    {
      // Refreshing _computedRect here is needed by ApplyVerticalAlignment, which reads it after
      // this call.
      _computedRect = OriginalRect();
      double rotation = Rotation;
      double textRotation = Rotation;

      // When the two rotations match, the plain rectangle width is used; otherwise the width of
      // the rectangle's bounding box turned by their difference is used.
      if (global::Utilities.Numerics.NumericExtensions.IsNear(rotation, textRotation, 1e-05))
      {
        return _computedRect.Width;
      }
      gxqi.Qxqy bounds = new SxqS.SxqM(_computedRect, rotation - textRotation).BoundingRect;
      return bounds.Width;
    }

    protected virtual void ApplyVerticalAlignment()
    {
      double num = TextLayoutWidth();
      // The horizontal offset centres a layout width that may differ from the rectangle width, and
      // then adds the left padding.
      double num2 = _computedRect.Left + PaddingLeft + (_computedRect.Width - num) / 2d;

      switch (VerticalAlignment)
      {
        case Quaratia.Platform.AxStringAlignment.Near:
          this.RichTextPanel.Layout(new global::Geometry.Vector2D(num2, _computedRect.Top + PaddingTop));
          break;
        case Quaratia.Platform.AxStringAlignment.Center:
          // Centres the text within the space left after padding. With a height of 100, top and
          // bottom padding of 10 and a panel height of 30, the offset is (100 minus 20 minus 30)
          // over 2, plus 10, which is 35.
          this.RichTextPanel.Layout(new global::Geometry.Vector2D(num2, _computedRect.Top + (_computedRect.Height - HeightPadding - this.RichTextPanel.Height) / 2d + PaddingTop));
          break;
        default:
          // Far and any other value fall through to bottom alignment: with the same numbers, the
          // offset is 100 minus 30 minus 10, which is 60.
          this.RichTextPanel.Layout(new global::Geometry.Vector2D(num2, _computedRect.Top + _computedRect.Height - this.RichTextPanel.Height - PaddingBottom));
          break;
      }
    }

    protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool shadow, bool border, bool footnote, bool hidden, bool @fixed)
    {
      foreach (var shape in base.EnclosingRectsInternal(shadow, border, footnote, hidden, @fixed))
      {
        yield return shape;
      }

      // An empty object contributes only the base rectangles, not the text panel's.
      if (IsEmpty)
      {
        yield break;
      }

      gxqi.Qxqy panelRect = this.RichTextPanel.RectInDiagram;
      var sizingRect = SizingRect;
      // With rotation, the panel's diagram rectangle is rotated about the sizing rectangle's
      // centre by its rotation, so the extent follows the turned shape.
      if (global::Utilities.Numerics.NumericExtensions.IsZero(Rotation, 1e-05))
      {
        yield return panelRect;
      }
      else
      {
        yield return new SxqS.SxqM(panelRect, sizingRect.Center, sizingRect.Rotation);
      }
    }

    public override void SetStyle(IEnumerable<dxd7.PropertyValue> styles, bool overrideAll = false)
    {
      foreach (var link in this.InlineLinks)
      {
        // Each inline link is styled first, with the styles passed through Xxsz.fxsm.TmmA against
        // a set built from NmWQ plus IX_STYLES; the object's own styles are applied afterwards.
        link.SetStyle(Xxsz.fxsm.TmmA(styles, new HashSet<PName>(Xxsz.fxsm.NmWQ) { PName.IX_STYLES }), overrideAll);
      }
      base.SetStyle(styles, overrideAll);
    }

    public override void Update(Qwt.awv info)
    {
      // Repeated calls with the same info are skipped before links or the base class are touched.
      if (IsUpdatedFor(info))
      {
        return;
      }

      foreach (var link in this.InlineLinks)
      {
        link.Update(info);
      }
      base.Update(info);
      // The font refresh and re-fit run only when info.xOvc() is true.
      if (!info.xOvc())
      {
        return;
      }
      this.RichTextPanel.RefreshFont();
      UpdateRect(true);
    }

    /// <summary>
    /// The reverse of RichTextPanel.SyncStyleToAttrString: the text takes the formatting of the
    /// object's style chain, then the panel's layout is refreshed.
    /// </summary>
    public void SyncAttrStringToStyle()
    {
      var panel = this.RichTextPanel;
      panel.AttrString.fv4M(panel.Chain);
      panel.RefreshFont();
    }

    public override bool UpdateForCache(axxP.Gxxl a)
    {
      bool result = base.UpdateForCache(a);
      foreach (var link in this.InlineLinks)
      {
        // The non-short-circuit | makes sure every link is updated for the cache even after one
        // has already reported true.
        result = result | link.UpdateForCache(a);
      }
      return result;
    }

    public override bool IsViewAffectedFromParent(Jm8.Pma a)
    {
      if (base.IsViewAffectedFromParent(a))
      {
        return true;
      }
      // Any stops at the first link that reports true.
      return System.Linq.Enumerable.Any(this.InlineLinks, link => link.IsViewAffectedFromParent(a));
    }

    protected override void PropChangedInternal(uv8.Tvu<PName> a, bool includeChildren = true)
    {
      // A re-fit is skipped while a pass is running, when children are excluded, for contained
      // objects, or when the change set holds exactly one name and it is LOCATION. The re-fit uses
      // remeasureLines false, so the object is not resized.
      if (!_updating && includeChildren && !IsContained && (eVaz.mVap.Count((object)a.TvPH()) != 1 || eVaz.mVap.First<PName>(a.TvPH()) != PName.LOCATION))
      {
        FlushConvertedObjects();
        UpdateRect(false);
      }
      base.PropChangedInternal(a, includeChildren);
    }

    public override void UpdateForPreview()
    {
      // Only repositions the panel, without resizing, before the base preview update.
      UpdateRect(false);
      base.UpdateForPreview();
    }

    public void FlushConvertedObjects()
    {
      var panel = RichTextPanel;
      if (panel == null)
        return;
      panel.InvalidateCache();
    }

    public bool DontApplyStyleHack
    {
      set
      {
        RichTextPanel.DontApplyStyleHack = value;
      }
    }

    public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest styleMask)
    {
      // Only Override supplies a factory, so only it can create a new panel by cloning; Enable and
      // Disable pass null. A hard reset restores the panel layer for styleMask.Id, and every
      // request then goes on to the base class.
      if (styleMask.Override)
      {
        _richTextPanel.fTWE(styleMask, CloneRichTextPanel);
      }
      else if (styleMask.Enable)
      {
        _richTextPanel.fTWE(styleMask, null);
      }
      else if (styleMask.Disable)
      {
        _richTextPanel.fTWE(styleMask, null);
      }
      else if (styleMask.IsHardReset())
      {
        RestoreRichTextPanel(styleMask.Id);
      }
      base.UpdateOverrides(styleMask);
    }

    public void RestoreRichTextPanel(int? overrideBase = null)
    {
      // With an id, only that override layer is reset; without one, every layer is reset.
      if (overrideBase.HasValue)
      {
        _richTextPanel.ResetValues(overrideBase.Value, false);
        return;
      }
      _richTextPanel.ResetAllValues();
    }

    public Y2a.I2u FitTextToHeight()
    {
      // Reads the current Size, so callers must resize the object before calling this.
      var rotatedRect = OriginalRect();
      var textBlock = rotatedRect.Size;

      Func<string, string> casingFunction;
      casingFunction = GetCasingFunction(r00O().LetterCase);

      global::Quaratia.SizeD textBlockLimits = new global::Quaratia.SizeD(
          textBlock.Width - PaddingLeft - PaddingRight,
          textBlock.Height - PaddingTop - PaddingBottom);

      global::Quaratia.SizeD measured = StretchMeasure(casingFunction,
                   textBlockLimits,
                   out var scaleFactor,
                   out var numberOfLines,
                   out var newlineLimit);

      // Scales the measured lines up to the available height. If two measured lines take 40 units
      // and the limit is 100, 100 times 2 over 40 gives 5 lines that fit.
      double linesThatFit = textBlockLimits.Height * numberOfLines / measured.Height;

      // The copies count comes from dividing the fitting lines by scaleFactor and rounding up,
      // minus one; the copies are captured before one more full copy of the string is appended for
      // measuring.
      var stringBuilder = BuildRepeatedLines((int)Math.Ceiling(linesThatFit / scaleFactor) - 1);
      string overrideText = stringBuilder.ToString();
      stringBuilder.Append(lLQ0.ELQe.ULf1(246096));

      string casedText = casingFunction.Invoke(stringBuilder.ToString());
      List<int> lineLengths = CreateTextLayout(casedText).UCSM(textBlockLimits.Width);

      int overflowLength = 0;
      // The lengths of every line from the floor of linesThatFit onward count as overflow, and the
      // final copy is shortened by that many characters, never below zero.
      for (int line = Math.Max(0, (int)Math.Floor(linesThatFit)); line < lineLengths.Count; line++)
      {
        overflowLength = overflowLength + lineLengths[line];
      }

      int visibleLength = Math.Max(lLQ0.ELQe.ULf1(246096).Length - overflowLength, 0);
      return BuildAttributedString(overrideText + lLQ0.ELQe.ULf1(246096).Substring(0, visibleLength), r00O());
    }

    private global::Quaratia.SizeD StretchMeasure(Func<string, string> casingFunction, global::Quaratia.SizeD textBlockLimits, out double scaleFactor, out int numberOfLines, out int newlineLimit)
    {
      // Every measurement in this method uses the string from ULf1(246096), cased the same way as
      // the displayed text.
      YwE.hwh layout = CreateTextLayout(casingFunction.Invoke(lLQ0.ELQe.ULf1(246096)));

      List<int> lineLengths = layout.UCSM(textBlockLimits.Width);

      YwE.hwh.MxCO after = layout.ECSA(textBlockLimits.Width, true);

      numberOfLines = lineLengths.Count;
      if (!eVaz.mVap.yV7Q<int>(lineLengths))
      {
        // When eVaz.mVap.yV7Q reports false for the list, the whole string's length is used;
        // otherwise the first line's length is used.
        newlineLimit = lLQ0.ELQe.ULf1(246096).Length;
      }
      else
      {
        newlineLimit = lineLengths[0];
      }

      if (numberOfLines > 1)
      {
        double runningTotal = eVaz.mVap.jVC0<int>(lineLengths, pair => pair);

        int c = numberOfLines - 1;
        int lastLined = lineLengths[c];
        // With c lines before the last, scaleFactor is c plus the last line's length times c over
        // runningTotal minus that length, capped at 1. For line lengths 10, 10 and 5 with
        // runningTotal 25, that gives 2 plus 10 over 20, which is 2.5.
        double fraction = (double)lastLined * c / (runningTotal - lastLined);
        scaleFactor = (c) + Math.Min(fraction, 1);
      }
      else
      {
        var size = after.Size;
        // A single line gives the fraction of the limit width it fills, for example 50 over 200,
        // which is 0.25.
        scaleFactor = size.Width / textBlockLimits.Width;
      }

      return after.Size;
    }

    public void AdjustStretchTextToWidth(double limitWidth)
    {
      Func<string, string> casingFunction;
      casingFunction = GetCasingFunction(r00O().LetterCase);
      global::Quaratia.SizeD textBlockLimits = new global::Quaratia.SizeD(
          limitWidth - PaddingLeft - PaddingRight,
          10000d);

      global::Quaratia.SizeD stretchAndScalingInfo = StretchMeasure(casingFunction,
                     textBlockLimits,
                     out var scaleFactor,
                     out var numberOfLines,
                     out var newlineLimit);

      if (numberOfLines > 1)
      {
        var linesNeeded = Math.Ceiling(stretchAndScalingInfo.Height / scaleFactor);
        // The measured height is divided by scaleFactor, rounded up, and padding is added to give
        // the new height, with the width fixed at the limit. The text becomes the string cut to
        // the first line's length.
        G0hG(new global::Quaratia.SizeD(limitWidth, ((linesNeeded) + PaddingTop + PaddingBottom)), true, true);
        AttributedString = BuildAttributedString(lLQ0.ELQe.ULf1(246096).Substring(0, newlineLimit), r00O());
      }
      else
      {
        G0hG(new global::Quaratia.SizeD(limitWidth, stretchAndScalingInfo.Height + PaddingTop + PaddingBottom), true, true);
        // The resize comes first because FitTextToHeight measures against the object's current
        // size.
        AttributedString = FitTextToHeight();
      }

      // Each setter re-fits only if its value changes; AutoFitHeight is set before AutoFitWidth.
      AutoFitHeight = true;
      AutoFitWidth = true;
    }

    private static System.Text.StringBuilder BuildRepeatedLines(int lines)
    {
      var stringBuilder = new System.Text.StringBuilder();
      int linesWritten = 0;
      // At least one copy is always written, even when lines is zero or negative; each copy is
      // followed by the ULf1(3272) string.
      while (linesWritten < lines || linesWritten == 0)
      {
        stringBuilder.Append(lLQ0.ELQe.ULf1(246096));
        stringBuilder.Append(lLQ0.ELQe.ULf1(3272));
        linesWritten++;
      }

      return stringBuilder;
    }

    public static Y2a.I2u BuildAttributedString(object text, object styleContext)
    {
      // The casts throw InvalidCastException if text is not a string or styleContext is not a
      // txxe.IMaster. The result is one part holding one paragraph, with the style context applied
      // to both.
      x2q.j27 paragraph = new x2q.j27((string)text, null);
      paragraph.uCQU((txxe.IMaster)styleContext);

      T2Q.M2A part = new T2Q.M2A(new C9f.z9O[] { paragraph }, (txxe.IMaster)null);
      part.uCQU((txxe.IMaster)styleContext);

      return new Y2a.I2u(new T2Q.M2A[] { part });
    }

    public void FillWithRepeatedLines(int lines)
    {
      // Does nothing while the panel is narrower than one unit.
      if (this.RichTextPanel.Width < 1d)
      {
        return;
      }
      AttributedString = BuildAttributedString(BuildRepeatedLines(lines).ToString(), r00O());
    }

    private YwE.hwh CreateTextLayout(string text)
    {
      return AppRuntime.AppHost.MeasureRichText(Y2a.I2u.gv4y(text, r00O()), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);
    }

    public YwE.hwh.MxCO MeasureSampleLines()
    {
      // Lays out the cased string at a fixed width of 10000 through ECSA.
      return CreateTextLayout(GetCasingFunction(r00O().LetterCase).Invoke(lLQ0.ELQe.ULf1(246096))).ECSA(10000d, true);
    }

    private Func<string, string> GetCasingFunction(Quaratia.Platform.LetterCasing letterCasing)
    {
      if (letterCasing != Quaratia.Platform.LetterCasing.Uppercase)
      {
        if (letterCasing != Quaratia.Platform.LetterCasing.Lowercase)
        {
          // Any casing other than Uppercase or Lowercase leaves the text unchanged.
          return (str) => str;
        }
        return (str) => str.ToLower();
      }
      return (str) => str.ToUpper();
    }

    public override void Translate()
    {
      // Skipped when there is no panel; the base translation still runs.
      this.RichTextPanel?.ay4A();
      base.Translate();
    }

    public override IEnumerable<string> GetTranslationStrings()
    {
      yield return Text;
    }

    public override bool HandlesOwnHtmlLink()
    {
      return true;
    }

    public ox7b.IImage RenderToBitmap(bool relativePositionAndSize, double scale)
    {
      ox7b.IImage result;
      // The shape is measured while c0hC(0d) is in effect, and the previous state is restored when
      // the scope is disposed.
      using (this.c0hC(0d))
      {
        // The rectangle is enlarged by SizeD.One unless G2e.a2K.TvRF reports true for BoxModel,
        // and the output size is the rectangle's size multiplied by scale.
        result = this.y0hA(this.Rect + (G2e.a2K.TvRF(this.BoxModel) ? global::Quaratia.SizeD.Zero : global::Quaratia.SizeD.One),
                           null,
                           default(gxqi.Qxqy),
                           double.NaN,
                           this.Rect.Size * scale,
                           relativePositionAndSize);
      }
      return result;
    }

    public virtual BmV.ImageAsset Image { get { return this.r00O().Image; } set { this.r00O().Image = value; } }

    internal static System.IDisposable PushRotation(object a, global::Geometry.Vector2D b, double c)
    {
      Ix7j.jx7C gfx = (Ix7j.jx7C)a;
      // The saved state is restored when the returned object is disposed, so callers must dispose
      // it to undo the BCxN and MCyz calls.
      Qx74.Nx7L unrotated = gfx.Save();
      // BCxN with b, then MCyz with c, then BCxN with minus b, so the MCyz step acts about point
      // b.
      gfx.BCxN(b.X, b.Y);
      gfx.MCyz(c);
      gfx.BCxN(-b.X, -b.Y);
      return new Disposables.DisposableAction(delegate ()
      {
        gfx.kCyG(unrotated);
      }, null);
    }

    protected override void OnLoadComplete()
    {
      base.OnLoadComplete();
      // Empty or contained objects need no text refresh after loading.
      if (IsEmpty || IsContained)
      {
        return;
      }

      var image = (object)this.Vmsi() as oyUQ.gyUo;
      // Cached converted objects are flushed unless Vmsi returns a gyUo whose lyU5 reports false
      // for this object.
      if (image == null || image.lyU5(this))
      {
        FlushConvertedObjects();
      }

      // A full re-fit runs for files stored before version 8 or when QyJe is set, except on table cells. In
      // other cases only the panel sizing is reapplied.
      if (LmsG() < new fXY.SXF(8) || (QyJe && !(this is TableCell)))
      {
        UpdateRect(true);
        return;
      }
      ApplyRichTextPanelSizing();
    }

    static TextRectObject()
    {
      FormattedText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(338580));
    }

    private void SetUpdating(bool a)
    {
      _updating = a;
    }

    private RichTextPanel CloneRichTextPanel(RichTextPanel source)
    {
      // The clone gets its own copy of the attributed string from Ov43 and the source panel's
      // rectangle, so an override can change it without touching the source panel.
      RichTextPanel panel = new RichTextPanel(this, source.AttrString.Ov43());
      panel.SetRect(source.Rect);
      return panel;
    }
  }
}
