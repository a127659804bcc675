/*
 * Edits the web fonts held in the fcu configuration's s0ry() collection, with one WebFontRow in
 * rowsPanel for each vYV. contentHost shows either scrollViewer with the rows or the placeholder.
 * Setting Configuration rebuilds the rows. The add handler appends a new font to the collection
 * and to the panel in the same order, and a row's remove request takes its font out of both. After
 * each such change UpdateSeparators gives every row but the last a separator. Configuration must
 * be set before either handler runs, because both dereference it.
 */
namespace NZr
{
    using Quaratia.Platform;
    using UxuM = global::Quaratia.SizeD;
    using global::MelsaVan.Models.Grid;
    using GnV;
    using hVv;
    using iY3;
    using kZ1;
    using qca;
    using SxQx = global::Quaratia.RectD;
    using System;
    using System.Collections.Generic;
    using Tto;
    using UZT;
    using V0H;
    using VnM;
    using wfu;
    using Wgh;
    using wxDc;

    public class WebFontsPanel : JnPProvider
    {
        private readonly Ofq scrollViewer;
        private jni rowsPanel;
        private JnPProvider placeholder;
        private Eff.wfO addButton;
        private Eff.wfO dialogButton;
        private TextLabel titleLabel;
        private GridTrackSizeList contentHost;
        private fcu configuration;

        private void BuildPlaceholder()
        {
            // Builds the view shown when there are no fonts: a message above a row of three short
            // bars and one long bar, each 7 units tall, all styled through tCsB with the same
            // value.
            jni content = new jni(true, 0.0, true, (IEnumerable<JnP>) null);

            TextLabel message = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            message.Text = VV2.DT1g(FxDB.bJku(148512));
            message.HorizontalAlignment = AxStringAlignment.Center;
            message.SetStyleName(FxDB.bJku(32816));
            message.Margin = new SxQx(0.0, 0.0, 0.0, 10.0);

            jni shortBars = new jni(true, 0.0, true, (IEnumerable<JnP>) null);
            shortBars.Vertical = false;
            shortBars.Margin = new SxQx(0.0, 0.0, 0.0, 7.0);

            JnP firstBar = new JnP();
            firstBar.MinimumSize = new UxuM(130.0, 7.0);
            firstBar.tCsB(FxDB.bJku(145828));
            firstBar.Margin = new SxQx(0.0, 0.0, 8.0, 0.0);
            JnP secondBar = new JnP();
            secondBar.MinimumSize = new UxuM(35.0, 7.0);
            secondBar.tCsB(FxDB.bJku(145828));
            secondBar.Margin = new SxQx(0.0, 0.0, 4.0, 0.0);
            JnP thirdBar = new JnP();
            thirdBar.MinimumSize = new UxuM(35.0, 7.0);
            thirdBar.tCsB(FxDB.bJku(145828));
            shortBars.AddControls(new JnP[] { firstBar, secondBar, thirdBar });

            JnP longBar = new JnP();
            longBar.MinimumSize = new UxuM(200.0, 7.0);
            longBar.tCsB(FxDB.bJku(145828));

            content.AddControls(new JnP[] { message, shortBars, longBar });

            // frame is centred and kept at least 205 by 70, and host fills contentHost so that
            // frame can centre inside it.
            JnPProvider frame = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            frame.HorizontalAlignment = LayoutAlignment.Center;
            frame.VerticalAlignment = LayoutAlignment.Near;
            frame.Margin = new SxQx(0.0, 40.0, 0.0, 0.0);
            frame.Content = content;
            frame.MinimumSize = new UxuM(205.0, 70.0);

            JnPProvider host = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            host.HorizontalAlignment = LayoutAlignment.Fill;
            host.VerticalAlignment = LayoutAlignment.Fill;
            host.Content = frame;
            this.placeholder = host;
        }

        public fcu Configuration
        {
            get
            {
                return this.configuration;
            }
            set
            {
                this.configuration = value;
                // Old rows are cleared first, so assigning a new configuration never leaves rows
                // from the previous one.
                this.rowsPanel.ClearControls();
                // The list view is used only when zgc.PTqx returns true for s0ry(); otherwise the
                // placeholder replaces the scroll viewer.
                if (zgc.PTqx<vYV>(this.configuration.s0ry()))
                {
                    this.ShowList();
                    foreach (vYV font in this.configuration.s0ry())
                    {
                        this.AddRow(font);
                    }
                    // Separators are set after every row exists, because the last index depends on
                    // the final row count.
                    this.UpdateSeparators();
                    this.rowsPanel.Invalidate(false, false);
                }
                else
                {
                    this.ShowPlaceholder();
                }
            }
        }

        private void AddRow(vYV font)
        {
            // The panel subscribes to each row so that a row's remove button can reach back and
            // edit the shared collection.
            WebFontRow row = new WebFontRow(font);
            row.RemoveRequested += new EventHandler(this.OnRowRemoveRequested);
            this.rowsPanel.AddControl(row, true);
        }

        /// <summary>
        /// Shows a separator below each row except the last. With 3 rows, lastIndex is 2, so rows 0
        /// and 1 show one and row 2 does not. With 0 rows, lastIndex is -1 and the loop never runs.
        /// Every control in rowsPanel must be a WebFontRow or the cast throws.
        /// </summary>
        private void UpdateSeparators()
        {
            int lastIndex = zgc.Count(this.rowsPanel.rs7e()) - 1;
            int index = 0;
            while (index < zgc.Count(this.rowsPanel.rs7e()))
            {
                ((WebFontRow) this.rowsPanel.GetControl(index)).SetSeparatorVisible(index != lastIndex);
                index++;
            }
        }

        /// <summary>
        /// Keeps the collection and the panel in step: the row's font is removed from s0ry(), the
        /// handler is detached and the row leaves rowsPanel. Separators are then recomputed so the
        /// new last row drops its separator.
        /// </summary>
        private void OnRowRemoveRequested(object sender, EventArgs e)
        {
            WebFontRow row = (WebFontRow) sender;
            vYV font = row.Font;
            this.configuration.s0ry().Remove(font);
            row.RemoveRequested -= new EventHandler(this.OnRowRemoveRequested);
            zgc.GT4Z<JnP>(this.rowsPanel, row);
            this.rowsPanel.cC2p(row);
            this.UpdateSeparators();
            // Removing the last font switches back to the placeholder.
            if (!zgc.PTqx<vYV>(this.configuration.s0ry()))
            {
                this.ShowPlaceholder();
            }
        }

        /// <summary>
        /// ShowList runs first so the scroll viewer is in contentHost before the new row is laid
        /// out and its bounds are passed to scrollViewer.Msgh. The new vYV starts from Vmsi() and
        /// an empty string.
        /// </summary>
        private void OnAddClicked(object sender, C20.a2t e)
        {
            this.ShowList();
            vYV font = new vYV(this.configuration.Vmsi(), "");
            this.configuration.s0ry().Add(font);
            this.AddRow(font);
            // The row that was last until now gets its separator back here.
            this.UpdateSeparators();
            this.scrollViewer.Msgh(zgc.Last<JnP>(this.rowsPanel.rs7e()).AbsoluteBounds);
        }

        private void OnDialogClicked(object sender, C20.a2t e)
        {
            new HZG(this.configuration).Khp2();
        }

        /// <summary>
        /// Swaps unconditionally, with no check on what contentHost currently holds.
        /// </summary>
        private void ShowPlaceholder()
        {
            this.contentHost.cC2p(this.scrollViewer);
            this.contentHost.AddControl(this.placeholder, true);
        }

        private void ShowList()
        {
            // The swap happens only while the placeholder is in contentHost, so repeated calls
            // during adds never insert the scroll viewer twice.
            if (zgc.zT4Q<JnP>(this.contentHost.rs7e(), this.placeholder))
            {
                this.contentHost.cC2p(this.placeholder);
                this.contentHost.AddControl(this.scrollViewer, true);
            }
        }
    }
}
