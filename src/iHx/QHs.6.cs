/*
 * Keeps the diagram editing commands and their menu entries in step with the editor's current
 * selection, and holds the event handlers that run those commands. APo is the central refresh: it
 * takes selection counts, the first selected object and capability checks, and turns them into
 * enabled and visible flags on each command. TPd stores the clicked object in attachedModel,
 * refreshes the command combo, reruns APo and then calls mge, and the context menu handler LP8
 * goes through TPd before it shows a menu. Most handlers forward to a single Editor call, while
 * group, ungroup, lock and unlock also rerun APo so the flags match the new state.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace iHx
{
    public partial class QHs
    {
        private void APo() {
            // When this check fails, HideAllCommands handles the state and none of the command flags below are
            // touched.
            if (!Editor.IsEditable())
            {
                HideAllCommands();
                return;
            }

            // CountSelection returns n and fills m through its out parameter. n gates the general
            // selection commands (n > 0, n > 1), while m gates alignment (m > 1) and distribution
            // (m > 2), so aligning needs at least two items and distributing at least three.
            int m;
            int n = CountSelection(out m);
            IEnumerable<YJv.oJ2> selection = Editor.Selection;

            bool b;

            // Any positive n sets the flag without asking the editor; MMSU is consulted only when
            // n is 0. The block at 41 follows the same pattern with CMSY.
            if (n > 0)
            {
                b = true;
            }
            else
            {
                b = Editor.MMSU();
            }

            l3U(b);

            e3Y(true);

            bool diagramSelected;
            if (n > 0)
            {
                diagramSelected = true;
            }
            else
            {
                diagramSelected = Editor.CMSY();
            }

            H36(diagramSelected);

            E3r(true);

            Editor.GMSa();

            // firstSelected is null when the selection is empty, and editable also needs Q0Tn to
            // be true, so an empty selection switches off group, z-order, align, distribute and
            // lock together.
            YJv.oJ2 firstSelected = Wgh.zgc.PTqx(selection) ? Wgh.zgc.First(selection) : null;

            bool editable = firstSelected != null && firstSelected.Q0Tn();

            // hasSpecValue is true when the first selected object yields a v0TC value, and it
            // disables the command at 136 even when that object is editable.
            zYA.yYH spec = firstSelected == null ? null : firstSelected.v0TC();
            bool hasSpecValue = spec != null;

            JCQv().YW7K(wxDc.FxDB.bJku(15248)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15294)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15424)).eWdI(true);

            // U3c sets both the visibility of the entry and which of two resource captions it
            // shows.
            bool limboVisible = U3c();

            mxTP.VxTl limboMenuItem = currentEntry.OWoi(wxDc.FxDB.bJku(15464));
            JCQv().YW7K(wxDc.FxDB.bJku(15464)).eWdI(Wgh.zgc.PTqx(selection));
            JCQv().YW7K(wxDc.FxDB.bJku(15464)).Visible = U3c();
            limboMenuItem.Visible = limboVisible;
            limboMenuItem.Text = limboVisible
                ? hVv.VV2.DT1g(wxDc.FxDB.bJku(19034))
                : hVv.VV2.DT1g(wxDc.FxDB.bJku(17524));

            // The LimboObjects command is enabled from the Limbo capability, but its menu entry is
            // shown or hidden by limboVisible, so the two can disagree.
            Client.DCA6().LimboObjects.eWdI(Quaratia.Platform.Controls.CapabilitiesHelper.Limbo(Capabilities));
            currentEntry.OWoi(Client.DCA6().LimboObjects.Name).Visible = limboVisible;

            bool hiddenVisible = Quaratia.Platform.Controls.CapabilitiesHelper.Visible(Capabilities);

            Client.DCA6().Hidden.eWdI(hiddenVisible);

            // The caption is only rewritten when the Visible capability holds. It is picked by
            // running the ck.cok hidden-object test over the selection through WTqi.
            if (hiddenVisible)
            {
                mxTP.VxTl hiddenMenuItem = currentEntry.OWoi(Client.DCA6().Hidden.Name);
                hiddenMenuItem.Text = Wgh.zgc.WTqi(selection, ck.cnw.cok)
                    ? hVv.VV2.DT1g(wxDc.FxDB.bJku(19108))
                    : hVv.VV2.DT1g(wxDc.FxDB.bJku(19082));
            }

            JCQv().YW7K(wxDc.FxDB.bJku(15350)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15720)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15756)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15784)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15812)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15850)).eWdI(true);
            JCQv().YW7K(wxDc.FxDB.bJku(15894)).eWdI(true);

            // Ungroup availability comes only from the editor's kMjP and does not depend on
            // editable, unlike Group.
            bool ungroup = Editor.kMjP();

            Client.DCA6().Group.eWdI(editable);
            Client.DCA6().Ungroup.eWdI(ungroup);

            currentEntry.vWoa(Client.DCA6().Group).Visible = editable;
            currentEntry.vWoa(Client.DCA6().Ungroup).Visible = ungroup;
            // These menu entries are shown under the same conditions that enable their commands
            // below, so an entry is never visible while its command is disabled.
            currentEntry.vWoa(Client.DCA6().AlignWidgetsOption).Visible = m > 1 && editable;
            currentEntry.vWoa(Client.DCA6().DistributeWidgetsOption).Visible = m > 2 && editable;

            Client.DCA6().BringToFront.eWdI(n > 0 && editable);
            Client.DCA6().SendToBack.eWdI(n > 0 && editable);
            Client.DCA6().BringForward.eWdI(n > 0 && editable);
            Client.DCA6().SendBackward.eWdI(n > 0 && editable);

            Client.DCA6().AlignWidgetsOption.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsLeft.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsCenter.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsRight.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsTop.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsVertMiddle.eWdI(m > 1 && editable);
            Client.DCA6().AlignWidgetsBottom.eWdI(m > 1 && editable);

            Client.DCA6().DistributeWidgetsOption.eWdI(m > 2 && editable);
            Client.DCA6().DistributeWidgetsHorizontally.eWdI(m > 2 && editable);
            Client.DCA6().DistributeWidgetsVertically.eWdI(m > 2 && editable);

            // This counts Editor.Selection directly rather than using n, and it enables the
            // command only when exactly one item is selected.
            JCQv().YW7K(wxDc.FxDB.bJku(15586)).eWdI(Wgh.zgc.Count(selection) == 1);

            JCQv().YW7K(wxDc.FxDB.bJku(15556)).eWdI(n > 0);
            JCQv().YW7K(wxDc.FxDB.bJku(16004)).eWdI(n > 0);
            JCQv().YW7K(wxDc.FxDB.bJku(16062)).eWdI(n > 1);
            JCQv().YW7K(wxDc.FxDB.bJku(16090)).eWdI(n > 1);

            JCQv().YW7K(wxDc.FxDB.bJku(15620)).eWdI(n > 0 && editable);
            JCQv().YW7K(wxDc.FxDB.bJku(15648)).eWdI(n > 0 && editable);
            JCQv().YW7K(wxDc.FxDB.bJku(15688)).eWdI(n > 0 && editable && !hasSpecValue);
            JCQv().YW7K(wxDc.FxDB.bJku(16026)).eWdI(true);

            var lockObjects = Client.DCA6().LockObjects;

            // Lock is disabled when AllLocked holds for the selection, and Unlock at 145 when
            // NoneLocked holds. Both also require editable.
            lockObjects.eWdI(editable && !LJz.DiagramObjectExtensions.AllLocked(selection, true));

            var unlockObjects = Client.DCA6().UnlockObjects;

            unlockObjects.eWdI(editable && !LJz.DiagramObjectExtensions.NoneLocked(selection, true));

            // InsertLink is always disabled by this refresh.
            Client.DCA6().InsertLink.eWdI(false);

            // mWNI and vWNC use the same ImageBox test on the selection, FWN3 tests for Connector,
            // and VectorEditMode is enabled when filtering the selection to VectorShape leaves any
            // items.
            Client.DCA6().mWNI().eWdI(Wgh.zgc.WTqi(selection, item => item is Quaratia.DocumentModel.Objects.ImageBox));

            Client.DCA6().vWNC().eWdI(Wgh.zgc.WTqi(selection, item => item is Quaratia.DocumentModel.Objects.ImageBox));

            Client.DCA6().FWN3().eWdI(Wgh.zgc.WTqi(selection, item => item is Quaratia.DocumentModel.Objects.Connector));

            Client.DCA6().VectorEditMode.eWdI(Wgh.zgc.PTqx(Wgh.zgc.ATu5<VectorShape>(selection)));
        }

        /// <summary>
        /// TPd runs first so that attachedModel holds the clicked object. The menu is then picked by whether
        /// that object is null.
        /// </summary>
        private void LP8(object a, mS1.DiagramObjectEventArgs b)
        {
            TPd(b.DiagramObject, false);
            
            Client.ShowContextMenu(JCQv().IW7R(attachedModel != null ? wxDc.FxDB.bJku(17506) : wxDc.FxDB.bJku(17638)), b.Location);
        }

        /// <summary>
        /// Order matters: attachedModel is stored before RefreshCommandListCombo and APo run, and mge comes last, after command
        /// availability is refreshed.
        /// </summary>
        public void TPd(YJv.oJ2 source, bool update = false)
        {
            attachedModel = source;

            RefreshCommandListCombo();

            APo();

            // The update flag reaches only mge; LP8 always passes false.
            mge(update);
        }

        private void TP9(object a, EventArgs b)
        {
            dPH();
        }

        private void dPH()
        {
            // The zoom factor is scaled to a whole percentage, with halves rounded away from zero.
            // For example, 0.125 gives 12.5, which becomes 13.
            var zoom = (int)global::Shared.Numerics.NumberExtensions.Round(Editor.BMAA() * 100d, 0, MidpointRounding.AwayFromZero);
            var text = hVv.VV2.IT1i(wxDc.FxDB.bJku(19132), zoom);
            // Info.Value is written only when the formatted text differs, so repeated zoom events
            // with an unchanged zoom leave it alone.
            if (!text.Equals(F3K().Info.Value))
            {
                F3K().Info.Value = text;
            }

        }

        private void RPF(object a, EventArgs b)
        {
            Editor.ChangeZOrder(ZOrderEditAction.BringToFront);
        }

        private void oPV(object a, EventArgs b)
        {
            Editor.ChangeZOrder(ZOrderEditAction.SendToBack);
        }

        private void iP2(object a, EventArgs b)
        {
            Editor.ChangeZOrder(ZOrderEditAction.BringForward);
        }

        private void QPf(object a, EventArgs b)
        {
            Editor.ChangeZOrder(ZOrderEditAction.SendBackward);
        }

        private void MP5(object a, EventArgs b)
        {
            // Grouping changes the selection's structure, so APo runs afterwards to recompute
            // Group, Ungroup and the other flags. The same applies to ungrouping, locking and
            // unlocking below.
            Editor.Group();
            APo();
        }

        private void vPe(object a, EventArgs b)
        {
            Editor.SMUB();
            APo();
        }

        private void OPc(object a, EventArgs b)
        {
            Editor.LockObjects();
            APo();
        }

        private void bPN(object a, EventArgs b)
        {
            Editor.UnlockObjects();
            APo();
        }

        private void KPS(object a, EventArgs b)
        {
            Editor.SelectSimilar();
        }

        private void SPn(object a, EventArgs ev)
        {
            // The sender must be a ValueListControl whose Value is a boxed Guid. Any other type
            // throws on the cast, and a null Value throws when it is unboxed.
            var oid = (Guid)((ValueListControls.ValueListControl)a).Value;
            var objs = new List<YJv.oJ2>();
            objs.Add(Editor.Diagram.DiagramObjects.B0WC(oid, true, true, false));
            
            // When the looked-up object is present, the editor first moves to that object's
            // diagram and layer, so the selection happens where the object lives. SelectOnly runs
            // either way.
            if (Wgh.zgc.PTqx(objs))
            {
                Layer layer = LJz.DiagramObjectExtensions.CommonLayer(objs);
                Editor.eM6m(LJz.DiagramObjectExtensions.CommonDiagram(objs), layer);
            }

            Editor.SelectOnly(objs, false, false);
        }

        private void gPU(object a, EventArgs b)
        {
            Editor.qMUs();
        }

        private void TPY(object a, EventArgs b)
        {
            // The two combine handlers differ only in the flag passed to CombineToImage, true here
            // and false at 276.
            Editor.CombineToImage(true);
        }

        private void GP6(object a, EventArgs b)
        {
            Editor.CombineToImage(false);
        }

        private void lPr(object a, EventArgs b)
        {
            Editor.TMUm();
        }

        private void kPp(object a, EventArgs b)
        {
            // A new style is created from the style sheet of rCA5() with a null argument and
            // handed, together with Client, to Ch5D.
            ILk.xLN.Ch5D(Client, Client.rCA5().StyleSheet.CreateStyle(null));
        }

        private void KPX(object a, EventArgs b)
        {
            Editor.CreateMaster();
        }

        private void WPA(object a, EventArgs b)
        {
            Editor.CreateDynamicPanel();
        }

        private void TPj(object a, EventArgs b)
        {
            // CreateRepeater is always called with false from this handler.
            Editor.CreateRepeater(false);
        }

        /// <summary>
        /// The menu is built on first use and reused afterwards. The sender must be an MelsaVan.Commands.Controls.CommandCheckbox.
        /// </summary>
        private void rPL(object a, EventArgs args)
        {
            if (v1J == null)
            {
                // The menu is built from the resource caption and fifthEntries. The handler
                // positions it with the checkbox's Text, where LP8 uses a location instead.
                v1J = yxTX.GxTp.cW7X(wxDc.FxDB.bJku(19144), fifthEntries, 0);
            }
            Client.ShowContextMenu(v1J, ((MelsaVan.Commands.Controls.CommandCheckbox)a).Text);
        }


        private void UPz(object a, EventArgs args)
        {
            // UPz mirrors rPL, caching its own menu in y1u and building it from sixthEntries.
            if (y1u == null)
            {
                y1u = yxTX.GxTp.cW7X(wxDc.FxDB.bJku(19164), sixthEntries, 0);
            }
            Client.ShowContextMenu(y1u, ((MelsaVan.Commands.Controls.CommandCheckbox)a).Text);
        }

        private void Kkw(object a, EventArgs b)
        {
            // Each align handler does nothing unless at least two objects are selected. The first
            // AlignObjects argument sets vertical alignment and the second horizontal, so this
            // handler aligns left edges and leaves the vertical position unchanged.
            if (Editor.Selection.Count > 1)
                Editor.AlignObjects(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.Left);
        }

        private void ykt(object a, EventArgs b)
        {
            if (Editor.Selection.Count > 1)
                Editor.AlignObjects(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.Middle);
        }
        
        private void Akh(object a, EventArgs b)
        {
            if (Editor.Selection.Count > 1)
                Editor.AlignObjects(Quaratia.Platform.Alignment.None, Quaratia.Platform.Alignment.Right);
        }

        private void dkM(object a, EventArgs b)
        {
            // Here the vertical argument is set instead: Top in this handler and Middle in oky,
            // with horizontal alignment left at None.
            if (Editor.Selection.Count > 1)
                Editor.AlignObjects(Quaratia.Platform.Alignment.Top, Quaratia.Platform.Alignment.None);
        }

        private void oky(object a, EventArgs b)
        {
            if (Editor.Selection.Count > 1)
                Editor.AlignObjects(Quaratia.Platform.Alignment.Middle, Quaratia.Platform.Alignment.None);
        }

        /// <summary>
        /// The shared tests on selected objects for the Hidden command: its caption (cok) and its
        /// toggle (cor, in QHs.7) both ask whether an object is hidden.
        /// </summary>
        private sealed class ck
        {
            /// <summary>
            /// The single shared instance lets callers pass cnw.cok and cnw.cor as predicates.
            /// </summary>
            public static readonly ck cnw = new ck();

            internal bool cok(YJv.oJ2 item)
            {
                // The test returns true for objects whose Visible is false.
                return !item.Visible;
            }

            internal bool cor(YJv.oJ2 item)
            {
                return !item.Visible;
            }
        }
    }
}
