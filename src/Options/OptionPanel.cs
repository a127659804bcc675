/*
 * Shows a label and a check box that edit a stored user preference. The preference is stored as a
 * disabled flag, so OptionEnabled inverts it both when the check box is filled and when each
 * change is written back.
 */
using System;

using Quaratia.Platform;
using Gui;
using Quaratia.Localization;
using Settings;
using Utilities;
using Label = global::V0H.TextLabel;
using PanelBase = global::H4h.k4c;
using StackLayout = global::Jne.WnS<global::GnV.JnP>;
using Control = global::GnV.JnP;

namespace Options
{
    public class OptionPanel : PanelBase
    {
        private Label m_label;
        private CheckBox m_checkBox;

        public bool OptionEnabled
        {
            get { return !QuaratiaRP.Ui.UserPreferences.GetOptionDisabled(); }
            set { QuaratiaRP.Ui.UserPreferences.SetOptionDisabled(!value); }
        }

        private void InitializeComponent()
        {
            var stack = new StackLayout(true, 0d, true, null);
            stack.zsCZ(20d);

            m_label = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            m_checkBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
            m_checkBox.Text = Strings.Get(StringTable.Get(181492));
            m_checkBox.Selected = OptionEnabled;
            m_checkBox.AddCheckedChanged(CheckBox_CheckedChanged);

            stack.AddControls(new Control[] { m_label, m_checkBox });
            Content = stack;
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OptionEnabled = m_checkBox.Selected;
        }
    }
}
