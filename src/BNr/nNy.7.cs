/*
 * Keeps the editor's menu and context-menu commands enabled or disabled, shown or hidden, and
 * labelled to match the current selection, and holds the event handlers that pass those commands
 * on to Editor. D5h does the refresh work. s5K first makes an object current in K4n and then runs
 * N5L, D5h and rSa in that order. The group, ungroup, lock and unlock handlers call D5h after
 * their editor action so the menus reflect the new state. Two popup menus are built on their first
 * request and cached in L4E and t4e.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace BNr{
    public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe{

        /// <summary>
        /// When Editor.SGNW() is false, D5Q runs and nothing below executes. Otherwise i5U returns
        /// the selected count and fills alignableCount, and most later states depend on those
        /// counts and on the first selected item. For example, with three alignable items and
        /// firstChecked true, both the align and distribute commands are enabled; with two, only
        /// the align commands are.
        /// </summary>
        private void D5h(){
            if (!Editor.SGNW()){
                D5Q();
                return;
            }

            int alignableCount;
            int selectedCount = i5U(out alignableCount);
            IEnumerable<FRF.sR1> selection = Editor.Selection;
            CJv(selectedCount > 0 || Editor.kGDl());
            LJX(true);
            zJB(selectedCount > 0 || Editor.MGDR());
            DJb(true);
            Editor.eGVw();

            // First is called only when F2en is true for the selection; otherwise firstSelected
            // stays null.
            FRF.sR1 firstSelected = FHt.jHD.F2en<FRF.sR1>(selection) ? FHt.jHD.First<FRF.sR1>(selection) : null;
            // The comparison with true turns the null-propagated result into false, so an empty
            // selection disables every command that needs firstChecked.
            bool firstChecked = firstSelected?.dgOK() == true;
            bool firstHasOwner = firstSelected?.LgOS() != null;

            EFY6().bcUK(fraD.xraI.qESJ(15248)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15294)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15424)).fchP(true);

            // TJH decides whether the size item is visible and picks which of two localized
            // strings becomes its text. The item is enabled whenever F2en is true for the
            // selection.
            bool sizeVisible = TJH();
            urkG.hrkq sizeItem = F4I.DcQm(fraD.xraI.qESJ(15464));
            EFY6().bcUK(fraD.xraI.qESJ(15464)).fchP(FHt.jHD.F2en<FRF.sR1>(selection));
            EFY6().bcUK(fraD.xraI.qESJ(15464)).Visible = TJH();
            sizeItem.Visible = sizeVisible;
            sizeItem.Text = sizeVisible ? DfF.nf1.i2JE(fraD.xraI.qESJ(19034)) : DfF.nf1.i2JE(fraD.xraI.qESJ(17524));
            // The limbo-objects command is enabled from Capabilities, but its menu entry's
            // visibility follows sizeVisible.
            Client.KF3R().LimboObjects.fchP(Jrkg.lrkS.Limbo(Capabilities));
            F4I.DcQm(Client.KF3R().LimboObjects.Name).Visible = sizeVisible;

            bool canHide = Jrkg.lrkS.Visible(Capabilities);
            Client.KF3R().Hidden.fchP(canHide);
            // The Hidden item's text changes only when canHide is true, so otherwise it keeps
            // whatever text it had before.
            if (canHide){
                urkG.hrkq hiddenItem = F4I.DcQm(Client.KF3R().Hidden.Name);
                hiddenItem.Text = FHt.jHD.b2eI<FRF.sR1>(selection, nNy.co.cob.cou) ? DfF.nf1.i2JE(fraD.xraI.qESJ(19108)) : DfF.nf1.i2JE(fraD.xraI.qESJ(19082));
            }

            EFY6().bcUK(fraD.xraI.qESJ(15350)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15720)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15756)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15784)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15812)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15850)).fchP(true);
            EFY6().bcUK(fraD.xraI.qESJ(15894)).fchP(true);

            // Group is enabled and shown purely on firstChecked, while Ungroup depends only on
            // Editor.OGCM().
            bool canUngroup = Editor.OGCM();
            Client.KF3R().Group.fchP(firstChecked);
            Client.KF3R().Ungroup.fchP(canUngroup);
            F4I.zcQ9(Client.KF3R().Group).Visible = firstChecked;
            F4I.zcQ9(Client.KF3R().Ungroup).Visible = canUngroup;
            F4I.zcQ9(Client.KF3R().AlignWidgetsOption).Visible = alignableCount > 1 && firstChecked;
            F4I.zcQ9(Client.KF3R().DistributeWidgetsOption).Visible = alignableCount > 2 && firstChecked;
            // The four z-order commands need at least one selected object and a checked first
            // item.
            Client.KF3R().BringToFront.fchP(selectedCount > 0 && firstChecked);
            Client.KF3R().SendToBack.fchP(selectedCount > 0 && firstChecked);
            Client.KF3R().BringForward.fchP(selectedCount > 0 && firstChecked);
            Client.KF3R().SendBackward.fchP(selectedCount > 0 && firstChecked);
            Client.KF3R().AlignWidgetsOption.fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().hcfB().fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().Hcf0().fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().Jcft().fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().QcTj().fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().AlignWidgetsVertMiddle.fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().KcTg().fchP(alignableCount > 1 && firstChecked);
            Client.KF3R().DistributeWidgetsOption.fchP(alignableCount > 2 && firstChecked);
            Client.KF3R().IcTI().fchP(alignableCount > 2 && firstChecked);
            Client.KF3R().wcT1().fchP(alignableCount > 2 && firstChecked);

            // This entry is enabled only when exactly one object is selected.
            EFY6().bcUK(fraD.xraI.qESJ(15586)).fchP(FHt.jHD.Count((object)selection) == 1);
            EFY6().bcUK(fraD.xraI.qESJ(15556)).fchP(selectedCount > 0);
            EFY6().bcUK(fraD.xraI.qESJ(16004)).fchP(selectedCount > 0);
            EFY6().bcUK(fraD.xraI.qESJ(16062)).fchP(selectedCount > 1);
            EFY6().bcUK(fraD.xraI.qESJ(16090)).fchP(selectedCount > 1);
            EFY6().bcUK(fraD.xraI.qESJ(15620)).fchP(selectedCount > 0 && firstChecked);
            EFY6().bcUK(fraD.xraI.qESJ(15648)).fchP(selectedCount > 0 && firstChecked);
            // Same condition as the two entries above, plus the first selected item must return
            // null from LgOS.
            EFY6().bcUK(fraD.xraI.qESJ(15688)).fchP(selectedCount > 0 && firstChecked && !firstHasOwner);
            EFY6().bcUK(fraD.xraI.qESJ(16026)).fchP(true);

            // Lock stays enabled unless every object is already locked, and Unlock unless none
            // are. Both also require firstChecked.
            Client.KF3R().LockObjects.fchP(firstChecked && !CRj.LogicExtensions.AllLocked(selection, true));
            Client.KF3R().UnlockObjects.fchP(firstChecked && !CRj.LogicExtensions.NoneLocked(selection, true));
            Client.KF3R().InsertLink.fchP(false);
            Client.KF3R().GcaP().fchP(FHt.jHD.b2eI<FRF.sR1>(selection, nNy.co.cob.cov));
            Client.KF3R().icaM().fchP(FHt.jHD.b2eI<FRF.sR1>(selection, nNy.co.cob.cox));
            Client.KF3R().Hcah().fchP(FHt.jHD.b2eI<FRF.sR1>(selection, nNy.co.cob.coy));
            Client.KF3R().VectorEditMode.fchP(FHt.jHD.F2en<Quaratia.DocumentModel.Objects.VectorShape>(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.VectorShape>(selection)));
        }

        /// <summary>
        /// s5K runs first so K4n holds the clicked object. The menu name is then chosen by whether
        /// K4n is non-null, so a null DiagramObject opens the other menu. The menu is shown at the
        /// event's location.
        /// </summary>
        private void T5o(object sender, q0u.k06 e){
            s5K(e.DiagramObject, false);
            string menuName = K4n != null ? fraD.xraI.qESJ(17506) : fraD.xraI.qESJ(17638);
            Client.ShowContextMenu(EFY6().WcUs(menuName), e.Location);
        }

        /// <summary>
        /// K4n is assigned before N5L and D5h run, so both see the new object, and flag is passed
        /// on to rSa.
        /// </summary>
        public void s5K(FRF.sR1 diagramObject, bool flag=false){
            K4n = diagramObject;
            N5L();
            D5h();
            rSa(flag);
        }

        private void U5f(object sender, EventArgs e){ C5T(); }

        /// <summary>
        /// The zoom factor is scaled to a percentage and rounded half away from zero, e.g. 1.255
        /// becomes 125.5 and then 126. The text is compared first, so Info.Value is written only
        /// when it actually changes.
        /// </summary>
        private void C5T(){
            int zoomPercent = (int)global::MathUtilities.MathExtensions.Round(Editor.xGCy() * 100d, 0, MidpointRounding.AwayFromZero);
            string text = DfF.nf1.K2JI(fraD.xraI.qESJ(19132), new object[]{ zoomPercent });
            if (text.Equals(uJd().Info.Value)){
               return;
            }
            uJd().Info.Value = text;
        }

        /// <summary>
        /// The z-order handlers do not call D5h afterwards, unlike the group and lock handlers
        /// below.
        /// </summary>
        private void S5Z(object sender, EventArgs e){ Editor.BGvn(Quaratia.DocumentModel.Edit.ZOrderEditAction.BringToFront); }


        private void U5P(object sender, EventArgs e){ Editor.BGvn(Quaratia.DocumentModel.Edit.ZOrderEditAction.SendToBack);  }


        private void k5W(object sender, EventArgs e){ Editor.BGvn(Quaratia.DocumentModel.Edit.ZOrderEditAction.BringForward);  }

        private void w5w(object sender, EventArgs e){ Editor.BGvn(Quaratia.DocumentModel.Edit.ZOrderEditAction.SendBackward); }
        /// <summary>
        /// D5h runs after the editor action so the menu states reflect the new grouping.
        /// </summary>
        private void B5M(object sender, EventArgs e){ Editor.Group(); D5h(); }
        private void s5a(object sender, EventArgs e){ Editor.hGph(); D5h(); }

        private void L5H(object sender, EventArgs e){ Editor.LockObjects(); D5h(); }

        private void c5V(object sender, EventArgs e){ Editor.UnlockObjects(); D5h(); }

        private void D5D(object sender, EventArgs e){ Editor.SelectSimilar(); }

        /// <summary>
        /// sender must be a Wrhg.urhS whose Value is a Guid, or the casts throw. The object found
        /// by pgnS is wrapped in a list; when F2en is true for the list, the editor switches to its
        /// common diagram and layer before TGvF is called.
        /// </summary>
        private void C5p(object sender, EventArgs e){
        Guid objectId = (Guid)((Wrhg.urhS)sender).Value;
        var objects = new List<FRF.sR1>();
        objects.Add(Editor.Diagram.DiagramObjects.pgnS(objectId, true, true, false));
        if (FHt.jHD.F2en<FRF.sR1>(objects)) {
        Quaratia.DocumentModel.Objects.Layer layer = CRj.LogicExtensions.CommonLayer(objects);
        Editor.jGXQ(CRj.LogicExtensions.CommonDiagram(objects), layer);
        }
        Editor.TGvF(objects, false, false);
        }

        private void q5v(object sender, EventArgs e){ Editor.RGpU(); }

        private void o5X(object sender, EventArgs e){ Editor.CombineToImage(true); }

        private void z5B(object sender, EventArgs e){ Editor.CombineToImage(false); }

        private void j5b(object sender, EventArgs e){ Editor.YGpQ(); }

        private void b5N(object sender, EventArgs e){ ETY.XTi.Y7Mr(Client, Client.bF35().StyleSheet.qF5o(null)); }

        private void g50(object sender, EventArgs e){ Editor.CreateMaster(); }

        private void w5C(object sender, EventArgs e){ Editor.CreateDynamicPanel(); }


        private void c58(object sender, EventArgs e){ Editor.CreateRepeater(false); }

        /// <summary>
        /// The popup is created on the first click and reused afterwards. It opens at the position
        /// returned by the sender's kcoq.
        /// </summary>
        private void w5t(object sender, EventArgs e){
        if(L4E == null)
        L4E=Vrk8.mrka.BcQY(fraD.xraI.qESJ(19144), g45, 0);
        Client.ShowContextMenu(L4E, ((qrk7.Erk5)sender).kcoq());
        }


        /// <summary>
        /// Same lazy-create-and-cache pattern as w5t, using t4e and i4y.
        /// </summary>
        private void s5z(object sender, EventArgs e){
        if (t4e == null)
        t4e=Vrk8.mrka.BcQY(fraD.xraI.qESJ(19164), i4y, 0);
        Client.ShowContextMenu(t4e, ((qrk7.Erk5)sender).kcoq());
        }
        /// <summary>
        /// The alignment handlers act only when more than one object is selected. The first
        /// argument carries the Top/Middle value and the second the Left/Middle/Right value, with
        /// None leaving the other axis alone.
        /// </summary>
        private void ryr(object sender, EventArgs e){ if (Editor.Selection.Count > 1){ Editor.tGvI(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.Left); } }

        private void vyj(object sender, EventArgs e){ if (Editor.Selection.Count > 1){ Editor.tGvI(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.@Middle); } }

        private void oy7(object sender, EventArgs e){ if (Editor.Selection.Count > 1){ Editor.tGvI(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.Right); } }

        private void xyG(object sender, EventArgs e){ if (Editor.Selection.Count > 1){ Editor.tGvI(Quaratia.Platform.Alignment.Top, Quaratia.Platform.Alignment.None); } }

        private void byO(object sender, EventArgs e){ if (Editor.Selection.Count > 1){ Editor.tGvI(Quaratia.Platform.Alignment.@Middle, Quaratia.Platform.Alignment.None); } }

        }
    }
