/*
 * Builds one editable row for a local variable: a validated name field, a fixed label, an
 * expression editor limited to a set of read operations, and a remove link, laid out in four grid
 * columns. The client, scope and editor context are not stored in the row but forwarded to the
 * embedded expression editor, so that editor must exist before those properties are set. The name
 * is taken from the text field only when it is committed, and a change that passes the identifier
 * check raises NameChanged carrying the previous name. Clicking the link only raises
 * RemoveRequested; taking the row away is left to whoever subscribes.
 */
using S2p;
namespace Quaratia.Editors.Variables
{
    using System;
    using System.Text.RegularExpressions;
    using Quaratia.Client;
    using Quaratia.Client.Interaction;
    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.Editors.Expressions;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using V0H;
    using ClickEventArgs = global::C20.a2t;
    using AlignmentPanel = global::sO9.UIBase;

    /// <summary>
    /// One row of the local variables editor: name field, equals sign, value expression and remove link.
    /// </summary>
    public class LocalVariableRow : GridPanel
    {
        private ValidatedTextField nameField;

        private ExpressionEditor expressionEditor;

        private TextLink removeLink;

        /// <summary>
        /// Subscribers of NameChanged; each raise passes the name the row had before the change.
        /// </summary>
        private readonly global::lIy9.WeakEvent<ValueEventArgs<string>> nameChangedHandlers;

        /// <summary>
        /// Subscribers of RemoveRequested, raised with empty event args.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent removeRequestedHandlers;

        /// <summary>
        /// A null variable leaves the name and expression as they are; the context must already
        /// hold a document, because the scope is read from it here.
        /// </summary>
        public LocalVariableRow(RemoteClient client, ExpressionEditorContext context, VariableDefinition variable = null)
        {
            this.nameChangedHandlers = new global::lIy9.WeakEvent<ValueEventArgs<string>>();
            this.removeRequestedHandlers = new global::pIyO.SimpleWeakEvent();
            this.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            // Columns in order: the name takes the remaining width, 30 units for the label, the
            // expression gets proportional weight 2, and 36 units for the remove link; the four
            // children are added in this same order.
            this.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Absolute(30d, double.MinValue), GridSizing.GridSize.Proportional(2d, double.MinValue, double.MaxValue), GridSizing.GridSize.Absolute(36d, double.MinValue) });
            // Must run before the next three assignments, which forward to the expression editor
            // created there.
            this.InitializeControls();
            this.Client = client;
            this.Scope = (VariableScope)context.GetDocument().GetVariableScope();
            this.EditorContext = context;
            // Set last, because it writes into both the name field and the expression editor.
            this.Variable = variable;
        }

        /// <summary>
        /// Reads and writes go straight to the expression editor; the row keeps no copy of the
        /// context, client or scope.
        /// </summary>
        public ExpressionEditorContext EditorContext
        {
            get { return this.expressionEditor.GetContext(); }
            set { this.expressionEditor.SetContext(value); }
        }

        public RemoteClient Client
        {
            get { return this.expressionEditor.Client; }
            set { this.expressionEditor.Client = value; }
        }

        public VariableScope Scope
        {
            get { return this.expressionEditor.GetScope(); }
            set { this.expressionEditor.SetScope(value); }
        }

        public event EventHandler<ValueEventArgs<string>> NameChanged
        {
            add { this.nameChangedHandlers.Add(value, true); }
            remove { this.nameChangedHandlers.Remove(value); }
        }

        public event EventHandler RemoveRequested
        {
            add { this.removeRequestedHandlers.Add(value, true); }
            remove { this.removeRequestedHandlers.Remove(value); }
        }

        public Expr Expression
        {
            get { return this.expressionEditor.GetExpression(); }
            // Setting an expression always resets the read operation to None.
            set { this.expressionEditor.SetExpression(value, ReadValueOperation.None, null); }
        }

        public VariableDefinition Variable
        {
            get
            {
                // Builds a new definition from the current name and expression on each read, so
                // changing the returned object does not change the row.
                return new VariableDefinition(this.Name, this.Expression);
            }
            set
            {
                // Null is ignored, leaving the current name and expression untouched.
                if (value == null)
                {
                    return;
                }
                // Goes through SetName, so an invalid name is shown in the field but not stored as
                // the row's name.
                this.SetName(value.Name);
                this.Expression = value.GetExpression();
            }
        }

        public void SetReadOperation(ReadValueOperation operation, object argument)
        {
            // Selects which read operation the expression editor shows, with an argument that
            // operation may use.
            this.expressionEditor.SelectOperation(operation, argument);
        }

        private void OnNameChanged(ValueEventArgs<string> e)
        {
            this.nameChangedHandlers.Raise(this, e);
        }

        private void OnRemoveRequested()
        {
            this.removeRequestedHandlers.Raise(this, EventArgs.Empty);
        }

        private void InitializeControls()
        {
            ValidatedTextField field = new ValidatedTextField();
            // Limits what the name field accepts; the identifier check in SetName still decides
            // whether the name is stored.
            field.SetValidationPattern(new Regex(ProtectedStrings.Get(79990)));
            this.nameField = field;
            this.nameField.TextChanged += this.OnNameTextChanged;
            this.nameField.Committed += this.OnNameCommitted;

            ExpressionEditor editor = new ExpressionEditor(false, true);
            editor.SetAllowedOperations(new ReadValueOperation[] { ReadValueOperation.CheckState, ReadValueOperation.SelectedOption, ReadValueOperation.CheckDisabled, ReadValueOperation.ValueOfVariable, ReadValueOperation.WidgetText, ReadValueOperation.FocusedWidgetText, ReadValueOperation.Widget });
            this.expressionEditor = editor;

            this.removeLink = new RemoveLink();
            this.removeLink.Clicked += this.OnRemoveClicked;

            AlignmentPanel linkHolder = new AlignmentPanel(LayoutAlignment.Near, LayoutAlignment.Fill, default(Thickness));
            linkHolder.Content = this.removeLink;

            this.AddChild(this.nameField, true);

            TextLabel equalsLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            equalsLabel.Text = ProtectedStrings.Get(80042);
            // A left margin of 11 separates the label from the name field.
            equalsLabel.Margin = new global::Quaratia.RectD(11d, 0d, 0d, 0d);
            this.AddChild(equalsLabel, true);

            this.AddChild(this.expressionEditor, true);
            this.AddChild(linkHolder, true);
        }

        /// <summary>
        /// Names are applied on commit rather than on every keystroke.
        /// </summary>
        private void OnNameCommitted(object sender, EventArgs e)
        {
            this.SetName(this.nameField.Text);
        }

        private void OnRemoveClicked(object sender, ClickEventArgs e)
        {
            this.OnRemoveRequested();
        }

        private void OnNameTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the name and raises NameChanged only when it differs from the current one and
        /// passes IdentifierRules; in every case the field text is set to the given value. For
        /// example, renaming a to b raises the event with a as its value, while passing a again
        /// raises nothing.
        /// </summary>
        internal void SetName(string name)
        {
            if (this.Name != name && IdentifierRules.IsValidName(name))
            {
                // The event args are built before the assignment so they carry the previous name.
                ValueEventArgs<string> args = new ValueEventArgs<string>(this.Name);
                this.Name = name;
                this.OnNameChanged(args);
            }
            this.nameField.Text = name;
        }
    }
}
