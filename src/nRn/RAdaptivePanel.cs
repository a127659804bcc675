/*
 * Shows a package list in which every row starts unmarked and lets the user mark rows one at a
 * time or all at once, then reports the marked package ids. The constructor builds the layout
 * before adding rows, since rows go into panelList, and records in rowIds which package id each
 * row control belongs to. The four button handlers keep each row's first-cell status text and the
 * selectedIds list in step. OnApply, registered after the rows, publishes the result to
 * SelectedPanelIds only when something is marked.
 */
using System;
using System.Collections.Generic;

namespace nRn
{
    public class RAdaptivePanel : H4h.k4c
    {
        /// <summary>
        /// Title shown above the hint; BuildLayout places it in the first row of the outer grid.
        /// </summary>
        private V0H.TextLabel titleLabel;
        private global::MelsaVan.Models.Grid.GridTrackSizeList listGrid;
        private k0J.s0k panelList;

        private static readonly string UnselectedText;
        private static readonly string SelectedText;

        /// <summary>
        /// Row control to package id, filled only in the constructor, so its values are the full id
        /// set that Select All copies.
        /// </summary>
        private readonly sPO.LPv<GnV.JnP, System.Guid> rowIds;
        /// <summary>
        /// Marked ids, kept matching the status texts; starts empty because no row starts marked.
        /// </summary>
        private List<Guid> selectedIds;

        static RAdaptivePanel()
        {
            // The Deselect and Select buttons reuse these two lookup keys, so each button's
            // caption is the status it writes.
            UnselectedText = hVv.VV2.DT1g(wxDc.FxDB.bJku(174964));
            SelectedText = hVv.VV2.DT1g(wxDc.FxDB.bJku(174990));
        }

        /// <summary>
        /// Stays null until an apply finds at least one marked id, so an empty selection never
        /// shows up as an empty sequence.
        /// </summary>
        public IEnumerable<Guid> SelectedPanelIds { get; private set; }

        /// <summary>
        /// One row per package, all starting unmarked, so nothing is chosen unless the user marks
        /// it. The marked ids are published when the dialog closes (see OnApply). The flag and
        /// the owner texts are not shown in this two-column list.
        /// </summary>
        public RAdaptivePanel(bool forceMode, sPO.LPv<vzf.wzO, string> packages)
        {
            VxDz.txDm.oWct5B();
            rowIds = new sPO.LPv<GnV.JnP, System.Guid>();
            selectedIds = new List<Guid>();
            BuildLayout();
            foreach (var entry in packages)
            {
                // Two cells, status then the package's rmhH() text, matching the two headers.
                panelList.MsMu(new string[] { UnselectedText, entry.Key.rmhH() });
                // The row just added is read back at index Tsyt() - 1 and keyed to its package id;
                // nothing goes into selectedIds, matching the unmarked status.
                rowIds[panelList.msyh(panelList.Tsyt() - 1)] = entry.Key.PackageId;
            }
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnApply));
        }

        private void BuildLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList outerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            outerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // Title and hint get rows fitted to their content; the list area takes the remaining
            // height.
            outerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            outerGrid.eshP(5d);

            V0H.TextLabel title = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.Qs8T(true);
            title.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(174230));
            titleLabel = title;

            V0H.TextLabel hint = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            hint.Qs8T(true);
            hint.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(174532));

            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // The list takes the spare width while the button column is fixed at 180.
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(180d, double.MinValue) });
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.eshP(5d);
            listGrid = grid;

            k0J.s0k list = new k0J.s0k();
            list.Header = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(92752)), hVv.VV2.DT1g(wxDc.FxDB.bJku(163326)) };
            panelList = list;

            Tto.JnPProvider buttonPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            // Keeps the buttons at the top of their column.
            buttonPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;

            VnM.jni buttonStack = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            buttonStack.zsCZ(5d);

            Eff.wfO deselectButton = new Eff.wfO();
            deselectButton.Qs8T(true);
            deselectButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(174964));
            deselectButton.osDP(new EventHandler<C20.a2t>(OnDeselectClick));

            Eff.wfO selectButton = new Eff.wfO();
            selectButton.Qs8T(true);
            selectButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(174990));
            selectButton.osDP(new EventHandler<C20.a2t>(OnSelectClick));

            Eff.wfO deselectAllButton = new Eff.wfO();
            deselectAllButton.Qs8T(true);
            deselectAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(175030));
            deselectAllButton.osDP(new EventHandler<C20.a2t>(OnDeselectAllClick));

            Eff.wfO selectAllButton = new Eff.wfO();
            selectAllButton.Qs8T(true);
            selectAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(175064));
            selectAllButton.osDP(new EventHandler<C20.a2t>(OnSelectAllClick));

            buttonStack.AddControls(new GnV.JnP[] { deselectButton, selectButton, deselectAllButton, selectAllButton });
            buttonPanel.AddControl(buttonStack, true);
            listGrid.AddControls(new GnV.JnP[] { panelList, buttonPanel });
            outerGrid.AddControls(new GnV.JnP[] { titleLabel, hint, listGrid });
            Content = outerGrid;
        }

        private void OnApply(object sender, h2J.VariableEventArgs e)
        {

            // With nothing marked the property keeps its previous value. When set, it receives
            // selectedIds itself, not a copy.
            if (selectedIds.Count != 0)
            {
                SelectedPanelIds = selectedIds;
            };
        }

        private void OnSelectClick(object sender, C20.a2t e)
        {
            // Acts only on the row returned by usTS(); the type pattern also rejects null, so with
            // no row the click is ignored.
            VnM.jni selected = panelList.usTS();
            if (selected is VnM.jni row)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                // The label is written before the duplicate check, so clicking an already marked
                // row still refreshes its text, while the check keeps each id in selectedIds once.
                statusLabel.Text = SelectedText;
                if (selectedIds.Contains(rowIds[row])) { return; }
                selectedIds.Add(rowIds[row]);
            }
        }

        private void OnDeselectClick(object sender, C20.a2t e)
        {
            VnM.jni selected = panelList.usTS();
            if (selected is VnM.jni row)
            {
                // Cell 0 of every row is the status column.
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = UnselectedText;
                // Does nothing if the id was not marked.
                selectedIds.Remove(rowIds[row]);
            }
        }

        private void OnDeselectAllClick(object sender, C20.a2t e)
        {
            // Assigning a new list leaves any list already published by OnApply unchanged.
            selectedIds = new List<Guid>();
            foreach (VnM.jni row in panelList.Items)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = UnselectedText;
            }
        }

        private void OnSelectAllClick(object sender, C20.a2t e)
        {
            foreach (VnM.jni row in panelList.Items)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = SelectedText;
            }

            // Rebuilt from the id of every row, one entry per row, so earlier single marks cannot
            // leave repeats.
            selectedIds = new List<Guid>(rowIds.Values);
        }
    }
}
