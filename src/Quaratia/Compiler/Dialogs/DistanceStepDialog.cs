/*
 * A dialog with a checkbox and, below it, a row holding a numeric field bounded to 5 through 60
 * between two text labels. InitUI fills the controls from Checked and Value, then hooks change
 * handlers so each edit is copied back into those properties. The properties have private setters,
 * so callers can only read the result. OnFocused passes keyboard focus to the numeric field.
 */
using System;
using Quaratia.Platform;
using DialogBase = global::H4h.k4c;
using LabelControl = global::V0H.TextLabel;
using ControlBase = global::GnV.JnP;

namespace Quaratia.Compiler.Dialogs
{
    public class DistanceStepDialog : DialogBase
    {
        private Checkbox _checkbox;

        private NumericTextField _textField;

        /// <summary>
        /// Backing value for Checked. It fills the checkbox in InitUI and is kept current by
        /// OnCheckChanged.
        /// </summary>
        private bool _checked;

        private int _value;

        public bool Checked
        {
            get => _checked;
            private set => _checked = value;
        }

        public int Value
        {
            get => _value;
            private set => _value = value;
        }

        private void InitUI()
        {
            var layout = new FlowPanel(true, 0, true, null) { Spacing = 5 };

            _checkbox = new Checkbox("", ControlSize.Regular, true, false, false, true) { Text = Strings.SetDittanceStepDialog_CheckBox };

            var panel = new FlowPanel(true, 0, true, null) { Vertical = false, Spacing = 5 };

            var label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Strings.SetDittanceStepDialog_Text };

            // The bounds of 5 and 60 are set on the field itself. Value has no range check of its
            // own and carries whatever the field reports.
            _textField = new NumericTextField(true)
            {
                MinimumValue = 5,
                MaximumValue = 60,
                Width = 30,
            };

            var label1 = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Strings.SetDittanceStepDialog_Text1 };

            // The controls are filled before the handlers are attached, so these two assignments
            // do not pass back through OnCheckChanged or OnValueChanged.
            _checkbox.Selected = Checked;
            _textField.Value = Value;
            _checkbox.CheckChanged += OnCheckChanged;
            _textField.ValueChanged += OnValueChanged;

            // The numeric field sits between the two labels, so the number reads inside the
            // surrounding text.
            panel.AddChildren(new ControlBase[] { label, _textField, label1 });
            layout.AddChildren(new ControlBase[] { _checkbox, panel });

            Content = layout;
        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            Checked = _checkbox.Selected;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // If the field's value type carries a fractional part, the cast to int drops it.
            Value = (int)_textField.Value;
        }

        private void OnFocused(object sender, EventArgs e)
        {
            // Sends keyboard focus to the number so typing goes straight into it.
            _textField.Focus();
        }
    }
}
