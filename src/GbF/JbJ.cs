/*
 * Builds a one-row panel with a numeric box and a label, bound to an IxWaitAction's WaitTime: the
 * box starts from WaitTime, and each value change writes a rounded value back.
 */
using System;

namespace GbF
{
    public class JbJ : JbL.sbj
    {
        private readonly Quaratia.DocumentModel.Interaction.IxWaitAction retryAction;
        private readonly R0q.G07 textBox;

        public JbJ(Quaratia.DocumentModel.Interaction.IxWaitAction actionController)
        {
            VxDz.txDm.oWct5B();
            // One track list holds a single Fit size and the other holds a proportional size
            // followed by a Fit size, which matches the two controls added below.
            var group = new global::MelsaVan.Models.Grid.GridTrackSizeList(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit }, new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            var waitBox = new R0q.G07(true);
            waitBox.nvLH(Quaratia.Platform.ControlSize.Regular);
            textBox = waitBox;
            var intervalLabel = JbL.sbj.vMGu(hVv.VV2.DT1g(wxDc.FxDB.bJku(178532)));
            group.AddControls(new GnV.JnP[] { textBox, intervalLabel });
            Content = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(179656)), group, true);
            retryAction = actionController;
            // The starting value is set before the handler is attached, so loading it does not
            // write back.
            textBox.Value = retryAction.WaitTime;
            textBox.pvXv(new EventHandler(OnWaitTimeChanged));
        }

        private void OnWaitTimeChanged(object sender, EventArgs e)
        {
            // Rounding is away from zero: 2.5 becomes 3 and -2.5 becomes -3, while 2.4 becomes 2.
            retryAction.WaitTime = (int)Math.Round(textBox.Value, 0, MidpointRounding.AwayFromZero);
        }
    }
}
