/*
 * Builds a panel of four check boxes and two drop-down lists in two headed groups, and ties the
 * check boxes to a D1Fz.b1Fp object held in action. Setting Action copies four boolean values and
 * two list values from that object into the controls. Each check box change writes its new
 * Selected state back through its own setter on action, so panel and object stay in step both
 * ways. BuildLayout has to run before Action is set, because the setter reads controls that it
 * creates.
 */
namespace ActionOptions
{
    public class ActionOptionsPanel : YUp2.JUpJ
    {
        private hlJ.Xl8 firstDropDown;
        private hlJ.Xl8 secondDropDown;
        private HUwh.IUwm firstOptionCheckBox;
        private HUwh.IUwm secondOptionCheckBox;
        private HUwh.IUwm thirdOptionCheckBox;
        private HUwh.IUwm fourthOptionCheckBox;
        /// <summary>
        /// Shared by the Action setter and all four change handlers. The handlers dereference it,
        /// so it has to be set before the user toggles any check box.
        /// </summary>
        private D1Fz.b1Fp action;

        private void BuildLayout()
        {
            hOM0.wOMe layout = new hOM0.wOMe(true, 0d, true, null);
            layout.IOM4(CNUY.lNUB.pNU6);

            // Headings, labels and check boxes are all created with empty text and then given text
            // from ULf1 lookups by number, read through UIVh.
            vUmW.UppercaseButton firstHeading = new vUmW.UppercaseButton("");
            firstHeading.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147216));
            layout.vOFS(firstHeading, true);

            firstOptionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            firstOptionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147244));
            firstOptionCheckBox.uUtw(OnFirstOptionChanged);

            secondOptionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            secondOptionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147302));
            secondOptionCheckBox.uUtw(OnSecondOptionChanged);

            nUd5.yUdP firstListLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            firstListLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147368));
            // In the first group the two check boxes and the label are added in this order, so
            // they sit above firstDropDown, which is added next inside its own oUEl wrapper with
            // Fit alignment on both axes.
            layout.WOFX(new XOFN.YOFg[] { firstOptionCheckBox, secondOptionCheckBox, firstListLabel });

            firstDropDown = new hlJ.Xl8();
            // Both drop-downs get the same settings: 130 through EO9n, 200 through RO9Q, true
            // through zOsc and Small size. This keeps the two groups alike.
            firstDropDown.EO9n(130d);
            firstDropDown.RO9Q(200d);
            firstDropDown.zOsc(true);
            firstDropDown.Taj(Quaratia.Platform.ControlSize.Small);
            layout.vOFS(new vUEa.oUEl { VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit, HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit, Content = firstDropDown }, true);

            vUmW.UppercaseButton secondHeading = new vUmW.UppercaseButton("");
            secondHeading.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147444));
            // Only the second heading is given a BoundingBox through KO99, with CNUY.lNUB.YNUP in
            // its second slot and zero in the rest.
            secondHeading.KO99(new BAW8.BoundingBox(0d, CNUY.lNUB.YNUP, 0d, 0d));

            thirdOptionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            thirdOptionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(133556));
            thirdOptionCheckBox.uUtw(OnThirdOptionChanged);

            fourthOptionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            fourthOptionCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147468));
            fourthOptionCheckBox.uUtw(OnFourthOptionChanged);
            layout.WOFX(new XOFN.YOFg[] { secondHeading, thirdOptionCheckBox, fourthOptionCheckBox });

            nUd5.yUdP secondListLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            secondListLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147514));

            secondDropDown = new hlJ.Xl8();
            secondDropDown.EO9n(130d);
            secondDropDown.RO9Q(200d);
            secondDropDown.zOsc(true);
            secondDropDown.Taj(Quaratia.Platform.ControlSize.Small);
            layout.WOFX(new XOFN.YOFg[] { secondListLabel, new vUEa.oUEl { VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit, HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit, Content = secondDropDown } });

            // The whole stack becomes the panel's Content inside a wrapper with FitCenter vertical
            // alignment, Fill horizontal alignment and hNUR padding, the same padding value
            // PageSelectionPanel uses.
            Content = new vUEa.oUEl { VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter, HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill, Padding = CNUY.lNUB.hNUR, Content = layout };
        }

        /// <summary>
        /// Each of the four handlers writes only its own check box's Selected state to action:
        /// first to l1sP, second to x1sp, third to t1sS, fourth to b1s7.
        /// </summary>
        private void OnFirstOptionChanged(object sender, System.EventArgs e)
        {
            action.l1sP(firstOptionCheckBox.Selected);
        }

        private void OnSecondOptionChanged(object sender, System.EventArgs e)
        {
            action.x1sp(secondOptionCheckBox.Selected);
        }

        private void OnThirdOptionChanged(object sender, System.EventArgs e)
        {
            action.t1sS(thirdOptionCheckBox.Selected);
        }

        private void OnFourthOptionChanged(object sender, System.EventArgs e)
        {
            action.b1s7(fourthOptionCheckBox.Selected);
        }

        public D1Fz.b1Fp Action
        {
            get
            {
                return action;
            }
            set
            {
                // The new object is stored first, so later handler calls write to it. Each control
                // is then loaded from a separate getter: I1s6, R1s2, n1sZ and L1sk for the check
                // boxes, and I1sC and R1sK passed through Aa9 for the drop-downs.
                action = value;
                firstOptionCheckBox.Selected = action.I1s6();
                secondOptionCheckBox.Selected = action.R1s2();
                thirdOptionCheckBox.Selected = action.n1sZ();
                fourthOptionCheckBox.Selected = action.L1sk();
                firstDropDown.Aa9(action.I1sC());
                secondDropDown.Aa9(action.R1sK());
            }
        }
    }
}
