/*
 * Describes an action that resizes a widget to a width and height, optionally animated with an
 * easing over a duration. Width and height are kept as string literals, so a blank value is shown
 * as the translated word "width" or "height". Anchor and easing are only mentioned in the text
 * when they differ from the defaults the numeric constructor sets.
 */
#nullable disable
using System;
using Quaratia.Localization;
using System.Globalization;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Resources;
using Newtonsoft.Json;

namespace Quaratia.DocumentModel.Interaction;

public class SetWidgetSizeInfo : ActionInfo
{
    public SetWidgetSizeInfo(gzw.qzn doc, double width, double height, double duration)
      : base(doc)
    {
      // The invariant culture keeps the decimal point fixed, so 1.5 is stored as "1.5" on every
      // locale, never "1,5".
      this.Width = new StringLiteral(doc, width.ToString((IFormatProvider) CultureInfo.InvariantCulture));
      this.Height = new StringLiteral(doc, height.ToString((IFormatProvider) CultureInfo.InvariantCulture));
      this.Anchor = "TopLeft";
      this.Easing = AnimationEasing.None;
      this.Duration = duration;
    }

    /// <summary>
    /// Sets no fields; Width, Height and Anchor stay unset until the caller assigns them.
    /// </summary>
    public SetWidgetSizeInfo(gzw.qzn doc, Guid id)
      : base(doc, id)
    {
    }

    public override string GetText(CF6.oFZ path = null)
    {
      string width = this.Width.RawValue;
      if (string.IsNullOrWhiteSpace(width))
        width = Localizer.Translate("width");
      string height = this.Height.RawValue;
      if (string.IsNullOrWhiteSpace(height))
        height = Localizer.Translate("height");
      // For example, Width "100" with a blank Height gives "100 x " plus the translated height
      // word, then the anchor label and the localized anchor.
      string description = $"{width} x {height}";
      description = description + " " + Localizer.Translate("anchor2") + IxConstants.Localize(this.Anchor);
      // The timing suffix appears only with an easing, formatted as ", (easing, duration)ms".
      if (this.Easing != AnimationEasing.None)
        description = string.Format("{0}, ({1}, {2})ms", (object) description, (object) this.Easing.ToIxString(), (object) this.Duration);
      return description;
    }

    public override string GetInfoText(string itemText, CF6.oFZ path)
    {
      string value = this.Width.RawValue;
      if (string.IsNullOrWhiteSpace(value))
        value = Localizer.Translate("width");
      string height = this.Height.RawValue;
      if (string.IsNullOrWhiteSpace(height))
        height = Localizer.Translate("height");
      // Leaves a trailing space after the size, for example "Resize 100 x 50 ".
      return itemText + " " + string.Format("{0} x {1} ", (object) value, (object) height);
    }

    public override string Describe()
    {
      string description = "";
      // The TopLeft default and no easing are left out, so an action with both defaults describes
      // itself as an empty string.
      if (this.Anchor != "TopLeft")
        description = description + Localizer.Translate("anchor") + $" {IxConstants.Localize(this.Anchor)} ";
      if (this.Easing != AnimationEasing.None)
        description = description + string.Format("({0}, {1})ms", (object) this.Easing.ToIxString(), (object) this.Duration);
      return description;
    }

    public override string TypeName
    {
      get
      {
        return "SetWidgetSize";
      }
    }

    public StringLiteral Width { get; set; }

    public string WidthText
    {
      get
      {
        return this.Width.LiteralTextValue;
      }
    }

    public StringLiteral Height { get; set; }

    public string HeightText
    {
      get
      {
        return this.Height.LiteralTextValue;
      }
    }

    public string Anchor { get; set; }

    public AnimationEasing Easing { get; set; }

    /// <summary>
    /// Shown with an "ms" suffix in GetText and Describe, and only when Easing is not None.
    /// </summary>
    public double Duration { get; set; }
}
