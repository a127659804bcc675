/*
 * Hosts a drawing canvas inside an editor control and wires it to its surroundings. The
 * constructor builds the collections, weak events and caches, sets the client, then installs the
 * input handler, scroll controls, drag-drop and clipboard handlers, two commands, a hidden marker,
 * default options and canvas event subscriptions. Host resize and scroll callbacks raise the
 * viewport-changed event, which clears the viewport cache, and then refresh rulers, visible area
 * and overlays before repainting. Behaviors live in one list and are looked up by type. Canvas
 * origin, maximum size and the scroll acceleration table are static and are set from configuration
 * in the static constructor.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using PointD = global::Quaratia.Geometry.Vector2D;
using S2p;

#nullable disable
namespace Quaratia
{
    using Rect = global::Geometry.Rect;
    public partial class Editor : EditorHost
    {
        public void SetIsActive(bool value)
        {
            this.isActive = value;
        }

        /// <summary>
        /// View margin and canvas size are static fields, so every Editor instance shares them.
        /// Only this class can change them, because the setters are private.
        /// </summary>
        public static SizeD GetViewMargin() => Editor.viewMargin;

        private static void SetViewMargin(SizeD value) => Editor.viewMargin = value;

        public static SizeD GetCanvasSize() => Editor.canvasSize;

        private static void SetCanvasSize(SizeD value) => Editor.canvasSize = value;

        public bool GetAllowNegativeCoordinates() => Config.AllowNegativeCoordinates;

        /// <summary>
        /// The flag is written to the global Config, so it affects every editor, not only this one.
        /// The origin is moved before RefreshLayout and UpdateCanvasBounds run, so both of them see
        /// the new origin.
        /// </summary>
        public void SetAllowNegativeCoordinates(bool value)
        {
            Config.AllowNegativeCoordinates = value;
            // Uses the same rule as the static constructor. For example, true gives an origin of
            // (-20000, -20000), which matches the static maximum canvas size of 20000 by 20000.
            // False gives (0, 0).
            PointD origin = value ? new PointD(-20000d, -20000d) : new PointD(0d, 0d);
            Editor.SetCanvasOrigin(origin);
            this.RefreshLayout();
            this.UpdateCanvasBounds(!value);
        }

        /// <summary>
        /// On a resize, the viewport size is recomputed first. The viewport-changed event is raised
        /// next, and it clears the viewport cache. The saved view is then restored with no bounds.
        /// Rulers, visible area and overlays are updated only after that, so they see the restored
        /// view, and the canvas is repainted last.
        /// </summary>
        private void OnHostResized(object sender, EventArgs e)
        {
            this.UpdateViewportSize(true);
            this.RaiseViewportChanged(EventArgs.Empty);
            Editor editor = this;
            var view = this.savedView;
            Rect? bounds = null;
            editor.RestoreView(view, bounds);
            this.UpdateRulers();
            this.UpdateVisibleArea();
            this.UpdateOverlays();
            this.InvalidateCanvas();
        }

        /// <summary>
        /// Works like the resize handler, but it syncs the scroll position in place of resizing the
        /// viewport and restoring the saved view.
        /// </summary>
        private void OnHostScrolled(object sender, CanvasScrollEventArgs e)
        {
            this.SyncScrollPosition();
            this.RaiseViewportChanged(EventArgs.Empty);
            this.UpdateRulers();
            this.UpdateVisibleArea();
            this.UpdateOverlays();
            this.InvalidateCanvas();
        }

        /// <summary>
        /// The button-down flag is set before the base handler runs. On mouse-up it is cleared only
        /// after the base handler runs. So the base class sees the button as down during both
        /// calls.
        /// </summary>
        public override void OnMouseButtonDown(CanvasMouseEventArgs e)
        {
            this.SetMouseButtonDown(true);
            base.OnMouseButtonDown(e);
            this.GetHost().Activate();
        }

        public override void OnMouseButtonUp(CanvasMouseEventArgs e)
        {
            base.OnMouseButtonUp(e);
            this.SetMouseButtonDown(false);
            this.GetHost().Activate();
        }

        /// <summary>
        /// Like the button handlers, a mouse move reactivates the host after the base class has
        /// handled it.
        /// </summary>
        public override void OnMouseMoved(CanvasMouseEventArgs e)
        {
            base.OnMouseMoved(e);
            this.GetHost().Activate();
        }

        /// <summary>
        /// A finished drag clears the button-down flag after the base handler, in the same way as
        /// mouse-up.
        /// </summary>
        protected internal override void OnDragCompleted(CanvasDragEventArgs e)
        {
            base.OnDragCompleted(e);
            this.SetMouseButtonDown(false);
            this.GetHost().Activate();
        }

        /// <summary>
        /// This editor always reports that it is not in preview mode.
        /// </summary>
        protected override bool IsPreviewMode() => false;

        public override VisualElement GetContentElement() => this.canvas.GetContentElement();

        /// <summary>
        /// The `as` cast yields null when the current selection does not implement
        /// ISelectionSource. In that case null is passed to the client.
        /// </summary>
        private void PublishSelection()
        {
            this.Client.SetSelectionSource(this.GetSelection() as ISelectionSource, null);
        }

        /// <summary>
        /// Does nothing when the canvas has no host.
        /// </summary>
        public void NotifyHostChanged()
        {
            CanvasHost host = this.GetHost();
            if (host != null)
            {
                host.NotifyChanged();
            }
        }

        public CanvasHost GetHost() => this.canvas.Host;

        public ScrollController GetScroller() => this.scroller;

        private void SetScroller(ScrollController value)
        {
            this.scroller = value;
        }

        /// <summary>
        /// Each of these lookups returns the first behavior of the requested type in the behaviors
        /// list. If two behaviors share a type, list order decides which one is returned.
        /// </summary>
        internal QuaratiaPlatformEventsInterface GetPlatformEvents() => LinqEx.First<QuaratiaPlatformEventsInterface>(LinqEx.OfType<QuaratiaPlatformEventsInterface>(this.behaviors));

        private StartPageStyle GetStartPageStyle() => LinqEx.First<StartPageStyle>(LinqEx.OfType<StartPageStyle>(this.behaviors));

        internal ElementInteractivityServiceStyle GetInteractivityStyle() => LinqEx.First<ElementInteractivityServiceStyle>(LinqEx.OfType<ElementInteractivityServiceStyle>(this.behaviors));

        private SketchGenericElementState GetSketchState() => LinqEx.First<SketchGenericElementState>(LinqEx.OfType<SketchGenericElementState>(this.behaviors));

        internal ParameterConstantDeclarations GetParameterDeclarations() => LinqEx.First<ParameterConstantDeclarations>(LinqEx.OfType<ParameterConstantDeclarations>(this.behaviors));

        private AbstractEditorToken GetEditorToken() => LinqEx.First<AbstractEditorToken>(LinqEx.OfType<AbstractEditorToken>(this.behaviors));

        private ToolbarState GetToolbarState() => LinqEx.First<ToolbarState>(LinqEx.OfType<ToolbarState>(this.behaviors));

        internal HotKeyManager GetHotKeyManager() => LinqEx.First<HotKeyManager>(LinqEx.OfType<HotKeyManager>(this.behaviors));

        internal ToasterInteractivityControl GetToasterControl() => LinqEx.First<ToasterInteractivityControl>(LinqEx.OfType<ToasterInteractivityControl>(this.behaviors));

        /// <summary>
        /// Reads the start element from the formula context, so it depends on GetFormulaContext
        /// returning an object.
        /// </summary>
        internal StartFormulaElement GetFormulaStart() => this.GetFormulaContext().StartElement;

        /// <summary>
        /// Writable, snapping to grid and objects, and visible selection are switched on. The three
        /// renderer flags are set through the CanvasRenderer type itself, so they apply to every
        /// editor.
        /// </summary>
        private void ApplyDefaultOptions()
        {
            this.SetReadOnly(false);
            this.SetSnapToGrid(true);
            this.SetSnapToObjects(true);
            this.SetShowSelection(true);
            CanvasRenderer.DrawControlPoints = Config.ShowSketchControlPoints;
            CanvasRenderer.DrawSketchEffect = Config.ShowSketchEffect;
            CanvasRenderer.DrawStagePoints = Config.ShowStagePoints;
            this.SetSnapTolerance(5.0);
        }

        /// <summary>
        /// Runs once, before any Editor is used. It fixes the maximum canvas size, the scroll
        /// acceleration table, and the canvas origin taken from the current Config flag.
        /// </summary>
        static Editor()
        {
            Editor.maximumCanvasSize = new SizeD(20000d, 20000d);
            // Twelve entries, rising from 0 to 150 with a run of 100s in between.
            Editor.scrollAccelerationSteps = new double[]
            {
                0.0,
                2.0,
                5.0,
                10.0,
                25.0,
                50.0,
                100.0,
                100.0,
                100.0,
                100.0,
                100.0,
                150.0
            };
            // Same origin rule as SetAllowNegativeCoordinates.
            PointD origin;
            if (Config.AllowNegativeCoordinates)
                origin = new PointD(-20000d, -20000d);
            else
                origin = new PointD(0d, 0d);
            Editor.SetCanvasOrigin(origin);
        }

        /// <summary>
        /// Collections, weak events and caches are created first, because the later setup steps use
        /// the canvas, the scroll bars and the behavior list.
        /// </summary>
        public Editor(GuiApplication application)
        {
            this.lastBounds = Rect.Empty;
            this.dirtyRegions = new List<Rect>();
            this.pendingRegions = new List<Rect>();
            this.horizontalScrollBar = new HorizontalScrollBar();
            this.verticalScrollBar = new VerticalScrollBar();
            this.canvas = new VisualElement();
            this.behaviors = new List<EditorBehavior>();
            this.hotKeyEvent = new WeakEvent<HotKeyEventArgs>();
            this.viewChangedEvent = new WeakEvent();
            this.referenceDiagramRequestedEvent = new WeakEvent<ValueEventArgs<ReferenceDiagramObject>>();
            this.repeaterRequestedEvent = new WeakEvent<ValueEventArgs<Repeater>>();
            this.contentChangedEvent = new WeakEvent();
            this.canvasChangedEvent = new WeakEvent();
            this.geometryEditedEvent = new WeakEvent<ValueEventArgs<(Rect, GeometryEditType)>>();
            this.zoomChangedEvent = new WeakEvent();
            this.viewportChangedEvent = new WeakEvent();
            // Three LRU caches keyed by point, each holding up to 1000 entries: render data,
            // widget views and hover widget views.
            this.renderCache = new LruCache<PointD, object>(1000, null, false);
            this.widgetCache = new LruCache<PointD, WidgetView>(1000, null, false);
            this.hoverCache = new LruCache<PointD, WidgetView>(1000, null, false);
            this.visibleWidgets = new UniqueList<WidgetView>();
            this.selectionRegions = new List<Rect>();
            this.guides = new List<Guide>();
            this.guideSet = new HashSet<Guide>();
            this.maskHiddenObjects = Config.MaskHiddenObjects;
            this.maskMasters = Config.MaskMasters;
            this.maskDynamicPanels = Config.MaskDynamicPanels;
            this.maskRepeaters = Config.MaskRepeaters;
            this.maskHyperlinks = Config.MaskHyperlinks;
            this.maskImageMaps = Config.MaskImageMaps;
            this.showFootnotes = Config.ShowFootnotes;
            this.showHalo = Config.ShowHalo;
            this.showBackgroundStyles = Config.ShowBackgroundStyles;
            this.overlayState = new OverlayState();
            this.showRulers = Config.ShowRulers;
            this.showGrid = Config.ShowGrid;
            this.gridDotColor = Config.GridDotColor;
            this.gridLineColor = Config.GridLineColor;
            this.gridStyle = Config.GridStyle;
            this.gridSize = Config.GridSize;
            this.showPrintGuides = Config.ShowPrintGuides;
            this.printGuideColor = Config.PrintGuideColor;
            this.showAdaptiveGuides = Config.ShowAdaptiveGuides;
            this.adaptiveGuideColor = Config.AdaptiveGuideColor;
            this.showGlobalGuides = Config.ShowGlobalGuides;
            this.showPageGuides = Config.ShowPageGuides;
            this.renderGuidesInBack = Config.RenderGuidesInBack;
            this.showGuideLocations = Config.ShowGuideLocations;
            this.guideOptions = Config.GuideOptions;
            this.globalGuideColor = Config.GlobalGuideColor;
            this.pageGuideColor = Config.PageGuideColor;
            // Visible bounds start as Rect.NaN, while lastBounds starts as Rect.Empty.
            this.visibleBounds = Rect.NaN;
            this.boundsChangedEvent = new WeakEvent();
            this.lastMousePosition = PointD.Zero;
            this.mouseMovedEvent = new WeakEvent();
            // The drag start starts as PointD.Invalid, while the last mouse position starts at
            // PointD.Zero.
            this.dragStartPosition = PointD.Invalid;
            this.highlightedWidgets = new UniqueList<WidgetView>();
            // Zoom steps in ascending order from 0.1 to 8.0, with 1.0 in the middle of the list.
            this.zoomLevels = new double[] { 0.1, 0.25, 0.5, 0.8, 1.0, 1.5, 2.0, 3.0, 4.0, 8.0 };
            this.renderLayers = new List<CanvasRenderer.Layer>();
            this.renderPasses = new List<CanvasRenderer.RenderPass>();
            this.selectionChangedEvent = new WeakEvent<ValueEventArgs<SelectionChange>>();

            // Client must be assigned before InitializeScrollControls, because that method reads
            // Client.GetScrollOptions().
            this.Client = application;
            this.SetInputHandler(new EditorInputHandler(this));
            this.InitializeScrollControls();
            this.dragDropHandler = new Editor.DragDropHandler(this);
            this.clipboardHandler = new Editor.ClipboardHandler(this);
            // The primary command is created with true for its second argument, and the secondary
            // with false. Each is registered as soon as it is built, and its label comes from the
            // string table.
            this.primaryCommand = CommandFactory.Create(Shortcuts.GetPrimary(), true, new EventHandler(this.OnPrimaryCommand), StringTable.Get(189214), false);
            this.RegisterCommand(this.primaryCommand);
            this.secondaryCommand = CommandFactory.Create(Shortcuts.GetSecondary(), false, new EventHandler(this.OnSecondaryCommand), StringTable.Get(189244), false);
            this.RegisterCommand(this.secondaryCommand);
            // An invisible marker is added to the canvas as a child.
            Marker marker = new Marker();
            marker.Visible = false;
            this.hiddenMarker = marker;
            this.canvas.AddChild(this.hiddenMarker, true);
            // Defaults are applied only after the controls exist. Canvas events are subscribed
            // next, and state is initialized last.
            this.ApplyDefaultOptions();
            this.SubscribeCanvasEvents();
            this.InitializeState();
        }

        /// <summary>
        /// Builds an 18 by 18 origin button whose tooltip shows the MoveToOrigin binding. The
        /// scroll bars get the same 18-unit thickness, and both are configured with identical
        /// values before layout.
        /// </summary>
        public void InitializeScrollControls()
        {
            HotKey moveToOrigin = this.keyBindings.GetBindings().MoveToOrigin;
            CornerButton button = new CornerButton();
            button.SetSize(new SizeD(18d, 18d));
            button.ToolTip = ToolTipFormatter.Format(moveToOrigin.GetDisplayName(), moveToOrigin.Info.Shortcut, false);
            this.originButton = button;
            this.originButton.AddClickHandler(new EventHandler<ButtonClickEventArgs>(this.OnOriginButtonClick));
            this.horizontalScrollBar.SetHeight(18d);
            this.horizontalScrollBar.Editor = this;
            this.horizontalScrollBar.Configure(100, 1.0, StringTable.Get(189270));
            this.verticalScrollBar.SetWidth(18d);
            this.verticalScrollBar.Editor = this;
            this.verticalScrollBar.Configure(100, 1.0, StringTable.Get(189270));
            this.LayoutScrollControls();
            // The scroller wraps the canvas and uses the client's scroll options, so Client must
            // already be set.
            this.SetScroller(ScrollController.Create(this.canvas, this.Client.GetScrollOptions()));
            // The canvas takes the shared static canvas size.
            this.canvas.Size = Editor.GetCanvasSize();
            // The host is the canvas host, so the scroll and resize callbacks are tied to this
            // canvas.
            this.GetHost().Scrolled += new EventHandler<CanvasScrollEventArgs>(this.OnHostScrolled);
            this.GetHost().AddResizeHandler(new EventHandler(this.OnHostResized));
            // Drop and paste each get their own list holding the same two formats: metafile
            // picture, then DIB.
            List<clipboard_formats> formats2 = new List<clipboard_formats>();
            formats2.Add(clipboard_formats.cf_metafilepict);
            formats2.Add(clipboard_formats.cf_dib);
            this.SetDropFormats(formats2);
            List<clipboard_formats> formats1 = new List<clipboard_formats>();
            formats1.Add(clipboard_formats.cf_metafilepict);
            formats1.Add(clipboard_formats.cf_dib);
            this.SetPasteFormats(formats1);
            // The origin button, both scroll bars and the scroller become child elements, with the
            // scroller added last.
            this.AddChildElements(new VisualElement[]
            {
                this.originButton,
                this.horizontalScrollBar,
                this.verticalScrollBar,
                this.GetScroller()
            });
        }

        private void OnOriginButtonClick(object sender, ButtonClickEventArgs e) => this.MoveToOrigin();

        /// <summary>
        /// Connects every mouse, drag, key, wheel and focus event of the canvas to its handler. The
        /// constructor calls it once.
        /// </summary>
        private void SubscribeCanvasEvents()
        {
            this.canvas.MouseDown += new EventHandler<CanvasMouseEventArgs>(this.OnCanvasMouseDown);
            this.canvas.AddMouseUpHandler(new EventHandler<CanvasMouseEventArgs>(this.OnCanvasMouseUp));
            this.canvas.AddMouseMoveHandler(new EventHandler<CanvasMouseEventArgs>(this.OnCanvasMouseMove));
            this.canvas.AddMouseLeaveHandler(new EventHandler(this.OnCanvasMouseLeave));
            this.canvas.AddDoubleClickHandler(new EventHandler<CanvasMouseEventArgs>(this.OnCanvasDoubleClick));
            this.canvas.AddMouseHoverHandler(new EventHandler<CanvasMouseEventArgs>(this.OnCanvasMouseHover));
            this.canvas.AddMouseClickHandler(new EventHandler<CanvasMouseEventArgs>(this.OnCanvasMouseClick));
            this.canvas.AddDragStartHandler(new EventHandler<CanvasDragEventArgs>(this.OnCanvasDragStart));
            this.canvas.AddDragMoveHandler(new EventHandler<CanvasDragEventArgs>(this.OnCanvasDragMove));
            this.canvas.AddDragEndHandler(new EventHandler<CanvasDragEventArgs>(this.OnCanvasDragEnd));
            this.canvas.AddDragCancelHandler(new EventHandler<CanvasDragEventArgs>(this.OnCanvasDragCancel));
            this.canvas.AddKeyDownHandler(new EventHandler<CanvasKeyEventArgs>(this.OnCanvasKeyDown));
            this.canvas.AddKeyUpHandler(new EventHandler<CanvasKeyEventArgs>(this.OnCanvasKeyUp));
            this.canvas.AddMouseWheelHandler(new EventHandler<CanvasWheelEventArgs>(this.OnCanvasMouseWheel));
            this.canvas.AddKeyPressHandler(new EventHandler<CanvasKeyEventArgs>(this.OnCanvasKeyPress));
            this.canvas.AddLostFocusHandler(new EventHandler(this.OnCanvasLostFocus));
        }

        /// <summary>
        /// Every event in this class is a WeakEvent, raised with this editor as the sender.
        /// </summary>
        private void RaiseHotKey(HotKeyEventArgs e) => this.hotKeyEvent.Raise(this, e);

        private void RaiseViewChanged(EventArgs e) => this.viewChangedEvent.Raise(this, e);

        /// <summary>
        /// Only raises the reference-diagram-requested event. Opening the diagram is left to
        /// whoever handles that event.
        /// </summary>
        public void OpenReferenceDiagram(ReferenceDiagramObject e)
        {
            this.referenceDiagramRequestedEvent.Raise(this, new ValueEventArgs<ReferenceDiagramObject>(e));
        }

        /// <summary>
        /// Only a repeater that is not inner opens anything: its base diagram goes to OpenDiagram
        /// with a null second argument. Inner repeaters are ignored.
        /// </summary>
        public void OpenRepeater(Repeater re)
        {
            if (!re.IsInnerRepeater)
            {
                this.OpenDiagram(re.BaseDiagram, null);
            }
        }

        private void RaiseCanvasChanged(EventArgs e) => this.canvasChangedEvent.Raise(this, e);

        private void RaiseGeometryEdited(ValueEventArgs<(Rect, GeometryEditType)> e) => this.geometryEditedEvent.Raise(this, e);

        /// <summary>
        /// The viewport cache is invalidated before handlers run, so any handler reading it does
        /// not get values from before the zoom.
        /// </summary>
        private void RaiseZoomChanged(EventArgs e)
        {
            this.InvalidateViewportCache(true);
            this.zoomChangedEvent.Raise(this, e);
        }

        /// <summary>
        /// Clears the viewport cache before notifying, in the same way as the zoom event.
        /// </summary>
        private void RaiseViewportChanged(EventArgs e)
        {
            this.InvalidateViewportCache(true);
            this.viewportChangedEvent.Raise(this, e);
        }

        /// <summary>
        /// Each Add and Remove pair wraps one weak event. Add always passes true as its second
        /// argument.
        /// </summary>
        public void AddHotKeyHandler(EventHandler<HotKeyEventArgs> value) => this.hotKeyEvent.Add(value, true);

        public void RemoveHotKeyHandler(EventHandler<HotKeyEventArgs> value) => this.hotKeyEvent.Remove(value);

        public void AddViewChangedHandler(EventHandler value) => this.viewChangedEvent.Add(value, true);

        public void RemoveViewChangedHandler(EventHandler value) => this.viewChangedEvent.Remove(value);

        public void AddReferenceDiagramRequestedHandler(EventHandler<ValueEventArgs<ReferenceDiagramObject>> value) => this.referenceDiagramRequestedEvent.Add(value, true);

        public void RemoveReferenceDiagramRequestedHandler(EventHandler<ValueEventArgs<ReferenceDiagramObject>> value) => this.referenceDiagramRequestedEvent.Remove(value);

        public void AddRepeaterRequestedHandler(EventHandler<ValueEventArgs<Repeater>> value) => this.repeaterRequestedEvent.Add(value, true);

        public void RemoveRepeaterRequestedHandler(EventHandler<ValueEventArgs<Repeater>> value) => this.repeaterRequestedEvent.Remove(value);

        public void AddContentChangedHandler(EventHandler value) => this.contentChangedEvent.Add(value, true);
    }
}
