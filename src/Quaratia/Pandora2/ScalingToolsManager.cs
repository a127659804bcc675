/*
 * Shows eight resize handles around the diagram selection, along with a floating location and size
 * tooltip, and carries out the resize and rotate drags that start on those handles. The manager
 * listens to editor selection, edit-mode and pending-mode events. On each of them it calls
 * UpdateHotZones, which places every handle on the selection's rotated bounds and works out from
 * locks and sizing freedoms whether the handle is visible or restricted. A press runs BeginResize,
 * which records start bounds and builds a tree of ScalingNode snapshots. Each drag step runs
 * Resize, which rotates the objects or scales the node tree recursively through a GeometryEdit.
 * EndResize or FinishResize then commits the edit and clears the shared affectedObjects and
 * scalingNodes state that all handles read through the manager.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Pandora2.Core.Utils;
using Quaratia.Pandora2.Core.Structures;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;

namespace Quaratia.Pandora2
{
    /// <summary>
    /// Owns the handle set and the tooltip, and keeps them in step with the bound editor's
    /// selection and modes.
    /// </summary>
    public class ScalingToolsManager : RectToolsManager
    {
        /// <summary>
        /// True whenever handles are hidden or every selected object reports locked. Handles read
        /// it to pick the plain cursor and to draw in the locked style.
        /// </summary>
        private bool allLocked;
        /// <summary>
        /// Filled by BeginResize and emptied by ResetState. When resizing, it holds the flattened
        /// node tree with each parent before its descendants. When rotating, it holds the selected
        /// objects with vector shapes moved to the front.
        /// </summary>
        public readonly List<DiagramObject> affectedObjects;
        /// <summary>
        /// One top-level node per scaled object, filled only for resize drags. Rotation leaves it
        /// empty.
        /// </summary>
        public readonly OrderedSet<ScalingNode> scalingNodes;
        private readonly LocationSizeTooltip sizeTooltip;

        /// <summary>
        /// Handles are created in a fixed order with one per position, which GetHotZone relies on
        /// when it returns the first match. The tooltip is added last and starts hidden.
        /// </summary>
        public ScalingToolsManager(DiagramEditor editor) : base(editor, true)
        {
            allLocked = true;
            affectedObjects = new List<DiagramObject>();
            scalingNodes = new OrderedSet<ScalingNode>();

            Add(CreateHotZone(Position.TopLeft));
            Add(CreateHotZone(Position.Top));
            Add(CreateHotZone(Position.TopRight));
            Add(CreateHotZone(Position.Left));
            Add(CreateHotZone(Position.Right));
            Add(CreateHotZone(Position.BottomLeft));
            Add(CreateHotZone(Position.Bottom));
            Add(CreateHotZone(Position.BottomRight));

            sizeTooltip = new LocationSizeTooltip(this);
            sizeTooltip.Visible = false;
            Add(SizeTooltip);
        }

        #region Hot Zones
        /// <summary>
        /// Overridable factory, so a derived manager can supply its own handle subclass for each
        /// position.
        /// </summary>
        protected virtual HotZone CreateHotZone(Position position)
        {
            return new HotZone(this, position);
        }

        /// <summary>
        /// Builds a new list on every call. It is empty outside a resize drag because ResetState
        /// clears the nodes.
        /// </summary>
        public List<DiagramObject> ScaledObjects
        {
            get { return scalingNodes.Select(node => node.Object).ToList(); }
        }

        private IEnumerable<HotZone> ScalingHotZones
        {
            // Keeps only the HotZone instances among the manager's tools, so visibility and
            // placement loops skip other tools.
            get { return HotZones.OfType<HotZone>(); }
        }

        public HotZone GetHotZone(Position position)
        {
            // Returns null for a position that has no handle, for example Center, since only the
            // eight edge and corner positions are created.
            return ScalingHotZones.FirstOrDefault(zone => zone.Position == position);
        }
        #endregion

        #region Editor Bindings
        public override DiagramEditor Editor
        {
            get { return base.Editor; }
            // Detaches all four handlers from the old editor before swapping and attaches them to
            // the new one, so no handler runs twice. EditModeChanged belongs to the
            // application-wide UpdateEditors object rather than to the editor, yet it follows the
            // same detach and attach cycle.
            set
            {
                if (Editor != null)
                {
                    Editor.SelectionChanged -= SelectionChanged;
                    Editor.SelectionUpdated -= SelectionUpdated;
                    Client.App.UpdateEditors.Info.EditModeChanged -= SelectionUpdated;
                    Editor.PendingModeChanged -= PendingModeChanged;
                }

                base.Editor = value;

                if (Editor != null)
                {
                    Editor.SelectionChanged += SelectionChanged;
                    Editor.SelectionUpdated += SelectionUpdated;
                    Client.App.UpdateEditors.Info.EditModeChanged += SelectionUpdated;
                    Editor.PendingModeChanged += PendingModeChanged;
                }
            }
        }

        internal bool ViewInEditMode
        {
            // In point edit mode, scaling targets the edited object instead of the editor
            // selection (see GetScaledSelection and BeginResize).
            get { return Editor.IsPointEditMode(); }
        }

        /// <summary>
        /// While a pending mode is active, the handles are simply hidden. Once it clears, a full
        /// selection refresh brings them back.
        /// </summary>
        private void PendingModeChanged(object sender, EventArgs e)
        {
            if (Editor.PendingMode != null)
            {
                SetHotZonesVisible(false);
            }
            else
            {
                SelectionUpdated(sender, e);
            }
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
            SelectionUpdated(sender, e);
        }

        private void SelectionUpdated(object sender, EventArgs e)
        {
            // Hides the tooltip first so it does not linger over a selection that has changed,
            // then recomputes the handles.
            SizeTooltip.Visible = false;
            UpdateHotZones();
        }
        #endregion

        #region Scaling
        public override void Update()
        {
            // Handles are refreshed before the base update so that the base pass sees current
            // positions and visibility.
            UpdateHotZones();
            base.Update();
        }

        private void PositionHotZones(RotatedRect bounds)
        {
            // Converts an 8-pixel screen square into diagram units, so the handle size follows the
            // zoom.
            var handleRect = Editor.ScreenToDiagram(new Rect(0d, 0d, 8d, 8d));
            double size = handleRect.Width;
            var boxModel = Editor.Diagram.GetStyle().BoxModel;
            foreach (var zone in ScalingHotZones)
            {
                zone.PlaceAt(bounds, size, boxModel);
            }
        }

        private void SetHotZonesVisible(bool visible)
        {
            foreach (var zone in ScalingHotZones)
            {
                zone.Visible = visible;
            }
        }

        public bool HotZonesSuppressed
        {
            get
            {
                // Editing vector or connector points hides the handles whatever is selected.
                // Otherwise the selection decides.
                if (EditModeHelper.EditVectorPoints(EditMode) || EditModeHelper.EditConnectorPoints(EditMode))
                {
                    return true;
                }
                return SelectionHidesHotZones;
            }
        }

        protected virtual bool SelectionHidesHotZones
        {
            // Overridable so a derived manager can apply its own rule for which selections get no
            // handles.
            get { return SelectionHelper.IsNotScalable(Editor.Selection); }
        }

        public virtual DiagramSelection GetScaledSelection()
        {
            // Wraps the edited object in a one-item selection. The cast throws if the edited
            // object is not a DiagramObject.
            if (ViewInEditMode)
            {
                return new SingleSelection((DiagramObject)Editor.GetEditedObject());
            }
            return Editor.Selection;
        }

        public void UpdateHotZones()
        {
            // While a pending mode is active, the handles are left hidden, as PendingModeChanged
            // set them, and allLocked keeps its old value.
            if (Editor.PendingMode != null)
            {
                return;
            }

            var selection = GetScaledSelection();
            // Handles are hidden when they are suppressed, when the selection is empty, or when
            // the first selected object's container is not the diagram itself. Each of these cases
            // also resets allLocked to true.
            if (HotZonesSuppressed || !selection.Any() || !(selection[0].GetContainer() is Quaratia.DocumentModel.Objects.Diagram))
            {
                SetHotZonesVisible(false);
                allLocked = true;
                return;
            }

            // Positioning happens before the visibility checks, so even an all-connector selection
            // gets placed handles and a fresh allLocked value.
            PositionHotZones(SelectionHelper.GetSelectionBounds(selection));
            allLocked = selection.All(obj => obj.Locked(true, true));
            // A selection made up only of connectors never shows handles, although allLocked keeps
            // the value computed above.
            if (selection.All(obj => obj is Connector))
            {
                SetHotZonesVisible(false);
                return;
            }

            // For several objects, freedom is All unless every object is locked. A single object
            // instead uses its own SizingFreedoms, or None when it is locked. So one locked object
            // among several unlocked ones still leaves every handle usable.
            var freedom = allLocked ? MovementFreedom.None : MovementFreedom.All;
            if (selection.Count == 1)
            {
                var selected = selection[0];
                freedom = !selected.Locked(true, true) ? selected.SizingFreedoms : MovementFreedom.None;
            }

            bool allPanels = selection.All(obj => obj is DynamicPanel);
            foreach (var zone in ScalingHotZones)
            {
                // Each handle compares the selection freedom with its own freedom.
                // IsPanelSelection only changes how the handle is drawn.
                zone.Visible = PositionHelper.CanScale(freedom, zone.Freedom);
                zone.IsRestricted = PositionHelper.IsRestricted(freedom, zone.Freedom);
                zone.IsPanelSelection = allPanels;
            }
        }
        #endregion

        #region Input
        public override void MouseMove(MouseState e)
        {
            // The tooltip follows the drag bounds only while a non-default tool set is active and
            // the editor is resizing or moving.
            if (Editor.ActiveTools != Editor.DefaultTools && (Editor.IsResizing || Editor.IsMoving))
            {
                SizeTooltip.Target = Editor.DragBounds;
                SizeTooltip.Visible = true;
            }
            base.MouseMove(e);
        }

        public override void MouseDown(MouseState e)
        {
            // Hidden on press; Hovered or Resize shows it again once there is something to
            // measure.
            SizeTooltip.Visible = false;
            base.MouseDown(e);
        }

        public override void MouseLeave()
        {
            SizeTooltip.Visible = false;
            base.MouseLeave();
        }

        public override bool KeyDown(AxKeys key)
        {
            // Escape cancels an active drag. Every other key is swallowed during a drag so
            // shortcuts cannot change the document mid-drag.
            if (key == AxKeys.Escape && Editor.IsDragging)
            {
                Editor.CancelDrag();
                return true;
            }
            if (Editor.IsDragging)
            {
                return true;
            }
            return base.KeyDown(key);
        }
        #endregion

        #region Tools
        public LocationSizeTooltip SizeTooltip
        {
            get { return sizeTooltip; }
        }

        /// <summary>
        /// Draws a rounded background filled with the strong-contrast colour at alpha 230, then a
        /// border, then two text runs. The location text sits 10 units in from the left. The size
        /// text starts 15 units past the location label's estimated width. Both start 3 units below
        /// the top. The graphics and label arguments are cast, so passing other types throws
        /// InvalidCastException.
        /// </summary>
        internal static void DrawSizeTooltip(object graphics, Rect bounds, object locationLabel, object sizeLabel)
        {
            var target = (IGraphics)graphics;
            // The shape is built with no radius and then given a 1-unit corner radius explicitly
            // before Build.
            CornerRadius? radius = default(CornerRadius?);
            var background = new RoundedShape(radius, BoxModel.BorderBox);
            background.SetCornerRadius(new CornerRadius(1d));
            background.BoxModel = BoxModel.BorderBox;
            background.SetBounds((RotatedRect)bounds);
            background.Build();

            target.Fill(new SolidBrush(Color.FromAlpha(230, Theme.Current.Palette.StrongContrastUiColor)), background);
            var borderColor = Theme.Current.Palette.GetBorderColor();
            target.Draw(borderColor.WithOpacity(1d), background);

            var font = new UiFont(Services.Theme.UiFontFamily, 9d);
            var textColor = Theme.Current.Palette.GetTextColor();
            var textBrush = textColor.ToBrush();
            var location = (TooltipLabel)locationLabel;
            var size = (TooltipLabel)sizeLabel;
            target.DrawText(location.Text, font, textBrush, new Rect(bounds.X + 10d, bounds.Y + 3d, location.Width, bounds.Height - 4d), TextFormat.Default);
            target.DrawText(size.Text, font, textBrush, new Rect(bounds.X + location.Width + 15d, bounds.Y + 3d, size.Width, bounds.Height - 4d), TextFormat.Default);
        }
        #endregion

        /// <summary>
        /// Snapshot of one object taken when a resize starts, together with the nodes of its
        /// children, so recursive scaling can reach the whole subtree.
        /// </summary>
        [DebuggerDisplay("{Object?.FullFriendlyName ?? \"\"}")]
        public class ScalingNode
        {
            private DiagramObject obj;
            public readonly List<ScalingNode> Children;
            private readonly Rect originalRect;
            private readonly Position pinPosition;
            public readonly List<ScalingNode> PinnedChildren;

            /// <summary>
            /// For a layer, every direct child becomes a node, and the children whose own
            /// PinPosition is not None are also listed in PinnedChildren. For a dynamic panel,
            /// AllPinnedObjects become children but PinnedChildren stays empty. Any other object
            /// has no children. The constructor recurses, so the full subtree is built at once.
            /// </summary>
            public ScalingNode(DiagramObject diagramObject)
            {
                Children = new List<ScalingNode>();
                PinnedChildren = new List<ScalingNode>();
                Object = diagramObject;
                // Captured once here, whereas the Rect property reads the object's current rect on
                // every call.
                originalRect = diagramObject.Rect;

                if (diagramObject is Layer layer)
                {
                    foreach (var child in layer.DiagramObjects)
                    {
                        var node = new ScalingNode(child);
                        Children.Add(node);
                        if (node.PinPosition != Position.None)
                        {
                            PinnedChildren.Add(node);
                        }
                    }
                }
                else if (diagramObject is DynamicPanel panel)
                {
                    foreach (var child in panel.AllPinnedObjects)
                    {
                        Children.Add(new ScalingNode(child));
                    }
                }

                // Computed only when a parent exists, as the rect's position inside the parent
                // rect with a 0.0001 tolerance. Without a parent it keeps the enum's default
                // value.
                if (Object.GetParent() != null)
                {
                    var rect = Object.Rect;
                    pinPosition = rect.PositionIn(Object.GetParent().Rect, 0.0001);
                }
            }

            public DiagramObject Object
            {
                get { return obj; }
                private set { obj = value; }
            }

            public Rect Rect
            {
                get { return Object.Rect; }
            }

            public Rect OriginalRect
            {
                get { return originalRect; }
            }

            public Position PinPosition
            {
                get { return pinPosition; }
            }
        }

        /// <summary>
        /// One resize or rotate handle bound to a fixed Position. Its per-drag state lives partly
        /// here and partly on the manager.
        /// </summary>
        public class HotZone : AbstractHotZone
        {
            protected readonly ScalingToolsManager manager;
            private bool isScaling;
            private bool isRestricted;
            private bool isPanelSelection;
            private readonly Position position;
            /// <summary>
            /// Press location; rotation measures angles from it to the current pointer.
            /// </summary>
            private Point startPoint;
            private ResizingMode mode;
            /// <summary>
            /// The start snapshots are public and are reset by ResetState at both the start and the
            /// end of a drag.
            /// </summary>
            public Rect startBounds;
            public RotatedRect startRotatedBounds;
            public List<Rect> startRects;
            /// <summary>
            /// Set by PlaceAt from a box shrunk by one unit. HandleLocation may nudge it by a
            /// pixel.
            /// </summary>
            private Point handleLocation;

            private bool IsScaling
            {
                get { return isScaling; }
                set { isScaling = value; }
            }

            public HotZone(ScalingToolsManager manager, Position position) : base(manager)
            {
                this.position = position;
                // The handle's movement freedom follows from its position and never changes
                // afterwards.
                Freedom = PositionHelper.ToFreedom(position);
                this.manager = manager;
            }

            protected virtual DiagramSelection Selection
            {
                get { return Editor.Selection; }
            }

            protected IEnumerable<DiagramObject> GetSelectedObjects(bool includeChildren)
            {
                return SelectionHelper.GetObjects(Selection, includeChildren);
            }

            /// <summary>
            /// For a single selected connector that has connector points, in connector edit mode,
            /// the four edge handles are hidden and the corner handles stay visible.
            /// </summary>
            private bool IsHiddenForConnectorPoints()
            {
                var selection = Selection;
                if (selection.Count != 1)
                {
                    return false;
                }
                if (!EditModeHelper.Connector(Editor.EditMode))
                {
                    return false;
                }
                if (selection[0].ConnectorPoints == null || !selection[0].ConnectorPoints.Any())
                {
                    return false;
                }
                return Position == Position.Top || Position == Position.Left || Position == Position.Right || Position == Position.Bottom;
            }

            public bool IsRestricted
            {
                get { return isRestricted; }
                set { isRestricted = value; }
            }

            public bool IsPanelSelection
            {
                get { return isPanelSelection; }
                set { isPanelSelection = value; }
            }

            /// <summary>
            /// True only when the handle is visible and not restricted. BeginResize and Resize ask
            /// this of the handle rotated 90 degrees to decide whether proportional scaling may
            /// apply.
            /// </summary>
            private bool CanScale
            {
                get
                {
                    if (!Visible)
                    {
                        return false;
                    }
                    return !IsRestricted;
                }
            }

            public override bool Visible
            {
                get
                {
                    // Checked before the base flag, so a handle hidden for connector points
                    // reports invisible even when its Visible flag was set to true.
                    if (IsHiddenForConnectorPoints())
                    {
                        return false;
                    }
                    return base.Visible;
                }
            }

            public override bool IsHandle
            {
                get { return true; }
            }

            protected override ScalingMode ScalingMode
            {
                get { return ScalingMode.FixedCenter; }
            }

            public Position Position
            {
                get { return position; }
            }

            /// <summary>
            /// Unchanged unless this is an edge handle during proportional scaling. In that case a
            /// fill flag for the other axis is added: FillHorizontal for CenterVertical,
            /// FillVertical for any other edge.
            /// </summary>
            public Position EffectivePosition
            {
                get
                {
                    if (!IsScaling || !PositionHelper.IsEdge(Position))
                    {
                        return Position;
                    }
                    if (Position == Position.CenterVertical)
                    {
                        return Position | Position.FillHorizontal;
                    }
                    return Position | Position.FillVertical;
                }
            }

            public override CursorType Cursor
            {
                get
                {
                    // Locked selections keep the base cursor. A rotate cursor shows during
                    // rotation, or while idle when Ctrl would allow rotation. Otherwise the resize
                    // cursor matches the handle position turned by the current rotation.
                    if (manager.allLocked)
                    {
                        return base.Cursor;
                    }
                    if (Mode == ResizingMode.Rotating)
                    {
                        return CursorType.Rotate;
                    }
                    if (Mode == ResizingMode.None && CanRotate())
                    {
                        return CursorType.Rotate;
                    }
                    return PositionHelper.Cursor(PositionHelper.Rotate(Position, Rotation));
                }
            }

            public override void Draw(IGraphics graphics)
            {
                // The screen location is rounded to whole pixels, away from zero, and offset by
                // one pixel, which gives a crisp 7 by 7 pixel square.
                var location = Geometry.ToScreen(Bounds.Location, graphics);
                Geometry.DrawHandle(graphics, new Rect(location.Round(0, MidpointRounding.AwayFromZero) + 1d, 7d, 7d), manager.allLocked, IsRestricted, IsPanelSelection);
            }

            private ResizingMode Mode
            {
                get { return mode; }
                set { mode = value; }
            }

            /// <summary>
            /// Rotation needs Ctrl held without Alt. Several selected objects can always rotate, a
            /// single object only if its capabilities allow it, and an empty selection never.
            /// </summary>
            private bool CanRotate()
            {
                var keys = Services.Input.ModifierKeys;
                if (!ModifierKeysHelper.IsControl(keys) || ModifierKeysHelper.IsAlt(keys))
                {
                    return false;
                }
                var objects = GetSelectedObjects(false).ToList();
                if (objects.Count > 1)
                {
                    return true;
                }
                if (objects.Count == 1)
                {
                    return CapabilityHelper.Rotation(objects[0].Capabilities);
                }
                return false;
            }

            /// <summary>
            /// Toggles auto-fit flags inside a tracked GeometryEdit, so each toggle is recorded as
            /// an edit. It always returns true, which consumes the double click even when several
            /// objects are selected.
            /// </summary>
            public override bool DoubleClicked()
            {
                var selection = Selection;
                if (selection.Count != 1)
                {
                    return true;
                }

                var selected = selection[0];
                if (selected is VectorShape shape)
                {
                    var edit = new GeometryEdit(shape);
                    using (Tools.BeginEdit(edit))
                    using (edit.Track(shape, true))
                    {
                        // Checked before the horizontal and vertical cases because an all-freedom
                        // corner handle must toggle both axes. If either axis is not auto-fitting,
                        // both are switched on, and if both are, both are switched off. For
                        // example, width true and height false gives fit = true, so both become
                        // true.
                        if (PositionHelper.All(Freedom))
                        {
                            bool fit = !shape.AutoFitWidth || !shape.AutoFitHeight;
                            shape.AutoFitHeight = fit;
                            shape.AutoFitWidth = fit;
                        }
                        else if (PositionHelper.Horizontal(Freedom))
                        {
                            shape.AutoFitWidth = !shape.AutoFitWidth;
                        }
                        else if (PositionHelper.Vertical(Freedom))
                        {
                            shape.AutoFitHeight = !shape.AutoFitHeight;
                        }
                    }
                }
                else if (selected is SelectionButton button)
                {
                    var edit = new GeometryEdit(button);
                    using (Tools.BeginEdit(edit))
                    using (edit.Track(button, true))
                    {
                        // Buttons only have width fitting, so a vertical handle opens and closes
                        // an edit without changing anything.
                        if (PositionHelper.Horizontal(Freedom))
                        {
                            button.AutoFitWidth = !button.AutoFitWidth;
                        }
                    }
                }
                else if (selected is ImageBox image)
                {
                    var edit = new GeometryEdit(image);
                    using (Tools.BeginEdit(edit))
                    using (edit.Track(image, true))
                    {
                        // Image fit is toggled whichever handle is double-clicked.
                        image.FitToImage = !image.FitToImage;
                    }
                }
                else if (selected is DynamicPanel panel)
                {
                    var edit = new GeometryEdit(panel);
                    using (Tools.BeginEdit(edit))
                    using (edit.Track(panel, true))
                    {
                        panel.FitToContent = !panel.FitToContent;
                    }
                }
                return true;
            }

            public override bool Released()
            {
                // Clears the drag snapshot. Mode returns to None only when no mouse button is
                // still held.
                ResetState();
                if (!Editor.IsMouseDown)
                {
                    Mode = ResizingMode.None;
                }
                return true;
            }

            public override bool Pressed(Point location)
            {
                BeginResize(location, true, false);
                return true;
            }

            /// <summary>
            /// Depth-first pre-order walk, so each parent comes before its descendants. For
            /// example, a layer L holding A and B gives L, A, B.
            /// </summary>
            private List<DiagramObject> Flatten(IEnumerable<ScalingNode> nodes)
            {
                var objects = new List<DiagramObject>();
                foreach (var node in nodes)
                {
                    objects.Add(node.Object);
                    foreach (var child in node.Children)
                    {
                        objects.AddRange(Flatten(new[] { child }));
                    }
                }
                return objects;
            }

            private List<DiagramObject> AffectedObjects
            {
                get { return manager.affectedObjects; }
            }

            private OrderedSet<ScalingNode> Nodes
            {
                get { return manager.scalingNodes; }
            }

            private void ResetState()
            {
                // Besides clearing the shared lists and start snapshots, it turns off the editor's
                // resizing flag and drops the snap session.
                AffectedObjects.Clear();
                Nodes.Clear();
                startBounds = Rect.Empty;
                startRotatedBounds = (RotatedRect)Rect.Empty;
                startRects = null;
                Editor.IsResizing = false;
                Editor.Snapper = null;
            }

            public void BeginResize(Point start, bool allowRotation = true, bool silent = false)
            {
                ResetState();
                // The mode is chosen once, at press time, and stays fixed for the whole drag even
                // if Ctrl is released.
                Mode = allowRotation && CanRotate() ? ResizingMode.Rotating : ResizingMode.Resizing;
                startPoint = start;
                // Proportional scaling needs Shift and a perpendicular handle, found by turning
                // this position 90 degrees, that is visible and not restricted.
                IsScaling = ModifierKeysHelper.IsShift(Services.Input.ModifierKeys) && manager.GetHotZone(PositionHelper.Rotate(Position, 90d)).CanScale;

                bool resizing = Mode == ResizingMode.Resizing;
                if (resizing)
                {
                    if (manager.ViewInEditMode)
                    {
                        // In point edit mode, only the edited object is scaled, whatever is
                        // selected.
                        Nodes.Add(new ScalingNode(Editor.GetEditedObject()));
                    }
                    else
                    {
                        foreach (var node in Selection.Select(obj => new ScalingNode(obj)))
                        {
                            AddNode(node);
                        }
                    }
                    // Every descendant is listed, so locks, invalidation and tooltip bounds cover
                    // the children as well as the top-level objects.
                    AffectedObjects.AddRange(Flatten(Nodes));
                }
                else
                {
                    // Rotation builds no nodes. Vector shapes go to the front of the list, so a
                    // selection A, S, B where S is a shape becomes S, A, B.
                    foreach (var obj in GetSelectedObjects(false))
                    {
                        if (obj is VectorShape shape)
                        {
                            AffectedObjects.Insert(0, shape);
                            continue;
                        }
                        AffectedObjects.Add(obj);
                    }
                }

                var nodeObjects = Nodes.Select(node => node.Object);
                // Nodes are empty while rotating, so rotation takes its start bounds and rects
                // from AffectedObjects instead.
                startBounds = resizing ? SelectionHelper.GetBounds(nodeObjects) : SelectionHelper.GetBounds(AffectedObjects);
                startRotatedBounds = resizing ? SelectionHelper.GetRotatedBounds(nodeObjects) : SelectionHelper.GetRotatedBounds(AffectedObjects);
                startRects = (resizing ? SelectionHelper.GetRects(nodeObjects) : SelectionHelper.GetRects(AffectedObjects)).ToList();
                // A silent start records the snapshot only: no editor resizing flag, no snap
                // session and no snap lines.
                if (silent)
                {
                    return;
                }

                Editor.IsResizing = true;
                Editor.Snapper = new SnapSession();
                using (Editor.Snapper.BeginUpdate())
                {
                    // Hidden objects are excluded from snapping. Snap lines are added only for
                    // resizing, never for rotation.
                    Editor.Snapper.SetExcluded(Editor.GetHiddenObjects());
                    if (Mode != ResizingMode.Rotating)
                    {
                        AddSnapLines();
                    }
                }
            }

            public override bool AcceptsButton(AxMouseButtons button = AxMouseButtons.Left)
            {
                return true;
            }

            /// <summary>
            /// The starting values form an empty range for each axis, so an axis gets snap lines
            /// only when the handle moves that side. A top handle, for example, accepts horizontal
            /// lines from far above down to the fixed bottom edge. A single object at a non-right
            /// angle keeps both ranges empty and gets no lines.
            /// </summary>
            private void AddSnapLines()
            {
                var bounds = startBounds;
                double maxY = -100000d;
                double minY = 100000d;
                double maxX = -100000d;
                double minX = 100000d;
                if (AffectedObjects.Count != 1 || Rotation % 90d == 0d)
                {
                    var rotated = PositionHelper.Rotate(Position, Rotation);
                    if (PositionHelper.IncludesTop(rotated))
                    {
                        minY = -100000d;
                        maxY = bounds.Bottom;
                    }
                    else if (PositionHelper.IncludesBottom(rotated))
                    {
                        minY = bounds.Y;
                        maxY = 100000d;
                    }
                    if (PositionHelper.IncludesLeft(rotated))
                    {
                        minX = -100000d;
                        maxX = bounds.Right;
                    }
                    else if (PositionHelper.IncludesRight(rotated))
                    {
                        minX = bounds.X;
                        maxX = 100000d;
                    }
                }

                // The ranges are computed first, but nothing is added when snapping to objects is
                // off.
                if (!Editor.SnapToObjects)
                {
                    return;
                }

                using (Editor.Snapper.BeginUpdate())
                {
                    foreach (var obj in Editor.DiagramObjects.Where(obj => obj.SnapToThis && obj.IsShownOnCanvas()))
                    {
                        // Objects being dragged and all connectors are skipped, so nothing snaps
                        // to itself or to connector bounds.
                        if (AffectedObjects.Contains(obj) || obj is Connector)
                        {
                            continue;
                        }
                        if (maxY > minY)
                        {
                            Editor.Snapper.AddHorizontalLines(obj.BoundingRect + obj.GetOffset(null), false, true, minY, maxY);
                        }
                        if (maxX > minX)
                        {
                            Editor.Snapper.AddVerticalLines(obj.BoundingRect + obj.GetOffset(null), false, true, minX, maxX);
                        }
                    }
                }
            }

            public override void Drag(double dx, double dy, Point location)
            {
                // Mouse drags never include locked objects. Holding Shift requests
                // aspect-preserving scaling on every step.
                Resize(dx, dy, location, false, ModifierKeysHelper.IsShift(Services.Input.ModifierKeys), Orientation.None, false);
            }

            private GeometryEdit Edit
            {
                // Cast of the current edit. It is null when no edit is active and throws if the
                // current edit is not a GeometryEdit.
                get { return (GeometryEdit)Tools.CurrentEdit; }
            }

            public void Resize(double dx, double dy, Point location, bool includeLocked, bool keepAspectRatio = false, Orientation orientation = Orientation.None, bool skipGeometryNotification = false)
            {
                // A single empty layer has nothing to scale, so the step returns before touching
                // the edit, the tooltip or invalidation.
                if (AffectedObjects.Count == 1 && AffectedObjects[0] is Layer singleLayer && singleLayer.DiagramObjects.Count() == 0)
                {
                    return;
                }

                using (manager.Client.SuspendUpdates(true, null))
                {
                    // The first drag step creates the edit over AffectedObjects, and later steps
                    // reuse it. Start rects and rotations read from it therefore always refer to
                    // the state at press time.
                    if (!Tools.HasEdit)
                    {
                        Tools.CurrentEdit = new GeometryEdit(AffectedObjects);
                    }

                    if (Mode == ResizingMode.Rotating)
                    {
                        if (AffectedObjects.Count == 1)
                        {
                            RotateSingle(AffectedObjects[0], new Point(dx, dy));
                        }
                        else
                        {
                            var center = startBounds.Center;
                            // The sweep angle is the difference, in degrees, between the
                            // directions from the group centre to the press point and to the
                            // current point. It is then snapped: a sweep of 47 degrees is 2 away
                            // from 45, so it becomes 45.
                            double angle = SnapAngle(center.AngleTo(startPoint + new Point(dx, dy)) - center.AngleTo(startPoint));
                            double radians = MathUtil.DegreesToRadians(angle);
                            var rotation = Point.CreateRotation(center, Math.Sin(radians), Math.Cos(radians));
                            foreach (var obj in AffectedObjects)
                            {
                                using (Edit.Track(obj, false))
                                {
                                    if (obj is Connector connector)
                                    {
                                        RotateConnector(connector, rotation);
                                        continue;
                                    }
                                    RotateObject(obj, rotation, angle);
                                }
                            }
                            // Committed once, after every object has been rotated.
                            Edit.Commit();
                        }
                    }
                    else
                    {
                        // Recomputed on every step, so pressing or releasing Shift mid-drag
                        // switches proportional scaling on or off.
                        IsScaling = keepAspectRatio && manager.GetHotZone(PositionHelper.Rotate(Position, 90d)).CanScale;
                        if (AffectedObjects.Count == 1)
                        {
                            var obj = AffectedObjects[0];
                            // A locked object is changed only when locked objects are included and
                            // it is not a background object, the same rule ApplyRect uses.
                            if (!obj.IsLocked || (includeLocked && !obj.IsBackground))
                            {
                                // For a restricted or all-freedom handle, the restriction is
                                // lifted and any movement turns auto-fit off. The handles are then
                                // recomputed, so IsRestricted comes back from the object's new
                                // freedoms.
                                if (IsRestricted || PositionHelper.All(Freedom))
                                {
                                    IsRestricted = false;
                                    UpdateAutoFit(dx, dy, obj, false, false);
                                    manager.UpdateHotZones();
                                }

                                // Rotation comes back as NaN except for line shapes, whose
                                // rotation follows the dragged end and is applied after the rect.
                                var rect = GetResizedRect(obj, new Point(dx, dy), out double rotation);
                                using (Edit.Track(obj, true))
                                {
                                    ApplyRect(AffectedObjects[0], rect, dx, dy, includeLocked);
                                }
                                if (!double.IsNaN(rotation))
                                {
                                    AffectedObjects[0].SetRotation(rotation, rotation);
                                }
                            }
                        }
                        else
                        {
                            // The container frame is the start bounds, shifted back by the tool
                            // offset unless in point edit mode.
                            var containerRect = manager.ViewInEditMode ? startBounds : startBounds - Tools.Offset;
                            // Clamps the delta so a side cannot be pushed past the opposite side.
                            // With a rotated width of 100, a left handle dragged 130 to the right
                            // is limited to 100, and a right handle dragged 130 to the left is
                            // limited to -100.
                            dx = PositionHelper.IncludesLeft(Position) ? Math.Min(dx, startRotatedBounds.Width) : Math.Max(dx, -startRotatedBounds.Width);
                            dy = PositionHelper.IncludesTop(Position) ? Math.Min(dy, startRotatedBounds.Height) : Math.Max(dy, -startRotatedBounds.Height);
                            foreach (var node in Nodes)
                            {
                                // Each top-level node is scaled with the handle's freedom.
                                // Children are reached through recursion inside ScaleNode.
                                ScaleNode(node, includeLocked, containerRect, dx, dy, orientation, false, Freedom, null, null);
                            }
                            Edit.Commit();
                        }
                    }
                }

                var tooltip = manager.SizeTooltip;
                // The tooltip is moved to the union of the new bounds and shown on every step.
                var bounds = SelectionHelper.GetBounds(AffectedObjects);
                tooltip.ShownRect = bounds;
                tooltip.Anchor = bounds;
                manager.SizeTooltip.Visible = true;
                if (!skipGeometryNotification)
                {
                    Editor.NotifyGeometryChanged(AffectedObjects, GeometryEditType.Resize);
                }
                // The old rects and the new object areas are both invalidated, so nothing is left
                // drawn where objects used to be.
                Editor.InvalidateRects(startRects, null);
                if (manager.ViewInEditMode)
                {
                    Editor.InvalidateEditedObject(null);
                }
                Editor.InvalidateObjects(AffectedObjects, null);
                Editor.Refresh();
                base.Drag(dx, dy, location);
            }

            /// <summary>
            /// Scales one node and then its subtree. Child calls pass the parent's start rect at
            /// the origin as the container, a delta rebuilt from the parent's size change, pin
            /// information, and, under a layer, the location to offset them by.
            /// </summary>
            private void ScaleNode(ScalingNode node, bool includeLocked, Rect containerRect, double dx, double dy, Orientation orientation, bool isChild, MovementFreedom freedom, IxEvaluator.PinInfo pinInfo = null, Point? offset = null)
            {
                // Restores IsScaling once this node and its subtree are done, because a stretched
                // pin below turns proportional scaling off only for its own branch.
                using (RestoreScalingOnDispose())
                {
                    var obj = node.Object;
                    // The lock check passes whether this node is a top-level one. Locked nodes
                    // skip their whole subtree unless locked objects are included and the object
                    // is not a background one.
                    if (obj.Locked(true, Nodes.Contains(node)) && !(includeLocked && !obj.IsBackground))
                    {
                        return;
                    }

                    // Layer children, which receive an offset, scale from their initial rect and
                    // bounds. All others scale from the start values.
                    var startRect = offset.HasValue ? Edit.GetInitialRect(obj) : Edit.GetStartRect(obj);
                    var startObjectBounds = offset.HasValue ? Edit.GetInitialBounds(obj) : Edit.GetStartBounds(obj);
                    bool isLayer = obj is Layer;
                    // A child keeps auto-fit on an axis it holds fixed. Top-level objects never
                    // keep it.
                    UpdateAutoFit(dx, dy, obj, isChild && obj.FixedWidth, isChild && obj.FixedHeight);
                    IsScaling = IsScaling && (pinInfo == null || !pinInfo.IsStretched());
                    var newRect = IxEvaluator.ScaleRect(obj, startRect, startObjectBounds, new Point(dx, dy), containerRect, Position, freedom, IsScaling, orientation, pinInfo);
                    if (offset.HasValue)
                    {
                        // Layer children are computed in the layer's local frame and shifted by
                        // the layer's computed location.
                        newRect.Location = newRect.Location + offset.Value;
                    }

                    // A non-layer object gets its new rect directly. Its children, which are a
                    // panel's pinned objects, are then scaled in the object's local frame with
                    // full freedom and no offset.
                    if (!isLayer)
                    {
                        using (Edit.Track(obj, false))
                        {
                            ApplyRect(obj, newRect, dx, dy, includeLocked);
                        }
                        if (!node.Children.Any())
                        {
                            return;
                        }
                        foreach (var child in node.Children)
                        {
                            var childObject = child.Object;
                            var sizeChange = startRect.Size - newRect.Size;
                            // The size change is start minus new, so growth is negative. If the
                            // start width is 100 and the new width is 140, a left handle gets
                            // min(-40, 100) = -40 and a right handle gets max(40, -100) = 40,
                            // matching the sign each side uses.
                            dx = PositionHelper.IncludesLeft(Position) ? Math.Min(sizeChange.Width, startRect.Width) : Math.Max(-sizeChange.Width, -startRect.Width);
                            dy = PositionHelper.IncludesTop(Position) ? Math.Min(sizeChange.Height, startRect.Height) : Math.Max(-sizeChange.Height, -startRect.Height);
                            var childPin = GetPinInfo(childObject, startRect.AtOrigin, newRect.AtOrigin);
                            ScaleNode(child, includeLocked, startRect.AtOrigin, dx, dy, orientation, true, MovementFreedom.All, childPin, null);
                        }
                        return;
                    }

                    // A layer's rect is never set directly here; only its children are moved and
                    // resized.
                    if (node.Children.Any())
                    {
                        var sizeChange = startRect.Size - newRect.Size;
                        double childDx = PositionHelper.IncludesLeft(Position) ? Math.Min(sizeChange.Width, startRect.Width) : Math.Max(-sizeChange.Width, -startRect.Width);
                        double childDy = PositionHelper.IncludesTop(Position) ? Math.Min(sizeChange.Height, startRect.Height) : Math.Max(-sizeChange.Height, -startRect.Height);
                        // Union of the pinned children's scaled rects inside the layer's new local
                        // frame.
                        var childrenRect = GetChildrenRect(startRect.AtOrigin, newRect.AtOrigin, node.PinnedChildren, childDx, childDy, freedom, orientation);
                        var childLocation = newRect.Location;
                        // When the layer itself is pinned and its pinned children no longer fill
                        // the new size, pinning is applied to that union. The children's location
                        // is then replaced only on the pinned axes whose size differs by more than
                        // 1e-05.
                        if (pinInfo != null && pinInfo.HasPin() && childrenRect.Size != newRect.Size)
                        {
                            var pinnedRect = IxEvaluator.ApplyPinning(pinInfo, startObjectBounds, childrenRect.Offset(childLocation), Position);
                            var pinnedLocation = pinnedRect.Location + (offset ?? Point.Zero);
                            if (pinInfo.PinHorizontal != HorizontalPin.None && !MathUtil.AreClose(childrenRect.Width, newRect.Width, 1e-05))
                            {
                                childLocation.X = pinnedLocation.X;
                            }
                            if (pinInfo.PinVertical != VerticalPin.None && !MathUtil.AreClose(childrenRect.Height, newRect.Height, 1e-05))
                            {
                                childLocation.Y = pinnedLocation.Y;
                            }
                        }

                        // Pinned children are scaled against the layer's new rect. The remaining
                        // children are scaled against the union of the pinned ones, and both
                        // groups get the same location offset.
                        foreach (var pinned in node.PinnedChildren)
                        {
                            var pinnedInfo = GetPinInfo(pinned.Object, startRect.AtOrigin, newRect.AtOrigin);
                            ScaleNode(pinned, includeLocked, startRect.AtOrigin, childDx, childDy, orientation, true, freedom, pinnedInfo, childLocation);
                        }
                        foreach (var child in node.Children.Except(node.PinnedChildren))
                        {
                            var childInfo = GetPinInfo(child.Object, startRect.AtOrigin, childrenRect.AtOrigin);
                            ScaleNode(child, includeLocked, startRect.AtOrigin, childDx, childDy, orientation, true, freedom, childInfo, childLocation);
                        }
                    }
                }
            }

            /// <summary>
            /// Captures IsScaling now and writes it back when the returned object is disposed.
            /// </summary>
            private IDisposable RestoreScalingOnDispose()
            {
                bool wasScaling = IsScaling;
                return new DisposableAction(() => IsScaling = wasScaling, null);
            }

            /// <summary>
            /// Scales each child from its initial rect and bounds, keeping the aspect ratio only
            /// when proportional scaling is on and the child is not stretched by its pins, then
            /// returns their union.
            /// </summary>
            private Rect GetChildrenRect(Rect oldRect, Rect newRect, List<ScalingNode> children, double dx, double dy, MovementFreedom freedom, Orientation orientation)
            {
                var rects = new List<Rect>();
                foreach (var child in children)
                {
                    var obj = child.Object;
                    var pinInfo = GetPinInfo(obj, oldRect, newRect);
                    bool keepAspectRatio = IsScaling && (pinInfo == null || !pinInfo.IsStretched());
                    var rect = IxEvaluator.ScaleRect(obj, Edit.GetInitialRect(obj), Edit.GetInitialBounds(obj), new Point(dx, dy), oldRect, Position, freedom, keepAspectRatio, orientation, pinInfo);
                    rects.Add(rect);
                }
                return Geometry.Union(rects, true);
            }

            /// <summary>
            /// An axis the object cannot resize counts as fixed, whatever its FixedWidth or
            /// FixedHeight flag says.
            /// </summary>
            private static IxEvaluator.PinInfo GetPinInfo(object diagramObject, Rect oldRect, Rect newRect)
            {
                var obj = (DiagramObject)diagramObject;
                bool fixedWidth = CapabilityHelper.CanResizeWidth(obj.Capabilities) ? obj.FixedWidth : true;
                bool fixedHeight = CapabilityHelper.CanResizeHeight(obj.Capabilities) ? obj.FixedHeight : true;
                return new IxEvaluator.PinInfo(obj.PinHorizontal, obj.PinVertical, fixedWidth, fixedHeight, oldRect, newRect);
            }

            /// <summary>
            /// Can only switch auto-fit flags off, since each assignment runs only when the flag is
            /// already on. Any movement above 1e-05 along an axis the handle moves clears that
            /// flag. Images and panels keep fitting only if both axes stayed still or are held
            /// fixed.
            /// </summary>
            private void UpdateAutoFit(double dx, double dy, DiagramObject obj, bool keepWidth, bool keepHeight)
            {
                if (obj is VectorShape shape)
                {
                    if (PositionHelper.Horizontal(Freedom) && shape.AutoFitWidth && !keepWidth)
                    {
                        shape.AutoFitWidth = MathUtil.IsZero(dx, 1e-05);
                    }
                    if (PositionHelper.Vertical(Freedom) && shape.AutoFitHeight && !keepHeight)
                    {
                        shape.AutoFitHeight = MathUtil.IsZero(dy, 1e-05);
                    }
                }

                if (obj is SelectionButton button && PositionHelper.Horizontal(Freedom) && button.AutoFitWidth)
                {
                    button.AutoFitWidth = MathUtil.IsZero(dx, 1e-05);
                }

                if (obj is ImageBox image && image.FitToImage)
                {
                    image.FitToImage = (MathUtil.IsZero(dx, 1e-05) || keepWidth) && (MathUtil.IsZero(dy, 1e-05) || keepHeight);
                }

                if (obj is DynamicPanel panel && panel.FitToContent)
                {
                    panel.FitToContent = (MathUtil.IsZero(dx, 1e-05) || keepWidth) && (MathUtil.IsZero(dy, 1e-05) || keepHeight);
                }
            }

            private void RotateSingle(DiagramObject obj, Point delta)
            {
                // Locked objects are never rotated, even when locked objects are included for
                // resizing.
                if (obj.IsLocked)
                {
                    return;
                }

                var rect = obj.Rect;
                var center = rect.Center + Tools.Offset;
                double startRotation = Edit.GetStartRotation(obj);
                // Snapping applies to the absolute rotation, not to the sweep. With a start of 10
                // degrees and a sweep of 33, the total 43 snaps to 45, so the change is 35.
                double change = SnapAngle(startRotation + center.AngleTo(startPoint + delta) - center.AngleTo(startPoint)) - startRotation;
                using (Edit.Track(obj, true))
                {
                    // The result is rounded to whole degrees and normalised before it is set.
                    obj.SetRotation(MathUtil.NormalizeAngle(Math.Round(startRotation + change, 0, MidpointRounding.AwayFromZero)), 0d);
                }
                Editor.InvalidateObject(obj, null);
            }

            /// <summary>
            /// Turns the object by the group sweep and moves its location by the displacement its
            /// centre undergoes under the group rotation, so it orbits the group centre.
            /// </summary>
            private void RotateObject(DiagramObject obj, RotationMatrix rotation, double angle)
            {
                if (obj.IsLocked)
                {
                    return;
                }

                var rect = Edit.GetStartRect(obj);
                double startRotation = Edit.GetStartRotation(obj);
                var center = rect.Center + Tools.Offset;
                var location = rect.Location + (rotation * center - center);
                obj.SetRotation(MathUtil.NormalizeAngle(Math.Round(startRotation + angle, 0, MidpointRounding.AwayFromZero)), 0d);
                obj.MoveTo(location, false, true);
                Editor.InvalidateObject(obj, null);
            }

            /// <summary>
            /// Only free connector ends are rotated about the group centre. An end attached to an
            /// object is left for the connector's own routing.
            /// </summary>
            private void RotateConnector(Connector connector, RotationMatrix rotation)
            {
                if (connector.EndObj == null)
                {
                    var offset = Tools.Offset;
                    var end = rotation * (Edit.GetStartEndPoint(connector) + offset);
                    connector.EndPoint = end - offset;
                }
                if (connector.StartObj == null)
                {
                    var offset = Tools.Offset;
                    var start = rotation * (Edit.GetStartStartPoint(connector) + offset);
                    connector.StartPoint = start - offset;
                }
            }

            /// <summary>
            /// Finds the nearest multiple of 15, rounding halves away from zero. It snaps when
            /// within 5 degrees or when Shift is held. For example, 58 snaps to 60, while 52 stays
            /// 52 because it is 7 from 45, unless Shift is held.
            /// </summary>
            private static double SnapAngle(double angle)
            {
                double remainder = angle - Math.Round(angle / 15d, 0, MidpointRounding.AwayFromZero) * 15d;
                if (ModifierKeysHelper.IsShift(Services.Input.ModifierKeys) || Math.Abs(remainder) <= 5d)
                {
                    return angle - remainder;
                }
                return angle;
            }

            /// <summary>
            /// Line shapes go through GetLineBox, which also yields their new rotation. Other
            /// objects turn the delta into the object's own frame, constrain it to the handle
            /// freedom, orient it to the opposite anchor, and optionally keep the aspect ratio.
            /// They then resize the rotated start box around that anchor, with whole-unit sizes and
            /// no smaller than the object's minimum size.
            /// </summary>
            private Rect GetResizedRect(DiagramObject obj, Point delta, out double rotation)
            {
                var startRect = Edit.GetStartRect(obj);
                if (obj is VectorShape shape && PositionHelper.IsLine(shape.Shape))
                {
                    var startBox = new RotatedBox(startRect, Edit.GetStartRotation(obj));
                    var lineBox = GetLineBox(shape, startBox, Position, delta);
                    rotation = lineBox.Rotation;
                    return lineBox.GetRect();
                }

                double objectRotation = obj.Rotation;
                var anchor = PositionHelper.Opposite(Position);
                var change = Geometry.Rotate(delta, -objectRotation);
                change.Constrain(Freedom);
                change.OrientTo(anchor);
                if (IsScaling)
                {
                    change.KeepAspectRatio(startRect, Freedom, Orientation.None);
                }

                var box = new RotatedBox(startRect, objectRotation);
                rotation = double.NaN;
                var size = change.ToSize();
                return box.Resize(size.Round(0, MidpointRounding.AwayFromZero), anchor, obj.GetMinimumSize()).ToRect();
            }

            /// <summary>
            /// The opposite point stays fixed and the dragged point moves by the delta, with its
            /// angle snapped relative to the anchor. Start and end are ordered by whether the
            /// anchor is on the left or top. Thickness is the border width minus one, never below
            /// 0, signed by the line direction, so a border of 3 gives 2. The parameters are cast,
            /// so other types throw.
            /// </summary>
            internal static RotatedBox GetLineBox(object shape, object startBox, Position position, Point delta)
            {
                var anchorPosition = PositionHelper.Opposite(position);
                double borderOffset = Math.Max(((DiagramObject)shape).BorderWidth - 1d, 0d);
                bool isVertical = ((VectorShape)shape).Shape == Shape.VerticalLine;
                var anchor = ((RotatedBox)startBox)[anchorPosition];
                var moved = ((RotatedBox)startBox)[position] + delta;
                LineSnapping.SnapAngle(ref moved, anchor, false);

                Point start;
                Point end;
                if (PositionHelper.Left(anchorPosition) || PositionHelper.Top(anchorPosition))
                {
                    start = anchor;
                    end = moved;
                }
                else
                {
                    start = moved;
                    end = anchor;
                }

                var direction = start - end;
                double thickness = direction.Sign() * borderOffset;
                return RotatedBox.FromLine(start, end, thickness, 1, 0d, 0d, isVertical);
            }

            private void ApplyRect(DiagramObject obj, Rect rect, double dx, double dy, bool includeLocked)
            {
                // Same lock rule as the single-object path in Resize, so locked objects inside a
                // group are skipped unless included.
                if (obj.IsLocked && (!includeLocked || obj.IsBackground))
                {
                    return;
                }

                // A connector ignores the computed rect. Its points are scaled relative to the
                // whole selection's start bounds, with proportional scaling forcing full freedom
                // and an aspect-corrected delta.
                if (obj is Connector connector)
                {
                    connector.PrepareResize();
                    var bounds = startBounds;
                    var delta = new Point(dx, dy);
                    var freedom = Freedom;
                    if (IsScaling)
                    {
                        freedom = MovementFreedom.All;
                        delta.KeepAspectRatio(bounds, freedom, PositionHelper.ToOrientation(Position));
                    }
                    var newBounds = IxEvaluator.ScaleRect(bounds, Edit.GetStartRect(obj), delta, Position, IsScaling ? MovementFreedom.All : freedom, out _, false);
                    connector.ScalePoints(connector, bounds, delta, freedom, newBounds, Position);
                }
                else
                {
                    obj.SetRect(rect, false);
                }

                // In point edit mode, Resize invalidates the edited object instead, so per-object
                // invalidation is skipped here.
                if (!manager.ViewInEditMode)
                {
                    Editor.InvalidateObject(obj, null);
                }
            }

            public override void Moved(double dx, double dy)
            {
                // A completed drag ends the resize, records undo and applies the edit before the
                // base handling.
                EndResize(true, true, false);
                base.Moved(dx, dy);
            }

            public void EndResize(bool recordUndo = true, bool apply = true, bool silent = false)
            {
                // A null using resource is allowed in C#, so a silent end simply runs without
                // suspending updates.
                using (silent ? null : manager.Client.SuspendUpdates(true, null))
                {
                    FinishResize(silent);
                    if (apply)
                    {
                        // Applying is optional, but the current edit is always cleared, so the
                        // next drag starts a fresh GeometryEdit.
                        Tools.ApplyEdit(Edit, recordUndo);
                    }
                    Tools.CurrentEdit = null;
                }
            }

            /// <summary>
            /// Invalidation must run before ResetState, because ResetState nulls startRects and
            /// clears AffectedObjects.
            /// </summary>
            private void FinishResize(bool silent = false)
            {
                var edit = Edit;
                if (edit != null)
                {
                    edit.Commit();
                }

                using (silent ? null : manager.Client.SuspendUpdates(true, null))
                {
                    Mode = ResizingMode.None;
                    if (!silent)
                    {
                        Editor.ClearSnapLines();
                    }
                    // Adds the bounds of any dragged connectors to the old rects; Union drops the
                    // duplicates.
                    var rects = startRects.Concat(new[] { SelectionHelper.GetBounds(AffectedObjects.OfType<Connector>()) });
                    Editor.InvalidateRects(startRects.Union(rects).ToList(), null);
                    ResetState();
                    // Handles are recomputed from the final geometry and the tooltip is hidden.
                    manager.UpdateHotZones();
                    manager.SizeTooltip.Visible = false;
                }
            }

            public virtual void EndScaling(bool silent = false)
            {
                // Handles are placed on the new bounds before FinishResize clears AffectedObjects.
                manager.PositionHotZones(SelectionHelper.GetRotatedBounds(AffectedObjects));
                FinishResize(silent);
            }

            public void PlaceAt(RotatedRect bounds, double size, BoxModel boxModel)
            {
                // One screen pixel in diagram units, for example 0.5 at zoom 2. The box is shrunk
                // by that amount before the handle point for this position is picked.
                double pixel = 1d / Editor.Zoom;
                var location = new RotatedBox(bounds.GetRect() - new Size(pixel, pixel), Geometry.Interpolate(bounds.TopLeft(), bounds.BottomRight() - pixel, 0.5), bounds.Rotation)[Position];
                // Edge handles round their cross-axis coordinate up, so they sit on whole units
                // along the edge.
                if (Position == Position.Left || Position == Position.Right)
                {
                    location.Y = Math.Ceiling(location.Y);
                }
                if (Position == Position.Top || Position == Position.Bottom)
                {
                    location.X = Math.Ceiling(location.X);
                }
                SetBounds(location.ToRect(size, Position.Center));
                // The stored handle location comes from a box shrunk by one whole unit rather than
                // by one pixel.
                bounds = new RotatedBox(bounds.GetRect() - Size.Unit, Geometry.Interpolate(bounds.TopLeft(), bounds.BottomRight() - 1d, 0.5), bounds.Rotation);
                handleLocation = bounds[Position];
            }

            public override Point HandleLocation
            {
                get
                {
                    var location = handleLocation;
                    // Without a box model that needs pixel offsets, the stored location is
                    // returned unchanged.
                    if (!PositionHelper.NeedsPixelOffset(Editor.Diagram.GetStyle().BoxModel))
                    {
                        return location;
                    }

                    var objects = GetSelectedObjects(false).ToList();
                    if (objects.Count == 0)
                    {
                        return location;
                    }

                    var first = objects[0];
                    bool multiple = !(objects.Count == 1);
                    // Several objects count as axis-aligned. A single object counts only within
                    // 1e-05 of 0, 90, 180, 270 or 360 degrees; any other angle gets no offset.
                    bool rightAngle = multiple
                        || MathUtil.IsZero(first.Rotation, 1e-05)
                        || MathUtil.AreClose(first.Rotation, 90d, 1e-05)
                        || MathUtil.AreClose(first.Rotation, 180d, 1e-05)
                        || MathUtil.AreClose(first.Rotation, 270d, 1e-05)
                        || MathUtil.AreClose(first.Rotation, 360d, 1e-05);
                    if (!rightAngle)
                    {
                        return location;
                    }

                    // For a single object, the handle position is turned by its rotation first, so
                    // the offset goes to the side the handle actually sits on. Bottom and right
                    // sides move one unit outward.
                    var position = multiple ? Position : PositionHelper.Rotate(Position, first.Rotation);
                    if (PositionHelper.IncludesBottom(position))
                    {
                        location.Y = location.Y + 1d;
                    }
                    if (PositionHelper.IncludesRight(position))
                    {
                        location.X = location.X + 1d;
                    }
                    return location;
                }
            }

            public override bool Hovered()
            {
                // A hidden handle still reports the hover as handled but shows no tooltip.
                if (!Visible)
                {
                    return true;
                }

                if (manager.ViewInEditMode)
                {
                    // In point edit mode, the tooltip is laid out at the edited geometry's bounds
                    // but reports those bounds shifted by the tool offset.
                    var rect = Editor.GetEditedGeometry().GetBounds();
                    manager.SizeTooltip.Anchor = rect;
                    manager.SizeTooltip.ShownRect = rect.Offset(Tools.Offset);
                }
                else
                {
                    var rect = Selection.GetBounds();
                    manager.SizeTooltip.ShownRect = rect;
                    manager.SizeTooltip.Anchor = rect;
                }
                manager.SizeTooltip.Visible = true;
                return true;
            }

            public override bool MouseLeft()
            {
                manager.SizeTooltip.Visible = false;
                return true;
            }

            private void AddNode(ScalingNode node)
            {
                Nodes.Add(node);
            }

            private enum ResizingMode
            {
                None = 0,
                Resizing = 1,
                Rotating = 2,
            }
        }

        /// <summary>
        /// Tooltip that shows location and size. It is visible only when both its own flag and the
        /// editor's location and size setting are on.
        /// </summary>
        public class LocationSizeTooltip : TooltipTool
        {
            public LocationSizeTooltip(RectToolsManager manager) : base(manager)
            {
            }

            public override bool Visible
            {
                get
                {
                    if (!base.Visible)
                    {
                        return false;
                    }
                    return Tools.Editor.ShowLocSizeTooltip;
                }
            }

            /// <summary>
            /// Write-only shortcut that sets both the reported rect and the placement anchor.
            /// </summary>
            public Rect Target
            {
                set
                {
                    ShownRect = value;
                    Anchor = value;
                }
            }

            protected override ScalingMode ScalingMode
            {
                get { return ScalingMode.FixedSize; }
            }

            /// <summary>
            /// Placed 15 right of and 37 above the target's bottom-right corner, both divided by
            /// zoom, but never above the target's top. At zoom 1, with the corner at (200,100) and
            /// the top at 80, the tooltip lands at (215,80). Its width is the two label widths plus
            /// 20.
            /// </summary>
            public Rect Anchor
            {
                set
                {
                    var offset = new Point(15d, -37d) / Editor.Zoom;
                    var location = value.BottomRight + offset;
                    location.Y = MathUtil.Max(value.Top, location.Y);
                    SetBounds(new Rect(location, LocationLabel.Width + SizeLabel.Width + 20d, 37d));
                }
            }

            protected override void Draw(IGraphics graphics, Rect bounds)
            {
                DrawSizeTooltip(graphics, bounds, LocationLabel, SizeLabel);
            }
        }

        /// <summary>
        /// Text plus an estimated width of 8 units per character of the longest line, minus one
        /// character. For example, "W: 120" has 6 characters, so the width is 40.
        /// </summary>
        public class TooltipLabel
        {
            public string Text;
            public double Width;

            public TooltipLabel()
            {
                Set("");
            }

            public void Set(string label)
            {
                Text = label;
                string[] lines = Text.Split(new[] { '\n' }, StringSplitOptions.None);
                int longest = lines.Max(t => t.Length);
                Width = (longest - 1) * 8;
            }
        }
    }
}
