/*
 * Shows a checkbox tied to a stored preference. OptionEnabled inverts the stored disabled flag in
 * both directions; the checkbox starts from it, and each change is written straight back.
 */
using System;
using Quaratia.Platform;
using QuaratiaRP.Ui;
using Quaratia.Localization;
using V0H;
using StackPanel = QuaratiaRP.Ui.StackPanel;
using UiControl = GnV.JnP;

namespace QuaratiaRP.Views.Dialogs
{
    public class PreferenceTogglePanel : DialogContent
    {
        private TextLabel _spacerLabel;
        private CheckBoxControl _optionCheckBox;

        public bool OptionEnabled
        {
            get => !UserPreferences.GetOptionDisabled();
            set => UserPreferences.SetOptionDisabled(!value);
        }

        private void InitializeComponent()
        {
            var stack = new StackPanel(true, 0d, true, null);
            stack.SetSpacing(20d);

            _spacerLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            _optionCheckBox = new CheckBoxControl("", ControlSize.Regular, true, false, false, true);
            _optionCheckBox.Text = Localizer.Translate(EncodedStrings.Get(177034));
            _optionCheckBox.Selected = OptionEnabled;
            _optionCheckBox.AddSelectedChangedHandler(OnOptionChanged);

            stack.AddRange(new UiControl[] { _spacerLabel, _optionCheckBox });
            Content = stack;
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            OptionEnabled = _optionCheckBox.Selected;
        }
    }
}
