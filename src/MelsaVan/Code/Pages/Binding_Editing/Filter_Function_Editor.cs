/*
 * Builds and runs the editor panel for a filter action. The panel holds a column picker, a
 * condition expression editor or a literal-value panel, a checkbox for removing other filters, and
 * a section for the combine type. UpdateControls copies the Filter_Action returned by GetData into
 * the controls. Each event handler writes one control's change back into that same object and
 * returns early while IsUpdating is true, so a refresh does not echo back as an edit. Selecting
 * the last item in the column picker switches from condition mode to value mode.
 */
using Quaratia.Utils;
using Quaratia.Client.Interaction;
namespace MelsaVan.Code.Pages.Binding_Editing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Quaratia.Client.Interaction;
    using global::Quaratia.DocumentModel.Interaction;
    using global::Quaratia.Platform;
    using global::Quaratia.Localization;
    using V0H;
    using ClickEventArgs = global::C20.a2t;

    public class Filter_Function_Editor : ActionEditorBase<Filter_Action>
    {
        /// <summary>
        /// The read operations the condition editor may offer; passed to its constructor in
        /// InitializeControls.
        /// </summary>
        private static readonly ReadValueOperation[] ReadOperations = new ReadValueOperation[] {ReadValueOperation.TextLiteral, ReadValueOperation.WidgetText, ReadValueOperation.SelectedOption};
        private EditorContext context;
        private ActionOwner owner;
        /// <summary>
        /// Owned by this editor: created in the constructor and disposed in Dispose. UpdateControls
        /// points it at the current repeater and diagram, and OnHostChanged points it at the
        /// current host.
        /// </summary>
        private RepeaterExpressionContext expressionContext;
        private ExpressionEditor conditionEditor;
        private ColumnComboBox columnPicker;
        private GridPanel valuePanel;
        private ValueTextBox valueTextBox;
        private FxButton fxButton;
        private OptionCheckBox removeOtherFiltersCheckBox;
        private Section combineSection;
        private DropDownList combineDropDown;
        private TextLabel combineDescriptionLabel;

        public Filter_Function_Editor(EditorContext context, ActionOwner owner)
        {
            this.context = context;
            this.owner = owner;
            // Must exist before InitializeControls, because the condition editor built there is
            // bound to it through SetReferenceContext.
            expressionContext = new RepeaterExpressionContext(context);
            InitializeControls();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after the base dispose; the field is then nulled along with the owner and
            // context references.
            expressionContext.Dispose();
            expressionContext = null;
            owner = null;
            context = null;
        }

        protected override void OnHostChanged(EventArgs e)
        {
            // Passes the new host to the expression context before the base handler runs.
            expressionContext.SetHost(Host);
            base.OnHostChanged(e);
        }

        private void InitializeControls()
        {
            GridPanel rootPanel = new GridPanel();
            // Two auto-sized columns in one row place the filter section and the combine section
            // side by side.
            rootPanel.SetColumns(new GridTrack[] { GridTrack.Auto, GridTrack.Auto });
            rootPanel.SetRows(new GridTrack[] { GridTrack.Fill });
            rootPanel.SetSpacing(18d);

            GridPanel filterPanel = new GridPanel();
            filterPanel.SetColumns(new GridTrack[] { GridTrack.Auto, GridTrack.Auto, GridTrack.Auto, GridTrack.Auto });
            filterPanel.SetRows(new GridTrack[] { GridTrack.Fill });
            filterPanel.SetSpacing(18d);

            columnPicker = new ColumnComboBox();
            columnPicker.IsEditable = false;
            columnPicker.AutoWidth = true;
            columnPicker.ShowIcons = false;
            columnPicker.Stretch = true;
            columnPicker.SelectionChanged += OnColumnSelectionChanged;

            // Built against the owner's page, cast to PageModel, and limited to ReadOperations.
            // Its text-literal default starts empty, and the SelectedColumnName setter replaces it
            // each time a column is chosen.
            conditionEditor = new ExpressionEditor((PageModel)owner.GetPage(), context, false, true, true, ReadOperations);
            conditionEditor.SetReferenceContext(expressionContext);
            conditionEditor.Mode = ExprDialogMode.Condition;
            conditionEditor.ShowZoomButton = true;
            conditionEditor.SetDefaultValue(ReadValueOperation.TextLiteral, null);
            conditionEditor.ConditionChanged += OnConditionChanged;

            valuePanel = new GridPanel();
            valuePanel.SetColumns(new GridTrack[] { GridTrack.Auto, GridTrack.Auto });
            valuePanel.SetRows(new GridTrack[] { GridTrack.Fill, GridTrack.Auto });
            valuePanel.SetSpacing(18d);
            // Hidden at first. UpdateControls and OnColumnSelectionChanged always set it to the
            // opposite visibility of the condition editor.
            valuePanel.Visible = false;

            valueTextBox = new ValueTextBox();
            valueTextBox.SelectAllOnFocus = true;
            valueTextBox.Placeholder = Strings.EnterValue;
            valueTextBox.TextCommitted += OnValueCommitted;

            fxButton = new FxButton();
            fxButton.Click += OnFxClicked;

            TextLabel valueNoteLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            valueNoteLabel.Size = ControlSize.Small;
            valueNoteLabel.Text = Strings.ValueNote;
            valuePanel.AddChildren(new UiElement[] { valueTextBox, fxButton, valueNoteLabel });

            removeOtherFiltersCheckBox = new OptionCheckBox("", ControlSize.Regular, true, false, false, true);
            removeOtherFiltersCheckBox.Text = Localizer.Translate(EncodedStrings.Get(183670));
            removeOtherFiltersCheckBox.SelectedChanged += OnRemoveOtherFiltersChanged;

            filterPanel.AddChildren(new UiElement[] { columnPicker, conditionEditor, valuePanel, removeOtherFiltersCheckBox });
            Section filterSection = SectionBuilder.Create(Localizer.Translate(EncodedStrings.Get(183714)), filterPanel, true);

            GridPanel combinePanel = new GridPanel();
            combinePanel.SetColumns(new GridTrack[] { GridTrack.Auto, GridTrack.Auto });
            combinePanel.SetRows(new GridTrack[] { GridTrack.Fill });
            combinePanel.SetSpacing(18d);

            // Holds the names for combine indexes 0, 1 and 2, so SelectedIndex converts to a
            // FilterComboType through FromIndex and back through ToIndex.
            combineDropDown = DropDownList.FromItems(Enumerable.Range(0, 3).Select(index => FilterComboTypes.GetName(index)).ToList());
            combineDropDown.SelectionChanged += OnCombineTypeChanged;

            combineDescriptionLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            combinePanel.AddChildren(new UiElement[] { combineDropDown, combineDescriptionLabel });

            combineSection = SectionBuilder.Create(Localizer.Translate(EncodedStrings.Get(183740)), combinePanel, true);
            // Hidden at first. It is shown only while RemoveOtherFilters is false, in
            // UpdateControls and OnRemoveOtherFiltersChanged.
            combineSection.Visible = false;

            rootPanel.AddChildren(new UiElement[] { filterSection, combineSection });
            Content = rootPanel;
        }

        private void OnConditionChanged(object sender, EventArgs e)
        {
            // Skips writes that the control raises while UpdateControls is filling it.
            if (IsUpdating)
            {
                return;
            }
            GetData().Condition = conditionEditor.GetCondition();
        }

        private void OnCombineTypeChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
            {
                return;
            }
            FilterComboType comboType = FilterComboTypes.FromIndex(combineDropDown.SelectedIndex);
            // Refreshes the description label before storing the chosen type on the data.
            combineDescriptionLabel.Text = FilterComboTypes.Description(comboType);
            GetData().FilterComboType = comboType;
        }

        private bool IsValueItemSelected
        {
            // True only when the last picker item is selected. For example, three columns give
            // five items (three names plus two extra entries), so only index 4 counts as the value
            // item.
            get { return columnPicker.Items.Count - 1 == columnPicker.SelectedIndex; }
        }

        private void OnColumnSelectionChanged(object sender, ItemSelectedEventArgs e)
        {
            if (IsUpdating)
            {
                return;
            }
            bool valueSelected = IsValueItemSelected;
            Filter_Action data = GetData();
            // Choosing the value item turns condition mode off on the data and swaps the condition
            // editor for the value panel.
            bool useCondition = !valueSelected;
            conditionEditor.Visible = useCondition;
            data.UseCondition = useCondition;
            valuePanel.Visible = valueSelected;
            if (valueSelected)
            {
                // Clears any stored value, then shows whatever text the cleared value reports.
                GetData().ClearValue();
                valueTextBox.Text = GetData().GetValueText();
                return;
            }
            // The picker index is used directly as the position in GetColumns, which matches the
            // order of items built in UpdateControls. Assigning SelectedColumnName also rebuilds
            // the condition editor's default.
            Pair<Guid, string> column = GetData().GetColumns().ElementAt(columnPicker.SelectedIndex);
            GetData().ColumnId = column.First;
            SelectedColumnName = column.Second;
        }

        protected override void UpdateControls()
        {
            if (GetData() == null)
            {
                return;
            }
            // Called before any field of the data is read into the controls.
            GetData().EnsureInitialized();
            valueTextBox.Text = GetData().GetValueText();
            removeOtherFiltersCheckBox.Selected = GetData().RemoveOtherFilters;
            combineSection.Visible = !GetData().RemoveOtherFilters;
            combineDropDown.SelectedIndex = FilterComboTypes.ToIndex(GetData().FilterComboType);
            combineDescriptionLabel.Text = FilterComboTypes.Description(GetData().FilterComboType);

            PageModel page = (PageModel)GetData().Action.GetPage();
            // The repeater and diagram are set on the expression context before the condition is
            // loaded into the editor.
            expressionContext.SetRepeater(GetData().Repeater);
            expressionContext.SetDiagram(page.Diagram);
            if (GetData().Condition == null)
            {
                // With no stored condition, the editor is reset to a widget-text default rather
                // than loading one.
                conditionEditor.ResetValue(ReadValueOperation.WidgetText, null);
            }
            else
            {
                conditionEditor.SetCondition(GetData().Condition);
            }

            List<Pair<Guid, string>> columns = GetData().GetColumns().ToList();
            // Items are the column names in GetColumns order, followed by two extra entries; the
            // last entry is the value item that IsValueItemSelected checks for.
            List<string> items = columns.Select(column => column.Second).ToList();
            items.Add(EncodedStrings.Get(54606));
            items.Add(Localizer.Translate(EncodedStrings.Get(183804)));
            columnPicker.SetItems(items);

            // Column matching runs in two passes. The first matches the stored id, and the second
            // matches the stored name. The name pass runs whenever the id is not empty, so a name
            // match wins and rewrites ColumnId. For example, if the id matches nothing but the
            // name "Price" is at index 2, the picker selects index 2 and ColumnId takes that
            // column's id.
            Guid columnId = GetData().ColumnId;
            bool found = false;
            if (columnId != Guid.Empty)
            {
                for (int index = 0; index < columns.Count; index++)
                {
                    Pair<Guid, string> column = columns[index];
                    if (column.First == columnId)
                    {
                        columnPicker.SelectedIndex = index;
                        SelectedColumnName = column.Second;
                        found = true;
                        break;
                    }
                }
                for (int index = 0; index < columns.Count; index++)
                {
                    Pair<Guid, string> column = columns[index];
                    if (column.Second == SelectedColumnName)
                    {
                        columnPicker.SelectedIndex = index;
                        GetData().ColumnId = column.First;
                        found = true;
                        break;
                    }
                }
            }
            // Falls back to the first column when the id is empty or nothing matched. If this runs
            // while IsUpdating is true, the SelectedColumnName setter also overwrites Condition
            // with the editor's current condition.
            if (!found)
            {
                columnPicker.SelectedIndex = 0;
                Pair<Guid, string> firstColumn = columns[0];
                GetData().ColumnId = firstColumn.First;
                SelectedColumnName = firstColumn.Second;
            }

            if (!GetData().UseCondition)
            {
                // In value mode, the last item replaces the column selection only after the column
                // is resolved above, so ColumnId still names a column.
                columnPicker.SelectedIndex = columnPicker.Items.Count - 1;
            }
            conditionEditor.Visible = GetData().UseCondition;
            valuePanel.Visible = !GetData().UseCondition;
        }

        private void OnValueCommitted(object sender, EventArgs e)
        {
            if (IsUpdating)
            {
                return;
            }
            // Stores the typed text under the value kind already on the data; only the fx dialog
            // path can change the kind.
            GetData().SetValue(valueTextBox.Text, GetData().GetValueKind());
        }

        private void OnFxClicked(object sender, ClickEventArgs e)
        {
            // Opens the value editor with the current kind and text; the result comes back through
            // OnValueEdited.
            EditValue(context, GetData().GetValueKind(), valueTextBox.Text, true, OnValueEdited);
        }

        private void OnRemoveOtherFiltersChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
            {
                return;
            }
            GetData().RemoveOtherFilters = removeOtherFiltersCheckBox.Selected;
            // Keeps the combine section hidden while other filters are removed.
            combineSection.Visible = !removeOtherFiltersCheckBox.Selected;
        }

        /// <summary>
        /// The getter returns an empty string when there is no data. The setter stores the name on
        /// the data and rebuilds the condition editor's text-literal default by placing the name
        /// between two fixed strings. During an update it also copies the editor's condition into
        /// the data.
        /// </summary>
        private string SelectedColumnName
        {
            get
            {
                if (GetData() != null)
                {
                    return GetData().ColumnName;
                }
                return "";
            }
            set
            {
                GetData().ColumnName = value;
                conditionEditor.SetDefaultValue(ReadValueOperation.TextLiteral, EncodedStrings.Get(183842) + value + EncodedStrings.Get(1990));
                if (IsUpdating)
                {
                    GetData().Condition = conditionEditor.GetCondition();
                }
            }
        }

        private void OnValueEdited(ValueKind kind, string text)
        {
            // Callback for EditValue: shows the returned text and stores it with the kind chosen
            // in the dialog.
            valueTextBox.Text = text;
            GetData().SetValue(valueTextBox.Text, kind);
        }
    }
}
