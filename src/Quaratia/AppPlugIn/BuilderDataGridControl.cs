/*
 * Hosts a BuilderDataGrid in an outer panel that keeps a star row and column for content plus a
 * fixed 32-wide column and a 28-tall row, and holds the insert-column and insert-row buttons with
 * it. The Repeater setter binds the repeater's Data to the grid. The buttons' mouse-up handlers
 * add a column or a row. A size change on either this control or the grid runs UpdateGridSize,
 * which limits the grid to the smaller of its content and the space left after those margins.
 * Focus handlers show or hide the selection, and the public editing methods forward to the grid.
 */
using System;

using Quaratia.Platform;
using Quaratia.System.Icons;
using Quaratia.Platform.WindowlessControls;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utilities;
using RC = Quaratia.Platform.WindowlessControls.WL.RC;
using PaintEventArgs = global::N7s.v7P;

namespace Quaratia.AppPlugIn
{
	public class BuilderDataGridControl : DrawableControl
	{
        private readonly CustomDrawer InsertColButton;
        private readonly CustomDrawer InsertRowButton;
        private readonly BuilderDataGrid grid;
        private readonly DrawableControl outerMarginPanel;
        private Repeater repeater;
        /// <summary>
        /// UpdateGridSize does nothing while this is false. It starts true and changes only through
        /// SetLayoutEnabled, which UpdateGridSize passes to its ReentrancyScope together with the
        /// current value.
        /// </summary>
        private bool layoutEnabled;
        
        #region Public Properties
              
        public Double TableHeight
        {
            // Adds the fixed 28 margin row to the header and scrollbar heights. For example,
            // headers of 24 and a scrollbar of 12 give 64.
            get { return 28d + grid.ColumnHeadersHeight + grid.HorizontalScrollbarHeight; }
        }
        
        public Repeater Repeater
        {
            get { return repeater; }
            set
            {
                repeater = value;

                // A null repeater unbinds the grid by clearing its DataSource.
                if (repeater == null)
                {
                    if (grid != null)
                    {
                        grid.DataSource = null;
                    }
                    return;
                }

                if (grid == null)
                {
                    return;
                }

                // The repeater is made the owner of its Data before the grid is bound to that
                // Data.
                repeater.Data.SetOwner(repeater);

                // Binding is skipped when the grid already shows this Data, so assigning the same
                // repeater again leaves the grid as it is. A new binding happens with grid updates
                // suspended.
                if (grid.DataSource != repeater.Data)
                {
                    using (grid.SuspendUpdates())
                    {
                        grid.DataSource = repeater.Data;
                    }
                }
            }
        }

        //布局内容尺寸重计算
        public Size2D FullSize
        {
            get
            {
                // Width adds the 32 margin column, plus one more unit when a host view exists, and
                // height adds the 28 row. For example, content of 300x120 with a view gives
                // 333x148.
                double width = grid.ContentWidth + 32d;
                double extra = HasHostView ? 1d : 0d;
                return new Size2D(width + extra, grid.ContentHeight + 28d);
            }
        }
        
        #endregion

        private bool HasHostView
        {
            get
            {
                // Returns false when the registry is unavailable. Otherwise it returns true only
                // when the registry has a non-null view for Host.
                if (HostViewRegistry.IsAvailable)
                {
                    return !ObjectUtil.IsNull(HostViewRegistry.Instance.GetView(Host));
                }
                return false;
            }
        }
        
        public BuilderDataGridControl(IGridClient a)
		{
            layoutEnabled = true;
            SetRowDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            SetColumnDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

            BuilderDataGrid aGrid = new BuilderDataGrid(true, true, false);
            aGrid.Client = a;
            aGrid.ReceiveUIEvents = false;
            grid = aGrid;

            // Size changes of both this control and the grid re-run UpdateGridSize.
            SizeChanged += BuilderDataGridControl_SizeChanged;
            grid.SizeChanged += grid_SizeChanged;
            SetStyleName(StringTable.Get(54946));
            
            DrawableControl outerPanel = new DrawableControl();
            // These fixed 28 and 32 sizes match the margins subtracted in UpdateGridSize and added
            // in TableHeight and FullSize.
            outerPanel.SetRowDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(28d, double.MinValue) });
            outerPanel.SetColumnDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(32d, double.MinValue) });
            outerPanel.SetStyleName(StringTable.Get(31478));
            outerMarginPanel = outerPanel;

            CustomDrawer colButton = new CustomDrawer();
            colButton.DrawType = CustomDrawType.RepeaterAddCol;
            colButton.Focusable = false;
            InsertColButton = colButton;
            InsertColButton.MouseUp += InsertColButton_MouseUp;

            CustomDrawer rowButton = new CustomDrawer();
            rowButton.DrawType = CustomDrawType.RepeaterAddRow;
            rowButton.Focusable = false;
            InsertRowButton = rowButton;
            InsertRowButton.MouseUp += InsertRowButton_MouseUp;

            outerMarginPanel.AddChildren(new UIElement[] { grid, InsertColButton, InsertRowButton });
            AddChild(outerMarginPanel, true);

            HookFocusEvents();
		}

		public override void OnPaint(PaintEventArgs a)
		{
			base.OnPaint(a);
            var paint = a.OqSN();
            var r = outerMarginPanel.Bounds;
            var color = BuilderParams.Instance.GreyStrokeColor;
            var brush = color.ToBrush(1d);
            // Strokes the top, bottom and right edges of the outer panel's bounds; the left edge
            // is not drawn.
            paint.dF52(brush, r.TopLeft, r.TopRight);
            paint.dF52(brush, r.BottomLeft, r.BottomRight);
            paint.dF52(brush, r.TopRight, r.BottomRight);
		}

        private void HookFocusEvents()
        {
            FocusChanged += OnFocusChanged;
            Deactivated += OnDeactivated;
        }

        private void OnDeactivated(object sender, FocusEventArgs e)
        {
            // Losing activation commits any pending edit and hides the selection.
            grid.CommitEdit(true);
            grid.SetSelectionVisible(false);
        }

        private void OnFocusChanged(object sender, FocusEventArgs e)
        {
            if (IsFocused)
            {
                // The selection is shown on focus only when the grid is neither editing nor
                // read-only, and Host is invalidated so the change repaints.
                grid.SetSelectionVisible(!grid.IsEditing && !grid.IsReadOnly);
                Host.Invalidate(true);
            }
            // The grid receives every focus change, whether focus was gained or lost, and the
            // focus visual follows whether the grid has a selection.
            grid.HandleFocusChanged(e);
            SetFocusVisual(grid.HasSelection);
        }

        void InsertRowButton_MouseUp(object sender, MouseEventArgs e)
        {
            grid.AddRow(true);
        }

        void InsertColButton_MouseUp(object sender, MouseEventArgs e)
        {
            grid.AddColumn();
        }

        private void grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateGridSize();
        }

        private void BuilderDataGridControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateGridSize();
        }

        private void UpdateGridSize()
        {
            // Layout waits until both width and height are non-zero and layout is enabled.
            if (Width == 0d)
            {
                return;
            }
            if (Height == 0d)
            {
                return;
            }
            if (!layoutEnabled)
            {
                return;
            }

            using (ReentrancyScope.Enter(new ValueSetter<bool>(SetLayoutEnabled), layoutEnabled))
            {
                Size2D size = default(Size2D);
                double currentW = grid.ContentWidth;
                double currentH = grid.ContentHeight;
                // Space for the grid excludes the 32 margin column and the 28 margin row.
                double width = Width - 32d;
                double height = Height - 28d;

                // Each axis takes the smaller of content size and available space. For example,
                // content of 500x80 in a 400x200 control gives an available 368x172 and a fixed
                // size of 368x80.
                if (currentW >= width)
                {
                    size.Width = width;
                }
                else if (currentW < width)
                {
                    size.Width = currentW;
                }

                if (currentH >= height)
                {
                    size.Height = height;
                }
                else if (currentH < height)
                {
                    size.Height = currentH;
                }

                grid.SetFixedSize(size);
            }
        }

        public void ClearCurrentCell()
        {
            // The current cell is cleared with grid updates suspended.
            using (grid.SuspendUpdates())
            {
                grid.CurrentCell = null;
            }
        }

        public void EndEditing()
        {
            grid.EndEdit();
        }

        public void CancelEditing()
        {
            grid.CancelEdit();
        }

        public void DeleteSelectedCells()
        {
            grid.DeleteSelectedCells();
        }

        public void ApplyCommand(GridCommand command)
        {
            grid.ApplyCommand(command);
        }

        public void ColumnsDataChanged()
        {
            // Makes the grid re-read its columns after the column data has changed.
            grid.RefreshColumns();
        }

        private void SetLayoutEnabled(bool value)
        {
            layoutEnabled = value;
        }
    }
}
