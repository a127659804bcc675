/*
 * Hosts a flat list of top-level controls on a platform surface and manages scrolling,
 * invalidation, hover, pointer capture, drag targets, focus and keyboard input for them. Concrete
 * subclasses supply the platform side: scroll application, coordinate mapping, mouse capture,
 * editors and repaint requests. A host can be nested inside another host's control through
 * HostingControl, in which case capture, hover and drag-target state live only on the root host
 * and nested hosts read and write them through ParentHost. Pointer and drag events are mapped to
 * root coordinates, hit-tested on the root host, tunnelled down as previews and bubbled back up as
 * handlers. Keyboard events start at the focused control and bubble through its parents before the
 * window and Tab navigation get a turn.
 */
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
#pragma warning disable 1591

#nullable enable

namespace Quaratia.Platform
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public abstract class ControlHost
    {
        private string? name;
        private HostWindow? window;
        private Control? hostingControl;
        public static bool EnableDiagnostics;
        private bool visible;
        /// <summary>
        /// Created lazily by the Refreshed add accessor; stays null until a handler is attached.
        /// </summary>
        private EventSource? refreshed;
        /// <summary>
        /// When non-null, invalidation is sent to this surface in scrolled content coordinates and
        /// Render skips drawing the controls itself.
        /// </summary>
        public Surface? RenderSurface;
        private bool isSuspended;
        private readonly List<Control> controls;
        /// <summary>
        /// Only read and written on the root host; nested hosts route through the CapturedControl
        /// property to their ParentHost.
        /// </summary>
        private Control? capturedControl;
        private Size contentSize;
        private Vector2 scrollOrigin;
        private bool canScroll;
        private EventSource<ScrolledEventArgs>? scrolled;
        private EventSource? layout;
        private EventSource? contentSizeChanged;
        private EventSource<EventArgs>? visibleChanged;
        /// <summary>
        /// Added to ScrollOrigin as the lower bound in ScrollTo, but not in ClampScrollPosition.
        /// </summary>
        private Vector2 scrollPadding;
        private EventSource<PointerEventArgs>? mouseDown;
        private EventSource<PointerEventArgs>? previewMouseDown;
        /// <summary>
        /// Open transient items such as popups; CloseTransients closes and empties this list on
        /// mouse-down and double-click.
        /// </summary>
        private readonly UniqueList<ITransient> transients;
        private bool isMouseUpdateSuspended;
        /// <summary>
        /// Set by UpdateMouse while updates are suspended so that lifting the suspension runs the
        /// deferred update.
        /// </summary>
        private bool isMouseUpdatePending;
        private EventSource<PointerEventArgs>? mouseMove;
        /// <summary>
        /// Root-host storage for the hovered control; nested hosts go through the HoveredControl
        /// property.
        /// </summary>
        private Control? hoveredControl;
        private EventSource? focusedControlChanged;
        private Control? focusedControl;
        /// <summary>
        /// Process-wide host; Clear resets it when it points to this host, and ClearFocus and
        /// RestoreFocus read it.
        /// </summary>
        public static ControlHost? ActiveHost;
        /// <summary>
        /// Root-host storage for the control currently under a drag; nested hosts go through
        /// DragTarget.
        /// </summary>
        private Control? dragTarget;

        /// <summary>
        /// Called by ScrollTo after clamping and rounding, letting the subclass adjust the final
        /// position before it is compared and applied.
        /// </summary>
        protected abstract Vector2 CoerceScrollPosition( Vector2 position);

        public abstract Vector2 ScrollPosition { get; set; }

        /// <summary>
        /// Receives the new position first and the previous one second; ScrollTo calls it only when
        /// the two differ.
        /// </summary>
        protected abstract void ApplyScroll( Vector2 newPosition, Vector2 oldPosition);

        public abstract Size ViewportSize { get; }

        public abstract Size DisplaySize { get; }

        public abstract Vector2 PointToScreen( Vector2 point);

        public abstract Vector2 PointFromScreen( Vector2 point);

        public abstract void ShowHint( Control control, Vector2 location, string text);

        public abstract void NotifyMouseLeave();

        public abstract void AttachEditor( EditableControl control);

        public abstract void DetachEditor( EditableControl control);

        public abstract void UpdateEditor( EditableControl control);

        public abstract void InvalidateAll();

        public abstract void Invalidate( Rect rect);

        public abstract void ReleaseSurface( Surface surface);

        public abstract void Invalidate( Surface surface, Rect? rect = default);

        /// <summary>
        /// Invoked by Capture on every call, even when the control already holds the capture.
        /// </summary>
        protected abstract void CaptureMouse();

        protected abstract void ReleaseMouse();

        public abstract AxDragDropEffects GetDropEffect( DragData data, AxDragDropEffects allowedEffects);

        public abstract TextMeasurer CreateTextMeasurer( RichTextServices.LineHeightOptions options);

        public abstract Vector2 MousePosition { get; }

        public abstract bool IsActive { get; set; }

        /// <summary>
        /// HandleMouseDown stops before dispatching to controls when this returns false; Focus and
        /// ClearFocus call it and ignore the result.
        /// </summary>
        protected abstract bool CommitEdit();

        public abstract IDisposable BeginUpdate();

        #region Constructor

        /// <summary>
        /// A new host starts visible, scrollable, with empty content, zero scroll origin and
        /// padding, and no controls.
        /// </summary>
        protected ControlHost()
        {
            visible = true;
            controls = new List<Control>();
            contentSize = Size.Empty;
            scrollOrigin = Vector2.Zero;
            canScroll = true;
            scrollPadding = Vector2.Zero;
            transients = new UniqueList<ITransient>();
        }

        #endregion Constructor

        public string? Name
        {
            get => name;
            set => name = value;
        }

        public HostWindow? Window
        {
            get => window;
            // Assigning the window pushes it to every IWindowAware control in the whole tree, not
            // only to the top-level controls.
            set
            {
                window = value;
                foreach( var control in Controls)
                {
                    PropagateWindow( control);
                }
            }
        }

        /// <summary>
        /// Depth-first walk: the control itself is attached before its children are visited.
        /// </summary>
        private void PropagateWindow( Control control)
        {
            if( control is IWindowAware windowAware)
            {
                windowAware.AttachWindow( Window);
            }
            foreach( var child in control.Controls)
            {
                PropagateWindow( child);
            }
        }

        internal Control? HostingControl
        {
            get => hostingControl;
            set => hostingControl = value;
        }

        /// <summary>
        /// The host that owns the control this host is embedded in, or null for a root host.
        /// </summary>
        private ControlHost? ParentHost
        {
            get
            {
                var control = HostingControl;
                if( control == null)
                {
                    return null;
                }
                return control.Host;
            }
        }

        /// <summary>
        /// Follows ParentHost recursively; for a host that is not nested the result is the host
        /// itself.
        /// </summary>
        private ControlHost RootHost
        {
            get
            {
                if( ParentHost != null)
                {
                    return ParentHost.RootHost;
                }
                return this;
            }
        }

        public event EventHandler Refreshed
        {
            // The event source is created on first subscription, so NotifyRefreshed is a no-op
            // until someone subscribes.
            add
            {
                if( refreshed == null)
                {
                    refreshed = new EventSource();
                }
                refreshed.Add( value, true);
            }
            remove
            {
                // The field is copied to a local before the null check; removing from a host with
                // no subscribers does nothing.
                var source = refreshed;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        public void NotifyRefreshed()
        {
            var source = refreshed;
            if( source != null)
            {
                source.Raise( this, EventArgs.Empty);
            }
        }

        public void RefreshControls()
        {
            foreach( var control in Controls)
            {
                control.Refresh();
            }
        }

        public Control ToolTipControl => PlatformServices.Current.GetToolTipControl( this);

        public void ShowToolTip( ToolTipInfo info)
        {
            // The tooltip location is given relative to info.Control and is mapped into window
            // coordinates before the platform shows it.
            PlatformServices.Current.ShowToolTip( info, info.Control.MapToWindow( info.Location), this);
        }

        public void HideToolTip()
        {
            PlatformServices.Current.HideToolTip( this);
        }

        public virtual Rect GetInvalidRect( Control control, bool invalidateChildren = false)
        {
            return control.VisualBounds;
        }

        public void InvalidateControl( Control control, bool invalidateChildren = false)
        {
            // Subclasses can widen or change the area through GetInvalidRect; the base version
            // uses the control's visual bounds.
            InvalidateControlRect( GetInvalidRect( control, invalidateChildren), control);
        }

        public void InvalidateControlRect( Rect rect, Control control)
        {
            // A cached control has its cache marked dirty so its next render rebuilds it, in
            // addition to the repaint request below.
            if( control.IsCached)
            {
                control.IsCacheDirty = true;
            }
            // The rectangle arrives in control coordinates and is moved into host coordinates
            // while keeping its size.
            rect.Location = control.MapToHost( rect.Location, true);
            if( RenderSurface != null)
            {
                // Surface invalidation is in content coordinates, so the current scroll offset is
                // added; e.g. a rect at (10,20) with scroll (0,100) becomes (10,120).
                Invalidate( RenderSurface, rect + ScrollPosition);
            }
            else
            {
                // Without a surface the rectangle is snapped before being passed to the host-level
                // Invalidate.
                Invalidate( rect.Snap( false));
            }
        }

        public void UpdateCursor()
        {
            // Does nothing when no control is hovered; ResetCursor instead falls back to the
            // default cursor.
            if( HoveredControl != null)
            {
                PlatformServices.Current.SetCursor( HoveredControl.Cursor);
            }
        }

        public void OverrideCursor( Cursor cursor, bool force = false)
        {
            PlatformServices.Current.OverrideCursor( cursor, force);
        }

        public void ResetCursor()
        {
            var platform = PlatformServices.Current;
            Cursor cursor;
            if( HoveredControl != null)
            {
                cursor = HoveredControl.Cursor;
            }
            else
            {
                cursor = Cursor.Default;
            }
            platform.ResetCursor( cursor);
        }

        public bool IsSuspended
        {
            get => isSuspended;
            set => isSuspended = value;
        }

        public bool Visible
        {
            get => visible;
            set
            {
                // VisibleChanged is raised only on a real change; assigning the same value is
                // silent.
                if( visible != value)
                {
                    visible = value;
                    this.OnVisibleChanged( EventArgs.Empty);
                }
            }
        }

        public IEnumerable<Control> Controls => controls;

        public virtual void Clear()
        {
            // ToList takes a snapshot because Remove changes the list being enumerated.
            foreach( var control in Controls.ToList())
            {
                Remove( control, true);
            }
            // A cleared host must not remain the active host, since ClearFocus and RestoreFocus
            // would otherwise target it.
            if( ReferenceEquals( ActiveHost, this))
            {
                ActiveHost = null;
            }
            transients.Clear();
            hoveredControl = null;
            dragTarget = null;
            // Goes through the property setter, so FocusedControlChanged is raised even when focus
            // was already null.
            FocusedControl = null;
            capturedControl = null;
        }

        protected virtual void OnControlAttached( Control control)
        {
        }

        protected virtual void OnControlDetached( Control control)
        {
        }

        public void Add( Control control)
        {
            // Host is assigned before the window is propagated and before invalidation, which maps
            // the control's bounds through its host.
            control.Host = this;
            controls.Add( control);
            PropagateWindow( control);
            InvalidateControl( control, false);
        }

        public void Remove( Control control, bool dispose)
        {
            // Removing a control that is not in the list, or removing it twice, returns without
            // side effects.
            if( !controls.Remove( control))
            {
                return;
            }
            // Focus is dropped while the control is still attached to this host.
            control.Unfocus();
            control.Host = null;
            InvalidateControl( control, false);
            if( dispose)
            {
                control.Dispose();
            }
        }

        /// <summary>
        /// Clears the capture record only; unlike ReleaseCapture it does not release the platform
        /// mouse capture.
        /// </summary>
        public void ClearCapture()
        {
            CapturedControl = null;
        }

        /// <summary>
        /// Reads and writes go up to the root host, so one captured control is shared by a whole
        /// chain of nested hosts.
        /// </summary>
        internal Control? CapturedControl
        {
            get
            {
                if( ParentHost == null)
                {
                    return capturedControl;
                }
                return ParentHost.CapturedControl;
            }
            private set
            {
                if( ParentHost != null)
                {
                    ParentHost.CapturedControl = value;
                }
                else
                {
                    capturedControl = value;
                }
            }
        }

        internal void Capture( Control control)
        {
            CaptureMouse();
            // Capturing the same control again only refreshes the platform capture and sends no
            // capture-lost notification.
            if( ReferenceEquals( CapturedControl, control))
            {
                return;
            }
            var previous = CapturedControl;
            CapturedControl = control;
            // The previous control is told it lost capture after the new one is recorded, so it
            // sees the new state if it queries it.
            if( previous != null)
            {
                previous.OnCaptureLost( EventArgs.Empty);
            }
        }

        public void ReleaseCapture()
        {
            CapturedControl = null;
            ReleaseMouse();
        }

        public void ShowContextMenuAt( Control control, Vector2 location, ContextMenu menu)
        {
            // A point is turned into a zero-size rectangle so both entry points share the same
            // mapping code.
            ShowContextMenu( control, new Rect( location, Size.Empty), menu);
        }

        public void ShowContextMenu( Control control, Rect rect, ContextMenu menu)
        {
            // The rectangle is mapped into window coordinates; a Window must already be assigned
            // when this runs.
            rect.Location = control.MapToWindow( rect.Location);
            Window!.ShowContextMenu( menu, rect);
        }

        public Vector2 ScrollOrigin
        {
            get => scrollOrigin;
            set => scrollOrigin = value;
        }

        public bool CanScroll
        {
            get => canScroll;
            set => canScroll = value;
        }

        /// <summary>
        /// The visible part of the content: top-left at the scroll position, size of the viewport.
        /// </summary>
        public Rect ViewportBounds => new Rect( ScrollPosition, ViewportSize);

        public Size ContentSize
        {
            get => contentSize;
            set
            {
                // On a change the event is raised first and the scroll position is clamped
                // afterwards, so handlers still see the old scroll position.
                if( contentSize != value)
                {
                    contentSize = value;
                    OnContentSizeChanged( EventArgs.Empty);
                    ClampScrollPosition();
                }
            }
        }

        #region Events

        public event EventHandler<ScrolledEventArgs> Scrolled
        {
            add
            {
                if( scrolled == null)
                {
                    scrolled = new EventSource<ScrolledEventArgs>();
                }
                scrolled.Add( value, true);
            }
            remove
            {
                var source = scrolled;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        protected virtual void OnScrolled( ScrolledEventArgs e)
        {
            var source = scrolled;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        public event EventHandler Layout
        {
            add
            {
                if( layout == null)
                {
                    layout = new EventSource();
                }
                layout.Add( value, true);
            }
            remove
            {
                var source = layout;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        /// <summary>
        /// Not virtual, unlike the other On methods; it is raised by PerformLayout.
        /// </summary>
        protected void OnLayout( EventArgs e)
        {
            var source = layout;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        public event EventHandler ContentSizeChanged
        {
            add
            {
                if( contentSizeChanged == null)
                {
                    contentSizeChanged = new EventSource();
                }
                contentSizeChanged.Add( value, true);
            }
            remove
            {
                var source = contentSizeChanged;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        protected virtual void OnContentSizeChanged( EventArgs e)
        {
            var source = contentSizeChanged;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        public event EventHandler<EventArgs> VisibleChanged
        {
            add
            {
                if( visibleChanged == null)
                {
                    visibleChanged = new EventSource<EventArgs>();
                }
                visibleChanged.Add( value, true);
            }
            remove
            {
                var source = visibleChanged;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        protected virtual void OnVisibleChanged( EventArgs e)
        {
            var source = visibleChanged;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        #endregion Events

        /// <summary>
        /// Scrolls by the smallest amount that brings rect into view on each axis; an empty
        /// viewport leaves the position untouched.
        /// </summary>
        public void ScrollIntoView( Rect rect, bool includeLeftEdge = false)
        {
            var viewport = ViewportBounds;
            if( viewport.IsEmpty)
            {
                return;
            }

            // Vertical example: viewport Y 0, height 100, rect 150 to 180; top is 150, bottom is
            // 80, so Y is clamped into 80..150 and becomes 80, aligning the rect's bottom with the
            // viewport's bottom.
            if( rect.Top < viewport.Top  ||  rect.Bottom > viewport.Bottom)
            {
                var top = rect.Top;
                var bottom = rect.Bottom - viewport.Height;
                // When the rect is taller than the viewport the bounds swap order, and the clamp
                // range runs from the bottom-aligned value to the top-aligned value.
                if( top <= bottom)
                {
                    viewport.Y = MathUtil.Clamp( viewport.Y, top, bottom);
                }
                else
                {
                    viewport.Y = MathUtil.Clamp( viewport.Y, bottom, top);
                }
            }

            // The left edge only triggers scrolling when includeLeftEdge is set; overflow on the
            // right always does, and the clamp then still keeps the left edge in reach where the
            // rect fits.
            if( ( includeLeftEdge  &&  rect.Left < viewport.Left)  ||  rect.Right > viewport.Right)
            {
                var left = rect.Left;
                var right = rect.Right - viewport.Width;
                if( left <= right)
                {
                    viewport.X = MathUtil.Clamp( viewport.X, left, right);
                }
                else
                {
                    viewport.X = MathUtil.Clamp( viewport.X, right, left);
                }
            }

            // The result is written through the abstract ScrollPosition setter, not ScrollTo, so
            // neither the padding bound nor the Scrolled event applies here.
            ScrollPosition = viewport.Location;
        }

        public void ScrollControlIntoView( Control control)
        {
            // The control's host bounds are combined with 10 through Rect's addition operator
            // before scrolling; the left edge is not forced into view.
            ScrollIntoView( control.HostBounds + 10d, false);
        }

        public Vector2 ScrollPadding
        {
            get => scrollPadding;
            set => scrollPadding = value;
        }

        /// <summary>
        /// Steps: clamp between ScrollPadding plus ScrollOrigin and ContentSize minus ViewportSize,
        /// round to whole units away from zero, let the subclass coerce, and stop if nothing
        /// changed.
        /// </summary>
        public void ScrollTo( Vector2 position)
        {
            var clamped = position.Clamp( ScrollPadding + ScrollOrigin, ContentSize - ViewportSize);
            position = CoerceScrollPosition( clamped.Round( 0, MidpointRounding.AwayFromZero));
            if( ScrollPosition == position)
            {
                return;
            }
            var previous = ScrollPosition;
            if( position != previous)
            {
                ApplyScroll( position, previous);
            }
            // Scrolled carries the previous and new positions, and UpdateMouse then refreshes
            // hover because content moved under a pointer that stayed still.
            OnScrolled( new ScrolledEventArgs( previous, position));
            UpdateMouse();
        }

        /// <summary>
        /// Keeps the scroll position inside ScrollOrigin and ContentSize minus ViewportSize after
        /// content or layout changes; no rounding, no padding and no Scrolled event.
        /// </summary>
        private void ClampScrollPosition()
        {
            var position = ScrollPosition;
            ScrollPosition = position.Clamp( ScrollOrigin, ContentSize - ViewportSize);
        }

        /// <summary>
        /// Controls get the wheel first; the host scrolls only if no control handled it, scrolling
        /// is enabled and the content exceeds the viewport on at least one axis.
        /// </summary>
        public void HandleMouseWheel( PointerEventArgs e)
        {
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewMouseWheel( args),
                                  ( control, args) => control.OnMouseWheel( args));
            if( e.Handled)
            {
                return;
            }
            if( !CanScroll)
            {
                return;
            }
            if( ContentSize.Width > ViewportSize.Width  ||  ContentSize.Height > ViewportSize.Height)
            {
                // The delta is subtracted, e.g. position (0,200) with delta (0,120) targets
                // (0,80), which ScrollTo then clamps.
                ScrollTo( ScrollPosition - e.Delta);
                e.Handled = true;
            }
        }

        public void HandleMouseUp( PointerEventArgs e)
        {
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewMouseUp( args),
                                  ( control, args) => control.OnMouseUp( args));
        }

        public event EventHandler<PointerEventArgs> MouseDown
        {
            add
            {
                if( mouseDown == null)
                {
                    mouseDown = new EventSource<PointerEventArgs>();
                }
                mouseDown.Add( value, true);
            }
            remove
            {
                var source = mouseDown;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        /// <summary>
        /// Raises the host-level MouseDown event only; controls are reached through
        /// HandleMouseDown's dispatch.
        /// </summary>
        public void TriggerMouseDown( PointerEventArgs e)
        {
            var source = mouseDown;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        public event EventHandler<PointerEventArgs> PreviewMouseDown
        {
            add
            {
                if( previewMouseDown == null)
                {
                    previewMouseDown = new EventSource<PointerEventArgs>();
                }
                previewMouseDown.Add( value, true);
            }
            remove
            {
                var source = previewMouseDown;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        public void TriggerPreviewMouseDown( PointerEventArgs e)
        {
            var source = previewMouseDown;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        /// <summary>
        /// Host-level handlers run before any control, after open transients in this host and all
        /// its parent hosts are closed.
        /// </summary>
        public void HandleMouseDown( PointerEventArgs e)
        {
            CloseTransients();
            TriggerPreviewMouseDown( e);
            if( !e.Handled)
            {
                TriggerMouseDown( e);
            }
            // If committing a pending edit fails, the click is not passed to controls and hover is
            // not updated.
            if( !CommitEdit())
            {
                return;
            }
            // Handled is reset so that a host-level handler marking the event does not stop it
            // from reaching the controls.
            e.Handled = false;
            UpdateHoveredControl( e);
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewMouseDown( args),
                                  ( control, args) => control.OnMouseDown( args));
        }

        public void HandleDoubleClick( PointerEventArgs e)
        {
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewDoubleClick( args),
                                  ( control, args) => control.OnDoubleClick( args));
            // Transients are closed after the controls have seen the double-click, the reverse of
            // mouse-down.
            CloseTransients();
        }

        /// <summary>
        /// Closes each registered transient, empties the list, then repeats on the parent host so
        /// the whole chain up to the root is closed.
        /// </summary>
        private void CloseTransients()
        {
            foreach( var transient in transients)
            {
                transient.Close();
            }
            transients.Clear();
            var parentHost = ParentHost;
            if( parentHost != null)
            {
                parentHost.CloseTransients();
            }
        }

        internal void RegisterTransient( ITransient transient)
        {
            // The UniqueList holds each transient once, so registering it again adds nothing.
            transients.Add( transient);
        }

        public bool IsHovered( Control control)
        {
            return ReferenceEquals( HoveredControl, control);
        }

        public bool IsMouseUpdateSuspended
        {
            get => isMouseUpdateSuspended;
            set
            {
                // Only a real change acts; lifting the suspension runs the deferred update if one
                // was requested meanwhile.
                if( isMouseUpdateSuspended == value)
                {
                    return;
                }
                isMouseUpdateSuspended = value;
                if( !isMouseUpdateSuspended  &&  isMouseUpdatePending)
                {
                    UpdateMouse();
                }
            }
        }

        public IDisposable SuspendMouseUpdate()
        {
            // Wraps SetMouseUpdateSuspended and the current flag with TemporaryValue.Apply and
            // hands back the disposable it returns.
            return TemporaryValue.Apply( new ValueSetter<bool>( SetMouseUpdateSuspended), IsMouseUpdateSuspended);
        }

        public void UpdateMouse()
        {
            // While suspended the update is recorded as pending instead of being performed.
            if( IsMouseUpdateSuspended)
            {
                isMouseUpdatePending = true;
                return;
            }

            // The platform pointer position is converted to host coordinates; a synthetic move is
            // sent only when it falls inside the viewport, edges included.
            var location = PointFromScreen( MousePosition);
            var size = ViewportSize;
            if( size.IsEmpty)
            {
                return;
            }

            if( location.X >= 0d  &&  location.Y >= 0d  &&  location.Y <= size.Height  &&  location.X <= size.Width)
            {
                // The synthetic move has no buttons and zero for the remaining numeric fields,
                // with its location rounded to whole units.
                HandleMouseMove( new PointerEventArgs( AxMouseButtons.None, 0L, location.Round( 0, MidpointRounding.AwayFromZero), 0d, 0d, 0d, 0d, false));
            }
        }

        public event EventHandler<PointerEventArgs> MouseMove
        {
            add
            {
                if( mouseMove == null)
                {
                    mouseMove = new EventSource<PointerEventArgs>();
                }
                mouseMove.Add( value, true);
            }
            remove
            {
                var source = mouseMove;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        public void HandleMouseMove( PointerEventArgs e)
        {
            // Hover is updated before dispatch so that enter and leave notifications reach
            // controls before the move itself.
            UpdateHoveredControl( e);
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewMouseMove( args),
                                  ( control, args) => control.OnMouseMove( args));
            // The host-level MouseMove event fires after the controls, whether or not they handled
            // the move.
            var source = mouseMove;
            if( source != null)
            {
                source.Raise( this, e);
            }
        }

        public void HandleMouseLeave()
        {
            // An undefined location makes UpdateHoveredControl pick no target, so every control on
            // the hovered path gets a leave notification.
            var e = new PointerEventArgs( AxMouseButtons.None, 0L, Vector2.Undefined, 0d, 0d, 0d, 0d, false);
            UpdateHoveredControl( e);
            NotifyMouseLeave();
        }

        public void HandleClick( PointerEventArgs e)
        {
            DispatchPointerEvent( e,
                                  ( control, args) => control.OnPreviewClick( args),
                                  ( control, args) => control.OnClick( args));
        }

        public void PerformLayout()
        {
            // Layout handlers run first, then the scroll position is clamped, then anchors are
            // applied against the viewport bounds so anchored controls follow the visible area.
            OnLayout( EventArgs.Empty);
            ClampScrollPosition();
            foreach( var control in Controls)
            {
                ApplyAnchor( control, ViewportBounds);
            }
        }

        /// <summary>
        /// Stretch wins over alignment on each axis; with neither, bounds on that axis stay
        /// unchanged. Example: host width 800, control width 100, right margin 10 and right
        /// alignment give X = 690.
        /// </summary>
        public static void ApplyAnchor( object control, Rect hostBounds)
        {
            var target = (Control)control;
            var bounds = target.Bounds;
            var anchor = target.Anchor;

            if( PositionExtensions.IsHorizontalStretch( anchor))
            {
                // Stretching copies the host's width but leaves X and the margins untouched.
                bounds.Width = hostBounds.Width;
            }
            else if( PositionExtensions.IsRightAligned( anchor))
            {
                bounds.X = hostBounds.Right - bounds.Width - target.Margin.Right;
            }

            if( PositionExtensions.IsVerticalStretch( anchor))
            {
                bounds.Height = hostBounds.Height;
            }
            else if( PositionExtensions.IsBottomAligned( anchor))
            {
                bounds.Y = hostBounds.Bottom - bounds.Height - target.Margin.Bottom;
            }

            target.Bounds = bounds;
        }

        /// <summary>
        /// Returns null if either control is null; otherwise the first entry in second's
        /// self-and-ancestors chain that also appears in first's chain.
        /// </summary>
        private static Control? FindCommonAncestor( Control? first, Control? second)
        {
            if( first == null)
            {
                return null;
            }
            if( second == null)
            {
                return null;
            }
            var ancestors = ControlTree.GetSelfAndAncestors( first).ToList();
            return ControlTree.GetSelfAndAncestors( second).Intersect( ancestors).FirstOrDefault();
        }

        /// <summary>
        /// Like CapturedControl, this is shared across nested hosts by always reading and writing
        /// the root host's field.
        /// </summary>
        private Control? HoveredControl
        {
            get
            {
                if( ParentHost == null)
                {
                    return hoveredControl;
                }
                return ParentHost.HoveredControl;
            }
            set
            {
                if( ParentHost != null)
                {
                    ParentHost.HoveredControl = value;
                }
                else
                {
                    hoveredControl = value;
                }
            }
        }

        /// <summary>
        /// The location is shifted by the scroll position into content coordinates before
        /// hit-testing.
        /// </summary>
        public Control? FindControlAt( Vector2 location)
        {
            location = location + ScrollPosition;
            Control? found;
            // While a control holds the capture, only that control can be found, and only when the
            // point lies inside its host bounds.
            if( CapturedControl == null)
            {
                found = ControlTree.FindControlAt( controls, location);
            }
            else if( CapturedControl.HostBounds.Contains( location))
            {
                found = CapturedControl;
            }
            else
            {
                found = null;
            }
            // With no hit the hosting control is returned, which is null for a root host.
            if( found == null)
            {
                return HostingControl;
            }
            return found;
        }

        /// <summary>
        /// Unlike FindControlAt, the point is used as given, the captured control is returned
        /// wherever the point lies, and the hit test goes through ControlTree.HitTest.
        /// </summary>
        private Control? FindTarget( Vector2 location)
        {
            var target = CapturedControl;
            if( target == null)
            {
                target = ControlTree.HitTest( controls, location);
            }
            return target;
        }

        private void UpdateHoveredControl( PointerEventArgs e)
        {
            Control? target;
            if( !e.Location.IsUndefined)
            {
                target = FindControlAt( e.Location);
            }
            else
            {
                target = null;
            }

            // During the enter and leave notifications the event location is offset by
            // ScrollOrigin; the pushed value is undone when the using block ends.
            using( e.PushLocation( e.Location + ScrollOrigin))
            {
                if( !ReferenceEquals( target, HoveredControl))
                {
                    // Leave goes to the old hovered control and its ancestors up to the common
                    // ancestor, then enter goes from the top of the new path down to the new
                    // target, so shared ancestors get neither.
                    var commonAncestor = FindCommonAncestor( HoveredControl, target);
                    foreach( var control in ControlTree.GetPath( HoveredControl, commonAncestor, true))
                    {
                        control.OnMouseLeave( EventArgs.Empty);
                    }
                    foreach( var control in ControlTree.GetPath( target, commonAncestor, true).Reverse())
                    {
                        control.OnMouseEnter( e);
                    }

                    var platform = PlatformServices.Current;
                    Cursor cursor;
                    if( target != null)
                    {
                        cursor = target.Cursor;
                    }
                    else
                    {
                        cursor = Cursor.Default;
                    }
                    platform.SetCursor( cursor);

                    // Both the static hovered marker on Control and the root host's record are
                    // updated after the notifications.
                    Control.SetHovered( target);
                    HoveredControl = target;
                }
            }
        }

        private void DispatchPointerEvent( PointerEventArgs e, ControlEventHandler<Control, PointerEventArgs> preview, ControlEventHandler<Control, PointerEventArgs> handler)
        {
            var hosting = HostingControl;
            Vector2 location;
            if( hosting == null)
            {
                location = e.Location;
            }
            else
            {
                // For a nested host the location is mapped through the hosting control into root
                // coordinates, because the target is looked up on the root host.
                location = hosting.MapToRoot( e.Location, true);
            }
            Control.LastPointerLocation = location;
            // The target is the captured control if there is one, otherwise the hit-tested control
            // among the root host's top-level controls.
            var target = RootHost.FindTarget( location);
            if( target != null)
            {
                RoutePointerEvent( location, target, e, preview, handler);
            }
        }

        /// <summary>
        /// Preview runs on the way down from control to the deepest child under the point; handler
        /// runs on the way back up. A handled preview or a handled descendant stops everything
        /// above it.
        /// </summary>
        private static void RoutePointerEvent( Vector2 location, Control control, PointerEventArgs e, ControlEventHandler<Control, PointerEventArgs> preview, ControlEventHandler<Control, PointerEventArgs> handler)
        {
            // Each level maps the root-space location into its own coordinates, and the handlers
            // see it offset further by their host's ScrollOrigin.
            using( e.PushLocation( control.MapFromRoot( location)))
            {
                var host = control.Host;
                using( e.PushLocation( e.Location + ( host == null ? Vector2.Zero : host.ScrollOrigin)))
                {
                    preview( control, e);
                }
                if( e.Handled)
                {
                    return;
                }

                var childLocation = e.Location;
                // FindChildAt may rewrite childLocation; only the returned child is used, and the
                // recursive call maps again from the root location.
                var child = control.FindChildAt( ref childLocation);
                if( child != null)
                {
                    RoutePointerEvent( location, child, e, preview, handler);
                    if( e.Handled)
                    {
                        return;
                    }
                }

                // Host is read again because the preview or child handlers may have moved the
                // control to another host.
                host = control.Host;
                using( e.PushLocation( e.Location + ( host == null ? Vector2.Zero : host.ScrollOrigin)))
                {
                    handler( control, e);
                }
            }
        }

        public void Render( RenderEventArgs e)
        {
            if( RenderSurface == null)
            {
                // Controls are drawn with the render offset plus the scroll position; when a
                // RenderSurface exists this method draws nothing.
                ControlTree.RenderControls( controls, e.Context, e.Offset + ScrollPosition);
            }
        }

        /// <summary>
        /// With no focused control, FindNextFocusable receives null and returns null, so the
        /// non-null assertion below is reached only when focus exists.
        /// </summary>
        protected bool MoveFocus( bool forward)
        {
            var next = FindNextFocusable( FocusedControl, forward);
            if( next == null)
            {
                return false;
            }
            // Focus is handed over through Unfocus and Select; this method does not assign
            // FocusedControl itself.
            FocusedControl!.Unfocus();
            if( !next.IsSelected)
            {
                next.Select();
            }
            return true;
        }

        /// <summary>
        /// Walks up from start: a focus-cycle root wraps to its first or last focusable descendant,
        /// otherwise later or earlier siblings in tab order are tried before moving to the parent;
        /// null means the top was reached.
        /// </summary>
        public static Control? FindNextFocusable( object? start, bool forward)
        {
            while( start != null)
            {
                var control = (Control)start;
                if( control.IsFocusCycleRoot)
                {
                    return FindFocusableDescendant( control, forward);
                }

                // The owner stands in for the parent when the control has none, so navigation can
                // leave owned controls.
                var parent = control.Parent ?? control.Owner;
                if( parent == null)
                {
                    return null;
                }

                // The position in tab order is found by index; a sibling that is itself a tab stop
                // is returned before its descendants are searched.
                var index = parent.TabOrder.ToList().IndexOf( control);
                if( forward)
                {
                    var count = parent.TabOrder.Count();
                    for( var i = index + 1; i < count; i++)
                    {
                        var sibling = parent.TabOrder.ElementAt( i);
                        if( sibling.IsTabStop)
                        {
                            return sibling;
                        }
                        var descendant = FindFocusableDescendant( sibling, true);
                        if( descendant != null)
                        {
                            return descendant;
                        }
                    }
                }
                else
                {
                    // Backwards starts just before the current index; an index of -1 skips the
                    // loop and the search moves to the parent.
                    for( var i = index - 1; i >= 0; i--)
                    {
                        var sibling = parent.TabOrder.ElementAt( i);
                        if( sibling.IsTabStop)
                        {
                            return sibling;
                        }
                        var descendant = FindFocusableDescendant( sibling, false);
                        if( descendant != null)
                        {
                            return descendant;
                        }
                    }
                }

                start = parent;
            }
            return null;
        }

        /// <summary>
        /// Depth-first in tab order, reversed when going backwards; a tab stop is returned before
        /// its children are looked at.
        /// </summary>
        public static Control? FindFocusableDescendant( object parent, bool forward)
        {
            IEnumerable<Control> children;
            if( forward)
            {
                children = ((Control)parent).TabOrder;
            }
            else
            {
                children = ((Control)parent).TabOrder.Reverse();
            }

            foreach( var child in children)
            {
                if( child.IsTabStop)
                {
                    return child;
                }
                var descendant = FindFocusableDescendant( child, forward);
                if( descendant != null)
                {
                    return descendant;
                }
            }
            return null;
        }

        public event EventHandler FocusedControlChanged
        {
            add
            {
                if( focusedControlChanged == null)
                {
                    focusedControlChanged = new EventSource();
                }
                focusedControlChanged.Add( value, true);
            }
            remove
            {
                var source = focusedControlChanged;
                if( source != null)
                {
                    source.Remove( value);
                }
            }
        }

        public Control? FocusedControl
        {
            get => focusedControl;
            // Every assignment raises FocusedControlChanged, even when the value did not change.
            private set
            {
                focusedControl = value;
                var source = focusedControlChanged;
                if( source != null)
                {
                    source.Raise( this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sets the backing field directly, so no FocusedControlChanged event is raised.
        /// </summary>
        internal void SetFocusedEditor( EditableControl control)
        {
            focusedControl = control;
        }

        internal void RestoreEditorFocus( EditableControl control)
        {
            // Only the editor of the control that still holds focus is refocused.
            if( ReferenceEquals( control, focusedControl))
            {
                control.Editor.Focus();
            }
        }

        public void ClearFocus()
        {
            // When another host is active, both this host's edit and the active host's edit are
            // committed before focus is dropped.
            if( !ReferenceEquals( ActiveHost, this))
            {
                var activeHost = ActiveHost;
                CommitEdit();
                if( activeHost != null)
                {
                    activeHost.CommitEdit();
                }
            }
            else
            {
                CommitEdit();
            }
            FocusedControl = null;
        }

        public void Focus( Control control)
        {
            // Any pending edit is committed first; an editable control's editor gets platform
            // focus before the focused control is recorded.
            CommitEdit();
            if( control is EditableControl editable)
            {
                var editor = editable.Editor;
                if( editor != null)
                {
                    editor.Focus();
                }
            }
            FocusedControl = control;
        }

        /// <summary>
        /// Refocuses the active host's focused control; any exception thrown while doing so is
        /// caught and ignored.
        /// </summary>
        public static void RestoreFocus()
        {
            try
            {
                var host = ActiveHost;
                if( host != null)
                {
                    var control = host.FocusedControl;
                    if( control != null)
                    {
                        control.Focus();
                    }
                }
            }
            catch( Exception)
            {
            }
        }

        private void DispatchDragEvent( DragEventArgs e, ControlEventHandler<Control, DragEventArgs> preview, ControlEventHandler<Control, DragEventArgs> handler)
        {
            // Drag locations arrive in screen coordinates and are converted and hit-tested on the
            // root host, without a scroll offset.
            var location = RootHost.PointFromScreen( e.Location);
            var target = RootHost.FindTarget( location);
            if( target != null)
            {
                RouteDragEvent( location, target, e, preview, handler);
            }
        }

        /// <summary>
        /// Same down-then-up routing as pointer events, except that a handled preview does not stop
        /// the descent or the handlers.
        /// </summary>
        private static void RouteDragEvent( Vector2 location, Control control, DragEventArgs e, ControlEventHandler<Control, DragEventArgs> preview, ControlEventHandler<Control, DragEventArgs> handler)
        {
            using( e.PushLocation( control.MapFromRoot( location)))
            {
                // The control's Host is dereferenced directly here, so each control reached must
                // be attached to a host.
                using( e.PushLocation( e.Location + control.Host.ScrollOrigin))
                {
                    preview( control, e);
                }

                var childLocation = e.Location;
                var child = control.FindChildAt( ref childLocation);
                if( child != null)
                {
                    RouteDragEvent( location, child, e, preview, handler);
                    if( e.Handled)
                    {
                        return;
                    }
                }

                using( e.PushLocation( e.Location + control.Host.ScrollOrigin))
                {
                    handler( control, e);
                }
            }
        }

        public void HandleDrop( DragEventArgs e)
        {
            DispatchDragEvent( e,
                               ( control, args) => control.OnPreviewDrop( args),
                               ( control, args) => control.OnDrop( args));
            // The drag target is cleared after the drop without sending leave notifications.
            DragTarget = null;
        }

        public void HandleDragLeave()
        {
            // Leave goes to the drag target and every ancestor, since the path runs to null rather
            // than to a common ancestor.
            foreach( var control in ControlTree.GetPath( DragTarget, null, true))
            {
                control.OnDragLeave( new DragEventArgs());
            }
            DragTarget = null;
        }

        public void HandleDragOver( DragEventArgs e)
        {
            // Enter and leave notifications are brought up to date before the drag-over itself is
            // dispatched.
            UpdateDragTarget( e);
            DispatchDragEvent( e,
                               ( control, args) => control.OnPreviewDragOver( args),
                               ( control, args) => control.OnDragOver( args));
        }

        private Control? DragTarget
        {
            get
            {
                if( ParentHost == null)
                {
                    return dragTarget;
                }
                return ParentHost.DragTarget;
            }
            set
            {
                if( ParentHost != null)
                {
                    ParentHost.DragTarget = value;
                }
                else
                {
                    dragTarget = value;
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateHoveredControl for drags but hit-tests this host's own controls in
        /// scrolled coordinates and ignores capture.
        /// </summary>
        private void UpdateDragTarget( DragEventArgs e)
        {
            var location = PointFromScreen( e.Location) + ScrollPosition;
            var target = ControlTree.FindControlAt( controls, location);
            if( ReferenceEquals( target, DragTarget))
            {
                return;
            }

            var commonAncestor = FindCommonAncestor( DragTarget, target);
            foreach( var control in ControlTree.GetPath( DragTarget, commonAncestor, true))
            {
                control.OnDragLeave( new DragEventArgs());
            }
            foreach( var control in ControlTree.GetPath( target, commonAncestor, true).Reverse())
            {
                control.OnDragEnter( e);
            }
            DragTarget = target;
        }

        public void HandleKeyUp( KeyEventArgs e)
        {
            // Space state is reported to the platform on both key down and key up before any
            // control sees the key.
            if( e.KeyCode == Quaratia.Constants.AxKeys.Space)
            {
                PlatformServices.Current.SetSpaceKeyDown( false);
            }
            var control = FocusedControl;
            if( control != null)
            {
                control.OnKeyUp( e);
            }
        }

        /// <summary>
        /// An explicit control wins over the focused one; with neither, the text input is dropped.
        /// </summary>
        public void HandleTextInput( TextInputEventArgs e, Control? control = null)
        {
            var target = control ?? FocusedControl;
            if( target != null)
            {
                target.OnTextInput( e);
            }
        }

        public void HandleKeyPress( KeyEventArgs e, Control? control = null)
        {
            // Starts at the given or focused control and bubbles through parents until a handler
            // sets Handled.
            control = control ?? FocusedControl;
            if( control == null)
            {
                return;
            }
            BubbleKeyPress( control, e);
        }

        public void HandleKeyDown( KeyEventArgs e, Control? control = null)
        {
            if( e.KeyCode == Quaratia.Constants.AxKeys.Space)
            {
                PlatformServices.Current.SetSpaceKeyDown( true);
            }

            control = control ?? FocusedControl;

            if( control != null)
            {
                BubbleKeyDown( control, e);
            }
            else
            {
                // With no focused control each top-level control is offered the key in order, each
                // bubbling only through its own parent chain, until one handles it.
                foreach( var child in Controls)
                {
                    BubbleKeyDown( child, e);
                    if( e.Handled)
                    {
                        break;
                    }
                }
            }

            // The window gets a chance at command keys only when no control handled the key.
            if( !e.Handled)
            {
                var hostWindow = Window;
                if( hostWindow != null)
                {
                    hostWindow.ProcessCommandKey( e);
                }
            }

            if( e.Handled)
            {
                return;
            }

            var keys = e.KeyData;
            // Tab moves focus forward; the key combination compared next moves it backward.
            // Handled reflects whether focus actually moved.
            if( keys == Quaratia.Constants.AxKeys.Tab)
            {
                e.Handled = MoveFocus( true);
            }
            else if( keys == ( Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift))
            {
                e.Handled = MoveFocus( false);
            }
        }

        /// <summary>
        /// Recurses up the Parent chain, stopping at the first level after which Handled is set or
        /// at the top.
        /// </summary>
        public static void BubbleKeyPress( object? control, object e)
        {
            var args = (KeyEventArgs)e;
            if( args.Handled)
            {
                return;
            }
            if( control == null)
            {
                return;
            }
            ((Control)control).OnKeyPress( args);
            BubbleKeyPress( ((Control)control).Parent, e);
        }

        /// <summary>
        /// Same bubbling as BubbleKeyPress, but calling OnKeyDown.
        /// </summary>
        public static void BubbleKeyDown( object? control, object e)
        {
            var args = (KeyEventArgs)e;
            if( args.Handled)
            {
                return;
            }
            if( control == null)
            {
                return;
            }
            ((Control)control).OnKeyDown( args);
            BubbleKeyDown( ((Control)control).Parent, e);
        }

        /// <summary>
        /// Follows the first-child chain from the first top-level control, appending each control
        /// and its bounds with a format string from the string table.
        /// </summary>
        public override string ToString()
        {
            var control = Controls.FirstOrDefault();
            var description = "";
            while( control != null)
            {
                description = string.Format( StringTable.Get( 394802), description, control, control.Bounds);
                control = control.Controls.FirstOrDefault();
            }
            return string.Format( StringTable.Get( 394840), GetType().Name, DisplaySize, description);
        }

        /// <summary>
        /// Calls only take effect in builds that define DEBUG; the diagnostics text goes onto the
        /// given surface.
        /// </summary>
        [Conditional( "DEBUG")]
        public static void TraceInvalidation( object surface, Rect? rect = default, bool full = false)
        {
            string text;
            // With tracing off, a fixed string-table entry is stored; otherwise a captured stack
            // trace is formatted under a header describing the rectangle or a full invalidation.
            if( !DebugSettings.TraceInvalidation)
            {
                text = StringTable.Get( 394888);
            }
            else
            {
                var stackTrace = new StackTrace();
                string header;
                if( !full)
                {
                    header = string.Concat( StringTable.Get( 395062), Formatter.ToText( rect));
                }
                else
                {
                    header = StringTable.Get( 395092);
                }
                text = StackTraceFormatter.Format( stackTrace, header);
            }
            ((Surface)surface).SetDiagnostics( text);
        }

        /// <summary>
        /// Setter adapter for SuspendMouseUpdate; going through the property keeps the
        /// pending-update check.
        /// </summary>
        private void SetMouseUpdateSuspended( bool suspended)
        {
            IsMouseUpdateSuspended = suspended;
        }
    }
}
