/*
 * Wraps a single native window handle and forwards window operations on it to helper calls: text,
 * position, size, styles, placement, visibility, painting, focus and coordinate mapping. The
 * handle is set through KBzQ, either directly or through the interface method WCbv. It is read
 * back through VBzK before each call, so every operation acts on whatever handle is current. CCbA
 * and jBz1 set the stored handle back to zero, and later calls then pass a zero handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Quaratia.Win32Wrapper;

namespace Kxic;

public partial class XxiB : Wxio.qxiY
{
  /// <summary>
  /// The handle every method acts on; it is zero until one is attached.
  /// </summary>
  private nint windowHandle;

  private static XxiB s_instance;

  public XxiB()
  {
    VxDz.txDm.oWct5B();
  }

  public nint VBzK()
  {
    return windowHandle;
  }

  protected void KBzQ(nint handle)
  {
    windowHandle = handle;
  }

  void Wxio.qxiY.WCbv(nint handle)
  {
    KBzQ(handle);
  }

  nint Wxio.qxiY.CCbA()
  {
    // Hands the handle to the caller and detaches it, so this wrapper no longer refers to that
    // window.
    var handle = VBzK();
    KBzQ(IntPtr.Zero);
    return handle;
  }

  public bool WBL2(string text)
  {
    return oxKq.CxK7.pJBN(VBzK(), text);
  }

  public string YBLf()
  {
    int length = oxKq.CxK7.iJBc(VBzK());
    // A zero or negative length gives an empty string without allocating a buffer.
    if (length <= 0)
    {
      return string.Empty;
    }

    var buffer = new StringBuilder(length);
    // The count passed is length + 1 so there is room for the terminating null; for a 5-character
    // title the buffer holds 5 and the call gets 6.
    if (oxKq.CxK7.AJBe(VBzK(), buffer, length + 1) > 0)
    {
      return buffer.ToString();
    }

    return string.Empty;
  }

  public bool YBL5(QxD5.Size2 size)
  {
    return UBLe(ref size);
  }

  public bool UBLe(ref QxD5.Size2 size)
  {
    return ABLc(size.Width, size.Height);
  }

  public bool ABLc(int width, int height)
  {
    // SWP_NOMOVE makes the -1 position values ignored, so only the size changes; z-order and
    // activation are left alone.
    return oxKq.CxK7.SJB5(VBzK(), IntPtr.Zero, -1, -1, width, height,
      Quaratia.Win32Wrapper.User32.WindowPositionFlags
        .SWP_NOACTIVATE | Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOMOVE | Quaratia.Win32Wrapper
        .User32.WindowPositionFlags.SWP_NOZORDER);
  }

  public bool FBLN(int x, int y)
  {
    // SWP_NOSIZE makes the -1 size values ignored, so the window moves without resizing.
    return oxKq.CxK7.SJB5(VBzK(), IntPtr.Zero, x, y, -1, -1,
      Quaratia.Win32Wrapper.User32.WindowPositionFlags
        .SWP_NOACTIVATE | Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOSIZE | Quaratia.Win32Wrapper
        .User32.WindowPositionFlags.SWP_NOZORDER);
  }

  public bool KBLS(int x, int y, int width, int height)
  {
    return oxKq.CxK7.SJB5(VBzK(), IntPtr.Zero, x, y, width, height,
      Quaratia.Win32Wrapper.User32.WindowPositionFlags
        .SWP_NOACTIVATE | Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOZORDER);
  }

  public bool LBLn(int x, int y, int width, int height,
    Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
  {
    return oxKq.CxK7.SJB5(VBzK(), IntPtr.Zero, x, y, width, height, flags);
  }

  public bool oBLU(Quaratia.Win32Wrapper.User32.HwndZOrder insertAfter, int x, int y,
    int width, int height, Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
  {
    // This overload alone takes a z-order value and passes it to a different helper.
    return bxSh.JxSc.nJsO(VBzK(), insertAfter, x, y, width, height, flags);
  }

  public bool vBLY(nint insertAfter, int x, int y,
    int width, int height, Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
  {
    return oxKq.CxK7.SJB5(VBzK(), insertAfter, x, y, width, height, flags);
  }

  public bool XBL6(NxDD.OxDe rect)
  {
    return oBLp(ref rect);
  }

  public bool MBLr(NxDD.OxDe rect,
    Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
  {
    return DBLX(ref rect, flags);
  }

  public bool oBLp(ref NxDD.OxDe rect)
  {
    // Position comes from the rect's VJgy and sJgT members and size from its Width and Height.
    return LBLn(rect.VJgy, rect.sJgT, rect.Width, rect.Height,
      Quaratia.Win32Wrapper.User32.WindowPositionFlags
        .SWP_NOACTIVATE | Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOZORDER);
  }

  public bool DBLX(ref NxDD.OxDe rect,
    Quaratia.Win32Wrapper.User32.WindowPositionFlags flags)
  {
    return LBLn(rect.VJgy, rect.sJgT, rect.Width, rect.Height, flags);
  }

  public bool OBLA(out NxDD.OxDe rect)
  {
    return oxKq.CxK7.eJBb(VBzK(), out rect);
  }

  public NxDD.OxDe IBLj()
  {
    // The rect is defaulted first, so if the call fails the caller gets a zeroed rect with no
    // signal.
    NxDD.OxDe rect = default(NxDD.OxDe);
    oxKq.CxK7.eJBb(VBzK(), out rect);
    return rect;
  }

  public bool RBLL(out NxDD.OxDe rect)
  {
    return oxKq.CxK7.WJBD(VBzK(), out rect);
  }

  public NxDD.OxDe EBLz()
  {
    NxDD.OxDe rect = default(NxDD.OxDe);
    oxKq.CxK7.WJBD(VBzK(), out rect);
    return rect;
  }

  public QxD5.Size2 eBzw()
  {
    NxDD.OxDe rect;
    QxD5.Size2 size;
    // The success result of RBLL is ignored, so a failed call still builds a size from whatever
    // rect came back.
    RBLL(out rect);
    size = default(QxD5.Size2);
    size.Width = rect.Width;
    size.Height = rect.Height;
    return size;
  }

  public QxD5.Size2 DBzt()
  {
    NxDD.OxDe rect;
    QxD5.Size2 size;
    // Same as eBzw but sized from OBLA's rect rather than RBLL's.
    OBLA(out rect);
    size = default(QxD5.Size2);
    size.Width = rect.Width;
    size.Height = rect.Height;
    return size;
  }

  public bool gBzh()
  {
    return oxKq.CxK7.TJWb(VBzK());
  }

  public bool mBzM()
  {
    return oxKq.CxK7.HJWn(VBzK());
  }

  public nint cBzy(Quaratia.Win32Wrapper.User32.WindowLongFlags index, nint value)
  {
    return oxKq.CxK7.JJJT(VBzK(), (int)index, value);
  }

  public nint JBzT(Quaratia.Win32Wrapper.User32.WindowLongFlags index)
  {
    return oxKq.CxK7.KJJh(VBzK(), (int)index);
  }

  public Quaratia.Win32Wrapper.User32.WindowStyles CBz0()
  {
    // The window long is passed through xxDG.AxD8.sJit before it is cast to the style flags.
    return (Quaratia.Win32Wrapper.User32.WindowStyles)xxDG.AxD8.sJit(
      JBzT(Quaratia.Win32Wrapper.User32.WindowLongFlags.GWL_STYLE));
  }

  public Quaratia.Win32Wrapper.User32.WindowExStyles aBzv()
  {
    return (Quaratia.Win32Wrapper.User32.WindowExStyles)xxDG.AxD8.sJit(
      JBzT(Quaratia.Win32Wrapper.User32.WindowLongFlags.GWL_EXSTYLE));
  }

  public Quaratia.Win32Wrapper.User32.WindowStyles dBzs(
    Quaratia.Win32Wrapper.User32.WindowStyles style)
  {
    // The style is narrowed to int to build the pointer-sized value, and the previous value comes
    // back as int too.
    return (Quaratia.Win32Wrapper.User32.WindowStyles)(int)cBzy(
      Quaratia.Win32Wrapper.User32.WindowLongFlags.GWL_STYLE, new IntPtr((int)style));
  }

  public Quaratia.Win32Wrapper.User32.WindowExStyles qBzm(
    Quaratia.Win32Wrapper.User32.WindowExStyles style)
  {
    return (Quaratia.Win32Wrapper.User32.WindowExStyles)(int)cBzy(
      Quaratia.Win32Wrapper.User32.WindowLongFlags.GWL_EXSTYLE, new IntPtr((int)style));
  }

  public bool Show()
  {
    return oxKq.CxK7.FJBl(VBzK(),
      Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_SHOW);
  }

  public bool Hide()
  {
    return oxKq.CxK7.FJBl(VBzK(),
      Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_HIDE);
  }

  public nint rBzW(out oxKy.nxKb placement)
  {
    return oxKq.CxK7.gJmf(VBzK(), out placement);
  }

  public void oBzB(ref oxKy.nxKb placement)
  {
    oxKq.CxK7.oJm5(VBzK(), ref placement);
  }

  public void vBzJ()
  {
    NxDD.OxDe rect = default(NxDD.OxDe);
    // With SWP_NOMOVE and SWP_NOSIZE set, the zeroed rect has no effect on position or size;
    // SWP_DRAWFRAME asks for the frame to be redrawn.
    MBLr(rect,
      Quaratia.Win32Wrapper.User32.WindowPositionFlags.SWP_DRAWFRAME |
      Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOMOVE | Quaratia.Win32Wrapper.User32
        .WindowPositionFlags.SWP_NOSIZE);
  }

  public nint LBzu() { return oxKq.CxK7.lJmz(VBzK()); }

  public nint UBzq() { return oxKq.CxK7.iJWh(VBzK()); }

  public bool NBz4(nint parent)
  {
    return oxKq.CxK7.kJWy(VBzK(), parent);
  }

  public bool wBzO(Quaratia.Win32Wrapper.User32.ShowWindowCommands command)
  {
    return oxKq.CxK7.FJBl(VBzK(), command);
  }

  public bool kBzR(ref NxDD.OxDe rect)
  {
    return oxKq.CxK7.MJmX(VBzK(), ref rect);
  }

  public bool YBzx()
  {
    return oxKq.CxK7.xJmA(VBzK(), IntPtr.Zero);
  }

  public bool oBza(ref NxDD.OxDe rect, bool erase = false)
  {
    return oxKq.CxK7.yJmj(VBzK(), ref rect, erase);
  }

  public bool tBzi(bool erase = false)
  {
    return oxKq.CxK7.QJmL(VBzK(), IntPtr.Zero, erase);
  }

  /// <summary>
  /// True when the handle returned by oxKq.CxK7.VJW6 equals this wrapper's handle.
  /// </summary>
  public bool FBzE() { return oxKq.CxK7.VJW6() == VBzK(); }

  /// <summary>
  /// Virtual, so derived windows can change what happens here.
  /// </summary>
  public virtual void oCHf()
  {
    oxKq.CxK7.hJWY(VBzK());
  }

  public virtual void DCHN() { oxKq.CxK7.cJWU(); }

  public NxDD.OxDe oBzP(ref NxDD.OxDe rect)
  {
    NxDD.OxDe result;
    wCdd(ref rect, out result);
    return result;
  }

  public NxDD.OxDe NBzk(ref NxDD.OxDe rect)
  {
    NxDD.OxDe result;
    rCdH(ref rect, out result);
    return result;
  }

  /// <summary>
  /// MapWindowPoints converts the given points from one window's coordinates to another's; a zero
  /// handle stands for the screen.
  /// </summary>
  [DllImport("user32.dll")]
  private static extern int MapWindowPoints(nint from, nint to, ref NxDD.OxDe rect, int count);

  // Client to screen coordinates.
  private void wCdd(ref NxDD.OxDe rect, out NxDD.OxDe result)
  {
    result = rect;
    // A count of 2 treats the rect as two points (its two corners), so both are converted
    // together.
    MapWindowPoints(VBzK(), IntPtr.Zero, ref result, 2);
  }

  // Screen to client coordinates.
  private void rCdH(ref NxDD.OxDe rect, out NxDD.OxDe result)
  {
    result = rect;
    MapWindowPoints(IntPtr.Zero, VBzK(), ref result, 2);
  }

  public void XBz3(bool useWorkArea = true)
  {
    NxDD.OxDe area;
    KxKv.MxK2 monitorInfo;
    int centerX;
    int centerY;
    QxD5.Size2 size;

    // Takes the monitor nearest the window (MONITOR_DEFAULTTONEAREST), so a window lying off every
    // screen still gets a monitor.
    bxSh.JxSc.IJso(
      oxKq.CxK7.AJmN(VBzK(),
        Quaratia.Win32Wrapper.User32.MonitorFlag.MONITOR_DEFAULTTONEAREST),
      out monitorInfo);
    // The work area leaves out areas such as the taskbar; otherwise the whole monitor rectangle is
    // used.
    if (useWorkArea)
    {
      area = monitorInfo.IJqC;
    }
    else
    {
      area = monitorInfo.HJqZ;
    }

    // For example, a 1920x1040 area starting at (0,0) and an 800x600 window give a center of
    // (960,520) and a new top-left of (560,220).
    centerX = area.VJgy + area.Width / 2;
    centerY = area.sJgT + area.Height / 2;
    size = DBzt();
    // Only the position changes; the size read from DBzt is kept.
    FBLN(centerX - size.Width / 2, centerY - size.Height / 2);
  }

  public bool jBz1()
  {
    if (oxKq.CxK7.XJBX(VBzK()))
    {
      // The handle is cleared only after the native call reports success; on failure it stays
      // attached.
      KBzQ(IntPtr.Zero);
      return true;
    }

    return false;
  }

  internal static bool HasNoInstance() { return s_instance == null; }

  internal static XxiB GetInstance() { return s_instance; }
}
