/*
 * Presents a tree of wqu.Eqq nodes, each carrying a YJW.mJD annotation, on top of Ruv.du2.
 * BuildContextMenu creates one menu, and xCR9 reuses it, re-enabling its items on each call from
 * OCUj and from MoveNodes called with false as its second argument. XCDP and oC2x create new
 * annotations from GtuX().Vmsi(). Before yCDR hands off to the base class, it narrows the
 * selection to nodes whose KtDu() is false. Node ids go to DocumentSettings in xCRC and TCRV.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GqT;

public class sqG : Ruv.du2
{
    /// <summary>
    /// Holds the menu built by BuildContextMenu; xCR9 returns this same instance after updating its
    /// items, so the menu is not rebuilt on each call.
    /// </summary>
    private yxTX.GxTp contextMenu;
    /// <summary>
    /// Read only through ytuz and written only through Ntqw; no other code in this class uses it.
    /// </summary>
    private bool stateFlag;

    private bool CanHandleNode(tQX.ElementBase node)
    {
        return true;
    }

public override Quaratia.Platform.CommandContext wCDK() {
        return Quaratia.Platform.CommandContext.Interaction;
    }

    private void DoNothing() {
    }

    private yxTX.GxTp GetContextMenu() {
        return contextMenu;
    }

    private void SetContextMenu(yxTX.GxTp menu) {
        contextMenu = menu;
    }

    /// <summary>
    /// Six entries split by two PW8R separators; each entry pairs an HVl command with text resolved
    /// by key and an icon, and xCR9 enables these same HVl commands, so both places must stay in
    /// step.
    /// </summary>
    private void BuildContextMenu() {
        var menu = new yxTX.GxTp(null);
        menu.aWoN(new mxTP.VxTl[] { new mxTP.VxTl(HVl.pWYc(), hVv.VV2.DT1g(wxDc.FxDB.bJku(53118)),
            uvO.Hv0.edit_all_dynamic_panel_states), mxTP.VxTl.PW8R, new mxTP.VxTl(HVl.QWYS(),
            hVv.VV2.DT1g(wxDc.FxDB.bJku(53146)), uvO.Hv0.move_dynamic_panel_state_up), new mxTP.VxTl(HVl.cWYU(),
            hVv.VV2.DT1g(wxDc.FxDB.bJku(53176)), uvO.Hv0.move_dynamic_panel_state_down), new mxTP.VxTl(HVl.DWY6(),
            hVv.VV2.DT1g(wxDc.FxDB.bJku(37684)), uvO.Hv0.indent_16), new mxTP.VxTl(HVl.nWYp(),
            hVv.VV2.DT1g(wxDc.FxDB.bJku(37700)), uvO.Hv0.outdent_16), mxTP.VxTl.PW8R, new mxTP.VxTl(HVl.qW6y(),
            hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9()) });
        SetContextMenu(menu);
    }

    public override yxTX.GxTp xCR9(tQX.ElementBase node)
    {
        // When the selected item is an Eqq whose KtDu() is true, no menu is shown at all and null
        // is returned.
        var focused = GetSelectedItem() as wqu.Eqq;
        if (focused != null && focused.KtDu())
        {
            return null;
        }

        // Move and indent items are only evaluated through MoveNodes when OCUj is true; otherwise they
        // are disabled without calling it.
        HVl.pWYc().eWdI(OCUj());
        HVl.QWYS().eWdI(OCUj()
            ? MoveNodes(fQd.wQx.MoveNodesDirection.Up, false)
            : false);
        HVl.cWYU().eWdI(OCUj()
            ? MoveNodes(fQd.wQx.MoveNodesDirection.Down, false)
            : false);
        HVl.DWY6().eWdI(OCUj()
            ? MoveNodes(fQd.wQx.MoveNodesDirection.Indent, false)
            : false);
        HVl.nWYp().eWdI(OCUj()
            ? MoveNodes(fQd.wQx.MoveNodesDirection.Outdent, false)
            : false);
        // The first and last entries depend only on OCUj and never on whether a move is possible.
        HVl.qW6y().eWdI(OCUj());
        return GetContextMenu();
    }

    protected internal override Ou9.euE dCDA(iFk.TreeMapNode source, fQd.wQx parent)
    {
        // If J01S returns something other than a YJW.mJD, the 'as' cast leaves Annotation null
        // rather than throwing.
        var value = CCD8().J01S(source);
        var node = new wqu.Eqq();
        node.Annotation = value as YJW.mJD;
        node.Text = wxDc.FxDB.bJku(53210);
        return node;
    }

/// <summary>
/// The cast throws InvalidCastException when CCD8() is not a VJX.JJp.
/// </summary>
public VJX.JJp GtuX() {
        return (VJX.JJp)CCD8();
    }

    private Ou9.euE GetFocusedNode() {
        return (Ou9.euE)GetSelectedItem();
    }

    public override Jr9.brh<Guid> wCRj()
    {
        // Without a Client, an empty set is returned instead of reading DocumentSettings.
        if (Client != null) return DocumentSettings.C0o4();
        return new Jr9.brh<Guid>();
    }

    public override void xCRC(tQX.ElementBase node)
    {
        DocumentSettings.V07Q(node.GetId());
    }

    public override void TCRV(tQX.ElementBase node)
    {
        DocumentSettings.K07G(node.GetId());
    }

    public override void JCDQ(S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase> changes)
    {
        base.JCDQ(changes);
    }

    protected override void xCDM(object sender, EventArgs e)
    {
        base.xCDM(sender, e);
    }

    private void RestoreSelection(List<Guid> selectedIds, double scrollY, Guid focusedId, Guid anchorId)
    {
        // The selection is applied first, then the scroll position, which keeps the current X and
        // changes only Y, then focus, then the anchor.
        bC25(selectedIds);
        Host.rsFz(new global::Geometry.Vector2D(Host.GCG9().X, scrollY));
        AF5(focusedId);
        mFN(anchorId);
    }

    public override void gCD2()
    {
    }

    public override bool EditNode()
    {
        // Once OCUj holds and something is selected, this returns true even when the item has no
        // Gqa control to call htuQ on.
        if (!OCUj() || GetSelectedItem() == null) return false;

        if (q9i(GetSelectedItem()) is Kq8.Gqa control)
        {
            control.htuQ();
        }

        return true;
    }

    protected override void oC2x()
    {
        YJW.mJD item = new YJW.mJD(GtuX().Vmsi());
        item.ATXx(wxDc.FxDB.bJku(52948));
        FtDZ(item);
    }

    public override bool oCRB() {
        return base.oCRB() ? true : Client.Ma3();
    }

    protected internal override void OnKeyStroke(Cvq.gv7 args)
    {
        // While oCRB is true, the base handler never sees the key stroke.
        if (oCRB()) return;

        switch (args.ivPu())
        {
            case Quaratia.Constants.AxKeys.Back:
            case Quaratia.Constants.AxKeys.Delete:
                // Here oCRB is already false, so the flag comes from yCDR, and calling it runs its
                // selection change and the base deletion path.
                args.RvPa(!oCRB() && yCDR());
                break;
            case Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control:
            case Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Control:
                args.RvPa(nFk().OfType<wqu.Eqq>().Any(n => n.KtDu()));
                break;
        }

        base.OnKeyStroke(args);
    }

    public override bool yCDR()
    {
        List<wqu.Eqq> list;
        // An active Ttud control blocks the whole operation without touching the selection.
        if (cVd.OfType<Kq8.Gqa>().Any(control => control.Ttud()))
        {
            return false;
        }

        list = nFk().OfType<wqu.Eqq>().Where(n => !n.KtDu()).ToList();
        // Example: three selected Eqq nodes, one with KtDu() true, give a list of two; the counts
        // differ, so only those two ids are reselected. Non-Eqq nodes also make the counts differ
        // and drop out.
        if (list.Count == nFk().Count()) return base.yCDR();

        bC25(list.Select(n => n.GetId()).ToList());
        return base.yCDR();
    }

    public override bool UC2M() {
        return false;
    }

    public override bool mC22() {
        return true;
    }

public override bool kC2P() {
        return true;
    }

public override bool tC26() {
        return true;
    }

    public bool ytuz() {
        return stateFlag;
    }

    internal void Ntqw(bool value) {
        stateFlag = value;
    }

    public void ItuS()
    {
        // zHS is copied to a list before the loop, so wtuI calls do not run while zHS itself is
        // being enumerated.
        var nodes = zHS().ToList();
        foreach (var node in nodes)
        {
            (q9i(node) as Kq8.Gqa)?.wtuI();
        }
    }

    public override List<tQX.ElementBase> XCDP()
    {
        EtDE();
        // Falls back to Guid.Empty when lCAh is not a YJv.oJ2.
        var ownerId = (Client.lCAh() as YJv.oJ2)?.EmsJ() ?? Guid.Empty;
        var node = new wqu.Eqq();
        var annotation = new YJW.mJD(GtuX().Vmsi());
        annotation.ATXx(wxDc.FxDB.bJku(52948));
        annotation.OwnerId = ownerId;
        node.Annotation = annotation;
        node.Text = wxDc.FxDB.bJku(53220);
        node.Client = Client;
        node.HcF(true);
        node.itDq(true);
        TH4(node);
        node.Indent = zt7K;
        // The new node goes first, ahead of everything the base returns, and EtDE has already run
        // before it is built.
        return new List<tQX.ElementBase> { node }.Concat(base.XCDP()).ToList();
    }

    public void otun(YJv.oJ2 owner)
    {
        // Cast throws if any item from zHS is not a wqu.Eqq.
        foreach (var node in zHS().Cast<wqu.Eqq>()) node.gtum(owner);
    }

    public tQX.ElementBase StuU()
    {
        tQX.ElementBase last;
        // Last() throws when hVH is empty.
        hVH.Remove(last = hVH.Last());
        return last;
    }

    protected override void sC2z(Ix7j.jx7C canvas)
    {
        foreach (var control in cVd)
        {
            // Only controls whose Aes().Current is true are drawn, each with a brush of width 2
            // over its bounds minus a SizeD of (0, 4).
            if (!control.Aes().Current) continue;
            new rxAc.PathData(2, Quaratia.Platform.BoxModel.BorderBox).AddRectangle((nxqb.IPointQuad)control.Bounds);
            var brush = norratra.HtN.avcn().VvI6();
            canvas.JCyH(brush.lm7n(2), control.Bounds - new global::Quaratia.SizeD(0, 4));
        }
    }

    public override void OnLostFocus(EventArgs e)
    {
        // NFg(null) runs before the base handles the focus loss.
        NFg(null);
        base.OnLostFocus(e);
    }

    internal tQX.ElementBase dtuY(Guid annotationId)
    {
        // First throws when no node has this annotation id, and the cast throws if hVH holds a
        // non-Eqq node.
        return hVH.First(n => ((wqu.Eqq)n).Annotation.EmsJ() == annotationId);
    }
}
