/*
 * Lays out a title and a group of two radio buttons, with the first one preselected. A selection
 * change turns the radio state into SelectedStyle, and showing the dialog puts focus on the first
 * radio.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;

namespace Quaratia.UI.Dialogs
{
    /// <summary>
    /// 流程图样式选择
    /// </summary>
    public class FlowStyleDialog : H4h.k4c
    {
        private ctw.ltn firstStyleRadio;
        private FlowStyle selectedStyle;

        //初始化界面
        private void InitializeComponent()
        {
            VnM.jni mainPanel = new VnM.jni(true, 0d, true, null);
            mainPanel.zsCZ(10d);
            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166290));
            R02.d09 styleGroup = new R02.d09();
            styleGroup.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166342));
            x0G.g08 groupContent = new x0G.g08();
            VnM.jni radioPanel = new VnM.jni(true, 0d, true, null);
            radioPanel.zsCZ(2d);
            firstStyleRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            firstStyleRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166370));
            firstStyleRadio.Selected = true;
            ctw.ltn secondStyleRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            secondStyleRadio.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166390));
            radioPanel.AddControls(new GnV.JnP[] { firstStyleRadio, secondStyleRadio });
            groupContent.AddControl(radioPanel, true);
            styleGroup.AddControl(groupContent, true);
            mainPanel.AddControls(new GnV.JnP[] { titleLabel, styleGroup });
            Content = mainPanel;
        }

        //样式选择变化
        private void OnStyleSelectionChanged(object sender, h2J.VariableEventArgs e)
        {
            // Only the first radio is read, so any state where it is not selected maps to
            // ReferencePage.
            SelectedStyle = firstStyleRadio.Selected ? FlowStyle.Standard : FlowStyle.ReferencePage;
        }

        private void OnShown(object sender, EventArgs e)
        {
            firstStyleRadio.Focus();
        }

        public FlowStyle SelectedStyle
        {
            get { return selectedStyle; }
            set { selectedStyle = value; }
        }
    }
}
