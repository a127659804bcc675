/*
 * Builds a settings panel whose three radio buttons choose a PrototypeLinkStyle and whose two
 * checkboxes switch two boolean options, and keeps those controls in step with a b1Fp object.
 * BuildLayout creates the controls and wires their change handlers. Each handler writes the user's
 * change straight into the b1Fp held in actions. VNTe stores a b1Fp and copies its current values
 * into the controls, and MNTn returns that same object. The handlers read actions, so VNTe has to
 * be called before the user changes any control.
 */
using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.DocumentModel.Generators;
using Quaratia.Platform;
using AUwd;
using B148;
using BAW8;
using CNUY;
using D1Fz;
using FUoH;
using hOM0;
using HUwh;
using lLQ0;
using vUmW;
using XOFN;

namespace ONTh
{
    public class gNTm : wOMe
    {
        /// <summary>
        /// Radio group for the three link-style buttons; its change event is what drives
        /// OnLinkStyleChanged.
        /// </summary>
        private WUo9 linkStyleGroup;
        private kUwt urlLinkStyleRadioButton;
        private kUwt urlLinkStyleMultipleRadioButton;
        private kUwt urlLinkStyleNeverRadioButton;
        private IUwm firstOptionCheckbox;
        private IUwm secondOptionCheckbox;
        /// <summary>
        /// Settings object that the controls read from and write to; it stays null until VNTe
        /// assigns it.
        /// </summary>
        private b1Fp actions;

        private void BuildLayout()
        {
            var label = new UppercaseButton("");
            label.Text = sIVi.UIVh(ELQe.ULf1(146702));
            linkStyleGroup = new WUo9();
            linkStyleGroup.IUoh(new EventHandler<r144>(OnLinkStyleChanged));
            urlLinkStyleRadioButton = new kUwt("", ControlSize.Regular, true, false, false, true);
            urlLinkStyleRadioButton.Text = sIVi.UIVh(ELQe.ULf1(146732));
            urlLinkStyleMultipleRadioButton = new kUwt("", ControlSize.Regular, true, false, false, true);
            urlLinkStyleMultipleRadioButton.Text = sIVi.UIVh(ELQe.ULf1(146780));
            urlLinkStyleNeverRadioButton = new kUwt("", ControlSize.Regular, true, false, false, true);
            urlLinkStyleNeverRadioButton.Text = sIVi.UIVh(ELQe.ULf1(146864));
            // The three radio buttons reach the group only through this stack, which becomes the
            // group's content.
            var stackPanel = new wOMe(true, 0, true, (IEnumerable<YOFg>)null);
            stackPanel.IOM4(lNUB.pNU6);
            stackPanel.WOFX(new YOFg[] { urlLinkStyleRadioButton, urlLinkStyleMultipleRadioButton, urlLinkStyleNeverRadioButton });
            linkStyleGroup.vOFS(stackPanel, true);
            WOFX(new YOFg[] { label, linkStyleGroup });
            var label0 = new UppercaseButton("");
            label0.Text = sIVi.UIVh(ELQe.ULf1(146910));
            label0.KO99(new BoundingBox(0, 18, 0, 0));
            var stackPanel0 = new wOMe(true, 0, true, (IEnumerable<YOFg>)null);
            stackPanel0.IOM4(lNUB.pNU6);
            firstOptionCheckbox = new IUwm("", ControlSize.Regular, true, false, false, true);
            firstOptionCheckbox.Text = sIVi.UIVh(ELQe.ULf1(146970));
            firstOptionCheckbox.uUtw(new EventHandler(OnFirstOptionChanged));
            secondOptionCheckbox = new IUwm("", ControlSize.Regular, true, false, false, true);
            secondOptionCheckbox.Text = sIVi.UIVh(ELQe.ULf1(147062));
            secondOptionCheckbox.uUtw(new EventHandler(OnSecondOptionChanged));
            stackPanel0.WOFX(new YOFg[] { firstOptionCheckbox, secondOptionCheckbox });
            WOFX(new YOFg[] { label0, stackPanel0 });
        }

        /// <summary>
        /// Compares the group's current selection with each button to pick the matching link style.
        /// If JUoE returns none of the three buttons, actions is left unchanged.
        /// </summary>
        private void OnLinkStyleChanged(object sender, r144 e)
        {
            if (linkStyleGroup.JUoE() == urlLinkStyleRadioButton)
                actions.R19r(PrototypeLinkStyle.AlwaysDisplayTargets);
            else if (linkStyleGroup.JUoE() == urlLinkStyleMultipleRadioButton)
                actions.R19r(PrototypeLinkStyle.DisplayMultipleTargetsOnly);
            else if (linkStyleGroup.JUoE() == urlLinkStyleNeverRadioButton)
                actions.R19r(PrototypeLinkStyle.NeverDisplayTargets);
        }

        /// <summary>
        /// The checkbox's new Selected state is passed on unchanged, so unticking it passes false.
        /// </summary>
        private void OnFirstOptionChanged(object sender, EventArgs e)
        {
            actions.c19c(firstOptionCheckbox.Selected);
        }

        private void OnSecondOptionChanged(object sender, EventArgs e)
        {
            actions.u19y(secondOptionCheckbox.Selected);
        }

        public b1Fp MNTn()
        {
            return actions;
        }

        public void VNTe(b1Fp a)
        {
            // actions is assigned before any control is touched. If setting Selected below raises
            // a change handler, that handler already finds actions set and writes back the value
            // that was just read from it.
            actions = a;
            firstOptionCheckbox.Selected = actions.e19N();
            secondOptionCheckbox.Selected = actions.E19I();
            // A link style other than these three matches no case, so no radio button is set here
            // and any earlier selection stays.
            switch (MNTn().v19x())
            {
                case PrototypeLinkStyle.AlwaysDisplayTargets:
                    urlLinkStyleRadioButton.Selected = true;
                    break;
                case PrototypeLinkStyle.DisplayMultipleTargetsOnly:
                    urlLinkStyleMultipleRadioButton.Selected = true;
                    break;
                case PrototypeLinkStyle.NeverDisplayTargets:
                    urlLinkStyleNeverRadioButton.Selected = true;
                    break;
            }
        }
    }
}
