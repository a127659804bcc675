/*
 * Edits the option list shared by one or more list widgets in a document. The working list
 * _options feeds an OptionListBox. The toolbar adds, imports, moves and deletes entries, and the
 * list's CanMoveUp, CanMoveDown and CanDelete events keep the matching buttons enabled or
 * disabled. A checkbox, seeded from the first widget's Multiple flag, switches the list between
 * single and multiple selection. On an OK close, each widget gets its own copy of the edited
 * options and all edits are committed as one action chain, along with a map from new positions to
 * old ones. Each widget is then notified inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using ClickEventArgs = global::P57.H55;
using AlignmentPanel = global::sO9.UIBase;

namespace Adaptive.ButtonShape.Config
{
    public class WidgetValuesDialog : Form
    {
        /// <summary>
        /// Element 0 supplies the initial Multiple state and the Id for new options, so this list
        /// must hold at least one widget.
        /// </summary>
        private readonly List<ListObject> _widgets;
        private readonly Document _doc;
        /// <summary>
        /// Guids of the options as they stood before editing. An option's position in this list is
        /// its old index when newIndices is built on close.
        /// </summary>
        private readonly List<Guid> _currentValues;
        /// <summary>
        /// Working copy. SetOptionTexts and OptionList_ItemEdited change it in place, and
        /// SetOptions hands it to _optionList.
        /// </summary>
        private List<ListOption> _options;
        private Button _upButton;
        private Button _downButton;
        private Button _deleteButton;
        private Button _importButton;
        private OptionListBox _optionList;
        private CheckBox _multiple;

        private void InitializeLayout()
        {
            Grid contentPanel = new Grid();
            contentPanel.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto };
            contentPanel.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Fill };
            contentPanel.Spacing = Form.DefaultSpacing;

            Label titleLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Text = Localization.Translate(StringTable.Get(113324));

            Grid toolbar = new Grid();
            toolbar.Background = Common.Current.ToolbarBackground;
            toolbar.Padding = 10d;
            toolbar.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Auto };
            toolbar.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill };

            ToolbarButton addButton = new ToolbarButton(ToolbarIcon.add, Localization.Translate(StringTable.Get(37884)), 5d);
            addButton.ToolTip = Localization.Translate(StringTable.Get(37884));
            addButton.Click += AddClick;

            _upButton = new ToolbarButton(ToolbarIcon.up, Localization.Translate(StringTable.Get(100262)), 5d)
            {
                ToolTip = Localization.Translate(StringTable.Get(37760))
            };
            _upButton.Click += UpClick;

            _downButton = new ToolbarButton(ToolbarIcon.down, Localization.Translate(StringTable.Get(100270)), 5d)
            {
                ToolTip = Localization.Translate(StringTable.Get(37778))
            };
            _downButton.Click += DownClick;

            _deleteButton = new ToolbarButton(ToolbarIcon.delete, Localization.Translate(StringTable.Get(37800)), 5d)
            {
                ToolTip = Localization.Translate(StringTable.Get(37800))
            };

            // The panel is added fifth, into the toolbar's single Fill column. Far alignment
            // pushes the delete button to the far end, away from the other buttons.
            AlignmentPanel deletePanel = new AlignmentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                Content = _deleteButton
            };
            _deleteButton.Click += DeleteClick;

            _importButton = new ToolbarButton(ToolbarIcon.multi, Localization.Translate(StringTable.Get(113502)), 5d)
            {
                ToolTip = Localization.Translate(StringTable.Get(113502))
            };
            RelativePoint alignment = _importButton.ContentAlignment;
            // Keeps the button's horizontal content position and sets the vertical one to 0.5, the
            // midpoint.
            _importButton.ContentAlignment = new RelativePoint(alignment.X, 0.5);
            _importButton.Click += ImportClick;

            _optionList = new OptionListBox
            {
                IsEditable = true
            };
            _optionList.ItemEdited += OptionList_ItemEdited;
            _optionList.SelectionChanged += OptionList_SelectionChanged;

            _multiple = new CheckBox("", ControlSize.Regular, true, false, false, true)
            {
                Text = Localization.Translate(StringTable.Get(113524)),
                Selected = _widgets[0].Multiple
            };

            // The button states are taken from the list as it is at this point. The Changed
            // handlers are attached only after SetOptions, so they follow later changes.
            _upButton.Enabled = _optionList.CanMoveUp;
            _downButton.Enabled = _optionList.CanMoveDown;
            _deleteButton.Enabled = _optionList.CanDelete;
            _optionList.SetOptions(_options);
            _optionList.MultipleSelection = _multiple.Selected;

            _optionList.CanMoveUpChanged += OptionList_CanMoveUpChanged;
            _optionList.CanMoveDownChanged += OptionList_CanMoveDownChanged;
            _optionList.CanDeleteChanged += OptionList_CanDeleteChanged;
            _multiple.SelectedChanged += Multiple_SelectedChanged;

            toolbar.AddChildren(new Control[] { addButton, _importButton, _upButton, _downButton, deletePanel });

            Grid listPanel = new Grid();
            listPanel.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill };
            listPanel.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Fill };
            listPanel.AddChildren(new Control[] { toolbar, _optionList });

            contentPanel.AddChildren(new Control[] { titleLabel, listPanel, _multiple });
            Content = contentPanel;
        }

        private void OptionList_CanMoveUpChanged(object sender, EventArgs e)
        {
            _upButton.Enabled = _optionList.CanMoveUp;
        }

        private void OptionList_CanMoveDownChanged(object sender, EventArgs e)
        {
            _downButton.Enabled = _optionList.CanMoveDown;
        }

        private void OptionList_CanDeleteChanged(object sender, EventArgs e)
        {
            _deleteButton.Enabled = _optionList.CanDelete;
        }

        /// <summary>
        /// This only switches the list's selection mode. The checkbox value reaches the widgets
        /// through ListObjectEdit on an OK close.
        /// </summary>
        private void Multiple_SelectedChanged(object sender, EventArgs e)
        {
            _optionList.MultipleSelection = _multiple.Selected;
        }

        private IEnumerable<string> GetOptionTexts()
        {
            return _options.Select(option => option.Text);
        }

        private void UpdateState()
        {
        }

        private void OnClosing(object sender, ClosingEventArgs e)
        {
            // Only an OK result writes back. Any other close leaves the widgets as they were.
            if (Window.DialogResult == AxDialogResult.OK)
            {
                _optionList.Focus();

                ActionChain chain = new ActionChain(Array.Empty<DocumentAction>());
                // Maps each option's new position to its old position, for options whose Guid was
                // already present. For example, old [A,B,C] edited to [C,A,D] gives {0:2, 1:0}. D
                // is new and gets no entry; B was removed.
                Dictionary<int, int> newIndices = new Dictionary<int, int>();

                for (int i = 0; i < _options.Count; i += 1)
                {
                    Guid rowGuid = _options[i].Guid;

                    int index = _currentValues.IndexOf(rowGuid);

                    if (index != -1)
                    {
                        newIndices[i] = index;
                    }
                }

                foreach (var widget in _widgets)
                {
                    // Each widget gets its own list from DeepCopyOptions, made with that widget's
                    // Id.
                    var editedValues = ListObject.DeepCopyOptions(_options, widget.Id).ToList();

                    chain.Add(new ListObjectEdit(widget, editedValues, _multiple.Selected, newIndices));
                }

                // All widget edits go to the document in a single Commit, as one chain.
                _doc.Commit(chain, true);

                // The OnOptionsChanged calls run after the commit, all inside one Tx scope that is
                // disposed once the loop ends.
                using (DocumentAction.Tx())
                {
                    foreach (var widget in _widgets)
                    {
                        widget.OnOptionsChanged();
                    }
                }
            }
        }

        private void SortOptions()
        {
            _optionList.SortItems();
            UpdateState();
        }

        private bool IsValidOption(string option)
        {
            // Only empty text is rejected; whitespace-only text passes.
            return option.Length > 0;
        }

        private void AddClick(object sender, ClickEventArgs e)
        {
            string option = Common.ShowInputDialog(Localization.Translate(StringTable.Get(113620)), GetOptionTexts(), true, false);

            int selectedIndex = _optionList.SelectedIndex;

            // With nothing selected, the new option goes to the end. With 3 items the index
            // becomes 2 and the insert lands at 3; with an empty list it becomes -1 and the insert
            // lands at 0.
            if (selectedIndex == -1)
                selectedIndex = _optionList.ItemCount - 1;

            // A new option is tied to the first widget's Id and has no Guid in _currentValues, so
            // it gets no newIndices entry on close.
            _optionList.InsertOption(selectedIndex + 1, new ListOption(_widgets[0].Id, option, false));
            _optionList.SelectedIndex = selectedIndex + 1;
            _optionList.SetEditingItem(null);
            UpdateState();
        }

        private void UpClick(object sender, ClickEventArgs e)
        {
            _optionList.MoveUp();
        }

        private void DownClick(object sender, ClickEventArgs e)
        {
            _optionList.MoveDown();
        }

        private void DeleteClick(object sender, ClickEventArgs e)
        {
            // The selected item is removed from the list box. UpdateSelection then refreshes the
            // selection.
            _optionList.RemoveItem(_optionList.SelectedItem);
            _optionList.UpdateSelection(false, false);
            UpdateState();
        }

        private void ClearClick(object sender, ClickEventArgs e)
        {
            _optionList.ClearItems();
            _optionList.UpdateSelection(false, false);
            UpdateState();
        }

        private void SortClick(object sender, ClickEventArgs e)
        {
            SortOptions();
        }

        private void ImportClick(object sender, ClickEventArgs e)
        {
            OptionsImportDialog dialog = new OptionsImportDialog(_optionList);
            // The selected texts are recorded before the options are rebuilt, so the selection can
            // be restored by matching text afterwards.
            HashSet<string> formerSelection = _optionList.SelectedOptions.Select(option => option.Text).ToHashSet();

            if (dialog.ShowModal() == AxDialogResult.OK)
            {
                string options = TextHelper.Normalize(dialog.OptionsText);
                int formerCount = _optionList.Options.Count;
                // Normalize runs before the split on '\n'. Empty entries are dropped, so blank
                // lines do not become options.
                string[] optionsToAdd = options.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                // Existing ListOption objects are reused by position, so the leading options keep
                // their Guids and still count as existing options on close.
                SetOptionTexts(_options, optionsToAdd);
                _optionList.SetOptions(_options);

                int newCount = _optionList.Options.Count;

                // If options were added, or the old selection is now past the end, the last item
                // is selected. For example, 3 options imported as 5 selects index 4. With 2
                // imported while index 2 was selected, 2 <= 2, so index 1 is selected.
                if (newCount > formerCount || newCount <= _optionList.SelectedIndex)
                {
                    _optionList.SelectedIndex = newCount - 1;
                }

                _optionList.RefreshItems();

                // Each matched text is removed from the set, so a text that now appears more than
                // once reselects only its first item.
                foreach (CheckBox item in _optionList.Items.Cast<CheckBox>().Where(item => formerSelection.Contains(item.Text)))
                {
                    item.Selected = true;
                    formerSelection.Remove(item.Text);
                }

                UpdateState();
            }
        }

        /// <summary>
        /// Resizes the list to match texts, then overwrites the texts in order. Extra options are
        /// cut from the end, and missing ones are appended empty with the first widget's Id.
        /// </summary>
        private void SetOptionTexts(List<ListOption> options, string[] texts)
        {
            while (options.Count > texts.Length)
            {
                // Removing at texts.Length always drops the element just past the kept range, so 4
                // options with 2 texts lose indices 2 and 3.
                options.RemoveAt(texts.Length);
            }

            // Negative when options outnumbered texts, but the loop above has already trimmed the
            // list, so this is zero or more here.
            int missing = texts.Length - options.Count;

            for (int i = 0; i < missing; i += 1)
            {
                options.Add(new ListOption(_widgets[0].Id, "", false));
            }

            for (int i = 0; i < texts.Length; i += 1)
            {
                options[i].Text = texts[i];
            }
        }

        /// <summary>
        /// The new text is read from the edit property and compared with the label text. Valid text
        /// updates both the label and _options at the list's SelectedIndex, so the edited item must
        /// be the selected one. Empty text puts the old value back into the edit property.
        /// </summary>
        private void OptionList_ItemEdited(object sender, ItemEditedEventArgs e)
        {
            Label label = (Label)e.Control;
            string newText = PropertyStore.GetValue<string>(label, Control.EditTextProperty);
            string oldText = label.Text;

            if (newText == oldText)
                return;

            if (IsValidOption(newText))
            {
                _options[_optionList.SelectedIndex].Text = newText;
                label.Text = newText;
            }
            else
            {
                PropertyStore.SetValue<string>(label, Control.EditTextProperty, oldText);
            }
        }

        private void OptionList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateState();
        }
    }
}
