/*
 * Builds a settings panel of check boxes, one drop-down and two 0–100 spinners, and keeps it in
 * step with OptionSettings in both directions. The constructor creates each control, wires its
 * change event to a handler, and stacks everything under a top-level enable check box. Each
 * handler writes its control's current value to the matching OptionSettings setter. The enable,
 * mode and group handlers also show or hide the controls that depend on them. Assigning
 * Configuration works the other way: it reads every value back from OptionSettings into the
 * controls and reapplies the same visibility rules.
 */
using Quaratia;
using Quaratia.DrawingPlugins.Frontier.Properties.Input;
using Quaratia.DrawingPlugins.Utils;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Utility;
using System;
using System.Collections.Generic;
using Quaratia.Localization;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using StackPanel = global::Quaratia.Platform.StackPanel;
using Padding = global::Quaratia.Platform.Thickness;

namespace SettingsInputs
{
    /// <summary>
    /// Hosts the whole panel through the Content it inherits from SimpleInput, which the
    /// constructor sets as its last step.
    /// </summary>
    internal class OptionsInput : SimpleInput
    {
        /// <summary>
        /// Holds every control except the enable check box, so OnEnableChanged and the
        /// Configuration setter can hide all of them with one SetVisible call.
        /// </summary>
        private StackPanel optionsStack;
        private CheckBox enableCheckBox;
        private CheckBox modeCheckBox;
        /// <summary>
        /// Shown only while modeCheckBox is selected. Its Text, not an item index, is what is sent
        /// to and read back from OptionSettings.
        /// </summary>
        private DropDown modeDropDown;
        /// <summary>
        /// Controls whether groupFirstCheckBox and groupSecondCheckBox are visible, but never
        /// changes their selected values.
        /// </summary>
        private CheckBox groupCheckBox;
        private CheckBox groupFirstCheckBox;
        private CheckBox optionACheckBox;
        private CheckBox groupSecondCheckBox;
        private CheckBox optionBCheckBox;
        private CheckBox optionCCheckBox;
        private CheckBox optionDCheckBox;
        private CheckBox optionECheckBox;
        private CheckBox optionFCheckBox;
        /// <summary>
        /// Both percent spinners show whole percentages from 0 to 100, while OptionSettings
        /// receives and returns fractions of 1.
        /// </summary>
        private NumberSpinner firstPercentSpinner;
        private NumberSpinner secondPercentSpinner;
        private CheckBox optionGCheckBox;

        public OptionsInput()
        {
            // Called before any control below is constructed.
            AppRuntime.EnsureInitialized();
            StackPanel rootStack = new StackPanel(true, 0.0, true, null);
            rootStack.SetItemPadding(ControlCommon.StandardItemPadding);
            // Each check box is built with empty text and then given a translated label fetched by
            // numeric key; every check box and label below follows the same pattern.
            CheckBox checkBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox.Text = Localizer.Translate(EncodedStrings.Get(151776));
            enableCheckBox = checkBox;
            enableCheckBox.AddSelectedChangedHandler(new EventHandler(OnEnableChanged));
            StackPanel stack = new StackPanel(true, 0.0, true, null);
            stack.SetItemPadding(ControlCommon.StandardItemPadding);
            optionsStack = stack;
            CheckBox checkBox3 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox3.Text = Localizer.Translate(EncodedStrings.Get(151816));
            modeCheckBox = checkBox3;
            modeCheckBox.AddSelectedChangedHandler(new EventHandler(OnModeEnabledChanged));
            DropDown dropDown = new DropDown();
            // The drop-down gets one item, translated from the same key as the mode check box's
            // label.
            dropDown.AddItem(Localizer.Translate(EncodedStrings.Get(151816)));
            dropDown.SetWidth(120.0);
            modeDropDown = dropDown;
            modeDropDown.AddSelectedChangedHandler(new EventHandler(OnModeChanged));
            // Wraps the drop-down so the 20-unit left padding set below indents it relative to its
            // siblings in optionsStack.
            ContainerPanel child = new ContainerPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Padding));
            child.VerticalAlignment = LayoutAlignment.Fit;
            child.HorizontalAlignment = LayoutAlignment.Fit;
            child.SetPadding(new Padding(20.0, 0.0, 0.0, 0.0));
            child.Content = modeDropDown;
            CheckBox checkBox5 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox5.Text = Localizer.Translate(EncodedStrings.Get(151854));
            groupCheckBox = checkBox5;
            groupCheckBox.AddSelectedChangedHandler(new EventHandler(OnGroupChanged));
            CheckBox checkBox7 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox7.Text = Localizer.Translate(EncodedStrings.Get(151920));
            groupFirstCheckBox = checkBox7;
            groupFirstCheckBox.AddSelectedChangedHandler(new EventHandler(OnGroupFirstChanged));
            CheckBox checkBox9 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox9.Text = Localizer.Translate(EncodedStrings.Get(151992));
            groupSecondCheckBox = checkBox9;
            groupSecondCheckBox.AddSelectedChangedHandler(new EventHandler(OnGroupSecondChanged));
            CheckBox checkBox11 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox11.Text = Localizer.Translate(EncodedStrings.Get(152078));
            optionACheckBox = checkBox11;
            optionACheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionAChanged));
            CheckBox checkBox13 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox13.Text = Localizer.Translate(EncodedStrings.Get(152130));
            optionBCheckBox = checkBox13;
            optionBCheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionBChanged));
            CheckBox checkBox15 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox15.Text = Localizer.Translate(EncodedStrings.Get(152230));
            optionCCheckBox = checkBox15;
            optionCCheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionCChanged));
            CheckBox checkBox17 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox17.Text = Localizer.Translate(EncodedStrings.Get(152266));
            optionDCheckBox = checkBox17;
            optionDCheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionDChanged));
            CheckBox checkBox19 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox19.Text = Localizer.Translate(EncodedStrings.Get(152314));
            optionECheckBox = checkBox19;
            optionECheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionEChanged));
            CheckBox checkBox21 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox21.Text = Localizer.Translate(EncodedStrings.Get(152388));
            optionFCheckBox = checkBox21;
            optionFCheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionFChanged));
            // Pairs a label with its spinner in a small stack of its own; the spinner's range is
            // set to 0 through 100 before its handler is attached.
            StackPanel firstPercentStack = new StackPanel(false, 6.0, true, null);
            Label firstPercentLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            firstPercentLabel.Text = Localizer.Translate(EncodedStrings.Get(152452));
            NumberSpinner firstSpinner = new NumberSpinner(true);
            firstSpinner.SetMinimum(0.0);
            firstSpinner.SetMaximum(100.0);
            firstSpinner.Width = 30.0;
            firstPercentSpinner = firstSpinner;
            firstPercentSpinner.AddValueChangedHandler(new EventHandler(OnFirstPercentChanged));
            firstPercentStack.AddRange(new Visible[] { firstPercentLabel, firstPercentSpinner });
            StackPanel secondPercentStack = new StackPanel(false, 6.0, true, null);
            Label secondPercentLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            secondPercentLabel.Text = Localizer.Translate(EncodedStrings.Get(152528));
            NumberSpinner secondSpinner = new NumberSpinner(true);
            secondSpinner.SetMinimum(0.0);
            secondSpinner.SetMaximum(100.0);
            secondSpinner.Width = 30.0;
            secondPercentSpinner = secondSpinner;
            secondPercentSpinner.AddValueChangedHandler(new EventHandler(OnSecondPercentChanged));
            secondPercentStack.AddRange(new Visible[] { secondPercentLabel, secondPercentSpinner });
            CheckBox checkBox23 = new CheckBox("", ControlSize.Regular, true, false, false, true);
            checkBox23.Text = Localizer.Translate(EncodedStrings.Get(152594));
            optionGCheckBox = checkBox23;
            optionGCheckBox.AddSelectedChangedHandler(new EventHandler(OnOptionGChanged));
            // The array order is the order the controls are added to optionsStack; child stands in
            // that list for the wrapped drop-down. The declared size of 14 must equal the number
            // of initializers, or the code will not compile.
            optionsStack.AddRange(new Visible[14]
            {
                modeCheckBox,
                child,
                groupCheckBox,
                groupFirstCheckBox,
                groupSecondCheckBox,
                optionACheckBox,
                optionBCheckBox,
                optionCCheckBox,
                optionDCheckBox,
                optionECheckBox,
                optionFCheckBox,
                firstPercentStack,
                secondPercentStack,
                optionGCheckBox
            });
            // enableCheckBox is placed outside optionsStack, so it stays visible and can be
            // checked again after unchecking it hides the rest.
            rootStack.AddRange(new Visible[2] { enableCheckBox, optionsStack });
            ContainerPanel container = new ContainerPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Padding));
            container.VerticalAlignment = LayoutAlignment.FitCenter;
            container.HorizontalAlignment = LayoutAlignment.Fill;
            // Adds -5 on the left to the standard simple-panel padding and leaves the other three
            // sides at zero offset.
            container.Padding = ControlCommon.StandardSimplePanelPadding + new Padding(-5.0, 0.0, 0.0, 0.0);
            container.Content = rootStack;
            Content = container;
        }

        /// <summary>
        /// Stores the new state and shows or hides every dependent control in one step through
        /// optionsStack, without touching their values.
        /// </summary>
        private void OnEnableChanged(object sender, EventArgs e)
        {
            OptionSettings.SetEnabled(enableCheckBox.Selected);
            optionsStack.SetVisible(enableCheckBox.Selected);
        }

        /// <summary>
        /// The drop-down's visibility follows the check box, and its selected text is kept while it
        /// is hidden.
        /// </summary>
        private void OnModeEnabledChanged(object sender, EventArgs e)
        {
            OptionSettings.SetModeEnabled(modeCheckBox.Selected);
            modeDropDown.SetVisible(modeCheckBox.Selected);
        }

        /// <summary>
        /// Sends the drop-down's displayed text, so OptionSettings receives the translated item
        /// string rather than a position.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            OptionSettings.SetMode(modeDropDown.Text);
        }

        /// <summary>
        /// Only the visibility of the two sub-check boxes follows the group state. Their selected
        /// states and stored values are left unchanged, so checking the group again shows them with
        /// their earlier choices.
        /// </summary>
        private void OnGroupChanged(object sender, EventArgs e)
        {
            OptionSettings.SetGroupEnabled(groupCheckBox.Selected);
            groupFirstCheckBox.SetVisible(groupCheckBox.Selected);
            groupSecondCheckBox.SetVisible(groupCheckBox.Selected);
        }

        /// <summary>
        /// Stores only this box's state and has no visibility side effects, like the other
        /// single-value handlers below.
        /// </summary>
        private void OnGroupFirstChanged(object sender, EventArgs e)
        {
            OptionSettings.SetGroupFirst(groupFirstCheckBox.Selected);
        }

        private void OnOptionAChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionA(optionACheckBox.Selected);
        }

        private void OnGroupSecondChanged(object sender, EventArgs e)
        {
            OptionSettings.SetGroupSecond(groupSecondCheckBox.Selected);
        }

        private void OnOptionBChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionB(optionBCheckBox.Selected);
        }

        private void OnOptionCChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionC(optionCCheckBox.Selected);
        }

        private void OnOptionDChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionD(optionDCheckBox.Selected);
        }

        private void OnOptionEChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionE(optionECheckBox.Selected);
        }

        private void OnOptionFChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionF(optionFCheckBox.Selected);
        }

        /// <summary>
        /// Converts the 0–100 spinner value to a fraction before storing it; for example, 35
        /// becomes 0.35.
        /// </summary>
        private void OnFirstPercentChanged(object sender, EventArgs e)
        {
            OptionSettings.SetFirstPercentage(firstPercentSpinner.Value / 100.0);
        }

        private void OnSecondPercentChanged(object sender, EventArgs e)
        {
            // Uses the same scaling as the first spinner; for example, 80 is stored as 0.8.
            OptionSettings.SetSecondPercentage(secondPercentSpinner.Value / 100.0);
        }

        private void OnOptionGChanged(object sender, EventArgs e)
        {
            OptionSettings.SetOptionG(optionGCheckBox.Selected);
        }

        /// <summary>
        /// Only the setter is overridden here. Assigning a configuration passes it to the base
        /// class first, then reloads every control from OptionSettings.
        /// </summary>
        public override InputConfiguration Configuration
        {
            set
            {
                base.Configuration = value;
                // Each parent's visibility is applied right after its value is loaded, using the
                // loaded value, so what is shown matches the stored settings.
                enableCheckBox.Selected = OptionSettings.GetEnabled();
                optionsStack.SetVisible(enableCheckBox.Selected);
                modeCheckBox.Selected = OptionSettings.GetModeEnabled();
                modeDropDown.SetVisible(modeCheckBox.Selected);
                modeDropDown.Text = OptionSettings.GetMode();
                groupCheckBox.Selected = OptionSettings.GetGroupEnabled();
                // The sub-check boxes are shown or hidden before their own values are loaded. Both
                // are loaded either way, so hidden ones still hold the stored state for when the
                // group is checked.
                groupFirstCheckBox.SetVisible(groupCheckBox.Selected);
                groupSecondCheckBox.SetVisible(groupCheckBox.Selected);
                groupFirstCheckBox.Selected = OptionSettings.GetGroupFirst();
                groupSecondCheckBox.Selected = OptionSettings.GetGroupSecond();
                optionACheckBox.Selected = OptionSettings.GetOptionA();
                optionBCheckBox.Selected = OptionSettings.GetOptionB();
                optionCCheckBox.Selected = OptionSettings.GetOptionC();
                optionDCheckBox.Selected = OptionSettings.GetOptionD();
                optionECheckBox.Selected = OptionSettings.GetOptionE();
                optionFCheckBox.Selected = OptionSettings.GetOptionF();
                // Reverses the division done in the percent handlers; for example, a stored 0.35
                // appears as 35.
                firstPercentSpinner.Value = OptionSettings.GetFirstPercentage() * 100.0;
                secondPercentSpinner.Value = OptionSettings.GetSecondPercentage() * 100.0;
                optionGCheckBox.Selected = OptionSettings.GetOptionG();
            }
        }
    }
}
