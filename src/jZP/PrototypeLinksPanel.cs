/*
 * Binds the prototype link settings of an fcu configuration to controls. A radio group chooses one
 * PrototypeLinkStyle, and two check boxes map to a pair of boolean settings. The control handlers
 * write each change straight into the configuration, and the Configuration setter reads the
 * current values back into the controls. BuildLayout must run before Configuration is set, and
 * Configuration must be set before any handler fires, because each side dereferences the other's
 * fields.
 */
namespace jZP
{
    using Quaratia.DocumentModel.Generators;
    using Quaratia.Platform;
    using ctw;
    using d0Q;
    using GnV;
    using H4h;
    using hVv;
    using Htz;
    using qca;
    using SxQx = global::Quaratia.RectD;
    using System;
    using System.Collections.Generic;
    using tvx;
    using VnM;
    using wxDc;
    using x0G;

    public class PrototypeLinksPanel : jni
    {
        private g08 styleGroup;
        private ltn alwaysDisplayRadio;
        private ltn multipleOnlyRadio;
        private ltn neverDisplayRadio;
        private utm firstCheckBox;
        private utm secondCheckBox;
        private fcu configuration;

        private void BuildLayout()
        {
            UpperCaseTextControl styleHeading = new UpperCaseTextControl("") {
                Text = VV2.DT1g(FxDB.bJku(148642))
            };
            // All three radios sit inside styleGroup, and its OnStyleChanged handler decides which
            // style the configuration gets.
            this.styleGroup = new g08();
            this.styleGroup.cvXz(new EventHandler<evs>(this.OnStyleChanged));
            this.alwaysDisplayRadio = new ltn("", ControlSize.Regular, true, false, false, true) {
                Text = VV2.DT1g(FxDB.bJku(148672))
            };
            this.multipleOnlyRadio = new ltn("", ControlSize.Regular, true, false, false, true) {
                Text = VV2.DT1g(FxDB.bJku(148720))
            };
            this.neverDisplayRadio = new ltn("", ControlSize.Regular, true, false, false, true) {
                Text = VV2.DT1g(FxDB.bJku(148804))
            };
            // The radios share one container, which is the single control added to the group.
            jni styleOptions = new jni(true, 0.0, true, (IEnumerable<JnP>) null);
            styleOptions.zsCZ(k4c.thXy);
            styleOptions.AddControls(new JnP[] { this.alwaysDisplayRadio, this.multipleOnlyRadio, this.neverDisplayRadio });
            this.styleGroup.AddControl(styleOptions, true);
            // Controls stack in the order added: the style heading and its group, then the options
            // heading and the check boxes.
            this.AddControls(new JnP[] { styleHeading, this.styleGroup });

            UpperCaseTextControl optionsHeading = new UpperCaseTextControl("") {
                Text = VV2.DT1g(FxDB.bJku(148850))
            };
            // This 18-unit margin separates the options section from the radio group added before
            // it.
            optionsHeading.Margin = new SxQx(0.0, 18.0, 0.0, 0.0);
            jni checkBoxes = new jni(true, 0.0, true, (IEnumerable<JnP>) null);
            checkBoxes.zsCZ(k4c.thXy);
            this.firstCheckBox = new utm("", ControlSize.Regular, true, false, false, true) {
                Text = VV2.DT1g(FxDB.bJku(148910))
            };
            // Each check box has its own handler, so each writes only its own setting.
            this.firstCheckBox.Av6m(new EventHandler(this.OnFirstCheckBoxChanged));
            this.secondCheckBox = new utm("", ControlSize.Regular, true, false, false, true) {
                Text = VV2.DT1g(FxDB.bJku(149002))
            };
            this.secondCheckBox.Av6m(new EventHandler(this.OnSecondCheckBoxChanged));
            checkBoxes.AddControls(new JnP[] { this.firstCheckBox, this.secondCheckBox });
            this.AddControls(new JnP[] { optionsHeading, checkBoxes });
        }

        /// <summary>
        /// Maps the radio returned by xvXp() to a style and stores it with U06B. If the returned
        /// control matches none of the three, the configuration is left unchanged.
        /// </summary>
        private void OnStyleChanged(object sender, evs e)
        {
            if (this.styleGroup.xvXp() == this.alwaysDisplayRadio)
            {
                this.configuration.U06B(PrototypeLinkStyle.AlwaysDisplayTargets);
            }
            else if (this.styleGroup.xvXp() == this.multipleOnlyRadio)
            {
                this.configuration.U06B(PrototypeLinkStyle.DisplayMultipleTargetsOnly);
            }
            else if (this.styleGroup.xvXp() == this.neverDisplayRadio)
            {
                this.configuration.U06B(PrototypeLinkStyle.NeverDisplayTargets);
            }
        }

        /// <summary>
        /// Writes through r06q, the setting that t06u reads back in the Configuration setter.
        /// </summary>
        private void OnFirstCheckBoxChanged(object sender, EventArgs e)
        {
            this.configuration.r06q(this.firstCheckBox.Selected);
        }

        /// <summary>
        /// Writes through A06R, the setting that y06O reads back in the Configuration setter.
        /// </summary>
        private void OnSecondCheckBoxChanged(object sender, EventArgs e)
        {
            this.configuration.A06R(this.secondCheckBox.Selected);
        }

        public fcu Configuration
        {
            get
            {
                return this.configuration;
            }
            // Pushes the stored values into the controls: t06u and y06O go to the check boxes, and
            // e06W picks the radio to select.
            set
            {
                this.configuration = value;
                this.firstCheckBox.Selected = this.configuration.t06u();
                this.secondCheckBox.Selected = this.configuration.y06O();
                PrototypeLinkStyle prototypeLinkStyle = this.Configuration.e06W();
                // A style outside the three cases selects no radio and leaves the radio selection
                // as it was.
                switch (prototypeLinkStyle)
                {
                    case PrototypeLinkStyle.AlwaysDisplayTargets:
                        this.alwaysDisplayRadio.Selected = true;
                        break;

                    case PrototypeLinkStyle.DisplayMultipleTargetsOnly:
                        this.multipleOnlyRadio.Selected = true;
                        break;

                    case PrototypeLinkStyle.NeverDisplayTargets:
                        this.neverDisplayRadio.Selected = true;
                        break;
                }
            }
        }
    }
}
