/*
 * A palette whose fills are derived from one base color. The constructor only sets the layout, and
 * cells appear once Color is assigned. Setting Color builds a list of fills, stores the result of
 * FHt.jHD.I2eH in _fills and rebuilds the grid. Reading Color returns the color of Current_fill,
 * not the base color.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Quaratia.Platform
{
    public partial class AxColorPalette
    {
        /// <summary>
        /// A color palette whose fills are generated from a chosen color.
        /// </summary>
        public class CustomColorCollection : AxColorPalette
        {
            public CustomColorCollection(rbg.abS backgroundFill, int desiredWidth, int numRows = 1)
                : base(backgroundFill, false)
            {
                _allowDragDrop = true;
                _axClientFix = false;

                _rows = numRows;
                _columns = Math.Max(1, desiredWidth);
            }

            public XrKJ.WrKo Color
            {
                get { return Current_fill.Color; }
                set
                {
                    // A fully transparent input is treated as opaque: alpha 0 becomes 255, and any
                    // other alpha is kept.
                    XrKJ.WrKo paletteColor = value.WithAlpha(value.A != 0 ? value.A : 255);

                    var fills = new List<GrVi.drVX>();

                    // When nnZ2() is true, the result has one fill per Standard entry. Each is
                    // built from that entry's UnQ8 value, 1, the base color's Value and its alpha
                    // as a fraction of 255, giving eight fills.
                    if (paletteColor.nnZ2())
                    {
                        foreach (var standard in Standard)
                            fills.Add(XrKJ.WrKo.LnQL(standard.UnQ8(), 1d, paletteColor.Value, paletteColor.A / 255d).unQY());
                    }
                    else
                    {
                        // A Value below 0.6 counts as dark. That selects InQ6(0.25) rather than
                        // YnQs(0.1), both for each variant's extra shades and for the two leading
                        // entries.
                        var isDark = paletteColor.Value < 0.6;

                        var brightUnsaturated = paletteColor.enQx(.12);

                        foreach (var bu in brightUnsaturated)
                        {
                            fills.Add(bu.unQY());

                            var monochromes = isDark ? bu.InQ6(0.25) : bu.YnQs(0.1);

                            fills.AddRange(monochromes.Select<XrKJ.WrKo, GrVi.drVX>(mono => mono.unQY()));
                        }

                        // sort the colors by hue, then by value, both descending
                        fills.Sort((f1, f2) =>
                        {
                            var color = f1.Color;
                            double fhue = color.UnQ8();
                            double fval = color.Value;
                            color = f2.Color;
                            double shue = color.UnQ8();
                            double sval = color.Value;

                            // The arguments are swapped in both comparisons, and that swap is what
                            // makes the order descending.
                            int byHue = shue.CompareTo(fhue);
                            return byHue != 0 ? byHue : sval.CompareTo(fval);
                        });

                        var ends = isDark ? paletteColor.InQ6(0.25) : paletteColor.YnQs(0.1);
                        // Inserting ends[1] and then ends[0] at position 0 leaves ends[0] first
                        // and ends[1] second, ahead of the sorted fills.
                        fills.Insert(0, ends[1].unQY());
                        fills.Insert(0, ends[0].unQY());
                    }

                    _fills = FHt.jHD.I2eH<GrVi.drVX>(fills);
                    _calculateInitialRects();
                }
            }
        }
    }
}
