/*
 * Hosts a list of ExtensionInstanceControl rows, which starts collapsed, inside a group panel with
 * a header and an add link, and turns row events into view-level events. A single EditorContext is
 * built in the constructor from the client and the host, library and local-state data, and every
 * row shares it. AddVariable creates all rows, whether from the add link or the Variables setter:
 * it names unnamed rows, sets their read, subscribes to NameChanged and Deleted, and raises
 * VariableAdded. OnRowDeleted undoes those subscriptions and removes the row, and the Variables
 * getter rebuilds a VariableList from the rows in list order.
 */
using System;
using Quaratia.Platform;
using Quaratia.Client.Interaction.Variables;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Client.Editing;
using Quaratia.Client.Editing.Widgets;
using Quaratia.Client.Layout;
using QuaratiaRP;
using QuaratiaRP.Client.Editing.Controllers.Layout;
using QuaratiaRP.Client.Interaction.Variables;
using QuaratiaRP.Client.Editing.Widgets;
using QuaratiaRP.Client.Editing.Controllers;
using QuaratiaRP.Shared;
using QuaratiaRP.Client.Interaction;
using ExtensionFramework.Shared;
using Quaratia.Client.Modeling;
using Quaratia.DocumentModel.Modeling;
using Quaratia;
using QuaratiaRP.Client.Editing;
using ExtensionFramework.UI;
using ExtensionFramework;
using Quaratia.DocumentModel;
using QuaratiaRP.Client;
using QuaratiaRP.Shared.Models;
using QuaratiaRP.Client.Editing.Controllers.DataUI;
using V0H;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using AlignmentPanel = global::sO9.UIBase;

namespace QuaratiaRP.Views {
    public class ExtensionsEditorView : ExtensionContentView {
        private ItemListView<ExtensionInstanceControl> variableList;
        private readonly EditorContext editorContext;
        private readonly ExtensionClient client;
        /// <summary>
        /// Raised with the row and the event's Value whenever a row's NameChanged fires.
        /// </summary>
        private readonly global::lIy9.WeakEvent<ClientVariableChangedArgs> variableNameChanged;
        private readonly global::pIyO.SimpleWeakEvent variableAdded;
        private readonly global::pIyO.SimpleWeakEvent variableRemoved;

        public ExtensionClient Client {
            get { return client; }
        }

        public event EventHandler<ClientVariableChangedArgs> VariableNameChanged {
            add { variableNameChanged.Add(value, true); }
            remove { variableNameChanged.Remove(value); }
        }

        private void OnVariableNameChanged(ClientVariableChangedArgs e) {
            variableNameChanged.Raise(this, e);
        }

        public event EventHandler VariableAdded {
            add { variableAdded.Add(value, true); }
            remove { variableAdded.Remove(value); }
        }

        private void OnVariableAdded(EventArgs e) {
            variableAdded.Raise(this, e);
        }

        public event EventHandler VariableRemoved {
            add { variableRemoved.Add(value, true); }
            remove { variableRemoved.Remove(value); }
        }

        private void OnVariableRemoved(EventArgs e) {
            variableRemoved.Raise(this, e);
        }

        /// <summary>
        /// Points the shared editor context at the list's host before the base handling runs.
        /// </summary>
        protected override void OnSelectedChanged(EventArgs e) {
            editorContext.SetHost(variableList.GetHost());
            base.OnSelectedChanged(e);
        }

        /// <summary>
        /// The three data objects are stored only on the shared EditorContext; the view itself
        /// keeps just the client and that context.
        /// </summary>
        public ExtensionsEditorView(ExtensionClient client, ExtensionHostData hostData, LibraryData libraryData, LocalState localState) {
            variableNameChanged = new global::lIy9.WeakEvent<ClientVariableChangedArgs>();
            variableAdded = new global::pIyO.SimpleWeakEvent();
            variableRemoved = new global::pIyO.SimpleWeakEvent();
            this.client = client;
            EditorContext context = new EditorContext(client);
            context.SetLibraryData(libraryData);
            context.SetLocalState(localState);
            context.SetExtensionHostData(hostData);
            editorContext = context;
            // A single filling cell holds the group panel that BuildLayout adds.
            SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            BuildLayout();
        }

        private void BuildLayout() {
            ItemListView<ExtensionInstanceControl> list = new ItemListView<ExtensionInstanceControl>(StringTable.Get(79260));
            list.SetIsExpanded(false);
            variableList = list;

            ExtensionContentView content = new ExtensionContentView();
            // Three rows: the header and the add-link row size to their content, and the variable
            // list takes the remaining height.
            content.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            content.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            content.SetSpacing(5d);

            TextLabel header = new TextLabel(Localizer.Instance.Localize(StringTable.Get(79280)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            AlignmentPanel addRow = new AlignmentPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            addRow.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            addRow.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            addRow.SetMargin(new Thickness(0d, 5d, 0d, 5d));

            AxButton addButton = new AxButton();
            addButton.Link = true;
            addButton.Text = Localizer.Instance.Localize(StringTable.Get(79510));
            addButton.SetEnabled(true);
            addButton.Font = FontCache.Instance.GetDefaultFont().ToLinkFont();
            addButton.Click += OnAddClicked;
            addRow.AddControl(addButton, true);

            content.Add(header, true);
            content.Add(addRow, true);
            content.Add(variableList, true);

            GroupPanel group = new GroupPanel();
            group.Text = Localizer.Instance.Localize(StringTable.Get(79550));
            group.Content = content;
            Add(group, true);
        }

        /// <summary>
        /// After adding a blank row, scrolls to whichever item is last in the list panel.
        /// </summary>
        private void OnAddClicked(object sender, ClickEventArgs e) {
            AddVariable(null);
            variableList.ScrollIntoView(Sequences.Last<ExtensionInstanceControl>(variableList.ItemsPanel.Items));
        }

        /// <summary>
        /// Shared by the add link, which passes null, and the Variables setter.
        /// </summary>
        private void AddVariable(AxVariable variable) {
            ExtensionInstanceControl row = new ExtensionInstanceControl(Client, editorContext, variable);
            row.SetMargin(new Thickness(0d, 3d, 0d, 3d));
            variableList.AddItem(row);
            // A row built from a named variable already has its name, so only an empty name starts
            // the search for a free default.
            if (string.IsNullOrEmpty(row.GetName())) {
                // Tries indices 1, 2, 3 and so on, formatting each into a string-table pattern and
                // discarding the candidate if any row, the new one included, already has that
                // name. If the names for 1 and 2 are taken, both are rejected and the loop ends on
                // the name for 3, leaving index at 4. The new row's empty Name never matches a
                // non-empty candidate.
                int index = 1;
                string name = "";
                while (name.Length == 0) {
                    name = string.Format(StringTable.Get(79584), index);
                    foreach (ExtensionInstanceControl existing in variableList) {
                        if (existing.Name == name) {
                            name = "";
                            break;
                        }
                    }
                    index = index + 1;
                }
                // No handler is attached yet, so this default naming raises no
                // VariableNameChanged.
                row.SetVariableName(name);
            }
            // New blank rows default to reading widget text; rows from a variable get its read
            // expression again after the constructor's Variable setter has set it.
            if (variable == null) {
                row.SetReadValueExpression(Quaratia.Client.Interaction.ReadValueOperation.WidgetText, null);
            } else {
                row.ReadExpression = variable.GetReadExpression();
            }
            // Subscribed only after the row is named and its read is set.
            row.NameChanged += OnRowNameChanged;
            row.Deleted += OnRowDeleted;
            OnVariableAdded(EventArgs.Empty);
        }

        private void OnRowNameChanged(object sender, ValueChangedEventArgs<string> e) {
            OnVariableNameChanged(new ClientVariableChangedArgs((ExtensionInstanceControl)sender, e.Value));
        }

        /// <summary>
        /// Unsubscribes before removing, so this view stops reacting to the removed row.
        /// </summary>
        private void OnRowDeleted(object sender, EventArgs e) {
            ExtensionInstanceControl row = (ExtensionInstanceControl)sender;
            row.NameChanged -= OnRowNameChanged;
            row.Deleted -= OnRowDeleted;
            variableList.RemoveItem(row);
            OnVariableRemoved(EventArgs.Empty);
        }

        /// <summary>
        /// Built anew on each read, with one AxVariable per row in list order.
        /// </summary>
        public VariableList Variables {
            get {
                VariableList result = new VariableList();
                foreach (ExtensionInstanceControl row in variableList) {
                    result.Add(row.Variable);
                }
                return result;
            }
            // Null is ignored. Otherwise all rows are cleared and rebuilt through AddVariable,
            // which raises VariableAdded once per variable; no VariableRemoved is raised for the
            // cleared rows.
            set {
                if (value == null) {
                    return;
                }
                variableList.ClearItems();
                foreach (AxVariable variable in value) {
                    AddVariable(variable);
                }
                // Refreshes once, after all rows have been added.
                variableList.RefreshItems();
            }
        }
    }
}
