/*
 * Adapts the application's platform layer to Windows desktop using WinForms, Win32 calls and
 * ImageMagick. The constructor creates the provider objects once, and the SpecialName getters hand
 * back those same instances. Other members lock and release files through Win32 handles kept per
 * path, place popup windows relative to an owner, the screen or the cursor, show message boxes and
 * file dialogs, set cursors, convert images, start processes and browsers, and turn keys into
 * characters. A path locked with NL2J or HLpg stays locked until CL22 closes its stored handle.
 * The space-key modifier set through tL2R is folded into every modifier query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using Kernel32 = Quaratia.Win32Wrapper.Kernel32;
using AIVB;
using aUTS;
using B12G;
using BMwZ;
using bMPz;
using bU4P;
using EAkj;
using eVaz;
using fM5D;
using GIVS;
using gUig;
using TextRendering;
using GUT5;
using JU8a;
using KABK;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using AppUI;
using lUam;
using lUbR;
using LUTz;
using MIyr;
using MqYG;
using nqj7;
using xOim = Quaratia.UI.Controls.ControlHost;
using O155;
using oM5h;
using oqVl;
using oU71;
using oU7I;
using oUT7;
using Quaratia.Constants;
using DebugTools;
using pA5n = global::Geometry.Rect;
using QqHV;
using QUb8;
using RM5T;
using rVaK;
using sqIA;
using sqj4;
using T1Db;
using TqOI;
using TU7x;
using TUTK;
using tV0a;
using UAky;
using vqyd;
using WqUY;
using Quaratia.Platform.Tools;
using wV0u;
using WVZH;
using XOFN;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xqFU;
using xU7g;
using xUTo;
using y1l8;
using yLg6;
using zU7c;
using zUR5;
using zUT0;
using zUTC;
namespace NqIa
{
  /// <summary>
  /// Derives from GUTp and implements LUbC; the explicit LUbC members at the end pass their
  /// arguments straight to base-class members.
  /// </summary>
  public class jqIl : GUTp, lUbR.LUbC
  {
    /// <summary>
    /// The Win32 FILE_FLAG_BACKUP_SEMANTICS value, passed as the flags argument of every JLEb call
    /// here; with it a directory can be opened as well as a file.
    /// </summary>
    private const uint FileFlagBackupSemantics = 0x02000000;

    private readonly zqVb.TqVj resourceProvider;
    private readonly iqIv.mqIf environmentProvider;
    private readonly UqIg.AqIr settingsProvider;
    private readonly vqAY.HqAB windowManager;
    private readonly SqLT.tqLH imageProcessor;
    private readonly zUTC.YUTD colorProvider;
    private readonly zUT0.MUTe measureProvider;
    private readonly QUb8.RUb4 helpProvider;
    /// <summary>
    /// Path-to-handle table filled by NL2J and HLpg and emptied by CL22; the key is the path string
    /// exactly as the caller passed it, and assigning to an existing key replaces the stored
    /// handle.
    /// </summary>
    private readonly VVJB.cVJj<string, nint> fileHandles;
    /// <summary>
    /// Written only through tL2R and read by bL2C, so UL2D reports the space modifier until
    /// tL2R(false) is called.
    /// </summary>
    private bool spacePressed;
    /// <summary>
    /// Static, so the table is shared by all instances; each constructor call runs LoadCursors
    /// again and overwrites entries that have the same name.
    /// </summary>
    private static readonly Dictionary<string, System.Windows.Forms.Cursor> cursors = new Dictionary<string, System.Windows.Forms.Cursor>();

    /// <summary>
    /// ToUnicode: uLph uses it to turn a virtual key, its scan code and a 256-byte keyboard state
    /// into UTF-16 characters.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "ToUnicode")]
    public static extern int BqI4(uint virtualKey, uint scanCode, byte[] keyState, [Out][MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder buffer, int bufferSize, uint flags);
    /// <summary>
    /// GetKeyboardState fills a 256-byte array, indexed by virtual-key code, with the current state
    /// of every key.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
    public static extern bool VqI8(byte[] keyState);
    /// <summary>
    /// MapVirtualKey; uLph calls it with MAPVK_VK_TO_VSC to get the scan code that ToUnicode needs.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
    public static extern uint SqIJ(uint code, MapType mapType);
    public enum MapType : uint
    {
      // Expl: 将虚拟密钥代码转换为扫描码或字符值。
      MAPVK_VK_TO_VSC = 0x0,
      // Expl: 将扫描码转换为虚拟密钥代码。
      MAPVK_VSC_TO_VK = 0x1,
      // Expl: 将虚拟密钥代码转换为未移位的字符值到最低有效字
      MAPVK_VK_TO_CHAR = 0x2,
      // Expl: 将从 Windows Vista 开始的扫描代码转换为虚拟代码，
      // 而不区分左右键。区分左右键可用于让应用程序甚至
      // 可以知道键盘的哪个修饰符（左键或右键）被按下。
      MAPVK_VSC_TO_VK_EX = 0x3
    }
    /// <summary>
    /// Native SVG-to-PNG entry point; the result comes back as an unmanaged pointer together with
    /// its length in bytes.
    /// </summary>
    [DllImport("AxImageMagick.dll", EntryPoint = "AxConvertSvgToPng", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DqI2(byte[] input, int inputLength, int width, int height, out IntPtr output, out int outputLength);
    [DllImport("CORE_RL_magick_.dll", EntryPoint = "GetMagickVersion", CallingConvention = CallingConvention.Cdecl)]
    public static extern string EqIp(IntPtr version);

    /// <summary>
    /// Every provider and the cursor table are set up before windowManager is built, and
    /// windowManager is created last because it receives this instance.
    /// </summary>
    public jqIl()
    {
      resourceProvider = new zqVb.TqVj();
      environmentProvider = new iqIv.mqIf();
      settingsProvider = new UqIg.AqIr();
      imageProcessor = new SqLT.tqLH();
      colorProvider = new QqIe.CacheRegistryHive();
      measureProvider = new yqy0.Sqye();
      helpProvider = new QUb8.RUb4();
      fileHandles = new VVJB.cVJj<string, nint>();
      LoadCursors();
      windowManager = new vqAY.HqAB(this);
    }

    /// <summary>
    /// This getter and the SpecialName getters after it return the instances created in the
    /// constructor, so each call yields the same object.
    /// </summary>
    [SpecialName]
    public YUTD GL2f()
    {
      return colorProvider;
    }

    [SpecialName]
    public SAkI NL2o()
    {
      return imageProcessor;
    }

    [SpecialName]
    public k1l4 HL2Q()
    {
      return resourceProvider;
    }

    [SpecialName]
    public HUTk FL2v()
    {
      return environmentProvider;
    }

    [SpecialName]
    public yUTh QL2n()
    {
      return settingsProvider;
    }

    [SpecialName]
    public MUTe uL2e()
    {
      return measureProvider;
    }

    [SpecialName]
    public yUir mL20()
    {
      return windowManager;
    }

    public RUb4 Help
    {
      get
      {
        return helpProvider;
      }
    }

    /// <summary>
    /// Builds a new renderer on every call; nothing is cached.
    /// </summary>
    public TextRendererBase hL2k(CompositeTextSpan text, LineHeightOptions lineHeight)
    {
      return new QqB5.gqBP(text, lineHeight);
    }

    /// <summary>
    /// Opens an existing path for writing and lets other processes open it only for reading, which
    /// keeps the path write-locked for as long as the handle is open. The handle is stored in
    /// fileHandles before it is checked, so CL22 removes even a failed entry. The method returns
    /// false for a null handle (0) and for INVALID_HANDLE_VALUE, which ToInt32 turns into -1.
    /// </summary>
    public bool NL2J(String path)
    {
      nint handle = tLGm.gLGd.JLEb(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_READ, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
      fileHandles[path] = handle;
      int handleValue = handle.ToInt32();
      if (handleValue == 0)
        return false;
      return handleValue != -1;
    }

    /// <summary>
    /// Like NL2J, but asks for full access with no sharing, so no other process can open the path
    /// at all while the handle is held.
    /// </summary>
    public bool HLpg(String path)
    {
      nint handle = tLGm.gLGd.JLEb(path, Kernel32.FileAccess.GENERIC_ALL, Kernel32.FileShareMode.FILE_SHARE_NONE, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
      fileHandles[path] = handle;
      // For a directory, the NOT_CONTENT_INDEXED attribute is added on top of the attributes that
      // eLEH read for the path returned by jLGw. Any exception from this step is ignored, so the
      // result depends only on the handle.
      try
      {
        DirectoryInfo directory = new DirectoryInfo(path);
        if (directory.Exists)
        {
          string directoryPath = aLGi.XLGb.jLGw(path);
          Kernel32.FileAttributes attributes = tLGm.gLGd.eLEH(directoryPath);
          tLGm.gLGd.KLET(directoryPath, attributes | Kernel32.FileAttributes.FILE_ATTRIBUTE_NOT_CONTENT_INDEXED);
        }
      }
      catch
      {
      }
      int handleValue = handle.ToInt32();
      if (handleValue == 0)
        return false;
      return handleValue != -1;
    }

    /// <summary>
    /// Tests writability by opening and closing the file. File.OpenWrite creates a missing file, so
    /// a true result can leave a new empty file behind. Any exception, such as a denied access, a
    /// locked file or a bad path, gives false.
    /// </summary>
    public bool IL2p(String path)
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
    /// The popup location is worked out from the window size before the content is added to the
    /// host. The control is added only after ContentSize is set. Then QqUd runs, the hU8k event is
    /// raised, and the popup is made visible.
    /// </summary>
    protected override uUTP GL2G(Popup info, dAPE location)
    {
      RqUB window = RqUB.Create(info, location);
      // The value is thrown away; only the Size getter is run, and it runs before
      // CalculateLocation reads the size.
      _ = window.Size;
      window.AxLocation = CalculateLocation(window, location);
      window.Host.ContentSize = info.Content.Size;
      window.Host.AddControl(info.Content);
      window.QqUd();
      info.hU8k(EventArgs.Empty);
      info.Visible = true;
      return window;
    }

    /// <summary>
    /// Intentionally empty override; this platform does nothing at this step.
    /// </summary>
    protected override void yL2E(uUTP container)
    {
    }

    /// <summary>
    /// Scales the content size by the window's ContentScale and applies it to both the windowless
    /// host and the window. For example, content of 200×100 at a scale of 1.5 gives 300×150,
    /// converted through KqVK.cqVk for the window.
    /// </summary>
    protected override void jL2w(uUTP container)
    {
      RqUB window = (RqUB)container;
      Size2D size = container.ContainerInfo.Content.Size * window.ContentScale;
      window.WindowlessControlHost.ContentSize = size;
      window.Size = KqVK.cqVk(size);
    }

    /// <summary>
    /// Places the popup again, using its current location as the starting point; containers that
    /// are not RqUB are left where they are.
    /// </summary>
    protected override void lL2t(uUTP container)
    {
      RqUB window = container as RqUB;
      if (window == null)
        return;
      container.AxLocation = CalculateLocation(window, window.AxLocation);
    }

    /// <summary>
    /// Size is the integer-based System.Drawing.Size, so Width / 2 is integer division: a width of
    /// 201 counts as 100. Owner-relative modes apply only when an owner exists. Any other mode that
    /// reaches that branch, such as CursorPosition with an owner, returns the location unchanged.
    /// </summary>
    private dAPE CalculateLocation(RqUB window, dAPE location)
    {
      Popup info = window.ContainerInfo;
      Size size = window.Size;
      if (info.StartupLocation != StartupLocationMode.Manual && info.StartupLocation != StartupLocationMode.CenterScreen && info.WU21() != null)
      {
        pA5n ownerRect = ((DqOV)info.WU21()).Rect;
        switch (info.StartupLocation)
        {
          case StartupLocationMode.ParentCenter:
            // Worked example: owner centre (500, 400), window 200×100, anchor (0, 0) gives X = 500
            // − 100 − 8 = 392 and Y = 400 − 50 − 8 = 342.
            location.X = ownerRect.Center.X - (double)(size.Width / 2) + info.Anchor.X - 8;
            location.Y = ownerRect.Center.Y - (double)(size.Height / 2) + info.Anchor.Y - 8;
            break;
          case StartupLocationMode.ParentTopRight:
            location.X = ownerRect.Right - (double)size.Width + info.Anchor.X - 8;
            // Unlike the other owner-relative cases, Y here gets no 8-pixel correction.
            location.Y = ownerRect.Top + info.Anchor.Y;
            break;
          case StartupLocationMode.ParentBottomRight:
            location.X = ownerRect.Right - (double)size.Width + info.Anchor.X - 8;
            location.Y = ownerRect.Bottom - (double)size.Height + info.Anchor.Y - 8;
            break;
          case StartupLocationMode.ParentBottom:
            location.X = ownerRect.Center.X - (double)(size.Width / 2) + info.Anchor.X - 8;
            location.Y = ownerRect.Bottom - (double)size.Height + info.Anchor.Y - 8;
            break;
        }
        return location;
      }
      if (info.StartupLocation == StartupLocationMode.CenterScreen)
      {
        // Uses the screen that holds the owner control, which must be a Control for the cast to
        // succeed. No 8-pixel correction is applied in this mode.
        pA5n screenRect = KqVK.qqVJ(System.Windows.Forms.Screen.FromControl((Control)window.Owner).Bounds);
        location.X = screenRect.Center.X - (double)(size.Width / 2) + info.Anchor.X;
        location.Y = screenRect.Center.Y - (double)(size.Height / 2) + info.Anchor.Y;
        return location;
      }
      if (info.StartupLocation == StartupLocationMode.CursorPosition)
      {
        dAPE cursorPosition = KqVK.tqV8(System.Windows.Forms.Cursor.Position);
        // The work area comes from the screen that holds the passed location, not the cursor
        // position.
        pA5n cursorArea = C123.O127().NLpi(location);
        // Min runs before Max, so when the window is wider than the area, the left edge wins.
        // Example: area right edge 1920, width 300, cursor X 1800 gives min(1800, 1620) = 1620. Y
        // also keeps an extra 10 pixels clear at the bottom.
        location.X = Math.Max(Math.Min(cursorPosition.X + info.Anchor.X, cursorArea.Right - (double)size.Width), cursorArea.Left);
        location.Y = Math.Max(Math.Min(cursorPosition.Y + info.Anchor.Y, cursorArea.Bottom - (double)size.Height - 10), cursorArea.Top);
        return location;
      }
      // Manual mode, and the owner-relative modes when there is no owner, start from the passed
      // location plus the anchor and are clamped in the same way as the cursor case.
      pA5n workArea = C123.O127().NLpi(location);
      location.X = Math.Max(Math.Min(location.X + info.Anchor.X, workArea.Right - (double)size.Width), workArea.Left);
      location.Y = Math.Max(Math.Min(location.Y + info.Anchor.Y, workArea.Bottom - (double)size.Height - 10), workArea.Top);
      return location;
    }

    /// <summary>
    /// TL2l and sL2a are intentional no-ops here.
    /// </summary>
    public void TL2l(String message, params object[] args)
    {
    }

    public void sL2a()
    {
    }

    public AxDialogResult aL26(String text, String caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon)
    {
      // Under the Switch9 debug setting, caption and text are also passed to CrashIfPatchMessage
      // before the box is shown.
      if (DebugTools.DebugSettings.Switch9)
        gVZ9.CrashIfPatchMessage(null, ELQe.ULf1(548324) + caption + ELQe.ULf1(39938) + text);
      AxMessageBoxButtons effectiveButtons;
      // SaveDiscardCancel is shown as Yes/No/Cancel. The other values are cast to
      // MessageBoxButtons by their numeric value, and so are the icon and the result.
      if (buttons == AxMessageBoxButtons.SaveDiscardCancel)
        effectiveButtons = AxMessageBoxButtons.YesNoCancel;
      else
        effectiveButtons = buttons;
      MessageBoxButtons messageBoxButtons = (MessageBoxButtons)effectiveButtons;
      // Owner search order: the active form, then C123.C1pb() if it is a Form, then the main form.
      // With no owner, the box is shown with DefaultDesktopOnly.
      Form owner = Form.ActiveForm;
      if (owner == null)
        owner = C123.C1pb() as Form;
      if (owner == null)
        owner = Hqyt.Current.fqyo();
      if (owner == null)
        return (AxDialogResult)MessageBox.Show(text, caption, messageBoxButtons, (MessageBoxIcon)icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
      return (AxDialogResult)MessageBox.Show(owner, text, caption, messageBoxButtons, (MessageBoxIcon)icon);
    }

    /// <summary>
    /// The options object must be both a jMPp and an fM5H for these casts to work. DefaultExt,
    /// Title and FileName are copied only when they are not null, while InitialDirectory is always
    /// set. FileName and FilterIndex are written back whatever the dialog result, so they are also
    /// updated after Cancel.
    /// </summary>
    private static AxDialogResult ShowSaveFileDialog(object options)
    {
      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Filter = ((jMPp)options).Filter;
      dialog.FilterIndex = ((jMPp)options).MM51();
      if (((fM5H)options).YM53() != null)
        dialog.DefaultExt = ((fM5H)options).YM53();
      if (((jMPp)options).Title != null)
        dialog.Title = ((jMPp)options).Title;
      if (((fM5H)options).FileName != null)
        dialog.FileName = ((fM5H)options).FileName;
      dialog.InitialDirectory = ((fM5H)options).NM5j();
      AxDialogResult result = (AxDialogResult)dialog.ShowDialog();
      ((fM5H)options).FileName = dialog.FileName;
      ((jMPp)options).fM5U(dialog.FilterIndex);
      dialog.Dispose();
      return result;
    }

    /// <summary>
    /// Results are copied into info only inside FileOk, so a cancelled dialog leaves info
    /// unchanged. With Multiselect, all file names go through tM5e; otherwise only FileName is set.
    /// </summary>
    private static AxDialogResult ShowOpenFileDialog(object options)
    {
      rM5m info = (rM5m)options;
      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Filter = info.Filter;
      dialog.FilterIndex = info.MM51();
      dialog.Multiselect = info.kM5Q();
      dialog.FileOk += (sender, args) =>
      {
        if (info.kM5Q())
          info.tM5e(dialog.FileNames);
        else
          info.FileName = dialog.FileName;
        info.fM5U(dialog.FilterIndex);
        // Validation gets a fresh J15P(false) and may set it. When q154 returns true, FileOk is
        // cancelled and the dialog stays open for another choice.
        J15P validation = new J15P(false);
        info.VM5o(validation);
        args.Cancel = validation.q154();
      };
      AxDialogResult result = (AxDialogResult)dialog.ShowDialog();
      dialog.Dispose();
      return result;
    }

    /// <summary>
    /// gM58 receives SelectedPath even when the user cancels.
    /// </summary>
    private static AxDialogResult ShowFolderDialog(object options)
    {
      FolderBrowserDialog dialog = new FolderBrowserDialog();
      dialog.Description = ((MM57)options).Description;
      AxDialogResult result = (AxDialogResult)dialog.ShowDialog();
      ((MM57)options).gM58(dialog.SelectedPath);
      return result;
    }

    /// <summary>
    /// The main form is captured before the dialog opens and focused again in finally, even when
    /// the dialog throws. fM5H is tested before rM5m and MM57. Any other options type returns −1
    /// cast to AxDialogResult and still refocuses the main form.
    /// </summary>
    public AxDialogResult KL2P(jMPp options)
    {
      Form mainForm = Hqyt.Current.fqyo();
      AxDialogResult result;
      try
      {
        if (options is fM5H)
          result = ShowSaveFileDialog(options);
        else if (options is rM5m)
          result = ShowOpenFileDialog(options);
        else
        {
          if (!(options is MM57))
            return (AxDialogResult)(-1);
          result = ShowFolderDialog(options);
        }
      }
      finally
      {
        if (mainForm != null)
          mainForm.Focus();
      }
      return result;
    }

    /// <summary>
    /// Compares the current modifiers from UL2D, including the space modifier, with keys through
    /// KeyCombination.
    /// </summary>
    public bool bL27(AxKeys keys)
    {
      return global::Quaratia.Constants.AxKeysExtensions.KeyCombination(UL2D(), keys);
    }

    /// <summary>
    /// Takes the system modifier keys and adds SpaceModifier while tL2R(true) is in effect.
    /// </summary>
    [SpecialName]
    public AxKeys UL2D()
    {
      AxKeys keys = global::Quaratia.Platform.Tools.WindowsHelper.ModifierKeys;
      if (bL2C())
        keys |= AxKeys.SpaceModifier;
      return keys;
    }

    [SpecialName]
    public bool bL2C()
    {
      return spacePressed;
    }

    [SpecialName]
    public void tL2R(bool pressed)
    {
      spacePressed = pressed;
    }

    /// <summary>
    /// Unlike NL2J, the handle goes back to the caller and is not stored, so the caller must close
    /// it with TLpr. Other processes may only delete the path. ToInt64 checks the full pointer
    /// width against 0 and −1.
    /// </summary>
    public bool VLpx(String path, out nint handle)
    {
      handle = tLGm.gLGd.JLEb(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_DELETE, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
      long handleValue = handle.ToInt64();
      return handleValue != 0 && handleValue != -1;
    }

    /// <summary>
    /// Read-only counterpart of VLpx: other processes may still read. The caller owns the returned
    /// handle and closes it with TLpr.
    /// </summary>
    public bool fL2z(String path, out nint handle)
    {
      handle = tLGm.gLGd.JLEb(path, Kernel32.FileAccess.GENERIC_READ, Kernel32.FileShareMode.FILE_SHARE_READ, IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
      long handleValue = handle.ToInt64();
      return handleValue != 0 && handleValue != -1;
    }

    public void TLpr(nint handle)
    {
      tLGm.gLGd.oLG5(handle);
    }

    /// <summary>
    /// Releases the lock that NL2J or HLpg took on the path: the stored handle is forgotten and
    /// closed. A path with no stored handle is left alone.
    /// </summary>
    public void CL22(String path)
    {
      if (!fileHandles.ContainsKey(path))
        return;
      nint handle = fileHandles[path];
      // The entry is removed before the handle is closed, so it is gone from the table even if
      // closing throws.
      fileHandles.Remove(path);
      TLpr(handle);
    }

    /// <summary>
    /// Processes waiting window messages on the calling thread, which should be the UI thread.
    /// </summary>
    public void TLu8()
    {
      Application.DoEvents();
    }

    /// <summary>
    /// Runs the action on the main form's UI thread. If the main form's handle does not exist yet,
    /// the action is dropped without running. With wait true, Invoke blocks until the action
    /// finishes; with false, BeginInvoke queues it and returns at once.
    /// </summary>
    public void gLpN(dVau action, bool wait = true)
    {
      if (!Hqyt.Current.fqyo().IsHandleCreated)
        return;
      if (wait)
        Hqyt.Current.fqyo().Invoke(action);
      else
        Hqyt.Current.fqyo().BeginInvoke(action);
    }

    public String PLpc(String path)
    {
      return aLGi.XLGb.qLGt(path);
    }

    public String oLpV(String path)
    {
      return aLGi.XLGb.jLGw(path);
    }

    /// <summary>
    /// Returns a new sqU2 on every call; the default name is the empty string.
    /// </summary>
    public xURP JLpI(String name = "")
    {
      return new pqUp.sqU2(name);
    }

    /// <summary>
    /// Picks the control from the requested interface type. The alternate line height selects
    /// Fixed. The text argument is used only for gU7y, where it becomes the host name. Types not
    /// listed throw NotSupportedException, and the message includes the type's full name.
    /// </summary>
    public T ALpy<T>(bool enabled = false, String text = null, bool alternateLineHeight = false) where T : class, XUkp.FUk2
    {
      LineHeightOptions lineHeight = !alternateLineHeight ? LineHeightOptions.Default : LineHeightOptions.Fixed;
      if (typeof(T) == typeof(AU7V))
      {
        Mqj5 singleLineBox = new Mqj5(new cqY3(lineHeight));
        singleLineBox.cLze(enabled);
        singleLineBox.GLzi(new dAPE(0, 0));
        singleLineBox.LLzY(new Size2D(0, 0));
        return (T)(object)singleLineBox;
      }
      Mqjk textBox;
      if ((typeof(T) == typeof(jU7r) || typeof(T) == typeof(LU7N)))
      {
        Mqjk newTextBox = new Mqjk(new cqY3(lineHeight));
        newTextBox.cLze(enabled);
        newTextBox.GLzi(new dAPE(0, 0));
        newTextBox.LLzY(new Size2D(0, 0));
        textBox = newTextBox;
        // LU7N is the jU7r box plus QLzh(true); cLze is applied a second time with the same value.
        if (typeof(T) == typeof(LU7N))
        {
          textBox.cLze(enabled);
          textBox.QLzh(true);
        }
        return (T)(object)textBox;
      }
      if (typeof(T) == typeof(RU46))
      {
        // The password box sets mqjC(true) and never calls cLze, so the enabled argument has no
        // effect for RU46.
        Mqjk passwordBox = new Mqjk(new cqY3(lineHeight));
        passwordBox.mqjC(true);
        passwordBox.GLzi(new dAPE(0, 0));
        passwordBox.LLzY(new Size2D(0, 0));
        return (T)(object)passwordBox;
      }
      if (typeof(T) == typeof(gU7y))
      {
        WqF1 browser = new WqF1(false);
        browser.Host.Name = text;
        return (T)(object)browser;
      }
      if (typeof(T) == typeof(JUad))
        return C123.NotImplemented<T>(default(T), 0);
      if (typeof(T) == typeof(fUkz))
        return C123.NotImplemented<T>(default(T), 0);
      throw new NotSupportedException(ELQe.ULf1(548368) + typeof(T).FullName);
    }

    /// <summary>
    /// The owner argument is ignored. The browser is created with true here, while ALpy creates it
    /// with false.
    /// </summary>
    public gU7y hLp1(IAppWindow owner = null)
    {
      return new WqF1(true);
    }

    public GUTu zLpU()
    {
      return new PqVY.dqVB();
    }

    /// <summary>
    /// Reads one screen pixel through a device context obtained for a zero window handle and
    /// releases that context right after. BitConverter gives the bytes in little-endian order, so
    /// 0x00336699 is passed as 0x99, 0x66, 0x33.
    /// </summary>
    public fABu rLpO(dAPE point)
    {
      var deviceContext = hLHR.dLHC.aLTH(IntPtr.Zero);
      uint pixel = cLtT.iLtH.pLtb(deviceContext, (int)point.X, (int)point.Y);
      hLHR.dLHC.rLTj(IntPtr.Zero, deviceContext);
      var bytes = BitConverter.GetBytes(pixel);
      return fABu.iABR(bytes[0], bytes[1], bytes[2]);
    }

    /// <summary>
    /// The empty flag is ignored; every call wraps a new DataObject.
    /// </summary>
    public KUTZ pLpA(bool empty = false)
    {
      return new iqMd.yqMt(new DataObject());
    }

    /// <summary>
    /// The input image is always disposed, even when YUy4 throws, so the caller must not use it
    /// after this call.
    /// </summary>
    public xAkT oLpM(xAkT image)
    {
      try
      {
        return VUyP.qUy6.YUy4(image);
      }
      finally
      {
        if (image != null)
          image.Dispose();
      }
    }

    /// <summary>
    /// Any format other than PNG goes through JPEG re-encoding; PNG goes to OptimizePng.
    /// </summary>
    public SOWk.CacheableImageSource OptimizeImage(SOWk.CacheableImageSource image)
    {
      if (image.GetRawFormat() != AxImageFormat.Png)
        return OptimizeAsJpeg(image);
      return OptimizePng(image);
    }

    /// <summary>
    /// First caps the width at 2048, then the height at 4096, keeping the aspect ratio and rounding
    /// up. For example, 4000×3000 becomes 2048×1536, and 1000×10000 becomes 409.6×4096, rounded up
    /// to 410×4096. JPEG quality is 0.5.
    /// </summary>
    private SOWk.CacheableImageSource OptimizeAsJpeg(SOWk.CacheableImageSource image)
    {
      Size2D originalSize = image.Size;
      Size2D targetSize = image.Size;
      if (targetSize.Width > 2048)
      {
        Size2D scaledSize = originalSize * (2048.0 / originalSize.Width);
        targetSize = scaledSize.Ceiling();
      }
      if (targetSize.Height > 4096)
      {
        Size2D scaledSize = targetSize * (4096.0 / targetSize.Height);
        targetSize = scaledSize.Ceiling();
      }
      Stream jpegStream;
      if (originalSize != targetSize)
      {
        // Only the resized copy is disposed; the source image stays with its CacheableImageSource.
        using (xAkT resized = imageProcessor.YqLj(image.GetImage(), targetSize))
          jpegStream = ((global::Quaratia.Platform.Win32.Direct2d.AxImage)resized).ToJpegStream(0.5f);
      }
      else
      {
        global::Quaratia.Platform.Win32.Direct2d.AxImage bitmap = image.GetImage() as global::Quaratia.Platform.Win32.Direct2d.AxImage;
        if (bitmap != null)
          jpegStream = bitmap.ToJpegStream(0.5f);
        else
          jpegStream = image.GetImage().bFNq(AxImageFormat.Jpg, false);
      }
      // Empty means re-encoding saved nothing: the JPEG was at least as large as the original
      // data.
      if (jpegStream.Length >= image.Length)
        return SOWk.CacheableImageSource.Empty;
      return new SOWk.CacheableImageSource(jpegStream, ELQe.ULf1(71526), null, true);
    }

    public void Exit()
    {
      Application.Exit();
    }

    [SpecialName]
    public String oLpq()
    {
      // Folder under My Documents whose name is resolved through sIVi.UIVh.
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), sIVi.UIVh(ELQe.ULf1(67444)));
    }

    /// <summary>
    /// If the first Process.Start throws, the URL is edited and passed to a second, windowless
    /// process. Exceptions from that second start reach the caller.
    /// </summary>
    private static void OpenWithShell(object url)
    {
      try
      {
        System.Diagnostics.Process.Start(ELQe.ULf1(548404) + url);
      }
      catch
      {
        url = ((string)url).Replace(ELQe.ULf1(31118), ELQe.ULf1(548438));
        System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo(ELQe.ULf1(548446), ELQe.ULf1(548456) + url);
        startInfo.CreateNoWindow = true;
        System.Diagnostics.Process.Start(startInfo);
      }
    }

    /// <summary>
    /// Opens the path through Process.Start, which uses the shell here. If that fails, a windowless
    /// fallback process is tried, and a Win32Exception from it is turned into a plain Exception
    /// whose message includes the path. Other exception types from the fallback reach the caller
    /// unchanged.
    /// </summary>
    public void TLpL(String path)
    {
      try
      {
        System.Diagnostics.Process.Start(path);
      }
      catch
      {
        try
        {
          path = path.Replace(ELQe.ULf1(31118), ELQe.ULf1(548438));
          System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo(ELQe.ULf1(548446), ELQe.ULf1(548508) + path);
          startInfo.CreateNoWindow = true;
          System.Diagnostics.Process.Start(startInfo);
        }
        catch (Win32Exception)
        {
          throw new Exception(ELQe.ULf1(548530) + path);
        }
      }
    }

    /// <summary>
    /// With a non-empty path, the path is placed between fixed prefix and suffix strings as the
    /// argument. A Win32Exception is rethrown with the path, error codes, base exception, target
    /// site and Data in its message, and the original is kept as the inner exception.
    /// </summary>
    public void iLpF(String path = "")
    {
      try
      {
        if (EVXj.StringExtensions.IsNotNullOrEmpty(path))
          System.Diagnostics.Process.Start(ELQe.ULf1(548542), ELQe.ULf1(548570) + path + ELQe.ULf1(37130));
        else
          System.Diagnostics.Process.Start(ELQe.ULf1(548542));
      }
      catch (Win32Exception ex)
      {
        throw new Exception(string.Format(ELQe.ULf1(548592), path, ex.ErrorCode, ex.NativeErrorCode) + string.Format(ELQe.ULf1(548730), ex.GetBaseException()) + string.Format(ELQe.ULf1(548774), ex.TargetSite) + string.Format(ELQe.ULf1(548812), ex.Data), ex);
      }
    }

    /// <summary>
    /// UseShellExecute is false, so fileName must be a program that can run directly, not a
    /// document or URL. The method does not wait for the process.
    /// </summary>
    public void HLps(String fileName, String arguments)
    {
      System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
      startInfo.Arguments = arguments;
      startInfo.FileName = fileName;
      startInfo.UseShellExecute = false;
      System.Diagnostics.Process.Start(startInfo);
    }

    /// <summary>
    /// Only wraps the collection in a dVau; nothing is collected until the returned object runs it.
    /// The level is captured by the lambda.
    /// </summary>
    public YVS5.dVSP kLp9(GCLevel level)
    {
      return new YVS5.dVSP(new dVau(() => MemoryCollector.VIyV(level)), null);
    }

    public bool YLpH(FileInfo file)
    {
      return file.IsReadOnly;
    }

    public Stream fLpT()
    {
      return new MemoryStream();
    }

    /// <summary>
    /// When sUjT is set, the cursor is left as it is. A null cursorInfo resets to the default
    /// cursor, and Default and Arrow both map to the arrow. Types without a case leave the cursor
    /// unchanged.
    /// </summary>
    public override void fL2m(mMwX cursorInfo)
    {
      if (sUjT)
        return;
      if (cursorInfo == null)
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        return;
      }
      switch (cursorInfo.lMtT())
      {
        case AxCursorType.Default:
        case AxCursorType.Arrow:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
          break;
        case AxCursorType.Cross:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Cross;
          break;
        case AxCursorType.IBeam:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.IBeam;
          break;
        case AxCursorType.SizeNWSE:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNWSE;
          break;
        case AxCursorType.SizeNS:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNS;
          break;
        case AxCursorType.SizeNESW:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeNESW;
          break;
        case AxCursorType.SizeWE:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
          break;
        case AxCursorType.SizeAll:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.SizeAll;
          break;
        case AxCursorType.Hand:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
          break;
        case AxCursorType.WaitCursor:
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          break;
        case AxCursorType.HSplit:
        case AxCursorType.VSplit:
        case AxCursorType.Add:
        case AxCursorType.Remove:
        case AxCursorType.Dropper:
        case AxCursorType.Custom:
          // Custom types look up the loaded cursors by the name from MMtb(). The indexer throws
          // KeyNotFoundException when no resource produced that name.
          System.Windows.Forms.Cursor.Current = cursors[cursorInfo.MMtb()];
          break;
      }
    }

    /// <summary>
    /// Scans the manifest resources of the assembly that contains C123 for names with the given
    /// prefix and suffix. The key is the resource name with the prefix removed and the suffix kept.
    /// Replace removes every occurrence of the prefix, not only the leading one.
    /// </summary>
    private void LoadCursors()
    {
      string prefix = ELQe.ULf1(548838);
      Assembly assembly = Assembly.GetAssembly(typeof(C123));
      foreach (string current in assembly.GetManifestResourceNames().Where(resource => resource.StartsWith(prefix) && resource.EndsWith(ELQe.ULf1(552792))).ToList())
      {
        string name = current.Replace(prefix, "");
        var cursor = new System.Windows.Forms.Cursor(assembly.GetManifestResourceStream(current));
        cursors[name] = cursor;
      }
    }

    public string ILpG(string path = "")
    {
      // With a non-empty path, a separator and the path are appended to DIIZ; a null or empty path
      // returns DIIZ alone.
      return SharedStrings.DIIZ + (!string.IsNullOrEmpty(path) ? ELQe.ULf1(21990) + path : "");
    }

    public string ALpE()
    {
      return SharedStrings.lIIU;
    }

    public string sLpw()
    {
      return SharedStrings.NIIO;
    }

    public string VLpt()
    {
      return SharedStrings.uIIr;
    }

    public string PLpd()
    {
      return SharedStrings.OIIA;
    }
    /// <summary>
    /// Reads browser registrations under HKLM from the first of two subkeys that exists. Each
    /// entry's default value is compared in lower case against three names; entries that match none
    /// are skipped, and an entry is kept only when its command value is non-empty. A later match
    /// for the same browser overwrites an earlier one. Edge is added only when iLJf() is at least
    /// UqIO.VqIH and a ClassesRoot key exists. Any exception ends the scan and returns what was
    /// gathered so far.
    /// </summary>
    public Dictionary<Browser, string> vLpj()
    {
      Dictionary<Browser, string> browsers = new Dictionary<Browser, string>();
      RegistryKey clientsKey;
      try
      {
        clientsKey = (Registry.LocalMachine.OpenSubKey(ELQe.ULf1(548908)) ?? Registry.LocalMachine.OpenSubKey(ELQe.ULf1(549004)));
        if (clientsKey == null)
          return browsers;
        foreach (string name in clientsKey.GetSubKeyNames())
        {
          RegistryKey browserKey = clientsKey.OpenSubKey(name);
          if (browserKey != null)
          {
            string displayName = (string)browserKey.GetValue((string)null);
            if (!string.IsNullOrEmpty(displayName))
            {
              Browser browser;
              if (displayName.ToLower().Contains(ELQe.ULf1(549076)))
                browser = Browser.Firefox;
              else if (displayName.ToLower().Contains(ELQe.ULf1(549094)))
                browser = Browser.Safari;
              else
              {
                if (!displayName.ToLower().Contains(ELQe.ULf1(549110)))
                  continue;
                browser = Browser.Chrome;
              }
              RegistryKey commandKey = browserKey.OpenSubKey(ELQe.ULf1(549126));
              string command = (string)null;
              if (commandKey != null)
                command = (string)commandKey.GetValue((string)null);
              if (EVXj.StringExtensions.IsNotNullOrEmpty(command))
                browsers[browser] = command;
            }
          }
        }
        if ((C123.Information.iLJf() < UqIO.VqIH))
          return browsers;
        if (Registry.ClassesRoot.OpenSubKey(ELQe.ULf1(549166)) != null)
          browsers[Browser.Edge] = ELQe.ULf1(549198);
      }
      catch
      {
      }
      return browsers;
    }

    /// <summary>
    /// Browser.None does nothing, and a browser missing from the registry scan falls back to
    /// Default. Every call re-reads the registry through C123.O127().vLpj(). Only Edge is handled
    /// here; the other browsers go to the base implementation.
    /// </summary>
    public override void WL2d(String url, Browser browser)
    {
      if (browser == Browser.None)
        return;
      if (!C123.O127().vLpj().ContainsKey(browser))
      {
        browser = Browser.Default;
      }
      if (browser != Browser.Edge)
      {
        base.WL2d(url, browser);
        return;
      }
      // Edge URLs without the expected prefix are opened through OpenWithShell instead of package
      // activation.
      if (!url.StartsWith(ELQe.ULf1(549230)))
      {
        OpenWithShell(url);
        return;
      }
      eLgR.OLQO activationManager = new eLgR.OLQO();
      uint processId;
      // Starts Edge through application activation with the URL as its argument; the returned
      // process id is not used.
      activationManager.ActivateApplication(ELQe.ULf1(549248), url, eLgR.ActivateOptions.None, out processId);
    }
    public void dLpo()
    {
    }

    /// <summary>
    /// Takes the largest overlap between the rectangle and any single screen's working area,
    /// without adding screens together, divides its IA4t by the rectangle's IA4t, and requires a
    /// ratio above 0.95.
    /// </summary>
    public bool OLpb(pA5n rect)
    {
      return System.Windows.Forms.Screen.AllScreens.Max(screen => rect.Intersection(KqVK.qqVJ(screen.WorkingArea)).IA4t()) / rect.IA4t() > 0.95;
    }

    /// <summary>
    /// Working area of the screen that Screen.FromPoint picks for the point, converted to the app's
    /// rectangle type.
    /// </summary>
    public pA5n NLpi(dAPE point)
    {
      return KqVK.qqVJ(System.Windows.Forms.Screen.FromPoint(KqVK.GqVa(point)).WorkingArea);
    }

    /// <summary>
    /// Height left under the given height, in logical units. For example, a work area 1040 high, a
    /// height of 40 and a scale of 1.25 give (1040 − 40) / 1.25 = 800. The scale applies only when
    /// view is a BqHc, and Math.Round uses round-half-to-even.
    /// </summary>
    public double YLpB(dAPE point, double height, xOim view)
    {
      pA5n workArea = NLpi(point);
      float scale;
      if (view != null)
      {
        if (view is BqHc)
          scale = (float)Fqiv.nqif.Scale((view as BqHc).rqHL());
        else
          scale = 1f;
      }
      else
      {
        scale = 1f;
      }
      var available = (workArea.Height - height) / scale;
      return Math.Round(available);
    }

    /// <summary>
    /// Uses the same scale rule as YLpB: the factor applies only for a BqHc view, and null or other
    /// views give 1.
    /// </summary>
    public double rLpY(xOim view)
    {
      if (view != null)
      {
        if (view is BqHc)
          return Fqiv.nqif.Scale((view as BqHc).rqHL());
        return 1f;
      }
      else
      {
        return 1f;
      }
    }

    /// <summary>
    /// Replaces an IOException with a tVW4 that also carries the blocking process found by ILgC. On
    /// OS versions below 6.0, for other exception types, or when no process name is found, the
    /// original exception is returned.
    /// </summary>
    public Exception zLp3(Exception error)
    {
      if (XV0S.LV0K(Environment.OSVersion.Version) < new TV0l(6, 0, 0, 0))
      {
        return error;
      }
      IOException ioError = error as IOException;
      if (ioError == null)
      {
        return error;
      }
      string processName;
      int processId;
      int port;
      List<string> processes = OLgl.gLgK.ILgC(ioError, out processName, out processId, out port);
      if (mVap.IsEmpty(processName))
      {
        return error;
      }
      return new MVW8.tVW4(ioError, processes, processName, processId, port);
    }

    /// <summary>
    /// NAT traversal is turned off only when iLJf() is at least UqIO.zqIL; otherwise the listener
    /// is not changed.
    /// </summary>
    public void uLpm(System.Net.Sockets.TcpListener listener)
    {
      if ((C123.Information.iLJf() >= UqIO.zqIL))
      {
        listener.AllowNatTraversal(false);
      }
    }
    public char uLph(AxKeys key)
    {
      int virtualKey = global::Quaratia.Constants.AxKeysExtensions.ToInt32(key);
      char result = ' ';
      byte[] keyState = new byte[256];
      VqI8(keyState);
      // Indices 17 and 18 are the virtual-key codes for Ctrl and Alt. Clearing them makes
      // ToUnicode translate as if those keys were up, while Shift and Caps Lock still count.
      keyState[17] = 0;
      keyState[18] = 0;
      System.Text.StringBuilder buffer = new System.Text.StringBuilder(2);
      var count = BqI4((uint)virtualKey, SqIJ((uint)virtualKey, MapType.MAPVK_VK_TO_VSC), keyState, buffer, buffer.Capacity, (uint)0);
      // A return of 0 means no translation and −1 means a dead key; both leave the default space.
      // Otherwise the first UTF-16 unit in the two-character buffer is returned.
      switch (count)
      {
        case -1:
        case 0:
          break;
        default:
          result = buffer[0];
          break;
      }
      return result;
    }
    /// Expl:将svg转为Png。
    public override Stream eL2h(Stream source, AxImageFormat sourceFormat, Size2D size, AxImageFormat targetFormat)
    {
      // Only SVG to PNG is supported; any other pair of formats throws NotSupportedException.
      if (sourceFormat != AxImageFormat.Svg || targetFormat != AxImageFormat.Png)
        throw new NotSupportedException(String.Format(ELQe.ULf1(549354), sourceFormat, targetFormat));

      // Each dimension is raised to at least 2. If either ends at 2, the SVG is read at its own
      // size and resized afterwards. For example, 1×50 becomes 2×50 and is resized after reading.
      // An empty size leaves both at 0 with smallSize false, so the read settings get 0 for width
      // and height.
      int width = 0;
      bool smallSize = false;
      int height = 0;
      if (!size.IsEmpty())
      {
        width = (int)global::Utilities.Numerics.NumericExtensions.Max(size.Width, 2d);
        height = (int)global::Utilities.Numerics.NumericExtensions.Max(size.Height, 2d);
        smallSize = width <= 2 || height <= 2;
      }
      ImageMagick.MagickReadSettings settings = new ImageMagick.MagickReadSettings();
      if (!smallSize)
      {
        settings.Width = width;
        settings.Height = height;
      }
      Stream result = new MemoryStream();
      // The source must be seekable; it is rewound so a stream that was already read still decodes
      // from the start.
      source.Seek(0, SeekOrigin.Begin);
      using (ImageMagick.MagickImage image = new ImageMagick.MagickImage(source, settings))
      {
        if (smallSize)
        {
          image.Resize(width, height);
        }
        image.Format = ImageMagick.MagickFormat.Png;
        image.Write(result);
      }
      // Rewound so the caller reads the PNG from the start; the caller owns and disposes the
      // returned stream.
      result.Seek(0, SeekOrigin.Begin);
      return result;
    }

    public FontServices.FontSpec vLpQ(String name, double value)
    {
      return new FontServices.FontSpec(name, value);
    }

    /// <summary>
    /// Gathers the processes that share the entry assembly's file name and lets mVap.DVCC pick one
    /// by StartTime. Returns whether the current process is that one.
    /// </summary>
    [SpecialName]
    public bool NL2X()
    {
      System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
      System.Diagnostics.Process firstProcess = mVap.DVCC<System.Diagnostics.Process, DateTime>(processes, process => process.StartTime);
      return System.Diagnostics.Process.GetCurrentProcess().Id == firstProcess.Id;
    }

    /// <summary>
    /// Activates C123.C1pb() only when it is a Form.
    /// </summary>
    public void KLpf()
    {
      if (C123.C1pb() as Form != null)
        (C123.C1pb() as Form).Activate();
    }

    public String JLpv(String text)
    {
      // Adds a fixed prefix and runs two replacements on the text, in the order shown.
      return ELQe.ULf1(549440) + text.Replace(ELQe.ULf1(28650), ELQe.ULf1(28644)).Replace(ELQe.ULf1(3272), ELQe.ULf1(549460));
    }

    /// <summary>
    /// This and the LUbC members below are explicit implementations that call the matching
    /// base-class members with the same arguments.
    /// </summary>
    YOFg LUbC.qL2Z(xOim view)
    {
      return hUjx(view);
    }

    void LUbC.dL2S(Popup info, dAPE location, xOim view)
    {
      nUjr(info, location, view);
    }

    void LUbC.wL2u(xOim view)
    {
      NUjI(view);
    }

    dAPE LUbC.SL2K(Popup info)
    {
      return oUjc(info);
    }

    void LUbC.aL25(mMwX cursorInfo, bool force)
    {
      wUjq(cursorInfo, force);
    }

    void LUbC.aL24(mMwX cursorInfo)
    {
      aUjL(cursorInfo);
    }
  }
}
