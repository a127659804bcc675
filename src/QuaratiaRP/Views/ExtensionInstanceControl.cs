/*
 * Presents one variable as an editable row made of a name text box, a label, a ReadValueActions
 * picker for how the value is read, and a delete button. The row's name lives in the inherited
 * Name and changes only through SetVariableName, which raises NameChanged. The delete button only
 * raises Deleted, and the owner acts on it. Context, Client, ActionContext and ReadExpression all
 * forward to the ReadValueActions instance, so they work only after BuildLayout has created it.
 * The Variable property combines the name and read expression into a new AxVariable.
 */
using System;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using Quaratia.Client.Interaction.Variables;
using Quaratia.Client.Modeling;
using Quaratia.Client.Editing;
using Quaratia.Client.Editing.Widgets;
using Quaratia.Client.Layout;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Modeling;
using QuaratiaRP;
using QuaratiaRP.Client.Editing.Controllers.Layout;
using QuaratiaRP.Client.Interaction.Variables;
using QuaratiaRP.Client.Editing.Widgets;
using QuaratiaRP.Client.Editing.Controllers;
using QuaratiaRP.Shared;
using QuaratiaRP.Client.Interaction;
using ExtensionFramework.Shared;
using Quaratia;
using QuaratiaRP.Client.Editing;
using ExtensionFramework.UI;
using ExtensionFramework;
using QuaratiaRP.Client;
using QuaratiaRP.Shared.Models;
using QuaratiaRP.Client.Editing.Controllers.DataUI;
using V0H;
using ClickEventArgs = global::C20.a2t;
using AlignmentPanel = global::sO9.UIBase;

namespace QuaratiaRP.Views {
    public class ExtensionInstanceControl : ExtensionContentView {
        private ValidatedTextBox nameTextBox;
        private ReadValueActions readValueActions;
        private AxButton deleteButton;
        /// <summary>
        /// Backs the NameChanged event: handlers go in through its Add, and OnNameChanged fires it.
        /// </summary>
        private readonly global::lIy9.WeakEvent<ValueChangedEventArgs<string>> nameChanged;
        private readonly global::pIyO.SimpleWeakEvent deleted;

        /// <summary>
        /// Forwards to readValueActions, so using it before BuildLayout has run would dereference a
        /// null field.
        /// </summary>
        public EditorContext Context {
            get { return readValueActions.GetContext(); }
            set { readValueActions.SetContext(value); }
        }

        public ExtensionClient Client {
            get { return readValueActions.Client; }
            set { readValueActions.Client = value; }
        }

        public ActionContext ActionContext {
            get { return readValueActions.GetActionContext(); }
            set { readValueActions.SetActionContext(value); }
        }

        public event EventHandler<ValueChangedEventArgs<string>> NameChanged {
            add { nameChanged.Add(value, true); }
            remove { nameChanged.Remove(value); }
        }

        private void OnNameChanged(ValueChangedEventArgs<string> e) {
            nameChanged.Raise(this, e);
        }

        public event EventHandler Deleted {
            add { deleted.Add(value, true); }
            remove { deleted.Remove(value); }
        }

        private void OnDeleted() {
            deleted.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the optional variable is not null, it supplies the initial name and read expression
        /// through the Variable setter.
        /// </summary>
        public ExtensionInstanceControl(ExtensionClient client, EditorContext context, AxVariable variable = null) {
            nameChanged = new global::lIy9.WeakEvent<ValueChangedEventArgs<string>>();
            deleted = new global::pIyO.SimpleWeakEvent();
            // One auto-sized row and four column sizes, for the four children that BuildLayout
            // adds.
            SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Fixed(30d, double.MinValue), GridSizing.GridSize.Weighted(2d, double.MinValue, double.MaxValue), GridSizing.GridSize.Fixed(36d, double.MinValue) });
            // BuildLayout must run before the property assignments below, because Client,
            // ActionContext and Context forward to readValueActions, which BuildLayout creates.
            BuildLayout();
            Client = client;
            // Each row gets its own action context from the shared editor context's document
            // context; the cast expects CreateActionContext to return an ActionContext.
            ActionContext = (ActionContext)context.GetDocumentContext().CreateActionContext();
            Context = context;
            // Assigned after the client and contexts are in place; a null variable leaves the name
            // and expression untouched.
            Variable = variable;
        }

        private void BuildLayout() {
            ValidatedTextBox textBox = new ValidatedTextBox();
            // Input is checked against a regex built from a string-table entry.
            textBox.SetValidationPattern(new Regex(StringTable.Get(79602)));
            nameTextBox = textBox;
            nameTextBox.Validated += OnNameValidated;
            nameTextBox.TextChanged += OnNameTextChanged;

            ReadValueActions actions = new ReadValueActions(false, true);
            // This list limits which kinds of read the picker offers for the variable.
            actions.SetReadableValues(new Quaratia.Client.Interaction.ReadValueOperation[] { Quaratia.Client.Interaction.ReadValueOperation.CheckState, Quaratia.Client.Interaction.ReadValueOperation.SelectedOption, Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled, Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable, Quaratia.Client.Interaction.ReadValueOperation.WidgetText, Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText, Quaratia.Client.Interaction.ReadValueOperation.Widget });
            readValueActions = actions;

            deleteButton = new DeleteButton();
            deleteButton.Click += OnDeleteClicked;

            AlignmentPanel deletePanel = new AlignmentPanel(LayoutAlignment.Near, LayoutAlignment.Center, default(Thickness));
            deletePanel.Content = deleteButton;

            Add(nameTextBox, true);

            // Created with empty text and then given its text from the string table; the 11-unit
            // left margin sets it apart from the name box.
            TextLabel separatorLabel = new TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            separatorLabel.Text = StringTable.Get(79654);
            separatorLabel.Margin = new global::Quaratia.RectD(11d, 0d, 0d, 0d);
            Add(separatorLabel, true);

            Add(readValueActions, true);
            Add(deletePanel, true);
        }

        /// <summary>
        /// Every edit goes through SetVariableName, so typed text becomes the name only when it is
        /// valid and different from the current name.
        /// </summary>
        private void OnNameTextChanged(object sender, EventArgs e) {
            SetVariableName(nameTextBox.Text);
        }

        /// <summary>
        /// The row does not remove itself; ExtensionsEditorView handles Deleted and does the
        /// removal.
        /// </summary>
        private void OnDeleteClicked(object sender, ClickEventArgs e) {
            OnDeleted();
        }

        private void OnNameValidated(object sender, EventArgs e) {
        }

        /// <summary>
        /// Raises NameChanged only when the name differs from Name and passes
        /// VariableNameValidator; the args are built from the previous name before Name is
        /// overwritten. For example, with Name "a", passing a valid "b" stores "b" and raises with
        /// args built from "a"; passing an invalid string keeps "a" and raises nothing.
        /// </summary>
        internal void SetVariableName(string name) {
            if (Name != name && VariableNameValidator.IsValid(name)) {
                ValueChangedEventArgs<string> args = new ValueChangedEventArgs<string>(Name);
                Name = name;
                OnNameChanged(args);
            }
            // Runs on every call, valid or not, so the box shows the given text even when Name
            // kept its old value.
            nameTextBox.Text = name;
        }

        /// <summary>
        /// The setter passes ReadValueOperation.None and a null value along with the expression.
        /// </summary>
        public Expr ReadExpression {
            get { return readValueActions.GetReadExpression(); }
            set { readValueActions.SetReadExpression(value, Quaratia.Client.Interaction.ReadValueOperation.None, null); }
        }

        /// <summary>
        /// Each read builds a new AxVariable from the current Name and read expression; the row
        /// keeps no reference to it.
        /// </summary>
        public AxVariable Variable {
            get {
                return new AxVariable(Name, ReadExpression);
            }
            // Null is ignored. Otherwise the name goes through SetVariableName, so an invalid name
            // appears in the box but is not stored, and then the read expression is replaced.
            set {
                if (value == null) {
                    return;
                }
                SetVariableName(value.Name);
                ReadExpression = value.GetReadExpression();
            }
        }

        /// <summary>
        /// Sets the read by operation and value instead of by a full expression; AddVariable uses
        /// it to make new blank rows read widget text.
        /// </summary>
        public void SetReadValueExpression(Quaratia.Client.Interaction.ReadValueOperation operation, object value) {
            readValueActions.SetReadValue(operation, value);
        }
    }
}
