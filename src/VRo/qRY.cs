/*
 * Builds a settings panel with a mode list and three option groups, each with a default choice and
 * an alternate choice, and turns the user's picks into results when they accept. BuildLayout
 * creates the controls, keeps the list and the six choices in fields, and sets the whole tree as
 * Content. OnAccepted reads those same fields, so BuildLayout must have run first. On accept, the
 * list text, one piece of text for each of the first two groups and a fixed suffix are joined into
 * the setting text. The third group yields only a flag.
 */
using ctw;
using GnV;
using h2J;
using H4h;
using hVv;
using SxQx = global::Quaratia.RectD;
using Tto;
using V0H;
using VnM;
using wxDc;

namespace VRo
{
    public class qRY : k4c
    {
        /// <summary>
        /// Its current text, read by bskG, starts the setting text built in OnAccepted.
        /// </summary>
        private Qf6.QfZ modeList;

        /// <summary>
        /// When selected at accept time, the first group adds the text for id 158962, the same id
        /// its label is built from.
        /// </summary>
        private ltn firstGroupDefault;

        /// <summary>
        /// Its label comes from id 158982, which OnAccepted appends when the first group's default
        /// is not selected.
        /// </summary>
        private ltn firstGroupAlternate;

        /// <summary>
        /// When this is not selected at accept time, OnAccepted appends the text for id 172364
        /// instead of 171810.
        /// </summary>
        private ltn secondGroupDefault;

        private ltn secondGroupAlternate;

        private ltn thirdGroupDefault;

        private ltn thirdGroupAlternate;

        /// <summary>
        /// Result flag for the third group; it stays false until OnAccepted or UMP0 sets it.
        /// </summary>
        private bool thirdGroupAlternateSelected;

        /// <summary>
        /// Result text composed by OnAccepted; it is null until OnAccepted or mMPm assigns it.
        /// </summary>
        private string settingText;

        /// <summary>
        /// Creates every control and nests them from the innermost level outward: choices go into a
        /// stack, the stack into a panel, the panel into a box, and all of it into the root stack
        /// set as Content. Only the default choices start with Selected set, so a form accepted
        /// without changes yields every default.
        /// </summary>
        private void BuildLayout()
        {
            jni rootStack = new jni(true, 0.0, true, null);
            rootStack.zsCZ(10.0);

            TextLabel titleLabel = new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = VV2.DT1g(FxDB.bJku(171572));

            TextLabel descriptionLabel = new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            descriptionLabel.Text = VV2.DT1g(FxDB.bJku(171666));
            descriptionLabel.Margin = new SxQx(0.0, 0.0, 0.0, -5.0);

            // The constructor asks for Fit on both axes, but the horizontal setting is then
            // changed to Near, so the list keeps to the near edge instead of stretching.
            JnPProvider modeHost = new JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(SxQx));
            modeHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            modeHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;

            Qf6.QfZ modes = new Qf6.QfZ();
            modes.MinimumWidth = 200.0;
            modes.Ms3A(new string[4]
            {
                VV2.DT1g(FxDB.bJku(171692)),
                VV2.DT1g(FxDB.bJku(171708)),
                VV2.DT1g(FxDB.bJku(171722)),
                VV2.DT1g(FxDB.bJku(171730))
            });
            modes.zskA(false);
            modes.ys3i(true);
            modes.Fsku(0);
            modeList = modes;

            R02.d09 firstGroupBox = new R02.d09();
            firstGroupBox.Text = VV2.DT1g(FxDB.bJku(171746));
            x0G.g08 firstGroupPanel = new x0G.g08();
            jni firstGroupStack = new jni(true, 0.0, true, null);
            firstGroupStack.zsCZ(5.0);
            // Places the two choices side by side.
            firstGroupStack.Vertical = false;

            ltn firstDefault = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            firstDefault.Text = VV2.DT1g(FxDB.bJku(158962));
            firstDefault.Selected = true;
            firstGroupDefault = firstDefault;
            ltn firstAlternate = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            firstAlternate.Text = VV2.DT1g(FxDB.bJku(158982));
            firstGroupAlternate = firstAlternate;

            R02.d09 secondGroupBox = new R02.d09();
            secondGroupBox.Text = VV2.DT1g(FxDB.bJku(171772));
            x0G.g08 secondGroupPanel = new x0G.g08();
            jni secondGroupStack = new jni(true, 0.0, true, null);
            secondGroupStack.zsCZ(5.0);
            secondGroupStack.Vertical = false;

            ltn secondDefault = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            secondDefault.Text = VV2.DT1g(FxDB.bJku(171810));
            secondDefault.Selected = true;
            secondGroupDefault = secondDefault;
            ltn secondAlternate = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            secondAlternate.Text = VV2.DT1g(FxDB.bJku(171830));
            secondGroupAlternate = secondAlternate;

            R02.d09 thirdGroupBox = new R02.d09();
            thirdGroupBox.Text = VV2.DT1g(FxDB.bJku(151092));
            x0G.g08 thirdGroupPanel = new x0G.g08();
            jni thirdGroupStack = new jni(true, 0.0, true, null);
            thirdGroupStack.zsCZ(5.0);
            // The third group nests two stacks: a row holding both choices, and an outer stack
            // that puts that row above the note label.
            jni thirdGroupOptions = new jni(true, 0.0, true, null);
            thirdGroupOptions.zsCZ(5.0);
            thirdGroupOptions.Vertical = false;

            ltn thirdDefault = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            thirdDefault.Text = VV2.DT1g(FxDB.bJku(171858));
            thirdDefault.Selected = true;
            thirdGroupDefault = thirdDefault;
            ltn thirdAlternate = new ltn("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            thirdAlternate.Text = VV2.DT1g(FxDB.bJku(171888));
            thirdGroupAlternate = thirdAlternate;

            TextLabel thirdGroupNote = new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            thirdGroupNote.Text = VV2.DT1g(FxDB.bJku(171912));

            TextLabel footerLabel = new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            footerLabel.Text = VV2.DT1g(FxDB.bJku(172012));

            // These arrays read the fields, not the locals, so these calls must stay after the
            // field assignments above or null entries would be added.
            thirdGroupOptions.AddControls(new JnP[] { thirdGroupDefault, thirdGroupAlternate });
            thirdGroupStack.AddControls(new JnP[] { thirdGroupOptions, thirdGroupNote });
            thirdGroupPanel.AddControl(thirdGroupStack, true);
            thirdGroupBox.AddControl(thirdGroupPanel, true);
            secondGroupStack.AddControls(new JnP[] { secondGroupDefault, secondGroupAlternate });
            secondGroupPanel.AddControl(secondGroupStack, true);
            secondGroupBox.AddControl(secondGroupPanel, true);
            firstGroupStack.AddControls(new JnP[] { firstGroupDefault, firstGroupAlternate });
            firstGroupPanel.AddControl(firstGroupStack, true);
            firstGroupBox.AddControl(firstGroupPanel, true);
            modeHost.AddControl(modeList, true);
            rootStack.AddControls(new JnP[] { titleLabel, descriptionLabel, modeHost, firstGroupBox, secondGroupBox, thirdGroupBox, footerLabel });
            Content = rootStack;
        }

        public bool RMPT()
        {
            return thirdGroupAlternateSelected;
        }

        public void UMP0(bool a)
        {
            thirdGroupAlternateSelected = a;
        }

        public string XMPs()
        {
            return settingText;
        }

        public void mMPm(string a)
        {
            settingText = a;
        }

        /// <summary>
        /// Builds the text in a fixed order: list text, then first-group text, then second-group
        /// text, then the suffix for id 154834. With both defaults kept, the ids used are 158962,
        /// 171810 and 154834, in that order. Only each group's default is checked, so the alternate
        /// text is appended whenever the default is not selected.
        /// </summary>
        private void OnAccepted(object sender, VariableEventArgs e)
        {
            string arg = modeList.bskG();
            // These pieces come straight from FxDB.bJku and are not passed through VV2.DT1g the
            // way the labels are.
            arg = ((!firstGroupDefault.Selected) ? (arg + FxDB.bJku(158982)) : (arg + FxDB.bJku(158962)));
            arg = ((!secondGroupDefault.Selected) ? (arg + FxDB.bJku(172364)) : (arg + FxDB.bJku(171810)));
            arg += FxDB.bJku(154834);
            mMPm(arg);
            // Kept as a separate flag, so the third group never changes the setting text.
            UMP0(thirdGroupAlternate.Selected);
        }
    }
}
