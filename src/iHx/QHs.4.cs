/*
 * Decides which side widgets the editor shows for the current selection, and keeps the editor tied
 * to the client's current view and team rights. bgS registers widgets in the per-kind lists that
 * jgc creates and in allItems. Xgn then shows one list, chosen from tree mode and the selection,
 * and mge adds on top the group in entriesByKey that matches attachedModel's type name. sgj moves
 * the event subscriptions from the old view to the new one when the view changes, and both sgj and
 * xg6 apply team status through ygr, which sets whether the editor can be edited. egp records the
 * open tab's diagram, selection and adaptive view under the tab manager's id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace iHx {
public partial class QHs : global::MelsaVan.Models.Grid.GridTrackSizeList, AXa.EXu, Ipz.apm, gXH.XXd, DxT6.rxTZ, uXQ.IMasterCacheEntry {

    /// <summary>
    /// Runs Xgn first, then hides every group in entriesByKey. It shows only the group keyed by
    /// attachedModel's ActualTypeName, and only when the editor is editable and each selected item
    /// has that same type name. Any failed check returns with all groups hidden, so no group stays
    /// visible from an earlier call.
    /// </summary>
    private void mge(bool isTree) {
        this.Xgn(isTree);
        foreach (SxTg.ExTU group in this.entriesByKey.Values) {
            mxTP.VxTl[] groupWidgets = group.UWoc();
            for (int i = 0; i < groupWidgets.Length; ++i) {
                groupWidgets[i].Visible = false;
            }
        }
        if (!this.Editor.IsEditable()) {
            return;
        }
        if (this.attachedModel == null) {
            return;
        }
        // The type name is held in a cj instance so that cj.cnv, passed to All below, can compare
        // each selected item against it.
        QHs.cj ccj = new QHs.cj();
        ccj.typeName = this.attachedModel.ActualTypeName;
        if (!this.entriesByKey.ContainsKey(ccj.typeName)) {
            return;
        }
        if (!Wgh.zgc.All<YJv.oJ2>(this.Editor.Selection, new YgM.igb<YJv.oJ2, bool>(ccj.cnv))) {
            return;
        }
        mxTP.VxTl[] widgets = this.entriesByKey[ccj.typeName].UWoc();
        for (int i = 0; i < widgets.Length; ++i) {
            widgets[i].Visible = true;
        }
        // XyBI is reached only after the matching group has been made visible.
        gM2.bM9.XyBI(this.Editor.Selection);
    }

    private void jgc() {
        // All four lists must exist before bgS or egN run, since both index itemsByType directly.
        this.itemsByType[QHs.ItemType.NonTree] = new List<mxTP.VxTl>();
        this.itemsByType[QHs.ItemType.Multi] = new List<mxTP.VxTl>();
        this.itemsByType[QHs.ItemType.Single] = new List<mxTP.VxTl>();
        this.itemsByType[QHs.ItemType.SinglePanel] = new List<mxTP.VxTl>();
    }

    /// <summary>
    /// Maps each of the four single values to its list from jgc. Any other value, including a
    /// combination of flags, gives null.
    /// </summary>
    private List<mxTP.VxTl> egN(QHs.ItemType itemType) {
        List<mxTP.VxTl> list;
        switch (itemType) {
            case QHs.ItemType.NonTree:
                list = this.itemsByType[QHs.ItemType.NonTree];
                break;
            case QHs.ItemType.Multi:
                list = this.itemsByType[QHs.ItemType.Multi];
                break;
            case QHs.ItemType.Single:
                list = this.itemsByType[QHs.ItemType.Single];
                break;
            case QHs.ItemType.SinglePanel:
                list = this.itemsByType[QHs.ItemType.SinglePanel];
                break;
            default:
                list = null;
                break;
        }
        return list;
    }

    /// <summary>
    /// A widget can belong to several lists because itemTypes is tested as flags. It is always
    /// added to allItems, so Xgn can hide it when it is not in the chosen list.
    /// </summary>
    private void bgS(mxTP.VxTl widget, QHs.ItemType itemTypes) {
        if ((itemTypes & QHs.ItemType.NonTree) != 0) {
            this.itemsByType[QHs.ItemType.NonTree].Add(widget);
        }
        if ((itemTypes & QHs.ItemType.Multi) != 0) {
            this.itemsByType[QHs.ItemType.Multi].Add(widget);
        }
        if ((itemTypes & QHs.ItemType.Single) != 0) {
            this.itemsByType[QHs.ItemType.Single].Add(widget);
        }
        if ((itemTypes & QHs.ItemType.SinglePanel) != 0) {
            this.itemsByType[QHs.ItemType.SinglePanel].Add(widget);
        }
        this.allItems.Add(widget);
    }

    /// <summary>
    /// Picks one list from tree mode and the selection. Outside a tree it picks NonTree, with more
    /// than one selected Multi, with none selected Single. With one selected it picks Single when
    /// a0mM accepts it and SinglePanel otherwise. For example, a widget registered by bgS with
    /// NonTree and Multi is shown when three items are selected in tree mode and hidden when one
    /// is.
    /// </summary>
    private void Xgn(bool isTree) {
        QHs.ItemType itemType;
        if (!isTree) {
            itemType = QHs.ItemType.NonTree;
        } else if (this.Editor.SelectionCount() > 1) {
            itemType = QHs.ItemType.Multi;
        } else if (this.Editor.SelectionCount() == 0) {
            itemType = QHs.ItemType.Single;
        } else if (rJw.PJn.a0mM(this.Editor.FirstSelected(), wxDc.FxDB.bJku(16486))) {
            itemType = QHs.ItemType.Single;
        } else {
            itemType = QHs.ItemType.SinglePanel;
        }
        List<mxTP.VxTl> shown = this.egN(itemType);
        // hidden starts from allItems and drops every widget in shown, so the two loops below
        // never touch the same widget and, among allItems, only the chosen list ends up visible.
        List<mxTP.VxTl> hidden = Wgh.zgc.ITqD<mxTP.VxTl>(this.allItems);
        hidden.RemoveAll(new Predicate<mxTP.VxTl>(shown.Contains));
        foreach (mxTP.VxTl widget in shown) {
            widget.Visible = true;
        }
        foreach (mxTP.VxTl widget in hidden) {
            widget.Visible = false;
        }
        // This runs after the hide loop, so the entry returned by OWoi stays visible in tree mode
        // even if it was hidden above.
        if (isTree) {
            this.currentEntry.OWoi(wxDc.FxDB.bJku(15464)).Visible = true;
        }
    }

    private void CgU() {
        nxTk.KxTN resource = nxTk.KxTN.HW87(hVv.VV2.DT1g(wxDc.FxDB.bJku(18240)), this.secondEntries, 2, 2);
        this.JCQv().oW7E(resource);
    }

    private void GgY() {
    }

    /// <summary>
    /// The two extensions are refreshed with auxiliaryView on every call. Rights are recomputed
    /// through ygr only when f08c accepts the client's value, and the diagram is reloaded through
    /// vPw only when s08n is also false.
    /// </summary>
    private void xg6(object sender, Quaratia.Team.TeamPackageActionsEventArgs e) {
        this.settingsExtension.Ey0D(this.auxiliaryView);
        this.baseExtension.syTF(this.auxiliaryView);
        if (e.f08c(ipv.sp2.fTTA(this.Client))) {
            this.ygr();
            if (!e.s08n) {
                this.vPw(this.Editor.Diagram, false);
            }
        }
    }

    /// <summary>
    /// Applies the client's team status for the current project. CanCheckOut and IsConflicted drive
    /// the two notifyingExtension calls. For example, a user who is not the owner and has no
    /// conflict gets Jy3g(true) and Qyi1(false).
    /// </summary>
    private void ygr() {
        Guid projectId = this.Client.ux6();
        Quaratia.Platform.TeamStatus.TeamItemStatus teamState = this.Client.PCAU().Team.BvsA(projectId);
        bool isOwner = teamState.CanCheckOut;
        // notifyingExtension.Jy3g gets true only for a user who is not the owner and for whom IsConflicted is false.
        this.notifyingExtension.Jy3g(!isOwner && !teamState.IsConflicted);
        // notifyingExtension.Qyi1 gets true for the owner, or when IsConflicted and CanGetLatest are both true.
        this.notifyingExtension.Qyi1(isOwner || (teamState.IsConflicted && teamState.CanGetLatest));
        // The same CanSubmit value goes to all four calls below, so editing, AMXJ, l3U and e3Y are
        // switched on or off together.
        bool flag = teamState.CanSubmit;
        this.Editor.SetEditable(flag);
        this.Editor.AMXJ(flag);
        this.l3U(flag);
        this.e3Y(flag);
        this.Editor.GMSa();
        this.SPt();
    }

    [SpecialName]
    public IEnumerable<string> GCQ2() {
        return new string[] {
            wxDc.FxDB.bJku(13500), wxDc.FxDB.bJku(2338), wxDc.FxDB.bJku(18258), wxDc.FxDB.bJku(18288), wxDc.FxDB.bJku(18328), wxDc.FxDB.bJku(18378)
        };
    }

    /// <summary>
    /// Reports the editor's editable state, which ygr sets from CanSubmit.
    /// </summary>
    [SpecialName]
    public bool kCQR() {
        return this.Editor.IsEditable();
    }

    /// <summary>
    /// Saves the open tab's state under the id from TabManager.Pt1B through odf.LdO.LOC, then calls
    /// TabManager.kt3d. Nothing is saved while auxiliaryView is null, since the adaptive view is
    /// read from it.
    /// </summary>
    public void egp() {
        if (this.auxiliaryView == null) {
            return;
        }
        Guid tabId = this.TabManager.Pt1B();
        Kd0.Bdt tab = new Kd0.Bdt();
        tab.COh(this.Client.ux6());
        tab.BOT(this.Editor.GetOpenDiagramId());
        tab.mOB(this.Editor.WMjv());
        tab.xOq(this.Editor.DMrU());
        tab.SOR(PM6.RMZ.GMrN());
        tab.YOs(this.Editor.BMAA());
        // The tab records the view's current adaptive view, so the saved state depends on auxiliaryView and
        // not just on the editor.
        tab.AdaptiveViewId = WwO.Gw0.BinId(this.auxiliaryView.CurrentAdaptiveView);
        hF7.SameContainerObjectList selection = this.Editor.GetSelection();
        // Only the id from EmsJ of each selected item is stored, not the items themselves.
        tab.AOP(new List<Guid>(Wgh.zgc.Select<YJv.oJ2, Guid>(selection, item => item.EmsJ())));
        odf.LdO.LOC(tabId, tab);
        this.TabManager.kt3d();
    }

    /// <summary>
    /// egp runs before ClearSelection, so the stored selection is the one in place before this
    /// handler cleared it. kt3d is reached twice here, once directly and once at the end of egp.
    /// </summary>
    private void LgX(object sender, EventArgs e) {
        this.TabManager.kt3d();
        this.egp();
        this.Editor.ClearSelection(false, false);
    }

    /// <summary>
    /// While stateFlag is set, the handler does nothing. Otherwise, when the client's lCAh value is
    /// an oJ2 with a parent from Q0sL, the selection is replaced by that parent alone.
    /// </summary>
    private void PgA(object sender, EventArgs e) {
        if (this.stateFlag) {
            return;
        }
        YJv.oJ2 item = this.Client.lCAh() as YJv.oJ2;
        if (item == null) {
            return;
        }
        YJv.oJ2 parent = rJw.PJn.Q0sL(item, true);
        if (parent != null) {
            this.Editor.SelectOnlyObject(parent, false, false);
        }
    }

    /// <summary>
    /// Runs when the client's current view changes. The old subscriptions are removed and
    /// attachedState and auxiliaryView take the new view. With a view present, the same handlers
    /// are attached again before the diagram is loaded through vPw and the rights are applied. qkr
    /// and Focus run in both cases.
    /// </summary>
    private void sgj(object sender, EventArgs e) {
        this.TabManager.st3H();
        // Handlers are detached from the old view, its panel and its repeater before attachedState is
        // replaced. If this were skipped, the old objects would still call zgz and DgL after the
        // switch.
        if (this.attachedState != null) {
            this.attachedView.J0ig(new EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(this.zgz));
            this.attachedView.R0i3(new EventHandler<u2I.d25<int>>(this.DgL));
            this.auxiliaryView.EmvR(new EventHandler<u2I.d25<int>>(this.DgL));
            if (this.dynamicPanel != null) {
                // Both handlers added below (Resized and LocationChanged) are removed here.
                this.dynamicPanel.Resized -= new EventHandler(this.zgz);
                this.dynamicPanel.LocationChanged -= new EventHandler(this.zgz);
                this.dynamicPanel = null;
            }
            zYA.yYH oldRepeaterView = this.attachedState as zYA.yYH;
            if (oldRepeaterView != null) {
                oldRepeaterView.Repeater.RepeaterStyleChanged -= new EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(this.zgz);
            }
        }
        this.attachedState = this.Client.cCAx();
        this.auxiliaryView.Pm07(this.Client.cCAx());
        // With no current view, attachedView and the diagram are cleared, so handlers that read them must
        // cope with null.
        if (this.Client.cCAx() == null) {
            this.attachedView = null;
            this.Editor.Diagram = null;
            this.f33(true);
            this.SPt();
        } else {
            this.f33(false);
            this.attachedView = this.Client.OxA();
            // These subscriptions mirror the removals above one for one. Adding one here without a
            // matching removal would leave it attached to the old view after the next switch.
            this.attachedView.G0ik(new EventHandler<u2I.d25<int>>(this.DgL));
            this.auxiliaryView.LmvO(new EventHandler<u2I.d25<int>>(this.DgL));
            this.attachedView.Q0ii(new EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(this.zgz));
            global::Quaratia.Diagram.Interface.PanelState panelView = this.attachedView as global::Quaratia.Diagram.Interface.PanelState;
            if (panelView != null) {
                this.dynamicPanel = panelView.DynamicPanel;
                this.dynamicPanel.Resized += new EventHandler(this.zgz);
                this.dynamicPanel.LocationChanged += new EventHandler(this.zgz);
            }
            zYA.yYH repeaterView = this.attachedState as zYA.yYH;
            if (repeaterView != null) {
                repeaterView.Repeater.RepeaterStyleChanged += new EventHandler<uv8.Tvu<Quaratia.Constants.PName>>(this.zgz);
            }
            this.attachedView.a0aE();
            this.vPw(this.Client.ICAd(), true);
            // When the team state is available, ygr sets the rights. Otherwise notifyingExtension is set with
            // Jy3g(true), unless Gy3i already reports it.
            if (this.Client.PCAU().Team.FvBh()) {
                this.ygr();
            } else {
                if (!this.notifyingExtension.Gy3i()) {
                    this.notifyingExtension.Jy3g(true);
                }
                this.SPt();
            }
        }
        this.qkr();
        this.Editor.Focus();
    }

    /// <summary>
    /// Calls notificationBar.rib(false) only when OviL is positive and YviA is zero or negative.
    /// For example, OviL 2 with YviA 0 triggers it, while OviL 2 with YviA 1 does not.
    /// </summary>
    private void DgL(object sender, u2I.d25<int> e) {
        if (e.OviL() > 0 && e.YviA() <= 0) {
            this.notificationBar.rib(false);
        }
    }

    /// <summary>
    /// Shared target for the view, panel and repeater events. Taking plain EventArgs lets the one
    /// method be bound both as EventHandler and as EventHandler of uv8.Tvu. Since delegates compare
    /// by target and method, the new delegates built in sgj remove the ones added earlier.
    /// </summary>
    private void zgz(object sender, EventArgs e) {
        this.settingsExtension.XyTX();
        this.Editor.UMUt(true);
    }

    /// <summary>
    /// Holds the type name of the object under the pointer for mge's check on the selection.
    /// </summary>
    private sealed class cj {
        internal string typeName;

        /// <summary>
        /// Uses string equality, so the match is exact and case-sensitive. mge passes this method
        /// to All over the editor selection.
        /// </summary>
        internal bool cnv(YJv.oJ2 item) {
            return item.ActualTypeName == this.typeName;
        }
    }
}
}
