/*
 * Builds a style-property panel on top of TEK. The protected constructor fixes the property-name
 * list, the leading and trailing string pairs, the drop flag and the font size. The public
 * constructor then adds a kwG, q7p9, one control per listed name and another kwG. Helper factories
 * wrap text, font, colour and enum values, feeding in the stored font size or a drop-dependent
 * alignment, and zFEJ toggles controls by property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using DfF;
using FHt;
using fraD;
using gVO;
using hEV;
using Kdn;
using TwoWayCollections;
using wWE;
using Qw3;
using static hEV.TEK;

using static Lraj.eraw;

namespace lEp{

public class xEM: TEK{
  public readonly PName[] U7pH;
  private readonly bool is_drop;
  protected readonly double fontSize;
  internal static readonly ValueTypes.ValuePair<string, string> base_pair;
  internal static readonly ValueTypes.ValuePair<string, string> alternate_pair;
  protected readonly ValueTypes.ValuePair<string, string>[] leading_pairs;
  protected readonly ValueTypes.ValuePair<string, string>[] trailing_pairs;

/// <summary>
/// Calls uYtZJ6 before building the two shared pairs, which every instance then places first in its
/// leading_pairs.
/// </summary>
static xEM () {
  uYtZJ6();
  base_pair = new ValueTypes.ValuePair<string, string> (xraI.qESJ (138672), xraI.qESJ (56400));
  alternate_pair = new ValueTypes.ValuePair<string, string> (xraI.qESJ (138696), xraI.qESJ (56424));
  }

/// <summary>
/// Chains to the protected constructor with is_drop false and stencil width 150, so U7pH already
/// holds its 33 names when this body turns them into controls.
/// </summary>
public xEM (double fontSize = 72, ControlSize thumbSize = ControlSize.Regular, bool has_adorner = true): this (thumbSize, has_adorner, false, fontSize, 150) {
  uYtZJ6();
  this.lYUx (new kwG (), true);
  this.lYUx (this.q7p9, true);
  this.AddControlRange (this.properties_since_7 (U7pH));
  this.lYUx (new kwG (), true);
  }

/// <summary>
/// Select is deferred, so zFE3 runs for each name only when AddControlRange enumerates the
/// sequence.
/// </summary>
IEnumerable<Waa> properties_since_7 (params PName[] names) =>
  names.Select (n => zFE3 (n));

/// <summary>
/// Applies the visibility flag to the control I7Di returns for each name; an empty names array
/// changes nothing.
/// </summary>
public override void zFEJ (bool a, params PName[] names) {
  foreach (var n in names)
    this.I7Di (n, false, -1d).Visible = a;
  }

protected bool IsDrop => is_drop;

protected xEM (
  ControlSize thumbSize, bool has_adorner, bool is_drop, double fontSize, double stencilWidth): base (thumbSize, stencilWidth) {
  uYtZJ6();
  this.U7pH = new PName[] {
    PName.BASE_STYLE, PName.FILL, PName.FONT_NAME, PName.TYPEFACE, PName.FONT_SIZE,
    PName.FORE_GROUND_FILL, PName.OPACITY, PName.BOLD, PName.ITALIC, PName.UNDERLINE,
    PName.BORDER_FILL, PName.BORDER_WIDTH, PName.LINE_PATTERN, PName.BORDER_VISIBILITY,
    PName.CORNER_RADIUS, PName.CORNER_VISIBILITY, PName.OUTER_SHADOW, PName.INNER_SHADOW,
    PName.TEXT_SHADOW, PName.HORIZONTAL_ALIGNMENT, PName.VERTICAL_ALIGNMENT,
    PName.PADDING_LEFT, PName.PADDING_TOP, PName.PADDING_RIGHT, PName.PADDING_BOTTOM,
    PName.LINE_SPACING, PName.CHARACTER_SPACING, PName.STRIKETHROUGH, PName.TEXT_BASELINE,
    PName.LETTER_CASE, PName.IMAGE_FILTER, PName.IMAGE, PName.IX_STYLES };
  this.leading_pairs = new ValueTypes.ValuePair<string, string>[] {
    base_pair,
    alternate_pair,
    new ValueTypes.ValuePair<string, string> (xraI.qESJ (137694), xraI.qESJ (56452)),
    new ValueTypes.ValuePair<string, string> (xraI.qESJ (137720), xraI.qESJ (137754)) };
  this.trailing_pairs = new ValueTypes.ValuePair<string, string>[] {
    new ValueTypes.ValuePair<string, string> (xraI.qESJ (80530), xraI.qESJ (36684)),
    new ValueTypes.ValuePair<string, string> (xraI.qESJ (137784), xraI.qESJ (36706)),
    new ValueTypes.ValuePair<string, string> (xraI.qESJ (80566), xraI.qESJ (36734)) };
  this.v7D0 (has_adorner);
  this.is_drop = is_drop;
  this.NYxC (10d);
  this.fontSize = fontSize; }

  /// <summary>
  /// The default text passes through nf1.i2JE, and the instance font size (72 unless the caller
  /// passed another) travels into the value.
  /// </summary>
  protected Ba7 value_of_text (PName key, string def, bool hypertext = false) =>
    new Ba7 (key, nf1.i2JE (def), hypertext, fontSize);

  protected Pa9 value_of_font (PName key, string fontName, string def) =>
    new Pa9 (key, fontName, def);

  protected baI value_of_color(PName key, string anchor, string hexString) =>
    new baI (key, anchor, hexString);

  /// <summary>
  /// Deferred as well: AOaW is read from each Sal only when the caller enumerates the result.
  /// </summary>
  public IEnumerable<rV7> s7pM () =>
    jHD.S2Eh<Sal> (E7pQ).Select (g => g.AOaW);

    protected Rac<T> valueEnumOf<T>(
      PName key, string message,
      Func<TwoWayDictionary<Qw3.kwG, T>, wWE.mWT> choose, bool non_default)
  {

    // The same dictionary instance is handed to choose and later to Rac, so whatever choose puts
    // into it reaches the returned value.
    var dict = new TwoWayDictionary<Qw3.kwG, T>();
    var bar = choose (dict);

    // Only non-default bars are widened, with both Width and aY54 set to 140.
    if (non_default) {
      bar.Width = 140;
      bar.aY54 (140);
    }

    // Drop instances get Relative layout alignment; others pass 0, the enum's zero value.
    return new Rac<T> (key, nf1.i2JE (message), bar, dict, 72, IsDrop ? LayoutAlignment.Relative : 0); }
}
}
