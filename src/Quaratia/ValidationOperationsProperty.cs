/*
 * Inspector control for choosing a validation operation and, for the one-of operation, a list of
 * allowed values. The chosen operation is stored as an index in a control property, and two
 * parallel arrays map between display labels and ValidationOperations values by position. Values
 * are edited as newline-separated text in a popup and split into a string array when the popup
 * closes. Each change to the operation or values raises ValidChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quaratia.Client.Interaction;

namespace Quaratia
{
    public class ValidationOperationsProperty : InspectorPropertyControl
    {

/// <summary>
/// Display labels; entry i must describe _opOps[i], because the selection is stored only as an
/// index.
/// </summary>
private static readonly string[] _operations = new string[] {
			Strings.ValidationOption_Numeric,
			Strings.ValidationOption_Alpha,
			Strings.ValidationOption_AlphaNumeric,
			Strings.ValidationOption_OneOf
		};

		/// <summary>
		/// Looked up with Array.IndexOf in SetValue and OnOperationChanged, so its order defines
		/// the stored indexes.
		/// </summary>
		private static readonly Quaratia.Client.Interaction.ValidationOperations[] _opOps = new Quaratia.Client.Interaction.ValidationOperations[] {
			ValidationOperations.Numeric,
			ValidationOperations.Alpha,
			ValidationOperations.AlphaNumeric,
			ValidationOperations.OneOf
		};

        private readonly ControlProperty<int> _prob;
        private readonly TableCell _valsTableCell;
        private readonly SafeEventHandlerList _validChangedHandlers;
        private readonly ListsTableCell _textBox;
        private readonly PopupPanel _valuesPopup;

        private object _values;

        public event EventHandler ValidChanged
        {
            add { _validChangedHandlers.Add(value, true); }
            remove { _validChangedHandlers.Remove(value); }
        }

        private void OnValidChanged(EventArgs e)
        {
            _validChangedHandlers.Raise(this, e);
        }

        public Quaratia.Client.Interaction.ValidationOperations Value
        {
            get { return (Quaratia.Client.Interaction.ValidationOperations)_prob.GetValue(); }
        }

        public object Values
        {
            get { return _values; }
            private set { _values = value; }
        }

        /// <summary>
        /// Array.IndexOf returns -1 for an operation not in _opOps, and that value is passed to the
        /// property as is.
        /// </summary>
        public void SetValue(Quaratia.Client.Interaction.ValidationOperations operation, object values)
        {
            int index = Array.IndexOf<Quaratia.Client.Interaction.ValidationOperations>(_opOps, operation);
            _prob.SetValue(index);
            Values = values;
            OnValidChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Every operation change clears Values, so leaving one-of and coming back starts with no
        /// values; only the visibility of the values cell depends on the choice.
        /// </summary>
        private void OnOperationChanged(object sender, EventArgs e)
        {
            int oneOfIndex = Array.IndexOf<Quaratia.Client.Interaction.ValidationOperations>(_opOps, Quaratia.Client.Interaction.ValidationOperations.OneOf);
            if (_prob.GetValue() == oneOfIndex) {
                _valsTableCell.Visible = true;
                Values = null;
            }
            else {
                _valsTableCell.Visible = false;
                Values = null;
            }
            OnValidChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Pre-fills the popup from the current values, which must be an IEnumerable&lt;string&gt;;
        /// with no values the box keeps whatever text it last held.
        /// </summary>
        private void OnEditValuesClick(object sender, EventArgs e)
        {
            if (Values != null) {
                _textBox.Text = string.Join("VALUES_SEPARATOR", (IEnumerable<string>)Values);
            }
            Host.ShowPopup(_valuesPopup);
        }

        /// <summary>
        /// Runs on both show and hide, and only hiding commits. Example: text "a\nb\n" trims to
        /// "a\nb" and splits into two values, while an empty box yields one empty string.
        /// </summary>
        private void OnValuesPopupVisibleChanged(object sender, EventArgs e)
        {
            if (_valuesPopup.Visible) {
                return;
            }
            string text = _textBox.Text.Trim();
            text = text.Replace("REMOVED_CHARACTERS", "");
            Values = text.Split(new[] { '\n' }, StringSplitOptions.None);
            OnValidChanged(EventArgs.Empty);
        }
    }
}
