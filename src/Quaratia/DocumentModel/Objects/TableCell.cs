/*
 * A table cell that keeps separate border widths and colors for each of its four sides and draws
 * its own fill and borders. jy8J and yy82 copy the uniform BorderWidth and BorderFill color onto
 * all four sides. Unless told not to, they then write those values onto the facing side of each
 * adjacent cell in the containing table. Property changes, previews and disabling overrides call
 * them again, and the preview and override paths skip the neighbours. Rendering paints the left
 * and top borders of every cell, but the right and bottom only for the last column or row, or when
 * SoloDraw is set. When the table's R0Tc result is a MenuObject, the cell also acts as a menu item
 * whose submenu cells are its SubObjects.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;

namespace Quaratia.DocumentModel.Objects
{
    public partial class TableCell : TextRectObject
    {
        /// <summary>
        /// One array, filled once in the static constructor, returned by both SupportedIxEventTypes
        /// and PrimaryInteractionEventTypes.
        /// </summary>
        private static readonly IxEventType[] supportedEventTypes;

        /// <summary>
        /// The per-side widths can differ because a neighbour's propagation overwrites only the one
        /// side that faces it. DrawCell reads these instead of BorderWidth.
        /// </summary>
        private double leftBorderWidth;

        private double topBorderWidth;

        private double rightBorderWidth;

        private double bottomBorderWidth;

        /// <summary>
        /// Per-side colors follow the same rules as the widths: set from BorderFill by yy82, or
        /// overwritten on one side by a neighbour.
        /// </summary>
        private nxAg.NxAU leftBorderColor;

        private nxAg.NxAU topBorderColor;

        private nxAg.NxAU rightBorderColor;

        private nxAg.NxAU bottomBorderColor;

        /// <summary>
        /// While true, both propagation methods return at once, so the cell never pushes border
        /// values to its neighbours.
        /// </summary>
        private bool isEmptyPaste;

        /// <summary>
        /// Cells that propagation must leave untouched; null means none are skipped. It is only
        /// replaced through SetExcludedCells.
        /// </summary>
        private List<TableCell> excludedCells;

        /// <summary>
        /// Backs SoloDraw; DrawCell reads it to force the right and bottom borders.
        /// </summary>
        private bool soloDraw;

        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get
            {
                return TableCell.supportedEventTypes;
            }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
        {
            get
            {
                return TableCell.supportedEventTypes;
            }
        }

        private double LeftBorderWidth
        {
            get
            {
                return this.leftBorderWidth;
            }
            set
            {
                this.leftBorderWidth = value;
            }
        }

        private double TopBorderWidth
        {
            get
            {
                return this.topBorderWidth;
            }
            set
            {
                this.topBorderWidth = value;
            }
        }

        private double RightBorderWidth
        {
            get
            {
                return this.rightBorderWidth;
            }
            set
            {
                this.rightBorderWidth = value;
            }
        }

        private double BottomBorderWidth
        {
            get
            {
                return this.bottomBorderWidth;
            }
            set
            {
                this.bottomBorderWidth = value;
            }
        }

        private nxAg.NxAU LeftBorderColor
        {
            get
            {
                return this.leftBorderColor;
            }
            set
            {
                this.leftBorderColor = value;
            }
        }

        private nxAg.NxAU TopBorderColor
        {
            get
            {
                return this.topBorderColor;
            }
            set
            {
                this.topBorderColor = value;
            }
        }

        private nxAg.NxAU RightBorderColor
        {
            get
            {
                return this.rightBorderColor;
            }
            set
            {
                this.rightBorderColor = value;
            }
        }

        private nxAg.NxAU BottomBorderColor
        {
            get
            {
                return this.bottomBorderColor;
            }
            set
            {
                this.bottomBorderColor = value;
            }
        }

        /// <summary>
        /// This overload syncs the per-side borders with the uniform properties and propagates them
        /// at construction; the Guid overload does neither.
        /// </summary>
        public TableCell(gzw.qzn a) : base(a, (string)null)
        {
            dLvA.DLvO.MTTr();
            this.jy8J(false);
            this.yy82(false);
        }

        public TableCell(gzw.qzn a, Guid b) : base(a, b)
        {
            dLvA.DLvO.MTTr();
        }

        protected override bool AllowAdaptive
        {
            get
            {
                return false;
            }
        }

        public bool IsMenuItem
        {
            get
            {
                return this.ContainingTable.R0Tc() is MenuObject;
            }
        }

        public MenuObject ParentMenu
        {
            get
            {
                return this.ContainingTable.R0Tc() as MenuObject;
            }
        }

        /// <summary>
        /// ParentMenu comes from an 'as' cast, so it is null for a cell of a plain table; read this
        /// only when IsMenuItem is true.
        /// </summary>
        public bool HasSubmenu
        {
            get
            {
                return this.ParentMenu.GetSubMenuObject(this) != null;
            }
        }

        /// <summary>
        /// For a menu item with a submenu, this yields the submenu table's cells; in every other
        /// case it yields a new empty list, never null.
        /// </summary>
        public override IEnumerable<Gxd9.MxdE> SubObjects
        {
            get
            {
                if (this.IsMenuItem)
                {
                    MenuObject a = this.ParentMenu.GetSubMenuObject(this);
                    if (a != null)
                    {
                        return a.ContainedTable.AllTableCells;
                    }
                }
                return new List<Gxd9.MxdE>();
            }
        }

        public Table ContainingTable
        {
            get
            {
                return (Table)this.R0Tc();
            }
        }

        /// <summary>
        /// Row and Column each run GetRowColumnIndex, so reading both performs the lookup twice;
        /// ToString and the propagation methods fetch both in one call.
        /// </summary>
        public int Row
        {
            get
            {
                int a;
                int b;
                this.ContainingTable.GetRowColumnIndex(this, out a, out b);
                return a;
            }
        }

        public int Column
        {
            get
            {
                int num;
                int a;
                this.ContainingTable.GetRowColumnIndex(this, out num, out a);
                return a;
            }
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(83048);
            }
        }

        public override string ActualTypeName
        {
            get
            {
                if (this.IsMenuItem)
                {
                    return lLQ0.ELQe.ULf1(83110);
                }
                return base.ActualTypeName;
            }
        }

        public override Capabilities Capabilities
        {
            get
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.BorderFill | Capabilities.BorderWidth | Capabilities.StyleName | Capabilities.AllFill | Capabilities.BorderFillWithAlpha | Capabilities.PaddingAll | Capabilities.StatesNoDisabled | Capabilities.Links | Capabilities.TextShadow | Capabilities.CharacterSpacing | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.Strikethrough;
            }
        }

        /// <summary>
        /// The setter clears all props on the r00O() result and empties Text whatever value is
        /// assigned, even when that value is false.
        /// </summary>
        public bool IsEmptyPaste
        {
            get
            {
                return this.isEmptyPaste;
            }
            set
            {
                this.isEmptyPaste = value;
                this.r00O().ClearAllProps();
                this.Text = "";
            }
        }

        /// <summary>
        /// Row and column show as -1 when the cell has no containing table.
        /// </summary>
        public override string ToString()
        {
            int a = -1;
            int num = -1;
            if (this.ContainingTable != null)
            {
                this.ContainingTable.GetRowColumnIndex(this, out a, out num);
            }
            return string.Format(lLQ0.ELQe.ULf1(338078), new object[]
            {
                this.Name,
                a,
                num,
                EVXj.StringExtensions.IfEmpty(this.Text, lLQ0.ELQe.ULf1(337964))
            });
        }

        /// <summary>
        /// The value goes to the containing table and is not stored on the cell.
        /// </summary>
        public override bool LinksVisible
        {
            set
            {
                this.ContainingTable.LinksVisible = value;
            }
        }

        /// <summary>
        /// An empty change set counts as "everything changed". BASE_STYLE re-derives both widths
        /// and colors. Both re-derivations run before the base handler.
        /// </summary>
        protected override void PropChangedInternal(uv8.Tvu<PName> a, bool b = true)
        {
            if (a.IsEmpty() || a.FvP9(PName.BORDER_WIDTH) || a.FvP9(PName.BASE_STYLE))
            {
                this.jy8J(false);
            }
            if (a.IsEmpty() || a.FvP9(PName.BORDER_FILL) || a.FvP9(PName.BASE_STYLE))
            {
                this.yy82(false);
            }
            base.PropChangedInternal(a, b);
        }

        /// <summary>
        /// Passing true refreshes this cell's sides from the current values but leaves the
        /// neighbours unchanged during a preview.
        /// </summary>
        public override void UpdateForPreview()
        {
            this.jy8J(true);
            this.yy82(true);
            base.UpdateForPreview();
        }

        /// <summary>
        /// The sides are re-derived only after the base applies the overrides, and only when they
        /// are being disabled; neighbours are not updated.
        /// </summary>
        public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest a)
        {
            base.UpdateOverrides(a);
            if (a.Disable)
            {
                this.jy8J(true);
                this.yy82(true);
            }
        }

        /// <summary>
        /// Example: BorderWidth 2 sets all four sides to 2. With a = false, the left neighbour's
        /// right side, the upper neighbour's bottom side and so on also become 2.
        /// </summary>
        public void jy8J(bool a = false)
        {
            double width = this.BorderWidth;
            this.LeftBorderWidth = width;
            this.TopBorderWidth = width;
            this.RightBorderWidth = width;
            this.BottomBorderWidth = width;
            if (!a)
            {
                this.PropagateBorderWidths();
            }
        }

        /// <summary>
        /// Same flow as jy8J, using BorderFill.Color instead of the width.
        /// </summary>
        public void yy82(bool a = false)
        {
            nxAg.NxAU color = this.BorderFill.Color;
            this.LeftBorderColor = color;
            this.TopBorderColor = color;
            this.RightBorderColor = color;
            this.BottomBorderColor = color;
            if (!a)
            {
                this.PropagateBorderColors();
            }
        }

        /// <summary>
        /// Copies all eight per-side values straight from a through the private properties, with no
        /// propagation and no k0hw call.
        /// </summary>
        public void Yy8p(TableCell a)
        {
            this.LeftBorderColor = a.LeftBorderColor;
            this.TopBorderColor = a.TopBorderColor;
            this.RightBorderColor = a.RightBorderColor;
            this.BottomBorderColor = a.BottomBorderColor;
            this.LeftBorderWidth = a.LeftBorderWidth;
            this.TopBorderWidth = a.TopBorderWidth;
            this.RightBorderWidth = a.RightBorderWidth;
            this.BottomBorderWidth = a.BottomBorderWidth;
        }

        /// <summary>
        /// The body runs inside a using scope built from SetExcludedCells, the current
        /// excludedCells and b. Yy8p runs after k0MV, so a's per-side borders are the ones kept. A
        /// null AttributedString stays null; otherwise it is copied with Vmsi().
        /// </summary>
        public void Sy8z(TableCell a, List<TableCell> b)
        {
            using (YVS5.dVSP.lVSp<List<TableCell>>(new bVak.tVal<List<TableCell>>(this.SetExcludedCells), this.excludedCells, b))
            {
                this.k0MV(a, false);
                this.Yy8p(a);
                Y2a.I2u source = a.AttributedString;
                this.AttributedString = source == null ? null : DalvoBex.LxHj.Copy(source, this.Vmsi());
            }
        }

        /// <summary>
        /// Example in a 3x3 table: cell (1,1) writes its left width to the right side of (1,0), its
        /// top width to the bottom of (0,1), its right width to the left of (1,2) and its bottom
        /// width to the top of (2,1). Cell (0,0) writes only to its right and lower neighbours.
        /// Neighbours are set through their private properties rather than jy8J, so the change does
        /// not spread any further.
        /// </summary>
        private void PropagateBorderWidths()
        {
            if (this.IsEmptyPaste)
            {
                return;
            }
            Table containingTable = this.ContainingTable;
            if (containingTable == null)
            {
                return;
            }
            int row;
            int column;
            containingTable.GetRowColumnIndex(this, out row, out column);
            if (column > 0)
            {
                TableCell left = containingTable.GetCell(row, column - 1);
                if (this.excludedCells == null || !this.excludedCells.Contains(left))
                {
                    left.RightBorderWidth = this.LeftBorderWidth;
                    left.k0hw(false, null);
                }
            }
            if (row > 0)
            {
                TableCell above = containingTable.GetCell(row - 1, column);
                if (this.excludedCells == null || !this.excludedCells.Contains(above))
                {
                    above.BottomBorderWidth = this.TopBorderWidth;
                    above.k0hw(false, null);
                }
            }
            if (column < containingTable.Columns - 1)
            {
                TableCell right = containingTable.GetCell(row, column + 1);
                if (this.excludedCells == null || !this.excludedCells.Contains(right))
                {
                    right.LeftBorderWidth = this.RightBorderWidth;
                    right.k0hw(false, null);
                }
            }
            if (row < containingTable.Rows - 1)
            {
                TableCell below = containingTable.GetCell(row + 1, column);
                if (this.excludedCells == null || !this.excludedCells.Contains(below))
                {
                    below.TopBorderWidth = this.BottomBorderWidth;
                    below.k0hw(false, null);
                }
            }
        }

        /// <summary>
        /// Mirrors PropagateBorderWidths step for step, moving colors instead of widths.
        /// </summary>
        private void PropagateBorderColors()
        {
            if (this.IsEmptyPaste)
            {
                return;
            }
            Table containingTable = this.ContainingTable;
            if (containingTable == null)
            {
                return;
            }
            int row;
            int column;
            containingTable.GetRowColumnIndex(this, out row, out column);
            if (column > 0)
            {
                TableCell left = containingTable.GetCell(row, column - 1);
                if (this.excludedCells == null || !this.excludedCells.Contains(left))
                {
                    left.RightBorderColor = this.LeftBorderColor;
                    left.k0hw(false, null);
                }
            }
            if (row > 0)
            {
                TableCell above = containingTable.GetCell(row - 1, column);
                if (this.excludedCells == null || !this.excludedCells.Contains(above))
                {
                    above.BottomBorderColor = this.TopBorderColor;
                    above.k0hw(false, null);
                }
            }
            if (column < containingTable.Columns - 1)
            {
                TableCell right = containingTable.GetCell(row, column + 1);
                if (this.excludedCells == null || !this.excludedCells.Contains(right))
                {
                    right.LeftBorderColor = this.RightBorderColor;
                    right.k0hw(false, null);
                }
            }
            if (row < containingTable.Rows - 1)
            {
                TableCell below = containingTable.GetCell(row + 1, column);
                if (this.excludedCells == null || !this.excludedCells.Contains(below))
                {
                    below.TopBorderColor = this.BottomBorderColor;
                    below.k0hw(false, null);
                }
            }
        }

        /// <summary>
        /// Always returns 20.
        /// </summary>
        public double zyJg()
        {
            return 20d;
        }

        /// <summary>
        /// Returns 0 when R0Tc() is null or the width is not positive, and the !(&gt; 0) test also
        /// sends NaN here. Otherwise the result is the panel height, or 16 when there is no panel,
        /// plus HeightPadding. Example: panel height 30 and HeightPadding 8 give 38.
        /// </summary>
        public double syJN()
        {
            if (this.R0Tc() == null)
            {
                return 0d;
            }
            global::Quaratia.SizeD size = this.Size;
            if (!(size.Width > 0d))
            {
                return 0d;
            }
            RichTextPanel panel = this.RichTextPanel;
            double height = panel != null ? panel.Height : 16d;
            return height + this.HeightPadding;
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        public static double PyJc()
        {
            return 0d;
        }

        public override FootnoteOrientation FootnoteOrientation
        {
            get
            {
                return FootnoteOrientation.InsideCorner;
            }
        }

        public bool SoloDraw
        {
            get
            {
                return this.soloDraw;
            }
            set
            {
                this.soloDraw = value;
            }
        }

        /// <summary>
        /// Fill and borders are drawn first so that the base rendering lands on top of them.
        /// </summary>
        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext a)
        {
            this.DrawCell(a.z0uW());
            base.Render(a);
        }

        private void DrawCell(Ix7j.jx7C a)
        {
            // The graphics state is saved before the origin moves to the cell's location. It is
            // restored at the end, so the translation does not leak into base.Render.
            Qx74.Nx7L state = a.Save();
            gxqi.Qxqy rect = this.Rect;
            a.BCxN(rect.Location);
            double leftOffset = 0d;
            double topOffset = 0d;
            double rightInset = 0d;
            double bottomInset = 0d;
            double verticalStart = 0d;
            double verticalEndInset = 0d;
            int row;
            int column;
            this.ContainingTable.GetRowColumnIndex(this, out row, out column);
            // A cell that is not last in its row leaves its right edge to the next cell's left
            // border, so a shared edge is painted once. The same rule holds for bottom edges and
            // the next row.
            bool drawRight = column == this.ContainingTable.Columns - 1 || this.SoloDraw;
            bool drawBottom = row == this.ContainingTable.Rows - 1 || this.SoloDraw;
            gxqi.Qxqy fillRect = new gxqi.Qxqy(global::Geometry.Vector2D.Zero, rect.Size);
            // When TvRF holds for BoxModel, the stroke positions come from the per-side widths
            // clamped to zero or more; otherwise every offset stays 0 and the fill covers the
            // whole rect.
            if (G2e.a2K.TvRF(this.BoxModel))
            {
                double left = Math.Max(0d, this.LeftBorderWidth);
                double top = Math.Max(0d, this.TopBorderWidth);
                double right = Math.Max(0d, this.RightBorderWidth);
                double bottom = Math.Max(0d, this.BottomBorderWidth);
                // Example: a width of 3 gives Ceiling(1) = 1 and a width of 4 gives Ceiling(1.5) =
                // 2, so the line center moves inward as the width grows.
                leftOffset = global::Utilities.Numerics.NumericExtensions.Ceiling((left - 1d) / 2d);
                topOffset = global::Utilities.Numerics.NumericExtensions.Ceiling((top - 1d) / 2d);
                // The fill is moved past the left and top borders and shrunk by the same amounts.
                fillRect = fillRect + new global::Geometry.Vector2D(left, top) - new global::Quaratia.SizeD(left, top);
                // Example: a right width of 3 gives 3 - 1 = 2 and a width of 4 gives 4 - 2 = 2,
                // measured back from the far edge.
                rightInset = right - global::Utilities.Numerics.NumericExtensions.Ceiling((right - 1d) / 2d);
                bottomInset = bottom - global::Utilities.Numerics.NumericExtensions.Ceiling((bottom - 1d) / 2d);
                // This works out to the top width itself; for example, a top of 3 gives 1 + (3 -
                // 1) = 3. Vertical lines therefore start below the top border.
                verticalStart = topOffset + (top - global::Utilities.Numerics.NumericExtensions.Ceiling((top - 1d) / 2d));
                // The bottom and right shrinkage applies only when this cell paints that edge;
                // otherwise the neighbour's border covers it.
                if (drawBottom)
                {
                    verticalEndInset = bottom;
                    fillRect = fillRect - new global::Quaratia.SizeD(0d, bottom);
                }
                if (drawRight)
                {
                    fillRect = fillRect - new global::Quaratia.SizeD(right, 0d);
                }
            }
            // Painting the fill before the borders keeps the borders on top.
            a.tCym(this.Fill.MCx1((nxqb.IPointQuad)fillRect, false), fillRect);
            if (this.LeftBorderWidth > 0d)
            {
                // The left line runs from below the top border to the bottom inset. The top line
                // below spans the full width, so it covers the corner.
                a.oCyy(new global::Strokes.StrokePen(this.LeftBorderColor, this.LeftBorderWidth), leftOffset, verticalStart, leftOffset, rect.Height - verticalEndInset);
            }
            if (this.TopBorderWidth > 0d)
            {
                a.oCyy(new global::Strokes.StrokePen(this.TopBorderColor, this.TopBorderWidth), 0d, topOffset, rect.Width, topOffset);
            }
            if (drawRight && this.RightBorderWidth > 0d)
            {
                a.oCyy(new global::Strokes.StrokePen(this.RightBorderColor, this.RightBorderWidth), rect.Width - rightInset, verticalStart, rect.Width - rightInset, rect.Height - verticalEndInset);
            }
            if (drawBottom && this.BottomBorderWidth > 0d)
            {
                a.oCyy(new global::Strokes.StrokePen(this.BottomBorderColor, this.BottomBorderWidth), 0d, rect.Height - bottomInset, rect.Width, rect.Height - bottomInset);
            }
            a.kCyG(state);
        }

        static TableCell()
        {
            dLvA.DLvO.MTTr();
            // Seven event types, fixed for every cell, whether or not it is a menu item.
            TableCell.supportedEventTypes = new IxEventType[]
            {
                IxEventType.OnClick,
                IxEventType.OnFocus,
                IxEventType.OnLostFocus,
                IxEventType.OnSelectedChange,
                IxEventType.OnSelect,
                IxEventType.OnUnselect,
                IxEventType.OnLoad
            };
        }

        /// <summary>
        /// Passed as a delegate to the scope in Sy8z, which is the only shown path that replaces
        /// excludedCells.
        /// </summary>
        private void SetExcludedCells(List<TableCell> a)
        {
            this.excludedCells = a;
        }
    }
}
