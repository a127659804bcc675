/*
 * Runs an editor tool that either crops the diagram to a rectangle the user drags and resizes, or
 * slices it along horizontal and/or vertical lines at the mouse. The controller owns a toolbar, a
 * crop rectangle, two guide lines, three edge strips and a size label, all added as its child
 * elements, and the current slice type decides which of them are visible. Begin(crop) starts a
 * session and picks the mode. Mouse events then drive the move and resize state held in
 * CropRectangle, while a mouse-up in a slicing mode calls Editor.SliceAt. Crop, cut, copy, slice,
 * close and a page change all hand control back through ToolManager.SelectDefaultTool, and Attach
 * and Detach add and remove the same editor handlers as a pair.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;

namespace Quaratia.Client.DiagramEditing
{
    public class SliceController : EditorTool
    {
        #region Fields

        /// <summary>
        /// Used to leave this tool once an action finishes or the page changes.
        /// </summary>
        private readonly ToolManager toolManager;
        private readonly CropRectangle cropRectangle;
        private readonly SliceGuide verticalGuide;
        private readonly SliceGuide horizontalGuide;
        /// <summary>
        /// Holds the crop, cut, copy, mode and close buttons; its Panel is added as a child in the
        /// constructor.
        /// </summary>
        private readonly SliceToolbar toolbar;
        /// <summary>
        /// The three edge strips are laid along the left, right and bottom sides of the diagram by
        /// UpdateEdges.
        /// </summary>
        private readonly EdgeOverlay leftEdge;
        private readonly EdgeOverlay rightEdge;
        private readonly EdgeOverlay bottomEdge;
        private readonly SizeLabel sizeIndicator;
        /// <summary>
        /// Current mode. It decides which guides are shown, whether the crop rectangle appears,
        /// which cursor is used and what mouse-up, Copy and Cut do.
        /// </summary>
        private SliceType sliceType;

        /// <summary>
        /// Maps the digit keys D1, D2 and D3 to both slices, horizontal and vertical, in that
        /// order.
        /// </summary>
        internal static KeyMap<AxKeys, SliceType> SliceKeys;
        /// <summary>
        /// Dash lengths shared by the dark strokes of both SliceGuide and CropRectangle, so the two
        /// overlays dash alike.
        /// </summary>
        private static readonly double[] DashPattern;

        #endregion

        #region Constructors

        static SliceController()
        {
            var keys = new KeyMap<AxKeys, SliceType>();
            keys.Add(AxKeys.D1, SliceType.BothSlices);
            keys.Add(AxKeys.D2, SliceType.Horizontal);
            keys.Add(AxKeys.D3, SliceType.Vertical);
            SliceKeys = keys;
            // The pattern {4, 5} alternates a 4-unit dash with a 5-unit gap, where the white line
            // drawn underneath shows through.
            DashPattern = new double[] { 4d, 5d };
        }

        public SliceController(IoProvider ioProvider, ToolManager toolManager) : base(ioProvider)
        {
            this.toolManager = toolManager;
            toolbar = new SliceToolbar(ioProvider);
            // Each overlay is registered with Add so the base tool manages it as a child element;
            // HotZones iterated by Hide/ShowOverlays is read from the base.
            Add(toolbar.Panel);

            cropRectangle = new CropRectangle(this);
            Add(cropRectangle);
            verticalGuide = new SliceGuide(this, Orientation.Vertical);
            Add(verticalGuide);
            horizontalGuide = new SliceGuide(this, Orientation.Horizontal);
            Add(horizontalGuide);

            string edgeStyle = "";
            leftEdge = new EdgeOverlay(this, edgeStyle);
            rightEdge = new EdgeOverlay(this, edgeStyle);
            bottomEdge = new EdgeOverlay(this, edgeStyle);
            Add(leftEdge);
            Add(rightEdge);
            Add(bottomEdge);

            // Crop, cut and copy all go through Crop with different flag pairs; the three mode
            // buttons only switch mode and do not act on the diagram.
            toolbar.CropButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnCropClicked));
            toolbar.CutButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnCutClicked));
            toolbar.CopyButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnCopyClicked));
            toolbar.BothSlicesButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnBothSlicesClicked));
            toolbar.HorizontalButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnHorizontalClicked));
            toolbar.VerticalButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnVerticalClicked));
            toolbar.CloseButton.AddClickHandler(new EventHandler<ToolbarClickEventArgs>(OnCloseClicked));

            // Starts hidden; it becomes visible only while the crop rectangle is moved or resized,
            // or while the mouse is over one of its handles.
            sizeIndicator = new SizeLabel(this) { Visible = false };
            Add(sizeIndicator);

            // Everything starts hidden until Begin shows the overlays for a session.
            HideOverlays();
        }

        #endregion

        #region Properties

        private SizeLabel SizeIndicator => sizeIndicator;

        public override bool HandlesClipboard => true;

        /// <summary>
        /// Crop modes get the crop cursor and every other mode gets the slice cursor.
        /// </summary>
        private CursorType SliceCursor => SliceTypes.Crop(sliceType) ? CursorType.Crop() : CursorType.Slice;

        #endregion

        #region Event Handlers

        private void OnBothSlicesClicked(object sender, EventArgs args)
        {
            SetSliceType(SliceType.BothSlices);
        }

        private void OnHorizontalClicked(object sender, EventArgs args)
        {
            SetSliceType(SliceType.Horizontal);
        }

        private void OnVerticalClicked(object sender, EventArgs args)
        {
            SetSliceType(SliceType.Vertical);
        }

        private void OnCropClicked(object sender, EventArgs args)
        {
            Crop(false, false);
        }

        private void OnCutClicked(object sender, EventArgs args)
        {
            Crop(false, true);
        }

        private void OnCopyClicked(object sender, EventArgs args)
        {
            Crop(true, false);
        }

        private void OnCloseClicked(object sender, EventArgs args)
        {
            toolManager.SelectDefaultTool();
        }

        /// <summary>
        /// Switching pages ends the session, so a crop or slice is never applied to a page other
        /// than the one it was set up on.
        /// </summary>
        private void OnPageChanged(object sender, EventArgs args)
        {
            toolManager.SelectDefaultTool();
        }

        /// <summary>
        /// Bound to both ZoomChanged and ViewChanged, because the edge strips and toolbar are
        /// placed from diagram bounds and zoom.
        /// </summary>
        private void OnViewChanged(object sender, EventArgs args)
        {
            UpdateEdges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only non-crop modes are saved to ToolSettings.SliceType, so a later Begin(false) resumes
        /// the last slicing mode rather than crop.
        /// </summary>
        private void SetSliceType(SliceType type)
        {
            sliceType = type;
            if (!SliceTypes.Crop(sliceType))
                ToolSettings.SliceType = sliceType;

            horizontalGuide.Visible = SliceTypes.Horizontal(sliceType);
            verticalGuide.Visible = SliceTypes.Vertical(sliceType);
            // Guides are moved to the mouse right away so a newly shown guide does not appear at a
            // stale spot before the next mouse move.
            UpdateGuides();

            // The rectangle is shown unless the type counts as a slice, and it is refitted to the
            // selection only when the type counts as a crop.
            cropRectangle.Visible = !SliceTypes.Slice(sliceType);
            if (SliceTypes.Crop(sliceType))
                cropRectangle.FitSelection();

            // Hides a size label left from a previous drag, since the new mode has not been
            // dragged yet.
            SizeIndicator.Visible = false;
            UpdateEdges();
        }

        public void HideOverlays()
        {
            foreach (HotZone zone in HotZones)
                zone.Visible = false;
            toolbar.Visible = false;
        }

        private void ShowOverlays()
        {
            foreach (HotZone zone in HotZones)
                zone.Visible = true;
            toolbar.Visible = true;
        }

        /// <summary>
        /// Hides all three guide overlays; SetSliceType turns back on only those that the new mode
        /// needs.
        /// </summary>
        private void HideGuides()
        {
            cropRectangle.Visible = false;
            verticalGuide.Visible = false;
            horizontalGuide.Visible = false;
        }

        /// <summary>
        /// Shows the overlays and then hides the guides before choosing the mode, so guides from a
        /// previous session do not linger when the mode differs. Passing true forces crop mode, and
        /// false restores the saved slicing mode.
        /// </summary>
        public void Begin(bool crop)
        {
            base.Begin();
            ShowOverlays();
            HideGuides();
            SetSliceType(crop ? SliceType.Crop : ToolSettings.SliceType);
            UpdateEdges();
        }

        /// <summary>
        /// Handlers are added before base.Attach. Detach must remove the same three, or the editor
        /// keeps calling into a detached tool.
        /// </summary>
        public override void Attach()
        {
            Editor.ZoomChanged += OnViewChanged;
            Editor.ViewChanged += OnViewChanged;
            Editor.PageChanged += OnPageChanged;
            base.Attach();
        }

        public override void Detach()
        {
            Editor.ZoomChanged -= OnViewChanged;
            Editor.ViewChanged -= OnViewChanged;
            Editor.PageChanged -= OnPageChanged;
            base.Detach();
        }

        /// <summary>
        /// Each strip is 3 units thick, taken from the diagram bounds, with the whole rectangle
        /// divided by the current zoom. The right strip starts 3 units left of the top-right corner
        /// and the bottom strip 3 units above the bottom-left corner, so all three lie inside the
        /// diagram.
        /// </summary>
        private void UpdateEdges()
        {
            CairoRectangle bounds = Editor.GetDiagramBounds();
            leftEdge.SetBounds(new CairoRectangle(bounds.Location, new CairoSize(3d, bounds.Height)) / Editor.GetZoom());
            rightEdge.SetBounds(new CairoRectangle(bounds.TopRight() - new CairoPoint(3d, 0d), new CairoSize(3d, bounds.Height)) / Editor.GetZoom());
            bottomEdge.SetBounds(new CairoRectangle(bounds.BottomLeft() - new CairoPoint(0d, 3d), new CairoSize(bounds.Width, 3d)) / Editor.GetZoom());
            toolbar.Update(sliceType, bounds);
        }

        /// <summary>
        /// Copy and Cut act only in crop mode; otherwise they return false without doing anything.
        /// </summary>
        public override bool Copy()
        {
            if (!SliceTypes.Crop(sliceType)) return false;
            Crop(true, false);
            return true;
        }

        public override bool Cut()
        {
            if (!SliceTypes.Crop(sliceType)) return false;
            Crop(false, true);
            return true;
        }

        /// <summary>
        /// Crops to the rectangle's crop bounds, passing the copy and cut flags to CropTo, then
        /// ends the session. Both flags false is a plain crop.
        /// </summary>
        private void Crop(bool copy = false, bool cut = false)
        {
            Editor.CropTo(cropRectangle.CropBounds, copy, cut);
            toolManager.SelectDefaultTool();
        }

        /// <summary>
        /// The type's vertical and horizontal flags are passed straight to SliceAt, so both-slices
        /// cuts along both lines at once.
        /// </summary>
        private void Slice(SliceType type)
        {
            Editor.SliceAt(SliceTypes.Vertical(type), SliceTypes.Horizontal(type));
            toolManager.SelectDefaultTool();
        }

        /// <summary>
        /// A handle under the mouse takes priority over the rectangle body: a handle starts a
        /// resize, and the body starts a move with the move cursor. Pressing anywhere else does
        /// nothing here, and the slice happens later on mouse-up.
        /// </summary>
        public override bool OnMouseDown(MouseEvent mouseEvent, RenderContext renderContext)
        {
            CairoPoint point = Editor.GetMouseDownPoint();
            Quaratia.Platform.Position position = cropRectangle.HoverPosition;
            if (!PlatformTypes.None(position))
            {
                cropRectangle.BeginResize(position, point);
            }
            else if (cropRectangle.IsMouseOver)
            {
                cropRectangle.BeginMove(point);
                Editor.SetCursor(cropRectangle.Cursor);
            }
            return base.OnMouseDown(mouseEvent, renderContext);
        }

        /// <summary>
        /// Double-clicking inside the rectangle finishes any move at the press point and then crops
        /// at once.
        /// </summary>
        public override bool OnDoubleClick(MouseEvent mouseEvent, RenderContext renderContext)
        {
            if (cropRectangle.IsMouseOver)
            {
                cropRectangle.EndMove(Editor.GetMouseDownPoint());
                Crop(false, false);
            }
            return base.OnDoubleClick(mouseEvent, renderContext);
        }

        /// <summary>
        /// Stops early when no editor is attached. UpdateHover sets a handle or move cursor and
        /// returns true when over the rectangle; otherwise the mode's cursor is set here.
        /// </summary>
        public override bool OnMouseMove(MouseEvent mouseEvent, RenderContext renderContext)
        {
            if (Editor == null) return base.OnMouseMove(mouseEvent, renderContext);

            if (!cropRectangle.UpdateHover())
                Editor.SetCursor(SliceCursor);

            CairoPoint point = Editor.GetDragPoint();
            // An active resize or move takes precedence. When neither is active, the size label is
            // shown only while hovering a handle.
            if (cropRectangle.IsResizing)
                cropRectangle.Resize(point);
            else if (cropRectangle.IsMoving)
                cropRectangle.Move(point);
            else
                SizeIndicator.Visible = !PlatformTypes.None(cropRectangle.HoverPosition);

            // Guides follow the drag point on every move, even during a resize or move of the
            // rectangle.
            UpdateGuides();
            return base.OnMouseMove(mouseEvent, renderContext);
        }

        private void UpdateGuides()
        {
            if (SliceTypes.Vertical(sliceType)) verticalGuide.FollowMouse();
            if (SliceTypes.Horizontal(sliceType)) horizontalGuide.FollowMouse();
        }

        /// <summary>
        /// Ending a resize returns true without calling the base handler. Otherwise, in a slicing
        /// mode any mouse-up slices at the current guides and ends the tool, and in crop mode a
        /// release over the rectangle finishes a move.
        /// </summary>
        public override bool OnMouseUp(MouseEvent mouseEvent, RenderContext renderContext)
        {
            CairoPoint point = Editor.GetMouseUpPoint();
            if (cropRectangle.IsResizing)
            {
                cropRectangle.EndResize(point);
                return true;
            }

            SliceType type = sliceType;
            if (SliceTypes.Slice(type))
                Slice(type);
            else if (cropRectangle.IsMouseOver)
                cropRectangle.EndMove(point);

            return base.OnMouseUp(mouseEvent, renderContext);
        }

        #endregion

        /// <summary>
        /// Draws one full-width or full-height guide line that tracks the drag point, vertical or
        /// horizontal as given at construction.
        /// </summary>
        public class SliceGuide : UIElement
        {
            private readonly SliceController owner;
            private readonly Orientation orientation;

            public SliceGuide(SliceController owner, Orientation orientation) : base(owner)
            {
                this.owner = owner;
                this.orientation = orientation;
                // Layer 4096 matches CropRectangle, so both draw on the same layer.
                SetLayer(4096);
            }

            protected override ScalingMode ScalingMode => ScalingMode.FixedUpperLeft;

            private Orientation Orientation => orientation;

            public override void Render(RenderContext renderContext)
            {
                // A solid white 2-wide line is stroked first and a dashed black 2-wide line over
                // it, so the guide stays visible on both dark and light content.
                CairoRectangle bounds = GetScreenBounds(renderContext);
                var light = new Stroke(Colors.White(), 2d);
                light.SetDashStyle(AxDashStyle.Solid);
                var dark = new Stroke(Colors.Black, 2d);
                dark.SetDashPattern(DashPattern);
                dark.SetDashStyle(AxDashStyle.Custom);

                using (RenderHelpers.PushOffset(renderContext, default(CairoPoint)))
                {
                    if (PlatformTypes.Vertical(Orientation))
                    {
                        renderContext.StrokeLine(light, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                        renderContext.StrokeLine(dark, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                    }
                    else
                    {
                        renderContext.StrokeLine(light, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                        renderContext.StrokeLine(dark, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                    }
                }
            }

            /// <summary>
            /// A horizontal guide spans the viewport's width at the drag point's Y and is 1 unit
            /// tall. A vertical guide spans the viewport's height at the drag point's X and is 1
            /// unit wide. Both start at the viewport origin on the other axis.
            /// </summary>
            public void FollowMouse()
            {
                CairoRectangle bounds;
                if (!PlatformTypes.Vertical(Orientation))
                {
                    double x = IoProvider.GetViewportOrigin().X;
                    double y = owner.Editor.GetDragPoint().Y;
                    bounds = new CairoRectangle(x, y, IoProvider.GetViewportSize().Width, 1d);
                }
                else
                {
                    double x = owner.Editor.GetDragPoint().X;
                    double y = IoProvider.GetViewportOrigin().Y;
                    bounds = new CairoRectangle(x, y, 1d, IoProvider.GetViewportSize().Height);
                }
                SetBounds(bounds);
            }
        }

        /// <summary>
        /// Holds the crop area together with its move and resize state. The controller reads
        /// IsMoving, IsResizing, IsMouseOver and HoverPosition to route mouse events, and calls
        /// Begin, Move or Resize, and End in that order.
        /// </summary>
        public class CropRectangle : UIElement
        {
            private readonly SliceController owner;
            /// <summary>
            /// The handle grabbed at BeginResize; it decides which edges move and which corner
            /// stays fixed.
            /// </summary>
            private Quaratia.Platform.Position resizePosition;
            /// <summary>
            /// Mouse point at the last applied step; each Move or Resize measures its delta from
            /// here.
            /// </summary>
            private CairoPoint lastPoint;

            public CropRectangle(SliceController owner) : base(owner)
            {
                this.owner = owner;
                IsMoving = false;
                IsResizing = false;
                SetLayer(4096);
            }

            public bool IsMoving { get; private set; }

            public bool IsResizing { get; private set; }

            public bool IsMouseOver { get; private set; }

            public Quaratia.Platform.Position HoverPosition { get; private set; }

            public override CursorType Cursor =>
                PlatformTypes.None(HoverPosition) ? CursorType.Move() : PlatformTypes.Cursor(HoverPosition);

            /// <summary>
            /// The setter adds 10 and the getter subtracts 10, so callers work in crop coordinates
            /// while the element's own bounds carry the 10-unit difference.
            /// </summary>
            public CairoRectangle CropBounds
            {
                get => GetBounds().ToRectangle() - 10d;
                private set => SetBounds(value + 10d);
            }

            public void BeginMove(CairoPoint point)
            {
                lastPoint = point;
                IsMoving = true;
            }

            /// <summary>
            /// Shifts the rectangle by the mouse travel since the last call. For example, lastPoint
            /// (10, 10) and point (15, 12) move it by (5, 2), and (15, 12) becomes the new
            /// lastPoint.
            /// </summary>
            public void Move(CairoPoint point)
            {
                CairoRectangle bounds = CropBounds + point - lastPoint;
                CropBounds = bounds;
                lastPoint = point;
                owner.SizeIndicator.ShowSize(bounds);
                owner.SizeIndicator.Visible = true;
            }

            public void EndMove(CairoPoint point)
            {
                IsMoving = false;
                CropBounds = CropBounds + point - lastPoint;
                owner.SizeIndicator.Visible = false;
            }

            public void BeginResize(Quaratia.Platform.Position position, CairoPoint point)
            {
                lastPoint = point;
                IsResizing = true;
                resizePosition = position;
            }

            /// <summary>
            /// ApplyResize returns the delta in rectangle terms, with Y negated for top handles and
            /// X for left handles. Negating again turns it back into mouse travel, so lastPoint
            /// only advances by as much as the rectangle actually changed, and motion lost to
            /// clamping is not consumed.
            /// </summary>
            public void Resize(CairoPoint point)
            {
                CairoPoint delta = ApplyResize(point);
                if (resizePosition.HasFlag(Quaratia.Platform.Position.Top))
                    delta.Y = delta.Y * -1d;
                if (resizePosition.HasFlag(Quaratia.Platform.Position.Left))
                    delta.X = delta.X * -1d;

                lastPoint = lastPoint + delta;
                CairoRectangle bounds = CropBounds;
                owner.SizeIndicator.ShowSize(bounds);
                owner.SizeIndicator.Visible = true;
            }

            /// <summary>
            /// The delta is flipped for top and left handles because dragging those up or left
            /// grows the rectangle. Pure edge handles zero the other axis. The opposite side of the
            /// grabbed handle stays fixed, and the result is rounded to whole units.
            /// </summary>
            private CairoPoint ApplyResize(CairoPoint point)
            {
                CairoPoint delta = point - lastPoint;
                if (resizePosition.HasFlag(Quaratia.Platform.Position.Top))
                    delta.Y = delta.Y * -1d;
                if (resizePosition.HasFlag(Quaratia.Platform.Position.Left))
                    delta.X = delta.X * -1d;

                if (resizePosition == Quaratia.Platform.Position.Top || resizePosition == Quaratia.Platform.Position.Bottom)
                    delta.X = 0d;
                if (resizePosition == Quaratia.Platform.Position.Left || resizePosition == Quaratia.Platform.Position.Right)
                    delta.Y = 0d;

                CairoRectangle bounds = CropBounds;
                CairoRectangle resized = bounds.Resize(new CairoSize(delta.X, delta.Y), PlatformTypes.Opposite(resizePosition));
                // Size is clamped to at least 1. For example, with width 5 and delta.X of -10 the
                // trial width is -5, so delta.X becomes 1 - 5 = -4 and the final width is 1.
                if (resized.Width < 1d)
                    delta.X = 1d - bounds.Width;
                if (resized.Height < 1d)
                    delta.Y = 1d - bounds.Height;

                CairoRectangle result = bounds.Resize(new CairoSize(delta.X, delta.Y), PlatformTypes.Opposite(resizePosition));
                CropBounds = result.Rounded(0);
                return delta;
            }

            /// <summary>
            /// Applies the last pending step at the release point before hiding the size label;
            /// lastPoint is not updated, since the resize is over.
            /// </summary>
            public void EndResize(CairoPoint point)
            {
                IsResizing = false;
                ApplyResize(point);
                owner.SizeIndicator.Visible = false;
            }

            /// <summary>
            /// Returns false without hit-testing when hidden, so in slice mode the controller
            /// always sets the slice cursor.
            /// </summary>
            public bool UpdateHover()
            {
                if (!Visible)
                {
                    HoverPosition = Quaratia.Platform.Position.None;
                    return false;
                }

                CairoPoint point = Editor.GetMousePoint();
                bool inside = Visible && HitTest(point);
                // The handle radius is divided by zoom so the hit area stays the same size on
                // screen. At zoom 2, the radius is 1.5 diagram units.
                double radius = 3d / Editor.GetZoom();
                CairoRectangle bounds = CropBounds;

                // Corners are tested before edge midpoints, and top-left first. When the rectangle
                // is small enough for the squares to overlap, the earlier match wins.
                if (bounds.TopLeft().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.TopLeft;
                else if (bounds.TopCenter().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.Top;
                else if (bounds.TopRight().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.TopRight;
                else if (bounds.MiddleLeft().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.Left;
                else if (bounds.MiddleRight().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.Right;
                else if (bounds.BottomLeft().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.BottomLeft;
                else if (bounds.BottomCenter().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.Bottom;
                else if (bounds.BottomRight().CenteredSquare(radius).Contains(point))
                    HoverPosition = Quaratia.Platform.Position.BottomRight;
                else
                    HoverPosition = Quaratia.Platform.Position.None;

                // Counts as over when inside the bounds or on a handle, since a handle square can
                // reach outside the rectangle.
                IsMouseOver = inside || !PlatformTypes.None(HoverPosition);
                if (IsMouseOver)
                    Editor.SetCursor(Cursor);
                return IsMouseOver;
            }

            public override void Render(RenderContext renderContext)
            {
                // The box and handles are drawn from screen coordinates rounded to whole pixels.
                // The white solid stroke goes under the black dashed one, as in SliceGuide.
                CairoRectangle screen = RenderHelpers.ToScreen(CropBounds, renderContext);
                var box = new Box(default(Thickness?), BoxModel.BorderBox);
                box.SetBorder(new Thickness(2d));
                var light = new Stroke(Colors.White(), 2d);
                light.SetDashStyle(AxDashStyle.Solid);
                var dark = new Stroke(Colors.Black, 2d);
                dark.SetDashStyle(AxDashStyle.Custom);
                dark.SetDashPattern(DashPattern);
                box.SetRectangle((BoxRectangle)screen.Rounded(0));

                using (RenderHelpers.PushOffset(renderContext, default(CairoPoint)))
                {
                    renderContext.StrokeBox(light, box);
                    renderContext.StrokeBox(dark, box);
                }

                // The handle squares sit on the same eight points that UpdateHover tests, with
                // size 3 in screen units, matching the zoom-scaled hit radius.
                RenderHelpers.DrawHandle(renderContext, screen.TopLeft().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.TopCenter().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.TopRight().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.MiddleLeft().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.MiddleRight().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.BottomLeft().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.BottomCenter().CenteredSquare(3d).Rounded(0), false, false, false);
                RenderHelpers.DrawHandle(renderContext, screen.BottomRight().CenteredSquare(3d).Rounded(0), false, false, false);
            }

            /// <summary>
            /// Clears any move in progress and snaps the crop area to the editor selection's
            /// bounds, updating the size label text without showing it.
            /// </summary>
            public void FitSelection()
            {
                IsMoving = false;
                CairoRectangle bounds = owner.Editor.Selection.GetBounds();
                CropBounds = bounds;
                owner.SizeIndicator.ShowSize(bounds);
            }
        }
    }
}
