/*
 * Lists interaction events for the current diagram selection and lets the user tick which ones are
 * attached to the model. In raised mode the list shows the events a master document raises, and
 * these can be added, renamed, reordered and deleted. Otherwise it shows the built-in event types
 * that the selected page or object supports. InitializeComponent builds the toolbar and the
 * DataList, and the list's state events keep the toolbar buttons enabled or disabled. Assigning
 * Master, from a constructor or ModelChanged, rebuilds the rows through UpdateList, and row checks
 * then add or remove events on Model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.Diagram;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Localization;
using Quaratia.Platform;
using IconButton = global::sWC.MWO;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;

namespace Quaratia.Diagram.EventToolWindow
{
    public class IxEventToolwindow : ToolWindowContent<IxEventToolwindowModel>
    {
        /// <summary>
        /// When true, the toolbar is visible, the list is editable, and raised events are always
        /// shown whatever the selection is.
        /// </summary>
        private readonly bool _raised;
        private readonly ClientState _client;

        private ContentHost _contentHost;
        private Grid _mainGrid;
        private Grid _toolbarGrid;
        private Button _moveUpButton;
        private Button _moveDownButton;
        private Button _deleteButton;
        private DataList _casesList;

        /// <summary>
        /// These types are left out of the built-in list even when the page or object supports
        /// them.
        /// </summary>
        private static readonly IxEventType[] _specialCaseTypes = {IxEventType.OnItemLoad, IxEventType.OnItemResize};

        /// <summary>
        /// Maps each row's note text back to its event type; refilled by UpdateList and read by
        /// GetSelectedEventType when a built-in row is toggled.
        /// </summary>
        private readonly Dictionary<string, IxEventType> _ixEventStringToType = new Dictionary<string, IxEventType>();

        private MasterDocument _master;

        /// <summary>
        /// Set after the user chooses to retry a failed rename, so the next failing edit reverts
        /// instead of prompting again.
        /// </summary>
        private bool _nameErrorShown;

        private bool Raised => _raised;

        private ClientState Client => _client;

        public IxEventToolwindow()
        {
        }

        /// <summary>
        /// UpdateVisibility must run after InitializeComponent, because it uses the toolbar grid
        /// and list created there.
        /// </summary>
        public IxEventToolwindow(ClientState client, bool raised)
        {
            VerticalAlignment = LayoutAlignment.Fill;
            _client = client;
            _raised = raised;
            InitializeComponent();
            UpdateVisibility();
        }

        /// <summary>
        /// _raised is set before Master is assigned: the Master setter calls UpdateList, which
        /// reads ShowsRaisedEvents and, with Raised true, builds rows from Master alone. Hidden
        /// checkboxes mean rows cannot be toggled here.
        /// </summary>
        public IxEventToolwindow(ClientState client, MasterDocument master)
        {
            _client = client;
            VerticalAlignment = LayoutAlignment.Fill;
            InitializeComponent();
            _raised = true;
            _casesList.CheckBoxesVisible = false;
            Master = master;
            UpdateVisibility();
        }

        private void InitializeComponent()
        {
            _contentHost = new ContentHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness))
            {
                Margin = new Thickness(0, 0, 0, 5)
            };

            _mainGrid = new Grid();
            _mainGrid.SetColumns(new[] {GridSizing.GridSize.Star});
            _mainGrid.SetRows(new[] {GridSizing.GridSize.Auto, GridSizing.GridSize.Star});
            _mainGrid.Margin = new Thickness(0, 5, 0, 0);

            _toolbarGrid = new Grid();
            _toolbarGrid.Margin = Reactor.Current.PanelMargin;
            _toolbarGrid.ColumnSpacing = 10;
            _toolbarGrid.SetRows(new[] {GridSizing.GridSize.Auto});
            _toolbarGrid.SetColumns(new[] {GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star});

            var addButton = new IconButton(ToolbarIcon.add, LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.addEvent"), 5);
            addButton.Clicked += OnAddCaseClicked;

            _moveUpButton = new IconButton(ToolbarIcon.up, LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.moveCaseUp"), 5);
            _moveUpButton.Clicked += OnMoveUpCaseClicked;

            _moveDownButton = new IconButton(ToolbarIcon.down, LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.moveCaseDown"), 5);
            _moveDownButton.Clicked += OnMoveDownCaseClicked;

            _deleteButton = new IconButton(ToolbarIcon.delete, LocalizationStatics.GetStringImmediate("SketchApplication_Delete"), 5);

            var deleteButtonHost = new ContentHost(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                Content = _deleteButton
            };

            _deleteButton.Clicked += OnDeleteCaseClicked;

            _casesList = new DataList();
            _casesList.ItemSelectionChanged += OnItemSelectionChanged;
            _casesList.EditEnded += OnEditEnded;

            _moveUpButton.Enabled = _casesList.CanMoveUp;
            _moveDownButton.Enabled = _casesList.CanMoveDown;
            _deleteButton.Enabled = _casesList.HasSelection;

            _casesList.CanMoveUpChanged += OnCanMoveUpChanged;
            _casesList.CanMoveDownChanged += OnCanMoveDownChanged;
            _casesList.HasSelectionChanged += OnHasSelectionChanged;

            _toolbarGrid.SetChildren(new Control[] {addButton, _moveUpButton, _moveDownButton, deleteButtonHost});
            _mainGrid.SetChildren(new Control[] {_toolbarGrid, _casesList});

            _contentHost.SetContent(_mainGrid, true);
            Content = _contentHost;
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            _moveUpButton.Enabled = _casesList.CanMoveUp;
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            _moveDownButton.Enabled = _casesList.CanMoveDown;
        }

        private void OnHasSelectionChanged(object sender, EventArgs e)
        {
            _deleteButton.Enabled = _casesList.HasSelection;
        }

        /// <summary>
        /// Outside raised mode, raised events appear only when the selection is not a page and the
        /// diagram object is a ReferenceDiagramObject.
        /// </summary>
        private bool ShowsRaisedEvents
        {
            get
            {
                if (Raised)
                    return true;

                if (Model.Selection.IsPage)
                    return false;

                return Model.DiagramObject is ReferenceDiagramObject;
            }
        }

        /// <summary>
        /// A null model leaves Master and the current rows unchanged.
        /// </summary>
        protected override void ModelChanged()
        {
            if (Model != null)
                Master = Model.ReferencedMaster;
        }

        private void UpdateVisibility()
        {
            _toolbarGrid.Visible = Raised;

            if (Raised)
                _casesList.IsEditable = true;
        }

        private void UpdateList()
        {
            if (ShowsRaisedEvents)
            {
                // An empty result sets Items to null rather than an empty list.
                var raisedRows = Master.RaisedEvents.Select(CreateRaisedEventRow).ToList();
                _casesList.Items = raisedRows.Any() ? raisedRows : null;
                return;
            }

            _ixEventStringToType.Clear();

            var isPage = Model.Selection.IsPage;
            var document = Model.Diagram.Document;

            IEnumerable<IxEventType> eventTypes;
            if (isPage)
                eventTypes = ((IPageDocument) document).GetSupportedIxEventTypes();
            else
                eventTypes = Model.DiagramObject.SupportedIxEventTypes;

            var caseList = new List<DataListRow>();

            // Except also drops duplicate types, so each supported type yields at most one row.
            foreach (var ixe in eventTypes.Except(_specialCaseTypes))
            {
                var eventString = IxEvent.GetNoteByEventType(ixe, isPage);

                // Indexer assignment means two types sharing a note keep the later type instead of
                // throwing.
                _ixEventStringToType[eventString] = ixe;

                caseList.Add(new DataListRow(document, eventString, Model.HasIxEvent(ixe)));
            }

            _casesList.Items = caseList.Any() ? caseList : null;
        }

        /// <summary>
        /// With no Model, as in the master-only constructor, the row uses Master as its document
        /// and starts unchecked.
        /// </summary>
        private DataListRow CreateRaisedEventRow(IxRaisedEventInfo info)
        {
            DiagramDocument document;
            if (Model != null)
                document = Model.Diagram.Document;
            else
                document = Master;

            var item = new RaisedEventItem(document, info.Name, info.RaisedEventInfoId);

            bool isChecked;
            if (Model != null)
                isChecked = Model.HasRaisedEvent(info.RaisedEventInfoId);
            else
                isChecked = false;

            return new DataListRow(document, item, isChecked);
        }

        protected MasterDocument Master
        {
            get => _master;
            // Every assignment rebuilds the list, even when the same master is assigned again.
            set
            {
                _master = value;
                UpdateList();
            }
        }

        private Guid GetSelectedId()
        {
            // Assumes a selected row whose Value is a RaisedEventItem, so it only applies to
            // raised-event rows.
            return ((RaisedEventItem) _casesList.SelectedRow.Value).PropertyNameId;
        }

        private IxEventType GetSelectedEventType()
        {
            var eventString = _casesList.SelectedRow.Text;
            return _ixEventStringToType[eventString];
        }

        private bool ValidateName(string appliedName, out string errorMessage)
        {
            // Checks run in order (empty, already used by another raised event, pattern mismatch),
            // and only the first failure's message is returned.
            errorMessage = string.Empty;

            if (appliedName.Length == 0)
            {
                errorMessage = LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.noConditionNameMessage");
                return false;
            }

            if (Master.FindRaisedEvent(appliedName) != null)
            {
                errorMessage = LocalizationStatics.FormatStringImmediate("IxEventToolDescriptor.caseRenameMessage", appliedName);
                return false;
            }

            if (!new Regex("NAME_PATTERN").Match(appliedName).Success)
            {
                errorMessage = LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.invalidNameMessage");
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        private void OnAddCaseClicked(object sender, ClickedEventArgs e)
        {
            // The suggested new name is offered in the popup. After the rebuild the new row is
            // taken to be last, so it is selected and opened for editing straight away.
            Master.AddRaisedEvent(Reactor.ShowPopupSelection(LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.datatype"), Master.GetNewRaisedEventName(), false, false));
            Master.SetModified(true);
            Client.UpdateProperties();
            UpdateList();
            _casesList.SelectedIndex = _casesList.Count - 1;
            _casesList.BeginEdit(null);
        }

        private void OnMoveUpCaseClicked(object sender, ClickedEventArgs e)
        {
            // The master's order and the list row move in the same direction, -1 up and 1 down, so
            // that they stay aligned.
            Master.MoveRaisedEvent(GetSelectedId(), -1);
            _casesList.MoveSelectedUp();
            Master.SetModified(true);
        }

        private void OnMoveDownCaseClicked(object sender, ClickedEventArgs e)
        {
            Master.MoveRaisedEvent(GetSelectedId(), 1);
            _casesList.MoveSelectedDown();
            Master.SetModified(true);
        }

        private void OnDeleteCaseClicked(object sender, ClickedEventArgs e)
        {
            if (!Dialogs.Confirm(LocalizationStatics.GetStringImmediate("IxEventToolDescriptor.deleteRaisedEventMessage"), null))
                return;

            var id = GetSelectedId();

            // Nothing is deleted for an empty id, although the confirmation has already been
            // shown.
            if (id == Guid.Empty)
                return;

            var model = Model;
            // The model's reference to the event is removed before the master deletes it.
            if (model != null)
                model.RemoveRaisedEvent(id);

            Master.DeleteRaisedEvent(id);
            Master.SetModified(true);
            UpdateList();
            // The rebuilt list has no meaningful selection, so any selection is cleared.
            _casesList.ClearSelection(false, false);
        }

        private void OnItemSelectionChanged(object sender, EventArgs e)
        {
            // The current item's Selected flag is the row's checkbox state.
            UpdateEventState(((SelectableItem) _casesList.CurrentItem).Selected);
        }

        private void UpdateEventState(bool selected)
        {
            // Raised events are attached by id and mark the master modified. Built-in events are
            // looked up by row text and leave the master's modified flag alone.
            if (ShowsRaisedEvents)
            {
                if (selected)
                    Model.AddRaisedEvent(GetSelectedId());
                else
                    Model.RemoveRaisedEvent(GetSelectedId());

                Master.SetModified(true);
                return;
            }

            if (selected)
                Model.AddIxEvent(GetSelectedEventType());
            else
                Model.RemoveIxEvent(GetSelectedEventType());
        }

        private void OnEditEnded(object sender, EditEndedEventArgs e)
        {
            // Compares the edited value with the text the row currently shows.
            var caseName = ControlProperties.GetValue<string>(e.Editor, Control.EditValueProperty);
            var existingName = ((TextBox) e.Editor).Text;

            // The name is cut to 50 characters before comparison, so a 60-character entry is
            // judged on its first 50.
            StringUtility.Truncate(ref caseName, 50);

            // A change of case alone counts as no change and is not applied.
            if (caseName.Equals(existingName, StringComparison.CurrentCultureIgnoreCase))
                return;

            // The flag is cleared here, so it affects only the one edit after a retry prompt.
            var errorShown = _nameErrorShown;
            _nameErrorShown = false;

            if (ValidateName(caseName, out var errorMessage))
            {
                Master.GetRaisedEvent(GetSelectedId()).Name = caseName;
                ((TextBox) e.Editor).Text = caseName;
                Master.SetModified(true);
                return;
            }

            // On the first failure the user may retry; e.Accept false keeps the editor open. If an
            // error was just shown or the user declines, the old name is restored.
            if (!errorShown && Dialogs.ShowErrorWithRetry(errorMessage))
            {
                e.Accept = false;
                _nameErrorShown = true;
                return;
            }

            ControlProperties.SetValue<string>(e.Editor, Control.EditValueProperty, existingName);
        }
    }
}
