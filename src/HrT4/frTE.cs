/*
 * Abstract base window that hosts a content tree and keeps it in step with the window's size, DPI
 * and theme. The constructor records the window's DPI and creates a form adapter. Init must then
 * be called to build Content, a host and its root element, and to subscribe to theme changes,
 * which Dispose undoes. WndProc intercepts a few messages: it rescales the size limits and every
 * element under Content when the DPI changes, answers icon requests, and applies DWM rendering
 * settings when a shadow is forced. Closing goes through weakly held BeforeClose handlers that can
 * cancel it, and at most one owner-drawn tooltip is kept at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using Quaratia.Platform;
using B7o;
using DraN;
using EventHelpers;
using drv9;
using DrxM;
using WeakEvents;
using ErZi;
using f5i;
using fraD;
using hOX;
using irxv;
using Lraj;
using DirectXInterop;
using lrVk;
using mr0t;
using n2u;
using nrBF;
using nrv1;
using P7V;
using s2d;
using urkG;
using VrBo;
using wraV;
using wrZ7;
using XrBV;
using xrnm;

namespace HrT4
{
  public abstract class frTE : Form, o23, IDisposable, w26
  {
    /// <summary>
    /// Loaded once by the static constructor; xInN always builds fonts from its first family.
    /// </summary>
    private static readonly PrivateFontCollection privateFonts = new PrivateFontCollection();
    /// <summary>
    /// Shared by all instances and keyed by point size, so each distinct size creates one Font that
    /// is reused afterwards.
    /// </summary>
    private static readonly Dictionary<float, Font> fontCache = new Dictionary<float, Font>();
    private KrTS.wrTn formAdapter;
    /// <summary>
    /// Optional extended window styles OR'd into CreateParams; null leaves the base styles
    /// untouched.
    /// </summary>
    public Quaratia.Win32Wrapper.User32.WindowExStyles? RIcP;
    private arTW.YrT2 host;
    /// <summary>
    /// Current window DPI. WndProc uses it as the old value when computing a DPI-change scale.
    /// </summary>
    private int dpi;
    private bool optionEnabled = true;
    /// <summary>
    /// Refreshed every time CreateParams is read; the shadow logic in both CreateParams and WndProc
    /// depends on it.
    /// </summary>
    private bool compositionEnabled;
    /// <summary>
    /// mIn8 uses per-monitor DPI only when the running OS version is at least this one.
    /// </summary>
    private static System.Version perMonitorDpiVersion = new System.Version(10, 0, 14393, 0);
    private static System.Version osVersion = Environment.OSVersion.Version;
    /// <summary>
    /// While true, WndProc ignores DPI-change messages, so resizing inside OnDpiChanged cannot
    /// trigger a nested rescale.
    /// </summary>
    private bool dpiChanging;
    private readonly WeakEvent beforeClosedHandlers = new WeakEvent();
    private readonly WeakEvent<F5X> beforeCloseHandlers = new WeakEvent<F5X>();
    private WeakEvent<y7K> commandKeyHandlers = new WeakEvent<y7K>();
    private uint color = CrZ5.iEl4(100U, 0U, 100U);
    private KrT3.krTG content;
    private bool settingRect;
    private bool closed;
    public ToolTip RIc8;
    /// <summary>
    /// A 4x3 grid of hit-test results. Rows run top edge, caption band, middle and bottom edge;
    /// columns run left, centre and right. The centre cell of the third row is HTNOWHERE.
    /// </summary>
    protected static readonly Quaratia.Win32Wrapper.User32.HitTestResult[][] mIct;
    /// <summary>
    /// Set in OnActivated and cleared in OnDeactivate; uIcg returns null while it is true.
    /// </summary>
    protected bool AIcz;

    public abstract void PushDialogSize(wrnp size, bool resize = true);

    public abstract void PopDialogSize();

    /// <summary>
    /// Combines a directory from the platform service with a resource-resolved file name; the
    /// static constructor loads this file into privateFonts.
    /// </summary>
    private static string GetFontFilePath()
    {
      return Path.Combine(O78.jq5V().CFRU().VFsQ(), xraI.qESJ(561166));
    }

    static frTE()
    {
      eraw.uYtZJ6();
      frTE.mIct = new Quaratia.Win32Wrapper.User32.HitTestResult[4][]
      {
        new Quaratia.Win32Wrapper.User32.HitTestResult[3]
        {
          Quaratia.Win32Wrapper.User32.HitTestResult.HTTOPLEFT,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTTOP,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTTOPRIGHT
        },
        new Quaratia.Win32Wrapper.User32.HitTestResult[3]
        {
          Quaratia.Win32Wrapper.User32.HitTestResult.HTLEFT,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTCAPTION,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTRIGHT
        },
        new Quaratia.Win32Wrapper.User32.HitTestResult[3]
        {
          Quaratia.Win32Wrapper.User32.HitTestResult.HTLEFT,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTNOWHERE,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTRIGHT
        },
        new Quaratia.Win32Wrapper.User32.HitTestResult[3]
        {
          Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOMLEFT,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOM,
          Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOMRIGHT
        }
      };
      // Must run before any call to xInN, which reads Families[0] of this collection.
      frTE.privateFonts.AddFontFile(frTE.GetFontFilePath());
    }

    /// <summary>
    /// Returns the cached font for size, creating and caching it on the first request; for example,
    /// two calls with 12f return the same Font instance.
    /// </summary>
    public static Font xInN(float size)
    {
      Font font;
      if (!frTE.fontCache.TryGetValue(size, out font))
      {
        font = new Font(frTE.privateFonts.Families[0], size);
        frTE.fontCache[size] = font;
      }
      return font;
    }

    public KrTS.wrTn oIcI()
    {
      return this.formAdapter;
    }

    private void SetFormAdapter(KrTS.wrTn value)
    {
      this.formAdapter = value;
    }

    public virtual prxs EditorRect
    {
      get
      {
        return prxs.Pc7C;
      }
    }

    public virtual bool ForceWindowShadow
    {
      get
      {
        return Rrvc.bIgH;
      }
    }

    public arTW.YrT2 Host
    {
      get
      {
        return this.host;
      }
      set
      {
        this.host = value;
      }
    }

    public int CIcl()
    {
      return this.dpi;
    }

    private void SetDpi(int value)
    {
      this.dpi = value;
    }

    public object MIc3()
    {
      return this;
    }

    /// <summary>
    /// DPI relative to the 96 baseline; for example, 144 DPI gives 1.5 and 96 gives 1.0.
    /// </summary>
    public double ContentScale
    {
      get
      {
        return this.CIcl() / 96f;
      }
    }

    public bool JIcS()
    {
      return this.optionEnabled;
    }

    public void MIc5(bool value)
    {
      this.optionEnabled = value;
    }

    public bool tIcJ()
    {
      return this.compositionEnabled;
    }

    public void AIc4(bool value)
    {
      this.compositionEnabled = value;
    }

    /// <summary>
    /// Reading Handle forces the native window to be created so its DPI can be queried before
    /// anything else is set up.
    /// </summary>
    protected frTE(Quaratia.Win32Wrapper.User32.WindowExStyles? exStyles = null)
    {
      eraw.uYtZJ6();
      this.SetDpi(br0D.qEgD(this.Handle));
      this.RIcP = exStyles;
      this.SetFormAdapter(new KrTS.wrTn(this));
      this.InitializeComponent();
    }

    /// <summary>
    /// Unsubscribes the theme handler that Init registered, then disposes the adapter, host and
    /// content and clears each reference, so a later call finds nulls and skips them.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      O78.cq50().qqD6(new EventHandler(this.OnThemeChanged));
      this.oIcI()?.Dispose();
      this.SetFormAdapter(null);
      this.Host?.Dispose();
      this.Host = null;
      this.Content?.Dispose();
      this.Content = null;
      base.Dispose(disposing);
    }

    private static bool IsCompositionEnabled()
    {
      // Before major version 6 the query is skipped and composition counts as off.
      if (Environment.OSVersion.Version.Major < 6)
        return false;
      bool enabled;
      praK.EEiG(out enabled);
      return enabled;
    }

    protected override CreateParams CreateParams
    {
      get
      {
        // Re-queried each time the window is created, so a change in composition state is picked
        // up when the handle is recreated.
        this.AIc4(frTE.IsCompositionEnabled());
        CreateParams createParams = base.CreateParams;
        if (this.RIcP.HasValue)
          createParams.ExStyle |= (int) this.RIcP.Value;
        // The extra class-style bit is added only when a shadow is forced and composition is off;
        // with composition on, WndProc applies the shadow settings instead.
        if (this.ForceWindowShadow && !this.tIcJ())
          createParams.ClassStyle |= 131072;
        return createParams;
      }
    }

    /// <summary>
    /// Call after construction and before Content is used. It builds Content sized to ContentRect,
    /// creates a host and a root element linked both ways, and attaches the root to Content.
    /// </summary>
    public virtual void Init(bool option, wrnp? initialSize = null)
    {
      this.Content = KrT3.krTG.Create(this, option, new prxs?(this.ContentRect));
      arTW.YrT2 host = new arTW.YrT2();
      this.Host = host;
      host.JYZe(this);
      host.bYZo(false);
      QrEs.KrEP root = new QrEs.KrEP();
      root.Host = host;
      host.cIR1(root);
      this.Content.GFHf(root);
      // With an initial size, the root is placed at srxh.BcjK with that size; otherwise its rect
      // is left as created.
      if (initialSize.HasValue)
        root.Rect = (prxs) new ValueTuple<srxh, wrnp>(srxh.BcjK, initialSize.Value);
      // Paired with the unsubscribe in Dispose; OnThemeChanged relies on Content having been set
      // above.
      O78.cq50().WqDA(new EventHandler(this.OnThemeChanged));
    }

    private void OnThemeChanged(object sender, EventArgs e)
    {
      this.Content.BFSd(TOf.Uqam().PrimaryBackgroundColor);
      this.Content.iI8x(true);
    }

    /// <summary>
    /// Sizes are captured before anything changes, because setting the limits can itself resize the
    /// form. The new limits are applied before Size, so the final size is not clamped by the old
    /// limits.
    /// </summary>
    protected virtual void OnDpiChanged(float scale)
    {
      // The disposable wraps the rescale with SetDpiChanging and the current flag value; WndProc
      // checks dpiChanging to drop DPI messages.
      using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.SetDpiChanging), this.dpiChanging))
      {
        Size size = this.Size;
        Size minimumSize = this.MinimumSize;
        Size maximumSize = this.MaximumSize;
        if (this.Content != null)
        {
          foreach (QrEs.KrEP child in this.Content.Children)
            this.ScaleElement(child, scale);
        }
        this.MinimumSize = this.ScaleSize(minimumSize, scale);
        this.MaximumSize = this.ScaleSize(maximumSize, scale);
        this.Size = this.ScaleSize(size, scale);
      }
    }

    /// <summary>
    /// Returns the window's DPI divided by erBK.WEcN() on OS builds at or above
    /// perMonitorDpiVersion, and 1 on older systems.
    /// </summary>
    protected float mIn8()
    {
      if (frTE.osVersion >= frTE.perMonitorDpiVersion)
        return (float) br0D.qEgD(this.Handle) / (float) erBK.WEcN();
      return 1f;
    }

    /// <summary>
    /// Multiplies both dimensions and truncates toward zero; for example, 800x600 at 1.5 gives
    /// 1200x900, and 101 at 1.5 gives 151. An infinite scale, such as a positive new DPI over an
    /// old DPI of 0, is treated as 1.
    /// </summary>
    private Size ScaleSize(Size size, float scale)
    {
      if (float.IsInfinity(scale))
        scale = 1f;
      return new Size((int) (size.Width * scale), (int) (size.Height * scale));
    }

    /// <summary>
    /// Scales this element's rect, calls cIi8 with an empty rect on each item from zFHQ, then
    /// recurses into the children, so the whole subtree is scaled by the same factor.
    /// </summary>
    private void ScaleElement(orTC.yrTO element, double scale)
    {
      prxs rect = element.Rect;
      element.Rect = rect * scale;
      foreach (rrES.grEn item in element.zFHQ())
        item.cIi8(new prxs?());
      foreach (QrEs.KrEP child in element.Children)
        this.ScaleElement(child, scale);
    }

    protected override void WndProc(ref Message m)
    {
      int msg = m.Msg;
      if (msg <= 127)
      {
        // Message 123 is swallowed without reaching the base handler.
        if (msg == 123)
          return;
        if (msg == 127)
        {
          // Message 127 is answered by tFHi and not passed to the base.
          this.tFHi(ref m);
          return;
        }
      }
      else if (msg == 133)
      {
        // For message 133, when a shadow is forced and composition is on, this sets the DWM
        // non-client rendering policy and extends the frame by 1 on each side. The message still
        // reaches the base handler afterwards.
        if (this.ForceWindowShadow && this.tIcJ())
        {
          int policy = 2;
          Drae.nERz(this.Handle, Quaratia.Win32Wrapper.DwmApi.DwmWindowAttributeType.DWMWA_NCRENDERING_POLICY, ref policy);
          Crax.Grab margins = new Crax.Grab();
          margins.BEic = 1;
          margins.vEiq = 1;
          margins.hEiY = 1;
          margins.dEin = 1;
          praK.REiO(this.Handle, ref margins);
        }
      }
      else if (msg == 736)
      {
        if (this.dpiChanging)
          return;
        // Message 736 carries the new DPI in the low 16 bits of WParam; for example, old 96 and
        // new 144 give a scale of 1.5. The DPI field is updated before OnDpiChanged runs, and the
        // message is not passed to the base.
        int newDpi = m.WParam.ToInt32() & (int) ushort.MaxValue;
        int oldDpi = this.CIcl();
        float scale = (float) newDpi / (float) oldDpi;
        this.SetDpi(newDpi);
        this.OnDpiChanged(scale);
        return;
      }
      base.WndProc(ref m);
    }

    /// <summary>
    /// A positive WParam returns the handle of mFHs()'s icon, or zero when that icon is null; zero
    /// or negative goes to the default window procedure.
    /// </summary>
    protected virtual void tFHi(ref Message m)
    {
      if (m.WParam.ToInt64() > 0L)
        m.Result = this.mFHs()?.Handle ?? IntPtr.Zero;
      else
        this.DefWndProc(ref m);
    }

    protected virtual Icon mFHs()
    {
      return this.Icon;
    }

    protected virtual void nFHk(EventArgs e)
    {
      this.beforeClosedHandlers.Raise(this, e);
    }

    public event EventHandler BeforeClosed
    {
      add
      {
        this.beforeClosedHandlers.Add(value, true);
      }
      remove
      {
        this.beforeClosedHandlers.Remove(value);
      }
    }

    /// <summary>
    /// Handlers receive an F5X created with false; OnClosing turns its final state into the cancel
    /// decision.
    /// </summary>
    public event EventHandler<F5X> BeforeClose
    {
      add
      {
        this.beforeCloseHandlers.Add(value, true);
      }
      remove
      {
        this.beforeCloseHandlers.Remove(value);
      }
    }

    public event EventHandler<y7K> CommandKeyPressed
    {
      add
      {
        this.commandKeyHandlers.Add(value, true);
      }
      remove
      {
        this.commandKeyHandlers.Remove(value);
      }
    }

    private void OnCommandKeyPressed(y7K e)
    {
      this.commandKeyHandlers.Raise(this, e);
    }

    public event EventHandler DisplayPropertiesChanged;

    public uint Color
    {
      get
      {
        return this.color;
      }
      set
      {
        this.color = value;
      }
    }

    /// <summary>
    /// The client area converted to the platform rect type. Init sizes Content from it, and
    /// OnSizeChanged pushes it to Content and the host root.
    /// </summary>
    public virtual prxs ContentRect
    {
      get
      {
        return YrvR.ToAxRectangle(this.ClientRectangle);
      }
    }

    public KrT3.krTG Content
    {
      get
      {
        return this.content;
      }
      protected set
      {
        this.content = value;
      }
    }

    /// <summary>
    /// Read from the window placement's show command: the minimize variants map to Minimized,
    /// SW_SHOWNORMAL to Normal and SW_MAXIMIZE to Maximized. Any other command throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public AxFormWindowState AxWindowState
    {
      get
      {
        irB8 placement;
        erBK.PEcG(this.Handle, out placement);
        switch (placement.eEEj)
        {
          case Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_MINIMIZE:
          case Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_SHOWMINIMIZED:
            return AxFormWindowState.Minimized;
          case Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_SHOWNORMAL:
            return AxFormWindowState.Normal;
          case Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_MAXIMIZE:
            return AxFormWindowState.Maximized;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
      set
      {
        Quaratia.Win32Wrapper.User32.ShowWindowCommands command;
        switch (value)
        {
          case AxFormWindowState.Normal:
            command = Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_SHOWNORMAL;
            break;
          case AxFormWindowState.Minimized:
            command = Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_MINIMIZE;
            break;
          case AxFormWindowState.Maximized:
            command = Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_MAXIMIZE;
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
        irB8 placement;
        erBK.PEcG(this.Handle, out placement);
        // The placement is written back only when the command differs, so setting the current
        // state makes no native call.
        if (placement.eEEj == command)
          return;
        placement.eEEj = command;
        erBK.UEc7(this.Handle, ref placement);
      }
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
    }

    /// <summary>
    /// Sets settingRect and returns a DisposableAction built around EndSetRect, which clears the
    /// flag again.
    /// </summary>
    private IDisposable BeginSetRect()
    {
      this.settingRect = true;
      return new Disposal.DisposableAction(new gHU.FHJ(this.EndSetRect), null);
    }

    /// <summary>
    /// The outer window location and size, not the client area; the setter moves first and then
    /// resizes.
    /// </summary>
    public prxs Rect
    {
      get
      {
        return (prxs) new ValueTuple<srxh, wrnp>(YrvR.ToAxPoint(this.Location), YrvR.ToAxSize(this.Size));
      }
      set
      {
        using (this.BeginSetRect())
        {
          this.Location = YrvR.GetPoint(value.Location);
          this.Size = YrvR.GetSize(value.Size);
        }
      }
    }

    public wrnp tIcx()
    {
      return YrvR.ToAxSize(this.MinimumSize);
    }

    public void iIc9(wrnp value)
    {
      this.MinimumSize = YrvR.GetSize(value);
    }

    public wrnp bIcU()
    {
      return YrvR.ToAxSize(this.MaximumSize);
    }

    public void CIcQ(wrnp value)
    {
      this.MaximumSize = YrvR.GetSize(value);
    }

    /// <summary>
    /// Content receives the content rect as integers. The host root's rect is updated only when
    /// both dimensions are positive, so a zero-sized client area leaves it unchanged.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      prxs contentRect = this.ContentRect;
      KrT3.krTG content = this.Content;
      if (content != null)
        content.AI8G(PlatformExtensions.ToIntRect(contentRect));
      if (this.Host != null && contentRect.Width > 0.0 && contentRect.Height > 0.0)
        this.Host.FIRe().Rect = contentRect;
      base.OnSizeChanged(e);
    }

    /// <summary>
    /// Centres the outer desktop bounds inside the work area of the monitor nearest the window.
    /// </summary>
    public void Center()
    {
      MrB1 monitorInfo;
      br0D.jEgH(erBK.lEqt(this.Handle, Quaratia.Win32Wrapper.User32.MonitorFlag.MONITOR_DEFAULTTONEAREST), out monitorInfo);
      prxs workArea = PlatformExtensions.ToAxRect(monitorInfo.zEEW);
      this.DesktopBounds = YrvR.GetRectangle(hrVA.Center(YrvR.ToAxRectangle(this.DesktopBounds), workArea));
    }

    /// <summary>
    /// e.Cancel is overwritten with what Xq3W reports after all handlers have run, so any cancel
    /// value already set on e is replaced before the base sees it.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      F5X closeArgs = new F5X(false);
      this.beforeCloseHandlers.Raise(this, closeArgs);
      e.Cancel = closeArgs.Xq3W();
      base.OnClosing(e);
    }

    /// <summary>
    /// Marks the form closed and removes any tooltip before the base raises Closed.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      this.SetClosed(true);
      this.jIcG();
      base.OnClosed(e);
    }

    protected bool SIch()
    {
      return this.closed;
    }

    private void SetClosed(bool value)
    {
      this.closed = value;
    }

    void o23.Invoke(Delegate method)
    {
      this.Invoke(method);
    }

    public void ShowContextMenu(hrkq menu, prxs rect)
    {
      this.oIcI().ShowContextMenu(menu, rect);
    }

    public virtual void ProcessCommandKey(y7K key)
    {
      this.OnCommandKeyPressed(key);
    }

    protected override void OnGotFocus(EventArgs e)
    {
      // Passes focus on to Content through VI89 when Content exists.
      this.Content?.VI89();
    }

    /// <summary>
    /// Replaces any open tooltip with a new owner-drawn one in theme colours. location is treated
    /// as a screen point and converted to client coordinates before showing.
    /// </summary>
    public void pIc7(srxh location, string text)
    {
      if (this.RIc8 != null)
        this.jIcG();
      this.RIc8 = new ToolTip();
      this.RIc8.OwnerDraw = true;
      this.RIc8.BackColor = System.Drawing.Color.FromArgb(TOf.Uqam().TooltipBackgroundColor.VnQg());
      this.RIc8.ForeColor = System.Drawing.Color.FromArgb(TOf.Uqam().TooltipTextColor.VnQg());
      // With OwnerDraw on, the tooltip is painted only through this handler.
      this.RIc8.Draw += new DrawToolTipEventHandler(this.OnToolTipDraw);
      System.Drawing.Point client = this.PointToClient(YrvR.GetPoint(location));
      this.RIc8.Show(text, this, client);
    }

    /// <summary>
    /// Does nothing when no tooltip is open; otherwise hides, disposes and clears it so pIc7 can
    /// create a fresh one.
    /// </summary>
    public void jIcG()
    {
      if (this.RIc8 == null)
        return;
      this.RIc8.Hide(this);
      this.RIc8.Dispose();
      this.RIc8 = null;
    }

    private void OnToolTipDraw(object sender, DrawToolTipEventArgs e)
    {
      e.DrawBackground();
      e.DrawText();
    }

    private void InitializeComponent()
    {
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (frTE));
      this.SuspendLayout();
      this.Icon = (Icon) componentResourceManager.GetObject(xraI.qESJ(561204));
      this.Name = xraI.qESJ(561228);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Returns null while the form is active or before Init has set Content; otherwise returns what
    /// PrZX.lEuh makes of Content.EI8h().
    /// </summary>
    public IDisposable uIcg()
    {
      return !this.AIcz && this.Content != null ? PrZX.lEuh(this.Content.EI8h()) : null;
    }

    protected override void OnActivated(EventArgs e)
    {
      base.OnActivated(e);
      this.AIcz = true;
    }

    protected override void OnDeactivate(EventArgs e)
    {
      base.OnDeactivate(e);
      this.AIcz = false;
    }

    /// <summary>
    /// These o23 events and methods forward to the matching Form members.
    /// </summary>
    event EventHandler o23.VisibleChanged
    {
      add
      {
        this.VisibleChanged += value;
      }
      remove
      {
        this.VisibleChanged -= value;
      }
    }

    event EventHandler o23.Closed
    {
      add
      {
        this.Closed += value;
      }
      remove
      {
        this.Closed -= value;
      }
    }

    event EventHandler o23.Activated
    {
      add
      {
        this.Activated += value;
      }
      remove
      {
        this.Activated -= value;
      }
    }

    event EventHandler o23.Deactivate
    {
      add
      {
        this.Deactivate += value;
      }
      remove
      {
        this.Deactivate -= value;
      }
    }

    event EventHandler o23.Load
    {
      add
      {
        this.Load += value;
      }
      remove
      {
        this.Load -= value;
      }
    }

    event EventHandler o23.SizeChanged
    {
      add
      {
        this.SizeChanged += value;
      }
      remove
      {
        this.SizeChanged -= value;
      }
    }

    void o23.BringToFront()
    {
      this.BringToFront();
    }

    void o23.Close()
    {
      this.Close();
    }

    private void SetDpiChanging(bool value)
    {
      this.dpiChanging = value;
    }

    private void EndSetRect()
    {
      this.settingRect = false;
    }
  }
}
