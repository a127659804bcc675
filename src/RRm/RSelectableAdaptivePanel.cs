/*
 * Shows a package list in which every row starts marked as selected and lets the user toggle rows
 * one at a time or all at once, then reports which package ids were kept and which were left out.
 * The constructor builds the layout first, because rows are added to panelList, then adds one row
 * per package and records the row-to-id mapping in rowIds. The four button handlers keep each
 * row's first-cell status text and the selectedIds list in step. OnApply, registered after the
 * rows, turns that list and rowIds into the two public id collections.
 */
using System;
using System.Collections.Generic;

namespace RRm
{
    public class RSelectableAdaptivePanel : H4h.k4c
    {
        private global::MelsaVan.Models.Grid.GridTrackSizeList listGrid;
        private k0J.s0k panelList;
        /// <summary>
        /// Ids of rows currently marked selected, kept matching the status texts. Select All and
        /// Deselect All assign a new list rather than changing this one in place.
        /// </summary>
        private List<Guid> selectedIds;

        /// <summary>
        /// Status texts written into each row's first cell; loaded once by the static constructor
        /// and shared by every row and handler.
        /// </summary>
        private static readonly string SelectedText;
        private static readonly string DeselectedText;

        /// <summary>
        /// Maps each row control to its package id, so handlers that only know the chosen row can
        /// find its id. It is filled only in the constructor, so its values are the full id set.
        /// </summary>
        private readonly sPO.LPv<GnV.JnP, Guid> rowIds;

        static RSelectableAdaptivePanel()
        {
            // The Select and Deselect buttons are captioned with these same lookup keys, so each
            // caption matches the status it writes.
            SelectedText = hVv.VV2.DT1g(wxDc.FxDB.bJku(176170));
            DeselectedText = hVv.VV2.DT1g(wxDc.FxDB.bJku(176190));
        }

        /// <summary>
        /// Null until an apply finds at least one row left out.
        /// </summary>
        public ICollection<Guid> DeselectedPanelIds { get; private set; }

        /// <summary>
        /// An empty selection at apply time leaves this null rather than an empty list.
        /// </summary>
        public List<Guid> SelectedPanelIds { get; private set; }

        /// <summary>
        /// One row per package with its owner text, all starting included, so the local copies
        /// are kept unless the user leaves rows out. Both id sets are published when the dialog
        /// closes (see OnApply).
        /// </summary>
        public RSelectableAdaptivePanel(sPO.LPv<vzf.wzO, string> packages)
        {
            VxDz.txDm.oWct5B();
            rowIds = new sPO.LPv<GnV.JnP, Guid>();
            selectedIds = new List<Guid>();
            BuildLayout();
            foreach (var entry in packages)
            {
                // Three cells matching the header: status, the package's rmhH() text, and the
                // owner text, with null turned into an empty string.
                panelList.MsMu(new string[] { SelectedText, entry.Key.rmhH(), entry.Value ?? "" });
                // The row just added is read back at index Tsyt() - 1 and used as the key, so its
                // package id can be found from the row control later.
                rowIds[panelList.msyh(panelList.Tsyt() - 1)] = entry.Key.PackageId;
                // Each package starts selected, matching the SelectedText in its first cell.
                selectedIds.Add(entry.Key.PackageId);
            }
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnApply));
        }

        private void BuildLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList outerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            outerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // One stretching column: the hint gets a row fitted to its content and the inner grid
            // takes the remaining height.
            outerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            outerGrid.eshP(5d);

            V0H.TextLabel hint = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            hint.Qs8T(true);
            hint.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(175306));

            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // The list takes the spare width while the button column is fixed at 180.
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(180d, double.MinValue) });
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.eshP(5d);
            listGrid = grid;

            k0J.s0k list = new k0J.s0k();
            // These three headers line up with the three texts each row receives in the
            // constructor.
            list.Header = new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(92752)), hVv.VV2.DT1g(wxDc.FxDB.bJku(176106)), hVv.VV2.DT1g(wxDc.FxDB.bJku(176138)) };
            panelList = list;

            Tto.JnPProvider buttonPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            // Keeps the buttons at the top of their column instead of spread down beside the list.
            buttonPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Near;

            VnM.jni buttonStack = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            buttonStack.zsCZ(5d);

            Eff.wfO selectButton = new Eff.wfO();
            selectButton.Qs8T(true);
            selectButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(176170));
            selectButton.osDP(new EventHandler<C20.a2t>(OnSelectClick));

            Eff.wfO deselectButton = new Eff.wfO();
            deselectButton.Qs8T(true);
            deselectButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(176190));
            deselectButton.osDP(new EventHandler<C20.a2t>(OnDeselectClick));

            Eff.wfO selectAllButton = new Eff.wfO();
            selectAllButton.Qs8T(true);
            selectAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(176210));
            selectAllButton.osDP(new EventHandler<C20.a2t>(OnSelectAllClick));

            Eff.wfO deselectAllButton = new Eff.wfO();
            deselectAllButton.Qs8T(true);
            deselectAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(176246));
            deselectAllButton.osDP(new EventHandler<C20.a2t>(OnDeselectAllClick));

            buttonStack.AddControls(new GnV.JnP[] { selectButton, deselectButton, selectAllButton, deselectAllButton });
            buttonPanel.AddControl(buttonStack, true);
            listGrid.AddControls(new GnV.JnP[] { panelList, buttonPanel });
            outerGrid.AddControls(new GnV.JnP[] { hint, listGrid });
            Content = outerGrid;
        }

        private void OnDeselectClick(object sender, C20.a2t e)
        {
            // Works only on the row returned by usTS(); when none is returned the click does
            // nothing.
            VnM.jni row = panelList.usTS();
            if (row is { })
            {
                // Cell 0 of every row is the status column.
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = DeselectedText;
                // Does nothing if the id was already deselected.
                selectedIds.Remove(rowIds[row]);
            }
        }
        private void OnApply(object sender, h2J.VariableEventArgs e)
        {
            // With nothing selected the property keeps its previous value. When set, it receives
            // selectedIds itself, not a copy.
            if (selectedIds.Count != 0)
            {
                SelectedPanelIds = selectedIds;
            };

            // Deselected ids are all row ids minus the selected ones: with rows A, B, C and A and
            // C selected, remaining starts as A, B, C and ends as B. List.Remove drops only the
            // first match per selected id.
            List<Guid> remaining = new List<Guid>(rowIds.Values);
            foreach (Guid id in selectedIds)
            {
                remaining.Remove(id);
            }

            if (remaining.Count != 0)
            {
                DeselectedPanelIds = remaining;
            }
        }
        private void OnDeselectAllClick(object sender, C20.a2t e)
        {
            // Assigning a new list leaves any list already handed out by OnApply with its
            // contents.
            selectedIds = new List<Guid>();
            foreach (VnM.jni row in panelList.Items)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = DeselectedText;
            }
        }
        private void OnSelectAllClick(object sender, C20.a2t e)
        {
            foreach (VnM.jni row in panelList.Items)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                statusLabel.Text = SelectedText;
            }

            // Rebuilt from the id of every row, one entry per row, so ids deselected earlier
            // return without repeats.
            selectedIds = new List<Guid>(rowIds.Values);
        }
        private void OnSelectClick(object sender, C20.a2t e)
        {
            VnM.jni selected = panelList.usTS();
            if (selected is VnM.jni row)
            {
                V0H.TextLabel statusLabel = row.GetControl(0) as V0H.TextLabel;
                // The label is set before the duplicate check, so an already selected row still
                // has its text rewritten; the check keeps selectedIds from holding the same id
                // twice.
                statusLabel.Text = SelectedText;
                if (selectedIds.Contains(rowIds[row])) { return; }
                selectedIds.Add(rowIds[row]);
            }
        }
    }
}
