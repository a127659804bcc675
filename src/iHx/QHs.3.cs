/*
 * Builds the editor's tool handlers and its command menus. Each tool handler either toggles the
 * editor's current interaction state or installs a new one. If the current state already matches
 * the requested one, the handler calls Editor.qMnf(). Otherwise it passes a state to Editor.bMnV.
 * mg2 fills the command lists, and ggf reads them to build submenus, so mg2 has to have run before
 * ggf. ggf registers the menus through JCQv(), and it puts several submenu objects under more than
 * one parent.
 */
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
        /// Choosing the same mode twice leads to qMnf instead of a second zSq. For example, if the
        /// current mode is "a", requesting "a" calls qMnf, while requesting "b" builds a new state
        /// with ly4a. A current state that is not a ySu.zSq makes the as-cast give null, which also
        /// builds a new state.
        /// </summary>
        private void BgC(string mode) {
            ySu.zSq current = Editor.cMjt() as ySu.zSq;
            if ((current != null) && (current.iy4k() == mode)) {
                Editor.qMnf();
            } else {
                Editor.bMnV(ySu.zSq.ly4a(Editor, mode), true, true);
            }
        }

        /// <summary>
        /// mgb and dgD differ only in the flag passed to FirstTool.zygp: true here and false in
        /// dgD.
        /// </summary>
        private void mgb(object sender, EventArgs e) {
            N3a().FirstTool.zygp(true);
        }

        private void dgD(object sender, EventArgs e) {
            N3a().FirstTool.zygp(false);
        }

        /// <summary>
        /// The one-line tool handlers all delegate to IgV, so they share its toggle rule.
        /// </summary>
        private void eg7(object sender, EventArgs e) {
            IgV(N3a().SecondTool);
        }

        private void Igo(object sender, EventArgs e) {
            // When the current state fails Pen, the handler only opens ryPm and returns
            // without refreshing the editor.
            if (!DiagramModeExtMethods.Pen(Editor.cMjt())) {
                N3a().ThirdTool.Tyxy(false, Editor);
                return;
            }
            // The explicit cast throws InvalidCastException if a state that passed Pen is not an
            // OSi.xSy.
            OSb.VSR result = ((OSi.xSy) Editor.cMjt()).JyxP();
            // The flag is read from result before qMnf runs. A null result counts as false, so
            // only a result whose yyRL is true leads to reopening ThirdTool.
            bool reopen = (result != null) && result.yyRL;
            Editor.qMnf();
            if (reopen) {
                N3a().ThirdTool.Tyxy(false, Editor);
            }
        }

        /// <summary>
        /// Unlike Igo, this handler always calls qMnf. When the current state fails Pen, it opens
        /// ThirdTool with true before that call.
        /// </summary>
        private void mg8(object sender, EventArgs e) {
            if (!DiagramModeExtMethods.Pen(Editor.cMjt())) {
                N3a().ThirdTool.Tyxy(true, Editor);
            }
            Editor.qMnf();
        }

        private void Cgd(object sender, EventArgs e) {
            IgV(N3a().RectangleTool);
        }

        private void yg9(object sender, EventArgs e) {
            IgV(N3a().EllipseTool);
        }

        private void IgH(object sender, EventArgs e) {
            IgV(N3a().EighthTool);
        }

        private void SgF(object sender, EventArgs e) {
            IgV(N3a().NinthTool);
        }

        /// <summary>
        /// The type check compares exact runtime types, so a subclass of the requested state's type
        /// does not count as a match. For XSA.tSH states, EyqA must match as well. Two tSH states
        /// with different EyqA values therefore install the new one, while a matching non-tSH type
        /// calls qMnf. The cast of the editor's state on the next line succeeds because its type
        /// equals state's type.
        /// </summary>
        private void IgV(InteractionState state) {
            if (Editor.cMjt().GetType() == state.GetType()) {
                XSA.tSH target = state as XSA.tSH;
                if ((target == null) || (((XSA.tSH) Editor.cMjt()).EyqA() == target.EyqA())) {
                    Editor.qMnf();
                    return;
                }
            }
            Editor.bMnV(state, true, true);
        }

        /// <summary>
        /// Each call replaces all six lists with new ones. Several command objects sit in more than
        /// one list; for example, Group is in both fourthEntries and secondEntries.
        /// </summary>
        public void mg2() {
            this.thirdEntries = new List<fxTB>();
            this.thirdEntries.Add(Client.DCA6().BringToFront);
            this.thirdEntries.Add(Client.DCA6().SendToBack);
            this.thirdEntries.Add(Client.DCA6().BringForward);
            this.thirdEntries.Add(Client.DCA6().SendBackward);
            this.fourthEntries = new List<fxTB>();
            this.fourthEntries.Add(Client.DCA6().Group);
            this.fourthEntries.Add(Client.DCA6().Ungroup);
            // secondEntries ends with 20 entries: 16 commands and four XWNd dividers between the
            // group, order, align, distribute and lock groups.
            this.secondEntries = new List<fxTB>();
            this.secondEntries.Add(Client.DCA6().Group);
            this.secondEntries.Add(Client.DCA6().Ungroup);
            // uxCs.jxTz.XWNd is added between the command groups of secondEntries and fifthEntries and marks a
            // divider between them.
            this.secondEntries.Add(uxCs.jxTz.XWNd);
            this.secondEntries.Add(Client.DCA6().BringToFront);
            this.secondEntries.Add(Client.DCA6().SendToBack);
            this.secondEntries.Add(Client.DCA6().BringForward);
            this.secondEntries.Add(Client.DCA6().SendBackward);
            this.secondEntries.Add(uxCs.jxTz.XWNd);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsLeft);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsCenter);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsRight);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsTop);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsVertMiddle);
            this.secondEntries.Add(Client.DCA6().AlignWidgetsBottom);
            this.secondEntries.Add(uxCs.jxTz.XWNd);
            this.secondEntries.Add(Client.DCA6().DistributeWidgetsHorizontally);
            this.secondEntries.Add(Client.DCA6().DistributeWidgetsVertically);
            this.secondEntries.Add(uxCs.jxTz.XWNd);
            this.secondEntries.Add(Client.DCA6().LockObjects);
            this.secondEntries.Add(Client.DCA6().UnlockObjects);
            // fifthEntries holds seven entries: three horizontal align commands, a divider, then
            // three vertical ones.
            this.fifthEntries = new List<fxTB>();
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsLeft);
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsCenter);
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsRight);
            this.fifthEntries.Add(uxCs.jxTz.XWNd);
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsTop);
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsVertMiddle);
            this.fifthEntries.Add(Client.DCA6().AlignWidgetsBottom);
            this.sixthEntries = new List<fxTB>();
            this.sixthEntries.Add(Client.DCA6().DistributeWidgetsHorizontally);
            this.sixthEntries.Add(Client.DCA6().DistributeWidgetsVertically);
            this.seventhEntries = new List<fxTB>();
            this.seventhEntries.Add(Client.DCA6().LockObjects);
            this.seventhEntries.Add(Client.DCA6().UnlockObjects);
        }

        private void ggf() {
            // In debug runs this adds five extra entries to secondNames, secondLabels and secondItems, once only: the check
            // on secondLabels stops them being added twice when this method is called again. The three
            // arrays grow in parallel, and secondItems gets five default entries so its length still
            // matches the other two.
            if (a3j.f3C.RunDebug && !Wgh.zgc.zT4Q<string>(secondLabels, wxDc.FxDB.bJku(15586))) {
                secondNames = Wgh.zgc.vTqL<string>(Wgh.zgc.vTql<string>(secondNames, new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(16858)), hVv.VV2.DT1g(wxDc.FxDB.bJku(16922)), hVv.VV2.DT1g(wxDc.FxDB.bJku(16980)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17026)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17074)) }));
                secondLabels = Wgh.zgc.vTqL<string>(Wgh.zgc.vTql<string>(secondLabels, new string[] { wxDc.FxDB.bJku(15556), wxDc.FxDB.bJku(15586), wxDc.FxDB.bJku(16004), wxDc.FxDB.bJku(16062), wxDc.FxDB.bJku(16090) }));
                secondItems = Wgh.zgc.vTqL<IImage>(Wgh.zgc.vTql<IImage>(secondItems, new IImage[5]));
            }
            // orderMenu is never passed to AW7G, unlike the align and distribute menus. It reaches
            // the UI only as a child of currentEntry.
            SxTg.ExTU orderMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17126)), this.thirdEntries, 0);
            // pWoh(false) is applied to the submenus built as standalone sources, so they are not
            // shown as top-level menus, while the same objects stay reachable as children of
            // widgetMenu, currentEntry or toolMenu.
            orderMenu.pWoh(false);
            SxTg.ExTU alignMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17142)), this.fifthEntries, 0);
            this.JCQv().AW7G(alignMenu);
            alignMenu.pWoh(false);
            SxTg.ExTU distributeMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17158)), this.sixthEntries, 0);
            this.JCQv().AW7G(distributeMenu);
            distributeMenu.pWoh(false);
            // OW7z reads secondNames, secondLabels and secondItems at this point. The debug
            // extension above reassigns those arrays, so it has to come first for its entries to
            // appear here.
            SxTg.ExTU extraMenu = SxTg.ExTU.OW7z(hVv.VV2.DT1g(wxDc.FxDB.bJku(17184)), secondNames, this.JCQv().pW7Z(), secondLabels, secondItems, 0);
            this.JCQv().AW7G(extraMenu);
            extraMenu.pWoh(false);
            SxTg.ExTU optionsMenu = SxTg.ExTU.OW7z(hVv.VV2.DT1g(wxDc.FxDB.bJku(17204)), thirdNames, this.JCQv().pW7Z(), thirdLabels, thirdItems, 0);
            this.JCQv().AW7G(optionsMenu);
            // This lookup runs only when annotations are disallowed. The entry's Visible flag is
            // never set back to true in this method.
            if (!Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations) {
                this.JCQv().RW7i(wxDc.FxDB.bJku(15812)).Visible = false;
            }
            optionsMenu.pWoh(false);
            // widgetMenu is registered with AW7G, but pWoh(false) is not applied to it, unlike the
            // standalone submenus. Its layout is group commands, order commands, the align,
            // distribute and lock submenus, the secondNames entries and then single items, with
            // PW8R dividers between them.
            SxTg.ExTU widgetMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(17234)), 5);
            widgetMenu.UWok(VxTl.wWoQ(this.fourthEntries));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.UWok(VxTl.wWoQ(this.thirdEntries));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(alignMenu);
            widgetMenu.mWoP(distributeMenu);
            // A new lock submenu is built here from seventhEntries. currentEntry builds another
            // from the same list later, so these two are separate objects rather than one shared
            // instance.
            widgetMenu.mWoP(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17254)), this.seventhEntries, 0));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.UWok(VxTl.wWoK(secondNames, this.JCQv().pW7Z(), secondLabels, secondItems));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15212)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17274)), null));
            widgetMenu.mWoP(new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15174)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17322)), null));
            widgetMenu.mWoP(VxTl.PW8R);
            widgetMenu.mWoP(new VxTl(Client.DCA6().RaisedEventsDialog, hVv.VV2.DT1g(wxDc.FxDB.bJku(17372)), null));
            this.JCQv().AW7G(widgetMenu);
            // itemMenu holds a single item, and it is reached as a child of currentEntry.
            SxTg.ExTU itemMenu = new SxTg.ExTU(hVv.VV2.DT1g(wxDc.FxDB.bJku(17460)), 0);
            itemMenu.aWoN(new VxTl[] { new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(16138)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17490)), null) });
            this.JCQv().AW7G(itemMenu);
            itemMenu.pWoh(false);
            // currentEntry is only registered with AW7I partway through. Everything added before the call
            // to Bg5 exists when it is registered, and the group, lock, align and distribute
            // entries are appended to it after that.
            this.currentEntry = new GxTp(wxDc.FxDB.bJku(17506));
            this.currentEntry.mWoP(VxTl.PW8R);
            this.currentEntry.mWoP(itemMenu);
            this.currentEntry.mWoP(VxTl.PW8R);
            this.currentEntry.UWok(VxTl.wWoK(fourthNames, this.JCQv().pW7Z(), fourthLabels, fourthItems));
            this.currentEntry.mWoP(optionsMenu);
            // customItem is the only item in this method whose third argument is a value from
            // uvO.Hv0.SvH9() rather than null.
            VxTl customItem = new VxTl(this.JCQv().YW7K(wxDc.FxDB.bJku(15464)), hVv.VV2.DT1g(wxDc.FxDB.bJku(17524)), uvO.Hv0.SvH9());
            this.currentEntry.mWoP(customItem);
            this.currentEntry.mWoP(VxTl.PW8R);
            VxTl hiddenItem = new VxTl(Client.DCA6().Hidden, hVv.VV2.DT1g(wxDc.FxDB.bJku(17542)), null);
            this.currentEntry.mWoP(hiddenItem);
            this.currentEntry.mWoP(VxTl.PW8R);
            this.currentEntry.mWoP(orderMenu);
            this.currentEntry.mWoP(VxTl.PW8R);
            VxTl limboItem = new VxTl(Client.DCA6().LimboObjects, hVv.VV2.DT1g(wxDc.FxDB.bJku(17560)), null);
            this.currentEntry.mWoP(limboItem);
            this.currentEntry.mWoP(VxTl.PW8R);
            Bg5(this.currentEntry);
            this.currentEntry.mWoP(VxTl.PW8R);
            this.JCQv().AW7I(this.currentEntry);
            this.currentEntry.UWok(VxTl.wWoQ(this.fourthEntries));
            this.currentEntry.mWoP(SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17254)), this.seventhEntries, 0));
            // alignOptionMenu is built from the same fifthEntries as alignMenu but is a separate
            // object. Only this one gets AlignWidgetsOption through VWoV, and the distribute pair
            // below follows the same pattern.
            SxTg.ExTU alignOptionMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17600)), this.fifthEntries, 0);
            alignOptionMenu.VWoV(Client.DCA6().AlignWidgetsOption);
            this.currentEntry.mWoP(alignOptionMenu);
            SxTg.ExTU distributeOptionMenu = SxTg.ExTU.WWow(hVv.VV2.DT1g(wxDc.FxDB.bJku(17614)), this.sixthEntries, 0);
            distributeOptionMenu.VWoV(Client.DCA6().DistributeWidgetsOption);
            this.currentEntry.mWoP(distributeOptionMenu);
            this.currentEntry.mWoP(VxTl.PW8R);
            this.currentEntry.UWok(VxTl.wWoK(secondNames, this.JCQv().pW7Z(), secondLabels, secondItems));
            this.currentEntry.mWoP(VxTl.PW8R);
            // toolMenu is built from the fifth name, label and item arrays and is registered with
            // AW7I, like currentEntry.
            GxTp toolMenu = GxTp.HW7r(wxDc.FxDB.bJku(17638), fifthNames, this.JCQv().pW7Z(), fifthLabels, fifthItems);
            this.JCQv().AW7I(toolMenu);
            // Inserts the shared optionsMenu at index 1 of the tool menu, so one instance appears
            // both here and in currentEntry.
            toolMenu.CWo3(1, optionsMenu);
            toolMenu.mWoP(VxTl.PW8R);
            toolMenu.mWoP(Client.DCA6().UW5N());
            // jgc and the bgS calls run only after every menu has been built and registered. bgS
            // on currentEntry looks up a child through OWoi by key, so that child must already
            // have been added above.
            jgc();
            bgS(this.currentEntry.OWoi(wxDc.FxDB.bJku(15424)), ItemType.NonTree | ItemType.Multi | ItemType.Single);
            bgS(optionsMenu, ItemType.NonTree | ItemType.Multi | ItemType.Single);
            // itemMenu gets only the NonTree flag, while the other two bgS calls combine NonTree,
            // Multi and Single.
            bgS(itemMenu, ItemType.NonTree);
        }

        /// <summary>
        /// Fills entriesByKey by key and then appends a copy of every entry to the menu. Assigning a key
        /// again replaces its value, so calling this more than once adds no duplicates to entriesByKey. The
        /// order in the menu is whatever order entriesByKey.Values returns.
        /// </summary>
        private void Bg5(VxTl menu) {
            // Nineteen keys are written here, taken from gM2.bM9 partly by method call and partly
            // by member access. The method calls run again on every call to Bg5.
            this.entriesByKey[wxDc.FxDB.bJku(17656)] = gM2.bM9.fyJN();
            this.entriesByKey[wxDc.FxDB.bJku(17722)] = gM2.bM9.AyJy();
            this.entriesByKey[wxDc.FxDB.bJku(16738)] = gM2.bM9.LyuZ;
            this.entriesByKey[wxDc.FxDB.bJku(16612)] = gM2.bM9.FyJv();
            this.entriesByKey[wxDc.FxDB.bJku(17778)] = gM2.bM9.qyJl();
            this.entriesByKey[wxDc.FxDB.bJku(16486)] = gM2.bM9.Myum;
            this.entriesByKey[wxDc.FxDB.bJku(17840)] = gM2.bM9.XyJp;
            this.entriesByKey[wxDc.FxDB.bJku(16288)] = gM2.bM9.jyJW();
            this.entriesByKey[wxDc.FxDB.bJku(16360)] = gM2.bM9.IyJ1();
            this.entriesByKey[wxDc.FxDB.bJku(17900)] = gM2.bM9.fyJP();
            this.entriesByKey[wxDc.FxDB.bJku(16554)] = gM2.bM9.NyJu();
            this.entriesByKey[wxDc.FxDB.bJku(17962)] = gM2.bM9.TableMenuCommand;
            this.entriesByKey[wxDc.FxDB.bJku(16672)] = gM2.bM9.fyul;
            this.entriesByKey[wxDc.FxDB.bJku(18026)] = gM2.bM9.hyuW;
            this.entriesByKey[wxDc.FxDB.bJku(16798)] = gM2.bM9.lyJO();
            this.entriesByKey[wxDc.FxDB.bJku(16166)] = gM2.bM9.fyJa();
            this.entriesByKey[wxDc.FxDB.bJku(18114)] = gM2.bM9.TreeNodeMenuCommand;
            this.entriesByKey[wxDc.FxDB.bJku(18186)] = gM2.bM9.DyJt();
            this.entriesByKey[wxDc.FxDB.bJku(16224)] = gM2.bM9.CyJG();
            foreach (SxTg.ExTU item in this.entriesByKey.Values) {
                menu.UWok(item.UWoc());
            }
        }
    }
}
