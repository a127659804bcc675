/*
 * Loads the values into a multi-line editor as text, one value per separator, with the caret at
 * the end. On closing, the edited text is copied into EditedText.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.Platform;
using QuaratiaRP.Ui;
using Quaratia.Localization;
using V0H;
using StackPanel = QuaratiaRP.Ui.StackPanel;
using GridPanel = QuaratiaRP.Ui.GridPanel;
using UiControl = GnV.JnP;
using ClosingEventArgs = h2J.VariableEventArgs;

namespace QuaratiaRP.Views.Dialogs
{
    public class ListTextEditorPanel : DialogContent
    {
        private GridPanel _mainGrid;
        private TextLabel _promptLabel;
        private TextEditor _textEditor;
        private readonly List<object> _values;

        public string EditedText { get; private set; }

        /// <summary>
        /// Gives dialog focus to the editor's inner control rather than to the editor wrapper.
        /// </summary>
        public override UiControl FocusControl => _textEditor.FocusControl;

        private void InitializeComponent()
        {
            _mainGrid = new GridPanel();
            _mainGrid.SetRows(new[] { TrackSize.Auto, TrackSize.Fill });
            _mainGrid.SetColumns(new[] { TrackSize.Fill });
            _mainGrid.SetSpacing(5d);

            var promptStack = new StackPanel(true, 0d, true, null);
            promptStack.SetSpacing(5d);

            _promptLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            _promptLabel.Text = Localizer.Translate(EncodedStrings.Get(91906));
            _promptLabel.SetAutoSize(true);

            _textEditor = new TextEditor();
            _textEditor.SetWordWrap(false);
            _textEditor.SetBorderStyle(BorderStyle.FixedSingle);
            _textEditor.SetMultiline(true);

            promptStack.Add(_promptLabel, true);
            _mainGrid.AddRange(new UiControl[] { promptStack, _textEditor });
            Content = _mainGrid;
        }

        private void OnLoaded(object sender, EventArgs e)
        {
            var builder = new StringBuilder();
            foreach (var value in _values)
            {
                // A null value adds only the separator, because a null string concatenates as
                // empty; for example, values {1, null} give "1", separator, separator.
                builder.Append(value?.ToString() + EncodedStrings.Get(2700));
            }
            _textEditor.Text = builder.ToString();
            _textEditor.Focus();
            // A zero-length selection at the end places the caret after the last separator.
            _textEditor.Select(_textEditor.Text.Length, 0);
        }

        private void OnClosing(object sender, ClosingEventArgs e)
        {
            EditedText = _textEditor.Text;
        }
    }
}
