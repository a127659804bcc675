/*
 * Hosts a searchable tree of pages and folders. It has a toolbar with a collapsible search box,
 * add-page and add-folder buttons, and a team package filter popup, plus a context menu built from
 * the commands of Uty9(). uCMR must run first: it builds the toolbar and menu and hooks the tree's
 * edit and search events. KCMP then attaches the Client, restores the saved package filter and
 * runs the first search. Each document change re-subscribes to the ACDX() tree map events. Edit
 * requests from the tree go to the Client, and the open object is committed first if the edit
 * deletes the node it shows.
 */
using System;
using System.Collections.Generic;
using mxTP;
using V0H;
using VJc;
using Quaratia;
using Quaratia.Constants;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Component.Menus;
using MelsaVan.Models.Grid;
using global::MelsaVanLib.Edits;
using C20;
using Eff;
using GnV;
using rQr;
using dax;
using nfA;
using nxTk;
using cxCd;
using QvZ;
using Cvq;
using MF2;
using vxqL = global::Geometry.Vector2D;
using xEr;
using hVv;
using pdN;
using VxDz;
using uvO;
using oxTW;
using xuz;
using gcD;
using L2v;
using tQX;
using global::MelsaVan.Models.Grid;
using wfu;
using pxsC;
using OYr;
using v7S;
using gzw;
using S2p;
namespace m7c
{
    /// <summary>
    /// Subclasses supply the tree through tCDw() and the tree map through ACDX(), and may override
    /// nCDq, kCD0 and SCDT.
    /// </summary>
    public abstract class z7B : s7M
    {
        protected s7M.seI yty6;
        protected QuaratiaRP.SearchTreeView qtye;
        protected wfO ktyr;
        protected wfO utyp;
        private wfO filterButton;
        protected VxTl Ftyc;
        protected VxTl NtyN;
        protected VxTl NtyS;
        protected VxTl ktyn;
        protected VJc.ProjectDocument BtyY;
        protected V0H.TextLabel JtyU;
        private afH filterPopup;
        private NQI filterTree;
        private TeamPackageFilter packageFilter;
        /// <summary>
        /// True only inside SearchCommandChanged, so SearchBoxLeave ignores the FilterCollapsed
        /// changes that method makes itself.
        /// </summary>
        private bool togglingSearch;
        /// <summary>
        /// Holds the search text while the box is hidden so that showing it again restores the
        /// text; set to "" when the user expands the filter directly.
        /// </summary>
        private string savedSearchText;
        private bool IsSearchVisible => (bool)Uty9().yW6s().Info.Value;
        protected abstract tas tCDw();
        protected abstract NF9 ACDX();
        public abstract string Count { get; }
        protected z7B()
        {
            VxDz.txDm.oWct5B();
            savedSearchText = "";
        }

        /// <summary>
        /// Runs from uCMR after the commands of Uty9() exist. Ftyc and NtyN come from the virtual
        /// factories nCDq and kCD0, so a subclass's item objects are the ones stored in the fields.
        /// </summary>
        protected void Vtyx()
        {
            NtyN = nCDq();
            NtyS = new(Uty9().DWY6(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37684)), uvO.Hv0.indent_16);
            ktyn = new(Uty9().nWYp(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37700)), uvO.Hv0.outdent_16);
            Ftyc = kCD0();
            var tree = JCQv();
            var dContextMenu = new nxTk.KxTN(hVv.VV2.DT1g(wxDc.FxDB.bJku(37718)), null);
            dContextMenu.aWoN(new VxTl[] { Ftyc, new VxTl(Uty9().NW6x(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37736)), uvO.Hv0.add_folder), new VxTl(Uty9().QWYS(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37760)), uvO.Hv0.move_dynamic_panel_state_up), new VxTl(Uty9().cWYU(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37778)), uvO.Hv0.move_dynamic_panel_state_down), NtyS, ktyn, new VxTl(Uty9().qW6y(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)), uvO.Hv0.SvH9()), new VxTl(Uty9().yW6s(), hVv.VV2.DT1g(wxDc.FxDB.bJku(36116)), uvO.Hv0.search) });
            dContextMenu.Location = MenuItemLocation.Owner;
            dContextMenu.NW8V(true);
            dContextMenu.wW85(false);
            dContextMenu.kW8N(false);
            dContextMenu.qW88(false);
            tree.oW7E(dContextMenu);
        }

        public virtual VxTl nCDq() => new(Uty9().pWYc(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37816)), uvO.Hv0.edit_dynamic_panel_state);
        public virtual VxTl kCD0() => new(Uty9().UW6w(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37842)), uvO.Hv0.add_page);

        protected override CommandContext wCDK() => tCDw().wCDK();
        protected cxCd.qxCx Uty9() => tCDw().HVl;

        /// <summary>
        /// The hooks come before Vtyx and CreateToolbar. The first grid list gives one track sized
        /// to content and one taking the remaining proportion; the toolbar and the tree are added
        /// in that order.
        /// </summary>
        public override void uCMR()
        {
            tCDw().Et7q(OnEditRequested);
            tCDw().Gt7R(OnEditCompleted);
            Uty9().yW6s().hWds(SearchCommandChanged);
            Vtyx();
            List<GridTrackSize> dList = new()
            {
                GridTrackSize.Fit,
                GridTrackSize.OneProportion
            };
            nshJ(dList);
            List<GridTrackSize> dList2 = new()
            {
                GridTrackSize.OneProportion
            };
            Oshq(dList2);
            GridTrackSizeList toolbar = CreateToolbar();
            AddControls(new JnP[] { toolbar, wfu.Ofq.nsin(tCDw(), wxDc.FxDB.bJku(37862)) });
            Margin = HzV;
            toolbar.MouseDown += new System.EventHandler<QvZ.Sv4>(RzP);
            tCDw().Host.Bs2S(Pzk);
        }
        /// <summary>
        /// The buttons only set the command's Info.Value; the command itself carries out the add.
        /// </summary>
        private void AddPageButtonClicked(object sender, a2t e)
        {
            Uty9().UW6w().Info.Value = true;
        }
        private void AddFolderButtonClicked(object sender, a2t e)
        {
            Uty9().NW6x().Info.Value = true;
        }

        /// <summary>
        /// The search box starts hidden, but its collapsed state is taken from the search command
        /// so the two agree from the start; yty6 binds the box to that command.
        /// </summary>
        private GridTrackSizeList CreateToolbar()
        {
            qtye = new KLX.nLp(new System.EventHandler<ValueEventArgs<bool>>(LtyK), false, false, true, ControlSize.Regular, false)
            {
                Visible = false
            };
            qtye.TreeView = tCDw();
            qtye.FilterCollapsed = !IsSearchVisible;
            qtye.KeyStroke += SearchBoxKeyDown;
            qtye.FilterCollapsedChanged += SearchBoxLeave;
            qtye.filterTextField.GotFocus += new System.EventHandler(Rz1);
            yty6 = new(qtye, Uty9().yW6s());
            ktyr = new O7e.S7K()
            {
                Image = uvO.Hv0.add_page,
                ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884))
            };
            ktyr.osDP(new System.EventHandler<a2t>(AddPageButtonClicked));
            utyp = new O7e.S7K()
            {
                Image = uvO.Hv0.add_folder,
                ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37736))
            };
            utyp.osDP(new System.EventHandler<a2t>(AddFolderButtonClicked));
            filterButton = new O7e.S7K()
            {
                Image = uvO.Hv0.filter,
                ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37894))
            };
            filterButton.osDP(new System.EventHandler<a2t>(FilterButtonClicked));
            return szK(yty6, new GnV.JnP[3]
            {
                ktyr,
                utyp,
                filterButton
            });
        }

        private void FocusSearchBoxIfVisible(object sender, QvZ.Sv4 e)
        {
            if (qtye.Visible)
            {
                qtye.Focus();
            }
        }

        /// <summary>
        /// The filter is restored from pdN.Yd3 before filterTree is built, so the tree opens with
        /// the saved selection. ApplySearch runs only after the Client is assigned, because
        /// MatchesFilter returns true for everything while Client is null.
        /// </summary>
        public override void KCMP()
        {
            Client.dCAI(new System.EventHandler<L2v.n22>(OnClientChanged));
            tCDw().Client = Client;
            Client.PCAU().X09V(new System.EventHandler<ValueEventArgs<DocumentChangeAction>>(DocumentChanged));
            SetPackageFilter(pdN.Yd3.TeamPackageFilter);
            filterTree = new NQI(GetPackageFilter(), kCPG());
            filterTree.hSB(PackageFilterChanged);
            ApplySearch();
            Client.PCAU().Team.rvBm(OnTeamChanged);
        }

        protected virtual void SCDT() { }

        /// <summary>
        /// Re-filters on team changes only when filterButton.VsE0() is true.
        /// </summary>
        private void OnTeamChanged(object sender, System.EventArgs e)
        {
            if (!filterButton.VsE0())
                return;
            ApplySearch();
        }

        /// <summary>
        /// The popup is built once and reused. Each click places it at offset (0, button height)
        /// before the host shows it.
        /// </summary>
        private void FilterButtonClicked(object sender, a2t e)
        {
            if (filterPopup == null)
            {
                var dTreePopup = new afH(true);
                dTreePopup.qsxc(filterButton);
                dTreePopup.fsxn(filterTree);
                filterPopup = dTreePopup;
            }
            filterPopup.ssxQ(new vxqL(0d, filterButton.Height));
            filterButton.Host.vsF2(filterPopup);
        }

        private void OnEditCompleted(object sender, ValueEventArgs<CommandEditBase> e)
        {
            tCDw().zHT();
            tCDw().Focus();
        }

        protected void LtyK(object a, EventArgs b)
        {
            ApplySearch();
        }

        /// <summary>
        /// Combines the box's text with MatchesFilter as an extra per-item predicate, so an item
        /// must pass both.
        /// </summary>
        private void ApplySearch()
        {
            tCDw().Search(qtye.CreateSearchFilter(MatchesFilter), qtye.Text, false);
        }

        /// <summary>
        /// Outside a team project, or without a Client, every item passes. Items that aren't Rum
        /// packages pass only under the All filter. Example: with CheckedOutByMe, a package whose
        /// Ct7r() is NewLocal passes, while one that is CheckedIn is hidden.
        /// </summary>
        private bool MatchesFilter(tQX.ElementBase item)
        {
            if (Client == null || !Client.PCAU().Team.FvBh())
                return true;

            if (!(item is Rum package))
                return GetPackageFilter() == TeamPackageFilter.All;

            switch (GetPackageFilter())
            {
                case TeamPackageFilter.AvaibleForCheckOut:
                    return package.Ct7r() == IconModifierType.CheckedIn;
                case TeamPackageFilter.CheckedOutByMe:
                    return package.Ct7r() == IconModifierType.CheckedOut || package.Ct7r() == IconModifierType.NewLocal;
                case TeamPackageFilter.ExternalCheckedOut:
                    return package.Ct7r() == IconModifierType.ExternalCheckedOut;
                case TeamPackageFilter.Conflicted:
                    return package.Ct7r() == IconModifierType.Conflict;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Escape turns the search toggle off, gives focus back to the tree and marks the key
        /// handled.
        /// </summary>
        private void SearchBoxKeyDown(object sender, Cvq.gv7 e)
        {
            if (e.ivPu() == AxKeys.Escape)
            {
                yty6.Lyou.KsEv(false);
                tCDw().Focus();
                e.RvPa(true);
            }
        }

        private void SearchBoxLeave(object sender, EventArgs e)
        {
            // Runs when qtye's filter is collapsed or expanded. A change caused by showing or
            // hiding the search box is ignored; otherwise, once the filter is expanded (typing in
            // the tree), the saved text is dropped and the search command is switched on.
            if (!togglingSearch && !qtye.FilterCollapsed)
            {
                savedSearchText = "";
                yty6.Lyou.KsEv(true);
            }
        }

        /// <summary>
        /// The order matters when showing. FilterCollapsed is set to false before the saved text is
        /// read back, and without togglingSearch that change would reach SearchBoxLeave and clear
        /// savedSearchText first. When hiding, the text is saved before the box is cleared.
        /// </summary>
        private void SearchCommandChanged(object sender, EventArgs e)
        {
            togglingSearch = true;
            if ((bool)Uty9().yW6s().Info.Value)
            {
                qtye.FilterCollapsed = false;
                qtye.Visible = true;
                qtye.Text = savedSearchText;
                qtye.Focus();
                tCDw().zHT();
            }
            else
            {
                qtye.FilterCollapsed = true;
                savedSearchText = qtye.Text;
                qtye.Visible = false;
                qtye.Text = "";
                tCDw().zHT();
                tCDw().Focus();
            }
            togglingSearch = false;
        }

        /// <summary>
        /// AvwV(false) is applied to the edit, and a delete of the open node is committed before
        /// the Client receives the edit.
        /// </summary>
        private void OnEditRequested(object sender, ValueEventArgs<CommandEditBase> e)
        {
            e.Value.AvwV(false);
            CommitIfEditedNodeIsOpen(e.Value);
            Client.BCQf(this, e.Value);
        }

        /// <summary>
        /// Composite edits are walked recursively, so a delete nested at any depth is found. The id
        /// of the open object is read directly for qzn objects and through Vmsi() otherwise. It is
        /// compared with the id the document gives for the deleted node, and the outer object is
        /// committed on a match.
        /// </summary>
        private void CommitIfEditedNodeIsOpen(CommandEditBase edit)
        {
            if (edit is wce compositeEdit)
            {
                foreach (CommandEditBase child in compositeEdit.C0Lr())
                {
                    CommitIfEditedNodeIsOpen(child);
                }
                return;
            }
            if (!(edit is TreeEdit treeEdit) || treeEdit.Type != TreeEditType.DeleteNode)
            {
                return;
            }
            if (Client.cCAx() != null)
            {
                Guid openId = Client.cCAx() is qzn openObject ? openObject.WCEd() : Client.cCAx().Vmsi().WCEd();
                if (openId == treeEdit.Document.SCay(treeEdit.EditNode))
                {
                    Client.CommitOuterObject(true);
                }
            }
        }

        private TeamPackageFilter GetPackageFilter() => packageFilter;
        /// <summary>
        /// The button's KsEv state is on for every filter except All; filterButton can still be
        /// null here if this runs before CreateToolbar.
        /// </summary>
        private void SetPackageFilter(TeamPackageFilter filter)
        {
            packageFilter = filter;
            if (filterButton != null)
            {
                filterButton.KsEv(packageFilter != TeamPackageFilter.All);
            }
        }

        /// <summary>
        /// Re-filters with the popup's choice, stores it in pdN.Yd3 for later sessions, then closes
        /// the popup.
        /// </summary>
        private void PackageFilterChanged(object sender, System.EventArgs e)
        {
            SetPackageFilter(filterTree.Team);
            ApplySearch();
            pdN.Yd3.TeamPackageFilter = GetPackageFilter();
            filterPopup?.Hide();
        }

        private void OnClientChanged(object sender, L2v.n22 e)
        {
            tCDw().xH1();
        }

        /// <summary>
        /// When BtyY is set, the handlers are first removed from ACDX(), which avoids double
        /// subscription. They are added again after BtyY is replaced by the new document, and the
        /// filter button shows only for team projects.
        /// </summary>
        private void DocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
        {
            if (BtyY != null)
            {
                ACDX().f0KR(OnTreeItemEvent);
                ACDX().r0Ki(OnTreeItemUpdated);
                ACDX().C0KK(OnTreeEvent);
            }

            eza(EventArgs.Empty);
            SCDT();

            BtyY = Client.PCAU().Q09P();
            ACDX().E0KO(OnTreeItemEvent);
            ACDX().u0Ka(OnTreeItemUpdated);
            ACDX().m0K1(OnTreeEvent);
            filterButton.Visible = Client.PCAU().Team.FvBh();
        }

        /// <summary>
        /// All three tree map handlers raise eza with empty arguments.
        /// </summary>
        private void OnTreeItemUpdated(object sender, OYr.SiteTreeMapEventArgs e)
        {
            eza(EventArgs.Empty);
        }

        private void OnTreeItemEvent(object sender, OYr.SiteTreeMapEventArgs e)
        {
            eza(EventArgs.Empty);
        }

        private void OnTreeEvent(object sender, System.EventArgs e)
        {
            eza(EventArgs.Empty);
        }
    }
}
