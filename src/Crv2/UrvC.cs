/*
 * Serves as a Windows Forms host for the platform layer. It hands out provider objects built once
 * per instance and tracks native file handles by path. It places hosted dialogs relative to their
 * owner, the screen, the cursor or the working area, and shows message boxes and file dialogs. It
 * also re-encodes images under a size cap, converts SVG to PNG, maps a key to the character it
 * types, and launches links and browsers found in the registry. Calls share three pieces of state:
 * the path-to-handle map (filled by hF7D and YF7C, emptied by BF7L), the space-key flag (set by
 * qFRG, read by TFR2) and a static cursor table loaded from embedded resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using Quaratia.Win32Wrapper;
using ImageMagick;
using Microsoft.Win32;
using Control = System.Windows.Forms.Control;
using Application = System.Windows.Forms.Application;

namespace Crv2
{
  /// <summary>
  /// The overrides below and the use of base.JFRb and lqWY show that qO8 is the base class. The
  /// explicit OO6.OOH members near the end are reachable only through that interface.
  /// </summary>
  public class UrvC : IOo.qO8, OO6.OOH
  {
    private readonly nrvX.drvf coreProvider;
    private readonly Irv5.jrvF layoutProvider;
    private readonly KrvD.IrvI inputProvider;
    private readonly hrTs.qrTP windowManager;
    private readonly erTf.NrTd imageProcessor;
    private readonly oOp.ROM resourceProvider;
    private readonly xOS.xOn fontProvider;
    private readonly OOd.TO3 help;
    /// <summary>
    /// Keyed by path. hF7D and YF7C store every result, including failed opens, and BF7L removes
    /// the entry.
    /// </summary>
    private readonly hdO.ydF<string, IntPtr> fileHandles;
    /// <summary>
    /// Set through qFRG and read by CFRt. While it is true, TFR2 adds AxKeys.SpaceModifier to the
    /// modifiers it reports.
    /// </summary>
    private bool spaceKeyDown;
    /// <summary>
    /// Stays null until GetPreferenceStore first runs, then holds the same store for the life of
    /// the instance.
    /// </summary>
    private n7l.IPreferenceStore preferenceStore;
    /// <summary>
    /// Static, so every instance shares it. Keys are embedded resource names with the prefix
    /// stripped, and AFRi looks them up for the cursor types that have no built-in Cursors value.
    /// </summary>
    private static readonly Dictionary<string, Cursor> cursors;

    static UrvC()
    {
      // Runs before the static cursor table is created. The instance constructor makes the same
      // call again.
      Lraj.eraw.uYtZJ6();
      UrvC.cursors = new Dictionary<string, Cursor>();
    }

    /// <summary>
    /// windowManager is created last and is given this, so every other provider and the cursor
    /// table already exist when it is built.
    /// </summary>
    public UrvC()
    {
      Lraj.eraw.uYtZJ6();
      this.coreProvider = new nrvX.drvf();
      this.layoutProvider = new Irv5.jrvF();
      this.inputProvider = new KrvD.IrvI();
      this.imageProcessor = new erTf.NrTd();
      this.resourceProvider = new PrvO.crv7();
      this.fontProvider = new crTN.WindowsClipboard();
      this.help = new OOd.TO3();
      this.fileHandles = new hdO.ydF<string, IntPtr>();
      // Each new instance reloads the matching resources into the static table. The keys repeat,
      // so existing entries are replaced rather than added.
      this.LoadCursors();
      this.windowManager = new hrTs.qrTP(this);
    }

    public oOp.ROM fFRA()
    {
      return this.resourceProvider;
    }

    /// <summary>One registry store for the whole run, made on first use.</summary>
    public n7l.IPreferenceStore GetPreferenceStore()
    {
      if (this.preferenceStore == null)
        this.preferenceStore = new RegistryPreferenceStore();
      return this.preferenceStore;
    }

    public Krbg.lrbS GFRk()
    {
      return this.imageProcessor;
    }

    public SOx.dOb CFRU()
    {
      return this.coreProvider;
    }

    public zOs.tOP IFRR()
    {
      return this.layoutProvider;
    }

    public AON.eOe rFR7()
    {
      return this.inputProvider;
    }

    public xOS.xOn LFRS()
    {
      return this.fontProvider;
    }

    public hOX.TOf KFRx()
    {
      return this.windowManager;
    }

    public OOd.TO3 Help
    {
      get
      {
        return this.help;
      }
    }

    /// <summary>
    /// Builds a new RrE8 from the two arguments on every call. Nothing is cached.
    /// </summary>
    public fjL.fjt IFRf(t5S.a5n a, Quaratia.Platform.RichTextServices.LineHeightOptions b)
    {
      return new orEo.RrE8(a, b);
    }

    /// <summary>
    /// Opens an existing path for writing while others may still read it. The handle is recorded
    /// under the path whatever the outcome. The result is true only when the handle is neither 0
    /// nor -1 (INVALID_HANDLE_VALUE).
    /// </summary>
    public bool hF7D(string path)
    {
      IntPtr handle = urZo.erZ8.xE1B(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_READ, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, 33554432U, IntPtr.Zero);
      this.fileHandles[path] = handle;
      int value = handle.ToInt32();
      if (value == 0)
        return false;
      return value != -1;
    }

    /// <summary>
    /// Opens with full access and no sharing, so other opens of the path fail while the handle is
    /// held. The result depends only on that handle, not on the directory step below.
    /// </summary>
    public bool YF7C(string path)
    {
      IntPtr handle = urZo.erZ8.xE1B(path, Kernel32.FileAccess.GENERIC_ALL, Kernel32.FileShareMode.FILE_SHARE_NONE, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, 33554432U, IntPtr.Zero);
      this.fileHandles[path] = handle;
      try
      {
        // For a directory, FILE_ATTRIBUTE_NOT_CONTENT_INDEXED is OR-ed into the existing
        // attributes, so the other attributes are kept. Any error in this step is swallowed.
        if (new DirectoryInfo(path).Exists)
        {
          // Both attribute calls use the path converted by grZa.lrZZ.zE1j, the same conversion
          // that BF7F exposes.
          string winPath = grZa.lrZZ.zE1j(path);
          Kernel32.FileAttributes attributes = urZo.erZ8.XE1p(winPath);
          urZo.erZ8.fE1v(winPath, attributes | Kernel32.FileAttributes.FILE_ATTRIBUTE_NOT_CONTENT_INDEXED);
        }
      }
      catch
      {
      }
      int value = handle.ToInt32();
      if (value == 0)
        return false;
      return value != -1;
    }

    /// <summary>
    /// Closes the handle hF7D or YF7C stored for the path and forgets it. A path with no stored
    /// handle is left alone; a stored handle that failed to open is only forgotten.
    /// </summary>
    public void BF7L(string path)
    {
      if (path == null || !this.fileHandles.ContainsKey(path))
        return;
      IntPtr handle = this.fileHandles[path];
      this.fileHandles.Remove(path);
      long value = handle.ToInt64();
      if (value != 0L && value != -1L)
        this.eF7u(handle);
    }

    /// <summary>
    /// Probes write access by opening a write stream and closing it at once. Any exception, such as
    /// a lock or a missing directory, gives false. File.OpenWrite creates the file when it is
    /// absent, so a successful probe can leave an empty file behind.
    /// </summary>
    public bool JF71(string path)
    {
      try
      {
        File.OpenWrite(path).Close();
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Wraps the control in a new XrTg host and positions it through GetDialogLocation. It then
    /// sizes and fills the host from the control's cYR9 object, calls gIny, raises rYl4 and shows
    /// the control. The returned host is what MFR8, WFR6 and aFRZ are later given.
    /// </summary>
    protected override dOB.tO0 LFRj(nWe.TWr control, irxv.srxh location)
    {
      qrTA.XrTg host = qrTA.XrTg.Create(control);
      _ = host.Size;
      host.AxLocation = this.GetDialogLocation(host, location);
      host.Host.SYZP(control.cYR9().Size);
      host.Host.tYTu(control.cYR9());
      host.gIny();
      control.rYl4(EventArgs.Empty);
      control.Visible = true;
      return host;
    }

    protected override void MFR8(dOB.tO0 a)
    {
    }

    /// <summary>
    /// Multiplies the container's content size by ContentScale. The result goes to the windowless
    /// host as is and to the outer host after drv9.YrvR.GetSize. The direct cast throws
    /// InvalidCastException for a host that is not an XrTg, whereas aFRZ ignores such hosts.
    /// </summary>
    protected override void WFR6(dOB.tO0 controlHost)
    {
      qrTA.XrTg host = (qrTA.XrTg) controlHost;
      xrnm.wrnp size = controlHost.ContainerInfo.cYR9().Size * host.ContentScale;
      host.WindowlessControlHost.SYZP(size);
      host.Size = drv9.YrvR.GetSize(size);
    }

    /// <summary>
    /// Runs placement again with the current location as input, so in Manual mode or with no owner
    /// the location is only re-clamped to the working area.
    /// </summary>
    protected override void aFRZ(dOB.tO0 controlHost)
    {
      qrTA.XrTg host = controlHost as qrTA.XrTg;
      if (host == null)
        return;
      controlHost.AxLocation = this.GetDialogLocation(host, host.AxLocation);
    }

    /// <summary>
    /// Chooses placement from the container's startup mode, and every branch adds the container's
    /// eYip offset. Owner-relative modes are used only when CYRa returns an owner. An
    /// owner-relative mode with no owner falls through to the final clamp at the end.
    /// </summary>
    private irxv.srxh GetDialogLocation(qrTA.XrTg host, irxv.srxh location)
    {
      nWe.TWr container = host.ContainerInfo;
      Size size = host.Size;
      StartupLocationMode mode = container.vYRI();
      if (mode != StartupLocationMode.Manual && mode != StartupLocationMode.CenterScreen && container.CYRa() != null)
      {
        DrxM.prxs ownerBounds = ((HrT4.frTE) container.CYRa()).Rect;
        switch (mode)
        {
          case StartupLocationMode.CenterOwner:
            // Example: owner centre X 500, dialog width 300, eYip.X 0 gives 500 - 150 + 0 - 8 =
            // 342. The 8 is subtracted in the owner-based cases but not for CenterScreen.
            location.X = ownerBounds.Center.X - size.Width / 2 + container.eYip.X - 8.0;
            location.Y = ownerBounds.Center.Y - size.Height / 2 + container.eYip.Y - 8.0;
            break;
          case StartupLocationMode.OwnerTopRight:
            location.X = ownerBounds.Right - size.Width + container.eYip.X - 8.0;
            // The top edge is aligned with no 8 subtracted, unlike the other owner-based Y values.
            location.Y = ownerBounds.Top + container.eYip.Y;
            break;
          case StartupLocationMode.OwnerBottomRight:
            location.X = ownerBounds.Right - size.Width + container.eYip.X - 8.0;
            location.Y = ownerBounds.Bottom - size.Height + container.eYip.Y - 8.0;
            break;
          case StartupLocationMode.OwnerBottomCenter:
            location.X = ownerBounds.Center.X - size.Width / 2 + container.eYip.X - 8.0;
            location.Y = ownerBounds.Bottom - size.Height + container.eYip.Y - 8.0;
            break;
        }
        return location;
      }
      if (mode == StartupLocationMode.CenterScreen)
      {
        // Uses the screen that holds the owner control. The cast throws InvalidCastException if
        // Owner is not a Control.
        DrxM.prxs screenBounds = drv9.YrvR.ToAxRectangle(Screen.FromControl((Control) host.Owner).Bounds);
        location.X = screenBounds.Center.X - size.Width / 2 + container.eYip.X;
        location.Y = screenBounds.Center.Y - size.Height / 2 + container.eYip.Y;
        return location;
      }
      if (mode == StartupLocationMode.CursorPosition)
      {
        irxv.srxh cursorPosition = drv9.YrvR.ToAxPoint(Cursor.Position);
        // The working area is taken for the incoming location, not for the cursor position.
        DrxM.prxs workingArea = B7o.O78.jq5V().YF7N(location);
        // Min runs first to keep the right edge inside, then Max keeps the left edge inside, so a
        // dialog wider than the area is pinned to the left. Example: cursor X 1900, width 300,
        // area 0 to 1920 gives min(1900, 1620) = 1620. Y also keeps 10 units clear above the
        // bottom.
        location.X = Math.Max(Math.Min(cursorPosition.X + container.eYip.X, workingArea.Right - size.Width), workingArea.Left);
        location.Y = Math.Max(Math.Min(cursorPosition.Y + container.eYip.Y, workingArea.Bottom - size.Height - 10.0), workingArea.Top);
        return location;
      }
      // Manual and every other remaining mode add the offset to the given location and clamp it
      // the same way.
      DrxM.prxs area = B7o.O78.jq5V().YF7N(location);
      location.X = Math.Max(Math.Min(location.X + container.eYip.X, area.Right - size.Width), area.Left);
      location.Y = Math.Max(Math.Min(location.Y + container.eYip.Y, area.Bottom - size.Height - 10.0), area.Top);
      return location;
    }

    public void UFRy(string a, params object[] args)
    {
    }

    public void bFRa()
    {
    }

    public AxDialogResult kFRq(
      string message,
      string caption,
      AxMessageBoxButtons buttons,
      AxMessageBoxIcon icon)
    {
      // When OXk.DebugSettings.I2kc is true, Logging.RPProcess.Quit is called with text that
      // includes the caption and message, before any box is shown.
      if (OXk.DebugSettings.I2kc())
        Logging.RPProcess.Quit(null, fraD.xraI.qESJ(559884) + caption + fraD.xraI.qESJ(40826) + message);
      // SaveDiscardCancel has no WinForms counterpart, so it is shown as Yes/No/Cancel. All other
      // values are cast across numerically, as are the icon and the returned result.
      AxMessageBoxButtons axMessageBoxButtons = buttons == AxMessageBoxButtons.SaveDiscardCancel ? AxMessageBoxButtons.YesNoCancel : buttons;
      MessageBoxButtons msgBoxButtons = (MessageBoxButtons) axMessageBoxButtons;
      // The owner is the active form, else the form from B7o.O78.BqyS, else the runner's current
      // form. With none of these, the box opens on the default desktop with the first button as
      // the default.
      Form formToShow = Form.ActiveForm ?? (B7o.O78.BqyS() as Form) ?? arTr.FormRunner.Current.getCurrentForm();
      if (formToShow != null)
        return (AxDialogResult) MessageBox.Show(formToShow, message, caption, msgBoxButtons, (MessageBoxIcon) icon);
      return (AxDialogResult) MessageBox.Show(message, caption, msgBoxButtons, (MessageBoxIcon) icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
    }

    /// <summary>
    /// Copies filter, filter index and directory into the dialog, and sets file name, default
    /// extension and title only when they are given. The chosen name and filter index are written
    /// back to info whatever the result, including on Cancel.
    /// </summary>
    private static AxDialogResult ShowSaveFileDialog(prhM.Yrhs info)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = info.Filter;
      saveFileDialog.FilterIndex = info.mcNj();
      saveFileDialog.InitialDirectory = info.gcNI();
      if (info.FileName != null)
        saveFileDialog.FileName = info.FileName;
      if (info.tcNl() != null)
        saveFileDialog.DefaultExt = info.tcNl();
      if (info.Title != null)
        saveFileDialog.Title = info.Title;
      DialogResult dialogResult = saveFileDialog.ShowDialog();
      info.FileName = saveFileDialog.FileName;
      info.PcN7(saveFileDialog.FilterIndex);
      saveFileDialog.Dispose();
      return (AxDialogResult) dialogResult;
    }

    /// <summary>
    /// Results are copied into info inside FileOk, which fires only when the user confirms, so
    /// Cancel leaves info untouched.
    /// </summary>
    private static AxDialogResult ShowOpenFileDialog(Wrhm.Brhp info)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Filter = info.Filter;
      openFileDialog.FilterIndex = info.mcNj();
      openFileDialog.Multiselect = info.dcNy();
      openFileDialog.FileOk += (sender, args) =>
      {
        if (info.dcNy())
          info.XcNk(openFileDialog.FileNames);
        else
          info.FileName = openFileDialog.FileName;
        info.PcN7(openFileDialog.FilterIndex);
        // A fresh F5X, created with false, goes to info.rcN5. If Xq3W then returns true, the
        // confirmation is cancelled and the dialog stays open.
        f5i.F5X validation = new f5i.F5X(false);
        info.rcN5(validation);
        args.Cancel = validation.Xq3W();
      };
      DialogResult dialogResult = openFileDialog.ShowDialog();
      openFileDialog.Dispose();
      return (AxDialogResult) dialogResult;
    }

    private static AxDialogResult ShowFolderBrowserDialog(zrh0.VrhQ info)
    {
      FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
      folderBrowserDialog.Description = info.Description;
      DialogResult dialogResult = folderBrowserDialog.ShowDialog();
      // The selected path is passed back whatever the dialog result.
      info.OcNW(folderBrowserDialog.SelectedPath);
      return (AxDialogResult) dialogResult;
    }

    /// <summary>
    /// Dispatches on the runtime type of the request. An unrecognized type returns Unknown and
    /// shows nothing.
    /// </summary>
    public AxDialogResult oFRz(RrhP.Nrh4 fileDialog)
    {
      Form form = arTr.FormRunner.Current.getCurrentForm();
      AxDialogResult axDialogResult;
      try
      {
        if (fileDialog is prhM.Yrhs saveInfo)
          axDialogResult = UrvC.ShowSaveFileDialog(saveInfo);
        else if (fileDialog is Wrhm.Brhp openInfo)
          axDialogResult = UrvC.ShowOpenFileDialog(openInfo);
        else if (fileDialog is zrh0.VrhQ folderInfo)
          axDialogResult = UrvC.ShowFolderBrowserDialog(folderInfo);
        else
          axDialogResult = AxDialogResult.Unknown;
      }
      finally
      {
        // Restores focus to the form that was current before the dialog opened. Because this runs
        // in finally, it also happens when a dialog throws.
        if (form != null)
          form.Focus();
      }
      return axDialogResult;
    }

    /// <summary>
    /// Tests keyData against the current modifiers, including the space pseudo-modifier, through
    /// KeyExtensions.HasKeys.
    /// </summary>
    public bool gFR4(AxKeys keyData)
    {
      return Dix.KeyExtensions.HasKeys(this.TFR2(), keyData);
    }

    public AxKeys TFR2()
    {
      AxKeys axKeys = DirectXInterop.PlatformExtensions.GetModifierKeys();
      if (!this.CFRt())
        return axKeys;
      axKeys |= AxKeys.SpaceModifier;
      return axKeys;
    }

    public bool CFRt()
    {
      return this.spaceKeyDown;
    }

    public void qFRG(bool down)
    {
      this.spaceKeyDown = down;
    }

    /// <summary>
    /// Unlike hF7D, the handle is returned rather than stored, so the caller owns it and closes it,
    /// for example with eF7u. Others may only delete the file while it is open.
    /// </summary>
    public bool uF7p(string path, out IntPtr handle)
    {
      handle = urZo.erZ8.xE1B(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_DELETE, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, 33554432U, IntPtr.Zero);
      long value = handle.ToInt64();
      if (value == 0L)
        return false;
      return value != -1L;
    }

    /// <summary>
    /// Read-only counterpart of uF7p: others may read while it is open, and the caller owns the
    /// returned handle.
    /// </summary>
    public bool DF7c(string path, out IntPtr handle)
    {
      handle = urZo.erZ8.xE1B(path, Kernel32.FileAccess.GENERIC_READ, Kernel32.FileShareMode.FILE_SHARE_READ, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, 33554432U, IntPtr.Zero);
      long value = handle.ToInt64();
      if (value == 0L)
        return false;
      return value != -1L;
    }

    public void eF7u(IntPtr handle)
    {
      urZo.erZ8.jE1d(handle);
    }

    public void NFIW()
    {
      // Dispatches pending window messages on the calling thread, so other event handlers can run
      // before this returns.
      Application.DoEvents();
    }

    /// <summary>
    /// Runs the action on the current form's UI thread. Invoke waits for it to finish, while
    /// BeginInvoke queues it and returns. If the form has no window handle yet, the action is
    /// dropped without error.
    /// </summary>
    public void MF7g(gHU.FHJ action, bool synchronous = true)
    {
      if (!arTr.FormRunner.Current.getCurrentForm().IsHandleCreated)
        return;
      if (synchronous)
        arTr.FormRunner.Current.getCurrentForm().Invoke(action);
      else
        arTr.FormRunner.Current.getCurrentForm().BeginInvoke(action);
    }

    public string CF7M(string directory)
    {
      return grZa.lrZZ.NE17(directory);
    }

    public string BF7F(string filePath)
    {
      return grZa.lrZZ.zE1j(filePath);
    }

    public I2H.M2U LF7h(string token = "")
    {
      return new grTT.xrTv(token);
    }

    /// <summary>
    /// Chooses the concrete control from the requested interface type, and multiline only picks the
    /// line-height options. k2S gets an HrEk, T2V and h2x get an RrEg (h2x also with PFSk(true)),
    /// and U2j gets an RrEg with PI3s(true) and no centred flag. D2A gets a krTD whose host
    /// receives text, and dC7 and w2N go through B7o.O78.NotImplemented. Any other type throws
    /// NotSupportedException naming the type.
    /// </summary>
    public TControl lF7e<TControl>(bool centeredMode = false, string text = null, bool multiline = false) where TControl : class, R2e.t2r
    {
      LineHeightOptions lineHeightOptions = multiline ? LineHeightOptions.Multiline : LineHeightOptions.Default;
      if (typeof (TControl) == typeof (v2g.k2S))
      {
        VrEh.HrEk textControl = new VrEh.HrEk(new UrEq.WrEu(lineHeightOptions));
        textControl.uFSx(centeredMode);
        textControl.XFSI(new irxv.srxh(0.0, 0.0));
        textControl.mFSE(new xrnm.wrnp(0.0, 0.0));
        // A generic type parameter cannot be cast to directly from a concrete class, so the cast
        // goes through object. The text controls start at location 0,0 with size 0,0.
        return (TControl) (object) textControl;
      }
      if (typeof (TControl) == typeof (b2b.T2V) || typeof (TControl) == typeof (a2n.h2x))
      {
        LrEA.RrEg textControl = new LrEA.RrEg(new UrEq.WrEu(lineHeightOptions));
        textControl.uFSx(centeredMode);
        textControl.XFSI(new irxv.srxh(0.0, 0.0));
        textControl.mFSE(new xrnm.wrnp(0.0, 0.0));
        if (typeof (TControl) == typeof (a2n.h2x))
        {
          textControl.uFSx(centeredMode);
          textControl.PFSk(true);
        }
        return (TControl) (object) textControl;
      }
      if (typeof (TControl) == typeof (a2l.U2j))
      {
        LrEA.RrEg textControl = new LrEA.RrEg(new UrEq.WrEu(lineHeightOptions));
        textControl.PI3s(true);
        textControl.XFSI(new irxv.srxh(0.0, 0.0));
        textControl.mFSE(new xrnm.wrnp(0.0, 0.0));
        return (TControl) (object) textControl;
      }
      if (typeof (TControl) == typeof (m2k.D2A))
      {
        erTt.krTD browserControl = new erTt.krTD(false);
        browserControl.Host.iYZc(text);
        return (TControl) (object) browserControl;
      }
      if (typeof (TControl) == typeof (PCO.dC7))
        return B7o.O78.NotImplemented<TControl>(default (TControl), 0);
      if (typeof (TControl) == typeof (F2K.w2N))
        return B7o.O78.NotImplemented<TControl>(default (TControl), 0);
      throw new NotSupportedException(fraD.xraI.qESJ(559928) + typeof (TControl).FullName);
    }

    public m2k.D2A VF7O(s2d.o23 e = null)
    {
      // The discarded cast still checks the type: a non-null e that is not a frTE throws
      // InvalidCastException, while null passes. The krTD here is built with true, whereas lF7e
      // builds it with false.
      _ = (HrT4.frTE) (object) e;
      return new erTt.krTD(true);
    }

    public XOT.kOv VF70()
    {
      return new drvY.grvi();
    }

    /// <summary>
    /// Reads one screen pixel through a device context obtained for a zero window handle, then
    /// releases that context. Coordinates are truncated to int. The low three bytes of the value,
    /// lowest first (BitConverter byte order on little-endian Windows), go to WrKo.inQj.
    /// </summary>
    public XrKJ.WrKo jF7P(irxv.srxh p)
    {
      IntPtr deviceContext = XrBV.erBK.oEYe(IntPtr.Zero);
      uint pixel = JrZC.mrZO.kElA(deviceContext, (int) p.X, (int) p.Y);
      XrBV.erBK.VEYu(IntPtr.Zero, deviceContext);
      byte[] bytes = BitConverter.GetBytes(pixel);
      return XrKJ.WrKo.inQj(bytes[0], bytes[1], bytes[2]);
    }

    public qOh.bOk zF7T(bool copyBounds = false)
    {
      return new prTU.brTJ(new DataObject());
    }

    /// <summary>
    /// Takes ownership of the input image: it is disposed after t7F.vq94 returns or throws. Callers
    /// must not use it afterwards, and a result that is the same object would come back already
    /// disposed.
    /// </summary>
    public BrbP.Jrb4 eF7n(BrbP.Jrb4 image)
    {
      BrbP.Jrb4 source = image;
      try
      {
        return U75.t7F.vq94(image);
      }
      finally
      {
        if (source != null)
          source.Dispose();
      }
    }

    /// <summary>
    /// PNG images go to OptimizePng, and every other format is re-encoded by CompressImage.
    /// </summary>
    public Yl3.ImageAsset OptimizeImage(Yl3.ImageAsset image)
    {
      if (image.GetFormat() != AxImageFormat.Png)
        return this.CompressImage(image);
      return this.OptimizePng(image);
    }

    /// <summary>
    /// Caps the width at 2048, then the height at 4096, scaling proportionally each time with HcIe
    /// applied after each step. Example: 4000 x 3000 becomes 2048 x 1536, and 1000 x 6000 becomes
    /// about 682.7 x 4096 before HcIe. The new asset is returned only if its stream is strictly
    /// shorter than the original, otherwise ImageAsset.Default is returned.
    /// </summary>
    private Yl3.ImageAsset CompressImage(Yl3.ImageAsset image)
    {
      xrnm.wrnp originalSize = image.Size;
      xrnm.wrnp size = image.Size;
      if (size.Width > 2048.0)
      {
        xrnm.wrnp scaled = originalSize * (2048.0 / originalSize.Width);
        size = scaled.HcIe();
      }
      if (size.Height > 4096.0)
      {
        xrnm.wrnp scaled = size * (4096.0 / size.Height);
        size = scaled.HcIe();
      }
      Stream stream;
      if (originalSize != size)
      {
        BrbP.Jrb4 resized = this.imageProcessor.FIeh(image.GetImage(), size);
        try
        {
          // A resized image is encoded with zIRL(0.5f) and disposed right after, so only the
          // stream survives.
          stream = ((HrTj.VrTw) resized).zIRL(0.5f);
        }
        finally
        {
          if (resized != null)
            resized.Dispose();
        }
      }
      else
      {
        // An unresized image uses the same zIRL(0.5f) encoding when it is a VrTw, and falls back
        // to IFQN with Jpg otherwise.
        HrTj.VrTw bitmap = image.GetImage() as HrTj.VrTw;
        if (bitmap != null)
          stream = bitmap.zIRL(0.5f);
        else
          stream = image.GetImage().IFQN(AxImageFormat.Jpg, false);
      }
      if (stream.Length < image.Length)
        return new Yl3.ImageAsset(stream, fraD.xraI.qESJ(72222), (string) null, true);
      return Yl3.ImageAsset.Default;
    }

    public void Exit()
    {
      Application.Exit();
    }

    public string uF7J()
    {
      // Joins the user's Documents folder with a name produced by DfF.nf1.i2JE.
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), DfF.nf1.i2JE(fraD.xraI.qESJ(68140)));
    }

    /// <summary>
    /// First tries Process.Start with a fixed prefix plus the url. On any failure it rewrites the
    /// url with a fixed replacement and starts a windowless process with a fixed command line.
    /// Exceptions from this second attempt reach the caller.
    /// </summary>
    private static void OpenInEdge(string url)
    {
      try
      {
        Process.Start(fraD.xraI.qESJ(559964) + url);
      }
      catch
      {
        url = url.Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(559998));
        Process.Start(new ProcessStartInfo(fraD.xraI.qESJ(560006), fraD.xraI.qESJ(560016) + url)
        {
          CreateNoWindow = true
        });
      }
    }

    /// <summary>
    /// Lets the shell open the link first. If that throws, the link is rewritten and passed to a
    /// windowless helper process.
    /// </summary>
    public void HF7B(string link)
    {
      try
      {
        Process.Start(link);
      }
      catch
      {
        try
        {
          link = link.Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(559998));
          ProcessStartInfo processStartInfo = new ProcessStartInfo(fraD.xraI.qESJ(560006), fraD.xraI.qESJ(560068) + link);
          processStartInfo.CreateNoWindow = true;
          Process.Start(processStartInfo);
        }
        catch (Win32Exception)
        {
          // Only a Win32Exception from the fallback becomes a plain Exception carrying the link.
          // Other fallback errors pass through unchanged.
          throw new Exception(fraD.xraI.qESJ(560090) + link);
        }
      }
    }

    /// <summary>
    /// Starts the same fixed program in both branches. When hUM.aUs.Y2qf(type) is true, an argument
    /// built around type is added; otherwise no argument is passed.
    /// </summary>
    public void TF7K(string type = "")
    {
      try
      {
        if (hUM.aUs.Y2qf(type))
          Process.Start(fraD.xraI.qESJ(560102), fraD.xraI.qESJ(560130) + type + fraD.xraI.qESJ(37912));
        else
          Process.Start(fraD.xraI.qESJ(560102));
      }
      catch (Win32Exception ex)
      {
        // Rethrows with a message that holds type, both error codes, the base exception, the
        // target site and Data. The original exception is kept as the inner exception.
        throw new Exception(string.Format(fraD.xraI.qESJ(560152), type, ex.ErrorCode, ex.NativeErrorCode) + string.Format(fraD.xraI.qESJ(560290), ex.GetBaseException()) + string.Format(fraD.xraI.qESJ(560334), ex.TargetSite) + string.Format(fraD.xraI.qESJ(560372), ex.Data), ex);
      }
    }

    /// <summary>
    /// With UseShellExecute false, p must name an executable rather than a document or URL. The
    /// call does not wait for the process.
    /// </summary>
    public void lF73(string p, string args)
    {
      Process.Start(new ProcessStartInfo()
      {
        Arguments = args,
        FileName = p,
        UseShellExecute = false
      });
    }

    public Disposal.DisposableAction uF7Y(GCLevel gcLevel)
    {
      // Wraps MemoryCollector.CollectIfNeeded in a Disposal.DisposableAction, with gcLevel
      // captured at the time of this call.
      return new Disposal.DisposableAction(new gHU.FHJ(() => MemoryManagement.MemoryCollector.CollectIfNeeded(gcLevel)), null);
    }

    public bool uF7v(FileInfo fileInfo)
    {
      return fileInfo.IsReadOnly;
    }

    public Stream uF7r()
    {
      return new MemoryStream();
    }

    /// <summary>
    /// Does nothing while the inherited lqWY flag is set, and null restores the default cursor.
    /// Standard types map to the matching Cursors value, with Default shown as Arrow. OpenHand, and
    /// any value not listed in the switch, leave the cursor as it is.
    /// </summary>
    public override void AFRi(srkn.frkx cursor)
    {
      if (this.lqWY)
        return;
      if (cursor == null)
      {
        Cursor.Current = Cursors.Default;
        return;
      }
      switch (cursor.Vc9f())
      {
        case AxCursorType.Default:
        case AxCursorType.Arrow:
          Cursor.Current = Cursors.Arrow;
          break;
        case AxCursorType.Cross:
          Cursor.Current = Cursors.Cross;
          break;
        case AxCursorType.WaitCursor:
          Cursor.Current = Cursors.WaitCursor;
          break;
        case AxCursorType.IBeam:
          Cursor.Current = Cursors.IBeam;
          break;
        case AxCursorType.Hand:
          Cursor.Current = Cursors.Hand;
          break;
        case AxCursorType.SizeNWSE:
          Cursor.Current = Cursors.SizeNWSE;
          break;
        case AxCursorType.SizeNS:
          Cursor.Current = Cursors.SizeNS;
          break;
        case AxCursorType.SizeNESW:
          Cursor.Current = Cursors.SizeNESW;
          break;
        case AxCursorType.SizeWE:
          Cursor.Current = Cursors.SizeWE;
          break;
        case AxCursorType.SizeAll:
          Cursor.Current = Cursors.SizeAll;
          break;
        case AxCursorType.OpenHand:
          break;
        case AxCursorType.HSplit:
        case AxCursorType.VSplit:
        case AxCursorType.Add:
        case AxCursorType.Remove:
        case AxCursorType.Dropper:
        case AxCursorType.Custom:
          // Looks up the name from ic9Z in the static table, which throws KeyNotFoundException
          // when no resource was loaded under that name.
          Cursor.Current = UrvC.cursors[cursor.ic9Z()];
          break;
      }
    }

    /// <summary>
    /// Scans the manifest resources of the assembly that holds B7o.O78 for names with a fixed
    /// prefix and suffix, and loads each stream as a Cursor. Replace strips every occurrence of the
    /// prefix while the suffix stays, so the names from ic9Z must include the suffix.
    /// </summary>
    private void LoadCursors()
    {
      Assembly assembly = Assembly.GetAssembly(typeof (B7o.O78));
      string prefix = fraD.xraI.qESJ(560398);
      foreach (string resourceName in FHt.jHD.c2ed<string>(FHt.jHD.G2Em<string>(assembly.GetManifestResourceNames(), new kHp.VHP<string, bool>(x => x.StartsWith(prefix) && x.EndsWith(fraD.xraI.qESJ(564322))))))
      {
        string key = resourceName.Replace(prefix, "");
        Cursor cursor = new Cursor(assembly.GetManifestResourceStream(resourceName));
        UrvC.cursors[key] = cursor;
      }
    }

    /// <summary>
    /// Appends a separator and the width to Sf7.Kf5.z243 only when width is not empty. A null or
    /// empty width returns the base value alone.
    /// </summary>
    public string XF7j(string width = "")
    {
      string str1 = Sf7.Kf5.z243;
      string str2;
      if (!string.IsNullOrEmpty(width))
        str2 = fraD.xraI.qESJ(22952) + width;
      else
        str2 = "";
      return str1 + str2;
    }

    public string VF78()
    {
      return Sf7.Kf5.x2JH;
    }

    public string kF76()
    {
      return Sf7.Kf5.F2JV;
    }

    public string IF7Z()
    {
      return Sf7.Kf5.S2Jf;
    }

    public string uF7b()
    {
      return Sf7.Kf5.S2JD;
    }

    /// <summary>
    /// Builds a browser-to-command map from LocalMachine, trying a second key when the first is
    /// absent. Any exception ends the scan and returns the entries gathered so far.
    /// </summary>
    public Dictionary<Browser, string> sF7d()
    {
      Dictionary<Browser, string> dictionary = new Dictionary<Browser, string>();
      try
      {
        RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(fraD.xraI.qESJ(560468)) ?? Registry.LocalMachine.OpenSubKey(fraD.xraI.qESJ(560564));
        if (registryKey == null)
          return dictionary;
        string[] subKeyNames = registryKey.GetSubKeyNames();
        for (int index = 0; index < subKeyNames.Length; ++index)
        {
          RegistryKey browserKey = registryKey.OpenSubKey(subKeyNames[index]);
          string name = (string) browserKey?.GetValue((string) null);
          if (string.IsNullOrEmpty(name))
            continue;
          Browser key;
          // Names are lowercased and tested against three fixed strings in order, so a name that
          // contains more than one maps to the first match. Subkeys that match none are skipped.
          if (name.ToLower().Contains(fraD.xraI.qESJ(560636)))
            key = Browser.Firefox;
          else if (name.ToLower().Contains(fraD.xraI.qESJ(560654)))
            key = Browser.Safari;
          else if (name.ToLower().Contains(fraD.xraI.qESJ(560670)))
            key = Browser.Chrome;
          else
            continue;
          string command = (string) browserKey.OpenSubKey(fraD.xraI.qESJ(560686))?.GetValue((string) null);
          // The command subkey's default value is stored only when Y2qf accepts it. A later subkey
          // for the same browser overwrites an earlier one.
          if (hUM.aUs.Y2qf(command))
            dictionary[key] = command;
        }
        // Edge is added, with a fixed value, only at platform level LIgo or above and only when
        // the ClassesRoot key exists.
        if (B7o.O78.Information.UFAR() < nrv1.Rrvc.LIgo)
          return dictionary;
        if (Registry.ClassesRoot.OpenSubKey(fraD.xraI.qESJ(560726)) != null)
          dictionary[Browser.Edge] = fraD.xraI.qESJ(560758);
      }
      catch
      {
      }
      return dictionary;
    }

    /// <summary>
    /// None does nothing, and a browser missing from the map from B7o.O78.jq5V().sF7d() falls back
    /// to Default. Every choice except Edge goes to the base class.
    /// </summary>
    public override void JFRb(string url, Browser browser)
    {
      if (browser == Browser.None)
        return;
      if (!B7o.O78.jq5V().sF7d().ContainsKey(browser))
        browser = Browser.Default;
      if (browser != Browser.Edge)
      {
        base.JFRb(url, browser);
        return;
      }
      // An Edge url without the fixed prefix goes to OpenInEdge. A url with the prefix is passed
      // to Krai.ActivateApplication with a fixed string, and the process id it returns is ignored.
      if (!url.StartsWith(fraD.xraI.qESJ(560790)))
      {
        UrvC.OpenInEdge(url);
        return;
      }
      Rrp3.JrpG.Krai krai = new Rrp3.JrpG.Krai();
      string str = fraD.xraI.qESJ(560808);
      uint pdwProcessId;
      krai.ActivateApplication(str, url, Rrp3.JrpG.ActivateOptions.None, out pdwProcessId);
    }

    public void tF7k()
    {
    }

    public bool UF7m(DrxM.prxs screenBounds)
    {
      // J217 folds the per-screen intersection areas (gc7Z) into one value, which is divided by
      // the rectangle's own area. Example: a 1000 x 500 rectangle (area 500000) with a folded
      // value of 480000 gives 0.96, which passes the 0.95 threshold.
      return FHt.jHD.J217<Screen>(Screen.AllScreens, new kHp.VHP<Screen, double>(screen => screenBounds.Intersection(drv9.YrvR.ToAxRectangle(screen.WorkingArea)).gc7Z())) / screenBounds.gc7Z() > 0.95;
    }

    public DrxM.prxs YF7N(irxv.srxh p)
    {
      // Uses the screen found for the point, and returns its working area, which leaves out
      // taskbars and docked bars.
      return drv9.YrvR.ToAxRectangle(Screen.FromPoint(drv9.YrvR.GetPoint(p)).WorkingArea);
    }

    /// <summary>
    /// Returns the usable height in view units: working-area height minus pad, divided by the view
    /// scale and rounded (Math.Round, so midpoints go to even). Views that are not YrT2 use scale
    /// 1. Example: height 1040, pad 40 and scale 1.25 give 800.
    /// </summary>
    public double IF7I(irxv.srxh p, double pad, iw7.tw5 view)
    {
      arTW.YrT2 dialogProvider = view as arTW.YrT2;
      float scale = dialogProvider == null ? 1f : rrE4.FrEE.Scale(dialogProvider.FIRe());
      DrxM.prxs workingArea = this.YF7N(p);
      return Math.Round((workingArea.Height - pad) / scale);
    }

    public double JF7w(iw7.tw5 view)
    {
      // Applies the same scale rule as IF7I: rrE4.FrEE.Scale of the YrT2 view's FIRe, otherwise 1.
      arTW.YrT2 dialogProvider = view as arTW.YrT2;
      if (dialogProvider != null)
        return rrE4.FrEE.Scale(dialogProvider.FIRe());
      return 1f;
    }

    /// <summary>
    /// Returns the exception unchanged on OS versions below 6.0 and for anything that is not an
    /// IOException. Otherwise Lrpu.RI0l extracts files, detail and two codes.
    /// </summary>
    public Exception wF7E(Exception ex)
    {
      if (WJi.WJX.w2gA(Environment.OSVersion.Version) < new Platform.Versioning.VersionNumber(6, 0, 0, 0))
        return ex;
      IOException ioException = ex as IOException;
      if (ioException == null)
        return ex;
      string detail;
      int code;
      int extra;
      List<string> files = xrpq.Lrpu.RI0l(ioException, out detail, out code, out extra);
      // An empty detail keeps the original exception. A non-empty one wraps it, with the extracted
      // values, in a new pUg.aUS.
      if (FHt.jHD.IsEmpty(detail))
        return ex;
      return new pUg.aUS(ioException, files, detail, code, extra);
    }

    public void dF7i(TcpListener t)
    {
      // Turns NAT traversal off only at platform level FIgU or above, and leaves it as it is below
      // that. AllowNatTraversal has to be called before the listener is started.
      if (B7o.O78.Information.UFAR() >= nrv1.Rrvc.FIgU)
        t.AllowNatTraversal(false);
    }

    /// <summary>
    /// Asks ToUnicode which character the key produces with the current keyboard state, after
    /// zeroing state entries 17 and 18. A result of 0 (no character) or -1 (dead key) keeps the
    /// default space. Otherwise the first character written is used, even when two are produced.
    /// </summary>
    public char rF7s(AxKeys key)
    {
      int virtualKey = Dix.KeyExtensions.ToVirtualKey(key);
      char ch = ' ';
      byte[] keyState = new byte[256];
      UrvC.qIql(keyState);
      keyState[17] = (byte) 0;
      keyState[18] = (byte) 0;
      uint scanCode = UrvC.yIqR((uint) virtualKey, UrvC.MapType.MAPVK_VK_TO_VSC);
      StringBuilder stringBuilder = new StringBuilder(2);
      int result = UrvC.uIqu((uint) virtualKey, scanCode, keyState, stringBuilder, stringBuilder.Capacity, 0U);
      if (result != -1 && result != 0)
        ch = stringBuilder[0];
      return ch;
    }

    public override Stream jFRs(
      Stream stream,
      AxImageFormat format,
      xrnm.wrnp size,
      AxImageFormat outputFormat)
    {
      // Only SVG input with PNG output is accepted; any other pair throws NotSupportedException
      // naming both formats.
      if (format != AxImageFormat.Svg || outputFormat != AxImageFormat.Png)
        throw new NotSupportedException(string.Format(fraD.xraI.qESJ(560914), format, outputFormat));
      int width = 0;
      int height = 0;
      // When size.vcIx() is true, width and height stay 0. Otherwise each side is at least 2 and
      // is truncated to int, so 300.6 x 1.2 becomes 300 x 2.
      if (!size.vcIx())
      {
        width = (int) global::MathUtilities.MathExtensions.Max(size.Width, 2.0);
        height = (int) global::MathUtilities.MathExtensions.Max(size.Height, 2.0);
      }
      MagickReadSettings readSettings = new MagickReadSettings()
      {
        Width = width,
        Height = height
      };
      MemoryStream memoryStream = new MemoryStream();
      // The input is rewound first, so it must be seekable. The returned MemoryStream is rewound
      // too so the caller, who owns it, reads from the start.
      stream.Seek(0L, SeekOrigin.Begin);
      using (MagickImage src = new MagickImage(stream, readSettings))
      {
        src.Format = MagickFormat.Png;
        src.Write(memoryStream);
      }
      memoryStream.Seek(0L, SeekOrigin.Begin);
      return memoryStream;
    }

    public orKY.DrKi rF7U(string imagePath, double scale)
    {
      return new orKY.DrKi(imagePath, scale);
    }

    public bool aFR5()
    {
      // Returns true when this process is the one K21c selects by StartTime among the processes
      // named after the entry assembly's file.
      Process[] processesByName = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
      Process thisAppProc = FHt.jHD.K21c<Process, DateTime>(processesByName, new Func<Process, DateTime>(p => p.StartTime));
      return Process.GetCurrentProcess().Id == thisAppProc.Id;
    }

    public void oF7A()
    {
      // BqyS is called twice, once for the type test and once for the cast. Activate runs only
      // when the result is a Form.
      if (B7o.O78.BqyS() is Form)
        ((Form) B7o.O78.BqyS()).Activate();
    }

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_attr_create")]
    private static extern IntPtr LiqAttrCreate();

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_set_speed")]
    private static extern IOo.qO8.liq_error LiqSetSpeed(IntPtr attr, int speed);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_image_create_rgba")]
    private static extern IntPtr LiqImageCreateRgba(
      IntPtr attr,
      [MarshalAs(UnmanagedType.LPArray), In] byte[] bitmap,
      int width,
      int height,
      double gamma);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_quantize_image")]
    private static extern IntPtr LiqQuantizeImage(IntPtr attr, IntPtr image);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_write_remapped_image")]
    private static extern IOo.qO8.liq_error LiqWriteRemappedImage(
      IntPtr result,
      IntPtr image,
      [MarshalAs(UnmanagedType.LPArray), Out] byte[] buffer,
      UIntPtr bufferSize);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_get_palette")]
    public static extern IntPtr SIqY(IntPtr result);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_image_destroy")]
    private static extern void LiqImageDestroy(IntPtr image);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_result_destroy")]
    private static extern void LiqResultDestroy(IntPtr result);

    [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "liq_attr_destroy")]
    private static extern void LiqAttrDestroy(IntPtr attr);

    /// <summary>
    /// Writes up to cchBuff UTF-16 units into pwszBuff and returns how many it wrote: 0 for none,
    /// or a negative value for a dead key.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "ToUnicode")]
    public static extern int uIqu(
      uint virtualKeyCode,
      uint scanCode,
      [In] byte[] lpKeyState,
      [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff,
      int cchBuff,
      uint wFlags);

    /// <summary>
    /// Fills one byte per virtual key, and rF7s passes a 256-entry array for it.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
    public static extern bool qIql([In] [Out] byte[] lpKeyState);

    [DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
    public static extern uint yIqR(uint uCode, UrvC.MapType uMapType);

    [DllImport("AxImageMagick.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "AxConvertSvgToPng")]
    public static extern void qIqi(
      byte[] svgData,
      int dataLength,
      int fileWidth,
      int fileHeight,
      out IntPtr buffer,
      out int bufferLength);

    [DllImport("CORE_RL_magick_.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMagickVersion")]
    public static extern string wIq3(IntPtr _str);

    /// <summary>
    /// Each explicit OO6.OOH member forwards its arguments unchanged to YqPD, JqPp, qqPN, oqPB,
    /// xqW7 or OqWG and adds no logic of its own.
    /// </summary>
    Qw3.kwG OO6.OOH.EFRQ(iw7.tw5 view)
    {
      return this.YqPD(view);
    }

    void OO6.OOH.iFRW(nWe.TWr host, irxv.srxh location, iw7.tw5 view)
    {
      this.JqPp(host, location, view);
    }

    void OO6.OOH.KFRH(iw7.tw5 control)
    {
      this.qqPN(control);
    }

    irxv.srxh OO6.OOH.vFRX(nWe.TWr host)
    {
      return this.oqPB(host);
    }

    void OO6.OOH.dF7o(srkn.frkx cursor, bool _)
    {
      this.xqW7(cursor, _);
    }

    void OO6.OOH.eF7l(srkn.frkx cursor)
    {
      this.OqWG(cursor);
    }

    /// <summary>
    /// These values go to MapVirtualKey as uMapType. rF7s uses only MAPVK_VK_TO_VSC, to get a key's
    /// scan code.
    /// </summary>
    public enum MapType : uint
    {
      MAPVK_VK_TO_VSC = 0,
      MAPVK_VSC_TO_VK = 1,
      MAPVK_VK_TO_CHAR = 2,
      MAPVK_VSC_TO_VK_EX = 3,
    }
  }
}
