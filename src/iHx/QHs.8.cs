/*
 * Sends paste, delete and select-all to the Editor, and copies each toggle command's boolean Value
 * onto an Editor display or masking setting. The handlers for the web layout and print layout
 * toggles keep the two layout commands opposed to each other. Zoom text from the zoom command is
 * turned into a scale or into one of two fit modes. Navigation handlers commit the outer object
 * before asking Client to open a package and object. YkY swaps the auxiliary view that drives the
 * notification bar, and the search handlers select or replace matched text in text objects.
 */
using System;

namespace iHx
{
    public partial class QHs : global::MelsaVan.Models.Grid.GridTrackSizeList, AXa.EXu, Ipz.apm, gXH.XXd, DxT6.rxTZ, uXQ.IMasterCacheEntry
    {
        public void Paste()
        {
            // Paste does nothing when no diagram is open or the editor is not editable.
            if (Editor.Diagram == null)
            {
                return;
            }
            if (!Editor.IsEditable())
            {
                return;
            }
            Editor.Paste(false);
        }

        public void Delete()
        {
            // Unlike Paste and SelectAll, this makes no diagram check before calling the Editor.
            Editor.Delete(false, null);
        }

        public void SelectAll()
        {
            if (Editor.Diagram != null)
            {
                Editor.SelectAll();
            }
        }

        public bool wCQi()
        {
            return Editor.CanInteract();
        }

        public bool HCQe()
        {
            return Editor.CanEdit();
        }

        public Guid ECQn()
        {
            // With no attached view, callers get Guid.Empty instead of an exception.
            if (attachedView == null)
            {
                return Guid.Empty;
            }
            return attachedView.WCEd();
        }

        private void sk8(object sender, L2v.n22 e)
        {
            // Editing ends, with true, only when e.Jvg4() is true or the editor's eMLs() result is
            // an R0q.G07. Otherwise the edit stays open.
            if (!e.Jvg4() && !(Editor.eMLs() is R0q.G07))
            {
                return;
            }
            Editor.EndEdit(true);
        }

        private void Xkd(object sender, EventArgs e)
        {
            // The cast requires a Command sender whose Value is a boxed bool. A null Value makes
            // the unboxing throw.
            bool flag = (bool)((MelsaVan.Commands.Command)sender).Value;
            bool flag2 = (bool)Client.DCA6().PrintLayout.Info.Value;
            // Trace: sender true and PrintLayout true clears PrintLayout. Sender false and
            // PrintLayout false sets WebLayout. Mixed values change nothing. Both operands are
            // plain bools, so & gives the same result as &&.
            if (flag & flag2)
            {
                Client.DCA6().PrintLayout.Info.Value = false;
                return;
            }
            if (!flag && !flag2)
            {
                Client.DCA6().WebLayout.Info.Value = true;
            }
        }

        private void wk9(object sender, EventArgs e)
        {
            bool flag = (bool)((MelsaVan.Commands.Command)sender).Value;
            // Trace: with WebLayout on, ShowPrintGuides follows the sender, and a true sender also
            // turns WebLayout off. With WebLayout off, a false sender turns PrintLayout on, and
            // ShowPrintGuides is left unchanged.
            if ((bool)Client.DCA6().WebLayout.Info.Value)
            {
                Editor.ShowPrintGuides = flag;
                if (flag)
                {
                    Client.DCA6().WebLayout.Info.Value = false;
                }
            }
            else if (!flag)
            {
                Client.DCA6().PrintLayout.Info.Value = true;
            }
        }

        private void xkH(object sender, EventArgs e)
        {
            // This handler and the ones after it each copy the sender's bool onto one Editor
            // setting, with no other logic.
            Editor.SetShowFootnotes((bool)((MelsaVan.Commands.Command)sender).Value);
        }

        private void wkF(object sender, EventArgs e)
        {
            Editor.ShowHalo = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void tkV(object sender, EventArgs e)
        {
            Editor.ShowLocSizeTooltip = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void Rk2(object sender, EventArgs e)
        {
            Editor.MaskHiddenObjects = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void Vkf(object sender, EventArgs e)
        {
            Editor.MaskMasters = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void mk5(object sender, EventArgs e)
        {
            Editor.MaskDynamicPanels = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void fke(object sender, EventArgs e)
        {
            Editor.MaskRepeaters = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void Dkc(object sender, EventArgs e)
        {
            Editor.MaskHyperlinks = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void FkN(object sender, EventArgs e)
        {
            Editor.MaskImageMaps = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void GkS(object sender, EventArgs e)
        {
            Editor.ShowBackgroundStyles = (bool)((MelsaVan.Commands.Command)sender).Value;
        }

        private void tkn(object sender, EventArgs e)
        {
        }

        private void PkU(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
        }

        public void YkY(bool value)
        {
            // The handler is detached from the previous view first, so the old view no longer
            // updates the notification bar once it is replaced.
            if (auxiliaryView != null)
            {
                // A fresh delegate still removes the earlier subscription, because delegate
                // equality compares target and method.
                auxiliaryView.hmvk(new EventHandler<u2I.d25<int>>(sk6));
            }
            // The new view may be null. In that case nothing is subscribed, but notificationBar
            // and TabManager are still updated.
            auxiliaryView = Client.rCA5();
            if (auxiliaryView != null)
            {
                if (Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
                {
                    GgY();
                }
                settingsExtension.Ey0D(auxiliaryView);
                baseExtension.syTF(auxiliaryView);
                auxiliaryView.XmvP(new EventHandler<u2I.d25<int>>(sk6));
            }
            notificationBar.Uip(auxiliaryView);
            TabManager.ut3o(value);
        }

        private void sk6(object sender, EventArgs e)
        {
            qkr();
        }

        private void qkr()
        {
            // Visible is assigned only when it differs from U3c(), so repeated events with no
            // change leave the bar alone.
            bool value = U3c();
            if (value)
            {
                if (!notificationBar.Visible)
                {
                    notificationBar.Visible = true;
                }
            }
            else if (notificationBar.Visible)
            {
                notificationBar.Visible = false;
            }
        }

        private void Akp(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> e)
        {
            // The outer object is committed before navigating. The referred page's package is then
            // opened with an empty object id.
            Client.CommitOuterObject(true);
            Guid packageId = e.Value.ReferredPage.PackageId;
            Client.DCAH(packageId, default(Guid), false);
        }

        private void lkX(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Objects.Repeater> e)
        {
            Client.CommitOuterObject(true);
            // The object id passed to DCAH comes from the repeater's base diagram through EmsJ().
            Client.DCAH(e.Value.Vmsi().WCEd(), e.Value.BaseDiagram.EmsJ(), false);
        }

        private void ykA(object sender, EventArgs e)
        {
            // Relies on the zoom command's Value being non-null, since ToString is called on it.
            J3h(F3K().Info.Value.ToString());
        }

        private void Ekj(object sender, EventArgs e)
        {
            Editor.HMnD();
        }

        private void skL(object sender, EventArgs e)
        {
            Editor.nMnC(true);
        }

        private void Gkz(object sender, EventArgs e)
        {
            Editor.gMnl(true);
        }

        private void o3w(object sender, EventArgs e)
        {
            Editor.gMnl(false);
        }

        private void A3t(object sender, EventArgs e)
        {
            F3K().Info.Value = uxCs.jxTz.AWNV;
        }

        public void J3h(string zoomText)
        {
            // MWN9 calls gMnl(false), and TWNH calls gMnl(true) followed by dPH(). Any other text
            // has the bJku(19288) string removed and is parsed as a percentage with the current
            // culture. For example, 150 becomes 1.5, 5 becomes 0.05 and is clamped to 0.1, and
            // 2000 becomes 20 and is clamped to 10. Unparsable text is ignored, and null text
            // throws at Replace.
            if (!(zoomText == uxCs.jxTz.MWN9))
            {
                if (!(zoomText == uxCs.jxTz.TWNH))
                {
                    if (double.TryParse(zoomText.Replace(wxDc.FxDB.bJku(19288), ""), out double num))
                    {
                        Editor.RMAj(global::Shared.Numerics.NumberExtensions.Clamp(num / 100.0, 0.1, 10.0));
                    }
                }
                else
                {
                    Editor.gMnl(true);
                    dPH();
                }
            }
            else
            {
                Editor.gMnl(false);
            }
        }

        public void I3M(Guid packageId, Guid objectId)
        {
            // A different package always navigates. Within the same package, navigation happens
            // only when objectId differs from the open diagram's id, or from Guid.Empty when no
            // diagram is open.
            if (packageId != Client.ux6())
            {
                Client.DCAH(packageId, objectId, false);
            }
            else
            {
                Guid currentId = Editor.GetOpenDiagram() != null ? Editor.GetOpenDiagram().EmsJ() : Guid.Empty;
                if (objectId != currentId)
                {
                    Client.DCAH(packageId, objectId, false);
                }
            }
        }

        private YJv.oJ2 X3y(Guid objectId)
        {
            pJE.tJh current = Client.ICAd();
            // Returns null when Client.ICAd() has no current value. Otherwise the lookup goes
            // through B0WC with the flags shown.
            return current == null ? null : current.DiagramObjects.B0WC(objectId, true, false, false);
        }

        private void h30(object sender, NXU.cXX e)
        {
            SearchMatches.SearchMatchInfo current = e.YT0U().GetMatch();
            // Matches that are not in text objects, and null sources, are skipped. A source that
            // is not an oJ2 makes the cast throw.
            if (current.IsTextObject())
            {
                YJv.oJ2 item = (YJv.oJ2)current.GetSource();
                if (item != null)
                {
                    Editor.zMYS(item, current.GetStart(), current.GetLength(), e.YT0U().GetText());
                }
            }
        }

        /// <summary>
        /// A text match found by the search is shown by selecting its object and the matched
        /// characters, as h30 does before it replaces them.
        /// </summary>
        private void f3T(object sender, SearchEvents.SearchMatchEventArgs e)
        {
            SearchMatches.SearchMatchInfo current = e.MatchInfo;
            // Same filtering as h30, but tMYN only receives the start and length, with no
            // replacement text.
            if (current.IsTextObject())
            {
                YJv.oJ2 item = (YJv.oJ2)current.GetSource();
                if (item != null)
                {
                    Editor.tMYN(item, current.GetStart(), current.GetLength());
                }
            }
        }

        void DxT6.rxTZ.Focus()
        {
            // The explicit interface member forwards to the class's own Focus, so callers holding
            // a DxT6.rxTZ reach it.
            Focus();
        }

        private bool V3v(TYi.RulerGuide view)
        {
            // A guide qualifies only when it is unlocked and both its view set and its view match
            // the auxiliary view's current ones. Client.rCA5() must return a view here.
            if (view.Locked)
            {
                return false;
            }
            if (view.AdaptiveViewSetId == WwO.Gw0.ItemId(Client.rCA5().bm09()))
            {
                return view.ViewId == WwO.Gw0.BinId(Client.rCA5().CurrentAdaptiveView);
            }
            return false;
        }

        private bool C3s(TYi.RulerGuide view)
        {
            // Gives the same result as V3v, written as separate early returns.
            if (view.Locked)
            {
                return false;
            }
            if (!(view.AdaptiveViewSetId == WwO.Gw0.ItemId(Client.rCA5().bm09())))
            {
                return false;
            }
            return view.ViewId == WwO.Gw0.BinId(Client.rCA5().CurrentAdaptiveView);
        }

        private bool t3m(YJv.oJ2 item)
        {
            // Hit-tests the item at the Editor's DMLM() point, passing false as the second
            // argument.
            return item.IsAtPoint(Editor.DMLM(), false);
        }

        private void z3W(bool value)
        {
            flagA = value;
        }

        private void l3B(bool value)
        {
            flagA = value;
        }

        /// <summary>
        /// The values are powers of two, so they combine as bits. For example, Multi | SinglePanel
        /// is 10, and None is the empty set.
        /// </summary>
        [Flags]
        private enum ItemType
        {
            None = 0,
            NonTree = 1,
            Multi = 2,
            Single = 4,
            SinglePanel = 8
        }
    }
}
