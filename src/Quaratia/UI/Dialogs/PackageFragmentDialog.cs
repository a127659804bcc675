/*
 * Lets the user pick a package from one of two trees and returns a page fragment built for it. A
 * pair of radio buttons chooses which tree shows, and a search box filters it. Switching source
 * swaps the scroll panels in the grid, hands Guid.Empty to the tree being hidden and reapplies the
 * filter to the visible one. Activating an item accepts the host only when something is selected.
 * PageFragment then reads the current document from documentSource and builds the fragment for the
 * chosen tree's package.
 */
using Quaratia.Platform;
using System;

namespace Quaratia.UI.Dialogs
{
    /// <summary>
    /// 包片段选择
    /// </summary>
    public class PackageFragmentDialog : H4h.k4c
    {
        private global::MelsaVan.Models.Grid.GridTrackSizeList layoutGrid;
        private ctw.ltn firstSourceRadio;
        private ctw.ltn secondSourceRadio;
        private gLg.yLU searchBox;
        private wfu.Ofq firstScrollPanel;
        private QaQ.maA firstTree;
        private wfu.Ofq secondScrollPanel;
        private uuw.Oun secondTree;
        private readonly Ppf.opO documentSource;

        //初始化界面
        private void InitializeComponent()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.eshP(2d);
            layoutGrid = grid;
            x0G.g08 sourceContainer = new x0G.g08();
            sourceContainer.cvXz(new EventHandler<tvx.evs>(OnSourceChanged));
            VnM.jni radioPanel = new VnM.jni(true, 0d, true, null);
            radioPanel.Vertical = false;
            radioPanel.zsCZ(5d);
            firstSourceRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            firstSourceRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166924));
            secondSourceRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            secondSourceRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166938));
            Eff.wfO clearLink = new Eff.wfO();
            clearLink.Link = true;
            clearLink.Qs8T(true);
            clearLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166962));
            clearLink.osDP(new EventHandler<C20.a2t>(OnClearSelection));
            searchBox = new gLg.yLU(null, false, false, true, ControlSize.Small, true);
            searchBox.Margin = new global::Quaratia.RectD(20d, 5d, 10d, 0d);
            searchBox.FilterTextChanged += new EventHandler<S2p.ValueEventArgs<bool>>(OnSearchChanged);
            firstScrollPanel = new wfu.Ofq();
            firstScrollPanel.psgq(false);
            firstScrollPanel.hs7F(BorderStyle.FixedSingle);
            firstScrollPanel.Margin = new global::Quaratia.RectD(20d, 5d, 10d, 0d);
            firstScrollPanel.tCsB(wxDc.FxDB.bJku(31478));
            firstTree = new QaQ.maA();
            firstTree.SetActive(false);
            firstTree.XF0(false);
            firstTree.TVP(new EventHandler<tvx.evs>(OnItemActivated));
            secondScrollPanel = new wfu.Ofq();
            secondScrollPanel.psgq(false);
            secondScrollPanel.hs7F(BorderStyle.FixedSingle);
            secondScrollPanel.Margin = new global::Quaratia.RectD(20d, 5d, 10d, 0d);
            secondScrollPanel.tCsB(wxDc.FxDB.bJku(31478));
            secondTree = new uuw.Oun();
            secondTree.SetActive(false);
            secondTree.XF0(false);
            secondTree.TVP(new EventHandler<tvx.evs>(OnItemActivated));
            firstScrollPanel.Content = firstTree;
            secondScrollPanel.Content = secondTree;
            radioPanel.AddControls(new GnV.JnP[] { firstSourceRadio, secondSourceRadio });
            sourceContainer.AddControl(radioPanel, true);
            layoutGrid.AddControls(new GnV.JnP[] { sourceContainer, clearLink, searchBox, firstScrollPanel, secondScrollPanel });
            Content = layoutGrid;
        }

        public override void Dispose()
        {
            DetachHostEvents();
            base.Dispose();
        }

        private void AttachHostEvents()
        {
            qhp5().Shown += new EventHandler(OnHostActivated);
        }

        private void DetachHostEvents()
        {
            // Removal works with a fresh delegate because C# delegate equality compares target and
            // method, so this undoes AttachHostEvents.
            qhp5().Shown -= new EventHandler(OnHostActivated);
        }

        private void OnHostActivated(object sender, EventArgs e)
        {
            searchBox.Focus();
        }

        /// <summary>
        /// Reads from whichever tree matches the selected radio; the first tree is the fallback
        /// when the second radio is not selected.
        /// </summary>
        public Guid PackageId
        {
            get
            {
                if (secondSourceRadio.Selected)
                    return secondTree.Ut8y();
                return firstTree.Ut8y();
            }
        }

        private bool SecondSourceSelected
        {
            get { return secondSourceRadio.Selected; }
        }

        public yFn.SFf PageFragment
        {
            get
            {
                // The document is fetched on each read, so the fragment reflects the document at
                // the time PageFragment is accessed.
                qoX.Dop document = documentSource.PCAU();
                Guid packageId;
                if (!SecondSourceSelected)
                    packageId = firstTree.Ut8y();
                else
                    packageId = secondTree.Ut8y();
                // Yields null when the id does not resolve to a package in the document.
                return CreatePageFragment(document, packageId);
            }
        }

        //切换来源列表
        private void OnSourceChanged(object sender, tvx.evs e)
        {
            if (SecondSourceSelected)
            {
                // The first tree's panel gives way to the second's, so only the chosen source's
                // tree sits in the grid.
                layoutGrid.cC2p(firstScrollPanel);
                layoutGrid.AddControl(secondScrollPanel, true);
                firstTree.kt8T(Guid.Empty);
            }
            else
            {
                layoutGrid.cC2p(secondScrollPanel);
                layoutGrid.AddControl(firstScrollPanel, true);
                secondTree.kt8T(Guid.Empty);
            }
            // The filter is applied only to the visible tree, so it must be reapplied after every
            // switch.
            ApplySearch();
        }

        private void OnSearchChanged(object sender, EventArgs e)
        {
            ApplySearch();
        }

        //按搜索条件过滤
        private void ApplySearch()
        {
            // A new predicate is built from the search box on each call; both trees get the same
            // empty string and false.
            Predicate<tQX.ElementBase> filter = searchBox.CreateSearchFilter(null);
            if (SecondSourceSelected)
                secondTree.Search(filter, "", false);
            else
                firstTree.Search(filter, "", false);
        }

        private void OnItemActivated(object sender, tvx.evs e)
        {
            tQX.ElementBase item;
            if (!SecondSourceSelected)
                item = firstTree.GetSelectedItem();
            else
                item = secondTree.GetSelectedItem();
            // Activation with nothing selected does nothing, so the host is accepted only with an
            // item in hand.
            if (item != null)
                qhp5().Accept();
        }

        //生成页面片段
        private static yFn.SFf CreatePageFragment(qoX.Dop document, Guid packageId)
        {
            // An id that is not found stops here with null before any builder is made.
            vzf.wzO package = document.Q09P().Wm04(packageId);
            if (package == null)
                return null;
            c8N.T83 builder = new c8N.T83(document, null, packageId, package.gmh8());
            builder.JC6U();
            return builder.PageFragment;
        }

        private void OnClearSelection(object sender, C20.a2t e)
        {
            // Both trees are cleared, whichever one is currently visible.
            secondTree.NFg(null);
            firstTree.NFg(null);
        }
    }
}
