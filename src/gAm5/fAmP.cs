/*
 * Presents a font face as a combo-box item whose text and tooltip are the face's name, drawn in
 * that face, and orders such items so that a regular face comes first. XAm4 builds one item for
 * each face returned for a family string, then sorts the items through CompareTo and removes
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using eAhI;
using FontServices;

namespace gAm5 {
  public class fAmP : nUd5.yUdP, IComparable {
    readonly string faceName;
    readonly bool sortsLast;
    private readonly tAhV face;

    public tAhV DAm8() {
      return face;
    }
    int Weight => DAm8().Weight;
    AxFontStyle Style => DAm8().Style;
    int Stretch => DAm8().Stretch;

    public fAmP(tAhV a)
      : base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
      dLvA.DLvO.MTTr();
      global::Prototype.Library.Core.ControlExtensions.SetValue<double>(this, Quaratia.Components.ComboBox.IndentProperty, 10d);
      faceName = a.oAof;
      sortsLast = a.CAh5();
      string b2 = faceName;
      face = a;
      Text = b2;
      ToolTip = b2;
      FontSpec font = new FontSpec(DAm8().Family, B12G.C123.v128().sUYx());
      font.RAQU(DAm8());
      Font = font;
      B12G.C123.Information.yLJl(DAm8().Family);
      if (!B12G.C123.Information.yLJl(DAm8().Family)) {
        return;
      }
      Font.Family = B12G.C123.v128().XUBP();
    }

    public override string ToString() {
      return faceName;
    }

    public int CompareTo(object a) {
      fAmP b = a as fAmP;
      // Any argument that is not an fAmP makes this item sort before it.
      if (b == null) {
        return -1;
      }
      // Faces flagged by CAh5 sort after all unflagged faces.
      if (sortsLast != b.sortsLast) {
        return sortsLast ? 1 : -1;
      }
      int num = Weight;
      int weight = b.Weight;
      AxFontStyle axFontStyle = Style;
      AxFontStyle style = b.Style;
      int num2 = Stretch;
      int stretch = b.Stretch;
      AxFontStyle axFontStyle2 = AxFontStyle.Normal;
      // A face with weight 400, normal style and stretch 5 sorts first. For example, a
      // 400/normal/5 face comes before a 700 face.
      if (num == 400 && axFontStyle == axFontStyle2 && num2 == 5) {
        return -1;
      }
      if (weight == 400 && style == axFontStyle2 && stretch == 5) {
        return 1;
      }
      int num3 = num - weight;
      if (num3 != 0) {
        return num3 > 0 ? 1 : -1;
      }
      // With equal weights, stretch 5 comes first, and otherwise the narrower stretch wins, so 3
      // sorts before 7.
      if (num2 != stretch) {
        if (num2 == 5) {
          return -1;
        }
        if (stretch == 5) {
          return 1;
        }
        return num2 < stretch ? -1 : 1;
      }
      if (axFontStyle == style) {
        return 0;
      }
      // With equal weight and stretch, Normal comes first, then Italic, then any other style.
      if (axFontStyle == axFontStyle2) {
        return -1;
      }
      if (style == axFontStyle2) {
        return 1;
      }
      return axFontStyle == AxFontStyle.Italic ? -1 : 1;
    }

    /// <summary>
    /// Takes its family string from the value ULf1 returns.
    /// </summary>
    public static IEnumerable<fAmP> lAhx()
      => XAm4(lLQ0.ELQe.ULf1(79200));

    public static IEnumerable<fAmP> XAm4(object a) => (from props in B12G.C123.Information.kLJX((string)a)
                                                       select new fAmP(props)).OrderBy((fAmP fp) => fp).Distinct();
  }
}
