/*
 * Shows a panel of font mapping rows with a header and an add button, swapping between a
 * placeholder drawing and a scrolling list depending on whether any mappings exist. BuildLayout
 * has to run before the other methods, because it creates the grid, the scroll view and, through
 * BuildEmptyPlaceholder, the placeholder the content panel starts with. Adding creates a mapping,
 * appends it to fontMappings, wraps a row in a host and scrolls to it. A row's RemoveRequested
 * brings control back here to drop the mapping and the host, re-alternate the row values below it
 * and return to the placeholder once the collection is empty.
 */
using System;
using System.Collections.Generic;

namespace UZT
{
    public class HZG : H4h.k4c
    {
        private wfu.Ofq mappingsScrollView;
        private VnM.jni contentPanel;
        private VnM.jni mappingsPanel;
        private Tto.JnPProvider emptyPlaceholder;
        private Eff.wfO addButton;
        private V0H.TextLabel headerLabel;

        /// <summary>
        /// The mapping collection, reached through o0rv(); each row in mappingsPanel edits one
        /// element of it, and adds and removals keep the two in step.
        /// </summary>
        private readonly qca.fcu fontMappings;

        private void BuildLayout()
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            global::Quaratia.SizeD availableSize = this.qhp5().FixedSize;
            // The single column is the available width minus the width of the shared ehXM margin;
            // e.g. a width of 500 with an ehXM width of 40 gives a fixed 460.
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(availableSize.Width - H4h.k4c.ehXM.Width, double.MinValue) });
            // Three fit-sized tracks for the header label, the toolbar and the content panel, in
            // the order they are added below.
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The shared ehXM margin with -5 added to its second edge value.
            grid.Margin = H4h.k4c.ehXM + new global::Quaratia.RectD(0.0, -5.0, 0.0, 0.0);
            grid.eshP(H4h.k4c.thXy);

            this.mappingsPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            this.mappingsPanel.ksCD(true);

            this.headerLabel = new d0Q.UpperCaseTextControl("");
            this.headerLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(145656));

            this.mappingsScrollView = new wfu.Ofq();
            this.mappingsScrollView.hs7F(Quaratia.Platform.BorderStyle.None);
            this.mappingsScrollView.Content = this.mappingsPanel;
            this.mappingsScrollView.hsgv(new global::Quaratia.RectD(0.0));
            this.mappingsScrollView.MsgR(true);
            this.mappingsScrollView.MinimumSize = new global::Quaratia.SizeD(425.0, 310.0);

            VnM.jni toolbarPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            toolbarPanel.Vertical = false;
            toolbarPanel.zsCZ(165.0);

            this.addButton = new gfv.Wf2(uvO.Hv0.add, hVv.VV2.DT1g(wxDc.FxDB.bJku(145686)), 5.0);
            this.addButton.osDP(new EventHandler<C20.a2t>(this.OnAddButtonClick));
            toolbarPanel.AddControls(new GnV.JnP[] { this.addButton });

            grid.AddControls(new GnV.JnP[] { this.headerLabel, toolbarPanel });
            // Must run before the content panel is filled, since emptyPlaceholder is only assigned
            // there.
            BuildEmptyPlaceholder();

            this.contentPanel = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            this.contentPanel.zsCZ(H4h.k4c.thXy);
            // The panel starts with the placeholder; ShowMappingList and ShowEmptyPlaceholder
            // later swap it for the scroll view and back.
            this.contentPanel.AddControl(this.emptyPlaceholder, true);
            grid.AddControl(this.contentPanel, true);
            this.Content = grid;
        }

        private void BuildEmptyPlaceholder()
        {
            VnM.jni placeholderContent = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);

            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(145712));
            titleLabel.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            titleLabel.SetStyleName(wxDc.FxDB.bJku(32816));
            titleLabel.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 10.0);

            // Row of three bars 130, 35 and 35 wide with gaps of 8 and 4, so about 212 wide in
            // total, above a 200-wide bottom bar.
            VnM.jni barRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            barRow.Vertical = false;
            barRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 7.0);

            GnV.JnP wideBar = new GnV.JnP();
            wideBar.MinimumSize = new global::Quaratia.SizeD(130.0, 7.0);
            wideBar.tCsB(wxDc.FxDB.bJku(145828));
            wideBar.Margin = new global::Quaratia.RectD(0.0, 0.0, 8.0, 0.0);

            GnV.JnP middleBar = new GnV.JnP();
            middleBar.MinimumSize = new global::Quaratia.SizeD(35.0, 7.0);
            middleBar.tCsB(wxDc.FxDB.bJku(145828));
            middleBar.Margin = new global::Quaratia.RectD(0.0, 0.0, 4.0, 0.0);

            GnV.JnP lastBar = new GnV.JnP();
            lastBar.MinimumSize = new global::Quaratia.SizeD(35.0, 7.0);
            lastBar.tCsB(wxDc.FxDB.bJku(145828));

            barRow.AddControls(new GnV.JnP[] { wideBar, middleBar, lastBar });

            GnV.JnP bottomBar = new GnV.JnP();
            bottomBar.MinimumSize = new global::Quaratia.SizeD(200.0, 7.0);
            bottomBar.tCsB(wxDc.FxDB.bJku(145828));

            placeholderContent.AddControls(new GnV.JnP[] { titleLabel, barRow, bottomBar });

            this.emptyPlaceholder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            this.emptyPlaceholder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            this.emptyPlaceholder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            this.emptyPlaceholder.Margin = new global::Quaratia.RectD(0.0, 40.0, 0.0, 0.0);
            this.emptyPlaceholder.Content = placeholderContent;
            this.emptyPlaceholder.MinimumSize = new global::Quaratia.SizeD(205.0, 70.0);
        }

        private void AddMappingRow(GYk.SYN mapping)
        {
            FZj.LZC row = new FZj.LZC(mapping);
            // The host, not the row, goes into mappingsPanel; the removal handler reaches it again
            // through row.Parent.
            Tto.JnPProvider rowHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            rowHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            rowHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            rowHost.Content = row;
            row.RemoveRequested += this.OnMappingRowRemoveRequested;
            this.mappingsPanel.AddControl(rowHost, true);
        }

        private void OnMappingRowRemoveRequested(object sender, EventArgs e)
        {
            FZj.LZC row = (FZj.LZC)sender;
            GYk.SYN mapping = row.Mapping;
            // The mapping is removed from the collection before the UI is updated, so the
            // emptiness check further down already sees the new count.
            this.fontMappings.o0rv().Remove(mapping);
            row.RemoveRequested -= this.OnMappingRowRemoveRequested;
            GnV.JnP rowHost = row.Parent;
            // The host's position is taken before it leaves the panel, because the recolouring
            // below starts at that position.
            int removedIndex = Wgh.zgc.GT4Z<GnV.JnP>(this.mappingsPanel, rowHost);
            this.mappingsPanel.cC2p(rowHost);

            if (!Wgh.zgc.PTqx<GYk.SYN>(this.fontMappings.o0rv()))
            {
                ShowEmptyPlaceholder();
                return;
            }
            // Nothing is recoloured when the removed host was the first row, or when its position
            // came back as negative.
            if (removedIndex <= 0)
                return;

            // Rows after the removed one shift up by one, so they are re-alternated from there:
            // positions with the removed host's parity get its value, the others get the value of
            // the row above. E.g. removing position 2 (value A) with position 1 holding B leaves
            // positions 2, 3, 4 as A, B, A.
            int removedParity = removedIndex & 1;
            string removedColor = rowHost.rC29();
            string previousColor = this.mappingsPanel.GetControl(removedIndex - 1).rC29();
            for (int index = removedIndex; index < this.mappingsPanel.GetControlCount(); index++)
            {
                GnV.JnP current = this.mappingsPanel.GetControl(index);
                current.tCsB((index & 1) != removedParity ? previousColor : removedColor);
            }
        }

        private void OnAddButtonClick(object sender, C20.a2t e)
        {
            // Runs first so the scroll view is in the content panel before a row is added and
            // scrolled to.
            ShowMappingList();
            GYk.SYN mapping = new GYk.SYN(this.fontMappings.Vmsi(), GetNewMappingFontName());
            this.fontMappings.o0rv().Add(mapping);
            AddMappingRow(mapping);
            // The new host is the last control in mappingsPanel because AddMappingRow has just
            // appended it, so its bounds are what the view scrolls to.
            this.mappingsScrollView.Msgh(Wgh.zgc.Last<GnV.JnP>(this.mappingsPanel.rs7e()).AbsoluteBounds);
        }

        private string GetNewMappingFontName()
        {
            return xxAk.dxAN.smfz;
        }

        private void ShowEmptyPlaceholder()
        {
            this.contentPanel.cC2p(this.mappingsScrollView);
            this.contentPanel.AddControl(this.emptyPlaceholder, true);
        }

        private void ShowMappingList()
        {
            // Returns unless the placeholder is currently among the content panel's children, so
            // repeated adds don't insert the scroll view a second time.
            if (!Wgh.zgc.zT4Q<GnV.JnP>(this.contentPanel.rs7e(), this.emptyPlaceholder))
                return;
            this.contentPanel.cC2p(this.emptyPlaceholder);
            this.contentPanel.AddControl(this.mappingsScrollView, true);
        }
    }
}
