// Build C's toolbar customize popup: check boxes for the toolbar's buttons, grouped under
// labelled headers in columns, ported from build B's twin Qv2.YvC (B's toolbar lNa.sNZ is C's
// MHD.NHe). B keeps no constructor; C's caller (MHD.NHe.OnCustomizeToolbar,
// "new tjO.dj0(this)" then Show(point)) passes only the toolbar.
// B's boxes are ContextMenuItems.CheckBoxMenuItem, a menu check box that B flips on click; no C
// twin of it is in the tree, so C's check box ctw.ltn (B's LOj.XOw) is used, which flips itself,
// and the click handler that flipped B's box is left out.
//
// Hidden string ids of B's twin with a pinned build C id:
//   31478 -> 31478  panel style name: C's THI.jH1 (B twin ANq.vNu) and Ebc.hbB (B twin
//          TALRELIA.YMt) pass the same id to tCsB/xFEv; also 31036 and 31074 are the same in
//          lNa.sNZ and MHD.NHe.
//   63400 -> 63788  the align group's heading: the readable StylePropertiesPane (B's ids) titles
//          its align section 63400 where C's wuW.NuD.3 (ItI0) titles it 63788.
// The title, reset link, the other group headings, the option and the close button (B 115866 ...
// 116250) are hidden strings whose build C ids are not known, so they are left empty.
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace tjO
{
    /// <summary>
    /// Drop-down panel of toolbar-button check boxes grouped under labelled headers in columns;
    /// checkBoxStates maps each box to the toolbar item it shows or hides.
    /// </summary>
    public class dj0 : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        private readonly MHD.NHe stateModel;
        private readonly nfA.afH flyout;
        private readonly TwoWayCollections.TwoWayDictionary<ctw.ltn, HAk.ToolbarItem> checkBoxStates;
        private bool suppressUpdates;

        /// <summary>
        /// Builds the panel for the toolbar and puts it in its own popup, shown by Show.
        /// </summary>
        public dj0(MHD.NHe a)
        {
            VxDz.txDm.oWct5B();
            checkBoxStates = new TwoWayCollections.TwoWayDictionary<ctw.ltn, HAk.ToolbarItem>();
            stateModel = a;
            InitializeLayout();
            flyout = new nfA.afH(true);
            flyout.fsxn(this);
        }

        void InitializeLayout()
        {
            tCsB(wxDc.FxDB.bJku(31478));
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            V0H.TextLabel titleLabel = new V0H.TextLabel(string.Empty, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            Eff.wfO resetLink = new Eff.wfO(string.Empty, ControlSize.Regular, false, true, ControlContext.Panel)
            {
                Link = true
            };
            resetLink.osDP(new EventHandler<C20.a2t>(OnResetClicked));

            global::MelsaVan.Models.Grid.GridTrackSizeList headerPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            headerPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            headerPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            headerPanel.Margin = new global::Quaratia.RectD(25d, 28d, 25d, 0d);
            headerPanel.AddControls(new GnV.JnP[] { titleLabel, resetLink });

            global::MelsaVan.Models.Grid.GridTrackSizeList columnsPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            columnsPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            columnsPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            columnsPanel.Margin = new global::Quaratia.RectD(25d, 20d, 25d, 0d);
            columnsPanel.cshi(30d);

            List<VnM.jni> columns = new List<VnM.jni>();
            double columnWidth = 0d;
            columns.Add(CreateColumn(ref columnWidth,
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, new HAk.ToolbarItem[] { stateModel.ClipboardButtons }),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.SelectionGroup),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.InsertGroup.Q8l())));
            columns.Add(CreateColumn(ref columnWidth,
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.DrawGroup),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.ArrangeGroup),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.GroupingGroup)));
            // Union drops duplicates, so an item found in more than one of these lists gets only one
            // box.
            columns.Add(CreateColumn(ref columnWidth,
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(hVv.VV2.DT1g(wxDc.FxDB.bJku(63788)), stateModel.AlignGroup.Union<HAk.ToolbarItem>(stateModel.HorizontalAlignGroup).Union<HAk.ToolbarItem>(stateModel.VerticalAlignGroup)),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.DistributeGroup.Union<HAk.ToolbarItem>(stateModel.DistributeButtonsGroup))));
            columns.Add(CreateColumn(ref columnWidth,
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.LockGroup),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.ViewGroup),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.ZoomGroup)));
            // Every right-side item but the last goes in the first group and the last gets a group
            // of its own, so RightButtons needs at least one item or Last throws.
            columns.Add(CreateColumn(ref columnWidth,
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, stateModel.RightButtons.Take<HAk.ToolbarItem>(stateModel.RightButtons.Count - 1)),
                new ValueTuple<string, IEnumerable<HAk.ToolbarItem>>(string.Empty, new HAk.ToolbarItem[] { stateModel.RightButtons.Last<HAk.ToolbarItem>() })));
            // Runs after all columns are built, because columnWidth only holds the widest box once
            // every group has been added. Every box then gets that same width.
            foreach (ctw.ltn key in checkBoxStates.Keys)
            {
                key.Width = columnWidth;
            }
            columnsPanel.AddControlRange(columns);

            VnM.jni footer = new VnM.jni(false, 20d, true, (IEnumerable<GnV.JnP>)null);
            ctw.ltn optionCheckBox = new ctw.ltn(string.Empty, ControlSize.Regular, true, stateModel.DisplayOptionEnabled, false, true);
            optionCheckBox.Av6m(new EventHandler(OnOptionSelectedChanged));
            Eff.wfO closeButton = new Eff.wfO(string.Empty, ControlSize.Regular, false, true, ControlContext.Panel);
            closeButton.esGr(true);
            closeButton.osDP(new EventHandler<C20.a2t>(OnCloseClicked));
            footer.AddControls(new GnV.JnP[] { optionCheckBox, closeButton });

            Tto.JnPProvider footerHost = new Tto.JnPProvider(LayoutAlignment.Right, LayoutAlignment.Bottom, default(global::Quaratia.RectD));
            footerHost.Content = footer;
            footerHost.Margin = new global::Quaratia.RectD(0d, 5d, 25d, 15d);
            AddControls(new GnV.JnP[] { headerPanel, columnsPanel, footerHost });
        }

        /// <summary>
        /// Stacks one labelled group per tuple. The width passed by ref is shared by all columns,
        /// not reset for each one.
        /// </summary>
        VnM.jni CreateColumn(ref double a, params ValueTuple<string, IEnumerable<HAk.ToolbarItem>>[] infos)
        {
            VnM.jni column = new VnM.jni(true, 20d, true, (IEnumerable<GnV.JnP>)null);
            int index = 0;
            while (index < infos.Length)
            {
                ValueTuple<string, IEnumerable<HAk.ToolbarItem>> valueTuple = infos[index];
                column.AddControl(CreateGroup(valueTuple.Item1, valueTuple.Item2, ref a), true);
                ++index;
            }
            return column;
        }

        /// <summary>
        /// Adds a header and then one check box per toolbar item, with each box registered in
        /// checkBoxStates.
        /// </summary>
        VnM.jni CreateGroup(string a, IEnumerable<HAk.ToolbarItem> b, ref double c)
        {
            VnM.jni group = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            group.AddControl(CreateHeader(a), true);
            global::Geometry.Vector2D location = new global::Geometry.Vector2D(0d, 0d);
            foreach (HAk.ToolbarItem current in b)
            {
                ctw.ltn key = new ctw.ltn(current.GetLabelText(), ControlSize.Regular, true, current.GetIsEffectivelyShown(), false, true);
                key.Font = norratra.HtN.Current.yvN3();
                key.Location = location;
                checkBoxStates.Add(key, current);
                key.Av6m(new EventHandler(OnCheckBoxSelectedChanged));
                // Widest box seen so far, across all groups.
                c = Math.Max(c, key.Width);
                Tto.JnPProvider host = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Bottom, default(global::Quaratia.RectD));
                host.Content = key;
                group.AddControl(host, true);
                // The next box goes directly below this one.
                location.Y = location.Y + key.Height;
            }
            return group;
        }

        static V0H.TextLabel CreateHeader(object text)
        {
            V0H.TextLabel label = new V0H.TextLabel((string)text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 5d);
            label.Font = norratra.HtN.Current.yvN3().Pm5K();
            return label;
        }

        void OnOptionSelectedChanged(object a, EventArgs b)
        {
            stateModel.DisplayOptionEnabled = ((ctw.ltn)a).Selected;
        }

        void OnCheckBoxSelectedChanged(object a, EventArgs b)
        {
            ctw.ltn box = (ctw.ltn)a;
            // The item always follows its box. Only the layout update is skipped while
            // suppressUpdates is set.
            checkBoxStates[box].UpdateVisibility(box.Selected, false);
            if (suppressUpdates)
                return;
            stateModel.UpdateLayout();
        }

        void OnCloseClicked(object sender, C20.a2t e)
        {
            flyout.Hide();
        }

        void OnResetClicked(object a, C20.a2t b)
        {
            // Each Selected assignment below raises OnCheckBoxSelectedChanged. The scope sets
            // suppressUpdates for the loop so that the layout update runs once, after it.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetSuppressUpdates), false))
            {
                foreach (List<HAk.ToolbarItem> states in stateModel.AllGroups)
                {
                    foreach (HAk.ToolbarItem current in states)
                    {
                        // An insert group is synced through its children, not by itself.
                        CAo.hAY group = current as CAo.hAY;
                        if (group != null)
                            group.Q8l().ForEach(new Action<HAk.ToolbarItem>(SyncChildCheckBox));
                        else
                            SyncCheckBox(current);
                    }
                }
                stateModel.UpdateLayout();
            }
        }

        void SyncCheckBox(HAk.ToolbarItem a)
        {
            // The item must have a box from CreateGroup, or there is no key to find.
            checkBoxStates.GetKeyFromValue(a).Selected = a.IsDefault;
        }

        public void Show(global::Geometry.Vector2D location)
        {
            if (flyout.Isx0())
                AppRuntime.AppHost.Services.xCti(flyout, location, null);
        }

        void SetSuppressUpdates(bool a) => suppressUpdates = a;

        void SyncChildCheckBox(HAk.ToolbarItem a) => SyncCheckBox(a);
    }
}
