/*
 * Builds a settings panel with a numeric duration and a two-option choice, and keeps each value in
 * a private field that mirrors its control. BuildLayout creates the controls, fills them from the
 * fields through the getters, then attaches handlers so later edits flow back through the setters.
 * Outside code reads or presets the values with the public get and set methods. The fields must be
 * set before BuildLayout runs for the controls to show them, because the controls are filled only
 * there.
 */
using nUd5;
using mUmu;
using AUwd;
using Quaratia.Platform;
using FUoH;
using hOM0;
using XOFN;
using hUl8;
using HUwh;
using O155;
using BAW8;
using System;

namespace MotionPrototypeX.Frames
{
    public class AnimationDurationSettingFrame : CNUY.lNUB
    {
        /// <summary>
        /// Limited to 0 to 100 in BuildLayout; its Value is copied into duration on every text
        /// edit.
        /// </summary>
        private NumericTextBox durationBox;
        private kUwt secondChoiceRadio;
        /// <summary>
        /// Backing store for GetDuration and SetDuration; SetDuration stores any double without
        /// clamping, so a value outside the box's 0 to 100 range can be held here and later shown
        /// in the box.
        /// </summary>
        private double duration;
        /// <summary>
        /// Mirrors only the second radio's Selected state; the first radio has no field of its own.
        /// </summary>
        private bool secondChoiceSelected;

        private void BuildLayout()
        {
            wOMe mainStack = new wOMe(true, 0.0, true, null);
            mainStack.IOM4(10.0);
            wOMe durationRow = new wOMe(true, 0.0, true, null);
            durationRow.Vertical = false;
            durationRow.IOM4(5.0);
            yUdP durationLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            durationLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62724));
            this.durationBox = new NumericTextBox(true);
            this.durationBox.SetMinimum(0.0);
            this.durationBox.SetMaximum(100.0);
            this.durationBox.Width = 100.0;
            yUdP unitLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            unitLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99744));
            cUl4 choiceGroup = new cUl4();
            choiceGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170906));
            choiceGroup.KO99(new BoundingBox(0.0, 10.0, 0.0, 0.0));
            WUo9 groupContent = new WUo9();
            wOMe choiceStack = new wOMe(true, 0.0, true, null);
            choiceStack.IOM4(10.0);
            kUwt firstChoiceRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            firstChoiceRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170928));
            this.secondChoiceRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.secondChoiceRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170960));
            // Controls are seeded before the handlers are attached, so any change event raised by
            // these two assignments does not reach OnDurationChanged or OnChoiceChanged.
            this.durationBox.Value = this.GetDuration();
            this.secondChoiceRadio.Selected = this.GetSecondChoiceSelected();
            this.durationBox.AddTextEdited(new EventHandler(this.OnDurationChanged));
            this.secondChoiceRadio.uUtw(new EventHandler(this.OnChoiceChanged));
            choiceStack.WOFX(new XOFN.YOFg[]
            {
                firstChoiceRadio,
                this.secondChoiceRadio
            });
            groupContent.vOFS(choiceStack, true);
            choiceGroup.vOFS(groupContent, true);
            durationRow.WOFX(new XOFN.YOFg[]
            {
                durationLabel,
                this.durationBox,
                unitLabel
            });
            mainStack.WOFX(new XOFN.YOFg[]
            {
                durationRow,
                choiceGroup
            });
            this.Content = mainStack;
        }
        private void OnDurationChanged(object sender, EventArgs e)
        {
            // Copies the box value unchanged; the box's own minimum and maximum are the only
            // limits applied.
            this.SetDuration(this.durationBox.Value);
        }
        private void OnChoiceChanged(object sender, EventArgs e)
        {
            // Only the second radio is subscribed, so the stored flag is updated only when that
            // radio reports a change.
            this.SetSecondChoiceSelected(this.secondChoiceRadio.Selected);
        }
        private void OnShown(object sender, EventArgs e)
        {
            this.durationBox.Focus();
        }

        public double GetDuration()
        {
            return this.duration;
        }

        public void SetDuration(double value)
        {
            this.duration = value;
        }

        public bool GetSecondChoiceSelected()
        {
            return this.secondChoiceSelected;
        }

        public void SetSecondChoiceSelected(bool value)
        {
            this.secondChoiceSelected = value;
        }
    }
}
