/*
 * Lays out a palette of fixed 20-unit color cells on a grid, optionally followed by an add button,
 * and lets the user reorder cells by dragging. _calculateInitialRects rebuilds the grid from
 * _fills, _rows and _columns, creating one ColorPaletteItem per fill whose click sets Current_fill
 * and may push the fill to the background fill. Mouse-down records the pressed cell as the drag
 * source, drag-over turns the pointer position into a drop index that OnPaint draws as a marker
 * between cells, and the drop raises FillMoved with the source and target indexes. The palette
 * does not reorder _fills itself; FillMoved only reports the pair. Drag state lives in
 * DragDrop_data_enabled, MouseOverIndex and DropLocationIndex, and changing the flag always clears
 * the drop index.
 */
using System;
using System.Linq;

namespace Quaratia.Platform
{
    public partial class AxColorPalette : GridDefinitions.GridDefinition
    {

        /// <summary>
        /// A _rows of zero or less means the row count is derived from the item count and _columns
        /// in _calculateInitialRects.
        /// </summary>
        protected int _rows;
        protected int _columns;

        // Store the fills that we want to use to construct the color fills.
        protected System.Collections.Generic.ICollection<GrVi.drVX> _fills;

        // Extra cell placed after the fills when _axClientFix is set
        protected readonly sWC.MWO _extraItem;

        /// <summary>
        /// When set, the add button is placed as one extra cell after the fills and counts toward
        /// the derived row count.
        /// </summary>
        protected bool _axClientFix;

        protected bool _allowDragDrop;

        /// <summary>
        /// Receives the clicked fill, or xN1(0) for a transparent item, in OnItemMouseClick.
        /// </summary>
        private readonly rbg.abS _backgroundFill;

        // Color Palette items
        public static readonly XrKJ.WrKo[] Standard = new XrKJ.WrKo[]  
        {
            XrKJ.WrKo.QnQG(0xFFD9001B),
            XrKJ.WrKo.QnQG(0xFFF59A23),
            XrKJ.WrKo.QnQG(0xFFFFFF00), 
            XrKJ.WrKo.QnQG(0xFF95F204), 
            XrKJ.WrKo.QnQG(0xFF00FFFF),
            XrKJ.WrKo.QnQG(0xFF02A7F0),
            XrKJ.WrKo.QnQG(0xFF0000FF), 
            XrKJ.WrKo.QnQG(0xFF8400FF)
        };

        /// <summary>
        /// Created on the first FillMoved subscription, so it stays null and raising is skipped
        /// while nobody has subscribed.
        /// </summary>
        private WeakEvents.WeakEvent<V56.i5U<int>> _fillMovedBacking;

        // Indicates the current fill
        private GrVi.drVX _currentFill;

        private readonly EventHelpers.WeakEvent _currentFill_changedBacking;

        // Event lists
        private readonly EventHelpers.WeakEvent _currentFill_selectedBacking;

        /// <summary>
        /// Copied into each ColorPaletteItem's ApplyFill when items are built; OnItemMouseClick
        /// forwards a fill to _backgroundFill only for items where it is true.
        /// </summary>
        protected bool _itemsApplyFill;

        /// <summary>
        /// True only while a drag carrying the ColorPickerPen format is over the palette; set by
        /// DragEnter, cleared by DragLeave and by the drop.
        /// </summary>
        private bool _dragDropDataEnabled;

        // Index of the item under the mouse
        private int _mouseOverIndex = -1;

        // Indicates the item to drop onto
        private int _dropLocationIndex = -1;

        /// <summary>
        /// Cells are 20 wide with a 6-unit column gap and a 10-unit row gap; itemsApplyFill is
        /// handed to every item, so a click on it pushes its fill to backgroundFill (build C's
        /// twin: r7A.ColorSwatchGrid). The extra cell is a 20 x 20 add button.
        /// </summary>
        protected AxColorPalette(rbg.abS backgroundFill, bool itemsApplyFill)
        {
            _itemsApplyFill = itemsApplyFill;
            _backgroundFill = backgroundFill;
            tYj7(6d);
            vYrz(10d);
            sWC.MWO button = new sWC.MWO();
            button.LYL7(new xrnm.wrnp(20d, 20d));
            button.Image = t7O.c77.@add;
            button.UYdA(new Func<PrKP.xrK4, PrKP.xrK4>(color => XrKJ.WrKo.InTI().mnQn()));
            button.uYkm(false);
            _extraItem = button;
            // Clicking the add cell raises Current_fill_selected and leaves Current_fill
            // untouched.
            _extraItem.eYmH(new EventHandler<P57.H55>(OnCurrentFillSelected));
            _currentFill_changedBacking = new EventHelpers.WeakEvent();
            _currentFill_selectedBacking = new EventHelpers.WeakEvent();
            // Drag handlers drive the reorder state; mouse down and up pick and release the source
            // cell.
            AYoT(new EventHandler<G7N.I7e>(ColorPalette_DragEnter));
            RYoa(new EventHandler<G7N.I7e>(OnDragLeave));
            WYoo(new EventHandler<G7N.I7e>(OnDragOver));
            HYoW(new EventHandler<G7N.I7e>(OnDragDrop));
            MouseDown += new EventHandler<K7T.C7v>(OnMouseDown);
            HYhM(new EventHandler<K7T.C7v>(OnMouseUp));
        }

        public override void OnPaint(N7s.v7P context)
        {
            base.OnPaint(context);

            // The insertion marker is painted only mid-drag with both a source and a drop
            // position; otherwise only the base painting happens.
            if (!DragDrop_data_enabled || DropLocationIndex < 0 || MouseOverIndex < 0) return;

            int row;
            int col;

            // When the source lies before the drop position, OnDragOver stores the index as if the
            // source were already removed, so 1 is added to get the visual cell the marker
            // precedes. E.g. source 0 with the pointer on the left half of item 3 gives drop 2,
            // adjusted 3, so the marker sits before cell 3.
            var afterSource = MouseOverIndex < DropLocationIndex;
            var adjustedIndex = DropLocationIndex + (afterSource ? 1 : 0);

            row = adjustedIndex / _columns;
            col = adjustedIndex % _columns;

            // x is the middle of the 6-unit gap before column col: cell pitch is 26, so col 2
            // gives 40 + 6 + 3 = 49, halfway between cell 1's right edge at 46 and cell 2's left
            // edge at 52. Column 0 has no gap before it and uses 0, and an adjusted index that is
            // a multiple of _columns wraps to column 0 of the next row.
            double x = col != 0 ? 20 * col + 6.0 * (col - 1) + 3.0 : 0.0;
            // Rows are 20 high plus a 10-unit gap, a 30-unit pitch; the marker starts 4 below the
            // row top and is given y + 20 as its other end.
            double y = 30.0 * row + 4.0;

            hOX.TOf.NqM2(context.OqSN(), new irxv.srxh(x, y), y + 20.0, true);
        }

        #region event wrapper
        public event EventHandler<V56.i5U<int>> FillMoved
        {
            add
            {
                if (_fillMovedBacking == null)
                    _fillMovedBacking = new WeakEvents.WeakEvent<V56.i5U<int>>();
                _fillMovedBacking.Add(value, true);
            }
            remove
            {
                // Removing before any subscription is a no-op because the backing may still be
                // null.
                WeakEvents.WeakEvent<V56.i5U<int>> _fill_moved_backing = _fillMovedBacking;
                _fill_moved_backing?.Remove(value);
            }
        }
        #endregion

        #region event handlers
        // A release that did not turn into a drag clears the source, so a later drag from outside
        // cannot reuse a stale index.
        private void OnMouseUp(object sender, K7T.C7v e)
        {
            if (AcceptsInput())
                MouseOverIndex = -1;
        }

        private void OnMouseDown(object sender, K7T.C7v e)
        {
            // The pressed item becomes the drag source (MouseOverIndex); nothing is tracked while
            // AcceptsInput() is false.
            if (!AcceptsInput()) return;

            irxv.srxh point = e.Location;
            // Only ColorPaletteItem hits count; pressing the add cell or empty space leaves
            // MouseOverIndex as it was.
            var _current_fill = vFxH(ref point) as ColorPaletteItem;

            if (_current_fill != null)
            {
                MouseOverIndex = _current_fill.Index;
            }
        }

        private void OnDragDrop(object sender, G7N.I7e e)
        {
            if (!DragDrop_data_enabled) return;

            // Source and target are read before DragDrop_data_enabled is cleared, because clearing
            // it resets DropLocationIndex to -1.
            int index = MouseOverIndex;
            // Clamps the target to the last index of _fills; with an empty _fills num is -1 and
            // nothing is raised.
            int num = System.Math.Min(DropLocationIndex, _fills.Count - 1);
            DragDrop_data_enabled = false;
            e.aqFQ(true);

            // A drag with no source (MouseOverIndex -1) or no valid drop position ends here
            // without FillMoved.
            if (index < 0 || num < 0) return;

            _fillMovedBacking?.Raise(this, new V56.i5U<int>(index, num));
        }

        private void OnDragOver(object sender, G7N.I7e e)
        {
            if (DragDrop_data_enabled)
            {
                e.aqFQ(true);
                e.UqFf(Quaratia.Platform.AxDragDropEffects.Move);
                irxv.srxh point = e.Location;
                var _current_fill = vFxH(ref point) as ColorPaletteItem;
                // Over the add cell or empty space the previous DropLocationIndex is kept.
                if (_current_fill != null)
                {
                    var index = _current_fill.Index;
                    if (index == MouseOverIndex) // nothing to do, we are over the dragged item
                        DropLocationIndex = -1;
                    else
                    {
                        // The left half of the hovered item means insert before it and the right
                        // half after it; when the source is earlier, the result is one lower
                        // because the source slot disappears. E.g. source 2 over item 5 gives 4
                        // (left) or 5 (right); source 5 over item 2 gives 2 or 3.
                        var dropLocationIndex = MouseOverIndex < index ? point.X <= _current_fill.X + _current_fill.Width / 2.0 ? index - 1 : index :
                                                point.X <= _current_fill.X + _current_fill.Width / 2.0 ? index : index + 1;
                        // A result equal to the source would be a move to the same place, e.g.
                        // source 5 on the right half of item 4, so the marker is cleared instead.
                        var doDrop = dropLocationIndex != MouseOverIndex;
                        if (doDrop)
                            DropLocationIndex = dropLocationIndex;
                        else
                            DropLocationIndex = -1;
                    }
                }
            }
            else
                e.UqFf(Quaratia.Platform.AxDragDropEffects.None);
        }

        private void OnDragLeave(object sender, G7N.I7e e)
        {
            // Going through the property also clears DropLocationIndex, which removes the marker.
            DragDrop_data_enabled = false;
        }

        private void ColorPalette_DragEnter(object sender, G7N.I7e e)
        {
            if (!AcceptsInput()) return;

            // Only drags offering the ColorPickerPen format, which DFdI adds for drags started
            // here, enable reordering; otherwise the flag stays off and OnDragOver reports no
            // effect.
            var data = e.Data.OquX("ColorPickerPen");
            if (data != null)
            {
                DragDrop_data_enabled = true;
                e.UqFf(Quaratia.Platform.AxDragDropEffects.Move);
                e.aqFQ(true);
            }
        }
        #endregion

        #region Properties
        public GrVi.drVX Current_fill
        {
            get { return _currentFill; }
            set
            {
                // The value is stored and Current_fill_changed is raised on every set, even when
                // the fill is unchanged.
                _currentFill = value;
                WYUT(true, false);
                OnCurrentFillChanged(EventArgs.Empty);
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Indicates that the current fill of this color swatch has changed.
        /// </summary>
        public event EventHandler Current_fill_changed
        {
            add { _currentFill_changedBacking.Add(value, true); }
            remove { _currentFill_changedBacking.Remove(value); }
        }

        private void OnCurrentFillChanged(EventArgs e)
        {
            _currentFill_changedBacking.Raise(this, e);
        }

        /// <summary>
        /// Indicates that the user has selected a fill from this color swatch.
        /// </summary>
        public event EventHandler Current_fill_selected
        {
            add { _currentFill_selectedBacking.Add(value, true); }
            remove { _currentFill_selectedBacking.Remove(value); }
        }

        private void OnCurrentFillSelected(object sender, P57.H55 e)
        {
            // Forwards the add cell's click arguments unchanged as the event's EventArgs.
            _currentFill_selectedBacking.Raise(this, e);
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Resets the add cell's Row and Column to -1 so no earlier grid position is carried into
        /// the rebuilt layout.
        /// </summary>
        protected void _clearExtraItemCell()
        {
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(_extraItem, GridCells.GridCellArea.Row, -1);
            Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(_extraItem, GridCells.GridCellArea.Column, -1);
        }

        // This method forces the construction of the color palette items.
        protected void _calculateInitialRects()
        {
            tYrQ();

            // Works on a copy so the truncation below never shortens _fills.
            var fills = new System.Collections.Generic.List<GrVi.drVX>(_fills);

            int itemsCount = fills.Count + (_axClientFix ? 1 : 0);
            // E.g. 8 fills plus the add cell with 8 columns gives ceil(9 / 8) = 2 rows; a positive
            // _rows is used as given.
            int totalRows = _rows <= 0 ? (int)Math.Ceiling((double)itemsCount / (double)_columns) : _rows;

            GridSizing.GridSize[] rowHeights = new GridSizing.GridSize[totalRows];
            GridSizing.GridSize[] colWidths = new GridSizing.GridSize[_columns];

            // Every row and column is a fixed 20 units, matching the cell size that OnPaint's
            // marker math assumes.
            for (int i = 0; i < totalRows; i++)
                rowHeights[i] = GridSizing.GridSize.Fixed(20d, double.MinValue);

            for (int i = 0; i < _columns; i++)
                colWidths[i] = GridSizing.GridSize.Fixed(20d, double.MinValue);

            qYrN(rowHeights);
            CYrC(colWidths);
            if (_axClientFix)
                _clearExtraItemCell();

            // When pqo reports true for the list, no fill items are built; only the add cell, if
            // enabled, is placed and Height is updated.
            if (FHt.jHD.pqo(fills))
            {
                if (_axClientFix)
                    lYUx(_extraItem, true);
                Height = fYLJ();
                return;
            }

            // only display up to total rows, remove any others.
            if (fills.Count > (_columns * totalRows))
                fills.RemoveRange(totalRows * _columns, fills.Count - (totalRows * _columns));

            // With the add cell enabled and the fills exactly matching the product of the IYjl and
            // Columns counts, LYrm appends one more fixed 20-unit size to make room for it, e.g.
            // _rows 1, _columns 8 and 8 fills.
            if (_axClientFix && fills.Count == FHt.jHD.Count<MC3.WCq<Qw3.kwG>.Trhu>(IYjl) * FHt.jHD.Count<MC3.WCq<Qw3.kwG>.Trhu>(Columns))
                LYrm(GridSizing.GridSize.Fixed(20d, double.MinValue));

            // Indexes are positions in the truncated list, and these are what drag-and-drop
            // reports through FillMoved.
            int index = 0;
            foreach (var fillItem in fills)
            {
                ColorPaletteItem cpitem = _createColorPaletteItem(fillItem, index++);
                lYUx(cpitem, true);
            }

            // Added last so the add cell follows every fill.
            if (_axClientFix)
                lYUx(_extraItem, true);

            // Height is recomputed from the grid after every rebuild, on both exits.
            Height = fYLJ();
        }

        /// <summary>
        /// Builds one 20 x 20 cell that knows its palette, position and ApplyFill flag; its click
        /// is routed to OnItemMouseClick.
        /// </summary>
        private ColorPaletteItem _createColorPaletteItem(GrVi.drVX fill, int index)
        {                       
            var cpitem = new ColorPaletteItem();
            cpitem.Fill = fill;
            cpitem.Palette = this;
            cpitem.LYL7(new xrnm.wrnp(20d, 20d));
            cpitem.ApplyFill = _itemsApplyFill;
            cpitem.Index = index;

            cpitem.eYhz(OnItemMouse);
            cpitem.qYo7(OnItemNotify);
            cpitem.eYmH(OnItemMouseClick);
            return cpitem;
        }

        /// <summary>
        /// Handles only left clicks. A transparent item sends 0 through xN1 and leaves Current_fill
        /// alone; otherwise Current_fill is set first, so Current_fill_changed listeners run before
        /// lNF passes the fill to _backgroundFill when ApplyFill is true.
        /// </summary>
        protected virtual void OnItemMouseClick(object sender, P57.H55 e)
        {
            if (e.hqFc() == Quaratia.Platform.AxMouseButtons.Left)
            {
                var pen = (ColorPaletteItem)sender;

                if (pen.IsTransparent)
                {
                    _backgroundFill.xN1(0);
                    return;
                }

                if (pen.ApplyFill)
                {
                    var fill = pen.Fill;
                    Current_fill = fill;
                    _backgroundFill.lNF(fill);
                }
                else
                {
                    Current_fill = pen.Fill;
                }
            }
        }

        private void OnItemMouse(object sender, K7T.C7v e)
        {
        }

        private void OnItemNotify(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing the flag in either direction first resets DropLocationIndex to -1; setting the
        /// same value does nothing.
        /// </summary>
        internal bool DragDrop_data_enabled
        {
            get { return _dragDropDataEnabled; }
            set
            {
                if (_dragDropDataEnabled == value) return;
                DropLocationIndex = -1;
                _dragDropDataEnabled = value;
            }
        }

        private int MouseOverIndex
        {
            get { return _mouseOverIndex; }
            set { _mouseOverIndex = value; }
        }

        /// <summary>
        /// Only an actual change stores the value and calls WYUT(false, false), so repeated
        /// drag-over events at one position don't repeat the call.
        /// </summary>
        private int DropLocationIndex
        {
            get { return _dropLocationIndex; }
            set
            {
                if (_dropLocationIndex != value)
                {
                    _dropLocationIndex = value;
                    WYUT(false, false);
                }
            }
        }

        /// <summary>
        /// Adds the ColorPickerPen key when sYUp() is true; DragEnter only tests that the key
        /// yields non-null, so nothing in the object under it is read here.
        /// </summary>
        protected override b5T.p5v DFdI()
        {
            if (sYUp())
            {
                var pdict_setByItem = new b5T.p5v(false);
                pdict_setByItem.mqu0("ColorPickerPen", new object());
                return pdict_setByItem;
            }

            return base.DFdI();
        }
        #endregion
    }
}
