/*
 * Hosts a titled group with a header, an add link and a non-reorderable list of LocalVariableRow
 * controls, all sharing one expression editor context built from the client, document, page and
 * selection. Rows are created in AddVariableRow, which gives unnamed rows a unique name,
 * subscribes to their NameChanged and RemoveRequested events and raises VariableAdded. Row events
 * are turned into this editor's VariableRenamed and VariableRemoved events, and removing a row
 * first unsubscribes from it. The Variables property reads definitions back from the rows and
 * appends rows for a given list.
 */
using S2p;
namespace Quaratia.Editors.Variables
{
    using System;
    using Quaratia.Client;
    using Quaratia.Client.Interaction;
    using Quaratia.DocumentModel;
    using Quaratia.Editors.Expressions;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using Quaratia.Localization;
    using V0H;
    using ClickEventArgs = global::C20.a2t;
    using AlignmentPanel = global::sO9.UIBase;

    /// <summary>
    /// Panel that lists local variables, one row per variable, with a link to add more.
    /// </summary>
    public class LocalVariablesEditor : GridPanel
    {
        private ItemList<LocalVariableRow> variableList;

        /// <summary>
        /// Shared by every row, so page, selection, document and popup owner are the same for all
        /// their expression editors.
        /// </summary>
        private readonly ExpressionEditorContext editorContext;

        private readonly RemoteClient client;

        private readonly global::lIy9.WeakEvent<VariableRenamedEventArgs> renamedHandlers;

        private readonly global::pIyO.SimpleWeakEvent addedHandlers;

        private readonly global::pIyO.SimpleWeakEvent removedHandlers;

        /// <summary>
        /// The document is set on the context before any row is built, since each row reads its
        /// scope from it.
        /// </summary>
        public LocalVariablesEditor(RemoteClient client, ProjectDocument document, PageModel page, SelectionModel selection)
        {
            this.renamedHandlers = new global::lIy9.WeakEvent<VariableRenamedEventArgs>();
            this.addedHandlers = new global::pIyO.SimpleWeakEvent();
            this.removedHandlers = new global::pIyO.SimpleWeakEvent();
            this.client = client;
            ExpressionEditorContext context = new ExpressionEditorContext(client);
            context.SetPage(page);
            context.SetSelection(selection);
            context.SetDocument(document);
            this.editorContext = context;
            this.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            this.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            this.InitializeControls();
        }

        public RemoteClient Client
        {
            get { return this.client; }
        }

        public event EventHandler<VariableRenamedEventArgs> VariableRenamed
        {
            add { this.renamedHandlers.Add(value, true); }
            remove { this.renamedHandlers.Remove(value); }
        }

        public event EventHandler VariableAdded
        {
            add { this.addedHandlers.Add(value, true); }
            remove { this.addedHandlers.Remove(value); }
        }

        public event EventHandler VariableRemoved
        {
            add { this.removedHandlers.Add(value, true); }
            remove { this.removedHandlers.Remove(value); }
        }

        public VariableList Variables
        {
            get
            {
                // Returns a new list with a fresh definition per row in list order; changing it
                // does not touch the rows.
                VariableList variables = new VariableList();
                foreach (LocalVariableRow row in this.variableList)
                {
                    variables.Add(row.Variable);
                }
                return variables;
            }
            set
            {
                // Null is ignored and the current rows stay.
                if (value == null)
                {
                    return;
                }
                // Rows are appended to the existing ones rather than replacing them, inside one
                // batched update; VariableAdded is still raised once per definition.
                this.variableList.BeginUpdate();
                foreach (VariableDefinition variable in value)
                {
                    this.AddVariableRow(variable);
                }
                this.variableList.EndUpdate();
            }
        }

        private void OnVariableRenamed(VariableRenamedEventArgs e)
        {
            this.renamedHandlers.Raise(this, e);
        }

        private void OnVariableAdded(EventArgs e)
        {
            this.addedHandlers.Raise(this, e);
        }

        private void OnVariableRemoved(EventArgs e)
        {
            this.removedHandlers.Raise(this, e);
        }

        protected override void MFdD(EventArgs e)
        {
            // Points popups opened through the shared context at the list's scroll host before the
            // base handling runs.
            this.editorContext.SetPopupOwner(this.variableList.GetScrollHost());
            base.MFdD(e);
        }

        private void InitializeControls()
        {
            ItemList<LocalVariableRow> list = new ItemList<LocalVariableRow>(ProtectedStrings.Get(79648));
            // Reordering is turned off, so rows stay in the order they were added.
            list.SetReorderable(false);
            this.variableList = list;

            GridPanel grid = new GridPanel();
            // Three rows: header and add link size to their content and the list takes the rest;
            // the children are added in that same order.
            grid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            grid.SetSpacing(5d);

            TextLabel header = new TextLabel(Localizer.Localize(ProtectedStrings.Get(79668)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            AlignmentPanel linkHolder = new AlignmentPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
            linkHolder.HorizontalAlignment = LayoutAlignment.Near;
            linkHolder.VerticalAlignment = LayoutAlignment.Fit;
            linkHolder.SetMargin(new Thickness(0d, 5d, 0d, 5d));

            TextLink addLink = new TextLink();
            addLink.Link = true;
            addLink.Text = Localizer.Localize(ProtectedStrings.Get(79898));
            addLink.SetAutoSize(true);
            addLink.Font = ThemeFonts.Instance().DefaultFont();
            addLink.Clicked += this.OnAddClicked;

            linkHolder.AddControl(addLink, true);
            grid.AddChild(header, true);
            grid.AddChild(linkHolder, true);
            grid.AddChild(this.variableList, true);

            GroupSection group = new GroupSection();
            group.Text = Localizer.Localize(ProtectedStrings.Get(79938));
            group.Content = grid;
            this.AddChild(group, true);
        }

        private void OnAddClicked(object sender, ClickEventArgs e)
        {
            // Adds an unnamed row and scrolls to the last item so a row appended at the end
            // becomes visible.
            this.AddVariableRow(null);
            this.variableList.ScrollIntoView(CollectionUtil.Last<LocalVariableRow>(this.variableList.ItemsPanel.Items));
        }

        private void AddVariableRow(VariableDefinition variable)
        {
            LocalVariableRow row = new LocalVariableRow(this.Client, this.editorContext, variable);
            row.SetMargin(new Thickness(0d, 3d, 0d, 3d));
            // The row joins the list before naming, so the uniqueness loop below checks every row,
            // including this one, whose name is still empty.
            this.variableList.AddItem(row);
            if (string.IsNullOrEmpty(row.GetName()))
            {
                // Tries names built from a numbered format, starting at 1, until no row uses the
                // candidate; if the candidates for 1 and 2 are taken, the one for 3 is used.
                int index = 1;
                string name = "";
                while (name.Length == 0)
                {
                    name = string.Format(ProtectedStrings.Get(79972), index);
                    foreach (LocalVariableRow existing in this.variableList)
                    {
                        if (existing.Name == name)
                        {
                            name = "";
                            break;
                        }
                    }
                    index = index + 1;
                }
                // Naming happens before the handlers below are attached, so neither this name nor
                // one set from a given definition raises VariableRenamed.
                row.SetName(name);
            }
            // A blank row starts on the widget text operation; a row from a definition takes that
            // definition's expression.
            if (variable == null)
            {
                row.SetReadOperation(ReadValueOperation.WidgetText, null);
            }
            else
            {
                row.Expression = variable.GetExpression();
            }
            row.NameChanged += this.OnRowNameChanged;
            row.RemoveRequested += this.OnRowRemoveRequested;
            // Raised for every row, whether it came from the add link or from the Variables
            // setter.
            this.OnVariableAdded(EventArgs.Empty);
        }

        private void OnRowNameChanged(object sender, ValueEventArgs<string> e)
        {
            // e.Value is the row's previous name, so subscribers get both the row and its old
            // name.
            this.OnVariableRenamed(new VariableRenamedEventArgs((LocalVariableRow)sender, e.Value));
        }

        private void OnRowRemoveRequested(object sender, EventArgs e)
        {
            LocalVariableRow row = (LocalVariableRow)sender;
            // Unsubscribes before removal so the removed row can no longer raise events into this
            // editor.
            row.NameChanged -= this.OnRowNameChanged;
            row.RemoveRequested -= this.OnRowRemoveRequested;
            this.variableList.RemoveItem(row);
            this.OnVariableRemoved(EventArgs.Empty);
        }
    }
}
