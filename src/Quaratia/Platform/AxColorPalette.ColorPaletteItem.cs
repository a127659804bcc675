/*
 * One cell of the palette grid: it holds a fill, its position in the palette and two flags, and
 * paints itself as a rounded swatch. The owning AxColorPalette creates each cell, sets its Index
 * and wires its mouse handlers. The palette's drag-and-drop code reads Index to report which cell
 * moved where.
 */
using Quaratia.Platform;
using System;
using System.Linq;

namespace Quaratia.Platform
{
    public partial class AxColorPalette
    {
        public class ColorPaletteItem : Ywq.Gwu
        {
            private AxColorPalette _palette;
            private GrVi.drVX _fill;

            private int _index;

            private bool _selected;

            private bool _applyFill;

            public AxColorPalette Palette
            {
                get { return _palette; }
                set { _palette = value; }
            }

            public GrVi.drVX Fill
            {
                get { return _fill; }
                set
                {
                    _fill = value;
                }
            }

            public int Index
            {
                get { return _index; }
                set { _index = value; }
            }

            /// <summary>
            /// Reads through Fill, so Fill must be set before Color or IsTransparent is read.
            /// Setting Color replaces Fill with a new one built by unQY.
            /// </summary>
            public XrKJ.WrKo Color
            {
                get { return Fill.Color; }
                set { Fill = value.unQY(); }
            }

            public bool IsTransparent
            {
                // Only alpha is checked: any color whose A is 0 counts as transparent, whatever
                // its other channels.
                get { return Color.A == 0; }
            }

            public bool Selected
            {
                get { return _selected; }
                set { _selected = value; }
            }

            public bool ApplyFill
            {
                get { return _applyFill; }
                set { _applyFill = value; }
            }

            public ColorPaletteItem()
            {
                // Defaults to true, but the palette overwrites it with its _itemsApplyFill when it
                // creates the cell.
                _applyFill = true;
            }

            public override void OnPaint(N7s.v7P context)
            {
                base.OnPaint(context);

                var g = context.OqSN();

                ShapeGeometry.ShapePath stroke = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                stroke.RoundedRectangle(CYQ8(), 2d, Quaratia.Platform.Position.All);

                // The same rounded path is filled here and outlined last, so the 1-unit border
                // sits over both the fill and the transparency mark.
                g.kFQ9(Fill.CFQa(CYQ8(), true), stroke);

                if (IsTransparent)
                {
                    // A transparent swatch gets a 2-unit WarningColor line between two points of
                    // CYQ8(), each moved in by one unit.
                    irxv.srxh p0 = CYQ8().GFWh() - new irxv.srxh(0, 1);
                    irxv.srxh p1 = CYQ8().lFWF() - new irxv.srxh(1, 0);
                    g.dF52(new Rendering.Stroke(hOX.TOf.Uqam().WarningColor, 2), p0, p1);
                }

                g.yF5q(new Rendering.Stroke(hOX.TOf.Uqam().MediumUiColor, 1d), stroke);
            }
        }
    }
}
