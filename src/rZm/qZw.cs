using System;
using System.Collections.Generic;
using System.Linq;

namespace rZm
{
    /// <summary>
    /// The pages page of the export dialog (build C): one row for each page of the project, its
    /// mark and its name. Clicking a row marks or unmarks it, and the marked pages are written at
    /// once into the export's document options (Qo7.boQ, N0Ik / I0IP).
    /// </summary>
    public class qZw : Quaratia.Client.PublishingPanel
    {
        private readonly k0J.s0k pageGrid;
        private readonly Dictionary<GnV.JnP, Guid> rowPageIds = new Dictionary<GnV.JnP, Guid>();

        public qZw()
        {
            pageGrid = new k0J.s0k();
            pageGrid.js0C += OnPageRowClicked;

            Tto.JnPProvider host = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            host.Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d);
            host.Content = pageGrid;
            Content = host;
        }

        /// <summary>
        /// The rows are made again from the project's pages; a page is marked when the options
        /// already hold it.
        /// </summary>
        public override icZ.dc4 Configuration
        {
            set
            {
                base.Configuration = value;
                pageGrid.esyw();
                rowPageIds.Clear();
                HashSet<Guid> selected = new HashSet<Guid>(_publisherConfig.I0IP() ?? Enumerable.Empty<Guid>());
                VJc.ProjectDocument project = (VJc.ProjectDocument)value.uCEn();
                foreach (Guid pageId in project.AllPageFolderIds)
                {
                    VnM.jni row = pageGrid.MsMu(selected.Contains(pageId) ? yV0.hVt.ST1F : yV0.hVt.qT1V, project.Wm04(pageId).rmhH());
                    rowPageIds[row] = pageId;
                }
            }
        }

        private void OnPageRowClicked(object sender, k2n.VariableEventArgs<GnV.JnP> e)
        {
            V0H.TextLabel cell = (V0H.TextLabel)((VnM.jni)e.nvgd()).GetControl(0);
            cell.Text = cell.Text == yV0.hVt.qT1V ? yV0.hVt.ST1F : yV0.hVt.qT1V;
            _publisherConfig.N0Ik(pageGrid.Items.Where(row => ((V0H.TextLabel)row.GetControl(0)).Text == yV0.hVt.ST1F).Select(row => rowPageIds[row]));
        }
    }
}
