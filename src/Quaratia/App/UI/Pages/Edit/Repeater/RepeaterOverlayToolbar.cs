/*
 * Hosts a repeater grid editor overlay inside a bordered container, along with hidden add-column
 * and add-row buttons, and sizes that overlay to fit the space the toolbar is given. Setting the
 * Repeater property feeds the selected repeater's data into the overlay. Mouse, click and resize
 * events from the toolbar and the overlay are routed back to the overlay. Public editing calls
 * such as AddColumn, DeleteRows and Save pass straight through to the overlay handle, which holds
 * the grid state.
 */
using System;

using Quaratia.Platform.WindowlessControls;
using Quaratia.App.Native.Edit.UI.Controls.Collections;
using Quaratia.App.Packaging;
using Quaratia.App.Primitives;
using Quaratia.App.Project;
using Quaratia.App.Project.Processor;
using Quaratia.App.Project.Processor.Pipeline;
using Quaratia.DocumentModel.Objects;
using Quaratia.Core.Graphics;
using Quaratia.Core.Graphics.DirectX;
using Quaratia.Core.Graphics.GDI;
using Quaratia.Core.IO;
using Quaratia.Core.Primitives.Collections;
using Quaratia.Platform;
using Quaratia.Win.Properties;
using Quaratia.Win.UI;
using Quaratia.Win.UI.Primitives;
using Quaratia.Win.Drawing;
using Quaratia.Win.Primitives;
using Quaratia.Win.UI.Pages;
using Size = global::Geometry.Size2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.App.UI.Pages.Edit.Repeater
{
    public class RepeaterOverlayToolbar : ActiveContainer
    {
        private readonly LitCanvas _rightAddColButton;
        private readonly LitCanvas _bottomAddRowButton;
        private readonly RepeaterOverlayHandle _repeaterOverlay;
        private readonly ActiveContainer _repeaterOverlayScrollbars;
        private Quaratia.DocumentModel.Objects.Repeater _repeater;
        /// <summary>
        /// Gates UpdateOverlaySize: it is set true in the constructor, and when it is false
        /// resizing is skipped. It is only changed through SetProcessor.
        /// </summary>
        private bool _processor;

        public double ToolBarHeight
        {
            get
            {
                // A fixed 28 units plus one header row plus three data rows. For example, a header
                // of 24 and rows of 20 give 28 + 24 + 60 = 112.
                return 28d + this._repeaterOverlay.HeaderRowHeight() + 3 * this._repeaterOverlay.RowHeight();
            }
        }

        public Quaratia.DocumentModel.Objects.Repeater Repeater
        {
            get
            {
                return this._repeater;
            }
            set
            {
                this._repeater = value;
                // A null repeater clears the overlay's data so it stops showing the previous
                // repeater. The null check on the overlay only guards against a missing handle.
                if (this._repeater == null || this._repeaterOverlay == null)
                {
                    if (this._repeaterOverlay != null)
                        this._repeaterOverlay.RepeaterData = null;
                    return;
                }
                this._repeater.Data.RemoveDataListener(this._repeater);
                // Returns early when the overlay already shows this data object with the same page
                // data, so re-selecting the same repeater does not reload the grid.
                if (this._repeaterOverlay.RepeaterData == this._repeater.Data
                    && this._repeaterOverlay.RepeaterData.PageData == this._repeater.Data.PageData)
                    return;
                // The assignment runs inside the scope returned by Lit(). The finally block
                // disposes that scope even if setting the data throws.
                IDisposable instance = this._repeaterOverlay.Lit();
                try
                {
                    this._repeaterOverlay.RepeaterData = this._repeater.Data;
                }
                finally
                {
                    if (instance != null)
                        instance.Dispose();
                }
            }
        }

        public void RefreshOverlay()
        {
            this._repeaterOverlay.Refresh();
        }

        public RepeaterOverlayToolbar(EditorContext client)
        {
            this._processor = true;
            // Auto minimums let the toolbar grow to its content, which is the scrollbar container
            // set below.
            this.MinWidth(new TriggerableMetric[] { TriggerableMetric.Auto });
            this.MinHeight(new TriggerableMetric[] { TriggerableMetric.Auto });
            RepeaterOverlayHandle instance = new RepeaterOverlayHandle(true, true, false);
            instance.Client = client;
            instance.UserFieldClick(false);
            this._repeaterOverlay = instance;
            this.Resize += new EventHandler<Sizable>(this.OnToolbarResize);
            this._repeaterOverlay.Resize += new EventHandler<Sizable>(this.OnOverlayResize);
            this.Name = "RepeaterOverlayToolbar";
            ActiveContainer container = new ActiveContainer();
            // A scaled floor of 28 wide and 32 tall on the container, next to the 32 and 28
            // margins that UpdateOverlaySize and ToolbarDesiredSize reserve around the overlay.
            container.MinWidth(new TriggerableMetric[] { TriggerableMetric.Auto, TriggerableMetric.Scaled(28.0, double.MinValue) });
            container.MinHeight(new TriggerableMetric[] { TriggerableMetric.Auto, TriggerableMetric.Scaled(32.0, double.MinValue) });
            container.Name = "RepeaterOverlayScrollbarsContainer";
            this._repeaterOverlayScrollbars = container;
            LitCanvas addColButton = new LitCanvas();
            addColButton.LitControl(Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddCol);
            // Both add buttons start hidden. Nothing in this class makes them visible, but their
            // clicks are already wired to append a column or row.
            addColButton.Visible(false);
            this._rightAddColButton = addColButton;
            this._rightAddColButton.Click += new EventHandler<ClickArgs>(this.OnAddColumnClick);
            LitCanvas addRowButton = new LitCanvas();
            addRowButton.LitControl(Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddRow);
            addRowButton.Visible(false);
            this._bottomAddRowButton = addRowButton;
            this._bottomAddRowButton.Click += new EventHandler<ClickArgs>(this.OnAddRowClick);
            this._repeaterOverlayScrollbars.Controls(new IRenderableControl[3]
            {
                this._repeaterOverlay,
                this._rightAddColButton,
                this._bottomAddRowButton
            });
            // The container, which holds the overlay and both buttons, becomes the toolbar's
            // single content.
            this.SetContent(this._repeaterOverlayScrollbars, true);
            this.InitMouseEvents();
        }

        internal void RefreshFocus()
        {
            this._repeaterOverlay.finish();
        }

        public override void OnPaint(ClipObject clip)
        {
            base.OnPaint(clip);
            var graphics = clip.Graphics();
            var bounds = this._repeaterOverlayScrollbars.Bounds();
            var palette = Theme.Current().Palette();
            var pen = palette.BorderPen(1.0);
            // Draws the left, right and bottom edges of the container in the theme's 1-unit border
            // pen. The top edge is left open.
            graphics.DrawLine(pen, bounds.TopLeft(), bounds.BottomLeft());
            graphics.DrawLine(pen, bounds.TopRight(), bounds.BottomRight());
            graphics.DrawLine(pen, bounds.BottomLeft(), bounds.BottomRight());
        }

        private void InitMouseEvents()
        {
            this.MouseMove += new EventHandler<MouseState>(this.OnMouseMove);
            this.MouseLeave += new EventHandler<MouseState>(this.OnMouseLeave);
        }

        private void OnMouseLeave(object sender, MouseState e)
        {
            this._repeaterOverlay.ClearHover(true);
            this._repeaterOverlay.ShowHighlight(false);
        }

        private void OnMouseMove(object sender, MouseState e)
        {
            if (this.IsMouseOver())
            {
                // The hover highlight is shown only while the pointer is over the toolbar and the
                // overlay is neither dragging nor editing. The host is then invalidated so the
                // highlight repaints.
                this._repeaterOverlay.ShowHighlight(!this._repeaterOverlay.IsDragging() && !this._repeaterOverlay.IsEditing());
                this.Host.Invalidate(true);
            }
            // Every move is forwarded to the overlay, even outside the toolbar, so drags continue.
            // The cursor is then taken from the overlay's resulting state.
            this._repeaterOverlay.HandleMouseMove(e);
            this.SetCursor(this._repeaterOverlay.CurrentCursor());
        }

        private void OnAddRowClick(object sender, ClickArgs e)
        {
            this._repeaterOverlay.AppendRow(true);
        }

        private void OnAddColumnClick(object sender, ClickArgs e)
        {
            this._repeaterOverlay.AppendColumn();
        }

        private void OnOverlayResize(object sender, Sizable e)
        {
            this.UpdateOverlaySize();
        }

        private void OnToolbarResize(object sender, Sizable e)
        {
            this.UpdateOverlaySize();
        }

        private void UpdateOverlaySize()
        {
            // Skips resizing before layout has given the toolbar a size, and while the gate flag
            // is false.
            if (this.Width == 0.0 || this.Height == 0.0 || !this._processor)
                return;
            // The resize runs inside a ValueScope built from SetProcessor and the current flag
            // value. That flag gates re-entry through the overlay's own Resize event.
            using (ValueScope.Set(new Setter<bool>(this.SetProcessor), this._processor))
            {
                Size size = default(Size);
                double width = this._repeaterOverlay.Width;
                double height = this._repeaterOverlay.Height;
                // Reserves 32 units of width and 28 of height outside the overlay, the same
                // margins that ToolbarDesiredSize adds back.
                double availableWidth = this.Width - 32.0;
                double availableHeight = this.Height - 28.0;
                // Each dimension is clamped to the available space. For a 300×200 toolbar and a
                // 400×100 overlay, the available space is 268×172, so the overlay becomes 268×100.
                if (width >= availableWidth)
                    size.Width = availableWidth;
                else if (width < availableWidth)
                    size.Width = width;
                if (height >= availableHeight)
                    size.Height = availableHeight;
                else if (height < availableHeight)
                    size.Height = height;
                this._repeaterOverlay.Size(size);
            }
        }

        public Size ToolbarDesiredSize
        {
            get
            {
                // Inverse of UpdateOverlaySize: the overlay size plus the 32/28 margins, plus one
                // extra unit of width when scrollbars are shown. A 268×100 overlay with scrollbars
                // gives 301×128.
                double width = this._repeaterOverlay.Width + 32.0;
                double border = !this.HasScrollbar ? 0.0 : 1.0;
                return new Size(width + border, this._repeaterOverlay.Height + 28.0);
            }
        }

        private bool HasScrollbar
        {
            get
            {
                // Until preferences are loaded, scrollbars count as hidden, so no extra border
                // width is added.
                if (Preferences.IsLoaded())
                    return !ScrollbarOptions.IsHidden(Preferences.Instance.ForHost(this.Host));
                return false;
            }
        }

        public void Save()
        {
            // Calls App(null) on the overlay inside its Lit() scope, which is disposed in the
            // finally block just as in the Repeater setter.
            IDisposable instance = this._repeaterOverlay.Lit();
            try
            {
                this._repeaterOverlay.App(null);
            }
            finally
            {
                if (instance != null)
                    instance.Dispose();
            }
        }

        public void AddColumn()
        {
            this._repeaterOverlay.AddColumn();
        }

        public void AddRow()
        {
            this._repeaterOverlay.AddRow();
        }

        public void DeleteRows()
        {
            this._repeaterOverlay.DeleteRows();
        }

        public void MoveColumn(MoveDirection direction)
        {
            this._repeaterOverlay.MoveColumn(direction);
        }

        /// <summary>
        /// The setter passed to ValueScope in UpdateOverlaySize, so the scope can write the gate
        /// flag.
        /// </summary>
        private void SetProcessor(bool value)
        {
            this._processor = value;
        }
    }
}
