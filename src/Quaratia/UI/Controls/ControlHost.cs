/*
 * Holds a list of top-level controls and routes mouse, wheel, drag and key input to them. Pointer
 * events are hit-tested against the controls, with the scroll location added, and then walked down
 * the control tree. Each control gets a "before" call ahead of its child and an "after" call once
 * the child is done. A host can sit inside an owner control; capture, hover and drag-over state
 * then live on the outermost host, reached through ParentHost and RootHost, so all nested hosts
 * share one pointer state. Scrolling is clamped to content and viewport size, while platform work
 * (applying scroll, coordinate mapping, invalidation, capture, focus) is left to abstract members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quaratia.UI.Controls
{
	public abstract class ControlHost
	{
		private string m_name;
		/// <summary>
		/// Set through View, which pushes the new value into every control tree the host holds.
		/// </summary>
		private DUR8.YUR4 m_view;
		/// <summary>
		/// When set, this host is nested, and the shared pointer-state properties forward to the
		/// owner's host instead of using this host's own fields.
		/// </summary>
		private XOFN.YOFg m_ownerControl;
		public static bool GlobalFlag;
		private bool m_visible;
		private pIyO.SimpleWeakEvent m_changed;
		/// <summary>
		/// When non-null, InvalidateBounds uses the recorder overload of Invalidate, and Paint
		/// returns without drawing.
		/// </summary>
		public global::Views.ZoomableView InvalidationRecorder;
		private bool m_active;
		/// <summary>
		/// Top-level controls only; AddControl and RemoveControl maintain it, and hit testing,
		/// painting and layout iterate it in order.
		/// </summary>
		private readonly List<XOFN.YOFg> m_controls = new List<XOFN.YOFg>();
		/// <summary>
		/// Read and written only on a root host; nested hosts reach it through the CapturedControl
		/// property.
		/// </summary>
		private XOFN.YOFg m_capturedControl;
		private global::Geometry.Size2D m_contentSize;
		private global::Quaratia.Geometry.Vector2D m_contentOrigin;
		private bool m_scrollEnabled;
		private lIy9.WeakEvent<o12O.T12U> m_scrolled;
		private pIyO.SimpleWeakEvent m_layout;
		private pIyO.SimpleWeakEvent m_contentSizeChanged;
		private lIy9.WeakEvent<EventArgs> m_visibleChanged;
		/// <summary>
		/// Added to ContentOrigin to form the lower scroll bound in ScrollTo; ClampScrollLocation
		/// does not use it.
		/// </summary>
		private global::Quaratia.Geometry.Vector2D m_scrollOrigin;
		private lIy9.WeakEvent<q1JU.P1J1> m_mouseDown;
		private lIy9.WeakEvent<q1JU.P1J1> m_previewMouseDown;
		/// <summary>
		/// Filled by RegisterDismissable; each item gets ResetMouseDown on the next mouse down or
		/// up, and then the list is emptied.
		/// </summary>
		private readonly zVPW.PVPe<YOL6.TOLR> m_dismissables = new zVPW.PVPe<YOL6.TOLR>();
		private bool m_hoverSuspended;
		/// <summary>
		/// Set when RefreshHover is called while hover is suspended, so that lifting the suspension
		/// can replay the refresh.
		/// </summary>
		private bool m_hoverRefreshPending;
		private lIy9.WeakEvent<q1JU.P1J1> m_mouseMove;
		/// <summary>
		/// Root-host storage behind HoveredControl; nested hosts leave it unused.
		/// </summary>
		private XOFN.YOFg m_hoveredControl;
		/// <summary>
		/// Drawn over the controls by PaintCallouts and checked before any control on mouse down.
		/// </summary>
		public List<kUe9.QUes> Callouts = new List<kUe9.QUes>();
		private pIyO.SimpleWeakEvent m_focusedControlChanged;
		private XOFN.YOFg m_focusedControl;
		/// <summary>
		/// Shared by all hosts; ClearFocus, Clear and RestoreFocus read or reset it.
		/// </summary>
		public static ControlHost FocusedHost;
		private XOFN.YOFg m_dragOverControl;

		/// <summary>
		/// ScrollTo passes in the clamped, rounded location; the returned value is the one compared
		/// with ScrollLocation and applied.
		/// </summary>
		protected abstract global::Quaratia.Geometry.Vector2D AdjustScrollLocation(global::Quaratia.Geometry.Vector2D location);

		public abstract global::Quaratia.Geometry.Vector2D ScrollLocation { get; set; }

		/// <summary>
		/// Called by ScrollTo only when the location actually changes, before Scrolled is raised.
		/// </summary>
		protected abstract void ApplyScroll(global::Quaratia.Geometry.Vector2D newLocation, global::Quaratia.Geometry.Vector2D oldLocation);

		public abstract global::Geometry.Size2D ViewportSize { get; }

		public abstract global::Geometry.Size2D Size { get; }

		public abstract global::Quaratia.Geometry.Vector2D PointToScreen(global::Quaratia.Geometry.Vector2D point);

		public abstract global::Quaratia.Geometry.Vector2D PointToClient(global::Quaratia.Geometry.Vector2D point);

		public abstract void ShowToolTip(XOFN.YOFg control, global::Quaratia.Geometry.Vector2D location, string text);

		public abstract void HideToolTip();

		public abstract void AttachTextInput(MU4H.IU49 input);

		public abstract void DetachTextInput(MU4H.IU49 input);

		public abstract void UpdateTextInput(MU4H.IU49 input);

		public abstract void Refresh();

		public abstract void Invalidate(global::Geometry.Rect bounds);

		public abstract void Render(global::Views.ZoomableView recorder);

		public abstract void Invalidate(global::Views.ZoomableView recorder, global::Geometry.Rect? bounds = null);

		/// <summary>
		/// SetCapture calls this every time, even when the same control already holds capture.
		/// </summary>
		protected abstract void CaptureMouse();

		protected abstract void ReleaseMouse();

		public abstract Quaratia.Platform.AxDragDropEffects DoDragDrop(G1Ch.m1Cm data, Quaratia.Platform.AxDragDropEffects allowedEffects);

		public abstract xAkU.PAk1 CreateGraphics(Quaratia.Platform.RichTextServices.LineHeightOptions options);

		public abstract global::Quaratia.Geometry.Vector2D MousePosition { get; }

		public abstract bool HasFocus { get; set; }

		/// <summary>
		/// ProcessMouseDown stops before control dispatch when this returns false; ClearFocus and
		/// Focus ignore the result.
		/// </summary>
		protected abstract bool FocusHost();

		public abstract IDisposable BeginUpdate();

		public string Name
		{
			get
			{
				return this.m_name;
			}
			set
			{
				this.m_name = value;
			}
		}

		public DUR8.YUR4 View
		{
			get
			{
				return this.m_view;
			}
			set
			{
				this.m_view = value;
				foreach (XOFN.YOFg control in this.Controls)
				{
					this.ApplyView(control);
				}
			}
		}

		/// <summary>
		/// Depth-first walk over the control and its mOsB() children; only controls of type
		/// YUp2.JUpJ receive the view through eUz1, but the children of every control are still
		/// visited.
		/// </summary>
		private void ApplyView(XOFN.YOFg control)
		{
			YUp2.JUpJ viewAware = control as YUp2.JUpJ;
			if (viewAware != null)
			{
				viewAware.eUz1(this.View);
			}
			foreach (XOFN.YOFg child in control.mOsB())
			{
				this.ApplyView(child);
			}
		}

		internal XOFN.YOFg OwnerControl
		{
			get
			{
				return this.m_ownerControl;
			}
			set
			{
				this.m_ownerControl = value;
			}
		}

		/// <summary>
		/// Null for a host that has no owner control, which marks it as a root host.
		/// </summary>
		private ControlHost ParentHost
		{
			get
			{
				XOFN.YOFg owner = this.OwnerControl;
				if (owner == null)
				{
					return null;
				}
				return owner.Host;
			}
		}

		/// <summary>
		/// Recursive climb: for host C owned by a control in host B, which is owned by a control in
		/// host A, RootHost on C returns A.
		/// </summary>
		private ControlHost RootHost
		{
			get
			{
				if (this.ParentHost == null)
				{
					return this;
				}
				return this.ParentHost.RootHost;
			}
		}

		/// <summary>
		/// Handler storage is created lazily on the first add; a remove before any add returns
		/// without doing anything. The other events here follow the same pattern.
		/// </summary>
		public event EventHandler Changed
		{
			add
			{
				if (this.m_changed == null)
				{
					this.m_changed = new pIyO.SimpleWeakEvent();
				}
				this.m_changed.Add(value, true);
			}
			remove
			{
				pIyO.SimpleWeakEvent handlers = this.m_changed;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		public void NotifyChanged()
		{
			pIyO.SimpleWeakEvent handlers = this.m_changed;
			if (handlers != null)
			{
				handlers.Raise(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Calls yLu1 on top-level controls only; children are not visited here.
		/// </summary>
		public void UpdateControls()
		{
			foreach (XOFN.YOFg control in this.Controls)
			{
				control.yLu1();
			}
		}

		/// <summary>
		/// Asks the shared object from B12G.C123.O127() for the dragged control, passing this host
		/// as the key.
		/// </summary>
		public XOFN.YOFg DraggedControl
		{
			get
			{
				return B12G.C123.O127().qL2Z(this);
			}
		}

		/// <summary>
		/// The drag position is mapped through the popup's own host (uOFt) before it is handed to
		/// the shared object.
		/// </summary>
		public void BeginDrag(JU8a.Popup drag)
		{
			B12G.C123.O127().dL2S(drag, drag.Host.uOFt(drag.Position), this);
		}

		public void EndDrag()
		{
			B12G.C123.O127().wL2u(this);
		}

		/// <summary>
		/// The base version ignores extended and returns the control's wO9U() bounds; overrides may
		/// use the flag.
		/// </summary>
		public virtual global::Geometry.Rect GetControlBounds(XOFN.YOFg control, bool extended = false)
		{
			return control.wO9U();
		}

		public void InvalidateControl(XOFN.YOFg control, bool extended = false)
		{
			this.InvalidateBounds(this.GetControlBounds(control, extended), control);
		}

		/// <summary>
		/// Calls rOHx(true) first if the control's zOHg() is true. The location is then mapped
		/// through the control's gOF3. Without a recorder, the platform Invalidate gets the rect's
		/// WA5K(false) form; with one, the recorder gets the rect shifted by ScrollLocation.
		/// </summary>
		public void InvalidateBounds(global::Geometry.Rect bounds, XOFN.YOFg control)
		{
			if (control.zOHg())
			{
				control.rOHx(true);
			}
			bounds.Location = control.gOF3(bounds.Location, true);
			if (this.InvalidationRecorder == null)
			{
				this.Invalidate(bounds.WA5K(false));
			}
			else
			{
				this.Invalidate(this.InvalidationRecorder, bounds + this.ScrollLocation);
			}
		}

		/// <summary>
		/// Does nothing when no control is hovered; ResetCursor falls back to the default cursor in
		/// that case.
		/// </summary>
		public void UpdateCursor()
		{
			if (this.HoveredControl == null)
			{
				return;
			}
			B12G.C123.O127().fL2m(this.HoveredControl.Cursor);
		}

		public void SetCursor(BMwZ.mMwX cursor, bool force = false)
		{
			B12G.C123.O127().aL25(cursor, force);
		}

		public void ResetCursor()
		{
			B12G.C123.O127().aL24(this.HoveredControl != null ? this.HoveredControl.Cursor : BMwZ.mMwX.Default);
		}

		public bool IsActive
		{
			get
			{
				return this.m_active;
			}
			set
			{
				this.m_active = value;
			}
		}

		/// <summary>
		/// VisibleChanged is raised only on a real change; setting the same value twice raises
		/// nothing.
		/// </summary>
		public bool Visible
		{
			get
			{
				return this.m_visible;
			}
			set
			{
				if (this.m_visible != value)
				{
					this.m_visible = value;
					this.OnVisibleChanged(EventArgs.Empty);
				}
			}
		}

		public IEnumerable<XOFN.YOFg> Controls
		{
			get
			{
				return this.m_controls;
			}
		}

		/// <summary>
		/// RemoveControl takes each control out of m_controls during this loop and disposes it.
		/// After the loop, the static FocusedHost is released if it points here, and the pointer
		/// fields are reset directly. FocusedControl goes through its setter, so
		/// FocusedControlChanged is raised.
		/// </summary>
		public virtual void Clear()
		{
			foreach (XOFN.YOFg control in eVaz.mVap.lVD1<XOFN.YOFg>(this.Controls))
			{
				this.RemoveControl(control, true);
			}
			if (FocusedHost == this)
			{
				FocusedHost = null;
			}
			this.m_dismissables.Clear();
			this.m_hoveredControl = null;
			this.m_dragOverControl = null;
			this.FocusedControl = null;
			this.m_capturedControl = null;
		}

		protected virtual void OnControlAdded(XOFN.YOFg control)
		{
		}

		protected virtual void OnControlRemoved(XOFN.YOFg control)
		{
		}

		/// <summary>
		/// Host is set before ApplyView and the invalidation, which depend on the control already
		/// being attached. List.Add does no duplicate check, so adding a control twice gives two
		/// entries.
		/// </summary>
		public void AddControl(XOFN.YOFg control)
		{
			control.Host = this;
			this.m_controls.Add(control);
			this.ApplyView(control);
			this.InvalidateControl(control, false);
		}

		/// <summary>
		/// Returns early when the control is not in this host's list, so a second removal does
		/// nothing. COF5 runs while Host is still set; the area is then invalidated and the control
		/// is disposed only when asked.
		/// </summary>
		public void RemoveControl(XOFN.YOFg control, bool dispose)
		{
			if (!this.m_controls.Remove(control))
			{
				return;
			}
			control.COF5();
			control.Host = null;
			this.InvalidateControl(control, false);
			if (dispose)
			{
				control.Dispose();
			}
		}

		/// <summary>
		/// Clears the recorded control only; unlike ReleaseCapture, it does not call ReleaseMouse.
		/// </summary>
		public void ClearCapture()
		{
			this.CapturedControl = null;
		}

		/// <summary>
		/// Always resolves on the root host, so capture set from any nested host is visible to
		/// every host in the chain.
		/// </summary>
		internal XOFN.YOFg CapturedControl
		{
			get
			{
				if (this.ParentHost == null)
				{
					return this.m_capturedControl;
				}
				return this.ParentHost.CapturedControl;
			}
			private set
			{
				if (this.ParentHost == null)
				{
					this.m_capturedControl = value;
					return;
				}
				this.ParentHost.CapturedControl = value;
			}
		}

		/// <summary>
		/// The new control is recorded before the previous one gets vLpl, so that callback already
		/// sees the new capture. Re-capturing the same control returns after CaptureMouse and
		/// raises nothing.
		/// </summary>
		internal void SetCapture(XOFN.YOFg control)
		{
			this.CaptureMouse();
			if (this.CapturedControl == control)
			{
				return;
			}
			XOFN.YOFg previous = this.CapturedControl;
			this.CapturedControl = control;
			if (previous != null)
			{
				previous.vLpl(EventArgs.Empty);
			}
		}

		public void ReleaseCapture()
		{
			this.CapturedControl = null;
			this.ReleaseMouse();
		}

		public void ShowContextMenu(XOFN.YOFg control, global::Quaratia.Geometry.Vector2D location, lMoT.MMoH menu)
		{
			this.ShowContextMenu(control, new global::Geometry.Rect(location, global::Geometry.Size2D.Zero), menu);
		}

		/// <summary>
		/// The bounds are mapped through the control's uOFt before the menu is shown; View must be
		/// set, or the call throws.
		/// </summary>
		public void ShowContextMenu(XOFN.YOFg control, global::Geometry.Rect bounds, lMoT.MMoH menu)
		{
			bounds.Location = control.uOFt(bounds.Location);
			this.View.ShowContextMenu(menu, bounds);
		}

		public global::Quaratia.Geometry.Vector2D ContentOrigin
		{
			get
			{
				return this.m_contentOrigin;
			}
			set
			{
				this.m_contentOrigin = value;
			}
		}

		public bool ScrollEnabled
		{
			get
			{
				return this.m_scrollEnabled;
			}
			set
			{
				this.m_scrollEnabled = value;
			}
		}

		public global::Geometry.Rect ViewportBounds
		{
			get
			{
				return new global::Geometry.Rect(this.ScrollLocation, this.ViewportSize);
			}
		}

		/// <summary>
		/// ContentSizeChanged handlers run before the scroll location is clamped to the new size.
		/// </summary>
		public global::Geometry.Size2D ContentSize
		{
			get
			{
				return this.m_contentSize;
			}
			set
			{
				if (this.m_contentSize != value)
				{
					this.m_contentSize = value;
					this.OnContentSizeChanged(EventArgs.Empty);
					this.ClampScrollLocation();
				}
			}
		}

		public event EventHandler<o12O.T12U> Scrolled
		{
			add
			{
				if (this.m_scrolled == null)
				{
					this.m_scrolled = new lIy9.WeakEvent<o12O.T12U>();
				}
				this.m_scrolled.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<o12O.T12U> handlers = this.m_scrolled;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected virtual void OnScrolled(o12O.T12U e)
		{
			lIy9.WeakEvent<o12O.T12U> handlers = this.m_scrolled;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler Layout
		{
			add
			{
				if (this.m_layout == null)
				{
					this.m_layout = new pIyO.SimpleWeakEvent();
				}
				this.m_layout.Add(value, true);
			}
			remove
			{
				pIyO.SimpleWeakEvent handlers = this.m_layout;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected void OnLayout(EventArgs e)
		{
			pIyO.SimpleWeakEvent handlers = this.m_layout;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler ContentSizeChanged
		{
			add
			{
				if (this.m_contentSizeChanged == null)
				{
					this.m_contentSizeChanged = new pIyO.SimpleWeakEvent();
				}
				this.m_contentSizeChanged.Add(value, true);
			}
			remove
			{
				pIyO.SimpleWeakEvent handlers = this.m_contentSizeChanged;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected virtual void OnContentSizeChanged(EventArgs e)
		{
			pIyO.SimpleWeakEvent handlers = this.m_contentSizeChanged;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler<EventArgs> VisibleChanged
		{
			add
			{
				if (this.m_visibleChanged == null)
				{
					this.m_visibleChanged = new lIy9.WeakEvent<EventArgs>();
				}
				this.m_visibleChanged.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<EventArgs> handlers = this.m_visibleChanged;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		protected virtual void OnVisibleChanged(EventArgs e)
		{
			lIy9.WeakEvent<EventArgs> handlers = this.m_visibleChanged;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		/// <summary>
		/// Returns when viewport.BA4o() is true. Each axis moves only if the bounds cross that
		/// axis's edges, and the left edge counts only with includeLeft. For example, with the
		/// viewport's Y at 100 and height 200, bounds 350 to 400 give top 350 and bottom 200. Since
		/// top is greater than bottom, Y is clamped into 200..350 and becomes 200, which aligns the
		/// viewport bottom with 400.
		/// </summary>
		public void ScrollIntoView(global::Geometry.Rect bounds, bool includeLeft = false)
		{
			global::Geometry.Rect viewport = this.ViewportBounds;
			if (viewport.BA4o())
			{
				return;
			}
			if (bounds.Top < viewport.Top || bounds.Bottom > viewport.Bottom)
			{
				double top = bounds.Top;
				double bottom = bounds.Bottom - viewport.Height;
				viewport.Y = (top <= bottom) ? global::Utilities.Numerics.NumericExtensions.Clamp(viewport.Y, top, bottom) : global::Utilities.Numerics.NumericExtensions.Clamp(viewport.Y, bottom, top);
			}
			if ((includeLeft && bounds.Left < viewport.Left) || bounds.Right > viewport.Right)
			{
				double left = bounds.Left;
				double right = bounds.Right - viewport.Width;
				viewport.X = (left <= right) ? global::Utilities.Numerics.NumericExtensions.Clamp(viewport.X, left, right) : global::Utilities.Numerics.NumericExtensions.Clamp(viewport.X, right, left);
			}
			// Assigned through the abstract setter, not ScrollTo, so ScrollTo's content clamp,
			// rounding and Scrolled event are not applied here.
			this.ScrollLocation = viewport.Location;
		}

		public void ScrollControlIntoView(XOFN.YOFg control)
		{
			// Passes includeLeft as false, so a control past the left edge does not trigger
			// horizontal scrolling by itself.
			this.ScrollIntoView(control.rOs2() + 10d, false);
		}

		public global::Quaratia.Geometry.Vector2D ScrollOrigin
		{
			get
			{
				return this.m_scrollOrigin;
			}
			set
			{
				this.m_scrollOrigin = value;
			}
		}

		/// <summary>
		/// Clamps between ScrollOrigin plus ContentOrigin and ContentSize minus ViewportSize, then
		/// rounds half away from zero. With a lower bound of (0,0) and an upper bound of (300,100),
		/// a request for (12.5,-4) clamps to (12.5,0) and rounds to (13,0) before
		/// AdjustScrollLocation. Hover is refreshed because the controls moved under a pointer that
		/// stayed still.
		/// </summary>
		public void ScrollTo(global::Quaratia.Geometry.Vector2D location)
		{
			global::Quaratia.Geometry.Vector2D clamped = location.Clamp(this.ScrollOrigin + this.ContentOrigin, this.ContentSize - this.ViewportSize);
			location = this.AdjustScrollLocation(clamped.Round(0, MidpointRounding.AwayFromZero));
			if (this.ScrollLocation != location)
			{
				global::Quaratia.Geometry.Vector2D oldLocation = this.ScrollLocation;
				this.ApplyScroll(location, oldLocation);
				this.OnScrolled(new o12O.T12U(oldLocation, location));
				this.RefreshHover();
			}
		}

		/// <summary>
		/// Uses ContentOrigin alone as the lower bound and goes straight through the setter,
		/// without rounding or a Scrolled event.
		/// </summary>
		private void ClampScrollLocation()
		{
			this.ScrollLocation = this.ScrollLocation.Clamp(this.ContentOrigin, this.ContentSize - this.ViewportSize);
		}

		/// <summary>
		/// Controls see the wheel event first; the host scrolls only if e.V1Jd() is still false,
		/// scrolling is enabled, and the content exceeds the viewport in at least one dimension.
		/// The wheel value from Q1Ji() is subtracted from the current location.
		/// </summary>
		public void ProcessMouseWheel(q1JU.P1J1 e)
		{
			this.DispatchMouseEvent(e, (control, args) => control.CFrq(args), (control, args) => control.RFxR(args));
			if (e.V1Jd())
			{
				return;
			}
			if (!this.ScrollEnabled)
			{
				return;
			}
			if (this.ContentSize.Width > this.ViewportSize.Width || this.ContentSize.Height > this.ViewportSize.Height)
			{
				this.ScrollTo(this.ScrollLocation - e.Q1Ji());
				e.b1Jm(true);
			}
		}

		public void ProcessMouseClick(q1JU.P1J1 e)
		{
			this.DispatchMouseEvent(e, (control, args) => control.BFr1(args), (control, args) => control.nFrU(args));
		}

		public event EventHandler<q1JU.P1J1> MouseDown
		{
			add
			{
				if (this.m_mouseDown == null)
				{
					this.m_mouseDown = new lIy9.WeakEvent<q1JU.P1J1>();
				}
				this.m_mouseDown.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_mouseDown;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		public void RaiseMouseDown(q1JU.P1J1 e)
		{
			lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_mouseDown;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public event EventHandler<q1JU.P1J1> PreviewMouseDown
		{
			add
			{
				if (this.m_previewMouseDown == null)
				{
					this.m_previewMouseDown = new lIy9.WeakEvent<q1JU.P1J1>();
				}
				this.m_previewMouseDown.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_previewMouseDown;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		public void RaisePreviewMouseDown(q1JU.P1J1 e)
		{
			lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_previewMouseDown;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		/// <summary>
		/// Order matters. Pending dismissables are reset on this host and its parents first. A
		/// callout hit ends processing. Host-level preview and MouseDown handlers run next, with
		/// MouseDown skipped if V1Jd() is true after the preview. Only once FocusHost succeeds is
		/// b1Jm(false) called, hover updated and the event dispatched to controls.
		/// </summary>
		public void ProcessMouseDown(q1JU.P1J1 e)
		{
			this.DismissAll();
			if (this.HandleCalloutClick(e))
			{
				e.b1Jm(true);
				return;
			}
			this.RaisePreviewMouseDown(e);
			if (!e.V1Jd())
			{
				this.RaiseMouseDown(e);
			}
			if (!this.FocusHost())
			{
				return;
			}
			e.b1Jm(false);
			this.UpdateHoveredControl(e);
			this.DispatchMouseEvent(e, (control, args) => control.XLWj(args), (control, args) => control.DL04(args));
		}

		/// <summary>
		/// Pointer coordinates are shifted by ScrollLocation into content space. Only the first
		/// qualifying callout whose KUeY() bounds contain the point is activated through JUeB.
		/// </summary>
		private bool HandleCalloutClick(q1JU.P1J1 e)
		{
			foreach (kUe9.QUes callout in this.Callouts)
			{
				if (callout.WUet() != null && !callout.vUeh() && callout.WUet().Visible)
				{
					global::Geometry.Rect bounds = callout.KUeY();
					if (bounds.Contains(e.Location + this.ScrollLocation))
					{
						callout.JUeB();
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Dismissables are reset after the controls have handled the release.
		/// </summary>
		public void ProcessMouseUp(q1JU.P1J1 e)
		{
			this.DispatchMouseEvent(e, (control, args) => control.GFrO(args), (control, args) => control.zLWM(args));
			this.DismissAll();
		}

		/// <summary>
		/// Each item is reset before the list is cleared, and the call then climbs to the parent
		/// host, so the whole chain of nested hosts is reset.
		/// </summary>
		private void DismissAll()
		{
			foreach (YOL6.TOLR item in this.m_dismissables)
			{
				item.ResetMouseDown();
			}
			this.m_dismissables.Clear();
			ControlHost parent = this.ParentHost;
			if (parent != null)
			{
				parent.DismissAll();
			}
		}

		internal void RegisterDismissable(YOL6.TOLR item)
		{
			this.m_dismissables.Add(item);
		}

		public bool IsHovered(XOFN.YOFg control)
		{
			return this.HoveredControl == control;
		}

		/// <summary>
		/// When suspension is lifted and a refresh was requested meanwhile, RefreshHover runs at
		/// once.
		/// </summary>
		public bool HoverSuspended
		{
			get
			{
				return this.m_hoverSuspended;
			}
			set
			{
				if (this.m_hoverSuspended != value)
				{
					this.m_hoverSuspended = value;
					if (!this.m_hoverSuspended && this.m_hoverRefreshPending)
					{
						this.RefreshHover();
					}
				}
			}
		}

		/// <summary>
		/// Hands SetHoverSuspended and the current suspension value to YVS5.dVSP.QVS4 and returns
		/// the disposable it produces.
		/// </summary>
		public IDisposable PreserveHoverSuspended()
		{
			return YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetHoverSuspended), this.HoverSuspended);
		}

		/// <summary>
		/// Builds a synthetic move at the current pointer position, with no buttons and zero
		/// deltas. It is skipped when the viewport is empty or the pointer lies outside it; the
		/// edges count as inside, so (200,50) in a 200x100 viewport qualifies, but (-1,50) does
		/// not.
		/// </summary>
		public void RefreshHover()
		{
			if (this.HoverSuspended)
			{
				this.m_hoverRefreshPending = true;
				return;
			}
			global::Quaratia.Geometry.Vector2D location = this.PointToClient(this.MousePosition);
			global::Geometry.Size2D size = this.ViewportSize;
			if (size.IsEmpty())
			{
				return;
			}
			if (location.X >= 0d && location.Y >= 0d && location.Y <= size.Height && location.X <= size.Width)
			{
				this.ProcessMouseMove(new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.None, 0L, location.Round(0, MidpointRounding.AwayFromZero), 0d, 0d, 0d, 0d, false));
			}
		}

		public event EventHandler<q1JU.P1J1> MouseMove
		{
			add
			{
				if (this.m_mouseMove == null)
				{
					this.m_mouseMove = new lIy9.WeakEvent<q1JU.P1J1>();
				}
				this.m_mouseMove.Add(value, true);
			}
			remove
			{
				lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_mouseMove;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		/// <summary>
		/// Hover is updated before dispatch, so leave and enter calls happen before controls see
		/// the move; host MouseMove handlers run last.
		/// </summary>
		public void ProcessMouseMove(q1JU.P1J1 e)
		{
			this.UpdateHoveredControl(e);
			this.DispatchMouseEvent(e, (control, args) => control.aFrA(args), (control, args) => control.TL0C(args));
			lIy9.WeakEvent<q1JU.P1J1> handlers = this.m_mouseMove;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		public void ProcessMouseLeave()
		{
			// A NaN location makes UpdateHoveredControl use a null target, so every control in the
			// hovered chain gets its leave call.
			q1JU.P1J1 e = new q1JU.P1J1(Quaratia.Platform.AxMouseButtons.None, 0L, global::Quaratia.Geometry.Vector2D.NaN, 0d, 0d, 0d, 0d, false);
			this.UpdateHoveredControl(e);
			this.HideToolTip();
		}

		public void ProcessMouseDoubleClick(q1JU.P1J1 e)
		{
			this.DispatchMouseEvent(e, (control, args) => control.TFrM(args), (control, args) => control.gLX1(args));
		}

		/// <summary>
		/// Layout handlers run first and may change the content size; the scroll location is then
		/// clamped. Anchors are applied against ViewportBounds, which includes the scroll location,
		/// so anchored controls follow the scrolled view.
		/// </summary>
		public void PerformLayout()
		{
			this.OnLayout(EventArgs.Empty);
			this.ClampScrollLocation();
			foreach (XOFN.YOFg control in this.Controls)
			{
				ApplyAnchor(control, this.ViewportBounds);
			}
		}

		/// <summary>
		/// Horizontally, c16o(anchor) stretches the width to the bounds width and keeps X, while
		/// w16t aligns to the right edge. With bounds right at 400, a width of 100 and WO9s().Right
		/// of 8, X becomes 292. The vertical axis follows the same rules with i16Q, K16m and
		/// WO9s().Bottom, and the result is written back through JO9W.
		/// </summary>
		public static void ApplyAnchor(object control, global::Geometry.Rect bounds)
		{
			XOFN.YOFg item = (XOFN.YOFg)control;
			global::Geometry.Rect rect = item.GO90();
			Quaratia.Platform.Position anchor = item.Anchor;
			if (global::Quaratia.Platform.PlatformEnumExtensions.c16o(anchor))
			{
				rect.Width = bounds.Width;
			}
			else if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(anchor))
			{
				rect.X = bounds.Right - rect.Width - item.WO9s().Right;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.i16Q(anchor))
			{
				rect.Height = bounds.Height;
			}
			else if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(anchor))
			{
				rect.Y = bounds.Bottom - rect.Height - item.WO9s().Bottom;
			}
			item.JO9W(rect);
		}

		/// <summary>
		/// Returns null when either control is null. The result marks where the leave walk and the
		/// enter walk stop in UpdateHoveredControl and UpdateDragOverControl.
		/// </summary>
		private static XOFN.YOFg FindCommonAncestor(object first, object second)
		{
			if (first == null || second == null)
			{
				return null;
			}
			List<XOFN.YOFg> firstAncestors = eVaz.mVap.lVD1<XOFN.YOFg>(global::Prototype.Library.Core.ControlExtensions.SelfAndAncestors(first));
			return eVaz.mVap.WV7Y<XOFN.YOFg>(eVaz.mVap.zVkw<XOFN.YOFg>(global::Prototype.Library.Core.ControlExtensions.SelfAndAncestors(second), firstAncestors));
		}

		/// <summary>
		/// Always resolves on the root host, like CapturedControl.
		/// </summary>
		private XOFN.YOFg HoveredControl
		{
			get
			{
				if (this.ParentHost == null)
				{
					return this.m_hoveredControl;
				}
				return this.ParentHost.HoveredControl;
			}
			set
			{
				if (this.ParentHost == null)
				{
					this.m_hoveredControl = value;
					return;
				}
				this.ParentHost.HoveredControl = value;
			}
		}

		/// <summary>
		/// The location is shifted into content space by ScrollLocation. While a control holds
		/// capture, only that control can be hit, and only inside its rOs2() bounds. With no hit,
		/// the owner control is returned, which is null on a root host.
		/// </summary>
		public XOFN.YOFg HitTest(global::Quaratia.Geometry.Vector2D location)
		{
			location = location + this.ScrollLocation;
			XOFN.YOFg found;
			if (this.CapturedControl == null)
			{
				found = global::Prototype.Library.Core.ControlExtensions.DeepChildAt(this.m_controls, location);
			}
			else
			{
				global::Geometry.Rect bounds = this.CapturedControl.rOs2();
				found = bounds.Contains(location) ? this.CapturedControl : null;
			}
			if (found == null)
			{
				return this.OwnerControl;
			}
			return found;
		}

		/// <summary>
		/// A captured control wins whatever the location; otherwise only the top-level list is
		/// searched with ChildAt, not the full depth.
		/// </summary>
		private XOFN.YOFg FindTarget(global::Quaratia.Geometry.Vector2D location)
		{
			XOFN.YOFg captured = this.CapturedControl;
			if (captured != null)
			{
				return captured;
			}
			return global::Prototype.Library.Core.ControlExtensions.ChildAt(this.m_controls, location);
		}

		/// <summary>
		/// A NaN location yields a null target. Leave calls (iL06) run from the old hovered control
		/// up toward the common ancestor, and enter calls run on the reversed new chain, so outer
		/// controls are entered before inner ones. HoveredControl is assigned last, so handlers
		/// still see the old value.
		/// </summary>
		private void UpdateHoveredControl(q1JU.P1J1 e)
		{
			global::Quaratia.Geometry.Vector2D location = e.Location;
			XOFN.YOFg target = !location.HasNaN ? this.HitTest(e.Location) : null;
			// The F1JO scope shifts e.Location by ContentOrigin for the enter handlers only.
			using (e.F1JO(e.Location + this.ContentOrigin))
			{
				if (target != this.HoveredControl)
				{
					XOFN.YOFg common = FindCommonAncestor(this.HoveredControl, target);
					foreach (XOFN.YOFg control in global::Prototype.Library.Core.ControlExtensions.SelfAndAncestorsUntil(this.HoveredControl, common, true))
					{
						control.iL06(EventArgs.Empty);
					}
					foreach (XOFN.YOFg control in eVaz.mVap.JVRQ<XOFN.YOFg>(global::Prototype.Library.Core.ControlExtensions.SelfAndAncestorsUntil(target, common, true)))
					{
						control.OnMouseEnter(e);
					}
					B12G.C123.O127().fL2m(target != null ? target.Cursor : BMwZ.mMwX.Default);
					XOFN.YOFg.sOFA(target);
					this.HoveredControl = target;
				}
			}
		}

		/// <summary>
		/// On a nested host, the location is mapped through the owner control's OOFG and stored in
		/// the static WOjC. The target is then found on the root host, so dispatch always starts
		/// from the outermost control list.
		/// </summary>
		private void DispatchMouseEvent(q1JU.P1J1 e, JVaR.kVa7<XOFN.YOFg, q1JU.P1J1> before, JVaR.kVa7<XOFN.YOFg, q1JU.P1J1> after)
		{
			XOFN.YOFg owner = this.OwnerControl;
			global::Quaratia.Geometry.Vector2D location = owner == null ? e.Location : owner.OOFG(e.Location, true);
			XOFN.YOFg.WOjC = location;
			XOFN.YOFg target = this.RootHost.FindTarget(location);
			if (target != null)
			{
				DispatchMouseEventTo(location, target, e, before, after);
			}
		}

		/// <summary>
		/// The location is mapped into the target with UOFw, and the target's host ContentOrigin is
		/// added around each handler. A true V1Jd() after the before call skips the children and
		/// the after call. The recursion passes the outer location, not the childLocation adjusted
		/// by xFxX.
		/// </summary>
		private static void DispatchMouseEventTo(global::Quaratia.Geometry.Vector2D location, XOFN.YOFg target, q1JU.P1J1 e, JVaR.kVa7<XOFN.YOFg, q1JU.P1J1> before, JVaR.kVa7<XOFN.YOFg, q1JU.P1J1> after)
		{
			using (e.F1JO(target.UOFw(location)))
			{
				using (e.F1JO(e.Location + (target.Host == null ? global::Quaratia.Geometry.Vector2D.Zero : target.Host.ContentOrigin)))
				{
					before.Invoke(target, e);
				}
				if (e.V1Jd())
				{
					return;
				}
				global::Quaratia.Geometry.Vector2D childLocation = e.Location;
				XOFN.YOFg child = target.xFxX(ref childLocation);
				if (child != null)
				{
					DispatchMouseEventTo(location, child, e, before, after);
					if (e.V1Jd())
					{
						return;
					}
				}
				using (e.F1JO(e.Location + (target.Host == null ? global::Quaratia.Geometry.Vector2D.Zero : target.Host.ContentOrigin)))
				{
					after.Invoke(target, e);
				}
			}
		}

		/// <summary>
		/// Controls are painted with the clip from Q1Jk() shifted by ScrollLocation; callouts are
		/// drawn afterwards so they sit above the controls.
		/// </summary>
		public void Paint(f1JK.i1Ju e)
		{
			if (this.InvalidationRecorder != null)
			{
				return;
			}
			global::Prototype.Library.Core.ControlExtensions.Paint(this.m_controls, e.a1Jl(), e.Q1Jk() + this.ScrollLocation);
			this.PaintCallouts(e);
		}

		/// <summary>
		/// cUeb runs for every callout, including ones that are not drawn. A callout is skipped
		/// when WUet() is null, or when vUeh() is true and BUeZ is hidden. The fill and outline are
		/// clipped to the callout bounds; the icon is drawn after the clip scope ends.
		/// </summary>
		public void PaintCallouts(f1JK.i1Ju e)
		{
			foreach (kUe9.QUes callout in this.Callouts)
			{
				callout.cUeb();
				if (callout.WUet() != null)
				{
					if (callout.vUeh() && !callout.BUeZ.Visible)
					{
						continue;
					}
					if (callout.WUet().Visible)
					{
						xAkU.PAk1 graphics = e.a1Jl();
						global::Geometry.Rect bounds = callout.KUeY();
						using (eAZd.PAZt.bAZo(graphics, bounds, Quaratia.Platform.Drawing.CombineMode.Intersect, default(global::Quaratia.Geometry.Vector2D)))
						{
							graphics.NFNc(0d, 0d, 3d, KABK.fABu.jABk(150, 0, 0, 0), true);
							graphics.aFgW(new AxShape.AxLinePen(KABK.fABu.jAt1()), bounds + new global::Quaratia.Geometry.Vector2D(3d, 3d) - new global::Geometry.Size2D(6d, 6d));
						}
						graphics.bFg8(pU1q.HU1M.callout_icon, bounds + new global::Quaratia.Geometry.Vector2D(2d, 2d) - new global::Geometry.Size2D(4d, 4d));
					}
				}
			}
		}

		/// <summary>
		/// Returns false without touching focus when no next control exists; a null FocusedControl
		/// gives a null next, so COF5 is never called on null. The next control gets rLSC only when
		/// its xOsn() is false.
		/// </summary>
		protected bool MoveFocus(bool forward)
		{
			XOFN.YOFg next = FindNextFocusable(this.FocusedControl, forward);
			if (next == null)
			{
				return false;
			}
			this.FocusedControl.COF5();
			if (!next.xOsn())
			{
				next.rLSC();
			}
			return true;
		}

		/// <summary>
		/// Climbs from the current control. Later (or earlier) siblings are tried in order, each
		/// returned directly if ALai() is true, or searched inside otherwise. When the climb
		/// reaches a control whose IOs3() is true, the search restarts inside it, so focus cycles
		/// within that container instead of leaving it. Parents come from vO9I(), falling back to
		/// eO9N().
		/// </summary>
		public static XOFN.YOFg FindNextFocusable(object current, bool forward)
		{
			XOFN.YOFg control = (XOFN.YOFg)current;
			while (control != null)
			{
				if (control.IOs3())
				{
					return FindFirstFocusable(control, forward);
				}
				XOFN.YOFg parent = control.vO9I() ?? control.eO9N();
				if (parent == null)
				{
					return null;
				}
				int index = eVaz.mVap.eVRb<XOFN.YOFg>(parent.NLKQ(), control);
				if (forward)
				{
					int count = eVaz.mVap.Count(parent.NLKQ());
					for (int i = index + 1; i < count; i++)
					{
						XOFN.YOFg sibling = eVaz.mVap.yVRs<XOFN.YOFg>(parent.NLKQ(), i);
						if (sibling.ALai())
						{
							return sibling;
						}
						XOFN.YOFg found = FindFirstFocusable(sibling, true);
						if (found != null)
						{
							return found;
						}
					}
				}
				else
				{
					for (int i = index - 1; i >= 0; i--)
					{
						XOFN.YOFg sibling = eVaz.mVap.yVRs<XOFN.YOFg>(parent.NLKQ(), i);
						if (sibling.ALai())
						{
							return sibling;
						}
						XOFN.YOFg found = FindFirstFocusable(sibling, false);
						if (found != null)
						{
							return found;
						}
					}
				}
				control = parent;
			}
			return null;
		}

		/// <summary>
		/// Depth-first and pre-order: a child for which ALai() is true is returned before its own
		/// descendants are examined; a backward search reverses each level's children.
		/// </summary>
		public static XOFN.YOFg FindFirstFocusable(object parent, bool forward)
		{
			XOFN.YOFg container = (XOFN.YOFg)parent;
			IEnumerable<XOFN.YOFg> children = forward ? container.NLKQ() : eVaz.mVap.JVRQ<XOFN.YOFg>(container.NLKQ());
			foreach (XOFN.YOFg child in children)
			{
				if (child.ALai())
				{
					return child;
				}
				XOFN.YOFg found = FindFirstFocusable(child, forward);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public event EventHandler FocusedControlChanged
		{
			add
			{
				if (this.m_focusedControlChanged == null)
				{
					this.m_focusedControlChanged = new pIyO.SimpleWeakEvent();
				}
				this.m_focusedControlChanged.Add(value, true);
			}
			remove
			{
				pIyO.SimpleWeakEvent handlers = this.m_focusedControlChanged;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		/// <summary>
		/// The setter raises FocusedControlChanged on every assignment, even when the value does
		/// not change.
		/// </summary>
		public XOFN.YOFg FocusedControl
		{
			get
			{
				return this.m_focusedControl;
			}
			private set
			{
				this.m_focusedControl = value;
				pIyO.SimpleWeakEvent handlers = this.m_focusedControlChanged;
				if (handlers != null)
				{
					handlers.Raise(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Writes the field directly, so FocusedControlChanged is not raised.
		/// </summary>
		internal void SetFocusedInput(MU4H.IU49 input)
		{
			this.m_focusedControl = input;
		}

		/// <summary>
		/// Focuses the inner vU4o() control only if this input is still the recorded focused
		/// control.
		/// </summary>
		internal void RefocusInput(MU4H.IU49 input)
		{
			if (input == this.m_focusedControl)
			{
				input.vU4o().Focus();
			}
		}

		/// <summary>
		/// When another host held focus, this host briefly takes it and then hands it back to the
		/// previous host; with no previous host, FocusedHost is set to null. In both cases the
		/// focused control is cleared last.
		/// </summary>
		public void ClearFocus()
		{
			if (FocusedHost == this)
			{
				this.FocusHost();
			}
			else
			{
				ControlHost previous = FocusedHost;
				this.FocusHost();
				if (previous == null)
				{
					FocusedHost = null;
				}
				else
				{
					previous.FocusHost();
				}
			}
			this.FocusedControl = null;
		}

		/// <summary>
		/// The host is focused first; then, for an IU49 control, the inner vU4o() control is
		/// focused if present. A null control clears FocusedControl.
		/// </summary>
		public void Focus(XOFN.YOFg control)
		{
			this.FocusHost();
			MU4H.IU49 input = control as MU4H.IU49;
			if (input != null)
			{
				XUkp.FUk2 inputControl = input.vU4o();
				if (inputControl != null)
				{
					inputControl.Focus();
				}
			}
			this.FocusedControl = control;
		}

		/// <summary>
		/// Any exception from focusing is swallowed, so callers never see a failure.
		/// </summary>
		public static void RestoreFocus()
		{
			try
			{
				ControlHost host = FocusedHost;
				if (host != null)
				{
					XOFN.YOFg focused = host.FocusedControl;
					if (focused != null)
					{
						focused.Focus();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The drag location is converted from screen coordinates with the root host's
		/// PointToClient, and the target is searched on the root host.
		/// </summary>
		private void DispatchDragEvent(k18N.u18g e, JVaR.kVa7<XOFN.YOFg, k18N.u18g> before, JVaR.kVa7<XOFN.YOFg, k18N.u18g> after)
		{
			global::Quaratia.Geometry.Vector2D location = this.RootHost.PointToClient(e.Location);
			XOFN.YOFg target = this.RootHost.FindTarget(location);
			if (target != null)
			{
				DispatchDragEventTo(location, target, e, before, after);
			}
		}

		/// <summary>
		/// Unlike the mouse version, nothing is checked after the before call. Only C181() after a
		/// child returns can skip the after call, and target.Host is read without a null check, so
		/// every target must be attached.
		/// </summary>
		private static void DispatchDragEventTo(global::Quaratia.Geometry.Vector2D location, XOFN.YOFg target, k18N.u18g e, JVaR.kVa7<XOFN.YOFg, k18N.u18g> before, JVaR.kVa7<XOFN.YOFg, k18N.u18g> after)
		{
			using (e.g18c(target.UOFw(location)))
			{
				using (e.g18c(e.Location + target.Host.ContentOrigin))
				{
					before.Invoke(target, e);
				}
				global::Quaratia.Geometry.Vector2D childLocation = e.Location;
				XOFN.YOFg child = target.xFxX(ref childLocation);
				if (child != null)
				{
					DispatchDragEventTo(location, child, e, before, after);
					if (e.C181())
					{
						return;
					}
				}
				using (e.g18c(e.Location + target.Host.ContentOrigin))
				{
					after.Invoke(target, e);
				}
			}
		}

		/// <summary>
		/// DragOverControl is cleared after the drop without calling any leave handlers.
		/// </summary>
		public void ProcessDragDrop(k18N.u18g e)
		{
			this.DispatchDragEvent(e, (control, args) => control.SOF9(args), (control, args) => control.LLX0(args));
			this.DragOverControl = null;
		}

		public void ProcessDragLeave()
		{
			// A null stop point walks the chain all the way up, and each control gets nLXa with a
			// fresh argument object.
			foreach (XOFN.YOFg control in global::Prototype.Library.Core.ControlExtensions.SelfAndAncestorsUntil(this.DragOverControl, null, true))
			{
				control.nLXa(new k18N.u18g());
			}
			this.DragOverControl = null;
		}

		public void ProcessDragOver(k18N.u18g e)
		{
			this.UpdateDragOverControl(e);
			this.DispatchDragEvent(e, (control, args) => control.AOFH(args), (control, args) => control.zLXK(args));
		}

		/// <summary>
		/// Forwards to the root host in the same way as HoveredControl.
		/// </summary>
		private XOFN.YOFg DragOverControl
		{
			get
			{
				if (this.ParentHost != null)
				{
					return this.ParentHost.DragOverControl;
				}
				return this.m_dragOverControl;
			}
			set
			{
				if (this.ParentHost != null)
				{
					this.ParentHost.DragOverControl = value;
					return;
				}
				this.m_dragOverControl = value;
			}
		}

		/// <summary>
		/// Uses this host's own coordinates and DeepChildAt over its own controls, unlike
		/// DispatchDragEvent, which searches the root. Leave and enter calls (nLXa, sLXu) follow
		/// the same ancestor walk as hover.
		/// </summary>
		private void UpdateDragOverControl(k18N.u18g e)
		{
			global::Quaratia.Geometry.Vector2D location = this.PointToClient(e.Location) + this.ScrollLocation;
			XOFN.YOFg target = global::Prototype.Library.Core.ControlExtensions.DeepChildAt(this.m_controls, location);
			if (target != this.DragOverControl)
			{
				XOFN.YOFg common = FindCommonAncestor(this.DragOverControl, target);
				foreach (XOFN.YOFg control in global::Prototype.Library.Core.ControlExtensions.SelfAndAncestorsUntil(this.DragOverControl, common, true))
				{
					control.nLXa(new k18N.u18g());
				}
				foreach (XOFN.YOFg control in eVaz.mVap.JVRQ<XOFN.YOFg>(global::Prototype.Library.Core.ControlExtensions.SelfAndAncestorsUntil(target, common, true)))
				{
					control.sLXu(e);
				}
				this.DragOverControl = target;
			}
		}

		public void ProcessKeyUp(S18i.p18b e)
		{
			// Space is reported to the shared object with tL2R(false) before the focused control
			// gets the key.
			if (e.l18X() == Quaratia.Constants.AxKeys.Space)
			{
				B12G.C123.O127().tL2R(false);
			}
			XOFN.YOFg focused = this.FocusedControl;
			if (focused != null)
			{
				focused.mLKC(e);
			}
		}

		public void ProcessKeyPress(j1J6.r1JR e, XOFN.YOFg control = null)
		{
			XOFN.YOFg target = control ?? this.FocusedControl;
			if (target != null)
			{
				target.GLaE(e);
			}
		}

		public void ProcessPreviewKeyDown(S18i.p18b e, XOFN.YOFg control = null)
		{
			control = control ?? this.FocusedControl;
			if (control != null)
			{
				BubblePreviewKeyDown(control, e);
			}
		}

		/// <summary>
		/// Space sends tL2R(true). The key bubbles from the given or focused control; without one,
		/// each top-level control is tried until L18v() becomes true. View command keys run next,
		/// and Tab or the other combined key value then moves focus, with J18n receiving whether
		/// focus moved.
		/// </summary>
		public void ProcessKeyDown(S18i.p18b e, XOFN.YOFg control = null)
		{
			if (e.l18X() == Quaratia.Constants.AxKeys.Space)
			{
				B12G.C123.O127().tL2R(true);
			}
			control = control ?? this.FocusedControl;
			if (control != null)
			{
				BubbleKeyDown(control, e);
			}
			else
			{
				foreach (XOFN.YOFg child in this.Controls)
				{
					BubbleKeyDown(child, e);
					if (e.L18v())
					{
						break;
					}
				}
			}
			if (!e.L18v())
			{
				DUR8.YUR4 view = this.View;
				if (view != null)
				{
					view.ProcessCommandKey(e);
				}
			}
			if (e.L18v())
			{
				return;
			}
			Quaratia.Constants.AxKeys keys = e.Q18m();
			if (keys == Quaratia.Constants.AxKeys.Tab)
			{
				e.J18n(this.MoveFocus(true));
			}
			else if (keys == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift))
			{
				e.J18n(this.MoveFocus(false));
			}
		}

		/// <summary>
		/// Climbs through vO9I() until it reaches null or L18v() becomes true. The arguments are
		/// cast, so any other type throws InvalidCastException.
		/// </summary>
		public static void BubblePreviewKeyDown(object control, object args)
		{
			S18i.p18b e = (S18i.p18b)args;
			if (!e.L18v() && control != null)
			{
				XOFN.YOFg target = (XOFN.YOFg)control;
				target.FFrL(e);
				BubblePreviewKeyDown(target.vO9I(), e);
			}
		}

		/// <summary>
		/// Same climb as BubblePreviewKeyDown, calling OL0r on each control from the target up
		/// through its vO9I() parents.
		/// </summary>
		public static void BubbleKeyDown(object control, object args)
		{
			S18i.p18b e = (S18i.p18b)args;
			if (!e.L18v() && control != null)
			{
				XOFN.YOFg target = (XOFN.YOFg)control;
				target.OL0r(e);
				BubbleKeyDown(target.vO9I(), e);
			}
		}

		/// <summary>
		/// Follows only the first top-level control and then the first child at each level, adding
		/// each one and its GO90() bounds to the text.
		/// </summary>
		public override string ToString()
		{
			XOFN.YOFg control = eVaz.mVap.WV7Y<XOFN.YOFg>(this.Controls);
			string text = "";
			while (control != null)
			{
				text = string.Format(lLQ0.ELQe.ULf1(405844), text, control, control.GO90());
				control = eVaz.mVap.WV7Y<XOFN.YOFg>(control.mOsB());
			}
			return string.Format(lLQ0.ELQe.ULf1(405882), this.GetType().Name, this.Size, text);
		}

		/// <summary>
		/// Calls are omitted unless the DEBUG symbol is defined at the call site. With FlagSetting8
		/// set, the caption combines a stack trace with either the bounds or an all-area note.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugInvalidate(object recorder, global::Geometry.Rect? bounds = null, bool all = false)
		{
			string message;
			if (!DebugTools.DebugSettings.FlagSetting8)
			{
				message = lLQ0.ELQe.ULf1(405930);
			}
			else
			{
				StackTrace stackTrace = new StackTrace();
				string detail;
				if (!all)
				{
					detail = string.Concat(lLQ0.ELQe.ULf1(406104), EVXj.StringExtensions.ToStringOrDefault(bounds));
				}
				else
				{
					detail = lLQ0.ELQe.ULf1(406134);
				}
				message = global::Logging.Logger.HVzf(stackTrace, detail);
			}
			((global::Views.ZoomableView)recorder).SetCaption(message);
		}

		/// <summary>
		/// Used as the callback passed by PreserveHoverSuspended, so changes go through the
		/// HoverSuspended setter and its replay logic.
		/// </summary>
		private void SetHoverSuspended(bool value)
		{
			this.HoverSuspended = value;
		}
	}
}
