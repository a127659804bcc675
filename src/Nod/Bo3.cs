/*
 * Provides a borderless, taskbar-less window owned by the manager client's form, hosting either a
 * floating editor frame or a toolbox container. CreateWindow configures the form, registers it
 * with the manager and sizes the host from a content-unit rectangle scaled by ContentScale. Size
 * changes convert the client size back to content units and push it into the first hosted child
 * and the toolbox, and location changes are mirrored into the toolbox. WM_NCHITTEST is intercepted
 * so that, when AllowResize is set, a scaled band around the window edges reports resize hit
 * codes. The mouse-down properties are only stored and exposed here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaratia.Win32Wrapper;
using HrT4;
using Qw3;
using BGc;
using ooa;
using eNh;
using drv9;
using xrnm;
using irxv;
using MNA;
using rbJ;
using DrxM;
using P7V;
using hOX;
using doC;
using NoB;
using XrBV;
using GraS;

namespace Nod {
	using rrE4;

	public partial class Bo3 : frTE, vNg {
		private jbo toolboxContainer;

		private WNk windowManager;

		private srxh headerMouseDownScreenLoc;

		private IEnumerable<vNg> mouseDownAttachedWindowsForMove;

		private IGt<vNg> mouseDownAttachedBottomForResize;

		private IGt<vNg> mouseDownAttachedRightForResize;

		private prxs mouseDownWindowRect;

		private bool isMoving;

		/// <summary>
		/// One shared empty collection fills both resize lists of toolbox windows, so they are not
		/// left null.
		/// </summary>
		private static readonly IGt<vNg> NoAttachedWindows = new IGt<vNg>();

		private const int WM_NCHITTEST = 0x0084;

		public override bool ForceWindowShadow {
			get {
				return true;
			}
		}

		public jbo ToolboxContainer {
			get {
				return toolboxContainer;
			}
			set {
				toolboxContainer = value;
			}
		}

		public WNk WindowManager {
			get {
				return windowManager;
			}
			set {
				windowManager = value;
			}
		}

		public srxh HeaderMouseDownScreenLoc {
			get {
				return headerMouseDownScreenLoc;
			}
			set {
				headerMouseDownScreenLoc = value;
			}
		}

		public IEnumerable<vNg> MouseDownAttachedWindowsForMove {
			get {
				return mouseDownAttachedWindowsForMove;
			}
			set {
				mouseDownAttachedWindowsForMove = value;
			}
		}

		public IGt<vNg> MouseDownAttachedBottomForResize {
			get {
				return mouseDownAttachedBottomForResize;
			}
			set {
				mouseDownAttachedBottomForResize = value;
			}
		}

		public IGt<vNg> MouseDownAttachedRightForResize {
			get {
				return mouseDownAttachedRightForResize;
			}
			set {
				mouseDownAttachedRightForResize = value;
			}
		}

		public prxs MouseDownWindowRect {
			get {
				return mouseDownWindowRect;
			}
			set {
				mouseDownWindowRect = value;
			}
		}

		public bool IsMoving {
			get {
				return isMoving;
			}
			set {
				isMoving = value;
			}
		}

		public double MovingThreshold {
			get {
				return 0.5;
			}
		}

		/// <summary>
		/// The band width scales with ContentScale and is truncated: at scale 1.5 it is (int)7.5 =
		/// 7 pixels.
		/// </summary>
		private int ResizeBorderWidth () => (int)(5 * ContentScale);

		public double MinimumContentSizeWidth {
			private get;
			set;
		}

		public double MinimumContentSizeHeight {
			private get;
			set;
		}

		/// <summary>
		/// The minimum is kept in content units and scaled here: 200 x 100 at scale 2 gives 400 x
		/// 200 pixels.
		/// </summary>
		public override Size MinimumSize {
			get {
				return (new wrnp (MinimumContentSizeWidth, MinimumContentSizeHeight) * ContentScale).GetSize ();
			}
		}

		/// <summary>
		/// The editor must be an XBw.FloatingEditorFrame, or the cast throws InvalidCastException;
		/// it is then linked back to its host window.
		/// </summary>
		public static Bo3 Create (object editor, object manager, prxs r) {
			Bo3 window = CreateWindow (editor, manager, r);
			((XBw.FloatingEditorFrame)editor).HostWindow = window;
			return window;
		}

		/// <summary>
		/// The toolbox is placed at the content origin and attached through OjrL. UpdateContentSize
		/// runs before the minimum is set, so its size matches the new client area.
		/// </summary>
		public static Bo3 pqn (object toolBox, object manager, prxs r) {
			var window = CreateWindow (toolBox, manager, r);
			window.ToolboxContainer = (rbJ.jbo)toolBox;
			(window.MouseDownAttachedRightForResize, window.MouseDownAttachedBottomForResize) = (NoAttachedWindows, NoAttachedWindows);
			((Qw3.kwG)toolBox).Location = new irxv.srxh (0, 0);
			((rbJ.jbo)toolBox).OjrL (window);
			window.UpdateContentSize ();
			window.MinimumContentSizeWidth = window.MinimumContentSizeHeight = hOX.TOf.Current.VqVt ();
			return window;
		}

		private static Bo3 CreateWindow (object content, object manager, prxs rect) {
			// The owner form is taken from the manager's client. Every cast here throws if the
			// manager is not a WNk.
			var owner = (HrT4.frTE)(object)((eNh.WNk)manager).Client.CF3A ();
			var window = new Bo3((eNh.WNk)manager);
			window.FormBorderStyle = FormBorderStyle.None;
			window.MinimizeBox = false;
			window.MaximizeBox = false;
			window.ShowInTaskbar = false;
			window.ShowIcon = false;
			((eNh.WNk)manager).zsJ (window);
			window.Owner = (System.Windows.Forms.Form)owner;
			window.Location = rect.Location.GetPoint ();
			// rect.Size is in content units, and this pixel size is used for Init, the host and
			// the form.
			var size = rect.Size * window.ContentScale;
			window.Init (false, size);
			window.Host.tYTu ((Qw3.kwG)content);
			window.Host.SYZP (size);
			window.Size = size.GetSize ();
			window.Host.bYZo (false);
			window.Content.bICp = new ooa.WoZ (window);
			window.CommandKeyPressed += window.OnCommandKeyPressed;
			window.ShowInTaskbar = false;
			return window;
		}

		protected override void OnMouseEnter (EventArgs e) {
			base.OnMouseEnter (e);
		}

		protected override void OnLocationChanged (EventArgs e) {
			// Keeps the toolbox's recorded location in step with the window. Window-less toolbox
			// cases are skipped by the null check.
			if (this.ToolboxContainer != null)
				this.ToolboxContainer.qjro ().TjjC.Location = this.Location.ToAxPoint ();
			base.OnLocationChanged (e);
		}

		protected override void OnSizeChanged (EventArgs e) {
			base.OnSizeChanged (e);
			this.UpdateContentSize ();
		}

		void UpdateContentSize () {
			// Client pixels are divided by the content scale: a 600 x 400 client at scale 2 gives
			// 300 x 200. Only the first hosted child is resized.
			var contentSize = base.ClientSize.ToAxSize () / (double)Content.Scale ();
			if (Host != null && Host.gYZ6 ().Any ()) {
				Host.gYZ6 ().First ().Size = contentSize;
			}
			if (this.ToolboxContainer != null) {
				this.ToolboxContainer.Size = contentSize;
				this.ToolboxContainer.qjro ().TjjC.Size = this.ToolboxContainer.Size;
			}
		}

		irxv.srxh MNA.vNg.Location {
			get {
				return this.Location.ToAxPoint ();
			}
			set {
				this.Location = value.GetPoint ();
			}
		}

		xrnm.wrnp MNA.vNg.Size {
			get {
				return this.Size.ToAxSize ();
			}
		}

		xrnm.wrnp MNA.vNg.ClientSize {
			get {
				return this.ClientSize.ToAxSize ();
			}
		}

		public void BeforeDrag () {
		}

		/// <summary>
		/// The handler is unsubscribed and the window is unregistered before the toolbox is
		/// detached. Disposal follows, and the form is closed last.
		/// </summary>
		public void CloseWindow () {
			this.CommandKeyPressed -= OnCommandKeyPressed;
			this.WindowManager.Is4 (this);
			this.WindowManager = null;

			if (this.ToolboxContainer != null) {
				this.ToolboxContainer.OjrL (null);
				this.ToolboxContainer = null;
			}

			this.oIcI ().Dispose ();
			base.Close ();
		}

		private void OnCommandKeyPressed (object sender, y7K e) {
			// Events for which sqFt is true stop here. Otherwise the event is forwarded only when
			// the manager exists and its client is a wo0, and nothing happens in any other case.
			if (e.sqFt ())
				return;
			doC.coO client = this.WindowManager?.Client;
			((client as object) as NoB.wo0)?.YR8 (e);
		}

		public override void PopDialogSize () {
		}

		public override void PushDialogSize (wrnp a, bool b) {
		}

		public void SetOpacity (double a) {
			base.Opacity = a;
		}

		protected override void WndProc (ref Message m) {
			User32.HitTestResult hitTest;
			switch (m.Msg) {
				case WM_NCHITTEST:
					// With AllowResize off the result is zero, which is HTNOWHERE in Win32. Zero,
					// including the map's centre cell, falls through to default processing, and
					// any other code is returned directly.
					hitTest = (User32.HitTestResult)((!AllowResize) ? 0 : (int)HitTestResizeBorder (m.LParam));
					if ((int)hitTest == 0) {
						base.WndProc (ref m);
					} else {
						m.Result = (IntPtr)(int)hitTest;
					}
					return;
				default:
					base.WndProc (ref m);
					break;
			}
		}

		User32.HitTestResult HitTestResizeBorder (nint l) {
			int x, y;
			// The WM_NCHITTEST lParam carries screen coordinates; note that sEi5 writes y before
			// x.
			GraS.Oran.sEi5 (l, out y, out x);
			// Points outside the border frame report HTCLIENT without reaching the base handler.
			if (!k27a ().IsVisible (x, y))
				return User32.HitTestResult.HTCLIENT;
			XraB.ura0 windowRect;
			XrBV.erBK.REnw (base.Handle, out windowRect);
			// Each axis maps to 0 (near edge), 1 (middle) or 2 (far edge). With UE3l at 100 and a
			// band of 5, y = 103 gives row 0, and y = 150 in a tall window gives row 1.
			var row = y <= windowRect.UE3l + ResizeBorderWidth () ? 0
				: y >= windowRect.wE3i - ResizeBorderWidth () ? 2
				: 1;
			var column = x <= windowRect.LE3u + ResizeBorderWidth () ? 0
				: x >= windowRect.iE3R - ResizeBorderWidth () ? 2
				: 1;
			return ResizeHitTestMap[row][column];
		}

		/// <summary>
		/// Builds the border frame: the window rectangle minus an inner rectangle shrunk by the
		/// band on every side. A 300 x 200 window with a band of 5 leaves a 290 x 190 hole, so a
		/// 5-pixel ring remains.
		/// </summary>
		public Region k27a () {
			XraB.ura0 windowRect;
			XrBV.erBK.REnw (base.Handle, out windowRect);
			var bounds = default(Rectangle);
			// The assignments inside the argument also fill bounds, so inner starts as a copy of
			// the full window rectangle.
			Region region = new Region (new Rectangle (bounds.X = windowRect.LE3u, bounds.Y = windowRect.UE3l, bounds.Width = windowRect.Width, bounds.Height = windowRect.Height));
			var inner = bounds;
			inner.X += ResizeBorderWidth ();
			inner.Y += ResizeBorderWidth ();
			inner.Height -= ResizeBorderWidth () * 2;
			inner.Width -= ResizeBorderWidth () * 2;
			region.Exclude (inner);
			return region;
		}

		private bool allowResize;
		public bool AllowResize {
			get {
				return allowResize;
			}
			set {
				allowResize = value;
			}
		}

		/// <summary>
		/// Only windows hosting a toolbox may drop and snap.
		/// </summary>
		public bool CanDropAndSnap {
			get {
				return !this.HasNoToolbox ();
			}
		}

		private bool HasNoToolbox () => ToolboxContainer == null;

		/// <summary>
		/// Indexed as [row][column], with row and column each in 0..2 from HitTestResizeBorder; the
		/// centre cell yields HTNOWHERE.
		/// </summary>
		private static readonly User32.HitTestResult[][] ResizeHitTestMap = new User32.HitTestResult[][]
		{
			new User32.HitTestResult[]
			{
				User32.HitTestResult.HTTOPLEFT,
				User32.HitTestResult.HTTOP,
				User32.HitTestResult.HTTOPRIGHT
			},
			new User32.HitTestResult[]
			{
				User32.HitTestResult.HTLEFT,
				User32.HitTestResult.HTNOWHERE,
				User32.HitTestResult.HTRIGHT
			},
			new User32.HitTestResult[]
			{
				User32.HitTestResult.HTBOTTOMLEFT,
				User32.HitTestResult.HTBOTTOM,
				User32.HitTestResult.HTBOTTOMRIGHT
			}
		};

		public void SetRectangle (prxs a) {
			// For toolbox windows the size in a is used unscaled; for other windows it is
			// multiplied by ContentScale.
			var scale = (HasNoToolbox () ? ContentScale : 1.0);
			var size = a.Size * scale;

			Host.SYZP (size);
			base.Size = size.GetSize ();
			base.Location = a.Location.GetPoint ();
		}

		/// <summary>
		/// Values are content units; MinimumSize scales them to pixels on each read.
		/// </summary>
		public void SetMinSize (wrnp a) {
			MinimumContentSizeWidth = a.Width;
			MinimumContentSizeHeight = a.Height;
		}
	}
}
