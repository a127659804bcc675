/*
 * Edits a length limit as text in a single labelled numeric field. The text is the source of
 * truth: OnTextChanged copies each edit into MaxLengthText, and MaxLength parses that text on
 * every read. Blank or unparsable text maps to int.MaxValue, meaning no limit, and negative values
 * are clamped to zero. Setting MaxLength writes the reverse mapping into the field, so InitUI must
 * have created _textField first.
 */
using System;
using Quaratia.Platform;
using DialogBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using LabelControl = global::Quaratia.Platform.UI.Controls.Label;
using ControlBase = global::Qw3.kwG;

namespace Quaratia.Compiler.Dialogs
{
    public class MaxLengthDialog : DialogBase
    {
        private NumericTextField _textField;

        /// <summary>
        /// Raw text of the limit. An empty string stands for no limit.
        /// </summary>
        private string _maxLength;

        private void InitUI()
        {
            var layout = new GridPanel
            {
                Columns = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill },
                Rows = new[] { GridSizing.GridSize.Auto },
                ColumnSpacing = 5
            };

            var label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) { Text = Strings.SetTextFieldDialog_Label };

            _textField = new NumericTextField(true)
            {
                Width = 115,
            };
            // The field starts from the stored text, and later edits flow back through
            // OnTextChanged.
            _textField.Text = MaxLengthText;
            _textField.TextChanged += OnTextChanged;
            layout.AddChildren(new ControlBase[] { label, _textField });
            Content = layout;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            MaxLengthText = _textField.Text;
        }

        private void OnFocused(object sender, EventArgs e)
        {
            _textField.Focus();
            // Selecting everything lets the user replace the current limit simply by typing.
            _textField.SelectAll();
        }

        public string MaxLengthText
        {
            get => _maxLength;
            set => _maxLength = value;
        }

        public int MaxLength
        {
            get
            {
                // This default applies when the text is empty: int.MaxValue, the no-limit value.
                int value = int.MaxValue;
                try
                {
                    // A null text throws on Length here and lands in the catch, which also yields
                    // int.MaxValue.
                    if (MaxLengthText.Length > 0)
                        value = int.Parse(MaxLengthText);
                }
                catch
                {
                    // Text that is not a whole number or overflows int, such as "abc" or
                    // "99999999999", falls back to no limit.
                    value = int.MaxValue;
                }
                // Negative input is clamped, so "-3" returns 0.
                return Math.Max(value, 0);
            }
            set
            {
                MaxLengthText = value.ToString();
                // int.MaxValue becomes an empty field, matching how the getter reads empty text.
                // Setting 40 shows "40".
                if (value == int.MaxValue)
                {
                    MaxLengthText = "";
                }
                // This writes to _textField directly, so InitUI must have run before the setter is
                // used.
                _textField.Text = MaxLengthText;
            }
        }
    }
}
