/*
 * Shows fills as 20 by 20 swatches in a grid of fixed-size tracks. Subclasses set fixedRowCount,
 * columnCount, fills and showAddButton, then call RebuildSwatches, which turns those fields into
 * track definitions and Swatch controls. Clicking a swatch sets SelectedFill and may pass the fill
 * to the host. For reordering, OnMouseDown records the source index, OnDragEnter starts a drag
 * only for the grid's own data format, OnDragOver works out DropIndex, OnPaint draws the insertion
 * marker, and OnDragDrop raises SwatchMoved with source and target without changing fills itself.
 */
namespace r7A
{
    using System;
    using System.Collections.Generic;

    public class ColorSwatchGrid : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        /// <summary>
        /// When above zero, this is the row count. Zero lets RebuildSwatches derive the rows from
        /// the item count and columnCount.
        /// </summary>
        protected int fixedRowCount;

        /// <summary>
        /// Used as a divisor in RebuildSwatches and OnPaint. Every subclass shown sets it to at
        /// least 1 before it rebuilds.
        /// </summary>
        protected int columnCount;

        /// <summary>
        /// RebuildSwatches copies this collection, so swatch indexes follow its enumeration order.
        /// </summary>
        protected ICollection<GxQJ.NxQk> fills;

        /// <summary>
        /// Created once in the constructor and added again after the swatches on each rebuild.
        /// </summary>
        protected readonly Eff.wfO addButton;

        /// <summary>
        /// When set, the add button counts as one extra item when the row count is derived.
        /// </summary>
        protected bool showAddButton;

        protected bool usesCustomFills;

        /// <summary>
        /// Receives the fill through FpC when a swatch applies on click, and BpQ(0) for a
        /// transparent swatch.
        /// </summary>
        private readonly t78.U7a host;

        /// <summary>
        /// Eight colors, each with a full alpha byte. DefaultPaletteGrid builds three of its four
        /// rows from them, and ShadeGrid uses their fmo8 values when the base color passes MmVS.
        /// </summary>
        public static readonly nxAg.NxAU[] BaseColors = new nxAg.NxAU[]
        {
            nxAg.NxAU.vm72(0xFFD9001Bu),
            nxAg.NxAU.vm72(0xFFF59A23u),
            nxAg.NxAU.vm72(0xFFFFFF00u),
            nxAg.NxAU.vm72(0xFF95F204u),
            nxAg.NxAU.vm72(0xFF00FFFFu),
            nxAg.NxAU.vm72(0xFF02A7F0u),
            nxAg.NxAU.vm72(0xFF0000FFu),
            nxAg.NxAU.vm72(0xFF8400FFu)
        };

        /// <summary>
        /// Created on the first subscription. While it is null nobody listens, so OnDragDrop skips
        /// raising.
        /// </summary>
        private global::Events.WeakEvent<u2I.d25<int>> swatchMovedHandlers;

        private GxQJ.NxQk selectedFill = new hxuX.Dxup(nxAg.NxAU.gmHA());

        private readonly rVz.qVm selectedFillChangedHandlers = new rVz.qVm();

        private readonly rVz.qVm addClickedHandlers = new rVz.qVm();

        /// <summary>
        /// Copied into each Swatch as it is created, so a later change only reaches swatches made
        /// by the next rebuild.
        /// </summary>
        protected bool applyOnClick;

        private bool isDragging;

        /// <summary>
        /// -1 means no source. Mouse down over a swatch sets it, and mouse up resets it when Qs7I()
        /// holds.
        /// </summary>
        private int dragSourceIndex = -1;

        /// <summary>
        /// -1 means there is no valid drop position. Otherwise it is the index the dragged swatch
        /// would take.
        /// </summary>
        private int dropIndex = -1;

        /// <summary>
        /// Only wires the add button and the mouse and drag handlers; no swatches exist until a
        /// subclass calls RebuildSwatches.
        /// </summary>
        protected ColorSwatchGrid(t78.U7a host, bool applyOnClick)
        {
            this.applyOnClick = applyOnClick;
            this.host = host;
            cshi(6d);
            NshR(10d);
            Eff.wfO button = new Eff.wfO();
            button.Size = new global::Quaratia.SizeD(20d, 20d);
            button.Image = uvO.Hv0.@add;
            button.KsQe(new Func<yxAb.GxAR, yxAb.GxAR>(color => nxAg.NxAU.BmFU().Pm7S()));
            button.esGr(false);
            addButton = button;
            addButton.osDP(new EventHandler<C20.a2t>(OnAddButtonClick));
            Ks94(new EventHandler<pvQ.DragDropEventArgs>(OnDragEnter));
            Ts9g(new EventHandler<pvQ.DragDropEventArgs>(OnDragLeave));
            Os9J(new EventHandler<pvQ.DragDropEventArgs>(OnDragOver));
            As9x(new EventHandler<pvQ.DragDropEventArgs>(OnDragDrop));
            MouseDown += new EventHandler<QvZ.Sv4>(OnMouseDown);
            MouseUp += new EventHandler<QvZ.Sv4>(OnMouseUp);
        }

        /// <summary>
        /// The marker is drawn only while dragging with both indices valid.
        /// </summary>
        public override void OnPaint(rvy.pvb a)
        {
            base.OnPaint(a);
            if (!IsDragging || DropIndex < 0 || DragSourceIndex < 0)
            {
                return;
            }

            // When moving forward, the marker belongs after the swatch at DropIndex, hence the +1.
            // Example: source 1, drop 3, 8 columns gives position 4, row 0, column 4, x = 80 + 18
            // + 3 = 101, y = 4.
            bool afterSource = DragSourceIndex < DropIndex;
            int position = DropIndex + (afterSource ? 1 : 0);
            int row = position / columnCount;
            int column = position % columnCount;
            // 20-unit cells with 6-unit column gaps put x in the middle of the gap before the
            // column (26·column − 3). Column 0 uses the left edge, and rows step by 30.
            double x = column == 0 ? 0d : 20 * column + 6d * (column - 1) + 3d;
            double y = 30d * row + 4d;
            norratra.HtN.LveP(a.uvkq(), new global::Geometry.Vector2D(x, y), y + 20d, true, true);
        }

        public event EventHandler<u2I.d25<int>> SwatchMoved
        {
            add
            {
                if (swatchMovedHandlers == null)
                {
                    swatchMovedHandlers = new global::Events.WeakEvent<u2I.d25<int>>();
                }

                swatchMovedHandlers.Add(value, true);
            }

            remove
            {
                global::Events.WeakEvent<u2I.d25<int>> handlers = swatchMovedHandlers;
                if (handlers == null)
                {
                    return;
                }

                handlers.Remove(value);
            }
        }

        private void OnMouseUp(object sender, QvZ.Sv4 e)
        {
            if (Qs7I())
            {
                DragSourceIndex = -1;
            }
        }

        /// <summary>
        /// The location goes to OCGe by reference. If the result is not a Swatch (for example the
        /// add button), the previous source index stays.
        /// </summary>
        private void OnMouseDown(object sender, QvZ.Sv4 e)
        {
            if (!Qs7I())
            {
                return;
            }

            global::Geometry.Vector2D location = e.Location;
            Swatch swatch = OCGe(ref location) as Swatch;
            if (swatch != null)
            {
                DragSourceIndex = swatch.Index;
            }
        }

        /// <summary>
        /// Both indices are read before IsDragging is cleared, because clearing it resets DropIndex
        /// to -1. DragSourceIndex is not reset here.
        /// </summary>
        private void OnDragDrop(object sender, pvQ.DragDropEventArgs e)
        {
            if (!IsDragging)
            {
                return;
            }

            int sourceIndex = DragSourceIndex;
            // The target is clamped to the last fill index, so the reported target never passes
            // the end of fills.
            int targetIndex = Math.Min(DropIndex, fills.Count - 1);
            IsDragging = false;
            e.ShowIndicator = true;
            if (sourceIndex < 0 || targetIndex < 0)
            {
                return;
            }

            global::Events.WeakEvent<u2I.d25<int>> handlers = swatchMovedHandlers;
            if (handlers == null)
            {
                return;
            }

            handlers.Raise(this, new u2I.d25<int>(sourceIndex, targetIndex));
        }

        /// <summary>
        /// Moves are accepted only while a drag of the grid's own format is active. A pointer over
        /// no swatch leaves DropIndex unchanged.
        /// </summary>
        private void OnDragOver(object sender, pvQ.DragDropEventArgs e)
        {
            if (!IsDragging)
            {
                e.DropEffect = Quaratia.Platform.AxDragDropEffects.None;
                return;
            }

            e.ShowIndicator = true;
            e.DropEffect = Quaratia.Platform.AxDragDropEffects.Move;
            global::Geometry.Vector2D location = e.Location;
            Swatch swatch = OCGe(ref location) as Swatch;
            if (swatch == null)
            {
                return;
            }

            // Hovering over the dragged swatch itself offers no move.
            int index = swatch.Index;
            if (index == DragSourceIndex)
            {
                DropIndex = -1;
                return;
            }

            // The half of the swatch under the pointer picks the slot. Example: source 1, right
            // half of swatch 4 gives 4, left half gives 3. Source 5, left half of swatch 2 gives
            // 2, right half gives 3.
            bool rightHalf = location.X > swatch.X + swatch.Width / 2d;
            int target;
            if (DragSourceIndex < index)
            {
                target = rightHalf ? index : index - 1;
            }
            else
            {
                target = rightHalf ? index + 1 : index;
            }

            // A slot equal to the source would leave the order unchanged, for example source 3 on
            // the left half of swatch 4, so it is dropped.
            if (target == DragSourceIndex)
            {
                DropIndex = -1;
                return;
            }

            DropIndex = target;
        }

        /// <summary>
        /// Leaving clears the drag, and through the IsDragging setter also DropIndex, which
        /// repaints away the marker.
        /// </summary>
        private void OnDragLeave(object sender, pvQ.DragDropEventArgs e)
        {
            IsDragging = false;
        }

        private void OnDragEnter(object sender, pvQ.DragDropEventArgs e)
        {
            if (!Qs7I())
            {
                return;
            }

            // Only drags carrying the grid's own data format are accepted, which matches the
            // format placed by GetDragData.
            if (e.Data.BvRB(wxDc.FxDB.bJku(34314)) == null)
            {
                return;
            }

            IsDragging = true;
            e.DropEffect = Quaratia.Platform.AxDragDropEffects.Move;
            e.ShowIndicator = true;
        }

        /// <summary>
        /// The setter always repaints and raises SelectedFillChanged, even when the same fill is
        /// assigned again.
        /// </summary>
        public GxQJ.NxQk SelectedFill
        {
            get
            {
                return selectedFill;
            }

            set
            {
                selectedFill = value;
                Invalidate(true, false);
                RaiseSelectedFillChanged(EventArgs.Empty);
            }
        }

        public event EventHandler SelectedFillChanged
        {
            add
            {
                selectedFillChangedHandlers.Add(value, true);
            }

            remove
            {
                selectedFillChangedHandlers.Remove(value);
            }
        }

        public event EventHandler AddClicked
        {
            add
            {
                addClickedHandlers.Add(value, true);
            }

            remove
            {
                addClickedHandlers.Remove(value);
            }
        }

        private void RaiseSelectedFillChanged(EventArgs e)
        {
            selectedFillChangedHandlers.Raise(this, e);
        }

        private void OnAddButtonClick(object sender, C20.a2t e)
        {
            addClickedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Sets the add button's grid row and column properties to -1 before it is added again.
        /// </summary>
        protected void PositionAddButton()
        {
            fnN.xn3.TsF3<int>(addButton, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, -1);
            fnN.xn3.TsF3<int>(addButton, global::Quaratia.RP.Native.Grid.GridLayout.ColumnProperty, -1);
        }

        /// <summary>
        /// Example with no fixed rows: 10 fills, an add button and 4 columns give 11 items and
        /// ceil(11 / 4) = 3 rows. Every row and column track is a fixed 20. Height is set to
        /// MinimumHeight after each rebuild.
        /// </summary>
        protected void RebuildSwatches()
        {
            RstY();
            List<GxQJ.NxQk> fillList = new List<GxQJ.NxQk>(fills);
            int itemCount = Wgh.zgc.Count<GxQJ.NxQk>((ICollection<GxQJ.NxQk>)fillList) + (showAddButton ? 1 : 0);
            int rowCount = fixedRowCount > 0 ? fixedRowCount : (int)Math.Ceiling((double)itemCount / (double)columnCount);

            global::MelsaVan.Models.Grid.GridTrackSize[] rowDefinitions = new global::MelsaVan.Models.Grid.GridTrackSize[rowCount];
            global::MelsaVan.Models.Grid.GridTrackSize[] columnDefinitions = new global::MelsaVan.Models.Grid.GridTrackSize[columnCount];
            for (int row = 0; row < rowCount; row++)
            {
                rowDefinitions[row] = global::MelsaVan.Models.Grid.GridTrackSize.Fixed(20d, double.MinValue);
            }

            for (int column = 0; column < columnCount; column++)
            {
                columnDefinitions[column] = global::MelsaVan.Models.Grid.GridTrackSize.Fixed(20d, double.MinValue);
            }

            nshJ(rowDefinitions);
            Oshq(columnDefinitions);
            if (showAddButton)
            {
                PositionAddButton();
            }

            // When prs holds for the list, only the add button (if shown) is placed and no
            // swatches are made.
            if (Wgh.zgc.prs((object)fillList))
            {
                if (showAddButton)
                {
                    AddControl(addButton, true);
                }

                Height = MinimumHeight;
                return;
            }

            // With a fixed row count, fills that do not fit are dropped. Example: 2 rows × 4
            // columns keeps the first 8 of 11 fills.
            if (fillList.Count > columnCount * rowCount)
            {
                fillList.RemoveRange(rowCount * columnCount, fillList.Count - rowCount * columnCount);
            }

            // When the add button is shown and the swatches fill every cell (the gshb count times
            // the Columns count), one more 20-unit row is appended for it. Example: 8 fills, 2
            // fixed rows, 4 columns.
            if (showAddButton
                && Wgh.zgc.Count<GxQJ.NxQk>((ICollection<GxQJ.NxQk>)fillList) == Wgh.zgc.Count<e0V.k0l<GnV.JnP>.zxCr>((ICollection<e0V.k0l<GnV.JnP>.zxCr>)gshb) * Wgh.zgc.Count<e0V.k0l<GnV.JnP>.zxCr>((ICollection<e0V.k0l<GnV.JnP>.zxCr>)Columns))
            {
                zstn(global::MelsaVan.Models.Grid.GridTrackSize.Fixed(20d, double.MinValue));
            }

            // Indexes count positions in the trimmed list; the drag handlers and SwatchMoved
            // report these indexes.
            int index = 0;
            foreach (GxQJ.NxQk fill in fillList)
            {
                Swatch swatch = CreateSwatch(fill, index++);
                AddControl(swatch, true);
            }

            // The add button is added last, so it comes after the swatches.
            if (showAddButton)
            {
                AddControl(addButton, true);
            }

            Height = MinimumHeight;
        }

        /// <summary>
        /// Clicks route to the virtual OnSwatchClick, so subclasses see every swatch click.
        /// </summary>
        private Swatch CreateSwatch(GxQJ.NxQk fill, int index)
        {
            Swatch swatch = new Swatch();
            swatch.Fill = fill;
            swatch.Owner = this;
            swatch.MinimumSize = new global::Quaratia.SizeD(20d, 20d);
            swatch.ApplyOnClick = applyOnClick;
            swatch.Index = index;
            swatch.MouseHover += new EventHandler<QvZ.Sv4>(OnSwatchMouseEvent);
            swatch.MouseLeave += new EventHandler(OnSwatchEvent);
            swatch.osDP(new EventHandler<C20.a2t>(OnSwatchClick));
            return swatch;
        }

        /// <summary>
        /// Only the left button acts. A transparent swatch (alpha 0) calls host.BpQ(0) and leaves
        /// SelectedFill unchanged. Otherwise the fill is selected, and with ApplyOnClick it is also
        /// passed to host.FpC.
        /// </summary>
        protected virtual void OnSwatchClick(object sender, C20.a2t e)
        {
            if (e.lvgI() != Quaratia.Platform.AxMouseButtons.Left)
            {
                return;
            }

            Swatch swatch = (Swatch)sender;
            if (swatch.IsTransparent)
            {
                host.BpQ(0);
                return;
            }

            if (swatch.ApplyOnClick)
            {
                GxQJ.NxQk fill = swatch.Fill;
                SelectedFill = fill;
                host.FpC(fill);
                return;
            }

            SelectedFill = swatch.Fill;
        }

        private void OnSwatchMouseEvent(object sender, QvZ.Sv4 e)
        {
        }

        private void OnSwatchEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any change first resets DropIndex to -1, so a new or ended drag never shows a stale
        /// marker.
        /// </summary>
        internal bool IsDragging
        {
            get
            {
                return isDragging;
            }

            set
            {
                if (isDragging == value)
                {
                    return;
                }

                DropIndex = -1;
                isDragging = value;
            }
        }

        private int DragSourceIndex
        {
            get
            {
                return dragSourceIndex;
            }

            set
            {
                dragSourceIndex = value;
            }
        }

        /// <summary>
        /// Repaints only on a real change, so repeated drag-over events on the same slot do not
        /// invalidate.
        /// </summary>
        private int DropIndex
        {
            get
            {
                return dropIndex;
            }

            set
            {
                if (dropIndex == value)
                {
                    return;
                }

                dropIndex = value;
                Invalidate(false, false);
            }
        }

        /// <summary>
        /// When ms71() holds, the data carries only the grid's format key. OnDragEnter checks only
        /// that the format is present, not its value.
        /// </summary>
        protected override I2Z.b24 GetDragData()
        {
            if (!ms71())
            {
                return base.GetDragData();
            }

            I2Z.b24 data = new I2Z.b24(false);
            data.gvR4(wxDc.FxDB.bJku(34314), new object());
            return data;
        }

        /// <summary>
        /// Holds a fill, its position in the grid and its owner, and paints the fill inside a
        /// rounded outline.
        /// </summary>
        public class Swatch : Gnl.Unr
        {
            private ColorSwatchGrid owner;

            private GxQJ.NxQk fill;

            private int index;

            private bool selected;

            /// <summary>
            /// Starts as true, but CreateSwatch always overwrites it with the grid's setting.
            /// </summary>
            private bool applyOnClick = true;

            public ColorSwatchGrid Owner
            {
                get
                {
                    return owner;
                }

                set
                {
                    owner = value;
                }
            }

            public GxQJ.NxQk Fill
            {
                get
                {
                    return fill;
                }

                set
                {
                    fill = value;
                }
            }

            public int Index
            {
                get
                {
                    return index;
                }

                set
                {
                    index = value;
                }
            }

            /// <summary>
            /// Reads through Fill. The setter replaces Fill with value.Cm7N() rather than changing
            /// the current fill.
            /// </summary>
            public nxAg.NxAU Color
            {
                get
                {
                    return Fill.Color;
                }

                set
                {
                    Fill = value.Cm7N();
                }
            }

            /// <summary>
            /// Only the alpha channel counts; a zero alpha marks the swatch as transparent,
            /// whatever its RGB.
            /// </summary>
            public bool IsTransparent
            {
                get
                {
                    nxAg.NxAU color = Color;
                    return color.A == 0;
                }
            }

            public bool Selected
            {
                get
                {
                    return selected;
                }

                set
                {
                    selected = value;
                }
            }

            public bool ApplyOnClick
            {
                get
                {
                    return applyOnClick;
                }

                set
                {
                    applyOnClick = value;
                }
            }

            /// <summary>
            /// The fill is clipped to a rounded rectangle of radius 2. A transparent swatch gets a
            /// 2-wide line in the warning color between the points from LChf and dCh9. The 1-wide
            /// outline is drawn last so it sits on top.
            /// </summary>
            public override void OnPaint(rvy.pvb a)
            {
                base.OnPaint(a);
                Ix7j.jx7C graphics = a.uvkq();
                rxAc.PathData outline = new rxAc.PathData(1d, Quaratia.Platform.BoxModel.BorderBox);
                outline.AddRoundedRectangle((nxqb.IPointQuad)ClientRectangle, 2d, Quaratia.Platform.Position.All);
                graphics.gCy3(Fill.MCx1((nxqb.IPointQuad)ClientRectangle, true), outline);
                if (IsTransparent)
                {
                    global::Geometry.Vector2D start = ClientRectangle.LChf() - new global::Geometry.Vector2D(0d, 1d);
                    global::Geometry.Vector2D end = ClientRectangle.dCh9() - new global::Geometry.Vector2D(1d, 0d);
                    graphics.oCyy(new global::Strokes.StrokePen(norratra.HtN.avcn().WarningColor, 2d), start, end);
                }

                graphics.tCyd(new global::Strokes.StrokePen(norratra.HtN.avcn().MediumUiColor, 1d), outline);
            }
        }

        /// <summary>
        /// A row count of 0 means the rows are derived. Columns below 1 become 1, and the swatches
        /// are built at once.
        /// </summary>
        public class FillSwatchGrid : ColorSwatchGrid
        {
            public FillSwatchGrid(t78.U7a host, IEnumerable<GxQJ.NxQk> fills, int columns, int rows = 0, bool showAddButton = false, bool applyOnClick = true) : base(host, applyOnClick)
            {
                usesCustomFills = true;
                this.fills = Wgh.zgc.ITqD<GxQJ.NxQk>(fills);
                this.showAddButton = showAddButton;
                fixedRowCount = rows;
                columnCount = Math.Max(1, columns);
                RebuildSwatches();
            }
        }

        public class ContextMenuSwatchGrid : FillSwatchGrid
        {
            private readonly Ppf.opO contextMenuService;

            private yxTX.GxTp menuContext;

            /// <summary>
            /// The swatch last right-clicked. The menu command consumes it, and it is cleared when
            /// the grid loses its parent.
            /// </summary>
            private Swatch contextSwatch;

            private readonly global::Events.WeakEvent<S2p.ValueEventArgs<GxQJ.NxQk>> fillInvokedHandlers;

            /// <summary>
            /// A right click on a swatch opens a menu of the one command; invoking it raises
            /// FillInvoked with that swatch's fill.
            /// </summary>
            public ContextMenuSwatchGrid(t78.U7a host, IEnumerable<GxQJ.NxQk> fills, int columns, Ppf.opO contextMenuService, jxTc.fxTB command) : base(host, fills, columns)
            {
                this.contextMenuService = contextMenuService;
                fillInvokedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<GxQJ.NxQk>>();
                command.hWds(OnContextMenuItemClick);
                MenuContext = yxTX.GxTp.cW7X(null, new List<jxTc.fxTB> { command });
            }

            private yxTX.GxTp MenuContext
            {
                get
                {
                    return menuContext;
                }

                set
                {
                    menuContext = value;
                }
            }

            /// <summary>
            /// Assigning replaces the fills and rebuilds, so swatch indexes start again at 0.
            /// </summary>
            public IEnumerable<GxQJ.NxQk> Fills
            {
                set
                {
                    fills = Wgh.zgc.ITqD<GxQJ.NxQk>(value);
                    RebuildSwatches();
                }
            }

            /// <summary>
            /// With no parent, the stored swatch is dropped, so a later menu command raises
            /// nothing.
            /// </summary>
            protected override void BCsl(EventArgs a)
            {
                if (Parent == null)
                {
                    contextSwatch = null;
                }

                base.BCsl(a);
            }

            public event EventHandler<S2p.ValueEventArgs<GxQJ.NxQk>> FillInvoked
            {
                add
                {
                    fillInvokedHandlers.Add(value, true);
                }

                remove
                {
                    fillInvokedHandlers.Remove(value);
                }
            }

            /// <summary>
            /// The swatch is cleared before raising, so one right click yields at most one
            /// FillInvoked.
            /// </summary>
            private void OnContextMenuItemClick(object sender, EventArgs e)
            {
                if (contextSwatch == null)
                {
                    return;
                }

                GxQJ.NxQk fill = contextSwatch.Fill;
                contextSwatch = null;
                fillInvokedHandlers.Raise(this, new S2p.ValueEventArgs<GxQJ.NxQk>(fill));
            }

            /// <summary>
            /// A right click opens the menu at the click point converted to screen coordinates.
            /// Other buttons go to the base handler, which acts only on the left button.
            /// </summary>
            protected override void OnSwatchClick(object sender, C20.a2t e)
            {
                if (e.lvgI() == Quaratia.Platform.AxMouseButtons.Right)
                {
                    contextSwatch = (Swatch)sender;
                    contextMenuService.ShowContextMenu(MenuContext, contextSwatch.PointToScreen(e.LvgK()));
                    return;
                }

                base.OnSwatchClick(sender, e);
            }
        }

        /// <summary>
        /// Builds 32 fills in 4 fixed rows of 8, and clicking only selects. The rows are: eight
        /// grays; each base color through imoM with gmHA() and 0.5; the base colors unchanged; each
        /// base color through imoM with Black and 0.333.
        /// </summary>
        public class DefaultPaletteGrid : ColorSwatchGrid
        {
            public DefaultPaletteGrid(t78.U7a host) : base(host, false)
            {
                usesCustomFills = false;
                fills = new List<GxQJ.NxQk>();
                // Each level becomes a gray with equal red, green and blue, from 0 up to 255.
                int[] grayLevels = new int[] { 0, 51, 85, 127, 170, 215, 242, 255 };
                foreach (int level in grayLevels)
                {
                    fills.Add(new hxuX.Dxup(nxAg.NxAU.Um7F(level, level, level)));
                }

                foreach (nxAg.NxAU color in BaseColors)
                {
                    fills.Add(new hxuX.Dxup(color.imoM(nxAg.NxAU.gmHA(), 0.5)));
                }

                foreach (nxAg.NxAU color in BaseColors)
                {
                    fills.Add(new hxuX.Dxup(color));
                }

                foreach (nxAg.NxAU color in BaseColors)
                {
                    fills.Add(new hxuX.Dxup(color.imoM(nxAg.NxAU.Black, 0.333)));
                }

                fixedRowCount = 4;
                columnCount = 8;
                RebuildSwatches();
            }
        }

        /// <summary>
        /// The constructor builds nothing; swatches appear once BaseColor is assigned. Rows default
        /// to 1.
        /// </summary>
        public class ShadeGrid : ColorSwatchGrid
        {
            public ShadeGrid(t78.U7a host, int columns, int rows = 1) : base(host, false)
            {
                usesCustomFills = true;
                showAddButton = false;
                fixedRowCount = rows;
                columnCount = Math.Max(1, columns);
            }

            /// <summary>
            /// The getter returns the selected fill's color, not the last value assigned.
            /// </summary>
            public nxAg.NxAU BaseColor
            {
                get
                {
                    return SelectedFill.Color;
                }

                set
                {
                    // A fully transparent input is treated as opaque. Example: A = 0 becomes 255,
                    // while A = 128 is kept.
                    nxAg.NxAU color = value.WithAlpha(value.A != 0 ? value.A : 255);
                    List<GxQJ.NxQk> shades = new List<GxQJ.NxQk>();
                    if (color.MmVS())
                    {
                        foreach (nxAg.NxAU baseColor in BaseColors)
                        {
                            // With MmVS, there is one shade per base color, using that color's
                            // fmo8, 1, the input's Value and its alpha as a fraction (255 gives
                            // 1.0).
                            nxAg.NxAU shade = nxAg.NxAU.Bmo4(baseColor.fmo8(), 1d, color.Value, color.A / 255d);
                            shades.Add(shade.Cm7N());
                        }
                    }
                    else
                    {
                        // Below a Value of 0.6, variants come from bmos(0.25); otherwise from
                        // rmom(0.1). Each hue from nmoW(0.12) is followed by its variants.
                        bool isDark = color.Value < 0.6;
                        foreach (nxAg.NxAU hue in color.nmoW(0.12))
                        {
                            shades.Add(hue.Cm7N());
                            nxAg.NxAU[] variants = isDark ? hue.bmos(0.25) : hue.rmom(0.1);
                            shades.AddRange(Wgh.zgc.Select<nxAg.NxAU, hxuX.Dxup>(variants, new YgM.igb<nxAg.NxAU, hxuX.Dxup>(mono => mono.Cm7N())));
                        }

                        shades.Sort(CompareByHueAndValue);
                        // After sorting, the input's own first two variants go to the front in
                        // order: leading[0], then leading[1]. At least two variants are needed.
                        nxAg.NxAU[] leading = isDark ? color.bmos(0.25) : color.rmom(0.1);
                        shades.Insert(0, leading[1].Cm7N());
                        shades.Insert(0, leading[0].Cm7N());
                    }

                    fills = Wgh.zgc.jTqX<GxQJ.NxQk>(shades);
                    RebuildSwatches();
                }
            }

            /// <summary>
            /// The comparison is reversed, so sorting puts higher fmo8 first and breaks ties by
            /// higher Value. Example: equal fmo8 with Values 0.8 and 0.3 puts 0.8 first.
            /// </summary>
            private static int CompareByHueAndValue(GxQJ.NxQk first, GxQJ.NxQk second)
            {
                double secondHue = second.Color.fmo8();
                int result = secondHue.CompareTo(first.Color.fmo8());
                if (result != 0)
                {
                    return result;
                }

                double secondValue = second.Color.Value;
                return secondValue.CompareTo(first.Color.Value);
            }
        }
    }
}
