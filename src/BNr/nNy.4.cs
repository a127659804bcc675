using System;
using System.Collections.Generic;

namespace BNr
{
    public partial class nNy
    {
        /// <summary>
        /// Each type-name key maps to one tool group, and each group's items are added to the
        /// container in j4f's enumeration order. Assigning through the indexer replaces a group
        /// under a duplicate key instead of throwing.
        /// </summary>
        private void RegisterTypeGroups(urkG.hrkq container)
        {
            j4f[fraD.xraI.qESJ(17656)] = LQ5.rQF.AOEG();
            j4f[fraD.xraI.qESJ(17722)] = LQ5.rQF.aOIF();
            j4f[fraD.xraI.qESJ(16738)] = LQ5.rQF.qOEH;
            j4f[fraD.xraI.qESJ(16612)] = LQ5.rQF.kOIy();
            j4f[fraD.xraI.qESJ(17778)] = LQ5.rQF.TOIa();
            j4f[fraD.xraI.qESJ(16486)] = LQ5.rQF.HOE4;
            j4f[fraD.xraI.qESJ(17840)] = LQ5.rQF.yOEc;
            j4f[fraD.xraI.qESJ(16288)] = LQ5.rQF.fOId();
            j4f[fraD.xraI.qESJ(16360)] = LQ5.rQF.TOIT();
            j4f[fraD.xraI.qESJ(17900)] = LQ5.rQF.eOIo();
            j4f[fraD.xraI.qESJ(16554)] = LQ5.rQF.sOI6();
            j4f[fraD.xraI.qESJ(17962)] = LQ5.rQF.sOI0();
            j4f[fraD.xraI.qESJ(16672)] = LQ5.rQF.LOEa;
            j4f[fraD.xraI.qESJ(18026)] = LQ5.rQF.rOEd;
            j4f[fraD.xraI.qESJ(16798)] = LQ5.rQF.bOI9();
            j4f[fraD.xraI.qESJ(16166)] = LQ5.rQF.hOIQ();
            j4f[fraD.xraI.qESJ(18114)] = LQ5.rQF.HOEr();
            j4f[fraD.xraI.qESJ(18186)] = LQ5.rQF.aOIR();
            j4f[fraD.xraI.qESJ(16224)] = LQ5.rQF.eOIW();

            foreach (erkJ.MenuItem group in j4f.Values)
            {
                container.ecQL(group.WcQz());
            }
        }

        /// <summary>
        /// Category visibility is set first; the type groups are then hidden, and at most one is
        /// shown again.
        /// </summary>
        private void UpdateItemVisibility(bool treeMode)
        {
            UpdateCategoryVisibility(treeMode);

            // Every type group is hidden first, so a group shown for an earlier selection never
            // stays visible when the selection changes.
            foreach (erkJ.MenuItem group in j4f.Values)
            {
                urkG.hrkq[] groupItems = group.WcQz();
                for (int index = 0; index < groupItems.Length; index++)
                {
                    groupItems[index].Visible = false;
                }
            }

            if (!Editor.SGNW())
            {
                return;
            }

            if (K4n == null)
            {
                return;
            }

            string typeName = K4n.ActualTypeName;
            if (!j4f.ContainsKey(typeName))
            {
                return;
            }

            // A group is shown only when every selected widget has the same actual type as K4n; a
            // mixed selection shows none.
            if (!FHt.jHD.All<FRF.sR1>(Editor.Selection, item => item.ActualTypeName == typeName))
            {
                return;
            }

            urkG.hrkq[] items = j4f[typeName].WcQz();
            for (int index = 0; index < items.Length; index++)
            {
                items[index].Visible = true;
            }

            LQ5.rQF.AOcM(Editor.Selection);
        }

        /// <summary>
        /// All four category lists must exist before AddItem or GetItemList is called, because both
        /// index n4T directly.
        /// </summary>
        private void InitItemLists()
        {
            n4T[nNy.ItemType.NonTree] = new List<urkG.hrkq>();
            n4T[nNy.ItemType.Multi] = new List<urkG.hrkq>();
            n4T[nNy.ItemType.Single] = new List<urkG.hrkq>();
            n4T[nNy.ItemType.SinglePanel] = new List<urkG.hrkq>();
        }

        /// <summary>
        /// Returns null for any value that is not exactly one category, including combined flags.
        /// </summary>
        private List<urkG.hrkq> GetItemList(nNy.ItemType type)
        {
            switch (type)
            {
                case nNy.ItemType.NonTree:
                    return n4T[nNy.ItemType.NonTree];
                case nNy.ItemType.Multi:
                    return n4T[nNy.ItemType.Multi];
                case nNy.ItemType.Single:
                    return n4T[nNy.ItemType.Single];
                case nNy.ItemType.SinglePanel:
                    return n4T[nNy.ItemType.SinglePanel];
                default:
                    return null;
            }
        }

        /// <summary>
        /// The type argument is a flag set, so one item may join several category lists. Every item
        /// is also added to D4Z, which UpdateCategoryVisibility uses as the full list to hide from.
        /// </summary>
        private void AddItem(urkG.hrkq item, nNy.ItemType types)
        {
            if ((types & nNy.ItemType.NonTree) != 0)
            {
                n4T[nNy.ItemType.NonTree].Add(item);
            }

            if ((types & nNy.ItemType.Multi) != 0)
            {
                n4T[nNy.ItemType.Multi].Add(item);
            }

            if ((types & nNy.ItemType.Single) != 0)
            {
                n4T[nNy.ItemType.Single].Add(item);
            }

            if ((types & nNy.ItemType.SinglePanel) != 0)
            {
                n4T[nNy.ItemType.SinglePanel].Add(item);
            }

            D4Z.Add(item);
        }

        private void UpdateCategoryVisibility(bool treeMode)
        {
            nNy.ItemType type;
            if (!treeMode)
            {
                type = nNy.ItemType.NonTree;
            }
            else if (Editor.dG0k() > 1)
            {
                type = nNy.ItemType.Multi;
            }
            else if (Editor.dG0k() == 0)
            {
                type = nNy.ItemType.Single;
            }
            else if (dRW.BR2.IgqX(Editor.tG06(), fraD.xraI.qESJ(16486)))
            {
                type = nNy.ItemType.Single;
            }
            else
            {
                type = nNy.ItemType.SinglePanel;
            }

            List<urkG.hrkq> shownItems = GetItemList(type);
            List<urkG.hrkq> hiddenItems = FHt.jHD.c2ed<urkG.hrkq>(D4Z);
            // Items in both the shown list and the full list are removed, so an item registered
            // under several categories is never hidden right after being shown.
            hiddenItems.RemoveAll(shownItems.Contains);

            foreach (urkG.hrkq item in shownItems)
            {
                item.Visible = true;
            }

            foreach (urkG.hrkq item in hiddenItems)
            {
                item.Visible = false;
            }

            // In tree mode this item is forced visible after the category pass, so the category
            // lists cannot hide it.
            if (treeMode)
            {
                F4I.DcQm(fraD.xraI.qESJ(15464)).Visible = true;
            }
        }

        private void ShowItemsDropDown()
        {
            irkX.erkf dropDown = irkX.erkf.tcLV(DfF.nf1.i2JE(fraD.xraI.qESJ(18240)), L43, 2, 2);
            EFY6().ncUZ(dropDown);
        }

        private void DoNothing()
        {
        }

        private void OnTeamStateChanged(object sender, dDZ.YDB e)
        {
            WJt.MO2p(X42);
            R4j.rOOC(X42);

            // Team state is refreshed only when the event concerns this client's document. F5r is
            // called again only when the event's Qghx flag is false.
            if (e.qghA(SoF.ClientModelExtensions.l2OV(Client)))
            {
                UpdateTeamState();
                if (!e.Qghx)
                {
                    F5r(Editor.Diagram, false);
                }
            }
        }

        private void UpdateTeamState()
        {
            Guid documentId = Client.viB();
            otd.Pt3 state = Client.MF3x().Team.pqqo(documentId);
            bool isCheckedOut = state.sgZv();

            // These two calls depend on the check-out state. The first is passed true only when
            // the document is neither checked out nor in the RgZW state. The second is passed true
            // when it is checked out, or when both RgZW and ggZC hold.
            u4r.DOyQ(!isCheckedOut && !state.RgZW());
            u4r.vO3T(isCheckedOut || (state.RgZW() && state.ggZC()));

            // The same editable flag goes to the editor and to this toolbar, so their edit state
            // stays the same.
            bool editable = state.ngP7();
            Editor.oGNw(editable);
            Editor.AGNK(editable);
            CJv(editable);
            LJX(editable);
            Editor.eGVw();
            X5j();
        }

        public IEnumerable<string> OFYs()
        {
            return new string[]
            {
                fraD.xraI.qESJ(13500),
                fraD.xraI.qESJ(2338),
                fraD.xraI.qESJ(18258),
                fraD.xraI.qESJ(18288),
                fraD.xraI.qESJ(18328),
                fraD.xraI.qESJ(18378)
            };
        }

        public bool vFYk()
        {
            return Editor.SGNW();
        }

        /// <summary>
        /// The request copies the current view, the adaptive view and the selected widget ids, so
        /// the new tab opens at the same place.
        /// </summary>
        public void iSN()
        {
            // Nothing is opened when X42 is null, because the adaptive view is read from it.
            if (X42 == null)
            {
                return;
            }

            Guid tabId = TabManager.kjJv();
            LeC.BeO request = new LeC.BeO();
            request.ol7(Client.viB());
            request.Fl2(Editor.EG8M());
            request.alI(Editor.cGCU());
            request.Ol1(Editor.BGbR());
            request.elR(sQP.HQ4.sGb1());
            request.DlY(Editor.xGCy());
            request.AdaptiveViewId = FjO.fj7.dYBF(X42.CurrentAdaptiveView);

            p9K.U9N selection = Editor.tG0S();
            request.gl5(new List<Guid>(FHt.jHD.Select<FRF.sR1, Guid>(selection, item => item.GetId())));
            ceW.be2.Elm(tabId, request);

            TabManager.tjJi();
        }

        private void OnOpenInNewTabClick(object sender, EventArgs e)
        {
            TabManager.tjJi();
            iSN();
            Editor.DGv1(false, false);
        }

        private void OnSelectContainerClick(object sender, EventArgs e)
        {
            // While K4c is set, selecting the container is skipped.
            if (K4c)
            {
                return;
            }

            FRF.sR1 widget = Client.LFYl() as FRF.sR1;
            if (widget == null)
            {
                return;
            }

            FRF.sR1 container = dRW.BR2.cgqH(widget, true);
            if (container != null)
            {
                Editor.PGv3(container, false, false);
            }
        }

        /// <summary>
        /// Handlers are detached from the previous document before v4Y is replaced; otherwise the
        /// old document would keep raising events into this toolbar.
        /// </summary>
        private void OnActiveDocumentChanged(object sender, EventArgs e)
        {
            TabManager.WjJF();

            if (v4Y != null)
            {
                U4g.jg3n(new EventHandler<u7n.R7b<Quaratia.Constants.PName>>(QSz));
                U4g.Wg3E(new EventHandler<V56.i5U<int>>(OnItemCountChanged));
                X42.rn2K(new EventHandler<V56.i5U<int>>(OnItemCountChanged));

                if (Y4q != null)
                {
                    Y4q.Resized -= new EventHandler(QSz);
                    Y4q.Pggm(new EventHandler(QSz));
                    // Y4q is cleared so that a document without a panel host does not keep the
                    // previous one.
                    Y4q = null;
                }

                XIe.CIr previousRepeater = v4Y as XIe.CIr;
                if (previousRepeater != null)
                {
                    previousRepeater.Repeater.RepeaterStyleChanged -= new EventHandler<u7n.R7b<Quaratia.Constants.PName>>(QSz);
                }
            }

            v4Y = Client.sFYo();
            X42.pnOC(Client.sFYo());

            if (Client.sFYo() == null)
            {
                U4g = null;
                Editor.Diagram = null;
                mJJ(true);
                X5j();
            }
            else
            {
                mJJ(false);
                U4g = Client.ziC();
                U4g.ng3I(new EventHandler<V56.i5U<int>>(OnItemCountChanged));
                X42.sn2o(new EventHandler<V56.i5U<int>>(OnItemCountChanged));
                U4g.fg3Y(new EventHandler<u7n.R7b<Quaratia.Constants.PName>>(QSz));

                global::Quaratia.Diagram.Interface.PanelState panelHost = U4g as global::Quaratia.Diagram.Interface.PanelState;
                if (panelHost != null)
                {
                    Y4q = panelHost.jgFU();
                    Y4q.Resized += new EventHandler(QSz);
                    Y4q.pgg9(new EventHandler(QSz));
                }

                XIe.CIr currentRepeater = v4Y as XIe.CIr;
                if (currentRepeater != null)
                {
                    currentRepeater.Repeater.RepeaterStyleChanged += new EventHandler<u7n.R7b<Quaratia.Constants.PName>>(QSz);
                }

                U4g.UgiR();
                F5r(Client.SFY9(), true);

                // When Team.NqnW is false, check-out state is not read from the server; the first
                // u4r call is made with true if OOyU is false.
                if (Client.MF3x().Team.NqnW())
                {
                    UpdateTeamState();
                }
                else
                {
                    if (!u4r.OOyU())
                    {
                        u4r.DOyQ(true);
                    }

                    X5j();
                }
            }

            Byb();
            Editor.Focus();
        }

        private void OnItemCountChanged(object sender, V56.i5U<int> e)
        {
            // This reacts only when the count goes from positive to zero or less.
            if (e.Qq3f() > 0 && e.hq3o() <= 0)
            {
                uJC.EFU(false);
            }
        }
    }
}
