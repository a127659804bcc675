/*
 * Builds a vertical settings view with four option groups and one last checkbox, and keeps it in
 * step with the static qGnj accessors. Each group has a heading label, an enabling checkbox and
 * its own panel. The constructor creates and lays out every control and wires each checkbox and
 * text box to a handler. Each handler writes its control's new value through its own qGnj method.
 * Group and parent handlers also pass their checkbox state to VYLW on the panel or controls below
 * them. The Configuration setter works the other way: it reads every value back from qGnj and
 * repeats the same VYLW calls so the dependent controls match the loaded state.
 */
using cwp;
using fraD;
using LOj;
using sO9;
using HCN;
using NrVy;
using Quaratia.Platform;
using mEc;
using Quaratia;
using zPb;
using nCs;
using DVg;
using Utils;
using eCr;
namespace p4w {
    /// <summary>
    /// The fields hold only the controls that handlers or the Configuration setter touch after
    /// construction. Heading labels and the UIBase hosts stay local to the constructor because
    /// nothing else reads them.
    /// </summary>
    public class E4W : zPb.wPV {
        LOj.XOw enableFirstGroupCheckBox;
        LOj.XOw firstOptionCheckBox;
        LOj.XOw firstDependentOptionCheckBox;
        DVg.CheckItemList firstGroupTree;
        LOj.XOw enableSecondGroupCheckBox;
        nCs.HCP secondOptionTextBox;
        LOj.XOw secondOptionCheckBox;
        LOj.XOw secondDependentOptionCheckBox;
        LOj.XOw enableThirdGroupCheckBox;
        LOj.XOw thirdOptionCheckBox;
        nCs.HCP thirdOptionTextBox;
        LOj.XOw enableFourthGroupCheckBox;
        LOj.XOw fourthOptionACheckBox;
        nCs.HCP fourthOptionATextBox;
        LOj.XOw fourthOptionBCheckBox;
        nCs.HCP fourthOptionBTextBox;
        LOj.XOw fourthOptionCCheckBox;
        nCs.HCP fourthOptionCTextBox;
        LOj.XOw lastOptionCheckBox;
        cwp.AwM firstGroupPanel;
        cwp.AwM secondGroupPanel;
        cwp.AwM thirdGroupPanel;
        cwp.AwM fourthGroupPanel;
        /// <summary>
        /// Lraj.eraw.uYtZJ6 runs before any control is created. Every child is built and configured
        /// before its parent's LYU6 call, so each LYU6 receives fully set-up controls.
        /// </summary>
        public E4W() {
            Lraj.eraw.uYtZJ6();
            // The outer stack and all four group panels use the same constructor arguments (true,
            // 0d, true) and the same NYxC spacing value, L7Nx.
            var stackPanel = new cwp.AwM(true, 0d, true);
            stackPanel.NYxC(mEc.hEL.L7Nx);

            // stackGroup refers to the same object as stackPanel; it is the name used when the
            // children are added and when the host's content is set.
            var stackGroup = stackPanel;

                // Every visible string in this view is fetched the same way: qESJ takes a numeric
                // key, and the result goes through DfF.nf1.i2JE before being assigned.
                var AcceptableDropRule_5 = new HCN.UppercaseTextControl("");
                AcceptableDropRule_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(149034));
                var AcceptableDropRule = AcceptableDropRule_5;

                // All checkboxes share these six constructor arguments. Only lastOptionCheckBox is
                // changed afterwards, with Aqvp.
                enableFirstGroupCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                enableFirstGroupCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(134450));
                // eqvX registers the toggle handler. The handler ignores its sender and arguments
                // and reads Selected from this field.
                enableFirstGroupCheckBox.eqvX(OnFirstGroupToggled);

        // firstGroupPanel is a field rather than a local because OnFirstGroupToggled and the
        // Configuration setter both pass it the enabling checkbox state through VYLW.
        firstGroupPanel = new cwp.AwM(true, 0d, true);
        firstGroupPanel.NYxC(mEc.hEL.L7Nx);

                firstOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                firstOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(151934));
                firstOptionCheckBox.eqvX(OnFirstOptionToggled);

                // This checkbox sits in the same panel as firstOptionCheckBox. Both the handler
                // and the Configuration setter pass firstOptionCheckBox.Selected to its VYLW.
                firstDependentOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                firstDependentOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152002));
                firstDependentOptionCheckBox.eqvX(OnFirstDependentOptionToggled);

                var PageNameControl_5 = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                PageNameControl_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152052));
                var PageNameControl = PageNameControl_5;

                // uYL4 gets 130 and eYL5 gets 250 here. The text boxes call eYL5 with 120. iYUB is
                // called only on this list.
                firstGroupTree = new DVg.CheckItemList();
                firstGroupTree.uYL4(130d);
                firstGroupTree.eYL5(250d);
                firstGroupTree.iYUB(true);

                // The list is wrapped in a UIBase whose alignments are switched from the
                // constructor's Fill to Fit, the same pattern the text box hosts use below.
                var treeview = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                treeview.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                treeview.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                treeview.Content = firstGroupTree;

            // Children are added in display order: the option checkbox, its dependent checkbox,
            // the caption and the wrapped list.
            firstGroupPanel.LYU6(firstOptionCheckBox, firstDependentOptionCheckBox, PageNameControl, treeview);

                var GlobalVariablesLabel_5 = new HCN.UppercaseTextControl("");
                GlobalVariablesLabel_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152138));
                // The second, third, fourth and final headings get a prKz with j7N9 in the second
                // component. The first heading gets none.
                GlobalVariablesLabel_5.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
                var GlobalVariablesLabel = GlobalVariablesLabel_5;

                enableSecondGroupCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                enableSecondGroupCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152176));
                enableSecondGroupCheckBox.eqvX(OnSecondGroupToggled);

        secondGroupPanel = new cwp.AwM(true, 0d, true);
        secondGroupPanel.NYxC(mEc.hEL.L7Nx);

                secondOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                secondOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152230));
                secondOptionCheckBox.eqvX(OnSecondOptionToggled);

                secondOptionTextBox = new nCs.HCP();
                // Key 152282 supplies this placeholder and is also the text of thirdOptionCheckBox
                // and fourthOptionACheckBox, so changing that key's string affects all three.
                secondOptionTextBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(152282)));
                secondOptionTextBox.eYL5(120d);
                // uq8N registers the text-changed handler. That handler forwards the whole Text
                // value to qGnj each time it fires.
                secondOptionTextBox.uq8N(OnSecondOptionTextChanged);

                var HCPhost = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                HCPhost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                // Every text box host gets a prKz with 20 in the first component. The checkboxes
                // next to them get no such value.
                HCPhost.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
                HCPhost.Content = secondOptionTextBox;

                secondDependentOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                secondDependentOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152314));
                secondDependentOptionCheckBox.eqvX(OnSecondDependentOptionToggled);

            // The group holds three children: the option checkbox, the hosted text box and the
            // dependent checkbox, all controlled by secondOptionCheckBox.
            secondGroupPanel.LYU6(secondOptionCheckBox, HCPhost, secondDependentOptionCheckBox);

                var ReferenceDocumentationLabel_5 = new HCN.UppercaseTextControl("");
                ReferenceDocumentationLabel_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152364));
                ReferenceDocumentationLabel_5.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
                var ReferenceDocumentationLabel = ReferenceDocumentationLabel_5;

                enableThirdGroupCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                enableThirdGroupCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152398));
                enableThirdGroupCheckBox.eqvX(OnThirdGroupToggled);

        thirdGroupPanel = new cwp.AwM(true, 0d, true);
        thirdGroupPanel.NYxC(mEc.hEL.L7Nx);

                // Unlike the second group, this option checkbox controls only the text box that
                // follows it; there is no dependent checkbox.
                thirdOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                thirdOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152282));
                thirdOptionCheckBox.eqvX(OnThirdOptionToggled);

                thirdOptionTextBox = new nCs.HCP();
                thirdOptionTextBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(152500)));
                thirdOptionTextBox.eYL5(120d);
                thirdOptionTextBox.uq8N(OnThirdOptionTextChanged);

                var HCPhost_1 = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                HCPhost_1.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_1.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_1.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
                HCPhost_1.Content = thirdOptionTextBox;

            // VYLW on thirdGroupPanel covers both children added here.
            thirdGroupPanel.LYU6(thirdOptionCheckBox, HCPhost_1);

                var CodeDocumentationLanguageLabel_5 = new HCN.UppercaseTextControl("");
                CodeDocumentationLanguageLabel_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(64920));
                CodeDocumentationLanguageLabel_5.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
                var CodeDocumentationLanguageLabel = CodeDocumentationLanguageLabel_5;

                // The fourth group follows the third's pattern three times: the checkboxes
                // labelled A, B and C each control their own text box.
                enableFourthGroupCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                enableFourthGroupCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152548));
                enableFourthGroupCheckBox.eqvX(OnFourthGroupToggled);

        fourthGroupPanel = new cwp.AwM(true, 0d, true);
        fourthGroupPanel.NYxC(mEc.hEL.L7Nx);

                fourthOptionACheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                fourthOptionACheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152282));
                fourthOptionACheckBox.eqvX(OnFourthOptionAToggled);

                fourthOptionATextBox = new nCs.HCP();
                fourthOptionATextBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(152648)));
                fourthOptionATextBox.eYL5(120d);
                fourthOptionATextBox.uq8N(OnFourthOptionATextChanged);

                var HCPhost_2 = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                HCPhost_2.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_2.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_2.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
                HCPhost_2.Content = fourthOptionATextBox;

                fourthOptionBCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                fourthOptionBCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152696));
                fourthOptionBCheckBox.eqvX(OnFourthOptionBToggled);

                fourthOptionBTextBox = new nCs.HCP();
                fourthOptionBTextBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(152724)));
                fourthOptionBTextBox.eYL5(120d);
                fourthOptionBTextBox.uq8N(OnFourthOptionBTextChanged);

                var HCPhost_3 = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                HCPhost_3.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_3.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_3.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
                HCPhost_3.Content = fourthOptionBTextBox;

                fourthOptionCCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                fourthOptionCCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152768));
                fourthOptionCCheckBox.eqvX(OnFourthOptionCToggled);

                fourthOptionCTextBox = new nCs.HCP();
                fourthOptionCTextBox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(152806)));
                fourthOptionCTextBox.eYL5(120d);
                fourthOptionCTextBox.uq8N(OnFourthOptionCTextChanged);

                var HCPhost_4 = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
                HCPhost_4.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_4.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
                HCPhost_4.PYL2(new NrVy.prKz(20d, 0d, 0d, 0d));
                HCPhost_4.Content = fourthOptionCTextBox;

            // The six children alternate checkbox and host, so each checkbox sits directly above
            // the text box it controls.
            fourthGroupPanel.LYU6(fourthOptionACheckBox, HCPhost_2, fourthOptionBCheckBox, HCPhost_3, fourthOptionCCheckBox, HCPhost_4);

                var GeneratedCodeClassNameLabel_5 = new HCN.UppercaseTextControl("");
                GeneratedCodeClassNameLabel_5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152860));
                GeneratedCodeClassNameLabel_5.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
                var GeneratedCodeClassNameLabel = GeneratedCodeClassNameLabel_5;

                lastOptionCheckBox = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                // Aqvp switches this checkbox from the Regular size given to its constructor to
                // Small. No other control is resized.
                lastOptionCheckBox.Aqvp(Quaratia.Platform.ControlSize.Small);
                lastOptionCheckBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(152904));
                lastOptionCheckBox.eqvX(OnLastOptionToggled);

            // The fourteen children repeat a pattern: the first heading, then for each group its
            // enabling checkbox and panel, then the next heading, ending with the last option
            // checkbox. Each panel follows its enabling checkbox directly.
            stackGroup.LYU6(AcceptableDropRule, enableFirstGroupCheckBox, firstGroupPanel, GlobalVariablesLabel, enableSecondGroupCheckBox, secondGroupPanel, ReferenceDocumentationLabel, enableThirdGroupCheckBox, thirdGroupPanel, CodeDocumentationLanguageLabel, enableFourthGroupCheckBox, fourthGroupPanel, GeneratedCodeClassNameLabel, lastOptionCheckBox);

            var host = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, new NrVy.prKz());
            host.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            host.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            // Padding is the shared s7Ns value plus a prKz with -5 in its first component and zero
            // elsewhere.
            host.Padding = mEc.hEL.s7Ns + new NrVy.prKz(-5d, 0d, 0d, 0d);
            host.Content = stackGroup;
            // The view's Content is set only once, to the padded host. Every later change goes
            // through the control fields.
            this.Content = host;
        }
        #region Events handlers
        /// <summary>
        /// The new state is first written through qGnj.og6w and then passed to the panel's VYLW, so
        /// stored and displayed state change in the same call.
        /// </summary>
        void OnFirstGroupToggled(object a, System.EventArgs b) {
                qGnj.og6w(enableFirstGroupCheckBox.Selected);
                firstGroupPanel.VYLW(enableFirstGroupCheckBox.Selected);

        }
        /// <summary>
        /// Only the dependent checkbox receives this state. Its own Selected value is kept and
        /// stored separately by OnFirstDependentOptionToggled.
        /// </summary>
        void OnFirstOptionToggled(object a, System.EventArgs b) {

                qGnj.Eg6B(firstOptionCheckBox.Selected);
                firstDependentOptionCheckBox.VYLW(firstOptionCheckBox.Selected);

        }
        void OnFirstDependentOptionToggled(object a, System.EventArgs b) {

                qGnj.Qg60(firstDependentOptionCheckBox.Selected);

        }
        void OnSecondGroupToggled(object a, System.EventArgs b) {

                qGnj.wgsO(enableSecondGroupCheckBox.Selected);
                secondGroupPanel.VYLW(enableSecondGroupCheckBox.Selected);

        }
        /// <summary>
        /// One toggle drives two controls: the text box and the dependent checkbox both get
        /// secondOptionCheckBox.Selected through VYLW.
        /// </summary>
        void OnSecondOptionToggled(object a, System.EventArgs b) {

                qGnj.Bg6t(secondOptionCheckBox.Selected);
                secondOptionTextBox.VYLW(secondOptionCheckBox.Selected);
                secondDependentOptionCheckBox.VYLW(secondOptionCheckBox.Selected);

        }
        /// <summary>
        /// The text is passed on unchanged on every change event. Nothing here trims it or checks
        /// for empty.
        /// </summary>
        void OnSecondOptionTextChanged(object a, System.EventArgs b) {

                qGnj.sgsq(secondOptionTextBox.Text);

        }
        void OnSecondDependentOptionToggled(object a, System.EventArgs b) {

                qGnj.mgsj(secondDependentOptionCheckBox.Selected);

        }
        void OnThirdGroupToggled(object a, System.EventArgs b) {

                qGnj.igxu(enableThirdGroupCheckBox.Selected);
                thirdGroupPanel.VYLW(enableThirdGroupCheckBox.Selected);

        }
        /// <summary>
        /// This follows the same pattern as the second option, but only the third text box depends
        /// on it.
        /// </summary>
        void OnThirdOptionToggled(object a, System.EventArgs b) {

                qGnj.igxS(thirdOptionCheckBox.Selected);
                thirdOptionTextBox.VYLW(thirdOptionCheckBox.Selected);

        }
        void OnThirdOptionTextChanged(object a, System.EventArgs b) {

                qGnj.kgxi(thirdOptionTextBox.Text);

        }
        void OnFourthGroupToggled(object a, System.EventArgs b) {

                qGnj.qg6H(enableFourthGroupCheckBox.Selected);
                fourthGroupPanel.VYLW(enableFourthGroupCheckBox.Selected);

        }
        /// <summary>
        /// The A, B and C handlers in the fourth group are identical apart from the fields and qGnj
        /// methods they use.
        /// </summary>
        void OnFourthOptionAToggled(object a, System.EventArgs b) {

                qGnj.zgxZ(fourthOptionACheckBox.Selected);
                fourthOptionATextBox.VYLW(fourthOptionACheckBox.Selected);

        }
        void OnFourthOptionATextChanged(object a, System.EventArgs b) {

                qGnj.wgxm(fourthOptionATextBox.Text);

        }
        void OnFourthOptionBToggled(object a, System.EventArgs b) {

                qGnj.agxw(fourthOptionBCheckBox.Selected);
                fourthOptionBTextBox.VYLW(fourthOptionBCheckBox.Selected);

        }
        void OnFourthOptionBTextChanged(object a, System.EventArgs b) {

                qGnj.FgxL(fourthOptionBTextBox.Text);

        }
        void OnFourthOptionCToggled(object a, System.EventArgs b) {

                qGnj.ogxH(fourthOptionCCheckBox.Selected);
                fourthOptionCTextBox.VYLW(fourthOptionCCheckBox.Selected);

        }
        void OnFourthOptionCTextChanged(object a, System.EventArgs b) {

                qGnj.QgxK(fourthOptionCTextBox.Text);

        }
        /// <summary>
        /// This is the only checkbox outside a group panel, so its handler just stores the value
        /// and updates no other control.
        /// </summary>
        void OnLastOptionToggled(object a, System.EventArgs b) {

                qGnj.GgxE(lastOptionCheckBox.Selected);

        }
        #endregion
        /// <summary>
        /// Only a setter is overridden. Each assignment stores the value in the base class and then
        /// reloads every control from qGnj rather than from the value.
        /// </summary>
        public override ELT.WikiLinkInstanceDefinition Configuration {
            set {

                // The base setter runs first, so the qGnj reads below come after the base class
                // has received the new configuration.
                base.Configuration = value;
                enableFirstGroupCheckBox.Selected = qGnj.Ig6W();
                // Each group panel's VYLW gets the state right after its enabling checkbox is
                // loaded. This matches what OnFirstGroupToggled does for a user click.
                firstGroupPanel.VYLW(enableFirstGroupCheckBox.Selected);
                firstOptionCheckBox.Selected = qGnj.Ig6X();
                // The dependent checkbox's VYLW receives the parent's freshly loaded state before
                // its own Selected value is loaded.
                firstDependentOptionCheckBox.VYLW(firstOptionCheckBox.Selected);
                firstDependentOptionCheckBox.Selected = qGnj.gg6N();
                // The list's Entries are set only here. No handler in this view writes them back
                // to qGnj.
                firstGroupTree.Entries = qGnj.rg6D();
                enableSecondGroupCheckBox.Selected = qGnj.HgsG();
                secondGroupPanel.VYLW(enableSecondGroupCheckBox.Selected);
                secondOptionCheckBox.Selected = qGnj.Bg68();
                secondOptionTextBox.VYLW(secondOptionCheckBox.Selected);
                // Both controls that depend on secondOptionCheckBox get its loaded state, matching
                // OnSecondOptionToggled.
                secondDependentOptionCheckBox.VYLW(secondOptionCheckBox.Selected);
                // Text boxes are filled after their VYLW call, so a text box gets its stored text
                // whatever the checkbox state.
                secondOptionTextBox.Text = qGnj.tgsg();
                secondDependentOptionCheckBox.Selected = qGnj.bgsr();
                enableThirdGroupCheckBox.Selected = qGnj.Sgx1();
                thirdGroupPanel.VYLW(enableThirdGroupCheckBox.Selected);
                thirdOptionCheckBox.Selected = qGnj.NgxF();
                thirdOptionTextBox.VYLW(thirdOptionCheckBox.Selected);
                thirdOptionTextBox.Text = qGnj.HgxR();
                enableFourthGroupCheckBox.Selected = qGnj.qg6a();
                fourthGroupPanel.VYLW(enableFourthGroupCheckBox.Selected);
                // The three fourth-group options each repeat the same order: checkbox, then VYLW
                // on the text box, then its text.
                fourthOptionACheckBox.Selected = qGnj.ugxT();
                fourthOptionATextBox.VYLW(fourthOptionACheckBox.Selected);
                fourthOptionATextBox.Text = qGnj.sgx9();
                fourthOptionBCheckBox.Selected = qGnj.hgxW();
                fourthOptionBTextBox.VYLW(fourthOptionBCheckBox.Selected);
                fourthOptionBTextBox.Text = qGnj.ugxQ();
                fourthOptionCCheckBox.Selected = qGnj.Pgxa();
                fourthOptionCTextBox.VYLW(fourthOptionCCheckBox.Selected);
                fourthOptionCTextBox.Text = qGnj.Wgxo();
                // The last checkbox is loaded last and passes its state to no other control.
                lastOptionCheckBox.Selected = qGnj.YgxI();
            }
        }
    }
}
