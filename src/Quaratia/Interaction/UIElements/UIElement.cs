/*
 * UIElement is the abstract base for editor visuals that carry stored bounds, visibility, draw
 * ordering and input hooks. Stored bounds are turned into on-screen bounds by AdjustBounds, which
 * uses the Global.Mode rules for the element's ScalingMode and the diagram's zoom ratio. SetBounds
 * first adds the old area to a dirty region, then stores the new value and raises Changed through
 * a weak event wrapper. Repaint code collects that region with TakeDirtyBounds, which also resets
 * it. The input and resize hooks do nothing or return false unless a subclass overrides them.
 */
using System;
using System.Diagnostics;
using Quaratia.Diagram;
using Quaratia.Platform;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using DoubleUtil = global::Quaratia.Platform.MathUtil;

namespace Quaratia.Interaction.UIElements {
    /// <summary>
    /// Base class for any visual element that has a location and size.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - Order:{Order} - Visible:{Visible}")]
    public abstract class UIElement {
        /// <summary>
        /// May be null; AdjustBounds checks for this and then returns bounds unscaled.
        /// </summary>
        private readonly Editor editor_;

        /// <summary>
        /// Backs PositionInZ; when true, SortOrder is 1 instead of 0.
        /// </summary>
        private bool flat;

        private int order;
        // Visibility
        private bool visible = true;

        private Anchor anchor;

        private Quaratia.Platform.MovementFreedom movementFreedom;

        private KeyAction elementKeyAction;
        /// <summary>
        /// Holds the Changed subscribers; NotifyPropertyChanged raises through it with this element
        /// as sender.
        /// </summary>
        private readonly WeakEventsWrapper weakEventsWrapper;

        /// <summary>
        /// Union of every area invalidated since the last TakeDirtyBounds call.
        /// </summary>
        private DrawingRect dirtyBounds;
        private Rect bounds = Rect.Empty;

        public abstract void Render(Graphics graphics);

        protected UIElement(Editor editor) {
            weakEventsWrapper = new WeakEventsWrapper();

            this.editor_ = editor;
            // Every element starts with the default key action until a subclass or caller replaces
            // it.
            ElementKeyAction = KeyAction.CreateDefault();
        }

        protected internal Editor Editor {
            get {
                return editor_;
            }
        }

        protected EvaluationContext EvaluationContext {
            get { return Editor.EvaluationContext; }
        }

        public bool PositionInZ {
            get { return flat; }
            protected set { flat = value; }
        }

        /// <summary>
        /// Defines how the UIElement's location and size is calculated at different zoom levels.
        /// </summary>
        protected virtual Quaratia.Platform.ScalingMode ScalingMode {
            get { return Quaratia.Platform.ScalingMode.Scalable; }
        }

        public virtual bool Selectable {
            get { return true; }
        }

        public virtual Point Center {
            get { return BoundsAtCurrentZoom.Center; }
        }

        internal int Order {
            get { return order; }
            set { order = value; }
        }

        public virtual int SortOrder {
            get { return flat ? 1 : 0; }
        }

        public virtual bool Visible {
            get {
                return visible;
            }
            set {
                // Assigning the current value raises no Changed event.
                if (visible != value) {
                    visible = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        public virtual bool IsPageSendable {
            get { return false; }
        }

        public virtual Anchor Anchor {
            get {
                return anchor;
            }
            set {
                anchor = value;
            }
        }

        public virtual Quaratia.Platform.MovementFreedom MovementFreedom {
            get { return movementFreedom; }
            set { movementFreedom = value; }
        }

        public virtual KeyAction ElementKeyAction {
            get {
                return elementKeyAction;
            }
            set {
                elementKeyAction = value;
            }
        }

        public event EventHandler Changed {
            add { weakEventsWrapper.Add(value, true); }
            remove { weakEventsWrapper.Remove(value); }
        }

        /// <summary>
        /// Adds the current bounds to the area that has to be repainted.
        /// </summary>
        public void InvalidateBounds() {
            // Uses the current zoom-adjusted BoundingRect, so calling this before bounds change
            // keeps the old area in the repaint region.
            dirtyBounds = RectUtil.Union(dirtyBounds, BoundingRect, true);
        }

        /// <summary>
        /// Returns the area that has to be repainted and clears it.
        /// </summary>
        public DrawingRect TakeDirtyBounds() {
            // Read then reset, so each invalidated area is handed out once; a second call with no
            // new invalidation returns Empty.
            DrawingRect result = dirtyBounds;
            dirtyBounds = DrawingRect.Empty;
            return result;
        }

        /// <summary>
        /// Notifies the listeners that the state of this element has changed.
        /// </summary>
        public virtual void NotifyPropertyChanged() {
            weakEventsWrapper.Raise(this, EventArgs.Empty);
        }

        public Rect BoundsAtCurrentZoom {
            get {
                return AdjustBounds(bounds);
            }
        }

        public DrawingRect BoundingRect {
            get { return BoundsAtCurrentZoom.BoundingRect; }
        }

        private Rect AdjustBounds(Rect rect) {
            // Modes that do not zoom-adjust this ScalingMode get the stored bounds unchanged.
            if (!Global.Mode.IsZoomAdjusted(ScalingMode)) {
                return rect;
            }
            if (Editor == null || Editor.Diagram == null) {
                return rect;
            }

            var zoomRatio = Editor.Diagram.ZoomRatio();
            // A ratio at or near zero would make 1 / zoomRatio huge or infinite, so the rectangle
            // is left as stored.
            if (DoubleUtil.LessThanOrClose(zoomRatio, 1e-5)) {
                return rect;
            }
            // A ratio of 1 gives a factor of 0, so no change; 0.5 gives 1; 2 gives -0.5.
            var zoomFactor = 1d / zoomRatio - 1d;

            var position = Global.Mode.GetPosition(ScalingMode);
            // The resize amount is the rectangle's own size times the factor, anchored at the
            // position the mode picks for this ScalingMode.
            var resized = rect.Resize(rect.Size * zoomFactor, position, default(Size));

            if (!Global.Mode.AdjustsLocation(ScalingMode)) {
                return resized;
            }
            // Also offsets the rectangle by its own location times the factor: with factor 1, a
            // location of (10,20) ends at (20,40).
            return resized + resized.Location * zoomFactor;
        }

        public void SetBounds(Rect value) {
            // Invalidation runs before the assignment so the old area is marked for repaint; the
            // new area is not added here.
            InvalidateBounds();
            bounds = value;
            NotifyPropertyChanged();
        }

        public void SetBounds(DrawingRect rect) {
            // A DrawingRect is wrapped into a Rect with 0 as the extra constructor argument.
            SetBounds(new Rect(rect, 0d));
        }

        public void SetBounds(IShape shape) {
            if (shape is DrawingRect rect) {
                SetBounds(rect);
            } else {
                // Any shape that is not a DrawingRect must be a Rect, or this cast throws
                // InvalidCastException.
                SetBounds((Rect)shape);
            }
        }

        public bool HitTest(Point point) {
            // Tests against the zoom-adjusted bounds, so hits match where the element is drawn,
            // not its stored bounds.
            return this.BoundsAtCurrentZoom.Contains(point);
        }

        public virtual void ResizeUI(double dx, double dy, Point preservePoint) { }

        public virtual void ResizeUI(double dx, double dy, Point preservePoint, Graphics graphics) {
            // The default ignores graphics and forwards to the three-argument overload.
            ResizeUI(dx, dy, preservePoint);
        }

        public virtual void Moved(double dx, double dy) {
        }

        public virtual bool HandleMouseUp(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left) {
            return false;
        }

        public virtual bool IsMouseHitTestBounds() {
            return false;
        }

        public virtual bool HandleKeyDown() {
            return false;
        }

        public virtual bool HandleMouseDown(Point point) {
            return false;
        }

        public virtual bool HandleKeyUp() {
            return false;
        }

        public virtual bool HandleMouseMove(Point point) {
            return false;
        }

        public virtual bool HandleKeyChar() {
            return false;
        }

        public virtual bool HandleDoubleClick(Point point) {
            return false;
        }

        public virtual bool CanHandleKeyEvent() {
            return false;
        }

        public virtual bool IsMouseActionSelectable(IUIElementMouseAction ma) {
            return false;
        }

        internal DrawingRect GetDeviceBounds(Graphics graphics) {
            // Bounds are normalized before conversion to device coordinates with the given
            // graphics.
            return RectUtil.ToDevice(BoundsAtCurrentZoom.Normalize(), graphics);
        }
    }
}
