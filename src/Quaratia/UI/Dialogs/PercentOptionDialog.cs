/*
 * Shows a number box limited to 0 to 100 with a unit label, plus a group of two radio buttons. The
 * controls are seeded from Percent and OptionSelected before their change handlers are attached.
 * From then on, edits copy the box value into Percent and the second radio's state into
 * OptionSelected.
 */
using Quaratia.Platform;
using System;

namespace Quaratia.UI.Dialogs
{
    /// <summary>
    /// 百分比设置
    /// </summary>
    public class PercentOptionDialog : H4h.k4c
    {
        private R0q.G07 percentBox;
        private ctw.ltn optionRadio;
        private double percent;
        private bool optionSelected;

        //初始化界面
        private void InitializeComponent()
        {
            VnM.jni mainPanel = new VnM.jni(true, 0d, true, null);
            mainPanel.zsCZ(10d);
            VnM.jni percentRow = new VnM.jni(true, 0d, true, null);
            percentRow.Vertical = false;
            percentRow.zsCZ(5d);
            V0H.TextLabel percentLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            percentLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(63706));
            R0q.G07 box = new R0q.G07(true);
            box.jvpI(0d);
            box.gvpC(100d);
            box.Width = 100d;
            percentBox = box;
            V0H.TextLabel unitLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            unitLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(100660));
            R02.d09 optionGroup = new R02.d09();
            optionGroup.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166786));
            optionGroup.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
            x0G.g08 groupContent = new x0G.g08();
            VnM.jni radioPanel = new VnM.jni(true, 0d, true, null);
            radioPanel.zsCZ(10d);
            ctw.ltn defaultRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            defaultRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166808));
            optionRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            optionRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166840));
            percentBox.Value = Percent;
            optionRadio.Selected = OptionSelected;
            percentBox.pvXv(new EventHandler(OnPercentChanged));
            optionRadio.Av6m(new EventHandler(OnOptionChanged));
            radioPanel.AddControls(new GnV.JnP[] { defaultRadio, optionRadio });
            groupContent.AddControl(radioPanel, true);
            optionGroup.AddControl(groupContent, true);
            percentRow.AddControls(new GnV.JnP[] { percentLabel, percentBox, unitLabel });
            mainPanel.AddControls(new GnV.JnP[] { percentRow, optionGroup });
            Content = mainPanel;
        }

        private void OnPercentChanged(object sender, EventArgs e)
        {
            Percent = percentBox.Value;
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            // Only optionRadio is watched, so OptionSelected reflects that radio alone and
            // defaultRadio is never read.
            OptionSelected = optionRadio.Selected;
        }

        private void OnShown(object sender, EventArgs e)
        {
            percentBox.Focus();
        }

        public double Percent
        {
            get { return percent; }
            set { percent = value; }
        }

        public bool OptionSelected
        {
            get { return optionSelected; }
            set { optionSelected = value; }
        }
    }
}
