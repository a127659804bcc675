/*
 * Builds a panel with a sidebar next to an output grid, and wires the sidebar's controls to the
 * handlers below. The sidebar has a two-button source selector, an item list and two buttons.
 * Picking a selector button points the item list at one of two values taken from HtN.avcn(). The
 * extract handler loads every ".png" entry of Hv0.All and shows the pages of each as a grid row,
 * with a matching text summary above it. ConstructContent must run first, because the handlers
 * read the fields it assigns.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using UxuM = global::Quaratia.SizeD;
using C20;
using global::MelsaVan.Models.Grid;
using Eff;
using GnV;
using norratra;
using AppRuntime;
using pxAF;
using SxQx = global::Quaratia.RectD;
using S2p;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PxAo;
using uvO;
using V0H;
using VnM;
using wfu;
using System.Diagnostics;
using MelsaVan.Models.Grid;
using tvx;
using x0G;
using ctw;
using H4h;
using t78;
using hxuX;
using GxQJ;
using Gx7D;
using Jx7p;
using P0y;

namespace X4N
{

    #region Forms & Controls

    public partial class Q43 : k4c
    {
        /// <summary>
        /// Filled only by ExtractButton_Pressed, which clears it first, so each press replaces the
        /// earlier output.
        /// </summary>
        private GridTrackSizeList outputGrid;
        private U7a itemList;
        private ltn firstSourceButton;
        private ltn secondSourceButton;
        /// <summary>
        /// Holds the two source buttons; the selection handler compares its current selection with
        /// each button by reference.
        /// </summary>
        private g08 sourceSelector;
    }

    #endregion
}

namespace X4N
{

    #region Forms & Controls

    public partial class Q43 : k4c
    {
        /// <summary>
        /// Assigns every field of the class, so it must run before any handler fires.
        /// </summary>
        private void ConstructContent()
        {
            GridTrackSizeList panel;

            panel = new GridTrackSizeList();
            panel.Margin = new SxQx(10d, 10d, 10d, 10d);
            panel.eshP(10d);
            panel.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
            panel.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });

            var sidebar = new jni(true, 0d, true, null);

            outputGrid = new GridTrackSizeList();
            outputGrid.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.OneProportion });
            outputGrid.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });

            firstSourceButton = new ltn("Option 1", ControlSize.Regular, true, true, false, true);
            secondSourceButton = new ltn("Option 2", ControlSize.Regular, true, false, false, true);

            var sourceButtons = new jni(true, 0d, true, null);
            sourceButtons.AddControls(new JnP[] { firstSourceButton, secondSourceButton });

            sourceSelector = new g08();
            sourceSelector.AddControl(sourceButtons, true);
            sourceSelector.cvXz(SourceSelector_SelectionChanged);
            sidebar.AddControl(sourceSelector, true);

            itemList = new U7a(new List<NxQk>(), new List<Dxup>(), new List<LinearGradient>(), new List<ThreePointGradient>(), null, false);
            itemList.xpI(false);
            // Starts the list on avG7(), the same source the first button's branch selects, so the
            // initial list matches the first option.
            itemList.FpC(new Dxup(HtN.avcn().avG7()));
            itemList.spA(ItemList_ItemViewed);
            sidebar.AddControl(itemList, true);

            var openTempButton = new wfO("Open Temp AppData Directory", ControlSize.Regular, false, true, ControlContext.Panel);
            openTempButton.osDP(OpenTempButton_Pressed);
            sidebar.AddControl(openTempButton, true);

            var extractButton = new wfO("Extract image group", ControlSize.Regular, false, true, ControlContext.Panel);
            extractButton.osDP(ExtractButton_Pressed);
            sidebar.AddControl(extractButton, true);

            panel.AddControls(new JnP[] { sidebar, outputGrid });

            AddControl(panel, true);
        }

        #region events_handlers

        private void SourceSelector_SelectionChanged(object sender, evs e)
        {
            // If the selection is neither button, neither branch runs and the list keeps its
            // current source.
            if (sourceSelector.xvXp() == secondSourceButton)
            {
                itemList.FpC(new Dxup(HtN.avcn().gvGV()));
            }
            else if (sourceSelector.xvXp() == firstSourceButton)
            {
                itemList.FpC(new Dxup(HtN.avcn().avG7()));
            }
        }

        private void ItemList_ItemViewed(object sender, ValueEventArgs<NxQk> e)
        {
            throw new NotImplementedException();
        }

        private void ExtractButton_Pressed(object sender, a2t e)
        {
            // Removes the previous output so that repeated presses do not stack results.
            outputGrid.ClearControls();

            var grid = new GridTrackSizeList();
            grid.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit });

            // Counts only accepted entries; for example, three ".png" keys fill grid rows 0, 1 and
            // 2, with no gaps for skipped keys.
            var row = 0;
            var sb = new StringBuilder();

            foreach (var kv in Hv0.All)
            {
                // The match is case-sensitive, so a key ending in ".PNG" is skipped.
                if (!kv.Key.EndsWith(".png"))
                    continue;

                var group = FxAY.Load(kv.Value);
                group.FmeY(AppHost.DebugConsole.QChJ(LineHeightOptions.Default), null);

                // Replace removes every ".png" in the key, not only the suffix; for example,
                // "a.png.png" becomes "a".
                var label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = kv.Key.Replace(".png", "") };
                var item = new wfO(group, UxuM.Zero, false, true, null);
                var stack = new jni(true, 0d, true, null);

                // The summary builds one line per group; a group "icons" with pages p1 and p2
                // gives " - icons: - p1 - p2".
                sb.Append(string.Format(" - {0}:", label.Text));

                foreach (var page in group.rmch())
                {
                    var pageRow = new jni(false, 0d, true, null);

                    var pageLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    pageLabel.hs7F(BorderStyle.FixedSingle);
                    pageLabel.Margin = new SxQx(2d);
                    pageLabel.Text = page.smow();

                    // Each page row places a 10 by 10 spacer before the bordered page label.
                    pageRow.AddControls(new JnP[]
                    {
                        new JnP()
                        {
                            Size = new UxuM(10d, 10d),
                        }
                        , pageLabel
                    });

                    sb.Append(" - " + page.smow());

                    stack.AddControl(pageRow, true);
                }

                sb.AppendLine();

                grid.Astz(row++, GridTrackSize.Fit, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, new JnP[] { label, item, stack });
            }

            // The summary is added first, with a fixed height of 80, so it takes the first of
            // outputGrid's two tracks and the result grid takes the second.
            var summary = new Ofq(null);
            summary.MsgR(true);
            var summaryText = new H0b();
            summaryText.Font = new gxAJ("Segoe UI", 10d);
            summaryText.Fvj7(true);
            summaryText.Text = sb.ToString();
            summary.Content = summaryText;
            summary.Height = 80d;
            outputGrid.AddControl(summary, true);

            var result = new Ofq(null);
            result.MsgR(true);
            result.Content = grid;
            outputGrid.AddControl(result, true);
        }

        private void OpenTempButton_Pressed(object sender, a2t e)
        {
            // UseShellExecute is needed because a directory is not an executable; the shell opens
            // it with the system's default handler.
            Process.Start(new ProcessStartInfo(Path.Combine(AppHost.Storage.AppTemporaryPath, "TemplateGenerator", "web")) { UseShellExecute = true });
        }

        #endregion

    }

    #endregion
}
