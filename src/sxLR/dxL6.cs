/*
 * Provides an abstract Windows Forms base window that draws its content through a custom node tree
 * instead of standard controls. The static constructor loads one private font file and builds a
 * hit-test grid, and the instance constructor sets up event stores, reads the window's DPI and
 * creates the menu host. Init must run next: it creates Content, the host and the child window,
 * and subscribes to theme changes. After that, size, DPI and theme changes are pushed down into
 * that tree. WndProc intercepts the context-menu, get-icon, non-client-paint and DPI-change
 * messages. Position, size, limits and show state are converted between WinForms types and
 * Quaratia geometry types.
 */
using static Quaratia.Win32Wrapper.DwmApi;
using static Quaratia.Win32Wrapper.User32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

#nullable enable

namespace sxLR
{
	public abstract class dxL6 : Form, EO3.kOV, IDisposable, FOr.eOI
	{
		/// <summary>
		/// CS_DROPSHADOW class style. CreateParams adds it only when a shadow is forced and DWM
		/// composition is off; with composition on, the WM_NCPAINT branch produces the shadow
		/// instead.
		/// </summary>
		private const int CsDropShadow = 0x20000;
		private const int WmContextMenu = 0x007B;
		private const int WmGetIcon = 0x007F;
		private const int WmNcPaint = 0x0085;
		private const int WmDpiChanged = 0x02E0;
		/// <summary>
		/// DWMNCRP_ENABLED, the value passed for DWMWA_NCRENDERING_POLICY.
		/// </summary>
		private const int DwmNcRenderingEnabled = 2;

		private static readonly PrivateFontCollection fontCollection;

		/// <summary>
		/// Keyed by point size and never emptied, so every window shares one Font per size; callers
		/// must not dispose what GetFont returns.
		/// </summary>
		private static readonly Dictionary<float, Font> fontCache;

		/// <summary>
		/// Windows 10 build 14393; on older systems GetDpiScale reports 1.
		/// </summary>
		private static readonly Version perMonitorDpiVersion;

		private static readonly Version osVersion;

		/// <summary>
		/// Rows are the top edge, caption band, body and bottom edge; columns are left, middle and
		/// right.
		/// </summary>
		protected static readonly HitTestResult[][] HitTestGrid;

		public WindowExStyles? ExtendedWindowStyle;

		public ToolTip? ActiveToolTip;

		protected bool isActive;

		private readonly rVz.qVm beforeClosedHandlers;

		private readonly global::Events.WeakEvent<h2J.VariableEventArgs> beforeCloseHandlers;

		private global::Events.WeakEvent<Cvq.gv7> commandKeyHandlers;

		/// <summary>
		/// True while OnDpiChanged is running, so a WM_DPICHANGED raised by its own resizing is
		/// ignored rather than rescaling twice.
		/// </summary>
		private bool handlingDpiChange;

		/// <summary>
		/// True only inside the Rect setter's using scope, between BeginSettingBounds and
		/// EndSettingBounds.
		/// </summary>
		private bool settingBounds;

		static dxL6()
		{
			VxDz.txDm.oWct5B();
			fontCollection = new PrivateFontCollection();
			fontCache = new Dictionary<float, Font>();
			perMonitorDpiVersion = new Version(10, 0, 14393, 0);
			osVersion = Environment.OSVersion.Version;
			HitTestGrid = new HitTestResult[][]
			{
				new[] { HitTestResult.HTTOPLEFT, HitTestResult.HTTOP, HitTestResult.HTTOPRIGHT },
				new[] { HitTestResult.HTLEFT, HitTestResult.HTCAPTION, HitTestResult.HTRIGHT },
				new[] { HitTestResult.HTLEFT, HitTestResult.HTNOWHERE, HitTestResult.HTRIGHT },
				new[] { HitTestResult.HTBOTTOMLEFT, HitTestResult.HTBOTTOM, HitTestResult.HTBOTTOMRIGHT }
			};
			// Runs last, after the collection exists, so GetFont can rely on Families[0].
			fontCollection.AddFontFile(GetFontFile());
		}

		protected dxL6(WindowExStyles? extendedWindowStyle = default(WindowExStyles?))
		{
			VxDz.txDm.oWct5B();
			UserFlag = true;
			beforeClosedHandlers = new rVz.qVm();
			beforeCloseHandlers = new global::Events.WeakEvent<h2J.VariableEventArgs>();
			commandKeyHandlers = new global::Events.WeakEvent<Cvq.gv7>();
			Color = Sxe0.sxet.jJxq(100u, 0u, 100u);
			// Reading base.Handle creates the native window here if it does not exist yet.
			Dpi = bxSh.JxSc.PJsd(base.Handle);
			ExtendedWindowStyle = extendedWindowStyle;
			MenuHost = new HxLG.rxL8(this);
			InitializeComponent();
		}

		public abstract void PushDialogSize(global::Quaratia.SizeD size, bool flag = true);

		public abstract void PopDialogSize();

		private static string GetFontFile()
		{
			return Path.Combine(AppRuntime.AppHost.Services.eCt4().rCYa(), "QuaratiaSansPro.ttf");
		}

		/// <summary>
		/// For example, GetFont(12f) first builds and stores a Font, and a second GetFont(12f)
		/// returns that same instance.
		/// </summary>
		public static Font GetFont(float size)
		{
			if (fontCache.TryGetValue(size, out var result))
			{
				return result;
			}
			result = new Font(fontCollection.Families[0], size);
			fontCache[size] = result;
			return result;
		}

		public virtual gxqi.Qxqy EditorRect => gxqi.Qxqy.rWyH;

		public HxLG.rxL8? MenuHost { get; private set; }

		public virtual bool ForceWindowShadow => kxj2.Sxj9.SBsD;

		public cxLw.cxLn? Host { get; set; }

		public int Dpi { get; private set; }

		public object HostedObject => this;

		/// <summary>
		/// For example, Dpi 144 gives 144 / 96 = 1.5.
		/// </summary>
		public double ContentScale => Dpi / 96f;

		public bool UserFlag { get; set; }

		public bool CompositionEnabled { get; set; }

		protected bool IsClosed { get; private set; }

		/// <summary>
		/// Removes the theme handler that Init registered, then disposes and clears MenuHost, Host
		/// and Content, in that order, before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			AppRuntime.AppHost.Assets.Uvne(OnThemeChanged);
			MenuHost?.Dispose();
			MenuHost = null;
			Host?.Dispose();
			Host = null;
			Content?.Dispose();
			Content = null;
			base.Dispose(disposing);
		}

		private static bool IsCompositionEnabled()
		{
			// Windows versions below 6 have no DWM, so composition is reported off without calling
			// it.
			if (Environment.OSVersion.Version.Major < 6)
			{
				return false;
			}
			Prototyping.Native.DwmNative.IsCompositionEnabled(out bool enabled);
			return enabled;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				// Recomputed every time the window is created, so the shadow choice below and the
				// WM_NCPAINT branch see the current composition state.
				CompositionEnabled = IsCompositionEnabled();
				CreateParams createParams = base.CreateParams;
				if (ExtendedWindowStyle.HasValue)
				{
					createParams.ExStyle |= (int)ExtendedWindowStyle.Value;
				}
				if (ForceWindowShadow && !CompositionEnabled)
				{
					createParams.ClassStyle |= CsDropShadow;
				}
				return createParams;
			}
		}

		/// <summary>
		/// Builds the tree in this order: the root Content sized to ContentRect, a host bound to
		/// this form, then one child window registered with the host and added under Content. A
		/// given windowSize becomes that child's rect at the origin.
		/// </summary>
		public virtual void Init(bool startsMaximized, global::Quaratia.SizeD? windowSize = default(global::Quaratia.SizeD?))
		{
			this.Content = uxLV.oxLP.Create(this, startsMaximized, this.ContentRect);
			cxLw.cxLn host = new cxLw.cxLn();
			this.Host = host;
			host.qsVN(this);
			host.js2J(false);
			ox4y.jx4b window = new ox4y.jx4b();
			window.Host = host;
			host.EBaM(window);
			this.Content.AddChild(window);
			if (windowSize.HasValue)
			{
				window.Rect = ((gxqi.Qxqy)new ValueTuple<global::Geometry.Vector2D, global::Quaratia.SizeD>(global::Geometry.Vector2D.Zero, windowSize.Value));
			}
			AppRuntime.AppHost.Assets.Svn5(OnThemeChanged);
		}

		private void OnThemeChanged(object? sender, EventArgs e)
		{
			// Content is assumed non-null because this handler is only subscribed by Init, after
			// Content is set.
			Content!.SetContent(norratra.HtN.avcn().PrimaryBackgroundColor);
			Content.tBzi(true);
		}

		protected virtual void OnDpiChanged(float dpiRatio)
		{
			using Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(SetHandlingDpiChange, handlingDpiChange);
			// Sizes are captured before any scaling so each is scaled exactly once.
			var oldSize = Size;
			var minSize = MinimumSize;
			var maxSize = MaximumSize;

			if (Content != null)
			{
				foreach (var child in Content.Children)
				{
					ScaleNode(child, dpiRatio);
				}
			}

			// The limits are scaled before Size so the new size is not clamped by the old limits:
			// at ratio 1.5, a MaximumSize of 800x600 becomes 1200x900 before Size grows to
			// 1200x900.
			MinimumSize = ScaleSize(minSize, dpiRatio);
			MaximumSize = ScaleSize(maxSize, dpiRatio);
			Size = ScaleSize(oldSize, dpiRatio);
		}

		protected float GetDpiScale()
		{
			if (osVersion < perMonitorDpiVersion)
			{
				return 1f;
			}
			// The window's DPI divided by oxKq.CxK7.sJJf().
			return (float)bxSh.JxSc.PJsd(base.Handle) / (float)oxKq.CxK7.sJJf();
		}

		private Size ScaleSize(Size box, float scale)
		{
			// An infinite ratio, such as a new DPI divided by an old DPI of 0, is treated as no
			// scaling.
			if (float.IsInfinity(scale))
			{
				scale = 1f;
			}
			// Fractions are truncated: 333 * 1.5 = 499.5 gives 499.
			return new Size((int)(box.Width * scale), (int)(box.Height * scale));
		}

		/// <summary>
		/// Scales the node's rect by ratio and calls jBic(null) on each of its elements, then
		/// recurses depth-first into its children.
		/// </summary>
		private void ScaleNode(rxLf.IPanelRenderer node, double ratio)
		{
			var geo = node.Rect;
			node.Rect = geo * ratio;
			foreach (var p in node.GetElements())
			{
				p.jBic(null);
			}
			foreach (var child in node.Children)
			{
				ScaleNode(child, ratio);
			}
		}

		protected override void WndProc(ref Message m)
		{
			int msg = m.Msg;
			if (msg <= WmGetIcon)
			{
				if (msg == WmContextMenu)
				{
					// WM_CONTEXTMENU is swallowed, so the default handler does not run.
					return;
				}
				if (msg == WmGetIcon)
				{
					OnGetIcon(ref m);
					return;
				}
			}
			else if (msg == WmNcPaint)
			{
				if (ForceWindowShadow && CompositionEnabled)
				{
					// With the rendering policy enabled, a 1-pixel frame extension on all four
					// sides lets DWM draw its shadow around the window. The message still falls
					// through to base.WndProc.
					int policy = DwmNcRenderingEnabled;
					mxDQ.hxDA.RJaS(base.Handle, DwmWindowAttributeType.DWMWA_NCRENDERING_POLICY, ref policy);
					exDa.txDu margins = default(exDa.txDu);
					margins.vJaz = 1;
					margins.HJaA = 1;
					margins.jJaj = 1;
					margins.HJaL = 1;
					Prototyping.Native.DwmNative.ExtendFrameIntoClientArea(base.Handle, ref margins);
				}
			}
			else if (msg == WmDpiChanged)
			{
				if (handlingDpiChange)
				{
					return;
				}
				// The low word of wParam is the new X-axis DPI. For example, moving from 96 to 144
				// gives a scale of 1.5. Dpi is updated before OnDpiChanged runs, and base
				// processing is skipped.
				int newDpi = m.WParam.ToInt32() & 0xFFFF;
				int oldDpi = Dpi;
				float scale = (float)newDpi / (float)oldDpi;
				Dpi = newDpi;
				this.OnDpiChanged(scale);
				return;
			}
			base.WndProc(ref m);
		}

		protected virtual void OnGetIcon(ref Message m)
		{
			nint iconType = m.WParam;
			// ICON_BIG (1) and ICON_SMALL2 (2) return WindowIcon's handle, or zero when there is
			// no icon. ICON_SMALL (0) goes to default handling.
			if ((long)iconType > 0L)
			{
				Icon? icon = WindowIcon;
				m.Result = icon != null ? icon.Handle : IntPtr.Zero;
				return;
			}
			DefWndProc(ref m);
		}

		protected virtual Icon? WindowIcon => base.Icon;

		protected virtual void OnBeforeClosed(EventArgs e)
		{
			beforeClosedHandlers.Raise(this, e);
		}

		public event EventHandler BeforeClosed
		{
			add
			{
				beforeClosedHandlers.Add(value, true);
			}
			remove
			{
				beforeClosedHandlers.Remove(value);
			}
		}

		public event EventHandler<h2J.VariableEventArgs> BeforeClose
		{
			add
			{
				beforeCloseHandlers.Add(value, true);
			}
			remove
			{
				beforeCloseHandlers.Remove(value);
			}
		}

		public event EventHandler<Cvq.gv7> CommandKeyPressed
		{
			add
			{
				commandKeyHandlers.Add(value, true);
			}
			remove
			{
				commandKeyHandlers.Remove(value);
			}
		}

		private void RaiseCommandKeyPressed(Cvq.gv7 arg)
		{
			commandKeyHandlers.Raise(this, arg);
		}

		public event EventHandler? DisplayPropertiesChanged;

		public uint Color { get; set; }

		public virtual gxqi.Qxqy ContentRect => mxjo.VxjY.yBsB(base.ClientRectangle);

		public uxLV.oxLP? Content { get; protected set; }

		public Quaratia.Platform.AxFormWindowState AxWindowState
		{
			// SW_SHOWMINIMIZED and SW_MINIMIZE both read as Minimized. Any showCmd other than the
			// four listed throws.
			get
			{
				oxKq.CxK7.eJB6(base.Handle, out KxKU.lxKX windowPlacement);
				switch (windowPlacement.lJuU)
				{
				case ShowWindowCommands.SW_SHOWNORMAL:
					return Quaratia.Platform.AxFormWindowState.Normal;
				case ShowWindowCommands.SW_SHOWMINIMIZED:
					return Quaratia.Platform.AxFormWindowState.Minimized;
				case ShowWindowCommands.SW_MAXIMIZE:
					return Quaratia.Platform.AxFormWindowState.Maximized;
				case ShowWindowCommands.SW_MINIMIZE:
					return Quaratia.Platform.AxFormWindowState.Minimized;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}
			set
			{
				ShowWindowCommands cmdShow;
				switch (value)
				{
				case Quaratia.Platform.AxFormWindowState.Normal:
					cmdShow = ShowWindowCommands.SW_SHOWNORMAL;
					break;
				case Quaratia.Platform.AxFormWindowState.Minimized:
					cmdShow = ShowWindowCommands.SW_MINIMIZE;
					break;
				case Quaratia.Platform.AxFormWindowState.Maximized:
					cmdShow = ShowWindowCommands.SW_MAXIMIZE;
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
				oxKq.CxK7.eJB6(base.Handle, out KxKU.lxKX windowPlacement);
				// If the placement already holds the target command, nothing is written back.
				if (windowPlacement.lJuU == cmdShow)
				{
					return;
				}
				windowPlacement.lJuU = cmdShow;
				oxKq.CxK7.CJBY(base.Handle, ref windowPlacement);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}

		private IDisposable BeginSettingBounds()
		{
			// The returned disposable calls EndSettingBounds, clearing the flag when the using
			// scope ends.
			settingBounds = true;
			return new Disposables.DisposableAction(new Lg5.Ogg(EndSettingBounds), null);
		}

		public gxqi.Qxqy Rect
		{
			get
			{
				return (gxqi.Qxqy)new ValueTuple<global::Geometry.Vector2D, global::Quaratia.SizeD>(mxjo.VxjY.HBsW(base.Location), mxjo.VxjY.SBsJ(base.Size));
			}
			set
			{
				using (BeginSettingBounds())
				{
					// Location is applied before Size, both converted through mxjo.VxjY.
					base.Location = mxjo.VxjY.DBsw(value.Location);
					base.Size = mxjo.VxjY.bBst(value.Size);
				}
			}
		}

		public global::Quaratia.SizeD Min
		{
			get
			{
				return mxjo.VxjY.SBsJ(base.MinimumSize);
			}
			set
			{
				base.MinimumSize = mxjo.VxjY.bBst(value);
			}
		}

		public global::Quaratia.SizeD Max
		{
			get
			{
				return mxjo.VxjY.SBsJ(base.MaximumSize);
			}
			set
			{
				base.MaximumSize = mxjo.VxjY.bBst(value);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Content always receives the new client rect. The host's window rect is updated only
			// when both sides are positive, so a 0x0 client area leaves the last usable rect in
			// place.
			gxqi.Qxqy contentRect = ContentRect;
			uxLV.oxLP? content = Content;
			if (content != null)
			{
				content.XBL6(txLv.FxL2.BBRP(contentRect));
			}
			if (Host != null && contentRect.Width > 0.0 && contentRect.Height > 0.0)
			{
				Host.wBah().Rect = contentRect;
			}
			base.OnSizeChanged(e);
		}

		public void Center()
		{
			// Uses the work area of the monitor nearest to the window and centres the current
			// desktop bounds inside it.
			bxSh.JxSc.IJso(oxKq.CxK7.AJmN(base.Handle, MonitorFlag.MONITOR_DEFAULTTONEAREST), out KxKv.MxK2 monitorInfo);
			gxqi.Qxqy workArea = txLv.FxL2.ABRg(monitorInfo.IJqC);
			base.DesktopBounds = mxjo.VxjY.yBsh(exQj.dxQC.Center(mxjo.VxjY.yBsB(base.DesktopBounds), workArea));
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Handlers cancel the close by setting Value to true. With no handler, Value stays
			// false. e.Cancel is overwritten with the result before the base Closing event runs.
			h2J.VariableEventArgs closeArgs = new h2J.VariableEventArgs(false);
			beforeCloseHandlers.Raise(this, closeArgs);
			e.Cancel = closeArgs.Value;
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Set before the tooltip is hidden and before the base Closed event reaches
			// subscribers.
			IsClosed = true;
			HideToolTip();
			base.OnClosed(e);
		}

		void EO3.kOV.Invoke(Delegate method)
		{
			base.Invoke(method);
		}

		public void ShowContextMenu(mxTP.VxTl pos, gxqi.Qxqy triggerBox)
		{
			// MenuHost is created in the constructor and cleared only by Dispose.
			MenuHost!.ShowContextMenu(pos, triggerBox);
		}

		public virtual void ProcessCommandKey(Cvq.gv7 c)
		{
			RaiseCommandKeyPressed(c);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			Content?.qBzg();
		}

		/// <summary>
		/// Only one tooltip exists at a time: any existing one is hidden and disposed first. The
		/// new one is owner-drawn in the theme's tooltip colours, and pos is converted from screen
		/// to client coordinates.
		/// </summary>
		public void ShowToolTip(global::Geometry.Vector2D pos, string text)
		{
			if (ActiveToolTip != null)
			{
				HideToolTip();
			}
			ToolTip toolTip = new ToolTip();
			toolTip.OwnerDraw = true;
			toolTip.BackColor = System.Drawing.Color.FromArgb(norratra.HtN.avcn().TooltipBackgroundColor.rm7e());
			toolTip.ForeColor = System.Drawing.Color.FromArgb(norratra.HtN.avcn().TooltipTextColor.rm7e());
			ActiveToolTip = toolTip;
			ActiveToolTip.Draw += OnToolTipDraw;
			Point point = base.PointToClient(mxjo.VxjY.DBsw(pos));
			ActiveToolTip.Show(text, this, point);
		}

		public void HideToolTip()
		{
			// Does nothing when no tooltip is shown. Otherwise it hides, disposes and clears the
			// tooltip.
			if (ActiveToolTip != null)
			{
				ActiveToolTip.Hide(this);
				ActiveToolTip.Dispose();
				ActiveToolTip = null;
			}
		}

		private void OnToolTipDraw(object? sender, DrawToolTipEventArgs e)
		{
			e.DrawBackground();
			e.DrawText();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(dxL6));
			base.SuspendLayout();
			base.Icon = (Icon)resources.GetObject("Icon");
			base.Name = "AxFormPlat";
			base.ResumeLayout(false);
		}

		public IDisposable? BeginContentScope()
		{
			// Returns null while the window is active or before Init has created Content.
			// Otherwise it returns a scope built from Content.VBzK().
			if (isActive)
			{
				return null;
			}
			if (Content != null)
			{
				return jxeJ.ixek.mJRK(Content.VBzK());
			}
			return null;
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// Set after the base Activated event has reached its subscribers.
			isActive = true;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			isActive = false;
		}

		/// <summary>Whether the window is the active one, as OnActivated and OnDeactivate last set it.</summary>
		public bool RBJW()
		{
			return isActive;
		}

		/// <summary>
		/// These explicit interface events and methods forward directly to the matching Form
		/// members.
		/// </summary>
		event EventHandler EO3.kOV.VisibleChanged
		{
			add
			{
				base.VisibleChanged += value;
			}
			remove
			{
				base.VisibleChanged -= value;
			}
		}

		event EventHandler EO3.kOV.Closed
		{
			add
			{
				Closed += value;
			}
			remove
			{
				Closed -= value;
			}
		}

		event EventHandler EO3.kOV.Activated
		{
			add
			{
				Activated += value;
			}
			remove
			{
				Activated -= value;
			}
		}

		event EventHandler EO3.kOV.Deactivate
		{
			add
			{
				Deactivate += value;
			}
			remove
			{
				Deactivate -= value;
			}
		}

		event EventHandler EO3.kOV.Load
		{
			add
			{
				base.Load += value;
			}
			remove
			{
				base.Load -= value;
			}
		}

		event EventHandler EO3.kOV.SizeChanged
		{
			add
			{
				SizeChanged += value;
			}
			remove
			{
				SizeChanged -= value;
			}
		}

		void EO3.kOV.BringToFront()
		{
			BringToFront();
		}

		void EO3.kOV.Close()
		{
			Close();
		}

		private void SetHandlingDpiChange(bool value)
		{
			// Passed to DisposableAction.Guard in OnDpiChanged, which uses it to manage
			// handlingDpiChange around the rescaling.
			handlingDpiChange = value;
		}

		private void EndSettingBounds()
		{
			settingBounds = false;
		}
	}
}
