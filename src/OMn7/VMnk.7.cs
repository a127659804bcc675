/*
 * Sets up a grouped menu of view commands (rulers, grid, guides, object snapping) and exposes a
 * long run of RMfD values through paired accessors. hMnJ first creates or reuses twelve toggle
 * commands, each built around a CheckCommand, then creates five commands that carry no
 * CheckCommand. It then appends these commands to the menu returned by XMSl(), each with a caption
 * looked up through UIVh. The accessor pairs each wrap one backing field: the public getter lets
 * callers read the value, while only the private setter, used inside VMnk, can replace it.
 */
using Quaratia.Constants;
using Menus;
using CommandModel.Shortcuts;
using HMfC;
using NMoE;
using CheckCommands;

#nullable disable
namespace OMn7
{
  public partial class VMnk
  {
    /// <summary>
    /// Commands must be assigned before the TMo4 calls below, which hand them to the menu. If this
    /// runs more than once, the toggles are not rebuilt, but the five plain commands are replaced
    /// with new objects on every call.
    /// </summary>
    private void hMnJ()
    {
      // Only ShowGrid is tested, but all twelve toggles are assigned together in this block, so
      // one null check decides for the whole set.
      if (this.ShowGrid == null)
      {
        // Each toggle gets a CheckCommand whose first argument is false, and either two null KMnn values
        // or an AxKeys combination that serves as the command's shortcut.
        this.ShowRulers = this.aMex(lLQ0.ELQe.ULf1(541420), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.ShowGrid = this.aMex(lLQ0.ELQe.ULf1(541444), new CheckCommand(false, AxKeys.Capital | AxKeys.ImeAccept | AxKeys.BrowserHome | AxKeys.Control), null, null, null, null);
        this.SnapToGrid = this.aMex(lLQ0.ELQe.ULf1(541464), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.ShowGlobalGuides = this.aMex(lLQ0.ELQe.ULf1(541488), new CheckCommand(false, AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt), null, null, null, null);
        this.ShowPageGuides = this.aMex(lLQ0.ELQe.ULf1(541524), new CheckCommand(false, AxKeys.ImeAccept | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt), null, null, null, null);
        this.ShowAdaptiveGuides = this.aMex(lLQ0.ELQe.ULf1(541556), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.ShowPrintGuides = this.aMex(lLQ0.ELQe.ULf1(541596), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.SnapToGuides = this.aMex(lLQ0.ELQe.ULf1(541630), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.RenderGuidesInBack = this.aMex(lLQ0.ELQe.ULf1(541658), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.LockGuides = this.aMex(lLQ0.ELQe.ULf1(541698), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.ShowGuideLocations = this.aMex(lLQ0.ELQe.ULf1(541722), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
        this.SnapToObjects = this.aMex(lLQ0.ELQe.ULf1(541762), new CheckCommand(false, (CommandShortcut)null, (CommandShortcut)null), null, null, null, null);
      }
      // These five get null in place of a CheckCommand, and they sit outside the guard, so each
      // call overwrites the earlier references.
      this.GridSettings = this.aMex(lLQ0.ELQe.ULf1(541792), null, null, null, null, null);
      this.CreateGuides = this.aMex(lLQ0.ELQe.ULf1(541820), null, null, null, null, null);
      this.DeleteAllGuides = this.aMex(lLQ0.ELQe.ULf1(541848), null, null, null, null, null);
      this.GuideSettings = this.aMex(lLQ0.ELQe.ULf1(541882), null, null, null, null, null);
      this.ObjectSnapSettings = this.aMex(lLQ0.ELQe.ULf1(541912), null, null, null, null, null);
      // HMSa receives a new tMoG built from a looked-up caption and 0 before any item is appended.
      // XMSl() is called anew for each item, not cached in a local.
      this.HMSa(new tMoG(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(541952)), 0));
      // Each TMo4 call adds one item that pairs a command assigned above with its caption, and the
      // final null is passed the same way every time. RenderGuidesInBack and ShowGuideLocations
      // are created above but get no item in this method.
      this.XMSl().TMo4(this.ShowRulers, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542006)), null);
      // ShowAdaptiveGuides is appended next to ShowRulers in the first group, ahead of the grid
      // items, not among the other guide toggles.
      this.XMSl().TMo4(this.ShowAdaptiveGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542034)), null);
      // Each dMo8(global::Menus.MenuItem.YMQR) call ends one group, so the items fall into rulers, grid, guides and
      // object snap.
      this.XMSl().dMo8(global::Menus.MenuItem.YMQR);
      // The grid group puts its two toggles first and the GridSettings command last.
      this.XMSl().TMo4(this.ShowGrid, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542080)), null);
      this.XMSl().TMo4(this.SnapToGrid, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542104)), null);
      this.XMSl().TMo4(this.GridSettings, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542134)), null);
      this.XMSl().dMo8(global::Menus.MenuItem.YMQR);
      // The guides group lists the visibility toggles, then SnapToGuides and LockGuides, then the
      // three plain guide commands, in the order they will show.
      this.XMSl().TMo4(this.ShowGlobalGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542172)), null);
      this.XMSl().TMo4(this.ShowPageGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542214)), null);
      this.XMSl().TMo4(this.ShowPrintGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542252)), null);
      this.XMSl().TMo4(this.SnapToGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542292)), null);
      this.XMSl().TMo4(this.LockGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542326)), null);
      this.XMSl().TMo4(this.CreateGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542354)), null);
      this.XMSl().TMo4(this.DeleteAllGuides, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542392)), null);
      this.XMSl().TMo4(this.GuideSettings, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542432)), null);
      this.XMSl().dMo8(global::Menus.MenuItem.YMQR);
      // No separator follows the object snap pair, so it closes the menu.
      this.XMSl().TMo4(this.SnapToObjects, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542472)), null);
      this.XMSl().TMo4(this.ObjectSnapSettings, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(542508)), null);
    }

    /// <summary>
    /// Each RMfD accessor pair follows this form: a public method returns the backing field and a
    /// private method with one value parameter replaces it, so only VMnk code can change these
    /// references.
    /// </summary>
    public RMfD OMum() => this.JM72;

    private void XMuh(RMfD value) => this.JM72 = value;

    public RMfD NMuQ() => this.jM7p;

    private void xMuf(RMfD value) => this.jM7p = value;

    public RMfD lMun() => this.CM7z;

    private void TMue(RMfD value) => this.CM7z = value;

    /// <summary>
    /// This pair uses a property with a private setter instead of two methods, but it has the same
    /// read-anywhere, write-inside-VMnk rule.
    /// </summary>
    public RMfD TriggerMouseIxCommand
    {
      get => this.zMDx;
      private set => this.zMDx = value;
    }

    public RMfD KMuZ() => this.EMDr;

    private void FMuS(RMfD value) => this.EMDr = value;

    /// <summary>
    /// Same property form as TriggerMouseIxCommand, backed by YMDg.
    /// </summary>
    public RMfD TriggerIxStyleEdit
    {
      get => this.YMDg;
      private set => this.YMDg = value;
    }

    public RMfD mMua() => this.iMDN;

    private void tMuk(RMfD value) => this.iMDN = value;

    public RMfD jMuD() => this.oMDc;

    private void qMuC(RMfD value) => this.oMDc = value;

    /// <summary>
    /// ERROR is an RMfD property like the others, read publicly and set only inside VMnk.
    /// </summary>
    public RMfD ERROR
    {
      get => this.fMDV;
      private set => this.fMDV = value;
    }

    public RMfD vMu5() => this.sMDI;

    private void aMu4(RMfD value) => this.sMDI = value;

    public RMfD sMuJ() => this.LMDy;

    private void nMu2(RMfD value) => this.LMDy = value;

    public RMfD EMuz() => this.DMD1;

    private void cMKx(RMfD value) => this.DMD1 = value;

    public RMfD YMKg() => this.RMDU;

    private void WMKN(RMfD value) => this.RMDU = value;

    public RMfD nMKV() => this.OMDO;

    private void EMKI(RMfD value) => this.OMDO = value;

    public RMfD kMK1() => this.RMDA;

    private void PMKU(RMfD value) => this.RMDA = value;

    public RMfD bMKA() => this.BMDM;

    private void OMKM(RMfD value) => this.BMDM = value;

    public RMfD SMKL() => this.oMDq;

    private void cMKF(RMfD value) => this.oMDq = value;

    public RMfD tMK9() => this.zMDL;

    private void wMKH(RMfD value) => this.zMDL = value;

    public RMfD MMKj() => this.UMDF;

    private void TMKb(RMfD value) => this.UMDF = value;

    public RMfD EMKB() => this.NMDs;

    private void VMKY(RMfD value) => this.NMDs = value;

    public RMfD XMKG() => this.YMD9;

    private void xMKE(RMfD value) => this.YMD9 = value;

    public RMfD tMKt() => this.tMDH;

    private void eMKd(RMfD value) => this.tMDH = value;

    public RMfD kMKh() => this.kMDT;

    private void AMKo(RMfD value) => this.kMDT = value;

    public RMfD PMKf() => this.TMDj;

    private void kMKv(RMfD value) => this.TMDj = value;

    public RMfD EMKe() => this.JMDb;

    private void WMK0(RMfD value) => this.JMDb = value;

    public RMfD pMKX() => this.JMDi;

    private void PMKZ(RMfD value) => this.JMDi = value;

    public RMfD bMKu() => this.mMDB;

    private void uMKK(RMfD value) => this.mMDB = value;

    public RMfD XMKa() => this.rMDY;

    private void mMKk(RMfD value) => this.rMDY = value;

    public RMfD XMKD() => this.NMD3;

    private void JMKC(RMfD value) => this.NMD3 = value;

    public RMfD tMK6() => this.gMDG;

    private void MMKP(RMfD value) => this.gMDG = value;

    public RMfD IMK4() => this.nMDE;

    private void SMK8(RMfD value) => this.nMDE = value;

    public RMfD KMK2() => this.QMDw;

    private void uMKp(RMfD value) => this.QMDw = value;

    public RMfD FMlx() => this.uMDt;

    private void dMlr(RMfD value) => this.uMDt = value;

    /// <summary>
    /// sMlN returns tMDd, and no setter for that field appears in this part of the class.
    /// </summary>
    public RMfD sMlN() => this.tMDd;
  }
}
