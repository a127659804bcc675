/*
 * Edits a DebugBreakpoint through a section holding a type combo box and a row with a label and a
 * text box with a button. That row is shown only when type index 0 is selected. OnRefreshContent
 * copies the breakpoint's type, value expression and text into the controls. The combo box, text
 * box and button handlers write user changes back to RefreshObject. The value expression is kept
 * in _value and always written back together with the text box contents.
 */
using System;
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.UI.CommonControls;
using Quaratia.UI.Windows;
using Quaratia.UI.Windows.Panes;
using AxControl = global::Qw3.kwG;
using AxLabel = global::V0H.TextLabel;

namespace Quaratia.UI.DebugWindows.Panes
{
    public class BreakpointEditorPaneContent : EditorPaneContent<DebugBreakpoint>
    {
        private readonly Workspace _workspace;
        /// <summary>
        /// Expression paired with the text box contents; SetValue always receives both.
        /// </summary>
        private ValueExpression _value;
        private AxComboBox _typeComboBox;
        private AxGrid _valueGrid;
        private AxTextBox _urlTextBox;
        private AxButton _valueButton;

        public BreakpointEditorPaneContent(Workspace workspace)
        {
            _workspace = workspace;

            InitializeControls();
        }

        private void InitializeControls()
        {
            Content = ControlFactory.Section(AxCultures.CurrentCultureInfo.ToResString(StringTable.Get(35566)), null, true);

            _typeComboBox = new AxComboBox();
            _typeComboBox.IsEditable = false;
            _typeComboBox.StretchWidth = true;
            _typeComboBox.Items = SetPageTypeFunctions.GetDisplayNames();
            _typeComboBox.SelectionChanged += TypeComboBox_SelectionChanged;

            _valueGrid = new AxGrid();
            _valueGrid.RowSizes = new GridSizing[] { GridSizing.Auto };
            _valueGrid.ColumnSizes = new GridSizing[] { GridSizing.Auto, GridSizing.Fill };
            _valueGrid.Spacing = 5d;

            // The helper returns the containing panel and hands back the text box and button
            // through out parameters, so handlers are attached after this call.
            var valuePanel = ControlFactory.TextBoxWithButton("", out _urlTextBox, out _valueButton, double.MaxValue);
            _urlTextBox.TextChanged += UrlTextBox_TextChanged;
            _valueButton.Click += ValueButton_Click;

            var urlLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            urlLabel.Text = AxCultures.CurrentCultureInfo.ToResString(StringTable.Get(189098));

            // One auto-sized row: the label takes the auto column and the text box panel fills the
            // rest.
            _valueGrid.SetChildren(new AxControl[] { urlLabel, valuePanel });

            Content.SetChildren(new AxControl[] { _typeComboBox, _valueGrid });
        }

        protected override void OnRefreshContent()
        {
            // Only index 0 loads a value; other types hide the row and leave _value and the text
            // box as they were.
            if (RefreshObject != null)
            {
                _typeComboBox.SelectedIndex = RefreshObject.TypeIndex;
                if (_typeComboBox.SelectedIndex == 0)
                {
                    SetValueVisible(true);
                    // _value is set before Text so any write-back caused by the text change pairs
                    // the new text with this breakpoint's expression.
                    _value = RefreshObject.Value;
                    _urlTextBox.Text = RefreshObject.ValueText;
                }
                else
                {
                    SetValueVisible(false);
                }
            }
        }

        private void SetValueVisible(bool visible)
        {
            _valueGrid.Visible = visible;
        }

        private void TypeComboBox_SelectionChanged(object sender, AxSelectionChangedEventArgs e)
        {
            using (SuspendRefresh(null))
            {
                RefreshObject.TypeIndex = _typeComboBox.SelectedIndex;
                if (_typeComboBox.SelectedIndex == 0)
                {
                    SetValueVisible(true);
                }
                else
                {
                    SetValueVisible(false);
                    // The reset runs only when IsRefreshing is false, so a selection change made
                    // during a refresh keeps the stored value.
                    if (!IsRefreshing)
                    {
                        RefreshObject.ResetValue();
                        _urlTextBox.Text = RefreshObject.ValueText;
                        _value = RefreshObject.Value;
                    }
                }
            }
        }

        private void UrlTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each edit stores the typed text together with the current _value.
            RefreshObject.SetValue(_urlTextBox.Text, _value);
        }

        private void ValueButton_Click(object sender, AxClickEventArgs e)
        {
            // Opens the value editor on the current expression and text; the result arrives in
            // OnValueEdited.
            ShowValueEditor(_workspace, _value, _urlTextBox.Text, false, OnValueEdited);
        }

        private void OnValueEdited(ValueExpression value, string text)
        {
            // The field, the text box and the breakpoint are updated together from the editor's
            // result.
            _value = value;
            _urlTextBox.Text = text;
            RefreshObject.SetValue(_urlTextBox.Text, _value);
        }
    }
}
