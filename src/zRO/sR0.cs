using System;
using System.Collections.Generic;
using System.Linq;

namespace zRO
{
    /// <summary>
    /// The list of team packages that an operation has to take (build C; the readable code names
    /// it CheckinListMetaData): one row for each package, its mark and its name, all marked at
    /// first. With showOptions the user can mark and unmark rows (a click on a row, or the buttons
    /// for all rows); FM1N gives the packages marked when the dialog closed with OK.
    /// </summary>
    public class sR0 : H4h.k4c
    {
        private readonly k0J.s0k itemTable;
        private readonly Dictionary<GnV.JnP, Guid> rowIds = new Dictionary<GnV.JnP, Guid>();
        private List<Guid> acceptedIds = new List<Guid>();

        public sR0(bool showOptions, List<vzf.wzO> packages)
        {
            VnM.jni content = new VnM.jni(true, 0d, true, null);
            content.zsCZ(H4h.k4c.thXy);

            itemTable = new k0J.s0k();
            foreach (vzf.wzO package in packages)
            {
                rowIds[itemTable.MsMu(yV0.hVt.ST1F, package.rmhH())] = package.PackageId;
            }
            content.AddControl(itemTable, true);

            if (showOptions)
            {
                itemTable.js0C += OnRowClicked;
                Eff.wfO checkAllButton = new Eff.wfO();
                checkAllButton.Qs8T(true);
                checkAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177106));
                checkAllButton.osDP(new EventHandler<C20.a2t>((sender, e) => MarkAll(yV0.hVt.ST1F)));
                Eff.wfO uncheckAllButton = new Eff.wfO();
                uncheckAllButton.Qs8T(true);
                uncheckAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(177150));
                uncheckAllButton.osDP(new EventHandler<C20.a2t>((sender, e) => MarkAll(yV0.hVt.qT1V)));
                VnM.jni buttonRow = new VnM.jni(false, 10d, true, null);
                buttonRow.AddControls(new GnV.JnP[] { checkAllButton, uncheckAllButton });
                content.AddControl(buttonRow, true);
            }

            Content = content;
            qhp5().VhA8(OnClosing);
        }

        private void OnRowClicked(object sender, k2n.VariableEventArgs<GnV.JnP> e)
        {
            V0H.TextLabel cell = (V0H.TextLabel)((VnM.jni)e.nvgd()).GetControl(0);
            cell.Text = cell.Text == yV0.hVt.qT1V ? yV0.hVt.ST1F : yV0.hVt.qT1V;
        }

        private void MarkAll(string mark)
        {
            foreach (VnM.jni row in itemTable.Items)
            {
                ((V0H.TextLabel)row.GetControl(0)).Text = mark;
            }
        }

        /// <summary>The marks are read only when the dialog closes with OK.</summary>
        private void OnClosing(object sender, h2J.VariableEventArgs e)
        {
            if (qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
                return;
            acceptedIds = itemTable.Items.Where(row => ((V0H.TextLabel)row.GetControl(0)).Text == yV0.hVt.ST1F).Select(row => rowIds[row]).ToList();
        }

        public IEnumerable<Guid> FM1N()
        {
            return acceptedIds;
        }
    }
}
