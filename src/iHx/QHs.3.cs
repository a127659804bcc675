namespace iHx
{
    using AXa;
    using global::MelsaVan.Models.Grid;
    using DxT6;
    using gXH;
    using Ipz;
    using jSk;
    using jxTc;
    using mxTP;
    using ox7b;
    using System;
    using System.Collections.Generic;
    using uSF;
    using uXQ;
    using Wgh;
    using wxDc;
    using yxTX;

    public partial class QHs : GridTrackSizeList, EXu, apm, XXd, rxTZ, IMasterCacheEntry
    {
        /// <summary>
        /// Toggles a drawing mode by name: a second request for the mode already running refreshes
        /// it instead of building a new ySu.zSq. A null or differently typed current state always
        /// builds a new one.
        /// </summary>
        private void BgC(string mode) {
            ySu.zSq current = Editor.cMjt() as ySu.zSq;
            if ((current != null) && (current.iy4k() == mode)) {
                Editor.qMnf();
            } else {
                Editor.bMnV(ySu.zSq.ly4a(Editor, mode), true, true);
            }
        }

        private void mgb(object sender, EventArgs e) {
            N3a().FirstTool.zygp(true);
        }

        private void dgD(object sender, EventArgs e) {
            N3a().FirstTool.zygp(false);
        }

        private void eg7(object sender, EventArgs e) {
            IgV(N3a().HyPs);
        }

        private void Igo(object sender, EventArgs e) {
            // When the current state fails Pen, the handler only opens ryPm and returns
            // without refreshing the editor.
            if (!DiagramModeExtMethods.Pen(Editor.cMjt())) {
                N3a().ThirdTool.Tyxy(false, Editor);
                return;
            }
            // The result is read before qMnf() runs, because the refresh can replace the current
            // state and its result would no longer be reachable.
            OSb.VSR result = ((OSi.xSy) Editor.cMjt()).JyxP();
            // A null result is treated as "do not reopen".
            bool reopen = (result != null) && result.yyRL;
            Editor.qMnf();
            if (reopen) {
                N3a().ThirdTool.Tyxy(false, Editor);
            }
        }

        private void mg8(object sender, EventArgs e) {
            // Opens ryPm only when the check fails; qMnf() then runs on both paths, unlike Igo,
            // which refreshes only when the check passes.
            if (!DiagramModeExtMethods.Pen(Editor.cMjt())) {
                N3a().ThirdTool.Tyxy(true, Editor);
            }
            Editor.qMnf();
        }

        private void Cgd(object sender, EventArgs e) {
            IgV(N3a().CyPq);
        }

        private void yg9(object sender, EventArgs e) {
            IgV(N3a().ayPO);
        }

        private void IgH(object sender, EventArgs e) {
            IgV(N3a().PyP4);
        }

        private void SgF(object sender, EventArgs e) {
            IgV(N3a().yyPR);
        }

        private void IgV(InteractionState state) {
            // Only an exact runtime type match counts as "same mode"; a subclass or base-class
            // state falls through and is entered fresh.
            if (Editor.cMjt().GetType() == state.GetType()) {
                XSA.tSH target = state as XSA.tSH;
                // A state that is not an XSA.tSH matches on type alone; one that is must also
                // agree on EyqA(), so switching between two targets of the same kind enters the
                // new state instead of refreshing.
                if ((target == null) || (((XSA.tSH) Editor.cMjt()).EyqA() == target.EyqA())) {
                    // The requested mode is already active, so it is refreshed in place and no new
                    // state is pushed.
                    Editor.qMnf();
                    return;
                }
            }
            Editor.bMnV(state, true, true);
        }

        /// <summary>
        /// Fills the command lists that ggf() turns into menus, so it must run before ggf(). Group,
        /// Ungroup and the four ordering commands appear in more than one list, and each list gets
        /// its own reference to them.
        /// </summary>
        public void mg2() {
            this.I1i = new List<fxTB>();
            this.I1i.Add(Client.DCA6().BringToFront);
            this.I1i.Add(Client.DCA6().SendToBack);
            this.I1i.Add(Client.DCA6().BringForward);
            this.I1i.Add(Client.DCA6().SendBackward);
            this.I1g = new List<fxTB>();
            this.I1g.Add(Client.DCA6().Group);
            this.I1g.Add(Client.DCA6().Ungroup);
            this.w1a = new List<fxTB>();
            this.w1a.Add(Client.DCA6().Group);
            this.w1a.Add(Client.DCA6().Ungroup);
            // uxCs.jxTz.XWNd is added between the command groups of w1a and a1P and marks a
            // divider between them.
            this.w1a.Add(uxCs.jxTz.XWNd);
            this.w1a.Add(Client.DCA6().BringToFront);
            this.w1a.Add(Client.DCA6().SendToBack);
            this.w1a.Add(Client.DCA6().BringForward);
            this.w1a.Add(Client.DCA6().SendBackward);
            this.w1a.Add(uxCs.jxTz.XWNd);
            this.w1a.Add(Client.DCA6().sWFH());
            this.w1a.Add(Client.DCA6().tWF2());
            this.w1a.Add(Client.DCA6().yWFe());
            this.w1a.Add(Client.DCA6().DWFS());
            this.w1a.Add(Client.DCA6().AlignWidgetsVertMiddle);
            this.w1a.Add(Client.DCA6().CWFr());
            this.w1a.Add(uxCs.jxTz.XWNd);
            this.w1a.Add(Client.DCA6().WWFL());
            this.w1a.Add(Client.DCA6().VWVt());
            this.w1a.Add(uxCs.jxTz.XWNd);
            this.w1a.Add(Client.DCA6().LockObjects);
            this.w1a.Add(Client.DCA6().UnlockObjects);
            this.a1P = new List<fxTB>();
            this.a1P.Add(Client.DCA6().sWFH());
            this.a1P.Add(Client.DCA6().tWF2());
            this.a1P.Add(Client.DCA6().yWFe());
            this.a1P.Add(uxCs.jxTz.XWNd);
            this.a1P.Add(Client.DCA6().DWFS());
            this.a1P.Add(Client.DCA6().AlignWidgetsVertMiddle);
            this.a1P.Add(Client.DCA6().CWFr());
            this.t1k = new List<fxTB>();
            this.t1k.Add(Client.DCA6().WWFL());
            this.t1k.Add(Client.DCA6().VWVt());
            this.D13 = new List<fxTB>();
            this.D13.Add(Client.DCA6().LockObjects);
            this.D13.Add(Client.DCA6().UnlockObjects);
        }

        private void ggf() {
            // In debug runs this adds five extra entries to y1G, S1E and U1I, once only: the check
            // on S1E stops them being added twice when this method is called again. The three
            // arrays grow in parallel, and U1I gets five default entries so its length still
            // matches the other two.
            if (a3j.f3C.RunDebug && !Wgh.zgc.zT4Q<string>(S1E, wxDc.FxDB.bJku(15586))) {
                y1G = Wgh.zgc.vTqL<string>(Wgh.zgc.vTql<string>(y1G, new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(16858)), hVv.VV2.DT1g(wxDc.FxDB.bJku(16922)), hVv.VV2.DT1g(wxDc.FxDB.bJku(16980)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17026)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17074)) }));
                S1E = Wgh.zgc.vTqL<string>(Wgh.zgc.vTql<string>(S1E, new string[] { wxDc.FxDB.bJku(15556), wxDc.FxDB.bJku(15586), wxDc.FxDB.bJku(16004), wxDc.FxDB.bJku(16062), wxDc.FxDB.bJku(16090) }));
                U1I = Wgh.zgc.vTqL<IImage>(Wgh.zgc.vTql<IImage>(U1I, new IImage[5]));
            }
            SxTg.ExTU orderMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17126)), this.I1i, 0);
            // pWoh(false) is applied to the submenus built as standalone sources, so they are not
            // shown as top-level menus, while the same objects stay reachable as children of
            // widgetMenu, A1B or toolMenu.
            orderMenu.pWoh(false);
            SxTg.ExTU alignMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17142)), this.a1P, 0);
            this.JCQv().AW7G(alignMenu);
            alignMenu.pWoh(false);
            SxTg.ExTU distributeMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17158)), this.t1k, 0);
            this.JCQv().AW7G(distributeMenu);
            distributeMenu.pWoh(false);
            SxTg.ExTU extraMenu = SxTg.ExTU.OW7z(hVv.VV2.DT1g(wxDc.FxDB.bJku(17184)), y1G, this.JCQv().pW7Z(), S1E, U1I, 0);
            this.JCQv().AW7G(extraMenu);
            extraMenu.pWoh(false);
            SxTg.ExTU optionsMenu = SxTg.ExTU.OW7z(hVv.VV2.DT1g(wxDc.FxDB.bJku(17204)), e1l, this.JCQv().pW7Z(), y1Z, u1C, 0);
            this.JCQv().AW7G(optionsMenu);
            // When annotations are turned off in the active configuration, the item is hidden but
            // not removed, so lookups by key still find it.
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations) {
                this.JCQv().RW7i(wxDc.FxDB.bJku(15812)).Visible = false;
            }
            optionsMenu.pWoh(false);
            SxTg.ExTU widgetMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(17234)), 5);
            widgetMenu.UWok(VxTl.wWoQ(this.I1g));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.UWok(VxTl.wWoQ(this.I1i));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(alignMenu);
            widgetMenu.mWoP(distributeMenu);
            widgetMenu.mWoP(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17254)), this.D13, 0));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.UWok(VxTl.wWoK(y1G, this.JCQv().pW7Z(), S1E, U1I));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15212)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17274)), null));
            widgetMenu.mWoP(new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15174)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17322)), null));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(new VxTl(Client.DCA6().RaisedEventsDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(17372)), null));
            this.JCQv().AW7G(widgetMenu);
            SxTg.ExTU itemMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(17460)), 0);
            itemMenu.aWoN(new VxTl[] { new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(16138)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17490)), null) });
            this.JCQv().AW7G(itemMenu);
            itemMenu.pWoh(false);
            // A1B is only registered with AW7I partway through. Everything added before the call
            // to Bg5 exists when it is registered, and the group, lock, align and distribute
            // entries are appended to it after that.
            this.A1B = new GxTp(wxDc.FxDB.bJku(17506));
            this.A1B.mWoP(VxTl.PW8R);
            this.A1B.mWoP(itemMenu);
            this.A1B.mWoP(VxTl.PW8R);
            this.A1B.UWok(VxTl.wWoK(X1b, this.JCQv().pW7Z(), E1D, N17));
            this.A1B.mWoP(optionsMenu);
            VxTl customItem = new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15464)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9());
            this.A1B.mWoP(customItem);
            this.A1B.mWoP(VxTl.PW8R);
            VxTl hiddenItem = new VxTl(Client.DCA6().Hidden, hVv.VV2.DT1g(wxDc.FxDB.bJku(17542)), null);
            this.A1B.mWoP(hiddenItem);
            this.A1B.mWoP(VxTl.PW8R);
            this.A1B.mWoP(orderMenu);
            this.A1B.mWoP(VxTl.PW8R);
            VxTl limboItem = new VxTl(Client.DCA6().LimboObjects, hVv.VV2.DT1g(wxDc.FxDB.bJku(17560)), null);
            this.A1B.mWoP(limboItem);
            this.A1B.mWoP(VxTl.PW8R);
            Bg5(this.A1B);
            this.A1B.mWoP(VxTl.PW8R);
            this.JCQv().AW7I(this.A1B);
            this.A1B.UWok(VxTl.wWoQ(this.I1g));
            this.A1B.mWoP(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17254)), this.D13, 0));
            SxTg.ExTU alignOptionMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17600)), this.a1P, 0);
            alignOptionMenu.VWoV(Client.DCA6().AlignWidgetsOption);
            this.A1B.mWoP(alignOptionMenu);
            SxTg.ExTU distributeOptionMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17614)), this.t1k, 0);
            distributeOptionMenu.VWoV(Client.DCA6().DistributeWidgetsOption);
            this.A1B.mWoP(distributeOptionMenu);
            this.A1B.mWoP(VxTl.PW8R);
            this.A1B.UWok(VxTl.wWoK(y1G, this.JCQv().pW7Z(), S1E, U1I));
            this.A1B.mWoP(VxTl.PW8R);
            GxTp toolMenu = GxTp.HW7r(wxDc.FxDB.bJku(17638), f1o, this.JCQv().pW7Z(), N18, m1d);
            this.JCQv().AW7I(toolMenu);
            // Inserts the shared optionsMenu at index 1 of the tool menu, so one instance appears
            // both here and in A1B.
            toolMenu.CWo3(1, optionsMenu);
            toolMenu.mWoP(VxTl.PW8R);
            toolMenu.mWoP(Client.DCA6().UW5N());
            jgc();
            // ItemType flags restrict where each menu is offered: itemMenu only for non-tree
            // items, while the others also allow single and multiple selection.
            bgS(this.A1B.OWoi(wxDc.FxDB.bJku(15424)), ItemType.NonTree | ItemType.Multi | ItemType.Single);
            bgS(optionsMenu, ItemType.NonTree | ItemType.Multi | ItemType.Single);
            bgS(itemMenu, ItemType.NonTree);
        }

        /// <summary>
        /// Fills J19 by key and then appends a copy of every entry to the menu. Assigning a key
        /// again replaces its value, so calling this more than once adds no duplicates to J19. The
        /// order in the menu is whatever order J19.Values returns.
        /// </summary>
        private void Bg5(VxTl menu) {
            this.J19[wxDc.FxDB.bJku(17656)] = gM2.bM9.fyJN();
            this.J19[wxDc.FxDB.bJku(17722)] = gM2.bM9.AyJy();
            this.J19[wxDc.FxDB.bJku(16738)] = gM2.bM9.LyuZ;
            this.J19[wxDc.FxDB.bJku(16612)] = gM2.bM9.FyJv();
            this.J19[wxDc.FxDB.bJku(17778)] = gM2.bM9.qyJl();
            this.J19[wxDc.FxDB.bJku(16486)] = gM2.bM9.Myum;
            this.J19[wxDc.FxDB.bJku(17840)] = gM2.bM9.XyJp;
            this.J19[wxDc.FxDB.bJku(16288)] = gM2.bM9.jyJW();
            this.J19[wxDc.FxDB.bJku(16360)] = gM2.bM9.IyJ1();
            this.J19[wxDc.FxDB.bJku(17900)] = gM2.bM9.fyJP();
            this.J19[wxDc.FxDB.bJku(16554)] = gM2.bM9.NyJu();
            this.J19[wxDc.FxDB.bJku(17962)] = gM2.bM9.iyJH();
            this.J19[wxDc.FxDB.bJku(16672)] = gM2.bM9.fyul;
            this.J19[wxDc.FxDB.bJku(18026)] = gM2.bM9.hyuW;
            this.J19[wxDc.FxDB.bJku(16798)] = gM2.bM9.lyJO();
            this.J19[wxDc.FxDB.bJku(16166)] = gM2.bM9.fyJa();
            this.J19[wxDc.FxDB.bJku(18114)] = gM2.bM9.zyJ5();
            this.J19[wxDc.FxDB.bJku(18186)] = gM2.bM9.DyJt();
            this.J19[wxDc.FxDB.bJku(16224)] = gM2.bM9.CyJG();
            foreach (SxTg.ExTU item in this.J19.Values) {
                menu.UWok(item.UWoc());
            }
        }
    }
}
