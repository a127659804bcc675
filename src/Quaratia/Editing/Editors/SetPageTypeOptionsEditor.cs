/*
 * Edits a SetPageTypeAction in an inspector section: a vertical radio list picks the page type,
 * and a row with a label and a text box with a button holds a value expression. Only page type
 * index 0 uses the value, so the row is shown for index 0 and hidden otherwise.
 * HandleActionChanged copies the action into the controls. The event handlers write control
 * changes back to the action, and the radio change does so inside a BeginActionChange scope.
 * Expression variables are cached in a field and passed with every value update.
 */
namespace Quaratia.Editing.Editors {
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.Editing;
    using Quaratia.Editing.Layout;
    using Quaratia.Interaction;
    using Quaratia.Localization;
    using Quaratia.Platform;
    using System;
    using LayoutElement = global::Qw3.kwG;

    public class SetPageTypeOptionsEditor : ActionOptionsEditor<SetPageTypeAction> {
        /// <summary>
        /// Kept only to pass to ShowValueEditor when the value button is clicked.
        /// </summary>
        private readonly IxTarget currentTarget;
        /// <summary>
        /// Variables that belong with the current value text. They are loaded from the action,
        /// refreshed after a reset, and replaced by the value editor's result.
        /// </summary>
        private ExpressionVariables variables;
        private RadioButtonList PageTypeSelect;
        private RowGridLayout EditLayout;
        private TextBox ValueTextBox;
        private ActionButton ValueButton;

        public SetPageTypeOptionsEditor(IxTarget currentTarget) {
            this.currentTarget = currentTarget;
            this.BuildLayout();
        }

        private void BuildLayout() {
            //Create UI Elements to show in setPage inspector
            this.Content = EditorFactory.CreateSection(StringResources.Inspector.Sitemap.PageTypeSection, null, true);

            RadioButtonList pageType = new RadioButtonList();
            pageType.Horizontal = false;
            pageType.Stretch = true;
            pageType.Items = Quaratia.DocumentModel.Interaction.SetPageTypeFunctions.GetPageTypeDisplayStrings();

            this.PageTypeSelect = pageType;

            // page type changed event
            PageTypeSelect.SelectionChanged += new EventHandler<IndexChangedEventArgs>(this.PageTypeSelect_SelectionChanged);

            RowGridLayout editLayout = new RowGridLayout();
            editLayout.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto };
            // The auto column fits the label, and the star column gives the text box and button
            // the remaining width.
            editLayout.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star };
            editLayout.Spacing = 5.0;
            this.EditLayout = editLayout;

            RowGridLayout valueLayout = EditorFactory.CreateTextBoxWithButton("", out this.ValueTextBox, out this.ValueButton, double.MaxValue);
            this.ValueTextBox.TextChanged += new EventHandler(this.ValueTextBox_TextChanged);
            this.ValueButton.Click += new EventHandler<ButtonClickEventArgs>(this.ValueButton_Click);

            LabelTextBlock pageTypeLabel = new LabelTextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
                Text = StringResources.Inspector.Sitemap.SetPageType
            };

            this.EditLayout.AddChildren(new LayoutElement[] { pageTypeLabel, valueLayout });
            this.Content.AddChildren(new LayoutElement[] { this.PageTypeSelect, this.EditLayout });
        }

        protected override void HandleActionChanged() {
            if (this.Action != null) {
                this.PageTypeSelect.SelectedIndex = this.Action.PageTypeIndex;
                // For any type other than 0, the early return leaves the variables and
                // ValueTextBox as they were.
                if (this.PageTypeSelect.SelectedIndex != 0) {
                    this.SetValueRowVisible(false);
                    return;
                }
                this.SetValueRowVisible(true);
                this.variables = this.Action.Variables;
                this.ValueTextBox.Text = this.Action.ValueText;
            }
        }

        private void SetValueRowVisible(bool visible) {
            this.EditLayout.Visible = visible;
        }

        private void PageTypeSelect_SelectionChanged(object sender, IndexChangedEventArgs e) {
            // The using scope ends the change on every path, including the early return for index
            // 0.
            using (this.BeginActionChange(null)) {
                this.Action.PageTypeIndex = this.PageTypeSelect.SelectedIndex;
                if (this.PageTypeSelect.SelectedIndex == 0) {
                    this.SetValueRowVisible(true);
                    return;
                }
                this.SetValueRowVisible(false);
                // Leaving index 0 clears the action's value unless IsLoading is true. After a
                // reset, the text box and cached variables are reloaded so they match the action.
                if (!this.IsLoading) {
                    this.Action.ResetValue();
                    this.ValueTextBox.Text = this.Action.ValueText;
                    this.variables = this.Action.Variables;
                }
            }
        }

        private void ValueTextBox_TextChanged(object sender, EventArgs e) {
            // Each text change is written to the action together with the cached variables.
            this.Action.SetValue(this.ValueTextBox.Text, this.variables);
        }

        private void ValueButton_Click(object sender, ButtonClickEventArgs e) {
            this.ShowValueEditor(this.currentTarget, this.variables, this.ValueTextBox.Text, false, new System.Action<ExpressionVariables, string>(this.OnValueEdited));
        }

        private void OnValueEdited(ExpressionVariables variables, string text) {
            // The variables are stored before the text is assigned. If that assignment raises
            // TextChanged, the handler then pairs the new text with the new variables.
            this.variables = variables;
            this.ValueTextBox.Text = text;
            this.Action.SetValue(this.ValueTextBox.Text, this.variables);
        }
    }
}
