/*
 * Shows a prompt label above a single text input and keeps the input's text in a private string.
 * Outside code reads that string with GetValue or presets it with SetValue. BuildLayout arranges
 * the label and input in a grid and subscribes to the input's change event, so each edit
 * overwrites the stored string. SetValue does not write its value back into the input.
 */
using hOM0;
using Quaratia.Platform;
using nUd5;
using FUoH;
using XOFN;
using HUwh;
using O155;
using System;
using WUWq;
using BAW8;
using iU02;

namespace MotionPrototypeX.Frames
{
    public class PaddingForm : CNUY.lNUB
    {
        private GridDefinition layoutGrid;
        private yUdP promptLabel;
        private jUo0.bUoe valueBox;
        /// <summary>
        /// Stays null until the first input change or SetValue call, so GetValue returns null
        /// before then.
        /// </summary>
        private string enteredValue;

        private void BuildLayout()
        {
            this.layoutGrid = new GridDefinition();
            this.layoutGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            this.layoutGrid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.PUWI
            });
            this.layoutGrid.KO99(new BoundingBox(10.0, 10.0, 10.0, 0.0));
            this.layoutGrid.pUWp(5.0);
            wOMe labelStack = new wOMe(true, 0.0, true, null);
            labelStack.IOM4(5.0);
            this.promptLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.promptLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170540));
            this.promptLabel.UO9S(true);
            this.valueBox = new jUo0.bUoe();
            // Each reported change replaces enteredValue with the input's full current text.
            this.valueBox.mUQc(new EventHandler(this.OnValueChanged));
            labelStack.vOFS(this.promptLabel, true);
            this.layoutGrid.WOFX(new YOFg[]
            {
                labelStack,
                this.valueBox
            });
            this.Content = this.layoutGrid;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // Stores the text as it is, with no trimming or validation.
            this.SetValue(this.valueBox.Text);
        }

        public string GetValue()
        {
            return this.enteredValue;
        }

        /// <summary>
        /// Changes only the field; the input keeps showing its own text until the user edits it.
        /// </summary>
        public void SetValue(string value)
        {
            this.enteredValue = value;
        }
    }
}
