/*
 * Base class of overridable per-message hooks, derived from Qxik.VxiN. Each hook takes the window
 * as CxiR.Nxi6 and the message as a struct passed by ref. Every default returns false and leaves
 * the message unchanged, so a hook only acts when a derived class overrides it. Several hooks take
 * the same message type, so the method that is called, not the struct type, tells the override
 * which hook fired.
 */
using Quaratia.Win32Wrapper;

namespace IxiF;

public class RxiJ : Qxik.VxiN
{
  /// <summary>
  /// Static slot that HasNoInstance and GetInstance read; nothing here writes it.
  /// </summary>
  private static RxiJ s_instance;

  public RxiJ()
  {
    VxDz.txDm.oWct5B();
  }

  /// <summary>
  /// Because the message is passed by ref, an override can change its fields in place and the
  /// caller sees the change.
  /// </summary>
  public virtual bool LCHH(
    CxiR.Nxi6 window, ref zxSj.SxSC message) { return false; }

  /// <summary>
  /// dCHb and QCHO both take XxMA.XxMH; an override must pick the hook by name, since the argument
  /// type is the same.
  /// </summary>
  public virtual bool dCHb(CxiR.Nxi6 window,
    ref XxMA.XxMH message) { return false; }

  public virtual bool QCHO(CxiR.Nxi6 window,
    ref XxMA.XxMH message) { return false; }

  /// <summary>
  /// Kxit.Qxiv is shared by VCH3, dCHk, vCHz, jCMY and gCbB, so each of these can be overridden
  /// separately for the same struct type.
  /// </summary>
  public virtual bool VCH3(CxiR.Nxi6 window,
    ref Kxit.Qxiv message) { return false; }

  public virtual bool HCHm(CxiR.Nxi6 window,
    ref gxMd.YxMx message) { return false; }

  public virtual bool JCH8(CxiR.Nxi6 window,
    ref LxMs.zxiz message) { return false; }

  public virtual bool dCHk(CxiR.Nxi6 window,
    ref Kxit.Qxiv message) { return false; }

  public virtual bool vCHz(CxiR.Nxi6 window,
    ref Kxit.Qxiv message) { return false; }

  public virtual bool ACdy(CxiR.Nxi6 window,
    ref ExiO.fxi0 message) { return false; }

  /// <summary>
  /// Gets the message as Jxin.Bxif; the default returns false, like every other hook.
  /// </summary>
  public virtual bool OnMove(CxiR.Nxi6 window,
    ref Jxin.Bxif message) { return false; }

  public virtual bool cCbJ(CxiR.Nxi6 window,
    ref exM8.HxMa message) { return false; }

  public virtual bool HCbN(CxiR.Nxi6 window,
    ref KxMT.WxMG message) { return false; }

  /// <summary>
  /// Like the other hooks, the default does nothing with the Pxim.bxiw struct and returns false.
  /// </summary>
  public virtual bool OnPaint(CxiR.Nxi6 window,
    ref Pxim.bxiw message) { return false; }

  public virtual bool hCbZ(CxiR.Nxi6 window,
    ref ExMg.qxMU message) { return false; }

  public virtual bool wCbu(CxiR.Nxi6 window,
    ref PxMj.ExMC message) { return false; }

  /// <summary>
  /// QCMc and HCbf share wxMb.gxMR.
  /// </summary>
  public virtual bool QCMc(CxiR.Nxi6 window,
    ref wxMb.gxMR message) { return false; }

  public virtual bool fCbI(CxiR.Nxi6 window,
    ref BxMc.XxMB message) { return false; }

  public virtual bool aCb9(CxiR.Nxi6 window, ref VxMX.xxMp message)
  { return false; }

  public virtual bool pCGH(CxiR.Nxi6 window, ref JxMe.lxMK message)
  { return false; }

  public virtual bool jCMY(CxiR.Nxi6 window,
    ref Kxit.Qxiv message) { return false; }

  public virtual bool HCbf(CxiR.Nxi6 window,
    ref wxMb.gxMR message) { return false; }

  public virtual bool SCbL(CxiR.Nxi6 window,
    ref bxMk.gxMN message) { return false; }

  /// <summary>
  /// OnGotFocus and DCDD share mxMF.mxMJ, so overriding one leaves the other at its false default.
  /// </summary>
  public virtual bool OnGotFocus(CxiR.Nxi6 window,
    ref mxMF.mxMJ message) { return false; }

  public virtual bool DCDD(CxiR.Nxi6 window,
    ref mxMF.mxMJ message) { return false; }

  public virtual bool cCbK(CxiR.Nxi6 window,
    ref KxMP.lxMl message) { return false; }

  public virtual bool iCbo(CxiR.Nxi6 window,
    ref kxMr.wxMI message) { return false; }

  public virtual bool mCbj(CxiR.Nxi6 window,
    ref rxM1.PxM5 message) { return false; }

  public virtual bool uCdk(CxiR.Nxi6 window,
    ref uxM6.UxMZ message) { return false; }

  public virtual bool GCdz(CxiR.Nxi6 window,
    ref SxM4.ixML message) { return false; }

  public virtual bool MCbp(CxiR.Nxi6 window,
    ref PxMo.vxMY message) { return false; }

  public virtual bool FCbC(CxiR.Nxi6 window,
    ref UxM3.cxMV message) { return false; }

  public virtual bool eCSz(CxiR.Nxi6 window,
    ref pxMi.cxMy message) { return false; }

  public virtual bool wCbV(CxiR.Nxi6 window,
    ref gxMt.exMv message) { return false; }

  public virtual bool rCb7(CxiR.Nxi6 window,
    ref fxM7.fxMQ message) { return false; }

  public virtual bool nCbw(CxiR.Nxi6 window,
    ref MxMu.UxMq message) { return false; }

  public virtual bool MCbX(CxiR.Nxi6 window,
    ref TxM2.KxM9 message) { return false; }

  public virtual bool gCbB(CxiR.Nxi6 window, ref Kxit.Qxiv message)
  { return false; }

  public virtual bool VCbT(CxiR.Nxi6 window, ref DxME.bxMh message)
  { return false; }

  public virtual bool DCdh(CxiR.Nxi6 window,
    ref CxMS.gxMM message) { return false; }

  /// <summary>
  /// Gets the message as cxMO.KxM0; the default returns false without reading it.
  /// </summary>
  public virtual bool OnDpiChanged(CxiR.Nxi6 window,
    ref cxMO.KxM0 message) { return false; }

  public virtual bool gCdb(CxiR.Nxi6 window,
    ref WxMW.GxMD message) { return false; }

  public virtual bool yCHX(CxiR.Nxi6 window,
    ref XxMn.hxMf message) { return false; }

  /// <summary>
  /// Reports true while s_instance is null; GetInstance returns that same field, null included.
  /// </summary>
  internal static bool HasNoInstance()
  {
    return s_instance == null;
  }

  internal static RxiJ GetInstance()
  {
    return s_instance;
  }
}
