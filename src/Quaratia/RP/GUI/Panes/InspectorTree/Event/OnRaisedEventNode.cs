/*
 * Shows an inspector section whose checkable list holds either the raised (custom) events of a
 * widget interaction or the built-in event types that the current diagram object or master
 * supports. In raised mode, the add, move, remove and rename controls edit the interaction's
 * raised event infos and mark it modified. Checking an item calls the model's select or deselect
 * method for the raised event or event type. Setting Interaction, directly or through
 * OnModelChanged, rebuilds the list through RefreshItems. That rebuild also fills the name-to-type
 * map that the check handler later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Model;
using Quaratia.Platform;
using Quaratia.Platform.Widgets;
using Quaratia.RP.GUI.Lib;
using Quaratia.RP.GUI.Widgets;
using Quaratia.RP.GUI.Widgets.Model;
using Quaratia.RP.Module;
using QuaratiaRP.PTLibrary.Helper;
using APMB = Quaratia.RP.Module.ApplicationMessageBox;
using AxControl = global::Qw3.kwG;
using TextHelper = global::MelsaVan.StringExtensions;

namespace Quaratia.RP.GUI.Panes.InspectorTree.Event
{
    /// <summary>
    /// Event Section for a Raised Event.
    /// </summary>
    public class OnRaisedEventNode:InspectorTreeNode<InteractionsNodeModel>
    {
        /// <summary>
        /// When true, the node is in editing mode: the button grid is shown, labels can be edited,
        /// and raised events are always listed.
        /// </summary>
        readonly bool _createEventsContainer;
        readonly Client _client;
        AxContentPanel _rootPanel;
        AxGrid _contentGrid;
        AxGrid _buttonGrid;
        AxButton _moveUpButton, _moveDownButton, _removeButton;

        CaseDropdown _caseDropdown;
        
        /// <summary>
        /// These types are never offered in the built-in event list; the static constructor sets
        /// them once.
        /// </summary>
        static readonly IxEventType[] _excludedEventTypes;

        /// <summary>
        /// Filled only by the built-in branch of RefreshItems and keyed by display text, so
        /// GetSelectedEventType can recover the type of the selected item; a repeated name keeps
        /// the last type written.
        /// </summary>
        readonly Dictionary<string, IxEventType> _eventNameToTypeMap;

        IWidgetInteraction _interaction;

        /// <summary>
        /// Set after the user acknowledges a rename warning, so that the next failed validation
        /// skips the warning once.
        /// </summary>
        bool _supressNameChangeValidation;

        static OnRaisedEventNode()
        {
            _excludedEventTypes = new IxEventType[] { IxEventType.OnItemLoad, IxEventType.OnItemResize };
        }

        private bool Raised
        {
            get
            {
                return _createEventsContainer;
            }
        }

        private Client Client
        {
            get
            {
                return _client;
            }
        }

        /// <summary>
        /// Builds no controls and leaves the client unset; only the map is created.
        /// </summary>
        public OnRaisedEventNode()
        {
            this._eventNameToTypeMap = new Dictionary<string, IxEventType>();
        }

        public OnRaisedEventNode(Client client, bool createEventsContainer)
        {
            this._eventNameToTypeMap = new Dictionary<string, IxEventType>();
            VerticalAlignment = LayoutAlignment.Fill;
            this._client = client;
            this._createEventsContainer = createEventsContainer;
            // Must run before UpdateVisible, which reads the button grid and dropdown that it
            // creates.
            CreateCompositeControl();
            UpdateVisible();
        }

        /// <summary>
        /// Always edits raised events of the given interaction, with the dropdown disabled.
        /// </summary>
        public OnRaisedEventNode(Client client, IWidgetInteraction interaction)
        {
            this._eventNameToTypeMap = new Dictionary<string, IxEventType>();
            this._client = client;
            VerticalAlignment = LayoutAlignment.Fill;
            CreateCompositeControl();
            // Set before Interaction is assigned, because the setter's RefreshItems reads
            // ShowsRaisedEvents, and true here returns before Model is touched.
            this._createEventsContainer = true;
            _caseDropdown.Enabled = false;
            Interaction = interaction;
            UpdateVisible();
        }

        protected IWidgetInteraction Interaction
        {
            get
            {
                return _interaction;
            }
            set
            {
                // Every assignment rebuilds the list, even when the same interaction is assigned
                // again.
                _interaction = value;
                RefreshItems();
            }
        }

        /// <summary>
        /// True in raised mode; otherwise false on master pages, and true only when the diagram
        /// object is a ReferenceDiagramObject. Outside raised mode this needs a non-null Model.
        /// </summary>
        private bool ShowsRaisedEvents
        {
            get
            {
                if (Raised)
                {
                    return true;
                }

                if (Model.Page.IsMaster)
                {
                    return false;
                }

                return Model.DiagramObject is ReferenceDiagramObject;
            }
        }

        private void CreateCompositeControl()
        {
            _rootPanel = new AxContentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            _rootPanel.Margin = new Thickness(0, 0, 0, 5);

            _contentGrid = new AxGrid();
            _contentGrid.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
            // The auto column holds the button column and the star column lets the dropdown take
            // the remaining width.
            _contentGrid.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star };
            _contentGrid.Margin = new Thickness(0, 5, 0, 0);

            _buttonGrid = new AxGrid();
            _buttonGrid.Margin = UIHelper.Current.SectionMargin;
            _buttonGrid.Spacing = 10;
            _buttonGrid.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto };
            // Three auto rows fit add, up and down; the star row takes the remaining height for
            // the remove panel.
            _buttonGrid.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star };

            AxImageButton addButton = new AxImageButton(ImageButtonType.add, LocalizedText.Get(ProtectedStrings.Get(37884)), 5);
            addButton.Click += OnAddClicked;

            _moveUpButton = new AxImageButton(ImageButtonType.up, LocalizedText.Get(ProtectedStrings.Get(100262)), 5);
            _moveUpButton.Click += OnMoveUpClicked;

            _moveDownButton = new AxImageButton(ImageButtonType.down, LocalizedText.Get(ProtectedStrings.Get(100270)), 5);
            _moveDownButton.Click += OnMoveDownClicked;

            _removeButton = new AxImageButton(ImageButtonType.delete, LocalizedText.Get(ProtectedStrings.Get(37800)), 5);
            AxContentPanel removeButtonPanel = new AxContentPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            removeButtonPanel.HorizontalAlignment = LayoutAlignment.Far;
            removeButtonPanel.Content = _removeButton;
            _removeButton.Click += OnRemoveClicked;

            _caseDropdown = new CaseDropdown();
            _caseDropdown.ItemCheckedChanged += OnItemCheckedChanged;
            _caseDropdown.AfterLabelEdit += OnAfterLabelEdit;

            // Copies the dropdown's current flags before subscribing, so the buttons are correct
            // even if no change event ever fires.
            _moveUpButton.Enabled = _caseDropdown.CanMoveUp;
            _moveDownButton.Enabled = _caseDropdown.CanMoveDown;
            _removeButton.Enabled = _caseDropdown.CanRemove;

            _caseDropdown.CanMoveUpChanged += OnCanMoveUpChanged;
            _caseDropdown.CanMoveDownChanged += OnCanMoveDownChanged;
            _caseDropdown.CanRemoveChanged += OnCanRemoveChanged;

            _buttonGrid.AddChildren(new AxControl[] { addButton, _moveUpButton, _moveDownButton, removeButtonPanel });
            _contentGrid.AddChildren(new AxControl[] { _buttonGrid, _caseDropdown });
            _rootPanel.SetChild(_contentGrid, true);

            Content = _rootPanel;
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e)
        {
            _moveUpButton.Enabled = _caseDropdown.CanMoveUp;
        }

        private void OnCanMoveDownChanged(object sender, EventArgs e)
        {
            _moveDownButton.Enabled = _caseDropdown.CanMoveDown;
        }

        private void OnCanRemoveChanged(object sender, EventArgs e)
        {
            _removeButton.Enabled = _caseDropdown.CanRemove;
        }

        /// <summary>
        /// A null model leaves the previous interaction and items as they were.
        /// </summary>
        protected override void OnModelChanged()
        {
            if (Model != null)
            {
                Interaction = Model.Interaction;
            }
        }

        private void UpdateVisible()
        {
            // Label editing is only ever switched on here, never off.
            _buttonGrid.Visible = Raised;
            if (Raised)
            {
                _caseDropdown.EnableLabelEdit(true);
            }
        }

        private void RefreshItems()
        {
            if (ShowsRaisedEvents)
            {
                List<CheckListItem> raisedEventItems = Interaction.RaisedEventInfos.Select(CreateRaisedEventItem).ToList();
                // An empty result is passed as null rather than an empty list; the built-in branch
                // below does the same.
                _caseDropdown.SetItems(raisedEventItems.Any() ? raisedEventItems : null);
                return;
            }

            // Cleared on each rebuild so names from a previous object no longer resolve to a type.
            _eventNameToTypeMap.Clear();
            bool isMaster = Model.Page.IsMaster;
            IInteractionContainer owner = Model.Editor.CurrentDiagram;

            IEnumerable<IxEventType> eventTypes;
            if (isMaster)
            {
                // On master pages the current diagram is cast to MasterDiagram; the cast throws if
                // it is any other container.
                eventTypes = ((MasterDiagram)owner).SupportedIxEventTypes;
            }
            else
            {
                eventTypes = Model.DiagramObject.SupportedIxEventTypes;
            }

            List<CheckListItem> items = new List<CheckListItem>();
            // Except also drops duplicate types, so each type yields at most one item.
            foreach (IxEventType eventType in eventTypes.Except(_excludedEventTypes))
            {
                string eventName = IxEvent.GetNoteByEventType(eventType, isMaster);
                // For example, a type whose note is "OnClick" is stored under "OnClick", and
                // checking that item later looks it up by that text.
                _eventNameToTypeMap[eventName] = eventType;
                items.Add(new CheckListItem(owner, eventName, Model.IsEventTypeSelected(eventType)));
            }

            _caseDropdown.SetItems(items.Any() ? items : null);
        }

        private CheckListItem CreateRaisedEventItem(IxRaisedEventInfo raisedEventInfo)
        {
            IInteractionContainer owner;
            // With no model (the interaction constructor path), the interaction itself owns the
            // items and nothing starts selected.
            if (Model != null)
            {
                owner = Model.Editor.CurrentDiagram;
            }
            else
            {
                owner = Interaction;
            }

            RaisedEventReference reference = new RaisedEventReference(owner, raisedEventInfo.Name, raisedEventInfo.RaisedEventInfoId);
            bool isSelected = Model != null && Model.IsRaisedEventSelected(raisedEventInfo.RaisedEventInfoId);
            return new CheckListItem(owner, reference, isSelected);
        }

        /// <summary>
        /// Valid only while the selected item holds a RaisedEventReference, which is true only for
        /// lists built by the raised branch.
        /// </summary>
        private Guid GetSelectedRaisedEventId()
        {
            return ((RaisedEventReference)_caseDropdown.SelectedItem.Value).PropertyNameId;
        }

        private IxEventType GetSelectedEventType()
        {
            string eventName = _caseDropdown.SelectedItem.Text;
            return _eventNameToTypeMap[eventName];
        }

        /// <summary>
        /// Checks run in order (empty, already used by a raised event of the interaction, pattern
        /// mismatch), and the first failure supplies the description.
        /// </summary>
        private bool ValidateName(string name, out string validationDescription)
        {
            validationDescription = "";
            if (name.Length == 0)
            {
                validationDescription = LocalizedText.Get(ProtectedStrings.Get(159802));
                return false;
            }

            if (Interaction.FindRaisedEventInfo(name) != null)
            {
                validationDescription = LocalizedText.Format(ProtectedStrings.Get(159928), new object[] { name });
                return false;
            }

            // The pattern is compiled anew on each call.
            if (!new Regex(ProtectedStrings.Get(160032)).Match(name).Success)
            {
                validationDescription = LocalizedText.Get(ProtectedStrings.Get(160090));
                return false;
            }

            validationDescription = "";
            return true;
        }

        private void OnAddClicked(object sender, ImageButtonClickEventArgs e)
        {
            // The default name is made unique against the existing raised names before it is
            // added.
            Interaction.AddRaisedEventInfo(UIHelper.GetUniqueName(LocalizedText.Get(ProtectedStrings.Get(160304)), Interaction.RaisedEventNames, false, false));
            Interaction.SetModified(true);
            Client.UpdateUI();
            RefreshItems();
            // Selects the last item on the assumption that the new info was appended, then opens
            // the label editor so the user names it at once.
            _caseDropdown.SelectedIndex = _caseDropdown.ItemCount - 1;
            _caseDropdown.BeginEdit(null);
        }

        private void OnMoveUpClicked(object sender, ImageButtonClickEventArgs e)
        {
            // The interaction is moved first and the dropdown then mirrors it by one place,
            // keeping both orders in step.
            Interaction.MoveRaisedEventInfo(GetSelectedRaisedEventId(), -1);
            _caseDropdown.MoveSelectedUp();
            Interaction.SetModified(true);
        }

        private void OnMoveDownClicked(object sender, ImageButtonClickEventArgs e)
        {
            Interaction.MoveRaisedEventInfo(GetSelectedRaisedEventId(), 1);
            _caseDropdown.MoveSelectedDown();
            Interaction.SetModified(true);
        }

        private void OnRemoveClicked(object sender, ImageButtonClickEventArgs e)
        {
            // Cancelling the confirmation leaves everything unchanged.
            if (!APMB.Confirm(LocalizedText.Get(ProtectedStrings.Get(160324)), null))
            {
                return;
            }

            Guid raisedEventId = GetSelectedRaisedEventId();
            // An empty id means there is nothing to remove.
            if (raisedEventId == Guid.Empty)
            {
                return;
            }

            InteractionsNodeModel model = Model;
            if (model != null)
            {
                // Deselects before removal so the model keeps no selection for an id that no
                // longer exists.
                model.DeselectRaisedEvent(raisedEventId);
            }

            Interaction.RemoveRaisedEventInfo(raisedEventId);
            Interaction.SetModified(true);
            RefreshItems();
            // The rebuilt list is shown with no selection.
            _caseDropdown.ClearSelection(false, false);
        }

        private void OnItemCheckedChanged(object sender, EventArgs e)
        {
            // Takes the checked state from the last changed item, while SetSelectedItemChecked
            // reads the id or type from the selected item.
            SetSelectedItemChecked(((ICheckableItem)_caseDropdown.LastChangedItem).Selected);
        }

        private void SetSelectedItemChecked(bool isChecked)
        {
            if (ShowsRaisedEvents)
            {
                if (isChecked)
                {
                    Model.SelectRaisedEvent(GetSelectedRaisedEventId());
                }
                else
                {
                    Model.DeselectRaisedEvent(GetSelectedRaisedEventId());
                }

                // Only the raised branch marks the interaction modified; built-in type changes go
                // through the model alone.
                Interaction.SetModified(true);
                return;
            }

            if (isChecked)
            {
                Model.SelectEventType(GetSelectedEventType());
            }
            else
            {
                Model.DeselectEventType(GetSelectedEventType());
            }
        }

        private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The new text comes from the editor's edit value, while its Text still holds the name
            // before editing.
            string name = PropertyStore.GetValue<string>(e.Editor, AxControl.EditValueProperty);
            string previousName = ((AxTextBox)e.Editor).Text;
            // Capped at 50 characters before comparison and validation.
            TextHelper.Truncate(ref name, 50);
            // Comparison ignores case, so renaming "Save" to "save" is treated as no change and
            // keeps "Save".
            if (name.Equals(previousName, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            // The flag is read and cleared at once, so suppression lasts for a single failed
            // attempt.
            bool validationSuppressed = _supressNameChangeValidation;
            _supressNameChangeValidation = false;
            if (ValidateName(name, out string validationDescription))
            {
                Interaction.GetRaisedEventInfo(GetSelectedRaisedEventId()).Name = name;
                ((AxTextBox)e.Editor).Text = name;
                Interaction.SetModified(true);
                return;
            }

            // If the warning returns true, the edit stays open for correction and the next failure
            // reverts without warning; otherwise the edit ends.
            if (!validationSuppressed && APMB.ShowEditWarning(validationDescription))
            {
                e.SetEditCompleted(false);
                _supressNameChangeValidation = true;
                return;
            }

            // Restores the old name when validation fails and the edit is not kept open.
            PropertyStore.SetValue(e.Editor, AxControl.EditValueProperty, previousName);
        }
    }
}
