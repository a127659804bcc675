/*
 * Shows resize handles around the current selection and a location and size tooltip, and turns
 * handle drags into resize or rotate edits. The Editor setter subscribes to selection, view,
 * project-update and mouse-capture events. Those events hide the tooltip and call UpdateZones,
 * which places each ResizingZone and sets its visibility, auto-fit and lock state. A drag on a
 * handle runs StartDragging (snapshot rectangles, capture the mouse, build snap guides), then
 * repeated DoDrag calls that change geometry inside a GeometryEdit under a client lock, then
 * EndDragging or AbortDragging through FinishDragging. The handles share the outer layer's
 * ActiveDiagramObjects list, its _allLocked flag and its tooltip.
 */
using Quaratia.Constants;
using Quaratia.DocumentModel.Geometries;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.VectorShapeProperties;
using Quaratia.DocumentModel.Operations;
using Quaratia.DocumentModel.Operations.DocumentModelOperations;
using Quaratia.Platform;
using Quaratia.Shared;
using Gdi.Font;
using Redo;
using System;
using System.Collections.Generic;
using System.Linq;
using AxColor = global::XrKJ.WrKo;
using Size = global::Geometry.Size2D;
using AxFont = global::orKY.DrKi;
using AxMouseEventArgs = global::K7T.C7v;
using AxBrush = global::PrKP.xrK4;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan.Core.BuildEditorActivatedByDefault
{
    /// <summary>
    /// Editor layer that owns the resizing hot zones and the size tooltip; its nested ResizingZone
    /// instances reach back into it for the shared object list, lock flag and tooltip.
    /// </summary>
    public class SelectionEditor : EditorLayer
    {
        /// <summary>
        /// True when no handle applies (point editing, empty selection, or first object not
        /// directly on a page) or when every selected object is locked; handles read it to pick the
        /// cursor and the locked look when rendering.
        /// </summary>
        private bool _allLocked;
        /// <summary>
        /// Objects the current handle drag acts on: filled by ResizingZone.StartDragging and
        /// emptied by ClearRectangles, so it only holds items during a drag; layers are never added
        /// here.
        /// </summary>
        public readonly List<DiagramObject> ActiveDiagramObjects;
        private readonly SizeTooltip _resizeTooltip;

        /// <summary>
        /// Filters HotZones on every access, so it reflects whichever resizing zones the layer
        /// currently holds.
        /// </summary>
        private IEnumerable<ResizingZone> ResizingZones
        {
            get { return HotZones.OfType<ResizingZone>(); }
        }

        /// <summary>
        /// Returns the first handle at the given position, or null when none matches; DoDrag uses
        /// it to look up the neighbouring handle rotated by 90 degrees.
        /// </summary>
        public ResizingZone GetResizingZone(Position position)
        {
            return ResizingZones.FirstOrDefault(zone => zone.Position == position);
        }

        public override DiagramEditor Editor
        {
            get { return base.Editor; }
            // The old editor is unhooked before the base value changes and the new one hooked
            // afterwards; without the first block the previous editor would keep calling this
            // layer, and setting the same editor twice would double every handler.
            set
            {
                if (Editor != null)
                {
                    Editor.SelectionChanged -= new EventHandler(OnSelectionChanged);
                    Editor.ViewChanged -= new EventHandler(OnRefreshNeeded);
                    // This subscription goes through Client rather than the editor, so it is
                    // removed and re-added alongside the editor's events each time the editor
                    // changes.
                    Client.GetProject().UpdateEditors.Info.Changed -= new EventHandler(OnRefreshNeeded);
                    Editor.MouseCaptureChanged -= new EventHandler(OnMouseCaptureChanged);
                }

                base.Editor = value;

                if (Editor != null)
                {
                    Editor.SelectionChanged += new EventHandler(OnSelectionChanged);
                    Editor.ViewChanged += new EventHandler(OnRefreshNeeded);
                    Client.GetProject().UpdateEditors.Info.Changed += new EventHandler(OnRefreshNeeded);
                    Editor.MouseCaptureChanged += new EventHandler(OnMouseCaptureChanged);
                }
            }
        }

        /// <summary>
        /// When true, handles act on the object returned by GetOriginalObjectForEditing instead of
        /// on the editor selection.
        /// </summary>
        internal bool IsEditingComponentInstance
        {
            get { return Editor.IsEditingInstanceOfComponent(); }
        }

        /// <summary>
        /// Releasing the capture refreshes the handles; taking it, as StartDragging does, hides
        /// every handle. This pairs with UpdateZones, which does nothing while a capture is set.
        /// </summary>
        private void OnMouseCaptureChanged(object sender, EventArgs e)
        {
            if (Editor.GetMouseCapture() == null)
                OnRefreshNeeded(sender, e);
            else
                SetZonesVisible(false);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            OnRefreshNeeded(sender, e);
        }

        /// <summary>
        /// Shared handler for selection, view, project-update and capture-release events: any of
        /// them hides the tooltip and recomputes the handles.
        /// </summary>
        private void OnRefreshNeeded(object sender, EventArgs e)
        {
            ResizeTooltip.Visible = false;
            UpdateZones();
        }

        /// <summary>
        /// Handles are recomputed before the base reload runs.
        /// </summary>
        public override void Reload()
        {
            UpdateZones();
            base.Reload();
        }

        /// <summary>
        /// Converts an 8 by 8 screen square into document units and uses its width as the handle
        /// size, so handles keep a constant on-screen size as the view changes.
        /// </summary>
        private void PositionZones(RotatedRectangle rect)
        {
            Rectangle handleRect = Editor.ToDocument(new Rectangle(0d, 0d, 8d, 8d));
            double handleSize = handleRect.Width;
            BoxModel boxModel = Editor.Diagram.GetSettings().BoxModel;
            foreach (ResizingZone zone in ResizingZones)
                zone.UpdateLocation(rect, handleSize, boxModel);
        }

        private void SetZonesVisible(bool visible)
        {
            foreach (ResizingZone zone in ResizingZones)
                zone.Visible = visible;
        }

        /// <summary>
        /// True when the current edit mode edits vector points or connector points; UpdateZones
        /// hides every handle in either mode.
        /// </summary>
        public bool IsPointEditingMode
        {
            get
            {
                if (EditModes.EditVectorPoints(GetEditMode()))
                    return true;
                return EditModes.EditConnectorPoints(GetEditMode());
            }
        }

        /// <summary>
        /// Returns at once while the mouse is captured, so handle placement and state stay fixed
        /// during a drag; FinishDragging calls it again after the capture is released.
        /// </summary>
        public void UpdateZones()
        {
            if (Editor.GetMouseCapture() != null)
                return;

            DocumentSelection selection;
            // When editing a component instance, the original object is wrapped in a one-element
            // selection so the rest of the method treats it like an ordinary selection.
            if (!IsEditingComponentInstance)
                selection = Editor.Selection;
            else
                selection = new DocumentSelection((DiagramObject) Editor.GetOriginalObjectForEditing());

            // Only the first selected object's container is checked. In any of these cases every
            // handle is hidden and the selection counts as fully locked.
            if (IsPointEditingMode || CollectionExtensions.IsNullOrEmpty(selection) || !(selection[0].GetContainer() is DiagramPage))
            {
                SetZonesVisible(false);
                _allLocked = true;
                return;
            }

            // Handles are positioned before the connector test, so even hidden handles carry the
            // current selection bounds.
            PositionZones(ObjectGeometry.GetSelectionBounds(selection));
            _allLocked = selection.All(obj => obj.IsLocked);
            // Any connector in the selection hides every handle, while _allLocked keeps the value
            // just computed.
            if (CollectionExtensions.ContainsType<Connector>(selection))
            {
                SetZonesVisible(false);
                return;
            }

            // Several objects get All freedom unless every one is locked; a single object uses its
            // own SizingFreedoms, or None if locked. For example, two objects with one of them
            // locked still give All.
            MovementFreedom freedom = _allLocked ? MovementFreedom.None : MovementFreedom.All;
            if (selection.Count == 1)
            {
                DiagramObject obj = selection[0];
                freedom = obj.IsLocked ? MovementFreedom.None : obj.SizingFreedoms;
            }

            bool hasDynamicPanel = CollectionExtensions.ContainsType<DynamicPanel>(selection);
            // A handle is shown where the selection's freedom overlaps the handle's own freedom
            // and marked auto-fit where that freedom is restricted on it; every handle gets the
            // same dynamic-panel flag.
            foreach (ResizingZone zone in ResizingZones)
            {
                zone.Visible = PositionExtensions.Overlaps(freedom, zone.Freedom);
                zone.IsAutoFit = PositionExtensions.IsRestricted(freedom, zone.Freedom);
                zone.HasDynamicPanel = hasDynamicPanel;
            }
        }

        /// <summary>
        /// The tooltip follows the drawing rectangle only once the mouse has left the drag start
        /// point while a button is down or a shape is being drawn.
        /// </summary>
        public override void OnMouseMove(AxMouseEventArgs e)
        {
            if (Editor.DragStartLocation != Editor.MouseLocation && (Editor.IsMouseDown() || Editor.IsDrawing()))
            {
                ResizeTooltip.SetRectangle(Editor.GetDrawingRectangle());
                ResizeTooltip.Visible = true;
            }
            base.OnMouseMove(e);
        }

        public override void OnMouseUp(AxMouseEventArgs e)
        {
            ResizeTooltip.Visible = false;
            base.OnMouseUp(e);
        }

        public override void OnMouseLeave()
        {
            ResizeTooltip.Visible = false;
            base.OnMouseLeave();
        }

        /// <summary>
        /// While a mouse operation runs, every key is consumed and none reaches the base handler;
        /// only Escape has an effect, cancelling the operation.
        /// </summary>
        public override bool OnKeyDown(AxKeys key)
        {
            if (Editor.IsMouseOperationInProgress())
            {
                if (key == AxKeys.Escape)
                    Editor.CancelMouseOperation();
                return true;
            }
            return base.OnKeyDown(key);
        }

        public SizeTooltip ResizeTooltip
        {
            get { return _resizeTooltip; }
        }

        /// <summary>
        /// Draws the tooltip box: a border-box geometry with a one-unit border, filled with the
        /// theme's strong contrast colour at alpha 230 and outlined in the border colour, then two
        /// left-aligned text columns in a 9-point UI font. The location text starts 10 units in,
        /// the size text 15 units past the location label's width, both 3 units below the top and 4
        /// units shorter than the box.
        /// </summary>
        internal static void RenderTooltip(ActiveZoneRenderer renderer, Rectangle rect, TooltipLabel locationLabel, TooltipLabel sizeLabel)
        {
            Thickness? padding = null;
            BoxGeometry geometry = new BoxGeometry(padding, BoxModel.BorderBox);
            geometry.SetBorder(new Thickness(1d));
            geometry.BoxModel = BoxModel.BorderBox;
            geometry.SetBounds((RotatedRectangle) rect);
            // The geometry is updated after its border and bounds are set and before it is filled
            // or outlined.
            geometry.Update();
            renderer.FillGeometry(new AxSolidBrush(AxColor.FromAlpha(230, Theme.Current.StrongContrastUiColor)), geometry);

            AxColor borderColor = Theme.Current.Colors.GetBorderColor();
            renderer.DrawGeometry(borderColor.cnQc(1d), geometry);

            AxFont font = new AxFont(PlatformServices.GetFonts().GetUiFontFamily(), 9d);
            AxColor textColor = Theme.Current.Colors.GetTextColor();
            AxBrush textBrush = textColor.mnQn();
            renderer.DrawText(locationLabel.Text, font, textBrush, new Rectangle(rect.X + 10d, rect.Y + 3d, locationLabel.Width, rect.Height - 4d), TextFormats.LeftAligned());
            renderer.DrawText(sizeLabel.Text, font, textBrush, new Rectangle(rect.X + locationLabel.Width + 15d, rect.Y + 3d, sizeLabel.Width, rect.Height - 4d), TextFormats.LeftAligned());
        }

        /// <summary>
        /// One handle at a fixed Position whose movement freedom is derived from that position.
        /// Dragging it resizes, or with Ctrl rotates, the selection; double-clicking it toggles the
        /// auto-fit setting of a single selected object.
        /// </summary>
        public class ResizingZone : BaseActiveZone
        {
            private readonly SelectionEditor _selectionEditor;

            /// <summary>
            /// Recomputed on every resize step in DoDrag and read by ComputeResizingRect and
            /// ResizeObject during that step.
            /// </summary>
            private bool _keepAspectRatio;
            private bool _isAutoFit;
            private bool _hasDynamicPanel;

            private readonly Position _position;
            /// <summary>
            /// Drag start point; rotation angles are measured from the rotation center toward this
            /// point and toward this point plus the drag offset.
            /// </summary>
            private Vector _initialPos;
            /// <summary>
            /// None when idle; set once in StartDragging and reset in CancelDrag and
            /// FinishDragging. It drives the cursor and decides whether DoDrag rotates or resizes.
            /// </summary>
            private ResizingMode _resizingMode;

            /// <summary>
            /// Layers in the selection, kept apart from Objects: they are resized through
            /// ResizingRect, and their children are pinned relative to their new rectangles.
            /// </summary>
            private readonly HashSet<DiagramObject> _interactingLayers;

            /// <summary>
            /// Outer rectangle of Objects at drag start; it serves as the selection rectangle for
            /// multi-object resizing, the center for group rotation and the limit for snap guide
            /// ranges.
            /// </summary>
            public Rectangle InitialSizingRect;
            public RotatedRectangle InitialBoundingRect;

            /// <summary>
            /// Rectangles of Objects at drag start; they are invalidated after each drag step and
            /// at the end so the old areas are redrawn.
            /// </summary>
            public List<Rectangle> InitialRects;
            /// <summary>
            /// Sizing bounds of each object the first time a drag step reaches it, used as the
            /// baseline for pinning; cleared only in EndDragging.
            /// </summary>
            private readonly Dictionary<DiagramObject, Rectangle> _initialRectsByObject;
            /// <summary>
            /// New rectangles of layers resized earlier in the current multi-object pass, so
            /// children sorted after them can follow; emptied at the end of every pass.
            /// </summary>
            private readonly Dictionary<DiagramObject, Rectangle> _tempRects;

            /// <summary>
            /// Handle point computed from the selection rectangle shrunk by one unit; SnapPoint
            /// adjusts it for border-box diagrams.
            /// </summary>
            private Vector _snapPoint;

            public ResizingZone(SelectionEditor selectionEditor, Position position) : base(selectionEditor)
            {
                _interactingLayers = new HashSet<DiagramObject>();
                _initialRectsByObject = new Dictionary<DiagramObject, Rectangle>();
                _tempRects = new Dictionary<DiagramObject, Rectangle>();

                _position = position;
                Freedom = PositionExtensions.ToMovementFreedom(position);
                _selectionEditor = selectionEditor;
            }

            /// <summary>
            /// Hides only the four edge handles, never the corners, when exactly one object is
            /// selected, the connector tool is active and that object has a non-empty list of
            /// connector points.
            /// </summary>
            private bool HiddenByConnectorEditing
            {
                get
                {
                    DocumentSelection selection = Editor.Selection;
                    if (selection.Count != 1)
                        return false;
                    if (!EditModes.Connector(Editor.CurrentTool))
                        return false;
                    if (selection[0].ConnectorPoints == null || CollectionExtensions.IsEmpty(selection[0].ConnectorPoints))
                        return false;

                    return Position == Position.Top || Position == Position.Left || Position == Position.Right || Position == Position.Bottom;
                }
            }

            public bool IsAutoFit
            {
                get { return _isAutoFit; }
                set { _isAutoFit = value; }
            }

            public bool HasDynamicPanel
            {
                get { return _hasDynamicPanel; }
                set { _hasDynamicPanel = value; }
            }

            /// <summary>
            /// A handle counts as active only when it is visible and not auto-fit; DoDrag checks
            /// this on the neighbouring handle before keeping the aspect ratio.
            /// </summary>
            private bool IsActiveHandle
            {
                get
                {
                    if (!Visible)
                        return false;
                    return !IsAutoFit;
                }
            }

            /// <summary>
            /// Adds the connector-editing rule on top of the base visibility.
            /// </summary>
            public override bool Visible
            {
                get
                {
                    if (HiddenByConnectorEditing)
                        return false;
                    return base.Visible;
                }
            }
            public override bool SupportsTooltips
            {
                get { return true; }
            }
            protected override ScalingMode ZoneScalingMode
            {
                get { return ScalingMode.FixedCenter; }
            }
            public Position Position
            {
                get { return _position; }
            }

            /// <summary>
            /// A fully locked selection gets the base cursor. A rotation in progress, or an idle
            /// handle while Ctrl is held and rotation is possible, shows the rotate cursor.
            /// Otherwise the resize cursor matches the handle position turned by the zone's
            /// rotation, so it points along the rotated selection's edge.
            /// </summary>
            public override Cursor DisplayCursor
            {
                get
                {
                    if (_selectionEditor._allLocked)
                        return base.DisplayCursor;
                    if (GetResizingMode() == ResizingMode.Rotating)
                        return Cursor.Rotate;
                    if (GetResizingMode() == ResizingMode.None && CanRotate())
                        return Cursor.Rotate;

                    return PositionExtensions.Cursor(PositionExtensions.Rotate(Position, Rotation));
                }
            }

            /// <summary>
            /// Snaps the handle location to device pixels, rounds it, shifts it by one unit and
            /// draws a 7 by 7 handle styled by the lock, auto-fit and dynamic-panel flags.
            /// </summary>
            public override void Render(ActiveZoneRenderer graphics)
            {
                Vector location = ZoneGeometry.SnapToPixels(GetBounds().Location, graphics);
                ZoneGeometry.RenderResizeHandle(graphics, new Rectangle(location.Round(0, MidpointRounding.AwayFromZero) + 1d, 7d, 7d), _selectionEditor._allLocked, IsAutoFit, HasDynamicPanel);
            }

            private ResizingMode GetResizingMode()
            {
                return _resizingMode;
            }

            private void SetResizingMode(ResizingMode resizingMode)
            {
                _resizingMode = resizingMode;
            }

            /// <summary>
            /// Requires Ctrl without Alt. Then more than one selected object always allows
            /// rotation, exactly one allows it only if its capabilities include rotation, and none
            /// never does; Ctrl+Alt, for instance, gives false.
            /// </summary>
            private bool CanRotate()
            {
                ModifierKeys modifierKeys = PlatformServices.GetInput().GetModifierKeys();
                if (!ModifierKeysExtensions.IsControlPressed(modifierKeys))
                    return false;
                if (ModifierKeysExtensions.IsAltPressed(modifierKeys))
                    return false;

                List<DiagramObject> rotatableObjects = Editor.GetAllSelectedObjects(false).ToList();
                if (rotatableObjects.Count > 1)
                    return true;
                if (rotatableObjects.Count == 1)
                    return CapabilitiesExtensions.Rotation(rotatableObjects[0].Capabilities);
                return false;
            }

            /// <summary>
            /// Acts only on a single selection and always returns true, so the double click is
            /// consumed either way; each toggle runs inside an edit that tracks the object.
            /// </summary>
            public override bool OnDoubleClick()
            {
                DocumentSelection selection = Editor.Selection;
                if (selection.Count != 1)
                    return true;

                DiagramObject obj = selection[0];
                VectorShape vectorShape = obj as VectorShape;
                if (vectorShape != null)
                {
                    GeometryEdit edit = new GeometryEdit((DiagramObject) vectorShape);
                    using (GetOwner().BeginEdit(edit))
                    using (edit.Track(vectorShape, true))
                    {
                        // A handle with full freedom switches both axes together: if either
                        // auto-fit flag is off both turn on, and only when both are on do both
                        // turn off.
                        if (PositionExtensions.All(Freedom))
                        {
                            bool fit = !vectorShape.AutoFitWidth || !vectorShape.AutoFitHeight;
                            vectorShape.AutoFitHeight = fit;
                            vectorShape.AutoFitWidth = fit;
                        }
                        else if (PositionExtensions.Horizontal(Freedom))
                            vectorShape.AutoFitWidth = !vectorShape.AutoFitWidth;
                        else if (PositionExtensions.Vertical(Freedom))
                            vectorShape.AutoFitHeight = !vectorShape.AutoFitHeight;
                    }
                    return true;
                }

                // For a selection button only horizontal handles toggle width auto-fit; other
                // handles still open and close the edit without a change.
                SelectionButton selectionButton = obj as SelectionButton;
                if (selectionButton != null)
                {
                    GeometryEdit edit = new GeometryEdit((DiagramObject) selectionButton);
                    using (GetOwner().BeginEdit(edit))
                    using (edit.Track(selectionButton, true))
                    {
                        if (PositionExtensions.Horizontal(Freedom))
                            selectionButton.AutoFitWidth = !selectionButton.AutoFitWidth;
                    }
                    return true;
                }

                // Any handle toggles the image box's fit-to-image flag.
                ImageBox imageBox = obj as ImageBox;
                if (imageBox != null)
                {
                    GeometryEdit edit = new GeometryEdit((DiagramObject) imageBox);
                    using (GetOwner().BeginEdit(edit))
                    using (edit.Track(imageBox, true))
                        imageBox.FitToImage = !imageBox.FitToImage;
                    return true;
                }

                DynamicPanel dynamicPanel = obj as DynamicPanel;
                if (dynamicPanel != null)
                {
                    GeometryEdit edit = new GeometryEdit((DiagramObject) dynamicPanel);
                    using (GetOwner().BeginEdit(edit))
                    using (edit.Track(dynamicPanel, true))
                        dynamicPanel.FitToContent = !dynamicPanel.FitToContent;
                }

                return true;
            }

            /// <summary>
            /// Clears the drag state and releases the capture; during inline editing the resizing
            /// mode is left unchanged.
            /// </summary>
            public override bool CancelDrag()
            {
                ClearRectangles();
                if (Editor.IsInlineEditing)
                    return true;
                SetResizingMode(ResizingMode.None);
                return true;
            }

            /// <summary>
            /// Drags started through the zone allow rotation, so Ctrl at drag start chooses
            /// rotating.
            /// </summary>
            public override bool DragStart(Vector loc)
            {
                StartDragging(loc, true);
                return true;
            }

            private List<DiagramObject> Objects
            {
                get { return _selectionEditor.ActiveDiagramObjects; }
            }

            /// <summary>
            /// Resets the per-drag lists and rectangles and releases mouse tracking and capture;
            /// the per-object baseline and layer rectangle caches are cleared only in EndDragging.
            /// </summary>
            private void ClearRectangles()
            {
                Objects.Clear();
                _interactingLayers.Clear();
                InitialSizingRect = Rectangle.Empty;
                InitialBoundingRect = (RotatedRectangle) Rectangle.Empty;
                InitialRects = null;
                Editor.MouseTrackingActive = false;
                Editor.SetMouseCapture(null);
            }

            /// <summary>
            /// The order matters: old state is cleared, the mode is fixed for the whole drag,
            /// objects are collected, rectangles are snapshotted from them, and only then is the
            /// mouse captured, which hides the handles, before the guides are rebuilt.
            /// </summary>
            public void StartDragging(Vector p, bool allowRotation = true)
            {
                ClearRectangles();
                SetResizingMode(allowRotation && CanRotate() ? ResizingMode.Rotating : ResizingMode.Resizing);
                _initialPos = p;

                if (_selectionEditor.IsEditingComponentInstance)
                {
                    Objects.Add((DiagramObject) Editor.GetOriginalObjectForEditing());
                }
                else
                {
                    // Vector shapes go to the front, layers only into _interactingLayers and
                    // everything else to the end. For example [box, vectorA, layer, vectorB] gives
                    // Objects [vectorB, vectorA, box] and one interacting layer.
                    foreach (DiagramObject obj in Editor.GetAllSelectedObjects(true))
                    {
                        VectorShape vectorShape = obj as VectorShape;
                        if (vectorShape != null)
                        {
                            Objects.Insert(0, vectorShape);
                            continue;
                        }

                        Layer layer = obj as Layer;
                        if (layer != null)
                        {
                            _interactingLayers.Add(layer);
                            continue;
                        }

                        Objects.Add(obj);
                    }
                }

                // These snapshots cover Objects only, so interacting layers do not affect the
                // initial rectangles.
                InitialSizingRect = ObjectGeometry.GetOuterRectangle(Objects);
                InitialBoundingRect = ObjectGeometry.GetRotatedBounds(Objects);
                InitialRects = ObjectGeometry.GetRectangles(Objects).ToList();

                Editor.MouseTrackingActive = true;
                // From here until the capture is released, UpdateZones returns without changing
                // the handles.
                Editor.SetMouseCapture(new ResizeMouseCapture());

                // Guides are reset to the visible area; snapping guides are added only for
                // resizing, so rotations snap to angles alone.
                using (Editor.GetGuides().BeginUpdate())
                {
                    Editor.GetGuides().Reset(Editor.GetVisibleArea());
                    if (GetResizingMode() != ResizingMode.Rotating)
                        AddSnapGuides();
                }
            }

            public override bool CanStartDrag(AxMouseButtons button = AxMouseButtons.Left)
            {
                return true;
            }

            /// <summary>
            /// Each guide range starts empty (minimum 100000 above maximum -100000), and only a
            /// side touched by the rotated handle opens it. A top handle allows horizontal guides
            /// up to the rectangle's bottom; a bottom handle allows them from its top down. A
            /// single object not turned by a multiple of 90 degrees keeps both ranges empty, so it
            /// gets no guides.
            /// </summary>
            private void AddSnapGuides()
            {
                Rectangle rect = InitialSizingRect;
                double maxY = -100000d;
                double minY = 100000d;
                double maxX = -100000d;
                double minX = 100000d;

                if (Objects.Count != 1 || Rotation % 90d == 0d)
                {
                    Position rotated = PositionExtensions.Rotate(Position, Rotation);
                    if (PositionExtensions.HasTop(rotated))
                    {
                        minY = -100000d;
                        maxY = rect.Bottom;
                    }
                    else if (PositionExtensions.HasBottom(rotated))
                    {
                        minY = rect.Y;
                        maxY = 100000d;
                    }

                    if (PositionExtensions.HasLeft(rotated))
                    {
                        minX = -100000d;
                        maxX = rect.Right;
                    }
                    else if (PositionExtensions.HasRight(rotated))
                    {
                        minX = rect.X;
                        maxX = 100000d;
                    }
                }

                // The ranges are worked out first, but nothing is added when snapping to objects
                // is off.
                if (!Editor.SnapToObjects)
                    return;

                using (Editor.GetGuides().BeginUpdate())
                {
                    // Candidates must be snappable and visible in the editor; objects being
                    // resized and connectors are skipped, and each candidate's bounding rectangle
                    // is shifted into editor-diagram coordinates.
                    foreach (DiagramObject obj in Editor.DiagramObjects.Where(o => o.SnapToThis && o.IsVisibleInEditor()))
                    {
                        if (Objects.Contains(obj) || obj is Connector)
                            continue;

                        if (maxY > minY)
                            Editor.GetGuides().AddHorizontalGuides(obj.BoundingRect + obj.OffsetToEditorDiagram(null), false, true, minY, maxY);
                        if (maxX > minX)
                            Editor.GetGuides().AddVerticalGuides(obj.BoundingRect + obj.OffsetToEditorDiagram(null), false, true, minX, maxX);
                    }
                }
            }

            /// <summary>
            /// Default drag step: locked objects stay untouched, Shift requests a kept aspect ratio
            /// and the step is recorded in history.
            /// </summary>
            public override void DoDrag(double x, double y, Vector mousePos)
            {
                DoDrag(x, y, mousePos, false, ModifierKeysExtensions.IsShiftPressed(PlatformServices.GetInput().GetModifierKeys()), Orientation.None, false);
            }

            private GeometryEdit Edit
            {
                get { return (GeometryEdit) GetOwner().CurrentEdit; }
            }

            /// <summary>
            /// Union joins Objects and layers without repeating any object.
            /// </summary>
            private IEnumerable<DiagramObject> AllObjects
            {
                get { return Objects.Union(_interactingLayers); }
            }

            /// <summary>
            /// Does nothing when Objects is empty, so a selection made only of layers is never
            /// resized. The client lock covers every geometry change and is released before the
            /// tooltip, history and invalidation work.
            /// </summary>
            public void DoDrag(double dx, double dy, Vector mousePos, bool includeLocked, bool keepRatio = false, Orientation orientation = Orientation.None, bool skipHistory = false)
            {
                if (Objects.Count == 0)
                    return;
                IDisposable client = _selectionEditor.Client.Lock(true, null);

                try
                {
                    // The edit is created on the first drag step over objects and layers together,
                    // then reused by later steps until EndDragging commits it and clears it.
                    if (!GetOwner().IsEditing())
                        GetOwner().CurrentEdit = new GeometryEdit(AllObjects);

                    // One object rotates about its own center; several rotate as a group about the
                    // center of InitialSizingRect.
                    if (GetResizingMode() == ResizingMode.Rotating)
                    {
                        if (Objects.Count == 1)
                        {
                            RotateObject(Objects[0], new Vector(dx, dy));
                        }
                        else
                        {
                            Vector center = InitialSizingRect.Center;
                            // The angle is the change in direction from the center to the start
                            // point versus the current point, then snapped; a 47 degree change
                            // becomes 45 because it lies within 5 degrees of a 15 degree step.
                            double angle = SnapAngle(center.AngleTo(_initialPos + new Vector(dx, dy)) - center.AngleTo(_initialPos));
                            double radians = MathUtilities.ToRadians(angle);
                            Matrix rotation = Vector.RotationMatrix(center, Math.Sin(radians), Math.Cos(radians));
                            foreach (DiagramObject obj in Objects)
                            {
                                using (Edit.Track(obj, false))
                                {
                                    Connector connector = obj as Connector;
                                    if (connector != null)
                                    {
                                        RotateConnector(connector, rotation);
                                        continue;
                                    }
                                    RotateAround(obj, rotation, angle);
                                }
                            }

                            Edit.ApplyGeometry();
                        }
                    }
                    else
                    {
                        // Shift keeps the aspect ratio only if the handle a quarter turn away is
                        // active; if that neighbour is hidden or auto-fit, the ratio is free.
                        _keepAspectRatio = keepRatio && _selectionEditor.GetResizingZone(PositionExtensions.Rotate(Position, 90d)).IsActiveHandle;

                        if (Objects.Count == 1)
                        {
                            DiagramObject dObj = Objects[0];
                            // A locked object moves only when locked objects are included and it
                            // is not a background.
                            if (!dObj.IsLocked || (includeLocked && !dObj.IsBackground))
                            {
                                // Dragging an auto-fit or full-freedom handle clears this handle's
                                // auto-fit flag and drops the object's auto-fit on any axis the
                                // drag moves.
                                if (IsAutoFit || PositionExtensions.All(Freedom))
                                {
                                    IsAutoFit = false;
                                    UpdateAutoFit(dx, dy, dObj, false, false);
                                    _selectionEditor.UpdateZones();
                                }

                                double rotation;
                                // rotation comes back as NaN except for lines, whose rotation can
                                // change as an end point moves.
                                Rectangle desiredResizingRect = ComputeResizingRect(dObj, new Vector(dx, dy), out rotation);
                                using (Edit.Track(dObj, true))
                                    ResizeObject(Objects[0], desiredResizingRect, dx, dy, includeLocked);

                                if (!double.IsNaN(rotation))
                                    Objects[0].SetRotation(rotation, rotation);
                            }
                        }
                        else
                        {
                            // The selection rectangle is turned into owner coordinates, and
                            // objects run in sorted order so layers are resized before the
                            // children that follow them.
                            Rectangle selectionRect = InitialSizingRect - GetOwner().GetOffset();
                            foreach (DiagramObject obj in GetSortedObjects())
                            {
                                if (obj.IsLocked)
                                {
                                    if (!includeLocked)
                                        continue;
                                    if (obj.IsBackground)
                                        continue;
                                }

                                bool resizedWithParent = false;
                                MovementFreedom freedom = Freedom;
                                Layer layer = obj as Layer;
                                IxEvaluator.PinInfo pinInfo = null;
                                DiagramObject parent = (DiagramObject) obj.R0Tc();
                                bool inInteractingLayer = _interactingLayers.Contains(parent);
                                // A child of an interacting layer gets pin information from its
                                // pins, fixed-size flags, the parent's rectangle recorded by the
                                // edit and the parent's new rectangle, taken from _tempRects if
                                // the parent was resized in this pass and otherwise from its
                                // current Rect.
                                if (inInteractingLayer)
                                {
                                    Rectangle parentRect = _tempRects.ContainsKey(parent) ? _tempRects[parent] : parent.Rect;
                                    Position horizontalPin = obj.PinHorizontal;
                                    Position verticalPin = obj.PinVertical;
                                    bool horizontalLink = obj.FixedWidth;
                                    bool verticalLink = obj.FixedHeight;
                                    Rectangle? originalParentRect = Edit.GetParentRectangle(obj);
                                    pinInfo = new IxEvaluator.PinInfo(horizontalPin, verticalPin, horizontalLink, verticalLink, originalParentRect.Value, parentRect);
                                }

                                // A child whose parent was resized in this pass is resized as if
                                // its own handle were dragged with full freedom: dx and dy become
                                // the parent's size change, bounded by the parent's original size.
                                // A parent shrinking from width 100 to 80 gives dx 20 for a left
                                // handle and -20 for a right one.
                                if (obj.R0Tc() != null && _tempRects.ContainsKey(parent))
                                {
                                    resizedWithParent = true;
                                    freedom = MovementFreedom.All;
                                    selectionRect = Edit.GetParentRectangle(obj).Value;
                                    Rectangle newParentRect = _tempRects[parent];
                                    Size delta = selectionRect.Size - newParentRect.Size;
                                    dx = PositionExtensions.HasLeft(Position) ? Math.Min(delta.Width, selectionRect.Width) : Math.Max(-delta.Width, -selectionRect.Width);
                                    dy = PositionExtensions.HasTop(Position) ? Math.Min(delta.Height, selectionRect.Height) : Math.Max(-delta.Height, -selectionRect.Height);
                                }
                                else
                                {
                                    // dx and dy are bounded by the initial bounds so the drag
                                    // cannot pass the opposite edge: with width 50, a right-handle
                                    // dx of -70 becomes -50.
                                    dx = PositionExtensions.HasLeft(Position) ? Math.Min(dx, InitialBoundingRect.Width) : Math.Max(dx, -InitialBoundingRect.Width);
                                    dy = PositionExtensions.HasTop(Position) ? Math.Min(dy, InitialBoundingRect.Height) : Math.Max(dy, -InitialBoundingRect.Height);
                                }

                                // Children of interacting layers keep auto-fit on axes where their
                                // size is fixed.
                                UpdateAutoFit(dx, dy, obj,
                                    inInteractingLayer && obj.FixedWidth,
                                    inInteractingLayer && obj.FixedHeight);

                                // The first rectangle seen for an object stays its baseline for
                                // the rest of the drag, so pinning is always measured from where
                                // the drag began.
                                if (!_initialRectsByObject.ContainsKey(obj))
                                    _initialRectsByObject[obj] = obj.SizingRect.BoundingRect;

                                // Aspect ratio is not applied to children that follow a resized
                                // parent.
                                Rectangle desiredResizingRect = IxEvaluator.ApplyPinning(obj, Edit.GetRectangle(obj), _initialRectsByObject[obj],
                                    new Vector(dx, dy), selectionRect, Position, freedom, _keepAspectRatio && !resizedWithParent, orientation, pinInfo);

                                // A layer is not resized directly: its new rectangle goes into
                                // _tempRects for its children and into ResizingRect.
                                if (layer != null)
                                {
                                    _tempRects[layer] = desiredResizingRect;
                                    layer.ResizingRect = desiredResizingRect;
                                }
                                else
                                {
                                    using (Edit.Track(obj, false))
                                        ResizeObject(obj, desiredResizingRect, dx, dy, includeLocked);
                                }
                            }

                            // The per-pass layer rectangles are emptied before the tracked
                            // geometry is applied, so the next drag step starts from the parents'
                            // stored rectangles.
                            _tempRects.Clear();
                            Edit.ApplyGeometry();
                        }
                    }
                }
                finally
                {
                    if (client != null)
                        client.Dispose();
                }

                // After the lock is released, the tooltip shows the new outer rectangle of
                // Objects, the step is saved to history unless skipped, the old areas are
                // invalidated, and a component instance being edited is refreshed.
                SizeTooltip tooltip = _selectionEditor.ResizeTooltip;
                Rectangle outerRect = ObjectGeometry.GetOuterRectangle(Objects);
                tooltip.SetValues(outerRect);
                tooltip.PlaceNear(outerRect);
                _selectionEditor.ResizeTooltip.Visible = true;

                if (!skipHistory)
                    Editor.SaveOperation(Objects, GeometryEditType.Resize);
                Editor.InvalidateRectangles(InitialRects, null);

                if (_selectionEditor.IsEditingComponentInstance)
                    Editor.RefreshComponentInstance(null);

                Editor.SetPopUpSelection(Objects, null);
                Editor.UpdateScrollbars();

                base.DoDrag(dx, dy, mousePos);
            }

            /// <summary>
            /// Auto-fit is only ever switched off here: an axis loses it when the drag moves along
            /// it beyond 1e-05 and keeps it when the movement is zero. For example, on an image box
            /// with dx 3, dy 0 and no keep flags, FitToImage becomes false.
            /// </summary>
            private void UpdateAutoFit(double dx, double dy, DiagramObject dObj, bool keepWidthFit, bool keepHeightFit)
            {
                VectorShape autofitObject = dObj as VectorShape;
                if (autofitObject != null)
                {
                    // Vector shapes change an axis only when the handle's freedom includes that
                    // axis and the caller doesn't ask to keep its fit.
                    if (PositionExtensions.Horizontal(Freedom) && autofitObject.AutoFitWidth && !keepWidthFit)
                        autofitObject.AutoFitWidth = MathUtilities.IsZero(dx, 1e-05);

                    if (PositionExtensions.Vertical(Freedom) && autofitObject.AutoFitHeight && !keepHeightFit)
                        autofitObject.AutoFitHeight = MathUtilities.IsZero(dy, 1e-05);
                }

                SelectionButton sb = dObj as SelectionButton;
                if (sb != null && PositionExtensions.Horizontal(Freedom) && sb.AutoFitWidth)
                    sb.AutoFitWidth = MathUtilities.IsZero(dx, 1e-05);

                ImageBox imageBox = dObj as ImageBox;
                // Image boxes and dynamic panels keep their fit flag only if both axes are unmoved
                // or kept; the keep flags count as no movement on their axis.
                if (imageBox != null && imageBox.FitToImage)
                    imageBox.FitToImage = (MathUtilities.IsZero(dx, 1e-05) | keepWidthFit) && (MathUtilities.IsZero(dy, 1e-05) | keepHeightFit);

                DynamicPanel dynamicPanel = dObj as DynamicPanel;
                if (dynamicPanel != null && dynamicPanel.FitToContent)
                    dynamicPanel.FitToContent = (MathUtilities.IsZero(dx, 1e-05) | keepWidthFit) && (MathUtilities.IsZero(dy, 1e-05) | keepHeightFit);
            }

            /// <summary>
            /// Order matters only with interacting layers; without them the AllObjects order is
            /// returned unsorted.
            /// </summary>
            private List<DiagramObject> GetSortedObjects()
            {
                var allSelectedObjects = new List<DiagramObject>(AllObjects);
                if (CollectionExtensions.IsEmpty(_interactingLayers))
                    return allSelectedObjects;

                allSelectedObjects.Sort(CompareObjects);
                return allSelectedObjects;
            }

            /// <summary>
            /// An object that R0Tc links to another object in the list is placed after it, layers
            /// are placed before non-layers, and for the remaining objects a free one is placed
            /// before any pinned or linked object, a linked-only one before a pinned one, a
            /// pinned-only one before one both pinned and linked, and one both pinned and linked
            /// after anything that is not.
            /// </summary>
            private int CompareObjects(DiagramObject a, DiagramObject b)
            {
                if (!_interactingLayers.Contains((DiagramObject) a.R0Tc()))
                    return _interactingLayers.Contains((DiagramObject) b.R0Tc()) ? -1 : 0;

                if (a.R0Tc() == b)
                    return 1;
                if (b.R0Tc() == a)
                    return -1;

                bool firstIsLayer = a is Layer;
                bool secondIsLayer = b is Layer;
                if (firstIsLayer && !secondIsLayer)
                    return -1;
                if (!firstIsLayer && secondIsLayer)
                    return 1;

                bool firstPinned = IsPinned(a);
                bool secondPinned = IsPinned(b);
                bool firstLinked = IsLinked(a);
                bool secondLinked = IsLinked(b);

                if (!firstPinned && !firstLinked)
                    return (secondPinned || secondLinked) ? -1 : 0;
                if (firstLinked && !firstPinned)
                    return secondPinned ? -1 : 0;
                if (!firstLinked)
                    return (secondLinked && secondPinned) ? -1 : 0;
                return (secondLinked && secondPinned) ? 0 : 1;
            }

            private static bool IsPinned(DiagramObject obj)
            {
                if (obj.PinHorizontal != Position.None)
                    return true;
                return obj.PinVertical != Position.None;
            }

            private static bool IsLinked(DiagramObject obj)
            {
                if (obj.FixedWidth)
                    return true;
                return obj.FixedHeight;
            }

            /// <summary>
            /// The snap is applied to the object's absolute rotation and then turned back into a
            /// change: with rotation 10 and a drag change of 33, 43 snaps to 45, giving a change of
            /// 35. The result is rounded to whole degrees and normalized; locked objects are
            /// skipped.
            /// </summary>
            private void RotateObject(DiagramObject obj, Vector offset)
            {
                if (obj.IsLocked)
                    return;

                Rectangle rect = obj.Rect;
                Vector center = rect.Center + GetOwner().GetOffset();
                double rotation = Edit.GetRotation(obj);
                double delta = SnapAngle(rotation + center.AngleTo(_initialPos + offset) - center.AngleTo(_initialPos)) - rotation;
                using (Edit.Track(obj, true))
                    obj.SetRotation(MathUtilities.NormalizeAngle(MathUtilities.Round(rotation + delta, 0, MidpointRounding.AwayFromZero)), 0d);

                Editor.InvalidateObject(obj, null);
            }

            /// <summary>
            /// Moves the object by the displacement the rotation matrix gives its center, so it
            /// turns around the group center; the angle is added to the rotation the edit holds,
            /// then rounded and normalized. Locked objects are skipped.
            /// </summary>
            private void RotateAround(DiagramObject obj, Matrix rotationMatrix, double angle)
            {
                if (obj.IsLocked)
                    return;

                Rectangle rect = Edit.GetRectangle(obj);
                double rotation = Edit.GetRotation(obj);
                Vector center = rect.Center + GetOwner().GetOffset();
                Vector location = rect.Location + (rotationMatrix * center - center);
                obj.SetRotation(MathUtilities.NormalizeAngle(MathUtilities.Round(rotation + angle, 0, MidpointRounding.AwayFromZero)), 0d);
                obj.q0h3(location, false, true);
                Editor.InvalidateObject(obj, null);
            }

            /// <summary>
            /// Only free connector ends are turned; ends attached to an object are left alone. Each
            /// free end is shifted into editor coordinates by the owner offset, rotated, then
            /// shifted back.
            /// </summary>
            private void RotateConnector(Connector connector, Matrix rotationMatrix)
            {
                if (connector.EndObj == null)
                {
                    Vector offset = GetOwner().GetOffset();
                    Vector endPoint = rotationMatrix * (Edit.GetEndPoint(connector) + offset);
                    connector.EndPoint = endPoint - offset;
                }

                if (connector.StartObj == null)
                {
                    Vector offset = GetOwner().GetOffset();
                    Vector startPoint = rotationMatrix * (Edit.GetStartPoint(connector) + offset);
                    connector.StartPoint = startPoint - offset;
                }
            }

            /// <summary>
            /// The remainder is the distance to the nearest multiple of 15. With Shift the angle
            /// always snaps; without Shift it snaps only within 5 degrees. For 52 the remainder is
            /// 7, so it stays 52 unless Shift gives 45.
            /// </summary>
            private static double SnapAngle(double angle)
            {
                double remainder = angle - MathUtilities.Round(angle / 15d, 0, MidpointRounding.AwayFromZero) * 15d;
                if (ModifierKeysExtensions.IsShiftPressed(PlatformServices.GetInput().GetModifierKeys()))
                    return angle - remainder;
                if (MathUtilities.Abs(remainder) <= 5d)
                    return angle - remainder;
                return angle;
            }

            /// <summary>
            /// Lines resize by moving an end point. Other objects turn the delta into the object's
            /// local frame, restrict it to the handle's freedom, direct it from the opposite
            /// anchor, optionally keep the aspect ratio and round it to whole units, then resize
            /// about the anchor, flipping only if the object allows. rotation is NaN here so the
            /// caller keeps the object's rotation.
            /// </summary>
            private Rectangle ComputeResizingRect(DiagramObject obj, Vector delta, out double rotation)
            {
                Rectangle rect = Edit.GetRectangle(obj);
                VectorShape vectorShape = obj as VectorShape;
                if (vectorShape != null && PositionExtensions.IsLine(vectorShape.Shape))
                {
                    OrientedRectangle lineRect = new OrientedRectangle(rect, Edit.GetRotation(obj));
                    OrientedRectangle resizedLine = ResizeLine(vectorShape, lineRect, Position, delta);
                    rotation = resizedLine.Rotation;
                    return resizedLine.GetRectangle();
                }

                double objectRotation = obj.Rotation;
                Position anchor = PositionExtensions.Opposite(Position);
                Vector localDelta = ZoneGeometry.Rotate(delta, -objectRotation);
                localDelta.Restrict(Freedom);
                localDelta.ApplyDirection(anchor);
                if (_keepAspectRatio)
                    localDelta.KeepAspectRatio(rect, Freedom, Orientation.None);

                OrientedRectangle orientedRect = new OrientedRectangle(rect, objectRotation);
                rotation = double.NaN;
                Size sizeDelta = localDelta.ToSize();
                return orientedRect.Resize(sizeDelta.Round(0, MidpointRounding.AwayFromZero), anchor, obj.CanFlip()).GetBounds();
            }

            /// <summary>
            /// The opposite end stays fixed while the dragged end moves by the delta and is snapped
            /// against it; start is the anchor when the anchor is on the left or top. Thickness is
            /// the line length times BorderWidth minus 1, never below 0, so a border width of 1
            /// gives 0.
            /// </summary>
            internal static OrientedRectangle ResizeLine(VectorShape vectorShape, OrientedRectangle rect, Position position, Vector delta)
            {
                Position anchor = PositionExtensions.Opposite(position);
                double strokeOffset = Math.Max(vectorShape.BorderWidth - 1d, 0d);
                bool isVertical = vectorShape.Shape == Shape.VerticalLine;
                Vector anchorPoint = rect[anchor];
                Vector movedPoint = rect[position] + delta;
                LineSnapping.SnapEndPoint(ref movedPoint, anchorPoint, false);

                Vector start;
                Vector end;
                if (PositionExtensions.Left(anchor) || PositionExtensions.Top(anchor))
                {
                    start = anchorPoint;
                    end = movedPoint;
                }
                else
                {
                    start = movedPoint;
                    end = anchorPoint;
                }

                Vector direction = start - end;
                double thickness = direction.Length() * strokeOffset;
                return OrientedRectangle.FromLine(start, end, thickness, 1, 0d, 0d, isVertical);
            }

            /// <summary>
            /// Locked objects change only when locked objects are included and they are not
            /// backgrounds. Connectors drop their route and are rescaled from InitialSizingRect by
            /// the raw delta; other objects take the given rectangle through j0hZ.
            /// </summary>
            private void ResizeObject(DiagramObject obj, Rectangle resizingRect, double dx, double dy, bool includeLocked)
            {
                if (obj.IsLocked && (!includeLocked || obj.IsBackground))
                    return;

                Connector connector = obj as Connector;
                if (connector != null)
                {
                    connector.ClearRoute();
                    Rectangle sizingRect = InitialSizingRect;
                    Vector delta = new Vector(dx, dy);
                    MovementFreedom freedom = Freedom;
                    // A kept aspect ratio turns on full freedom and adjusts the delta along the
                    // handle's orientation before scaling.
                    if (_keepAspectRatio)
                    {
                        freedom = MovementFreedom.All;
                        delta.KeepAspectRatio(sizingRect, freedom, PositionExtensions.ToOrientation(Position));
                    }

                    Vector unused;
                    Rectangle desiredRect = IxEvaluator.ScaleRect(sizingRect, Edit.GetRectangle(obj), delta, Position,
                        _keepAspectRatio ? MovementFreedom.All : freedom, out unused, false);
                    connector.ConnectorOnResize(connector, sizingRect, delta, freedom, desiredRect, Position);
                }
                else
                {
                    obj.j0hZ(resizingRect, false);
                }

                // Invalidation is skipped for component instances, since DoDrag refreshes the
                // whole instance instead.
                if (!_selectionEditor.IsEditingComponentInstance)
                    Editor.InvalidateObject(obj, null);
            }

            /// <summary>
            /// A completed move ends the drag and commits its edit before the base handling runs.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                EndDragging(true);
                base.Moved(dx, dy);
            }

            /// <summary>
            /// FinishDragging runs first so geometry is applied and the capture released; then the
            /// edit is committed or not according to commit, cleared, and the per-object caches
            /// emptied.
            /// </summary>
            public void EndDragging(bool commit = true)
            {
                IDisposable client = _selectionEditor.Client.Lock(true, null);
                try
                {
                    FinishDragging();
                    GetOwner().CommitEdit(Edit, commit);
                    GetOwner().CurrentEdit = null;
                    _initialRectsByObject.Clear();
                    _tempRects.Clear();
                }
                finally
                {
                    if (client != null)
                        client.Dispose();
                }
            }

            /// <summary>
            /// ClearRectangles releases the mouse capture before UpdateZones is called, so that
            /// update is not skipped by the capture check.
            /// </summary>
            private void FinishDragging()
            {
                GeometryEdit edit = Edit;
                if (edit != null)
                    edit.ApplyGeometry();

                IDisposable client = _selectionEditor.Client.Lock(true, null);
                try
                {
                    SetResizingMode(ResizingMode.None);
                    Editor.ClearGuides();
                    // The old rectangles plus the connectors' outer rectangle are invalidated;
                    // Union drops repeated rectangles.
                    IEnumerable<Rectangle> rects = InitialRects.Concat(new Rectangle[] { ObjectGeometry.GetOuterRectangle(Objects.OfType<Connector>()) });
                    Editor.InvalidateRectangles(InitialRects.Union(rects).ToList(), null);
                    ClearRectangles();
                    _selectionEditor.UpdateZones();
                    _selectionEditor.ResizeTooltip.Visible = false;
                }
                finally
                {
                    if (client != null)
                        client.Dispose();
                }
            }

            /// <summary>
            /// Handles are placed on the current rotated bounds of Objects while the list is still
            /// filled, because FinishDragging empties it; the edit itself is neither committed nor
            /// cleared here.
            /// </summary>
            public void AbortDragging()
            {
                _selectionEditor.PositionZones(ObjectGeometry.GetRotatedBounds(Objects));
                FinishDragging();
            }

            /// <summary>
            /// The handle point is taken from the selection rectangle shrunk by one screen pixel
            /// (1/zoom, so 0.5 at zoom 2), keeping its rotation and a center midway to the
            /// bottom-right corner. Edge handles round up along their edge, and the handle is a
            /// square of handleSize centered on that point.
            /// </summary>
            public void UpdateLocation(RotatedRectangle rect, double handleSize, BoxModel boxModel)
            {
                double pixel = 1d / Editor.GetZoom();
                Vector location = new OrientedRectangle(rect.GetRectangle() - new Size(pixel, pixel),
                    ZoneGeometry.Interpolate(rect.GetCenter(), rect.GetBottomRight() - pixel, 0.5), rect.Rotation)[Position];

                if (Position == Position.Left || Position == Position.Right)
                    location.Y = Math.Ceiling(location.Y);
                if (Position == Position.Top || Position == Position.Bottom)
                    location.X = Math.Ceiling(location.X);

                SetBounds(location.ToRectangle(handleSize, Position.Center));

                // The snap point uses the same construction but shrinks by one document unit
                // instead of one pixel.
                OrientedRectangle snapRect = new OrientedRectangle(rect.GetRectangle() - Size.One,
                    ZoneGeometry.Interpolate(rect.GetCenter(), rect.GetBottomRight() - 1d, 0.5), rect.Rotation);
                _snapPoint = snapRect[Position];
            }

            /// <summary>
            /// Changes the point only for border-box diagrams with a selection. A single object
            /// must sit at a right angle within 1e-05, and its handle position is turned by its
            /// rotation. Bottom handles then gain 1 in Y and right handles 1 in X, restoring the
            /// unit removed in UpdateLocation; an unrotated bottom-right handle moves by (1, 1).
            /// </summary>
            public override Vector SnapPoint
            {
                get
                {
                    Vector point = _snapPoint;
                    if (!PositionExtensions.IsBorderBox(Editor.Diagram.GetSettings().BoxModel))
                        return point;

                    List<DiagramObject> objects = Editor.GetAllSelectedObjects(false).ToList();
                    if (objects.Count == 0)
                        return point;

                    DiagramObject first = objects[0];
                    bool multipleObjects = objects.Count != 1;
                    if (!multipleObjects)
                    {
                        bool rightAngle = MathUtilities.IsZero(first.Rotation, 1e-05)
                            || MathUtilities.AreEqual(first.Rotation, 90d, 1e-05)
                            || MathUtilities.AreEqual(first.Rotation, 180d, 1e-05)
                            || MathUtilities.AreEqual(first.Rotation, 270d, 1e-05)
                            || MathUtilities.AreEqual(first.Rotation, 360d, 1e-05);
                        if (!rightAngle)
                            return point;
                    }

                    Position position = multipleObjects ? Position : PositionExtensions.Rotate(Position, first.Rotation);
                    if (PositionExtensions.HasBottom(position))
                        point.Y = point.Y + 1d;
                    if (PositionExtensions.HasRight(position))
                        point.X = point.X + 1d;
                    return point;
                }
            }

            /// <summary>
            /// Hidden handles ignore hovering. Otherwise the tooltip shows the component host
            /// bounds, with values shifted by the owner offset, or the selection's outer rectangle.
            /// </summary>
            public override bool MouseEnter()
            {
                if (!Visible)
                    return true;

                if (_selectionEditor.IsEditingComponentInstance)
                {
                    Rectangle componentRect = Editor.GetComponentHost().GetBoundingRectangle();
                    _selectionEditor.ResizeTooltip.PlaceNear(componentRect);
                    _selectionEditor.ResizeTooltip.SetValues(componentRect.Offset(GetOwner().GetOffset()));
                }
                else
                {
                    SizeTooltip tooltip = _selectionEditor.ResizeTooltip;
                    Rectangle selectionRect = Editor.Selection.GetOuterRectangle();
                    tooltip.SetValues(selectionRect);
                    tooltip.PlaceNear(selectionRect);
                }

                _selectionEditor.ResizeTooltip.Visible = true;
                return true;
            }

            public override bool MouseLeave()
            {
                _selectionEditor.ResizeTooltip.Visible = false;
                return true;
            }

            private enum ResizingMode
            {
                None = 0,
                Resizing = 1,
                Rotating = 2,
            }
        }

        /// <summary>
        /// Location and size tooltip; it is visible only when the base zone is visible and the
        /// editor's ShowLocSizeTooltip option is on.
        /// </summary>
        public class SizeTooltip : TooltipZone
        {
            public SizeTooltip(EditorLayer layer) : base(layer)
            {
            }

            public override bool Visible
            {
                get
                {
                    if (!base.Visible)
                        return false;
                    return GetOwner().Editor.ShowLocSizeTooltip;
                }
            }

            public void SetRectangle(Rectangle rect)
            {
                SetValues(rect);
                PlaceNear(rect);
            }

            protected override ScalingMode ZoneScalingMode
            {
                get { return ScalingMode.FixedSize; }
            }

            /// <summary>
            /// Places the box 15 pixels right of and 37 above the rectangle's bottom-right corner,
            /// scaled by zoom, but never above its top: at zoom 1 a rectangle from (100, 80) to
            /// (200, 100) gives (215, 63), clamped to (215, 80). Its width is both label widths
            /// plus 20.
            /// </summary>
            public void PlaceNear(Rectangle rect)
            {
                Vector offset = new Vector(15d, -37d) / Editor.GetZoom();
                Vector location = rect.GetBottomRight() + offset;
                location.Y = MathUtilities.Max(rect.Top, location.Y);
                SetBounds(new Rectangle(location, LocationLabel.Width + SizeLabel.Width + 20d, 37d));
            }

            protected override void Render(ActiveZoneRenderer graphics, Rectangle rect)
            {
                RenderTooltip(graphics, rect, LocationLabel, SizeLabel);
            }
        }

        /// <summary>
        /// Text of one tooltip column with an estimated width of 8 units per character of the
        /// longest line, less one character: "Hello\nWorld!" gives 40.
        /// </summary>
        public class TooltipLabel
        {
            public string Text;
            public double Width;

            public TooltipLabel()
            {
                Set("");
            }

            /// <summary>
            /// Lines are split on '\n' only, and the width is recomputed on every call.
            /// </summary>
            public void Set(string label)
            {
                Text = label;
                string[] lines = Text.Split(new[] { '\n' }, StringSplitOptions.None);
                int longestLine = lines.Max(line => line.Length);
                Width = (longestLine - 1) * 8;
            }
        }
    }
}
