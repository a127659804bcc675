/*
 * Shows a group-query panel: a localized label above a grid that pairs a second label with a combo
 * box listing Groups. Value follows the combo box's Text through the value-changed handler, and
 * the lost-focus handler pulls focus straight back to the combo box. Both handlers dereference
 * comboBox, so CreateContent must run before either of them can fire.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using WUWq;
using XOFN;
using O155;
using hOM0;
using nUd5;
using iU02;

namespace Ui.Components
{
    /// <summary>
    /// Panel to query a group
    /// </summary>
    public class QueryGroupPanel : CNUY.lNUB
    {
        // private ComboBox fields
        readonly IEnumerable<string> groups;
        private string value;
        private Quaratia.Components.ComboBox comboBox;
        public IEnumerable<string> Groups => groups;
        public string Value
        {
            get => value;
            private set => this.value = value;
        }
        /// <summary>
        /// Calls Focus on every lost-focus event, so the combo box keeps focus; the sender and
        /// event arguments are ignored.
        /// </summary>
        private void OnComboBoxLostFocusEventHandler(object? a, EventArgs b)
        {
            comboBox.Focus();
        }
        /// <summary>
        /// Copies the combo box's Text into Value on each change; because Value has a private
        /// setter, outside code can only read it.
        /// </summary>
        private void OnComboBoxValueChangedEventHandler(object? a, J15P b)
        {
            Value = comboBox.Text;
        }
        private void CreateContent()
        {
            // Panel
            var panel = new wOMe(true, 0d, true, (IEnumerable<YOFg>)null);
            panel.IOM4(10d);
            var label1 = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label1.Text = AIVB.sIVi.UIVh("SampleComponents.QueryGroup.Text1");

            // Grid
            var grid = new GridDefinition();
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            grid.pUWp(5d);
            var label2 = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label2.Text = AIVB.sIVi.UIVh("SampleComponents.QueryGroup.Add");

            // ComboBox
            comboBox = new Quaratia.Components.ComboBox();
            // Fills the list from Groups and, on the next line, seeds the text with the current
            // Value before the box joins the grid.
            comboBox.PONF(Groups);
            comboBox.Text = Value;
            comboBox.BOgM(true);
            comboBox.jOgI(true);
            comboBox.zOgU(true);
            comboBox.OOgz(false);

            grid.WOFX(new YOFg[] { label2, comboBox });
            panel.WOFX(new YOFg[] { label1, grid });

            // Content
            Content = panel;
        }
    }
}
