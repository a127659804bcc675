using System;
using Argo.Extensions;
using DrxM;
using hOX;
using irxv;
using KrT3;
using lrbk;
using xrnm;

namespace Argo.Adorners {
    /// <summary>
    /// Represents an adorner that renders a draggable scroll bar thumb on an element.
    /// </summary>
    internal class ScrollBarAdorner {
        private QrEs.KrEP _Target;

        private bool _Enabled;

        private bool _Visible;

        private double _ThumbRatio;

        private prxs _TrackBounds;

        private prxs _HitBounds;

        private bool _IsUpdatingValue;

        private double _Value;

        private readonly EventHelpers.WeakEvent _ChangedHandlers;

        private bool _IsDragging;

        private srxh _DragOffset;

        private bool _IsHovered;

        private srxh _LastMousePoint;

        public ScrollBarAdorner(QrEs.KrEP target) {
            Lraj.eraw.uYtZJ6();
            _ChangedHandlers = new EventHelpers.WeakEvent();
            Target = target;
        }

        /// <summary>
        /// Gets or sets the target of the adorner.
        /// </summary>
        public QrEs.KrEP Target {
            get {
                return _Target;
            }
            set {
                _Target = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the thumb is shown while the adorner is visible.
        /// </summary>
        public bool Enabled {
            get {
                return _Enabled;
            }
            set {
                _Enabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the adorner is visible or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if visible; otherwise, <c>false</c>. The default value is <c>false</c>.
        /// </value>
        public bool Visible {
            get {
                return _Visible;
            }
            set {
                _Visible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the length of the thumb relative to the length of the track.
        /// </summary>
        public double ThumbRatio {
            get {
                return _ThumbRatio;
            }
            set {
                _ThumbRatio = value;
            }
        }

        /// <summary>
        /// Gets the hit area of the track; setting it assigns the track bounds.
        /// </summary>
        public prxs Bounds {
            get {
                return _HitBounds;
            }
            set {
                _TrackBounds = value;
                // The hit area is the track thickened to a scaled width, so it can be larger than
                // the drawn track; the track bounds drive layout and the hit bounds drive the
                // getter.
                _HitBounds = Expand(_TrackBounds, B7o.O78.cq50().XF7x() * ControlExtensions.Scale(Target));
            }
        }

        private bool IsHorizontal {
            get {
                // Orientation is inferred from shape; a square track counts as vertical.
                return _TrackBounds.Width > _TrackBounds.Height;
            }
        }

        private double ScrollRange {
            get {
                if (IsHorizontal) {
                    double width = _TrackBounds.Width;
                    wrnp thumbSize = ThumbSize;
                    // ScrollRange is the distance the thumb's leading edge can travel; when the
                    // thumb fills the track it is zero.
                    return width - thumbSize.Width;
                }
                double height = _TrackBounds.Height;
                wrnp thumbSize2 = ThumbSize;
                return height - thumbSize2.Height;
            }
        }

        /// <summary>
        /// Gets or sets the scroll position, clamped between 0.0 and 1.0.
        /// </summary>
        public double Value {
            get {
                return _Value;
            }
            set {
                // Reentrancy guard: a Changed handler that sets Value again is ignored until the
                // outer set finishes.
                if (_IsUpdatingValue) {
                    return;
                }
                _IsUpdatingValue = true;
                double previous = _Value;
                _Value = global::MathUtilities.MathExtensions.Clamp(value, 0.0, 1.0);
                // The comparison uses the unclamped input, so a request outside 0..1 still
                // notifies and invalidates even when the stored value stays at its bound.
                if (Math.Abs(previous - value) > 0.0001) {
                    Invalidate();
                    OnChanged(EventArgs.Empty);
                }
                _IsUpdatingValue = false;
            }
        }

        /// <summary>
        /// Occurs when the scroll position changes.
        /// </summary>
        public event EventHandler Changed {
            add {
                _ChangedHandlers.Add(value, true);
            }
            remove {
                _ChangedHandlers.Remove(value);
            }
        }

        private void OnChanged(EventArgs e) {
            _ChangedHandlers.Raise(this, e);
        }

        private prxs ThumbBounds {
            get {
                prxs thumb = new prxs(ThumbLocation, ThumbSize);
                if (_IsHovered) {
                    return Expand(thumb, B7o.O78.cq50().yF7S() * ControlExtensions.Scale(Target));
                }
                return thumb;
            }
        }

        private srxh ThumbLocation {
            get {
                // Value is clamped again here, so ThumbLocation stays within the track.
                double offset = global::MathUtilities.MathExtensions.Clamp(Value, 0.0, 1.0) * ScrollRange;
                if (IsHorizontal) {
                    return new srxh(_TrackBounds.X + offset, _TrackBounds.Y);
                }
                return new srxh(_TrackBounds.X, _TrackBounds.Y + offset);
            }
        }

        private wrnp ThumbSize {
            get {
                wrnp size = _TrackBounds.Size;
                double length = IsHorizontal ? size.Width : size.Height;
                // Ratios above 1 are capped so the thumb never exceeds the track length.
                double thumbLength = Math.Min(ThumbRatio, 1.0) * length;
                // Thumbs are kept at least 80 long unless the track itself is 80 or shorter; a 400
                // track with ratio 0.1 gives 80 rather than 40.
                double finalLength = (length <= 80.0) ? thumbLength : Math.Max(thumbLength, 80.0);
                if (IsHorizontal) {
                    return new wrnp(finalLength, size.Height);
                }
                return new wrnp(size.Width, finalLength);
            }
        }

        private srxh ToLocal(srxh point) {
            return point - _TrackBounds.Location;
        }

        private double ValueAt(srxh point) {
            point = ToLocal(point);
            // Divides by the full track length, not ScrollRange, so a click maps the point itself
            // to a value rather than centring the thumb.
            srxh relative = point / _TrackBounds.Size;
            if (IsHorizontal) {
                return relative.X;
            }
            return relative.Y;
        }

        /// <summary>
        /// Method to call from the parent element when a mouse down occurs.
        /// </summary>
        /// <param name="mousePoint">The mouse point.</param>
        public void MouseDown(srxh mousePoint) {
            // Clicking outside the thumb jumps the value first, so the drag offset below is taken
            // from the thumb's new position.
            if (!ThumbBounds.Contains(mousePoint)) {
                Value = ValueAt(mousePoint);
            }
            _IsDragging = true;
            // Keeping the grab offset stops the thumb from snapping its edge to the cursor while
            // dragging.
            _DragOffset = mousePoint - ThumbLocation;
        }

        /// <summary>
        /// Method to call from the parent element when a mouse move occurs.
        /// </summary>
        /// <param name="mousePoint">The mouse point.</param>
        public void MouseMove(srxh mousePoint) {
            if (_IsDragging) {
                // With a zero ScrollRange this divides by zero; the result then goes through the
                // Value clamp.
                srxh position = (ToLocal(mousePoint) - _DragOffset) / ScrollRange;
                Value = IsHorizontal ? position.X : position.Y;
            }
        }

        /// <summary>
        /// This method is called from the parent element when a mouse up occurs.
        /// </summary>
        public void MouseUp() {
            _IsDragging = false;
            // Hover changes are deferred during a drag, so the last pointer position is replayed
            // once dragging ends.
            UpdateHover(_LastMousePoint);
        }

        /// <summary>
        /// Forces invalidation of the thumb area.
        /// </summary>
        public void Invalidate() {
            krTG root = Target.Root;
            if (root != null) {
                // Invalidates the current thumb rectangle, including the hover expansion when
                // hovered.
                root.gF8K(ThumbBounds);
            }
        }

        /// <summary>
        /// Draws the thumb on the specified canvas.
        /// </summary>
        /// <param name="canvas">The canvas to draw on.</param>
        public void Render(FrbA canvas) {
            // A drag in progress keeps the thumb drawn even after it is disabled or hidden.
            if (!(Enabled && Visible) && !_IsDragging) {
                return;
            }
            TOf renderer = TOf.Current;
            prxs srect = ThumbBounds;
            double size;
            if (!_IsHovered) {
                size = 0.0;
            } else {
                size = B7o.O78.cq50().MF7V();
            }
            renderer.EqaI(canvas, srect, size, false);
        }

        private prxs Expand(prxs rect, double thickness) {
            // Only the cross axis changes: delta is the target thickness minus the current one,
            // and the rect moves back by delta while growing by delta, so its far edge stays put.
            // A 6-high horizontal rect expanded to 10 moves up 4 and becomes 10 high.
            double delta = thickness - (IsHorizontal ? rect.Height : rect.Width);
            srxh shift = IsHorizontal ? new srxh(0.0, delta) : new srxh(delta, 0.0);
            wrnp growth = IsHorizontal ? new wrnp(0.0, delta) : new wrnp(delta, 0.0);
            return new prxs(rect.Location - shift, rect.Size + growth);
        }

        private prxs ThumbHitBounds {
            get {
                return Expand(new prxs(ThumbLocation, ThumbSize), B7o.O78.cq50().XF7x() * ControlExtensions.Scale(Target));
            }
        }

        internal void UpdateHover(srxh mousePoint) {
            if (_IsDragging) {
                // While dragging the hover state is frozen and only the position is recorded for
                // MouseUp.
                _LastMousePoint = mousePoint;
                return;
            }
            bool hovered = ThumbHitBounds.Contains(mousePoint);
            if (_IsHovered != hovered) {
                _IsHovered = hovered;
                Invalidate();
            }
        }
    }
}
