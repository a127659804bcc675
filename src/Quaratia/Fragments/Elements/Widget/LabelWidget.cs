/*
 * Adds text formatting to a shape element. CreateProperties registers each name in
 * DEFAULT_TEXT_PROPERTIES with a default from CreateDefaultValue, which takes a
 * DEFAULT_CLEAR_PROPERTIES entry when one exists and otherwise uses the base default.
 * InitializeTextProperties and InitializeParagraphProperties copy values from a TextInfo or
 * ParagraphInfo. When a TextMeasureInfo is given, a value is written only if it differs from the
 * measured one or the measured state is indeterminate, and the measured capabilities are adopted.
 * The static Default instance serves as DefaultStyle for every label widget.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Adpaters;
using Quaratia.Platform.Controls;

using Quaratia.Text;
using Quaratia.Fragments.Bueno;
using Quaratia.Linq;

namespace Quaratia.Fragments.Elements.Widget
{
  public class LabelWidget : ShapeElement
  {
    public static readonly List<PName> DEFAULT_TEXT_PROPERTIES = new List<PName>
    {
      PName.FONT_NAME,
      PName.FONT_SIZE,
      PName.FONT_WEIGHT,
      PName.FONT_STYLE,
      PName.FONT_STRETCH,
      PName.UNDERLINE,
      PName.FORE_GROUND_FILL,
      PName.HORIZONTAL_ALIGNMENT,
      PName.LINE_SPACING,
      PName.BULLETED_LIST,
      PName.CHARACTER_SPACING,
      PName.TEXT_BASELINE,
      PName.LETTER_CASE,
      PName.STRIKETHROUGH
    };

    /// <summary>
    /// Overrides the base defaults: horizontal alignment starts as Near instead of the base value.
    /// </summary>
    public static readonly Dictionary<PName, Object> DEFAULT_CLEAR_PROPERTIES 
      = new Dictionary<PName, object>
      {
        { PName.HORIZONTAL_ALIGNMENT, AxStringAlignment.Near }
      };

    /// <summary>
    /// Must stay declared after the two tables above, because static initializers run in textual
    /// order and this constructor may reach CreateDefaultValue.
    /// </summary>
    public static readonly LabelWidget Default = 
      new LabelWidget("ThisIsJustTheDefaultDummyLabelWidget", true);

    /// <summary>
    /// Example: HORIZONTAL_ALIGNMENT is in the table, so it returns AxStringAlignment.Near.
    /// FONT_SIZE is not, so the base value is used.
    /// </summary>
    protected override object CreateDefaultValue(PName pName)
    {
      if (DEFAULT_CLEAR_PROPERTIES.ContainsKey(pName))
        return DEFAULT_CLEAR_PROPERTIES[pName];
      else
        return base.CreateDefaultValue(pName);
    }

    public override void CreateProperties()
    {
      // With the flag off, nothing is added and the widget keeps whatever properties it already
      // has.
      if (!ShouldCreateProperties)
        return;
      foreach (var pName in DEFAULT_TEXT_PROPERTIES)
        Add(DefinedProperty.Create(pName, CreateDefaultValue(pName), "Label Widget " + this.Name));
    }

    public override Style DefaultStyle { get => Default; }

    public LabelWidget(string styleSource, bool siv = false) : base(null, styleSource, siv)
    {
    }

    /// <summary>
    /// Copies every text and paragraph value from info unconditionally, since no measurement is
    /// passed.
    /// </summary>
    public LabelWidget(TextInfo info, string name) : base(null, name, false) => this.InitializeTextProperties(info, null);

    public void InitializeTextProperties(TextInfo info, TextMeasureInfo tMeasure = null)
    {
      if (tMeasure == null)
      {
        this.FontName = info.Family;
        this.FontSize = info.Size;
        this.FontWeight = info.Weight;
        this.FontStyle = info.Style;
        this.FontStretch = info.Stretch;
        this.Underline = info.Underline;
        this.ForeGroundFill = info.Color.ToFill();
        this.CharacterSpacing = info.CharacterSpacing;
        this.TextBaseline = info.TextBaseline;
        this.Strikethrough = info.Strikethrough;
        // Paragraph values are applied only in this unmeasured branch, again with no measurement,
        // so all three are copied.
        this.InitializeParagraphProperties(info.Paragraph, null);
      }
      else
      {
        // Adopts the measured capabilities. Each setter below runs only if the value changed or
        // the measurement was indeterminate (mixed across the selection).
        this.Capabilities = tMeasure.Capabilities;
        if (info.Family != tMeasure.FontName || tMeasure.GetFontNameState().Indeterminate)
          this.FontName = info.Family;
        // Sizes are compared with a tolerance: measured 12 and info 12.000001 count as equal, so
        // nothing is set, while 13 would be written.
        if (!MathUtil.AreClose(info.Size, tMeasure.FontSize, 1e-05) || tMeasure.GetFontSizeState().Indeterminate)
          this.FontSize = info.Size;
        if (info.Weight != tMeasure.FontWeight || tMeasure.GetFontWeightState().Indeterminate)
          this.FontWeight = info.Weight;
        if (info.Style != tMeasure.FontStyle || tMeasure.GetFontStyleState().Indeterminate)
          this.FontStyle = info.Style;
        if (info.Stretch != tMeasure.FontStretch || tMeasure.GetFontStretchState().Indeterminate)
          this.FontStretch = info.Stretch;
        if (info.Underline != tMeasure.Underline || tMeasure.GetUnderlineState().Indeterminate)
          this.Underline = info.Underline;
        // Compares raw colors against the measured fill's Color, then wraps the incoming color in
        // a fill.
        if (info.Color != tMeasure.ForeGroundFill.Color || tMeasure.GetForeGroundFillState().Indeterminate)
          this.ForeGroundFill = info.Color.ToFill();
        if (!MathUtil.AreClose(info.CharacterSpacing, tMeasure.CharacterSpacing, 1e-05) || tMeasure.GetCharacterSpacingState().Indeterminate)
          this.CharacterSpacing = info.CharacterSpacing;
        if (info.TextBaseline != tMeasure.TextBaseline || tMeasure.GetTextBaselineState().Indeterminate)
          this.TextBaseline = info.TextBaseline;
        if (info.Strikethrough != tMeasure.Strikethrough || tMeasure.GetStrikethroughState().Indeterminate)
          this.Strikethrough = info.Strikethrough;
      }
    }

    /// <summary>
    /// Follows the same two modes as InitializeTextProperties, for alignment, line spacing and list
    /// info.
    /// </summary>
    public void InitializeParagraphProperties(ParagraphInfo paragraph, TextMeasureInfo tMeasure = null)
    {
      if (tMeasure == null)
      {
        this.HorizontalAlignment = paragraph.HorizontalAlignment;
        this.LineSpacing = paragraph.LineSpacing;
        this.ListInfo = paragraph.ListInfo;
      }
      else
      {
        // Replaces Capabilities with the measured ones before any paragraph value is compared.
        this.Capabilities = tMeasure.Capabilities;
        if (paragraph.HorizontalAlignment != tMeasure.HorizontalAlignment || tMeasure.GetHorizontalAlignmentState().Indeterminate)
          this.HorizontalAlignment = paragraph.HorizontalAlignment;
        if (paragraph.LineSpacing != tMeasure.LineSpacing || tMeasure.GetLineSpacingState().Indeterminate)
          this.LineSpacing = paragraph.LineSpacing;
        if (paragraph.ListInfo != tMeasure.ListInfo || tMeasure.GetListInfoState().Indeterminate)
          this.ListInfo = paragraph.ListInfo;
      }
    }
  }
}
