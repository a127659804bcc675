/*
 * Builds a hidden list of rows from tqP.zql.ptRF, where each tuple becomes either a plain label or
 * a JeN row that pairs a label with a right-aligned value label. Show fills two of those rows with
 * the current view size, using fallbacks, then selects a row, makes the panel visible and
 * subscribes to the client's view events. Hide reverses both. Any row event, a finished view
 * change, or a view change starting while nCAP and nCA0 return the same object hides the panel
 * again.
 */
using System;
using System.Collections.Generic;

namespace Rq3 {
    public class kqV : VnM.jni {
        private readonly HOe.OOS<GnV.JnP> rows;
        private readonly JeN widthRow, sizeRow;
        private readonly hdw.Xdn client;

        public int SelectedIndex {
            get { return rows.LsJs(); }
        }

        public kqV(hdw.Xdn client) : base(true, 0d, true, (IEnumerable<GnV.JnP>)null) {
            rows = new HOe.OOS<GnV.JnP>(false);
            rows.NsBg(new global::Quaratia.RectD(15, 5));
            rows.RsBe(false);
            rows.esBS(false);
            rows.psuu = false;
            rows.AsB8(true);

            // When Item1 is true the tuple becomes a plain label; otherwise Item2 to Item4 become
            // a JeN's label, index and count.
            foreach (var item in tqP.zql.ptRF) {
                var row = CreateRow(item);
                // Once both special rows are found, the key comparison is skipped. If ptRF lacks a
                // JeN keyed FtRd or NtR9, the matching field stays null and Show fails on it.
                if (widthRow == null || sizeRow == null) {
                    var entry = row as JeN;
                    if (entry != null) {
                        if (entry.Key == tqP.zql.FtRd)
                            widthRow = entry;
                        else if (entry.Key == tqP.zql.NtR9)
                            sizeRow = entry;
                    }
                }
                rows.DsWX(row);
            }

            AddControl(rows, true);
            Visible = false;
            // Only the client is stored here; the subscriptions to its view events are made in
            // Show.
            this.client = client;
            rows.HsJ2(OnRowEvent);
        }

        private static GnV.JnP CreateRow((bool, string, int, int) item) {
            if (item.Item1)
                return x0K.P0S.BswP<V0H.TextLabel>(new V0H.TextLabel(item.Item2, norratra.HtN.Current.yvN3(),
                    Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Regular, true));
            return new JeN(item.Item2, item.Item3, item.Item4);
        }

        private void OnRowEvent(object sender, k2n.VariableEventArgs<GnV.JnP> e) {
            Hide();
        }

        internal void Show(int selectedIndex) {
            // Non-positive sizes fall back separately for each dimension: bounds of 0 by 800 give
            // 1024 for the width row and 375 by 800 for the size row.
            var bounds = client.OxA().m0iB();
            // The width row and the size row use different width fallbacks, 1024 and 375.
            double width = bounds.Width > 0 ? bounds.Width : 1024;
            double w = bounds.Width > 0 ? bounds.Width : 375;
            double h = bounds.Height > 0 ? bounds.Height : 667;
            widthRow.Button.Text = string.Format(Strings.PointsFormat_TwoArgs_WidthHeight, width);
            sizeRow.Button.Text = string.Format(Strings.VCFormat_TwoArgs_WidthHeight, w, h);


            rows.nsJm(selectedIndex);

            Visible = true;

            // These subscriptions are paired with the removals in Hide, which every hide path goes
            // through.
            client.yCvh(OnViewChanged);
            client.saG(OnViewChangeStarted);
        }

        private void Hide() {
            Visible = false;
            client.mCvd(OnViewChanged);
            client.EaE(OnViewChangeStarted);
        }

        private void OnViewChangeStarted(object sender, EventArgs e) {
            // Hides only when both calls return the very same object; otherwise the panel stays
            // open during the change.
            if (ReferenceEquals(client.nCAP(), client.nCA0()))
                Hide();
        }

        private void OnViewChanged(object sender, EventArgs e) {
            Hide();
        }

        /// <summary>
        /// A two-column grid row: the label sits in a fit column and Button in a proportional
        /// column, with a single fit-height row.
        /// </summary>
        public class JeN : global::MelsaVan.Models.Grid.GridTrackSizeList {
            public string Key {get;private set;}

            public V0H.TextLabel Button {get;private set;}

            public JeN(string label, int paramIndex, int paramCount) {
                Oshq(new[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
                nshJ(new[] {global::MelsaVan.Models.Grid.GridTrackSize.Fit});
                // Key holds the label text, which the kqV constructor compares with FtRd and NtR9.
                Key = label;
                AddControl(new V0H.TextLabel(label, norratra.HtN.Current.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Regular, true), true);
                Button = new V0H.TextLabel(string.Empty, norratra.HtN.Current.yvN3(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Regular, true);
                Button.SetStyleName(Strings.ToolTips_CloseMenu);
                // Far horizontal alignment pushes Button to the right end of its column.
                var p = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Fill, new global::Quaratia.RectD());
                p.AddControl(Button, true);
                AddControl(p, true);
                // A negative index leaves Button's text empty; otherwise, index 2 with count 5 are
                // passed to the pFormat string as its two arguments.
                if (paramIndex < 0)
                    return;
                Button.Text = string.Format(Strings.pFormat_TwoArgs_IndexCount, paramIndex, paramCount);
            }
        }
    }
}
