/*
 * Edits the Text of a PromptTextField model through a label and a single-line text box. The
 * constructor hands the model to the base, reads it back through Model, builds the controls from
 * its Label and Text, and subscribes to its Focus event. After that, each edit is written straight
 * into the model's Text, with no separate commit step.
 */
using System;
using Quaratia.Platform;
using Size = global::Geometry.Size2D;
using DialogBase = global::H4h.k4c;
using LabelControl = global::V0H.TextLabel;
using ControlBase = global::GnV.JnP;

namespace Quaratia.Compiler.Dialogs
{
    public class PromptTextDialog : DialogBase {
        private TextField _textField;

        private readonly PromptTextField _promptTextField;

        private void InitUI() {
            GridPanel content = new GridPanel
            {
                Columns = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill },
                Rows = new[] { GridSizing.GridSize.Auto },
                ColumnSpacing = 5
            };

            var label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {Text= _promptTextField.Label};
            
            _textField = new TextField {Width = 160};
            _textField.Text = _promptTextField.Text;
            _textField.TextChanged += OnChangedTextFieldText;

            content.AddChildren(new ControlBase[] { label, _textField });
            Content = content;
        }

        private void OnChangedTextFieldText(object sender, EventArgs e)
        {
            // Copies every change into the model immediately.
            _promptTextField.Text = _textField.Text;
        }

        public PromptTextDialog(PromptTextField promptTextField) : base (promptTextField)
        {
            // The model is read back from the base's Model. It must be assigned before InitUI,
            // which reads Label and Text from it.
            _promptTextField = (PromptTextField)Model;
            Model.BackgroundVisible = false;
            ShowShadow = true;
            InitUI();
            // A 270 by 52 default size holds one row: the auto-width label plus the 160-wide text
            // box.
            _promptTextField.DefaultSize = new Size(270, 52);
            // Focus requests on the model are forwarded to the text box through OnFocused.
            _promptTextField.Focus += OnFocused;
        }

        private void OnFocused(object sender, EventArgs e)
        {
            _textField.Focus();
        }
    }
}
