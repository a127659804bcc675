/*
 * Provides a modal editor for a repeater widget's master style and its list of item styles, with
 * the lists and a style panel side by side. The left column holds a one-row master tree for the
 * widget's default style and a reorderable, multi-select item tree built from the widget's Items.
 * Selecting a row in either tree shows that style in the shared style panel, and edits made there
 * are copied to every selected item. Add, duplicate, delete and move buttons change Items in
 * place; add, duplicate and delete rebuild both trees and call ModifyFinished. EditItem shows the
 * window and then either commits through the client on OK or, on any other result, rolls the
 * widget back from the clones BackupItems took. Subclasses supply the widget, the default style
 * and the hooks that refresh their own controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Constants;
using Quaratia.KnownDrawingObjects;
using Quaratia.KnownDrawingObjects.Components.ComponentPalette;
using Quaratia.KnownDrawingObjects.Forms;
using Quaratia.KnownDrawingObjects.Layout;
using Quaratia.KnownDrawingObjects.Utility;
using Quaratia.KnownObjects.Interactions;
using Quaratia.Lexer.OperatorDefinition;
using Quaratia.Lexer.Tokens;
using Quaratia.ManagedResources.IconObjects;
using Quaratia.MoreKnownObject;
using Quaratia.Platform;
using Quaratia.Utils;
using StringUtil = global::MelsaVan.StringExtensions;
using AxControl = global::Qw3.kwG;
using GridLayout = global::Quaratia.Platform.GridPanel;
using AlignmentBox = global::sO9.UIBase;
using S2p;

namespace Quaratia.KnownDrawingObjects.Panels
{
    public abstract class RepeaterPropertiesHelper<T> : CustomWindow where T : Style
    {
        /// <summary>
        /// True on every platform except macOS; it picks the caption of the configure button and
        /// whether that button gets a tooltip.
        /// </summary>
        private static readonly bool UseWindowsCaptions = !OSUtil.IsMacOS;
        private static readonly string RepeaterTitleTooltip = Resources.RepeaterTitleTooltip;
        private readonly Client client;
        /// <summary>
        /// The snapshot fields below are filled by BackupItems and read back by RestoreItems and
        /// RestoreEditingStyles to undo a session.
        /// </summary>
        private T originalDefaultStyle;
        private List<T> originalItems;
        private List<T> originalRemovedItems;
        private Dictionary<Guid, Guid> originalItemIdMap;
        private TextBox descriptionBox;
        private readonly DivisionLine stylePanel;
        private TreeView<ListViewItem<T>> masterTree, itemTree;
        private AxButton deleteButton, extraButton, moveUpButton, moveDownButton, duplicateButton;
        /// <summary>
        /// An item to insert when the window is shown; addedItem records it unless it is flagged as
        /// deleted.
        /// </summary>
        private readonly T itemToAdd;
        private T addedItem;

        protected abstract RepeatableWidgetMultistyleWidget<T> RepeaterWidget { get; }

        protected abstract T DefaultStyle { get; }

        protected abstract void OnShowing();

        protected abstract void HandleStyleChanged();

        protected abstract void ModifyFinished();

        protected abstract void UpdateButtonsStatus();

        protected abstract bool AddSeparatorButtons { get; }

        protected abstract void ConfigureItems();

        protected Client Client => client;

        protected DiagramEditor Editor => (DiagramEditor)Client.DiagramEditor;

        protected T RepeaterStyleEditor => RepeaterWidget.DefaultStyle;

        protected List<T> Items => RepeaterWidget.Items;

        protected DivisionLine RepeatPanel => stylePanel;

        private AxButton DeleteButton
        {
            get { return deleteButton; }
            set { deleteButton = value; }
        }

        private AxButton ExtraButton
        {
            get { return extraButton; }
            set { extraButton = value; }
        }

        private AxButton MoveUpButton
        {
            get { return moveUpButton; }
            set { moveUpButton = value; }
        }

        private AxButton MoveDownButton
        {
            get { return moveDownButton; }
            set { moveDownButton = value; }
        }

        private AxButton DuplicateButton
        {
            get { return duplicateButton; }
            set { duplicateButton = value; }
        }

        /// <summary>
        /// Returns the inserted item, or default when none was added or it is no longer in Items.
        /// After a cancel, the rollback rebuilds Items from the snapshot, so an item added during
        /// the session drops out and the result is default.
        /// </summary>
        protected T EditItem()
        {
            if (ShowDialog() == AxDialogResult.OK)
            {
                SaveStyles();
            }
            else
            {
                RestoreEditingStyles();
            }
            return AddedItem;
        }

        protected bool HasAddedItem => addedItem != null;

        protected T AddedItem
        {
            get
            {
                // An added item that was later deleted has moved to RemovedItems, so it is not
                // reported.
                if (!Items.Contains(addedItem))
                {
                    return default;
                }

                return addedItem;
            }
        }

        /// <summary>
        /// With an item to insert, the item selection is cleared first, so the insert index is
        /// taken from an empty selection. The label editor then opens so the new row can be named.
        /// </summary>
        private void HandleShown(object sender, EventArgs e)
        {
            OnShowing();
            if (itemToAdd != null)
            {
                itemTree.SelectedIndex = -1;
                InsertItem(itemToAdd);
                // A style flagged as deleted is taken back out of RemovedItems, so it does not sit
                // in both lists once it is reinserted.
                if (ObjectUtil.IsDeleted(itemToAdd))
                {
                    RepeaterWidget.RemovedItems.Remove(itemToAdd);
                }
                else
                {
                    addedItem = itemToAdd;
                }
                ConfigureItems();
                itemTree.BeginEdit(null);
                return;
            }

            // Otherwise the row holding DefaultStyle is selected and scrolled so it sits 10 units
            // below the top of the view. If DefaultStyle is not in Items, the master row is
            // selected instead.
            int index = Items.IndexOf(DefaultStyle);
            if (index >= 0)
            {
                itemTree.SelectedIndex = index;
                itemTree.ScrollLocation = itemTree.SelectedItem.Bounds.Location - 10d;
            }
            else
            {
                masterTree.SelectedIndex = 0;
            }
            itemTree.Focus();
        }

        public override void Dispose()
        {
            // Clearing Style runs the setter, which detaches the change handlers from the last
            // edited style before the window is torn down.
            Style = default;
            base.Dispose();
        }

        private void HandleClosing(object sender, CustomWindowClosingEventArgs e)
        {
            OnBeforeFormClosing();
            // Closing is refused while the active tree still has a label editor open.
            e.IsCancel = ActiveTree.IsEditing;
        }

        protected bool IsMasterSelected => masterTree.SelectedIndex == 0;

        /// <summary>
        /// This is the master tree when its single row is selected; otherwise it is the item tree,
        /// even if nothing is selected there.
        /// </summary>
        private TreeView<ListViewItem<T>> ActiveTree
        {
            get
            {
                if (!IsMasterSelected)
                {
                    return itemTree;
                }

                return masterTree;
            }
        }

        private void InitializeLayout()
        {
            SmallIconButton addButton = new SmallIconButton(Quaratia.IconObjects.Icon.add, Resources.PropertiesRepeaterInsertEmptyRow, 5d);
            addButton.ToolTip = Resources.PropertiesRepeaterInsertEmptyRow;
            addButton.Clicked += HandleAddClicked;

            SmallIconButton duplicate = new SmallIconButton(Quaratia.IconObjects.Icon.duplicate, Resources.PropertiesWindowRepeaterDuplicateItem, 5d);
            duplicate.ToolTip = Resources.PropertiesWindowRepeaterDuplicateItem;
            DuplicateButton = duplicate;
            DuplicateButton.Clicked += HandleDuplicateClicked;

            SmallIconButton delete = new SmallIconButton(Quaratia.IconObjects.Icon.delete, Resources.PropertiesWindowRepeaterDeleteItem, 5d);
            delete.ToolTip = Resources.PropertiesWindowRepeaterDeleteItem;
            // Delete, move up and move down start disabled; the item tree's capability events
            // switch them on as the selection allows.
            delete.Enabled = false;
            DeleteButton = delete;

            AlignmentBox deleteBox = new AlignmentBox(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            // The stretched box, aligned far, puts the delete button at the right end of the bar,
            // in its last star-sized column.
            deleteBox.HorizontalAlignment = LayoutAlignment.Far;
            deleteBox.Content = DeleteButton;
            DeleteButton.Clicked += HandleDeleteClicked;

            SmallIconButton up = new SmallIconButton(Quaratia.IconObjects.Icon.up, Resources.PropertiesWindowRepeaterMoveItemTop, 5d);
            up.ToolTip = Resources.PropertiesWindowRepeatMoveItemUp;
            up.Enabled = false;
            MoveUpButton = up;
            MoveUpButton.Clicked += HandleMoveUpClicked;

            SmallIconButton down = new SmallIconButton(Quaratia.IconObjects.Icon.down, Resources.PropertiesWindowRepeaterMoveItemTail, 5d);
            down.ToolTip = Resources.PropertiesWindowRepeatMoveItemDown;
            down.Enabled = false;
            MoveDownButton = down;
            MoveDownButton.Clicked += HandleMoveDownClicked;

            GridLayout buttonBar = new GridLayout();
            buttonBar.Margin = LayoutTheme.Current.PanelMargin();
            buttonBar.Padding = 10d;
            buttonBar.SetRows(GridSizing.GridSize.Auto);
            buttonBar.SetColumns(GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star);
            buttonBar.AddChildren(addButton, DuplicateButton, MoveUpButton, MoveDownButton, deleteBox);

            masterTree = new TreeView<ListViewItem<T>>(null);
            masterTree.Margin = LayoutTheme.Current.PanelMargin();
            // The master tree does not scroll; RefreshItemLists sizes it to its content instead.
            masterTree.Scrollable = false;
            masterTree.SelectionChanged += HandleMasterSelectionChanged;

            itemTree = new TreeView<ListViewItem<T>>(null);
            // The item tree allows reordering, multi-selection and label editing, and each of
            // these is handled below.
            itemTree.AllowReorder = true;
            itemTree.AllowMultiSelect = true;
            itemTree.AllowLabelEdit = true;
            itemTree.SelectionChanged += HandleItemSelectionChanged;
            itemTree.ItemsReordered += HandleItemsReordered;
            itemTree.CanMoveUpChanged += HandleCanMoveUpChanged;
            itemTree.CanMoveDownChanged += HandleCanMoveDownChanged;
            itemTree.CanDeleteChanged += HandleCanDeleteChanged;
            itemTree.CanDuplicateChanged += HandleCanDuplicateChanged;
            itemTree.LabelEdited += HandleLabelEdited;

            descriptionBox = new TextBox(nameof(Resources.PropertiesWindowRepeaterMasterItemDescription), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            RepeatPanel.SetItemMode(false);
            RepeatPanel.ShowProperties(false, new PName[1]);
            RepeatPanel.AttachWidget<T>(RepeaterWidget);

            GridLayout configureRow = new GridLayout();
            configureRow.Spacing = 5d;
            configureRow.Margin = new Thickness(0d, 5d, 0d, 0d);
            configureRow.SetColumns(GridSizing.GridSize.Auto, GridSizing.GridSize.Star);
            configureRow.SetRows(GridSizing.GridSize.Auto);
            // Separator configuration is offered only when the subclass asks for it.
            configureRow.Enabled = AddSeparatorButtons;

            string caption;
            if (!UseWindowsCaptions)
            {
                caption = Resources.PropertiesWindowRepeatItemSeparatorTitle;
            }
            else
            {
                caption = Resources.PropertiesWindowRepeatColumnSeparatorTitle;
            }
            AxButton configureButton = new AxButton(caption, ControlSize.Regular, true, true, ControlContext.Panel);
            configureButton.ToolTip = !UseWindowsCaptions ? Resources.PropertiesWindowRepeatSeparatorTooltip : "";
            configureRow.AddChildren(configureButton, new AxControl());
            configureButton.Clicked += HandleConfigureClicked;

            GridLayout listLayout = new GridLayout();
            listLayout.Margin = new Thickness(0d, 0d, 0d, 0d);
            listLayout.SetRows(GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star);
            listLayout.SetColumns(GridSizing.GridSize.Star);
            listLayout.AddChildren(buttonBar, masterTree, itemTree);

            GroupBox styleGroup = new GroupBox(nameof(Resources.PropertiesWindowRepeaterStyleGroupTitle), true, false, null);
            styleGroup.Content = RepeatPanel;
            styleGroup.BorderThickness = new Thickness(1d);
            styleGroup.IsScrollable = true;
            styleGroup.SetHelpKey(nameof(Resources.PropertiesWindowRepeaterStyleGroupHelp));
            styleGroup.Margin = new Thickness(0d, 4d, 0d, 4d);

            GridLayout propertiesLayout = new GridLayout();
            propertiesLayout.Spacing = 6d;
            propertiesLayout.SetRows(GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto);
            propertiesLayout.SetColumns(GridSizing.GridSize.Star);
            propertiesLayout.Margin = new Thickness(0d, 6d, 0d, 0d);
            propertiesLayout.AddChildren(descriptionBox, styleGroup, configureRow);

            GridLayout mainLayout = new GridLayout();
            mainLayout.Spacing = 50d;
            mainLayout.SetRows(GridSizing.GridSize.Star);
            // The list column takes the remaining width, and the properties column is fixed at
            // 360.
            mainLayout.SetColumns(GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(360d, double.MinValue));
            mainLayout.AddChildren(listLayout, propertiesLayout);
            SetContent(mainLayout, true);
        }

        /// <summary>
        /// Each capability handler copies one item tree flag onto its matching button.
        /// </summary>
        private void HandleCanMoveUpChanged(object sender, EventArgs e)
        {
            MoveUpButton.Enabled = itemTree.CanMoveUp;
        }

        private void HandleCanMoveDownChanged(object sender, EventArgs e)
        {
            MoveDownButton.Enabled = itemTree.CanMoveDown;
        }

        private void HandleCanDeleteChanged(object sender, EventArgs e)
        {
            DeleteButton.Enabled = itemTree.CanDelete;
        }

        private void HandleCanDuplicateChanged(object sender, EventArgs e)
        {
            DuplicateButton.Enabled = itemTree.CanDuplicate;
        }

        /// <summary>
        /// Deep-copies the default style, the items and the removed items, and copies the id map
        /// into a new dictionary, so later edits on the widget leave the snapshot untouched. It
        /// must run before any edit for a cancel to restore the starting state.
        /// </summary>
        private void BackupItems()
        {
            originalDefaultStyle = (T)RepeaterStyleEditor.Clone();
            originalItems = Items.Select(style => (T)style.Clone()).ToList();
            originalRemovedItems = RepeaterWidget.RemovedItems.Select(style => (T)style.Clone()).ToList();
            originalItemIdMap = new Dictionary<Guid, Guid>(RepeaterWidget.ItemIdMap);
            RefreshItemLists(false);
        }

        private void RefreshItemLists(bool keepScrollPosition = false)
        {
            // The master tree is built from a one-element list holding the default style. Its
            // height is its content plus 2, so its single row shows without scrolling.
            masterTree.Items = DivisionLine.NewItems<T>(RepeaterStyleEditor.AsList(), RepeaterStyleEditor, false);
            masterTree.Height = masterTree.ContentHeight + 2d;
            itemTree.Items = DivisionLine.NewItems<T>(Items, RepeaterStyleEditor, false);
            // Only the active tree is refreshed, keeping its scroll position when asked;
            // UpdateStyle then reloads the panel for the current selection.
            ActiveTree.Refresh(true, keepScrollPosition);
            UpdateStyle();
        }

        /// <summary>
        /// This is false whenever the master row is selected, so a multiple selection only ever
        /// means two or more item rows.
        /// </summary>
        private bool IsMultipleSelection
        {
            get
            {
                if (IsMasterSelected)
                {
                    return false;
                }

                return itemTree.SelectedRows.Count > 1;
            }
        }

        /// <summary>
        /// A single selection yields just CurrentStyle, which may be default when nothing is
        /// selected; two or more item rows yield all of their styles.
        /// </summary>
        protected IEnumerable<T> SelectedItems
        {
            get
            {
                if (!IsMultipleSelection)
                {
                    return CurrentStyle.AsList();
                }

                return itemTree.GetSelectedItems().Select(item => item.Style);
            }
        }

        /// <summary>
        /// With several item rows selected, this is the first of them. SelectedItems and
        /// CurrentStyle call each other only in opposite branches of IsMultipleSelection, so they
        /// never loop.
        /// </summary>
        private T CurrentStyle
        {
            get
            {
                if (IsMultipleSelection && !IsMasterSelected)
                {
                    return SelectedItems.First();
                }

                ListViewItem<T> item = ActiveTree.SelectedItem;
                if (item == null)
                {
                    return default;
                }

                return item.Style;
            }
        }

        private void UpdateStyle()
        {
            // The panel switches between item mode and master mode before the style it shows is
            // replaced.
            RepeatPanel.SetItemMode(!IsMasterSelected);
            Style = CurrentStyle;
        }

        /// <summary>
        /// The setter always detaches handlers from the old style first and attaches them to the
        /// new one last, so assigning the same style again does not subscribe twice.
        /// HandleStyleChanged runs only when a non-null style ends up in the panel.
        /// </summary>
        protected T Style
        {
            get
            {
                return (T)RepeatPanel.Style;
            }
            private set
            {
                if (Style != null)
                {
                    Style.PropertyChanged -= HandleStylePropertyChanged;
                    Style.RepeaterStyleChanged -= HandleOverrideStateChanged;
                }

                if (Style != value)
                {
                    RepeatPanel.Style = value;
                }

                if (Style != null)
                {
                    HandleStyleChanged();
                    Style.PropertyChanged += HandleStylePropertyChanged;
                    Style.RepeaterStyleChanged += HandleOverrideStateChanged;
                }
            }
        }

        /// <summary>
        /// Copies the override state of the changed property, looked up by name, onto every
        /// selected item, then lets the subclass refresh its buttons.
        /// </summary>
        private void HandleOverrideStateChanged(object sender, ValueEventArgs<StyleProperty> e)
        {
            foreach (T selectedItem in SelectedItems)
            {
                selectedItem[e.Value.Name].StyleOverrideState = e.Value.StyleOverrideState;
            }

            UpdateButtonsStatus();
        }

        private void HandleStylePropertyChanged(object sender, PropertyChangedEventArgs<PName> e)
        {
            // With a multiple selection, the panel edits only the first item, so each changed
            // property is copied from the sender style to all selected items. With a single item,
            // the panel already edits that item directly.
            if (IsMultipleSelection)
            {
                foreach (T selectedItem in SelectedItems)
                {
                    foreach (PName p in e.PropertyNames)
                    {
                        selectedItem.SetStylePropertyValue(((Style)sender)[p], false, selectedItem.AppliesTo);
                    }
                }
            }

            // Rebuilds both trees so changed names and values show, then notifies the subclass.
            RefreshItemLists(false);
            ModifyFinished();
        }

        protected virtual void SaveStyles()
        {
            // Raises the widget's modify-finished event before committing through the client.
            RepeaterWidget.OnModifyFinished(EventArgs.Empty);
            Client.CommitChanges();
        }

        /// <summary>
        /// Rebuilds Items in their original order from the snapshot. Each clone is matched by
        /// IsSameAs against the live Items, or else against RemovedItems, and the live object gets
        /// the snapshot's values back; keying by original index keeps the order. Example: with a
        /// snapshot of A, B, C, a session that deleted B, added D and moved C to the top leaves
        /// Items C, A, D and removed B, and restoring yields A, B, C with D dropped.
        /// </summary>
        public void RestoreItems()
        {
            SortedDictionary<int, T> restoredItems = new SortedDictionary<int, T>();
            for (int index = 0; index < originalItems.Count; index++)
            {
                T originalClone = originalItems[index];
                T item = RepeaterWidget.Items.FirstOrDefault(style => style.IsSameAs(originalClone));
                if (item != null)
                {
                    item.CopyFrom(originalClone, false, true);
                    restoredItems.Add(index, item);
                }
                else
                {
                    T removedItem = RepeaterWidget.RemovedItems.FirstOrDefault(style => style.IsSameAs(originalClone));
                    removedItem.CopyFrom(originalClone, false, true);
                    restoredItems.Add(index, removedItem);
                }
            }

            RepeaterWidget.Items = restoredItems.Values.ToList();
        }

        protected void RestoreEditingStyles()
        {
            // Order matters here: the items are restored while RemovedItems still holds the
            // deleted live objects, and only then is the removed list replaced by the snapshot
            // clones.
            RepeaterWidget.DefaultStyle.CopyFrom(originalDefaultStyle, false, true);
            RestoreItems();
            RepeaterWidget.RemovedItems = originalRemovedItems;
            RepeaterWidget.ItemIdMap = originalItemIdMap;
            // The widget refreshes before ModifyFinished and the modify-finished event run, so
            // both see the restored state.
            RepeaterWidget.RefreshItems();
            ModifyFinished();
            RepeaterWidget.OnModifyFinished(EventArgs.Empty);
        }

        private void HandleMasterSelectionChanged(object sender, EventArgs e)
        {
            // This handler also fires on deselection; only an actual selection of the master row
            // acts.
            if (!IsMasterSelected)
            {
                return;
            }

            // Clearing the item selection keeps both trees from showing a selection at once.
            itemTree.SelectedIndex = -1;
            UpdateStyle();
            descriptionBox.Text = Resources.PropertiesWindowRepeaterMasterItemDescription;
        }

        private void HandleItemSelectionChanged(object sender, EventArgs e)
        {
            // Selecting an item clears the master row only when a row is actually selected; the
            // panel is updated either way.
            if (itemTree.SelectedIndex != -1)
            {
                masterTree.SelectedIndex = -1;
                descriptionBox.Text = Resources.PropertiesWindowRepeaterSubItemDescription;
            }

            UpdateStyle();
        }

        private void HandleItemsReordered(object sender, EventArgs e)
        {
            // Items is the widget's own list, so it is refilled in place in the tree's new order
            // rather than replaced.
            Items.Clear();
            Items.AddRange(itemTree.Items.Select(item => item.Style).ToList());
        }

        private void HandleAddClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            // Add creates a blank item from a default source.
            InsertItem(RepeaterWidget.CreateItem(default(T)));
        }

        private void HandleDuplicateClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            T source = CurrentStyle;
            T copy = RepeaterWidget.CreateItem(source);
            // The new item's values are copied from the source on top of whatever CreateItem
            // produced.
            copy.CopyFrom(source, false, false);
            InsertItem(copy);
        }

        private void InsertItem(T item)
        {
            // The new item goes at the index the item tree's selection gives. It then becomes the
            // selected row and opens in the label editor so it can be named at once.
            int index = itemTree.Selection.GetInsertIndex();
            Items.Insert(index, item);
            RefreshItemLists(false);
            itemTree.SelectedIndex = index;
            itemTree.BeginEdit(null);
            ModifyFinished();
        }

        private void HandleLabelEdited(object sender, LabelEditEventArgs e)
        {
            // The new name is read from the editor's value property and compared with its
            // displayed text; an unchanged name ends the handler without notifying.
            TextBox editor = (TextBox)e.GetEditor();
            string newName = PropertyStore.GetValue<string>(editor, AxControl.ValueProperty);
            string oldName = editor.Text;
            if (newName == oldName)
            {
                return;
            }

            string message;
            // A valid name is written to both the editor text and the current style. For an
            // invalid name, the error box offers OK, which calls SetFinished(false) on the edit,
            // or Cancel, which puts the old name back into the editor's value.
            if (ValidateItemName(CurrentStyle, newName, out message))
            {
                T style = CurrentStyle;
                editor.Text = newName;
                style.Name = newName;
            }
            else if (MessageBoxUtil.Current().Show(message + Resources.PropertiesWindowRepeaterUniqueSubItemNameMessage, Resources.ErrorTitle, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.Error) == AxDialogResult.OK)
            {
                e.SetFinished(false);
            }
            else
            {
                PropertyStore.SetValue<string>(e.GetEditor(), AxControl.ValueProperty, oldName);
            }

            ModifyFinished();
        }

        /// <summary>
        /// The checks run in order and return the first failure's message: an empty name, the
        /// reserved master item name, then a name already used by another item of the widget. A
        /// valid name returns true with a null message.
        /// </summary>
        private bool ValidateItemName(T style, string name, out string message)
        {
            if (string.IsNullOrEmpty(name))
            {
                message = Resources.PropertiesWindowRepeaterSubItemNameAlertEmpty;
                return false;
            }

            if (name == RepeaterConstants.MasterItemName)
            {
                message = StringUtil.Format(Resources.PropertiesWindowRepeaterSubItemNameAlertUsedLabel, new object[] { RepeaterConstants.MasterItemName });
                return false;
            }

            if (RepeaterWidget.GetOtherItemNames(style).Contains(name))
            {
                message = Resources.PropertiesWindowRepeaterSubItemNameAlertSameName;
                return false;
            }

            message = null;
            return true;
        }

        private void HandleDeleteClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            // Selected styles are added to RemovedItems before their rows are removed from Items,
            // while the selection still names them; the lists are then rebuilt, keeping the scroll
            // position.
            RepeaterWidget.RemovedItems.AddRange(SelectedItems);
            Items.RemoveAtIndices(itemTree.Selection.SelectedIndices);
            RefreshItemLists(true);
            ModifyFinished();
        }

        private void HandleMoveUpClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            // Move up and move down act only on the tree itself.
            itemTree.MoveSelectionUp();
        }

        private void HandleMoveDownClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            itemTree.MoveSelectionDown();
        }

        private void HandleConfigureClicked(object sender, ToolbarButtonClickedEventArgs e)
        {
            // The configure button hands off to the subclass.
            ConfigureItems();
        }
    }
}
