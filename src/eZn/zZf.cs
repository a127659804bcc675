/*
 * Builds a settings pane as one vertical container that holds four section blocks and then a
 * footer label with a footer checkbox, and keeps these controls and _publisherConfig in step in
 * both directions. Each section block is a label, a section checkbox and a section panel. The
 * constructor creates every control, gives each checkbox and text box one handler, and assigns the
 * finished tree to Content once. Each section checkbox switches its panel's active state, and each
 * option checkbox does the same for the text box or sub option that depends on it. The
 * Configuration setter loads every value back and re-applies the same active-state rules itself.
 */
using Quaratia.Platform;
using GnV;
using H4h;
using Htz;
using icZ;
using P0y;
using SxQx = global::Quaratia.RectD;
using uQ8;
using VnM;
using VxDz;
using wxDc;
namespace eZn
{
    /// <summary>
    /// Settings pane with four switchable sections and a footer option. Every handler writes its
    /// control's value to _publisherConfig straight away, and the Configuration setter reads every value back.
    /// </summary>
    public class zZf : global::Quaratia.Client.PublishingPanel
    {
        /// <summary>
        /// Each section checkbox drives the active state of its own section panel. The first one's
        /// value goes to r0lM and is read back from g0lh.
        /// </summary>
        private utm firstSectionCheckBox;
        private utm firstOptionCheckBox;
        private utm firstSubOptionCheckBox;
        /// <summary>
        /// This list is filled only by the Configuration setter, from G0ls. No handler in this
        /// class copies it back into _publisherConfig.
        /// </summary>
        private YQa itemList;
        private utm secondSectionCheckBox;
        private H0b secondOptionTextBox;
        private utm secondOptionCheckBox;
        private utm secondSubOptionCheckBox;
        private utm thirdSectionCheckBox;
        private utm thirdOptionCheckBox;
        private H0b thirdOptionTextBox;
        private utm fourthSectionCheckBox;
        private utm fourthOptionCheckBox;
        private H0b fourthOptionTextBox;
        private utm fifthOptionCheckBox;
        private H0b fifthOptionTextBox;
        private utm sixthOptionCheckBox;
        private H0b sixthOptionTextBox;
        private utm footerCheckBox;
        /// <summary>
        /// Each section panel groups the controls that its section checkbox enables or disables
        /// together through a single SetActive call.
        /// </summary>
        private jni firstSectionPanel;
        private jni secondSectionPanel;
        private jni thirdSectionPanel;
        private jni fourthSectionPanel;
        /// <summary>
        /// Static reference that lXp tests against null and that mXP returns.
        /// </summary>
        internal static zZf xXN;
        public zZf()
        {
            // Called before any control exists. Moving it further down would run it after some
            // controls have already been built.
            txDm.oWct5B();
            // Outer container that receives every block at the end of the constructor. It gets the
            // same zsCZ(k4c.thXy) call as each section panel.
            var sections = new jni();
            sections.zsCZ(k4c.thXy);

            // Labels get no handler and are never passed to SetActive, unlike the panels and
            // option controls.
            var firstSectionLabel = new d0Q.UpperCaseTextControl("") { Text = hVv.VV2.DT1g(FxDB.bJku(149384)), };
            firstSectionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(134800)),
            };
            // Each checkbox gets its handler through Av6m right after it is constructed, before it
            // is placed in any panel.
            firstSectionCheckBox.Av6m(OnFirstSectionChanged);
            firstSectionPanel = new jni();
            firstSectionPanel.zsCZ(k4c.thXy);
            firstOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152284)),
            };
            firstOptionCheckBox.Av6m(OnFirstOptionChanged);
            // This checkbox depends on firstOptionCheckBox. Both OnFirstOptionChanged and the
            // setter set its active state from the first option's Selected value.
            firstSubOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152352)),
            };
            firstSubOptionCheckBox.Av6m(OnFirstSubOptionChanged);
            var listLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152402)),
            };
            itemList = new YQa();
            // Minimum sizes of 130 and 250 give the list a fixed floor, even when the setter loads
            // it with no items.
            itemList.MinimumHeight = 130d;
            itemList.MinimumWidth = 250d;
            itemList.Ws7G(true);
            // The list is wrapped in a host with Fit alignment in both directions, the same host
            // type used for every option text box.
            var listHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, Content = itemList, };
            // Children are added in the order: option, sub option, list label, list host.
            firstSectionPanel.AddControls(new JnP[] { firstOptionCheckBox, firstSubOptionCheckBox, listLabel, listHost, });

            var secondSectionLabel = new d0Q.UpperCaseTextControl("") { Text = hVv.VV2.DT1g(FxDB.bJku(152488)), };
            // Every label after the first takes k4c.lhXT as the second margin component. The first
            // label opens the container and gets no margin.
            secondSectionLabel.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);
            secondSectionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152526)),
            };
            secondSectionCheckBox.Av6m(OnSecondSectionChanged);
            secondSectionPanel = new jni();
            secondSectionPanel.zsCZ(k4c.thXy);
            secondOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152580)),
            };
            secondOptionCheckBox.Av6m(OnSecondOptionChanged);
            secondOptionTextBox = new H0b();
            // tvjr receives the text for string id 152632. The same id supplies the Text of the
            // third and fourth option checkboxes.
            secondOptionTextBox.tvjr(hVv.VV2.DT1g(FxDB.bJku(152632)));
            secondOptionTextBox.MinimumWidth = 120d;
            // Text boxes take their handler through qvzJ rather than Av6m. Each text handler
            // copies the whole current Text into _publisherConfig.
            secondOptionTextBox.qvzJ(OnSecondOptionTextChanged);
            var secondOptionHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, };
            // All five text-box hosts use a margin of 20 in the first component; the checkboxes
            // get no margin.
            secondOptionHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            secondOptionHost.Content = secondOptionTextBox;
            secondSubOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152664)),
            };
            secondSubOptionCheckBox.Av6m(OnSecondSubOptionChanged);
            // secondOptionCheckBox enables both secondOptionTextBox and secondSubOptionCheckBox,
            // so the two follow it together.
            secondSectionPanel.AddControls(new JnP[] { secondOptionCheckBox, secondOptionHost, secondSubOptionCheckBox, });

            var thirdSectionLabel = new d0Q.UpperCaseTextControl("") { Text = hVv.VV2.DT1g(FxDB.bJku(152714)), };
            thirdSectionLabel.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);
            thirdSectionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152748)),
            };
            thirdSectionCheckBox.Av6m(OnThirdSectionChanged);
            thirdSectionPanel = new jni();
            thirdSectionPanel.zsCZ(k4c.thXy);
            thirdOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152632)),
            };
            thirdOptionCheckBox.Av6m(OnThirdOptionChanged);
            thirdOptionTextBox = new H0b();
            thirdOptionTextBox.tvjr(hVv.VV2.DT1g(FxDB.bJku(152850)));
            thirdOptionTextBox.MinimumWidth = 120d;
            thirdOptionTextBox.qvzJ(OnThirdOptionTextChanged);
            var thirdOptionHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, };
            thirdOptionHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            thirdOptionHost.Content = thirdOptionTextBox;
            // The third section has a single option with one text box.
            thirdSectionPanel.AddControls(new JnP[] { thirdOptionCheckBox, thirdOptionHost, });

            var fourthSectionLabel = new d0Q.UpperCaseTextControl("") { Text = hVv.VV2.DT1g(FxDB.bJku(65308)), };
            fourthSectionLabel.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);
            fourthSectionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152898)),
            };
            fourthSectionCheckBox.Av6m(OnFourthSectionChanged);
            fourthSectionPanel = new jni();
            fourthSectionPanel.zsCZ(k4c.thXy);
            fourthOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(152632)),
            };
            fourthOptionCheckBox.Av6m(OnFourthOptionChanged);
            fourthOptionTextBox = new H0b();
            fourthOptionTextBox.tvjr(hVv.VV2.DT1g(FxDB.bJku(152998)));
            fourthOptionTextBox.MinimumWidth = 120d;
            fourthOptionTextBox.qvzJ(OnFourthOptionTextChanged);
            var fourthOptionHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, };
            fourthOptionHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            fourthOptionHost.Content = fourthOptionTextBox;
            // The fifth and sixth options sit inside fourthSectionPanel, so they follow the fourth
            // section checkbox. Each enables only its own text box, and fourthOptionCheckBox has
            // no effect on them.
            fifthOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(153046)),
            };
            fifthOptionCheckBox.Av6m(OnFifthOptionChanged);
            fifthOptionTextBox = new H0b();
            fifthOptionTextBox.tvjr(hVv.VV2.DT1g(FxDB.bJku(153074)));
            fifthOptionTextBox.MinimumWidth = 120d;
            fifthOptionTextBox.qvzJ(OnFifthOptionTextChanged);
            var fifthOptionHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, };
            fifthOptionHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            fifthOptionHost.Content = fifthOptionTextBox;
            sixthOptionCheckBox = new utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(FxDB.bJku(153118)),
            };
            sixthOptionCheckBox.Av6m(OnSixthOptionChanged);
            sixthOptionTextBox = new H0b();
            sixthOptionTextBox.tvjr(hVv.VV2.DT1g(FxDB.bJku(153156)));
            sixthOptionTextBox.MinimumWidth = 120d;
            sixthOptionTextBox.qvzJ(OnSixthOptionTextChanged);
            var sixthOptionHost = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.Fit, HorizontalAlignment = LayoutAlignment.Fit, };
            sixthOptionHost.Margin = new SxQx(20d, 0d, 0d, 0d);
            sixthOptionHost.Content = sixthOptionTextBox;
            fourthSectionPanel.AddControls(new JnP[] { fourthOptionCheckBox, fourthOptionHost, fifthOptionCheckBox, fifthOptionHost, sixthOptionCheckBox, sixthOptionHost, });

            var footerLabel = new d0Q.UpperCaseTextControl("") { Text = hVv.VV2.DT1g(FxDB.bJku(153210)), };
            footerLabel.Margin = new SxQx(0d, k4c.lhXT, 0d, 0d);
            // Unlike every other checkbox, this one is built without an initializer. It is passed
            // ControlSize.Small through Uv6v before its Text and handler are set.
            footerCheckBox = new utm("", ControlSize.Regular, true, false, false, true);
            footerCheckBox.Uv6v(ControlSize.Small);
            footerCheckBox.Text = hVv.VV2.DT1g(FxDB.bJku(153254));
            footerCheckBox.Av6m(OnFooterOptionChanged);

            // Blocks are added in section order. The footer checkbox sits outside every section
            // panel, so no section checkbox changes its active state.
            sections.AddControls(new JnP[] { firstSectionLabel, firstSectionCheckBox, firstSectionPanel, secondSectionLabel, secondSectionCheckBox, secondSectionPanel, thirdSectionLabel, thirdSectionCheckBox, thirdSectionPanel, fourthSectionLabel, fourthSectionCheckBox, fourthSectionPanel, footerLabel, footerCheckBox, });
            // Padding is k4c.ehXM plus a RectD holding -5 in its first component. The root host
            // fills horizontally and uses FitCenter vertically.
            var result = new Tto.JnPProvider() { VerticalAlignment = LayoutAlignment.FitCenter, HorizontalAlignment = LayoutAlignment.Fill, Padding = k4c.ehXM + new SxQx(-5d, 0d, 0d, 0d), };
            result.Content = sections;
            // Content is assigned once, only after the whole control tree exists.
            Content = result;
        }
        /// <summary>
        /// Every handler ignores sender and e and reads its own field directly, so it behaves the
        /// same however the change was raised.
        /// </summary>
        private void OnFirstSectionChanged(object sender, System.EventArgs e)
        {
            // The value is stored before the panel's state changes. Both steps use the same
            // Selected read.
            _publisherConfig.r0lM(firstSectionCheckBox.Selected);
            firstSectionPanel.SetActive(firstSectionCheckBox.Selected);
        }
        private void OnFirstOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.q0lJ(firstOptionCheckBox.Selected);
            // Only the sub option's active state changes; its Selected value and the value passed
            // to U0l4 are untouched. Turning the option back on therefore brings back the earlier
            // sub-option choice.
            firstSubOptionCheckBox.SetActive(firstOptionCheckBox.Selected);
        }
        private void OnFirstSubOptionChanged(object sender, System.EventArgs e) { _publisherConfig.U0l4(firstSubOptionCheckBox.Selected); }
        private void OnSecondSectionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.p0l3(secondSectionCheckBox.Selected);
            secondSectionPanel.SetActive(secondSectionCheckBox.Selected);
        }
        private void OnSecondOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.T0lx(secondOptionCheckBox.Selected);
            // Turning the option off disables both dependants but leaves their Text, their
            // Selected value and the values already written unchanged.
            secondOptionTextBox.SetActive(secondOptionCheckBox.Selected);
            secondSubOptionCheckBox.SetActive(secondOptionCheckBox.Selected);
        }
        /// <summary>
        /// Every edit passes the full current Text with no trimming or emptiness check. An empty
        /// box passes an empty string to K0lQ.
        /// </summary>
        private void OnSecondOptionTextChanged(object sender, System.EventArgs e) { _publisherConfig.K0lQ(secondOptionTextBox.Text); }
        private void OnSecondSubOptionChanged(object sender, System.EventArgs e) { _publisherConfig.B0lg(secondSubOptionCheckBox.Selected); }
        private void OnThirdSectionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.b0ZD(thirdSectionCheckBox.Selected);
            thirdSectionPanel.SetActive(thirdSectionCheckBox.Selected);
        }
        private void OnThirdOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.c0ZH(thirdOptionCheckBox.Selected);
            thirdOptionTextBox.SetActive(thirdOptionCheckBox.Selected);
        }
        private void OnThirdOptionTextChanged(object sender, System.EventArgs e) { _publisherConfig.U0Z8(thirdOptionTextBox.Text); }
        private void OnFourthSectionChanged(object sender, System.EventArgs e)
        {
            // Unlike the other sections, this one enables three option rows at once through
            // fourthSectionPanel.
            _publisherConfig.B0l0(fourthSectionCheckBox.Selected);
            fourthSectionPanel.SetActive(fourthSectionCheckBox.Selected);
        }
        private void OnFourthOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.R0Cw(fourthOptionCheckBox.Selected);
            fourthOptionTextBox.SetActive(fourthOptionCheckBox.Selected);
        }
        private void OnFourthOptionTextChanged(object sender, System.EventArgs e) { _publisherConfig.N0ZY(fourthOptionTextBox.Text); }
        private void OnFifthOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.z0CM(fifthOptionCheckBox.Selected);
            fifthOptionTextBox.SetActive(fifthOptionCheckBox.Selected);
        }
        private void OnFifthOptionTextChanged(object sender, System.EventArgs e) { _publisherConfig.p0Zp(fifthOptionTextBox.Text); }
        private void OnSixthOptionChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.X0C0(sixthOptionCheckBox.Selected);
            sixthOptionTextBox.SetActive(sixthOptionCheckBox.Selected);
        }
        private void OnSixthOptionTextChanged(object sender, System.EventArgs e) { _publisherConfig.L0Zj(sixthOptionTextBox.Text); }
        /// <summary>
        /// The footer has no dependants, so its handler only passes the value on.
        /// </summary>
        private void OnFooterOptionChanged(object sender, System.EventArgs e) { _publisherConfig.p0ZZ(footerCheckBox.Selected); }
        /// <summary>
        /// Reloads every control from _publisherConfig whenever a new configuration is assigned. Only a setter
        /// is overridden here.
        /// </summary>
        public override dc4 Configuration
        {
            set
            {
                // The base setter runs first, and every read below comes from _publisherConfig
                // after it. Moving these reads above it would load whatever _publisherConfig held
                // before the assignment.
                base.Configuration = value;
                firstSectionCheckBox.Selected = _publisherConfig.g0lh();
                // SetActive is applied here explicitly, using the same rules as the handlers. The
                // enabled states then match the loaded values without depending on any handler
                // running.
                firstSectionPanel.SetActive(firstSectionCheckBox.Selected);
                firstOptionCheckBox.Selected = _publisherConfig.M0lB();
                // The sub option's active state is set from the option before its own Selected
                // value is loaded. The result matches what OnFirstOptionChanged would produce.
                firstSubOptionCheckBox.SetActive(firstOptionCheckBox.Selected);
                firstSubOptionCheckBox.Selected = _publisherConfig.I0lq();
                // G0ls's result is cast to List<Bxsc.sxsB>. Any other type throws
                // InvalidCastException here, after the first-section controls have already been
                // updated. A null passes the cast unchanged.
                itemList.Efu((System.Collections.Generic.List<Bxsc.sxsB>)_publisherConfig.G0ls());
                secondSectionCheckBox.Selected = _publisherConfig.V0lk();
                secondSectionPanel.SetActive(secondSectionCheckBox.Selected);
                secondOptionCheckBox.Selected = _publisherConfig.N0lR();
                secondOptionTextBox.SetActive(secondOptionCheckBox.Selected);
                secondSubOptionCheckBox.SetActive(secondOptionCheckBox.Selected);
                // Text is loaded after the active state, so a disabled text box still receives the
                // stored text.
                secondOptionTextBox.Text = _publisherConfig.l0lK();
                secondSubOptionCheckBox.Selected = _publisherConfig.U0li();
                thirdSectionCheckBox.Selected = _publisherConfig.c0Zb();
                thirdSectionPanel.SetActive(thirdSectionCheckBox.Selected);
                thirdOptionCheckBox.Selected = _publisherConfig.T0Z9();
                thirdOptionTextBox.SetActive(thirdOptionCheckBox.Selected);
                thirdOptionTextBox.Text = _publisherConfig.D0Zo();
                fourthSectionCheckBox.Selected = _publisherConfig.w0lT();
                fourthSectionPanel.SetActive(fourthSectionCheckBox.Selected);
                fourthOptionCheckBox.Selected = _publisherConfig.q0Zz();
                fourthOptionTextBox.SetActive(fourthOptionCheckBox.Selected);
                fourthOptionTextBox.Text = _publisherConfig.B0ZU();
                fifthOptionCheckBox.Selected = _publisherConfig.K0Ch();
                fifthOptionTextBox.SetActive(fifthOptionCheckBox.Selected);
                fifthOptionTextBox.Text = _publisherConfig.i0Zr();
                sixthOptionCheckBox.Selected = _publisherConfig.i0CT();
                sixthOptionTextBox.SetActive(sixthOptionCheckBox.Selected);
                sixthOptionTextBox.Text = _publisherConfig.c0ZA();
                // The footer value is loaded last, and it has no active-state rule.
                footerCheckBox.Selected = _publisherConfig.r0Zl();
            }
        }
        /// <summary>
        /// Returns true while xXN is null, which is the value mXP would then return.
        /// </summary>
        internal static bool lXp() { return xXN == null; }
        /// <summary>
        /// Returns xXN without checking it, so callers get null whenever lXp returns true.
        /// </summary>
        internal static zZf mXP() { return xXN; }
    }
}
