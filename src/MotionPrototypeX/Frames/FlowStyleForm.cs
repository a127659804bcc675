/*
 * Asks the user to pick between two FlowStyle values with a pair of radios in a group and stores
 * the pick. BuildLayout stacks a prompt label above the group and selects the standard radio by
 * default. OnAccept turns the selection into a FlowStyle, which GetFlowStyle then returns.
 */
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using hOM0;
using nUd5;
using FUoH;
using XOFN;
using hUl8;
using AUwd;
using HUwh;
using O155;
using System;

namespace MotionPrototypeX.Frames
{
    public class FlowStyleForm : CNUY.lNUB
    {
        /// <summary>
        /// Only the standard radio is a field, because OnAccept works out the choice from this
        /// radio alone.
        /// </summary>
        private kUwt standardRadio;
        private FlowStyle flowStyle;

        private void BuildLayout()
        {
            wOMe mainStack = new wOMe(true, 0.0, true, null);
            mainStack.IOM4(10.0);
            yUdP promptLabel = new yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            promptLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170410));
            cUl4 styleGroup = new cUl4();
            styleGroup.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170462));
            WUo9 groupContent = new WUo9();
            wOMe radioStack = new wOMe(true, 0.0, true, null);
            radioStack.IOM4(2.0);
            this.standardRadio = new AUwd.kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.standardRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170490));
            // Starts selected, so accepting without changes yields FlowStyle.Standard.
            this.standardRadio.Selected = true;
            kUwt referencePageRadio = new kUwt("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            referencePageRadio.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(170510));
            radioStack.WOFX(new YOFg[]
            {
                this.standardRadio,
                referencePageRadio
            });
            groupContent.vOFS(radioStack, true);
            styleGroup.vOFS(groupContent, true);
            mainStack.WOFX(new YOFg[]
            {
                promptLabel,
                styleGroup
            });
            this.Content = mainStack;
        }
        private void OnAccept(object sender, J15P e)
        {
            bool flag = this.standardRadio.Selected;
            FlowStyle style;
            // Any state in which standardRadio is not selected maps to ReferencePage, for example
            // both radios unselected.
            if (flag)
            {
                style = FlowStyle.Standard;
            }
            else
            {
                style = FlowStyle.ReferencePage;
            }
            this.SetFlowStyle(style);
        }
        private void OnShown(object sender, EventArgs e)
        {
            this.standardRadio.Focus();
        }

        public FlowStyle GetFlowStyle()
        {
            // Returns the enum's default value until OnAccept or SetFlowStyle stores one.
            return this.flowStyle;
        }

        public void SetFlowStyle(FlowStyle style)
        {
            this.flowStyle = style;
        }
    }
}
