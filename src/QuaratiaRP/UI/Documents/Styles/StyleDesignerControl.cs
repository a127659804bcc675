/*
 * Edits a collection of styles in a modal panel with three parts: a one-row list holding the
 * default style, a multi-select list of custom styles that can be reordered and renamed, and a
 * property editor showing whichever style is selected. InitStyles takes deep clones of the
 * collection before any edit, and CommitChangesIfAccepted either commits or rolls back to those
 * clones through RecoverData. Assigning Style subscribes to the edited style's change events, so
 * edits made in the editor are written through to every selected style. Add, delete, rename and
 * property changes call RefreshLists, which rebuilds both lists, restores the selection and
 * reassigns the edited style. Subclasses supply the collection, the initial selection and the hook
 * methods.
 */
using Quaratia.Constants;
using Quaratia.Deprecated;
using Quaratia.Drawing;
using Quaratia.Drawing.Scene;
using Quaratia.Framework.Presentation;
using Quaratia.Framework.Presentation.EventData;
using Quaratia.Generation;
using Quaratia.Platform;
using Quaratia.Platform.Presentation;
using QuaratiaRP.Controls;
using QuaratiaRP.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using ClickEventArgs = global::C20.a2t;
using IconButton = global::sWC.MWO;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using S2p;
using Theme = global::Quaratia.RP.Core.Theme;

namespace QuaratiaRP.UI.Documents.Styles
{
    public abstract class StyleDesignerControl<StyleType> : PanelControl where StyleType : BaseStyle
    {
        /// <summary>
        /// Static readonly in a generic class, so each closed StyleType has its own value; it is
        /// true only when StyleType is exactly ObjectStyle, and it picks the new-style name, button
        /// text and tooltip.
        /// </summary>
        private static readonly bool _isFlyout = typeof(StyleType) == typeof(ObjectStyle);
        private static readonly string _newStyleName = _isFlyout ?   Strings.NewObjectStyleName : Strings.NewBaseStyleName;

        private readonly IClient _client;
        
        /// <summary>
        /// Snapshot of the default style taken by InitStyles; RecoverData copies it back into the
        /// live default style on cancel.
        /// </summary>
        private StyleType _clonedStyle;
        /// <summary>
        /// Clones of the live and deleted styles at open time; RestoreOriginalStyles matches them
        /// to live objects with IsSameAs, not by reference.
        /// </summary>
        private List<StyleType> _orignalStyleList;
        private List<StyleType> _orignalDeletedStyleList;
        private Dictionary<Guid, Guid> _orginalDefaultStyleSetting;
        private Label _header;

        private readonly StyleDesignerEditor _editor = new StyleDesignerEditor();

        private StyleListBox<StyleListItem<StyleType>> _defaultList;
        private StyleListBox<StyleListItem<StyleType>> _list;
        private Button _btnDelete;
        private Button _btnUp;
        private Button _btnDown;
        private Button _btnDupicate;

        /// <summary>
        /// When non-null, OnShown inserts this style as a new entry instead of selecting
        /// InitialSelectedStyle.
        /// </summary>
        private readonly StyleType _initialStyle;
        /// <summary>
        /// Set only in OnShown when the initial style is not a deleted one; SelectedStyle reports
        /// it only while it is still in the collection.
        /// </summary>
        private StyleType _currentGetItem;

        protected abstract StyleCollection<StyleType> Styles { get; }
        protected abstract StyleType InitialSelectedStyle { get; }
        protected abstract void PrepareShow();
        protected abstract void OnStyleAssigned();
        protected abstract void OnStylesChanged();
        protected abstract void OnStylePropertyChanged();
        protected abstract bool IsStyleActionEnabled { get; }
        protected abstract void RunStyleAction();

        protected IClient Client { get { return _client; } }
        protected IDiagramEditor Editor { get { return (IDiagramEditor)Client.DiagramEditor; } }

        protected StyleType DefaultStyle { get { return Styles.DefaultStyle; } }
        protected List<StyleType> CurrentStyles { get { return Styles.Items; } }
        protected StyleDesignerEditor StyleEditor { get { return _editor; } }

        /// <summary>
        /// Shows the panel modally; OK pushes the changes to the diagram, and any other result
        /// rolls the collection back to the InitStyles snapshot. The returned SelectedStyle can be
        /// null when the remembered style is no longer in Items, for example after a delete or a
        /// rollback.
        /// </summary>
        protected StyleType CommitChangesIfAccepted()
        {
            if (ShowDialog() == AxDialogResult.OK)
            {
                CommitChangesToDiagram();
            }
            else
            {
                RecoverData();
            }
            return SelectedStyle;
        }

        protected bool HasSelectedStyle { get { return _currentGetItem != null; } }

        protected StyleType SelectedStyle
        {
            get
            {
                if (!CurrentStyles.Contains(_currentGetItem))
                    return default(StyleType);
                return _currentGetItem;
            }
        }

        /// <summary>
        /// Runs the subclass preparation first, then either inserts the initial style as a new item
        /// or selects the initial style, falling back to the default row.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            PrepareShow();
            if (_initialStyle != null)
            {
                // Clears the selection before AddStyle, because AddStyle takes its insert position
                // from the current selection.
                _list.SelectedIndex = -1;
                AddStyle(_initialStyle);
                // A style taken from the deleted list is now back in Items, so it is removed from
                // DeletedStyles to avoid listing it twice.
                if (StyleHelper.IsDeleted(_initialStyle))
                    Styles.DeletedStyles.Remove(_initialStyle);
                else
                    _currentGetItem = _initialStyle;
                RunStyleAction();
                _list.BeginEdit(null);
                return;
            }

            int index = CurrentStyles.IndexOf(InitialSelectedStyle);
            // A style missing from Items, including a null InitialSelectedStyle, gives -1 and
            // selects the single default row.
            if (index < 0)
            {
                _defaultList.SelectedIndex = 0;
            }
            else
            {
                _list.SelectedIndex = index;
                // Scrolls to 10 units above the item's top so it is not flush with the edge of the
                // view.
                _list.ScrollTo(_list.SelectedItem.GetBounds().Location - 10d);
            }
            _list.Focus();
        }

        public override void Dispose()
        {
            // Setting Style to null unsubscribes this control from the edited style's events
            // before disposal.
            Style = null;
            base.Dispose();
        }

        private void OnFocusRequested(object sender, FocusRequestedEventArgs e)
        {
            // Focus goes to whichever list currently holds the selection.
            Activate();
            e.SetFocusTarget(ActiveList.GetFocusElement());
        }

        /// <summary>
        /// The default list only ever holds the default style, so index 0 means the default style
        /// is selected.
        /// </summary>
        protected bool IsDefaultStyleSelected { get { return _defaultList.SelectedIndex == 0; } }

        private StyleListBox<StyleListItem<StyleType>> ActiveList
        {
            get
            {
                if (!IsDefaultStyleSelected)
                    return _list;
                return _defaultList;
            }
        }

        /// <summary>
        /// Builds the toolbar, both lists, the editor group and the action row. Delete, up and down
        /// start disabled and are switched on only by the list's Can...Changed events.
        /// </summary>
        private void InitializeLayout()
        {
            var btnAdd = new IconButton(Icons.add, Strings.AddStyle, 5d);
            btnAdd.ToolTip = Strings.AddStyle;
            btnAdd.Click += OnAddClick;

            var btnDuplicate = new IconButton(Icons.duplicate, Strings.DuplicateStyle, 5d);
            btnDuplicate.ToolTip = Strings.DuplicateStyle;
            _btnDupicate = btnDuplicate;
            _btnDupicate.Click += OnDuplicateClick;

            var btnDelete = new IconButton(Icons.delete, Strings.DeleteStyle, 5d);
            btnDelete.ToolTip = Strings.DeleteStyle;
            btnDelete.Enabled = false;
            _btnDelete = btnDelete;

            var deleteContainer = new Container(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            deleteContainer.HorizontalAlignment = LayoutAlignment.Far;
            deleteContainer.Content = _btnDelete;
            _btnDelete.Click += OnDeleteClick;

            var btnUp = new IconButton(Icons.up, Strings.MoveUp, 5d);
            btnUp.ToolTip = Strings.MoveUpToolTip;
            btnUp.Enabled = false;
            _btnUp = btnUp;
            _btnUp.Click += OnMoveUpClick;

            var btnDown = new IconButton(Icons.down, Strings.MoveDown, 5d);
            btnDown.ToolTip = Strings.MoveDownToolTip;
            btnDown.Enabled = false;
            _btnDown = btnDown;
            _btnDown.Click += OnMoveDownClick;

            var toolbar = new Grid();
            toolbar.Margin = global::hOX.TOf.Current.rqVU();
            toolbar.ColumnSpacing = 10d;
            toolbar.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            // Four auto columns for the buttons; the fill column holds the delete button, which
            // its container aligns to the far edge.
            toolbar.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            toolbar.SetChildren(new Control[] { btnAdd, _btnDupicate, _btnUp, _btnDown, deleteContainer });

            var defaultList = new StyleListBox<StyleListItem<StyleType>>(null);
            defaultList.Margin = global::hOX.TOf.Current.rqVU();
            // Never scrolls; RefreshLists sets its height to its content height plus 2 so the
            // single row fits.
            defaultList.IsScrollable = false;
            _defaultList = defaultList;
            _defaultList.SelectionChanged += OnDefaultListSelectionChanged;

            var list = new StyleListBox<StyleListItem<StyleType>>(null);
            list.AllowMultipleSelection = true;
            list.AllowEditing = true;
            list.AllowReorder = true;
            _list = list;
            _list.SelectionChanged += OnListSelectionChanged;
            _list.ItemsReordered += OnItemsReordered;
            _list.CanMoveUpChanged += OnCanMoveUpChanged;
            _list.CanMoveDownChanged += OnCanMoveDownChanged;
            _list.CanDeleteChanged += OnCanDeleteChanged;
            _list.CanDuplicateChanged += OnCanDuplicateChanged;
            _list.ItemEditEnded += OnItemEditEnded;

            _header = new Label(StyleDesignerText.DefaultStyleHeader, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            StyleEditor.IsCustomStyle = false;
            StyleEditor.ShowProperties(false, new PName[1]);
            StyleEditor.Attach<StyleType>(Styles);

            var actionRow = new Grid();
            actionRow.Spacing = 5d;
            actionRow.Margin = new Thickness(0d, 5d, 0d, 0d);
            actionRow.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            actionRow.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            // Read once at build time; later changes to IsStyleActionEnabled do not reach this
            // row.
            actionRow.Enabled = IsStyleActionEnabled;

            var actionButton = new Button(_isFlyout ? Strings.ObjectStyleAction : Strings.BaseStyleAction, ControlSize.Regular, true, true, ControlContext.Panel);
            actionButton.ToolTip = _isFlyout ? "" : Strings.BaseStyleActionToolTip;
            actionRow.SetChildren(new Control[] { actionButton, new Control() });
            actionButton.Click += OnStyleActionClick;

            var listPanel = new Grid();
            listPanel.Margin = new Thickness(0d, 0d, 0d, 0d);
            listPanel.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            listPanel.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            listPanel.SetChildren(new Control[] { toolbar, _defaultList, _list });

            var editorPanel = new GroupPanel(StyleDesignerText.EditorPanelTitle, true, false, (IconSource)null);
            editorPanel.Content = StyleEditor;
            editorPanel.BorderThickness = new Thickness(1d);
            editorPanel.IsScrollable = true;
            editorPanel.AutomationId = StyleDesignerText.EditorPanelId;
            editorPanel.Margin = new Thickness(0d, 4d, 0d, 4d);

            var editorColumn = new Grid();
            editorColumn.Spacing = 6d;
            editorColumn.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto });
            editorColumn.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            editorColumn.Margin = new Thickness(0d, 6d, 0d, 0d);
            editorColumn.SetChildren(new Control[] { _header, editorPanel, actionRow });

            var root = new Grid();
            root.Spacing = 50d;
            root.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            // The list column fills the remaining width and the editor column has a fixed width of
            // 360.
            root.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Fixed(360d, double.MinValue) });
            root.SetChildren(new Control[] { listPanel, editorColumn });

            SetContent(root, true);
        }

        /// <summary>
        /// This handler and the three below copy one capability of the custom list onto the
        /// matching toolbar button.
        /// </summary>
        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            _btnUp.Enabled = _list.CanMoveUp;
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            _btnDown.Enabled = _list.CanMoveDown;
        }

        private void OnCanDeleteChanged(object sender, EventArgs e)
        {
            _btnDelete.Enabled = _list.CanDelete;
        }

        private void OnCanDuplicateChanged(object sender, EventArgs e)
        {
            _btnDupicate.Enabled = _list.CanDuplicate;
        }

        /// <summary>
        /// Deep-clones the default style and both lists and copies the default-id map into a new
        /// dictionary, so later edits to the live collection leave the snapshot unchanged.
        /// </summary>
        private void InitStyles()
        {
            _clonedStyle = (StyleType)DefaultStyle.Clone();
            _orignalStyleList = CurrentStyles.Select(style => (StyleType)style.Clone()).ToList();
            _orignalDeletedStyleList = Styles.DeletedStyles.Select(style => (StyleType)style.Clone()).ToList();
            _orginalDefaultStyleSetting = new Dictionary<Guid, Guid>(Styles.DefaultStyleIds);
            RefreshLists(false);
        }

        /// <summary>
        /// Rebuilds both lists from the live collection, then restores the active list's selection
        /// and reassigns the edited style so the editor shows the new item objects.
        /// </summary>
        private void RefreshLists(bool preserveScroll = false)
        {
            _defaultList.Items = StyleDesignerEditor.CreateListItems<StyleType>(new[] { DefaultStyle }, DefaultStyle, false);
            _defaultList.Height = _defaultList.ContentHeight + 2d;
            _list.Items = StyleDesignerEditor.CreateListItems<StyleType>(CurrentStyles, DefaultStyle, false);
            ActiveList.RestoreSelection(true, preserveScroll);
            UpdateEditedStyle();
        }

        /// <summary>
        /// Always false while the default row is selected, even if custom indices are still marked.
        /// </summary>
        private bool IsMultipleSelection
        {
            get
            {
                if (IsDefaultStyleSelected)
                    return false;
                return _list.SelectedIndices.Count > 1;
            }
        }

        /// <summary>
        /// With zero or one selected style this yields a one-element array of EditedStyle; with
        /// several it yields the selected items' styles, evaluated lazily.
        /// </summary>
        protected IEnumerable<StyleType> SelectedStyles
        {
            get
            {
                if (!IsMultipleSelection)
                    return new[] { EditedStyle };
                return _list.SelectedItems.Select(item => item.Style);
            }
        }

        /// <summary>
        /// For a multiple selection a new combined style is built from SelectedStyles on every
        /// read. There is no recursion, because SelectedStyles only reads EditedStyle when the
        /// selection is not multiple.
        /// </summary>
        private StyleType EditedStyle
        {
            get
            {
                if (IsMultipleSelection && !IsDefaultStyleSelected)
                    return StyleHelper.CreateMultipleSelectionStyle<StyleType>(SelectedStyles, StyleDesignerText.MultipleStylesName);
                StyleListItem<StyleType> item = ActiveList.SelectedItem;
                if (item == null)
                    return default(StyleType);
                return item.Style;
            }
        }

        private void UpdateEditedStyle()
        {
            StyleEditor.IsCustomStyle = !IsDefaultStyleSelected;
            Style = EditedStyle;
        }

        /// <summary>
        /// The setter always unsubscribes from the current style and subscribes again afterwards,
        /// so reassigning the same style never leaves duplicate handlers. OnStyleAssigned runs only
        /// for a non-null style.
        /// </summary>
        protected StyleType Style
        {
            get { return (StyleType)_editor.Style; }
            private set
            {
                if (Style != null)
                {
                    Style.PropertiesChanged -= OnStylePropertiesChanged;
                    Style.PropertyValueChanged -= OnStylePropertyValueChanged;
                }
                if (Style != value)
                    _editor.Style = value;
                if (Style != null)
                {
                    OnStyleAssigned();
                    Style.PropertiesChanged += OnStylePropertiesChanged;
                    Style.PropertyValueChanged += OnStylePropertyValueChanged;
                }
            }
        }

        /// <summary>
        /// Writes the changed property value into every selected style; with three styles selected,
        /// one edit in the combined style updates all three. In single selection the target is the
        /// edited style itself.
        /// </summary>
        private void OnStylePropertyValueChanged(object sender, ValueEventArgs<StyleProperty> e)
        {
            foreach (StyleType style in SelectedStyles)
            {
                style[e.Value.Name].SetValue(e.Value.GetValue());
            }
            OnStylePropertyChanged();
        }

        /// <summary>
        /// Only a multiple selection needs the properties copied, because the editor then holds a
        /// combined style and not a list item's style; RefreshLists then builds a fresh combined
        /// style.
        /// </summary>
        private void OnStylePropertiesChanged(object sender, ItemsEventArgs<PName> e)
        {
            if (IsMultipleSelection)
            {
                foreach (StyleType style in SelectedStyles)
                {
                    foreach (PName name in e.GetItems())
                    {
                        style.SetProperty(((BaseStyle)sender)[name], false, style.IsBuiltIn());
                    }
                }
            }
            RefreshLists(false);
            OnStylesChanged();
        }

        protected virtual void CommitChangesToDiagram()
        {
            Styles.OnChanged(EventArgs.Empty);
            Client.SetDocumentModified();
        }

        /// <summary>
        /// Restores each snapshot into the matching live instance, looking in Items and then in
        /// DeletedStyles, and keeps the snapshot order through the SortedDictionary keyed by index.
        /// Styles created during the session have no snapshot and drop out of Items. Example: with
        /// [A,B], deleting A and adding C gives Items = [A,B] again.
        /// </summary>
        public void RestoreOriginalStyles()
        {
            var styles = new SortedDictionary<int, StyleType>();
            for (int index = 0; index < _orignalStyleList.Count; index++)
            {
                StyleType originalClone = _orignalStyleList[index];
                StyleType style = Styles.Items.FirstOrDefault(s => s.IsSameAs(originalClone));
                if (style == null)
                {
                    style = Styles.DeletedStyles.FirstOrDefault(s => s.IsSameAs(originalClone));
                }
                style.CopyFrom(originalClone, false, true);
                styles.Add(index, style);
            }
            Styles.Items = styles.Values.ToList();
        }

        /// <summary>
        /// RestoreOriginalStyles must run before DeletedStyles is replaced, because it still
        /// searches the current deleted list for styles the user deleted.
        /// </summary>
        protected void RecoverData()
        {
            Styles.DefaultStyle.CopyFrom(_clonedStyle, false, true);
            RestoreOriginalStyles();
            // The deleted list becomes the snapshot clones, not the live objects that
            // RestoreOriginalStyles just moved back into Items.
            Styles.DeletedStyles = _orignalDeletedStyleList;
            Styles.DefaultStyleIds = _orginalDefaultStyleSetting;
            Styles.RefreshDefaults();
            OnStylesChanged();
            Styles.OnChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Deselect events are ignored. Clearing the custom list does not bounce back, because
        /// OnListSelectionChanged only clears the default list when an index is selected.
        /// </summary>
        private void OnDefaultListSelectionChanged(object sender, EventArgs e)
        {
            if (!IsDefaultStyleSelected)
                return;
            _list.SelectedIndex = -1;
            UpdateEditedStyle();
            _header.Text = Strings.DefaultStyleHeader;
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            if (_list.SelectedIndex != -1)
            {
                _defaultList.SelectedIndex = -1;
                _header.Text = Strings.CustomStyleHeader;
            }
            UpdateEditedStyle();
        }

        /// <summary>
        /// Rebuilds the collection in the list's new item order, so moves made with drag or the
        /// arrow buttons are kept in the collection.
        /// </summary>
        private void OnItemsReordered(object sender, EventArgs e)
        {
            CurrentStyles.Clear();
            CurrentStyles.AddRange(_list.Items.Select(item => item.Style).ToList());
        }

        private void OnAddClick(object sender, ClickEventArgs e)
        {
            AddStyle(Styles.CreateStyle(null));
        }

        private void OnDuplicateClick(object sender, ClickEventArgs e)
        {
            // Copies from EditedStyle, which is the combined style when several items are
            // selected.
            StyleType source = EditedStyle;
            StyleType duplicate = Styles.CreateStyle(source);
            duplicate.CopyFrom(source, false, false);
            AddStyle(duplicate);
        }

        /// <summary>
        /// Inserts at the position the selection suggests, rebuilds the lists, selects the new row
        /// and starts renaming it.
        /// </summary>
        private void AddStyle(StyleType style)
        {
            int index = _list.Selection.GetInsertIndex();
            CurrentStyles.Insert(index, style);
            RefreshLists(false);
            _list.SelectedIndex = index;
            _list.BeginEdit(null);
            OnStylesChanged();
        }

        /// <summary>
        /// The edit text holds the typed name and the label text the current one, so an unchanged
        /// name returns at once. On an invalid name, OK keeps the editor open (Accepted = false)
        /// and Cancel puts the old name back.
        /// </summary>
        private void OnItemEditEnded(object sender, ItemEditEventArgs e)
        {
            var editor = (Label)e.Editor;
            string newName = PropertyStore.GetValue<string>(editor, Control.EditTextProperty);
            string oldName = editor.Text;
            if (newName == oldName)
                return;

            string error;
            if (ValidateStyleName(EditedStyle, newName, out error))
            {
                StyleType style = EditedStyle;
                editor.Text = newName;
                style.Name = newName;
            }
            else if (MessageBoxService.Instance.Show(error + StyleDesignerText.InvalidNamePrompt, Strings.InvalidStyleNameCaption, AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.Error) == AxDialogResult.OK)
            {
                e.Accepted = false;
            }
            else
            {
                PropertyStore.SetValue<string>(e.Editor, Control.EditTextProperty, oldName);
            }
            OnStylesChanged();
        }

        /// <summary>
        /// Checks in order: empty, the reserved default name, then a clash with the names returned
        /// by GetOtherStyleNames for this style. Example: renaming to StyleNames.Default fails with
        /// the reserved-name message before any clash test.
        /// </summary>
        private bool ValidateStyleName(StyleType style, string name, out string error)
        {
            if (string.IsNullOrEmpty(name))
            {
                error = Strings.StyleNameEmpty;
                return false;
            }
            if (name == StyleNames.Default)
            {
                error = string.Format(Strings.StyleNameReserved, StyleNames.Default);
                return false;
            }
            if (Styles.GetOtherStyleNames(style).Contains(name))
            {
                error = Strings.StyleNameExists;
                return false;
            }
            error = null;
            return true;
        }

        /// <summary>
        /// Styles are added to DeletedStyles before they are removed from Items so that
        /// RestoreOriginalStyles can still find them on cancel. Scroll position is kept on refresh.
        /// </summary>
        private void OnDeleteClick(object sender, ClickEventArgs e)
        {
            Styles.DeletedStyles.AddRange(SelectedStyles);
            ListHelper.RemoveAtIndices(CurrentStyles, _list.Selection.SelectedIndices);
            RefreshLists(true);
            OnStylesChanged();
        }

        /// <summary>
        /// Moving items raises ItemsReordered, which copies the new order into the collection.
        /// </summary>
        private void OnMoveUpClick(object sender, ClickEventArgs e)
        {
            _list.MoveSelectedItemsUp();
        }

        private void OnMoveDownClick(object sender, ClickEventArgs e)
        {
            _list.MoveSelectedItemsDown();
        }

        private void OnStyleActionClick(object sender, ClickEventArgs e)
        {
            RunStyleAction();
        }
    }
}
