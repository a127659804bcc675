/*
 * Edits one value source for an expression as a pair: a ReadValueOperation chosen in a drop-down,
 * and a Value whose editor and type depend on that operation. LoadExpression unwraps an Expr, maps
 * its function name or literal type to an operation and a value, and hands both to SetValue.
 * SetValue hides every editor, shows and fills the one that fits, and then stores Operation. User
 * edits flow back into Value through the editors' event handlers, and ToExpression rebuilds an
 * FCall or literal from Operation and Value. Host must be set before variables, adaptive views or
 * expressions are used, and WidgetPicker before any widget-path operation. ValueChanged can be
 * held back while SuspendValueChanged is true and is then raised once when it is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Interaction;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Graphics;
using Quaratia.Utility;
using Quaratia.Localization;
using Rect = global::Geometry.Rect;
using IconButton = global::sWC.MWO;
using PaintEventArgs = global::N7s.v7P;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Quaratia.Utils;
using Theme = global::Quaratia.RP.Core.Theme;
using AdaptiveView = global::dln.ulx;
using StackPanel = global::Quaratia.Platform.StackPanel;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.Client.Interaction.Editors
{
    /// <summary>
    /// Is laid out in one of two ways. In vertical mode with labels, the operation drop-down and
    /// the value editors each sit in a labelled row. In every other case, all controls are direct
    /// children of this panel. The editors are the same either way; only their parent differs.
    /// </summary>
    public class ValuePicker : StackPanel
    {
        /// <summary>
        /// Used by Data to obtain a repeater scope on demand when no explicit scope has been
        /// assigned.
        /// </summary>
        public delegate RepeaterScope RepeaterScopeProvider();

        /// <summary>
        /// When true, the boolean drop-down offers a third toggle entry, and ToExpression emits
        /// BooleanLiteral values as string literals instead of parsed booleans.
        /// </summary>
        private bool _allowToggle;
        /// <summary>
        /// Stays null until Options or UpdateOptions assigns a list. LoadExpression checks for null
        /// before matching an option literal against it.
        /// </summary>
        private List<OptionProperty> _options;
        /// <summary>
        /// The display text of each literal fills _panelDiagramComboBox, and OnPanelDiagramSelected
        /// matches the selection back to a literal by that same text.
        /// </summary>
        private List<DynamicPanelDiagramLiteral> _panelDiagrams = new List<DynamicPanelDiagramLiteral>();
        private readonly DropDown _operationComboBox;
        private readonly Button _widgetPickerButton;
        private readonly TextBox _widgetTextBox;
        private readonly DockPanel _widgetPanel;
        private readonly DropDown _variableComboBox;
        private readonly DropDown _optionComboBox;
        private readonly DropDown _panelDiagramComboBox;
        private readonly DropDown _booleanComboBox;
        private readonly RadioButtonGroup _booleanRadioGroup;
        private readonly RadioButton _trueRadioButton;
        private readonly RadioButton _falseRadioButton;
        private readonly RadioButton _toggleRadioButton;
        /// <summary>
        /// Pairs each boolean radio button with the string stored in Value when it is chosen.
        /// SetValue reads it in reverse, through KeyForValue, to select a button from a stored
        /// string.
        /// </summary>
        private readonly Dictionary<RadioButton, string> _radioButtonValues;
        /// <summary>
        /// Set to true only by LoadExpression, when a string literal is loaded under the ErrorState
        /// context with AllowToggle on. While true, vertical layouts edit booleans with the radio
        /// group instead of the drop-down. Nothing in this class sets it back to false.
        /// </summary>
        private bool _isErrorStateValue;
        private readonly DropDown _adaptiveViewComboBox;
        private readonly TextBox _textBox;
        private readonly Label _keyComboLabel;
        private readonly DockPanel _textPanel;
        private readonly IconButton _expressionButton;
        private readonly RadioButton _richTextButton;
        /// <summary>
        /// Together with _operationRow, _valueLabel and _operationLabel, this field is non-null
        /// only when the picker was built vertical with labels. Every use of these four is guarded
        /// by a null check or by _operationRow being null.
        /// </summary>
        private readonly StackPanel _valueRow;
        private readonly StackPanel _operationRow;
        private readonly Label _valueLabel;
        private readonly Label _operationLabel;
        private DocumentNode _host;
        /// <summary>
        /// The order of this list defines the operation drop-down's indices:
        /// _operations[SelectedIndex] is how a selection becomes an operation. IndexOf is used the
        /// other way round, and returns -1 for an operation that is not offered.
        /// </summary>
        private List<ReadValueOperation> _operations = new List<ReadValueOperation>();
        /// <summary>
        /// Together with _variableIdByIndex, maps between a global variable's Id and its position
        /// in _variableComboBox. Both are rebuilt by RefreshVariables. The trailing extra item has
        /// no entry in either map.
        /// </summary>
        private readonly SafeDictionary<Guid, int> _variableIndexById = new SafeDictionary<Guid, int>();
        private readonly SafeDictionary<int, Guid> _variableIdByIndex = new SafeDictionary<int, Guid>();
        /// <summary>
        /// Index 0 always maps to AdaptiveView.JYNA, and indices from 1 upward map to the ids of
        /// the document's adaptive views, in enumeration order.
        /// </summary>
        private readonly BiMap<int, Guid> _adaptiveViewIdByIndex = new BiMap<int, Guid>();
        /// <summary>
        /// Both events are stored in weak events and raised through them, so a subscriber is
        /// registered by its handler and removed through the event's remove accessor.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _variablesChanged = new global::pIyO.SimpleWeakEvent();
        private readonly global::pIyO.SimpleWeakEvent _valueChanged = new global::pIyO.SimpleWeakEvent();
        /// <summary>
        /// _suspendValueChanged holds notifications back; _valueChangePending records that at least
        /// one notification was held back and must be raised when suspension ends.
        /// </summary>
        private bool _suspendValueChanged;
        private bool _valueChangePending;
        private RepeaterScopeProvider _dataProvider;
        /// <summary>
        /// An explicitly assigned scope, which takes priority over _dataProvider in the Data
        /// getter.
        /// </summary>
        private RepeaterScope _data;
        private DiagramElement _targetObject;
        private WidgetPicker _widgetPicker;
        private ReadValueOperation _operation;
        /// <summary>
        /// The type of this value depends on Operation. It is a Guid for variable operations, a
        /// WidgetPath for widget operations, and a string for boolean, text, drag-cursor and
        /// focused-text operations. It is an OptionProperty or an empty string for options, a
        /// RichTextValue for rich text, a DynamicPanelDiagramLiteral for panel diagrams, and a
        /// Pair&lt;AxKeys, char&gt; for key combinations.
        /// </summary>
        private object _value;
        private ClientApplication _client;
        /// <summary>
        /// Carried into string and rich-text literals by ToExpression. It is replaced whenever the
        /// expression or rich-text dialog closes with OK, or a literal with its own scope is
        /// loaded.
        /// </summary>
        private ExpressionScope _scope;

        public ValuePicker(bool vertical = false, bool showLabels = true)
            : base(true, 0d, true, (IEnumerable<Control>)null)
        {
            // Starts at None so that the first SetValue or operation selection always counts as a
            // change.
            Operation = ReadValueOperation.None;
            Vertical = vertical;
            // Vertical layouts use tighter spacing, 14 instead of 18. OnResize also uses Spacing
            // to compute widths in horizontal mode.
            Spacing = Vertical ? 14 : 18;

            _operationComboBox = new DropDown();
            _operationComboBox.HighlightOnHover = true;
            _operationComboBox.MinWidth = 150d;
            _operationComboBox.IsEditable = false;
            _operationComboBox.AutoSizeDropDown = true;
            _operationComboBox.MaxDropDownItems = 50;
            // Only a committed selection switches the operation, and OnOperationSelected then
            // resets Value to that operation's default.
            _operationComboBox.SelectionCommitted += OnOperationSelected;

            _widgetTextBox = new TextBox();
            _widgetTextBox.MinWidth = 121d;
            _widgetTextBox.Enabled = false;
            // Both the read-only text box and the small button open the widget picker through the
            // same handler.
            _widgetTextBox.Click += OnWidgetPickerClick;

            _widgetPickerButton = new Button();
            _widgetPickerButton.MinWidth = 20d;
            _widgetPickerButton.Click += OnWidgetPickerClick;
            _widgetPickerButton.Paint += OnWidgetPickerButtonPaint;

            // Labels and rows are created only when both flags are true. Otherwise _operationRow
            // and _valueRow stay null, and the flat layout at the end of the constructor is used.
            if (Vertical & showLabels)
            {
                // The operation row is added at once, so it sits above the value row, which is
                // added at the end of the constructor.
                _operationLabel = ControlFactory.CreateLabel(Localizer.Translate(StringTable.Get(89294)), true);
                _operationRow = ControlFactory.CreateRow(_operationLabel, _operationComboBox, true);
                AddChild(_operationRow, true);
                _valueLabel = ControlFactory.CreateLabel(Localizer.Translate(StringTable.Get(89310)), true);
                // The value row is created with no content; all value editors are added to it once
                // they exist.
                _valueRow = ControlFactory.CreateRow(_valueLabel, null, true);
            }

            _booleanComboBox = new DropDown();
            _booleanComboBox.IsEditable = false;
            _booleanComboBox.AutoSizeDropDown = true;
            _booleanComboBox.SelectionCommitted += OnBooleanSelected;

            _radioButtonValues = new Dictionary<RadioButton, string>();
            _trueRadioButton = ControlFactory.CreateRadioButton(Localizer.Translate(StringTable.Get(89324)));
            _trueRadioButton.Margin = new Thickness(0d, 6d, 0d, 9d);
            // The strings paired with the three radio buttons come from StringTable. The true
            // button's string is also the default Value that OnOperationSelected assigns for
            // BooleanLiteral.
            _radioButtonValues.Add(_trueRadioButton, StringTable.Get(1678));
            _falseRadioButton = ControlFactory.CreateRadioButton(Localizer.Translate(StringTable.Get(89358)));
            _falseRadioButton.Margin = new Thickness(0d, 6d, 0d, 9d);
            _radioButtonValues.Add(_falseRadioButton, StringTable.Get(61196));
            _toggleRadioButton = ControlFactory.CreateRadioButton(Localizer.Translate(StringTable.Get(89398)));
            _toggleRadioButton.Margin = new Thickness(0d, 6d, 0d, 6d);
            _radioButtonValues.Add(_toggleRadioButton, StringTable.Get(1690));
            _booleanRadioGroup = ControlFactory.CreateRadioGroup(new RadioButton[] { _trueRadioButton, _falseRadioButton, _toggleRadioButton });
            _booleanRadioGroup.SelectionChanged += OnBooleanRadioChanged;

            // Must run after _booleanComboBox is created, because the setter fills that drop-down
            // with its two-item list.
            AllowToggle = false;

            _optionComboBox = new DropDown();
            _optionComboBox.IsEditable = false;
            _optionComboBox.MinWidth = 141d;
            _optionComboBox.DropDownWidth = 141d;
            _optionComboBox.AutoSizeDropDown = true;
            _optionComboBox.HighlightOnHover = true;
            // Listens to SelectedIndexChanged rather than SelectionCommitted, so programmatic
            // index changes can also reach OnOptionChanged. The Options setter and the refresh
            // methods detach the handler around SetItems for this reason.
            _optionComboBox.SelectedIndexChanged += OnOptionChanged;

            _panelDiagramComboBox = new DropDown();
            _panelDiagramComboBox.IsEditable = false;
            _panelDiagramComboBox.MinWidth = 141d;
            _panelDiagramComboBox.AutoSizeDropDown = true;
            _panelDiagramComboBox.HighlightOnHover = true;
            _panelDiagramComboBox.SelectionCommitted += OnPanelDiagramSelected;

            _richTextButton = new RadioButton();
            _richTextButton.Text = Localizer.Translate(StringTable.Get(89414));
            _richTextButton.ShowAsLink = true;
            _richTextButton.Click += OnRichTextClick;

            _variableComboBox = new DropDown();
            _variableComboBox.IsEditable = false;
            _variableComboBox.MinWidth = 141d;
            _variableComboBox.AutoSizeDropDown = true;
            _variableComboBox.HighlightOnHover = true;
            // Shifts the variable drop-down list by one unit only in vertical layout.
            _variableComboBox.DropDownOffset = Vertical ? -1 : 0;
            _variableComboBox.SelectedIndexChanged += OnVariableChanged;

            _adaptiveViewComboBox = new DropDown();
            _adaptiveViewComboBox.IsEditable = false;
            _adaptiveViewComboBox.MinWidth = 141d;
            _adaptiveViewComboBox.AutoSizeDropDown = true;
            _adaptiveViewComboBox.HighlightOnHover = true;
            _adaptiveViewComboBox.DropDownOffset = 0;
            _adaptiveViewComboBox.SelectedIndexChanged += OnAdaptiveViewChanged;

            _expressionButton = new IconButton();
            _expressionButton.Width = 22d;
            _expressionButton.MinWidth = 22d;
            _expressionButton.Margin = new Thickness(2d, 0d, 0d, 0d);
            _expressionButton.Click += OnExpressionButtonClick;

            _textBox = new TextBox();
            // The text box and the expression button together match the 141-unit minimum of the
            // other editors: 141 minus 22 leaves 119 for the text box.
            _textBox.MinWidth = 141d - _expressionButton.Width;
            // Only vertical layouts allow multi-line text entry.
            _textBox.Multiline = Vertical;
            _textBox.ScrollBars = ScrollBarVisibility.Auto;
            _textBox.TextChanged += OnTextChanged;

            // A focusable label captures key combinations. Clicking focuses it, focus changes swap
            // its style, and key events rewrite both its text and Value.
            _keyComboLabel = new Label("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            _keyComboLabel.MinWidth = 141d;
            _keyComboLabel.BorderStyle = Quaratia.Platform.BorderStyle.FixedSingle;
            _keyComboLabel.ToolTip = Localizer.Translate(StringTable.Get(89442));
            _keyComboLabel.Click += OnKeyComboClick;
            _keyComboLabel.KeyDown += OnKeyComboKeyDown;
            _keyComboLabel.KeyUp += OnKeyComboKeyUp;
            _keyComboLabel.GotFocus += OnKeyComboGotFocus;
            _keyComboLabel.LostFocus += OnKeyComboLostFocus;

            _textPanel = new DockPanel();
            // In vertical layout the text box and expression button are docked top to bottom; in
            // horizontal layout they are docked side by side.
            _textPanel.SetFillDirections(new Orientation[] { Vertical ? Orientation.Vertical : Orientation.Horizontal });
            _textPanel.SetSizeDirections(new Orientation[] { Orientation.Horizontal, Orientation.Vertical });
            _textPanel.AddChildren(new Control[] { _textBox, _expressionButton });

            _widgetPanel = new DockPanel();
            _widgetPanel.SetFillDirections(new Orientation[] { Vertical ? Orientation.Vertical : Orientation.Horizontal });
            _widgetPanel.SetSizeDirections(new Orientation[] { Orientation.Horizontal, Orientation.Vertical });
            _widgetPanel.AddChildren(new Control[] { _widgetTextBox, _widgetPickerButton });

            // No value editor is visible until SetValue or an operation selection shows the one
            // that applies.
            HideEditors();

            // In labelled vertical mode the operation drop-down already lives in _operationRow.
            // The return statement stops the editors from being added a second time in the flat
            // layout below.
            if (_valueRow != null)
            {
                _valueRow.AddChildren(new Control[] { _widgetPanel, _keyComboLabel, _textPanel, _optionComboBox, _panelDiagramComboBox, _booleanComboBox, _booleanRadioGroup, _richTextButton, _variableComboBox, _adaptiveViewComboBox });
                AddChild(_valueRow, true);
                return;
            }

            // In flat mode the operation drop-down comes first, followed by every value editor.
            // OnResize relies on this when it excludes the drop-down from stretching.
            AddChildren(new Control[] { _operationComboBox, _widgetPanel, _keyComboLabel, _textPanel, _optionComboBox, _panelDiagramComboBox, _booleanComboBox, _booleanRadioGroup, _richTextButton, _variableComboBox, _adaptiveViewComboBox });
        }

        public event EventHandler VariablesChanged
        {
            add { _variablesChanged.Add(value, true); }
            remove { _variablesChanged.Remove(value); }
        }

        public event EventHandler ValueChanged
        {
            add { _valueChanged.Add(value, true); }
            remove { _valueChanged.Remove(value); }
        }

        protected void OnVariablesChanged(EventArgs e)
        {
            _variablesChanged.Raise(this, e);
        }

        /// <summary>
        /// While true, OnValueChanged only records a pending change. Clearing it raises a single
        /// ValueChanged if anything was recorded. For example, three edits made while suspended
        /// produce one event when the flag returns to false. Setting the same value twice does
        /// nothing.
        /// </summary>
        public bool SuspendValueChanged
        {
            get { return _suspendValueChanged; }
            set
            {
                if (_suspendValueChanged == value)
                {
                    return;
                }
                _suspendValueChanged = value;
                if (_suspendValueChanged)
                {
                    return;
                }
                if (_valueChangePending)
                {
                    // The event is raised before the pending flag is cleared.
                    OnValueChanged(EventArgs.Empty);
                    _valueChangePending = false;
                }
            }
        }

        /// <summary>
        /// Wraps the suspend flag for a using block. The setter and the current flag value are
        /// handed to ScopedValue.Apply. OnOperationSelected uses it so that its several changes to
        /// Value surface as one notification.
        /// </summary>
        public IDisposable SuspendValueChangedScope()
        {
            return ScopedValue.Apply(new Setter<bool>(SetSuspendValueChanged), SuspendValueChanged);
        }

        /// <summary>
        /// The argument e is not forwarded: the event is always raised with EventArgs.Empty.
        /// </summary>
        protected void OnValueChanged(EventArgs e)
        {
            if (SuspendValueChanged)
            {
                _valueChangePending = true;
                return;
            }
            _valueChanged.Raise(this, EventArgs.Empty);
        }

        public RepeaterScopeProvider DataProvider
        {
            get { return _dataProvider; }
            set { _dataProvider = value; }
        }

        /// <summary>
        /// An explicitly set scope always wins. Otherwise the provider is called on every read, and
        /// its result is not cached. If neither is present, the result is null.
        /// </summary>
        public RepeaterScope Data
        {
            get
            {
                var data = _data;
                if (data != null)
                {
                    return data;
                }
                var provider = DataProvider;
                if (provider != null)
                {
                    return provider.Invoke();
                }
                return null;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// Read from the current WidgetPicker, so it is null until a picker is assigned.
        /// </summary>
        public IDiagramItem ContextObject
        {
            get
            {
                var picker = WidgetPicker;
                if (picker != null)
                {
                    return picker.ContextObject;
                }
                return null;
            }
        }

        public Widget ContextWidget
        {
            get { return ContextObject as Widget; }
        }

        public DiagramElement TargetObject
        {
            get { return _targetObject; }
            set { _targetObject = value; }
        }

        public Widget TargetWidget
        {
            get { return TargetObject as Widget; }
        }

        /// <summary>
        /// Write-only. In labelled mode the whole row, label included, is hidden; otherwise only
        /// the drop-down is.
        /// </summary>
        public bool OperationHidden
        {
            set
            {
                var visible = !value;
                if (_operationRow == null)
                {
                    _operationComboBox.Visible = visible;
                }
                else
                {
                    _operationRow.Visible = visible;
                }
            }
        }

        /// <summary>
        /// Draws into the 10-by-10 area at offset 5,5 of the widget picker button, using the
        /// graphics object obtained from the paint arguments.
        /// </summary>
        private void OnWidgetPickerButtonPaint(object sender, PaintEventArgs e)
        {
            var graphics = e.OqSN();
            global::hOX.TOf.Current.DqaJ(graphics, new global::DrxM.prxs(5d, 5d, 10d, 10d), false);
        }

        public WidgetPicker WidgetPicker
        {
            get { return _widgetPicker; }
            set { _widgetPicker = value; }
        }

        /// <summary>
        /// Copies the given sequence, so later changes to the caller's collection have no effect.
        /// The operation list is then rebuilt and the current Operation is reselected.
        /// </summary>
        public IEnumerable<ReadValueOperation> AvailableOperations
        {
            get { return _operations; }
            set
            {
                _operations = new List<ReadValueOperation>(value);
                RefreshOperations();
            }
        }

        /// <summary>
        /// Assigned only inside this class, by SetValue and OnOperationSelected.
        /// </summary>
        public ReadValueOperation Operation
        {
            get { return _operation; }
            private set { _operation = value; }
        }

        public object Value
        {
            get { return _value; }
            private set { _value = value; }
        }

        /// <summary>
        /// Before switching clients, detaches the document handlers from the old client, then
        /// attaches them to the new one. Assigning null only detaches.
        /// </summary>
        public ClientApplication Client
        {
            get
            {
                return _client;
            }
            set
            {
                if (_client != null)
                {
                    Client.Documents.DocumentOpened -= OnDocumentOpened;
                    Client.Documents.DocumentClosing -= OnDocumentClosing;
                }
                _client = value;
                if (_client != null)
                {
                    Client.Documents.DocumentOpened += OnDocumentOpened;
                    Client.Documents.DocumentClosing += OnDocumentClosing;
                }
            }
        }

        /// <summary>
        /// Subscribes to adaptive view changes of each document as it opens, so the adaptive view
        /// list can follow edits to it.
        /// </summary>
        private void OnDocumentOpened(object sender, EventArgs e)
        {
            if (Client.Document != null)
            {
                Client.Document.AdaptiveViewsChanged += OnAdaptiveViewsChanged;
            }
        }

        /// <summary>
        /// Undoes the subscription made in OnDocumentOpened before the document goes away.
        /// </summary>
        private void OnDocumentClosing(object sender, EventArgs e)
        {
            if (Client.Document != null)
            {
                Client.Document.AdaptiveViewsChanged -= OnAdaptiveViewsChanged;
            }
        }

        private void OnAdaptiveViewsChanged(object sender, EventArgs e)
        {
            RefreshAdaptiveViews();
        }

        /// <summary>
        /// Assigning a host rebuilds both the adaptive view and the variable drop-downs.
        /// RefreshVariables reads _host.Root, so the host must not be null.
        /// </summary>
        public DocumentNode Host
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
                RefreshAdaptiveViews();
                RefreshVariables();
            }
        }

        /// <summary>
        /// Only horizontal layouts adjust widths. Every child except the operation drop-down and
        /// the picker button is sized to fill what the drop-down leaves. For example, a width of
        /// 500, a drop-down width of 150 and a spacing of 18 give 500 − 150 − 36 = 314.
        /// </summary>
        protected override void OnResize(ResizeEventArgs e)
        {
            base.OnResize(e);
            if (Vertical)
            {
                return;
            }
            foreach (var child in Children)
            {
                if (ReferenceEquals(child, _operationComboBox) || ReferenceEquals(child, _widgetPickerButton))
                {
                    continue;
                }
                child.Width = Width - _operationComboBox.Width - 2d * Spacing;
                if (ReferenceEquals(child, _widgetTextBox))
                {
                    child.Width = child.Width - (Spacing + _widgetPickerButton.Width);
                    _widgetPickerButton.X = _widgetTextBox.Right + Spacing;
                }
            }
        }

        /// <summary>
        /// Copies the list, then refills the drop-down with each option's Text. The handler is
        /// detached while the items are replaced, so refilling cannot run OnOptionChanged, which
        /// indexes into _options.
        /// </summary>
        public IEnumerable<OptionProperty> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = new List<OptionProperty>(value);
                _optionComboBox.SelectedIndexChanged -= OnOptionChanged;
                _optionComboBox.SetItems(_options.Select(option => option.Text));
                _optionComboBox.SelectedIndexChanged += OnOptionChanged;
            }
        }

        /// <summary>
        /// Copies the literals and lists them by their ToString text. That text is the key SetValue
        /// and OnPanelDiagramSelected use to find a literal again.
        /// </summary>
        public IEnumerable<DynamicPanelDiagramLiteral> PanelDiagrams
        {
            get
            {
                return _panelDiagrams;
            }
            set
            {
                _panelDiagrams = new List<DynamicPanelDiagramLiteral>(value);
                _panelDiagramComboBox.SetItems(_panelDiagrams.Select(literal => literal.ToString()));
            }
        }

        /// <summary>
        /// Lists the global variables of the host's root in enumeration order and records index↔Id
        /// in both maps. One extra localized item is then appended, with no map entry. With
        /// variables A and B, the items are A, B and the extra item; indices 0 and 1 are mapped,
        /// and choosing index 2 opens the variables dialog in OnVariableChanged.
        /// </summary>
        private void RefreshVariables()
        {
            _variableIndexById.Clear();
            _variableIdByIndex.Clear();
            var names = new List<string>();
            int index = 0;
            foreach (var variable in _host.Root.GlobalVariableSet.GetVariables())
            {
                names.Add(variable.Name);
                _variableIndexById[variable.Id] = index;
                _variableIdByIndex[index] = variable.Id;
                index = index + 1;
            }
            names.Add(Localizer.Translate(StringTable.Get(89548)));
            // The handler is detached so that replacing the items does not look like a user
            // choice.
            _variableComboBox.SelectedIndexChanged -= OnVariableChanged;
            _variableComboBox.SetItems(names);
            _variableComboBox.SelectedIndexChanged += OnVariableChanged;
        }

        /// <summary>
        /// Rebuilds the list, then reselects the variable whose Id is in Value. If Value is not a
        /// Guid, or that Id no longer exists, the drop-down is set to its no-selection index.
        /// </summary>
        public void RefreshVariableSelection()
        {
            RefreshVariables();
            int index;
            if (Value is Guid && _variableIndexById.ContainsKey((Guid)Value))
            {
                index = _variableIndexById[(Guid)Value];
            }
            else
            {
                index = _variableComboBox.NoSelectionIndex;
            }
            _variableComboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Index 0 is always the default entry, mapped to AdaptiveView.JYNA. Without a view set,
        /// its text is AdaptiveView.DYN6 and no other entries exist. With one, index 0 shows the
        /// default view's display name, followed by one entry per view. With views X and Y, the
        /// items are the default, X and Y, mapped to JYNA, X.Id and Y.Id.
        /// </summary>
        private void RefreshAdaptiveViews()
        {
            _adaptiveViewIdByIndex.Clear();
            var names = new List<string>();
            _adaptiveViewIdByIndex[0] = AdaptiveView.JYNA;
            var viewSet = AdaptiveViewQueries.AdaptiveViewSet(_host);
            if (viewSet == null)
            {
                names.Add(AdaptiveView.DYN6);
            }
            else
            {
                names.Add(viewSet.DefaultAdaptiveView.DisplayName);
                int index = 1;
                foreach (var view in AdaptiveViewQueries.AdaptiveViews(_host))
                {
                    names.Add(view.Name);
                    _adaptiveViewIdByIndex[index++] = view.Id;
                }
            }
            _adaptiveViewComboBox.SelectedIndexChanged -= OnAdaptiveViewChanged;
            _adaptiveViewComboBox.SetItems(names);
            _adaptiveViewComboBox.SelectedIndexChanged += OnAdaptiveViewChanged;
        }

        /// <summary>
        /// Labels come from GetOperationLabel, so they depend on the host type. The current
        /// Operation is reselected only if it is still offered; otherwise the selection stays as
        /// SetItems left it.
        /// </summary>
        private void RefreshOperations()
        {
            _operationComboBox.SetItems(_operations.Select(GetOperationLabel));
            int index = _operations.IndexOf(Operation);
            if (index >= 0)
            {
                _operationComboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Relabels the text-literal entry in place, if it is offered. The drop-down's items are
        /// cast to Label to change their text, and the drop-down is then invalidated so the new
        /// label is repainted.
        /// </summary>
        public void RenameTextLiteralItem()
        {
            int index = _operations.IndexOf(ReadValueOperation.TextLiteral);
            if (index >= 0)
            {
                ((Label)_operationComboBox.Items.ElementAt(index)).Text = Localizer.Translate(StringTable.Get(79990));
                _operationComboBox.Invalidate(false);
            }
        }

        /// <summary>
        /// Hides every value editor but leaves the operation drop-down, its row and the labels
        /// untouched.
        /// </summary>
        private void HideEditors()
        {
            _variableComboBox.Visible = false;
            _keyComboLabel.Visible = false;
            _textPanel.Visible = false;
            _optionComboBox.Visible = false;
            _booleanComboBox.Visible = false;
            _booleanRadioGroup.Visible = false;
            _richTextButton.Visible = false;
            _panelDiagramComboBox.Visible = false;
            _widgetPanel.Visible = false;
            _adaptiveViewComboBox.Visible = false;
        }

        /// <summary>
        /// For TextLiteral the argument must be a string or a RichTextValue, whose plain Text is
        /// used; any other type fails the cast. The text goes to the text box, whose TextChanged
        /// handler updates Value. For RichTextLiteral the argument becomes Value directly. For any
        /// other operation nothing is stored, but ValueChanged is still raised.
        /// </summary>
        public void SetText(object text)
        {
            var operation = Operation;
            if (operation == ReadValueOperation.TextLiteral)
            {
                var plainText = text as string;
                if (!(text is string))
                {
                    plainText = ((RichTextValue)text).Text;
                }
                _textBox.Text = plainText;
            }
            else if (operation == ReadValueOperation.RichTextLiteral)
            {
                Value = text;
            }
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Shows only the editor for the given operation, stores Value where the case does so
        /// directly, assigns Operation last, and raises one ValueChanged. Inside the switch,
        /// Operation still holds the previous value. An operation missing from _operations sets the
        /// drop-down index to -1.
        /// </summary>
        public void SetValue(ReadValueOperation operation, object value)
        {
            HideEditors();
            _operationComboBox.SelectedIndex = _operations.IndexOf(operation);
            switch (operation)
            {
                case ReadValueOperation.None:
                    Value = null;
                    break;
                case ReadValueOperation.ValueOfVariable:
                case ReadValueOperation.LengthOfVariable:
                    _variableComboBox.Visible = true;
                    // A non-empty Guid selects the variable whose name matches its Id in the
                    // host's global set; anything else selects the first entry. Value is not
                    // assigned here, so it is left to OnVariableChanged.
                    if (value is Guid && (Guid)value != Guid.Empty)
                    {
                        _variableComboBox.SelectText(_host.Root.GlobalVariableSet.Find((Guid)value).Name);
                    }
                    else
                    {
                        _variableComboBox.SelectedIndex = 0;
                    }
                    break;
                case ReadValueOperation.WidgetText:
                case ReadValueOperation.SelectedOption:
                case ReadValueOperation.CheckState:
                case ReadValueOperation.ErrorState:
                case ReadValueOperation.LengthOfObject:
                case ReadValueOperation.PanelState:
                case ReadValueOperation.WidgetVisibility:
                case ReadValueOperation.Widget:
                case ReadValueOperation.CheckDisabled:
                {
                    _widgetPanel.Visible = true;
                    // The value must be a WidgetPath or null; any other type fails the cast.
                    var path = (WidgetPath)value;
                    // Falls back to the picker's default path when no path is given, or when
                    // q0JQ() is true and the picker rejects the path for this operation. If there
                    // is no default either, the editor is cleared and Value becomes null.
                    if (path == null || (path.q0JQ() && !WidgetPicker.IsValid(operation, path)))
                    {
                        path = GetDefaultPath(operation);
                    }
                    if (path != null)
                    {
                        SetWidgetPath(path);
                    }
                    else
                    {
                        _widgetTextBox.Text = "";
                        Value = null;
                    }
                    break;
                }
                case ReadValueOperation.BooleanLiteral:
                    // The radio group is used only for values loaded as error-state strings in
                    // vertical layout. The stored string picks its button through
                    // _radioButtonValues and is kept unchanged as Value.
                    if (_isErrorStateValue && Vertical && value is string)
                    {
                        _booleanRadioGroup.Select(EnumerableUtil.KeyForValue(_radioButtonValues, (string)value));
                        Value = value;
                        _booleanRadioGroup.Visible = true;
                        break;
                    }
                    // With toggle allowed, a string is localized and selected as is. Otherwise
                    // only a bool false selects the false entry, and anything else, including null
                    // or a string, selects true.
                    if (AllowToggle && value is string)
                    {
                        _booleanComboBox.SelectText(IxConstants.Localize((string)value));
                    }
                    else
                    {
                        _booleanComboBox.SelectText(value is bool && !(bool)value ? IxConstants.LOCAL_FALSE_VALUE : IxConstants.LOCAL_TRUE_VALUE);
                    }
                    // Value is re-derived from the drop-down's selected text, so it always holds
                    // the unlocalized string form. For example, a bool false becomes
                    // Unlocalize(LOCAL_FALSE_VALUE).
                    Value = IxConstants.Unlocalize(_booleanComboBox.SelectedText);
                    _booleanComboBox.Visible = true;
                    break;
                case ReadValueOperation.OptionLiteral:
                {
                    _optionComboBox.Visible = true;
                    var option = value as OptionProperty;
                    // An option that is not in the current list is replaced by the first listed
                    // option. A null option selects an empty text when the list is empty, and the
                    // first entry otherwise. Value is not assigned here; it follows from
                    // OnOptionChanged.
                    if (option != null && !_options.Contains(option) && _options.Any())
                    {
                        option = _options[0];
                    }
                    if (option != null)
                    {
                        _optionComboBox.SelectText(option.Text);
                    }
                    else if (EnumerableUtil.IsEmpty(_optionComboBox.ItemTexts))
                    {
                        _optionComboBox.SelectText("");
                    }
                    else
                    {
                        _optionComboBox.SelectedIndex = 0;
                    }
                    break;
                }
                case ReadValueOperation.TextLiteral:
                    _textPanel.Visible = true;
                    // The value must be a string or null, and null shows as empty text. Value
                    // follows through the text box's TextChanged handler.
                    _textBox.Text = (string)value ?? "";
                    break;
                case ReadValueOperation.RichTextLiteral:
                    _richTextButton.Visible = true;
                    // A missing rich-text value becomes an empty RichTextValue with no style, so
                    // the rich-text editor always receives one.
                    Value = value ?? RichTextValue.Create("", null);
                    break;
                case ReadValueOperation.PanelDiagramLiteral:
                {
                    _panelDiagramComboBox.Visible = true;
                    DynamicPanelState state = null;
                    if (value != null)
                    {
                        // The value must be a Pair of widget path and state Guid. The path
                        // resolves to a DynamicPanel through j0JW, and the Guid names one of its
                        // states.
                        var target = (Pair<WidgetPath, Guid>)value;
                        var panel = (DynamicPanel)target.First.j0JW(null);
                        if (panel != null)
                        {
                            state = panel.FindState(target.Second);
                        }
                    }
                    if (state != null)
                    {
                        foreach (var literal in _panelDiagrams)
                        {
                            var literalTarget = (Pair<WidgetPath, Guid>)literal.LiteralValue;
                            var valueTarget = (Pair<WidgetPath, Guid>)value;
                            // Only when the state exists is a listed literal matched. Paths are
                            // compared with the comparer from WidgetPath.s0Jq(), and state Guids
                            // must be equal. The first match becomes Value and the selected text.
                            if (WidgetPath.s0Jq().Equals(literalTarget.First, valueTarget.First) && literalTarget.Second == valueTarget.Second)
                            {
                                _panelDiagramComboBox.SelectText(literal.ToString());
                                Value = literal;
                                break;
                            }
                        }
                    }
                    else if (EnumerableUtil.IsEmpty(_panelDiagramComboBox.ItemTexts))
                    {
                        _panelDiagramComboBox.SelectedIndex = -1;
                    }
                    else
                    {
                        _panelDiagramComboBox.SelectedIndex = 0;
                    }
                    break;
                }
                case ReadValueOperation.DragCursor:
                    // Needs no editor. An empty string keeps Value non-null, so ToExpression still
                    // builds the call.
                    Value = "";
                    break;
                case ReadValueOperation.WidgetRectangle:
                    // Unlike the other widget operations, no default path is substituted here. A
                    // null value clears the editor and Value.
                    _widgetPanel.Visible = true;
                    if (value != null)
                    {
                        SetWidgetPath((WidgetPath)value);
                    }
                    else
                    {
                        _widgetTextBox.Text = "";
                        Value = null;
                    }
                    break;
                case ReadValueOperation.FocusedWidgetText:
                    Value = "";
                    break;
                case ReadValueOperation.KeyPressCombo:
                    _keyComboLabel.Visible = true;
                    Value = value;
                    // The label shows only the key part of the stored Pair, formatted by
                    // FormatKeys; a null value shows empty text.
                    _keyComboLabel.Text = value != null ? FormatKeys(((Pair<AxKeys, char>)value).First) : "";
                    break;
                case ReadValueOperation.AdaptiveViewList:
                {
                    _adaptiveViewComboBox.Visible = true;
                    Value = value;
                    // The value is read as a nullable Guid. Null, or anything that is not a Guid,
                    // maps to AdaptiveView.JYNA and so to index 0, the default entry.
                    var viewId = value as Guid?;
                    _adaptiveViewComboBox.SelectedIndex = _adaptiveViewIdByIndex.GetKeyFromValue(viewId ?? AdaptiveView.JYNA);
                    break;
                }
            }
            Operation = operation;
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Joins the modifier names in a fixed order: Control or Command first, then Shift, then
        /// Alt. The separator string goes only between pieces. The key's enum description is added
        /// last, unless the key is itself a Ctrl, Alt or Shift key, System or None. For
        /// Ctrl+Shift+A this yields the control text, the separator, the shift text, the separator
        /// and A's description, all behind the leading prefix string.
        /// </summary>
        private static string FormatKeys(AxKeys keys)
        {
            var text = "";
            if (KeyUtil.HasControl(keys) || KeyUtil.HasCommand(keys))
            {
                text = text + StringTable.Get(89572);
            }
            if (KeyUtil.HasShift(keys))
            {
                text = text + (string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964)) + StringTable.Get(89584);
            }
            if (KeyUtil.HasAlt(keys))
            {
                text = text + (string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964)) + StringTable.Get(89594);
            }
            var key = KeyUtil.GetKeyCode(keys);
            if (key != AxKeys.LeftCtrl && key != AxKeys.RightCtrl && key != AxKeys.LeftAlt && key != AxKeys.RightAlt
                && key != AxKeys.LeftShift && key != AxKeys.RightShift && key != AxKeys.System && key != AxKeys.None)
            {
                text = text + (string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964)) + EnumUtil.Description(key);
            }
            // The prefix is added even when no piece was produced, so a bare None shows only the
            // prefix.
            return StringTable.Get(89608) + text;
        }

        /// <summary>
        /// Builds the same text as FormatKeys, but from the live key event, and uses the event's
        /// KeyText as the key name. The whole KeyData is stored, while the typed character is
        /// stored only for a non-modifier key; otherwise it stays '\0'. The event is marked handled
        /// so the keystroke goes no further.
        /// </summary>
        private void OnKeyComboKeyDown(object sender, KeyEventArgs e)
        {
            var text = "";
            var keys = new Pair<AxKeys, char>(e.KeyData, '\0');
            if (e.Control || KeyUtil.HasCommand(e.Modifiers))
            {
                text = string.Concat(text, StringTable.Get(89572));
            }
            if (e.Shift)
            {
                text = string.Concat(text, string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964), StringTable.Get(89584));
            }
            if (e.Alt)
            {
                text = string.Concat(text, string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964), StringTable.Get(89594));
            }
            var key = e.KeyCode;
            if (key != AxKeys.LeftCtrl && key != AxKeys.RightCtrl && key != AxKeys.LeftAlt && key != AxKeys.RightAlt
                && key != AxKeys.LeftShift && key != AxKeys.RightShift && key != AxKeys.System && key != AxKeys.None)
            {
                text = string.Concat(text, string.IsNullOrEmpty(text) ? "" : StringTable.Get(80964), e.KeyText);
                keys.Second = e.KeyChar;
            }
            Value = keys;
            _keyComboLabel.Text = string.Concat(StringTable.Get(89608), text);
            e.Handled = true;
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Releasing a key re-runs the key-down logic only when the released event carries a
        /// modifier that the stored combination lacked. This captures modifiers whose key-down did
        /// not register them.
        /// </summary>
        private void OnKeyComboKeyUp(object sender, KeyEventArgs e)
        {
            var previousKeys = AxKeys.None;
            if (Value is Pair<AxKeys, char>)
            {
                var keys = (Pair<AxKeys, char>)Value;
                previousKeys = keys.First;
            }
            if (IsModifierAdded(previousKeys, e.KeyData))
            {
                OnKeyComboKeyDown(sender, e);
            }
        }

        private void OnKeyComboClick(object sender, MouseEventArgs e)
        {
            _keyComboLabel.Focus();
        }

        /// <summary>
        /// The focused and unfocused style names tell the user when the label is capturing keys.
        /// </summary>
        private void OnKeyComboGotFocus(object sender, EventArgs e)
        {
            _keyComboLabel.SetStyleName(StringTable.Get(30244));
        }

        private void OnKeyComboLostFocus(object sender, EventArgs e)
        {
            _keyComboLabel.SetStyleName(StringTable.Get(29872));
        }

        /// <summary>
        /// Returns true only when a modifier group absent from previous is present in current:
        /// Control or Command, then Shift, then Alt. A modifier being released never counts. For
        /// example, previous Shift and current Shift+Alt gives true, while previous Shift+Alt and
        /// current Shift gives false.
        /// </summary>
        private bool IsModifierAdded(AxKeys previous, AxKeys current)
        {
            if (!KeyUtil.HasControl(previous) && !KeyUtil.HasCommand(previous))
            {
                if (KeyUtil.HasControl(current) || KeyUtil.HasCommand(current))
                {
                    return true;
                }
            }
            if (!KeyUtil.HasShift(previous) && KeyUtil.HasShift(current))
            {
                return true;
            }
            if (KeyUtil.HasAlt(previous))
            {
                return false;
            }
            return KeyUtil.HasAlt(current);
        }

        /// <summary>
        /// Asks the WidgetPicker, so a picker must be assigned before any widget operation takes
        /// its default.
        /// </summary>
        private WidgetPath GetDefaultPath(ReadValueOperation operation)
        {
            return WidgetPicker.GetDefaultPath(operation);
        }

        /// <summary>
        /// The text box shows a localized text when q0JQ() or M0JE() is true, and the path's own
        /// C0Jv() text otherwise. Value stores path.Copy(path.Vmsi()), not the path passed in.
        /// ValueChanged is raised in every case, including for a null path.
        /// </summary>
        private void SetWidgetPath(WidgetPath path)
        {
            if (path != null)
            {
                string text;
                if (path.q0JQ())
                {
                    text = Localizer.Translate(StringTable.Get(79884));
                }
                else if (path.M0JE())
                {
                    text = Localizer.Translate(StringTable.Get(79896));
                }
                else
                {
                    text = path.C0Jv();
                }
                _widgetTextBox.Text = text;
                Value = path.Copy(path.Vmsi());
            }
            else
            {
                _widgetTextBox.Text = "";
                Value = null;
            }
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Shown in upper case, with null passed through. Nothing happens when the picker has no
        /// labels.
        /// </summary>
        private void SetValueLabel(string text)
        {
            if (_valueLabel != null)
            {
                _valueLabel.Text = text == null ? null : text.ToUpper();
            }
        }

        private void SetOperationLabel(string text)
        {
            if (_operationLabel != null)
            {
                _operationLabel.Text = text == null ? null : text.ToUpper();
            }
        }

        /// <summary>
        /// The whole switch runs inside a suspension scope, so its several changes to Value end in
        /// the single notification at its end. Choosing the operation already active changes
        /// nothing. No selection counts as None.
        /// </summary>
        private void OnOperationSelected(object sender, EventArgs e)
        {
            using (SuspendValueChangedScope())
            {
                var operation = ReadValueOperation.None;
                if (_operationComboBox.SelectedIndex >= 0)
                {
                    operation = _operations[_operationComboBox.SelectedIndex];
                }
                if (operation == Operation)
                {
                    return;
                }

                Operation = operation;
                // The old value is kept so that switching between plain and rich text can carry
                // the text across.
                var previousValue = Value;
                // Each case starts from a null Value and assigns its own default.
                Value = null;
                if (_valueLabel != null)
                {
                    _valueLabel.Visible = true;
                }
                SetOperationLabel(Localizer.Translate(StringTable.Get(89294)));

                switch (operation)
                {
                    case ReadValueOperation.None:
                        // None empties and disables the text box and expression button and hides
                        // the text panel.
                        _textBox.Text = "";
                        _textBox.Enabled = false;
                        _expressionButton.Enabled = false;
                        _textPanel.Visible = false;
                        SetValueLabel(Localizer.Translate(StringTable.Get(89310)));
                        break;
                    case ReadValueOperation.ValueOfVariable:
                    case ReadValueOperation.LengthOfVariable:
                        HideEditors();
                        _variableComboBox.Visible = true;
                        // Selects the first variable, and takes the Id at index 0 as Value so that
                        // it agrees with the selection.
                        _variableComboBox.SelectedIndex = 0;
                        Value = _variableIdByIndex[0];
                        SetValueLabel(Localizer.Translate(StringTable.Get(89616)));
                        break;
                    case ReadValueOperation.WidgetText:
                    case ReadValueOperation.SelectedOption:
                    case ReadValueOperation.CheckState:
                    case ReadValueOperation.ErrorState:
                    case ReadValueOperation.LengthOfObject:
                    case ReadValueOperation.PanelState:
                    case ReadValueOperation.WidgetVisibility:
                    case ReadValueOperation.WidgetRectangle:
                    case ReadValueOperation.Widget:
                    case ReadValueOperation.CheckDisabled:
                        HideEditors();
                        _widgetPanel.Visible = true;
                        // Starts from the picker's default path for the chosen operation;
                        // SetWidgetPath fills both the text box and Value.
                        SetWidgetPath(GetDefaultPath(_operations[_operationComboBox.SelectedIndex]));
                        SetValueLabel(Localizer.Translate(StringTable.Get(79646)));
                        break;
                    case ReadValueOperation.BooleanLiteral:
                        HideEditors();
                        // Defaults to true. The stored string matches the true radio button, and
                        // drop-down index 0 is the localized true entry in both AllowToggle item
                        // lists.
                        Value = StringTable.Get(1678);
                        if (_isErrorStateValue && Vertical)
                        {
                            _booleanRadioGroup.Select(_trueRadioButton);
                            _booleanRadioGroup.Visible = true;
                        }
                        else
                        {
                            _booleanComboBox.SelectedIndex = 0;
                            _booleanComboBox.Visible = true;
                        }
                        SetOperationLabel(Localizer.Translate(StringTable.Get(89636)));
                        SetValueLabel(Localizer.Translate(StringTable.Get(89646)));
                        break;
                    case ReadValueOperation.OptionLiteral:
                        HideEditors();
                        // With no options listed, Value is an empty string, which ToExpression
                        // turns into an empty string literal; otherwise the first option is used.
                        if (EnumerableUtil.IsEmpty(_optionComboBox.ItemTexts))
                        {
                            _optionComboBox.SelectText("");
                            Value = "";
                        }
                        else
                        {
                            _optionComboBox.SelectedIndex = 0;
                            Value = _options[0];
                        }
                        _optionComboBox.Visible = true;
                        SetValueLabel(Localizer.Translate(StringTable.Get(89654)));
                        break;
                    case ReadValueOperation.TextLiteral:
                    {
                        HideEditors();
                        _textPanel.Visible = true;
                        _textBox.Enabled = true;
                        _expressionButton.Enabled = true;
                        // The plain text of a previous rich-text value is kept: switching from
                        // rich text "Hello" leaves "Hello" in the box. Any other previous value
                        // starts empty.
                        var text = previousValue is RichTextValue ? ((RichTextValue)previousValue).Text : "";
                        Value = text;
                        _textBox.Text = text;
                        SetValueLabel(Localizer.Translate(StringTable.Get(89310)));
                        break;
                    }
                    case ReadValueOperation.RichTextLiteral:
                    {
                        HideEditors();
                        // Reuses the target text object's formatted text when its plain text is
                        // unchanged, so styling survives the switch. Otherwise a new value is
                        // created from the plain text, with the target's text style or no style.
                        var plainText = previousValue as string ?? "";
                        var textObject = TargetObject as TextRectObject;
                        if (textObject != null && textObject.Text == plainText)
                        {
                            Value = textObject.AttributedString.ToRichTextValue();
                        }
                        else
                        {
                            Value = RichTextValue.Create(plainText, textObject == null ? null : textObject.TextStyle);
                        }
                        _richTextButton.Visible = true;
                        SetValueLabel(Localizer.Translate(StringTable.Get(89310)));
                        break;
                    }
                    case ReadValueOperation.DragCursor:
                    case ReadValueOperation.FocusedWidgetText:
                    case ReadValueOperation.KeyPressed:
                        HideEditors();
                        Value = "";
                        // These operations take no value, so the value label is hidden as well.
                        if (_valueLabel != null)
                        {
                            _valueLabel.Visible = false;
                        }
                        break;
                    case ReadValueOperation.AdaptiveView:
                        HideEditors();
                        Value = "";
                        break;
                }
                // While the scope is active this is only recorded as pending; the event is raised
                // once the scope restores the suspend flag.
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// When options are being edited, the current choice is kept where possible. Value's
        /// position in the new list is used first, then the previous index if it is still in range,
        /// then 0. For example, a previous index of 3 with a two-item list, and Value not in it,
        /// selects 0. The drop-down is hidden during the update and then shown again.
        /// </summary>
        internal void UpdateOptions(List<OptionProperty> options)
        {
            if (Operation == ReadValueOperation.OptionLiteral)
            {
                int previousIndex = _optionComboBox.SelectedIndex;
                Options = options;
                _optionComboBox.Visible = false;
                if (!EnumerableUtil.IsEmpty(_optionComboBox.ItemTexts))
                {
                    // Compares by Equals through IndexOf, so an equal OptionProperty in the new
                    // list counts as the same option.
                    int index = EnumerableUtil.IndexOf<object>(options, Value);
                    int selectedIndex;
                    if (index < 0)
                    {
                        if (previousIndex < options.Count && previousIndex >= 0)
                        {
                            selectedIndex = previousIndex;
                        }
                        else
                        {
                            selectedIndex = 0;
                        }
                    }
                    else
                    {
                        selectedIndex = index;
                    }
                    _optionComboBox.SelectedIndex = selectedIndex;
                }
                else
                {
                    _optionComboBox.SelectText("");
                }
                _optionComboBox.Visible = true;
                return;
            }
            // For any other operation only the list is replaced, and nothing is selected.
            Options = options;
        }

        /// <summary>
        /// A mapped index stores that variable's Id. The no-selection index stores Guid.Empty,
        /// which ToExpression treats as no value. Any other index is the trailing extra item, which
        /// opens the variables dialog modally.
        /// </summary>
        private void OnVariableChanged(object sender, EventArgs e)
        {
            var index = _variableComboBox.SelectedIndex;
            if (_variableIdByIndex.ContainsKey(index))
            {
                Value = _variableIdByIndex[index];
                OnValueChanged(EventArgs.Empty);
                return;
            }
            if (index == _variableComboBox.NoSelectionIndex)
            {
                Value = Guid.Empty;
                OnValueChanged(EventArgs.Empty);
                return;
            }

            // Value must already hold a Guid here, because the previous variable is restored by
            // its Id after the dialog closes.
            var previousId = (Guid)Value;
            _variableComboBox.CloseDropDown();
            var dialog = new VariablesDialog(Client, Client.Document.GlobalVariableSet);
            dialog.ShowDialog();
            // The variable list is rebuilt first, because the dialog may have added, removed or
            // reordered variables.
            RefreshVariables();
            var newIndex = dialog.SelectedIndex;
            // Prefers the dialog's selection when it maps to a variable, and otherwise the
            // previous variable's new index. Setting the index runs this handler again, which
            // stores the chosen Id.
            _variableComboBox.SelectedIndex = _variableIdByIndex.ContainsKey(newIndex) ? newIndex : _variableIndexById[previousId];
            // Tells listeners the variable set may have changed, so other pickers can call
            // RefreshVariableSelection.
            OnVariablesChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Turns the mapped id into the matching adaptive view of the host, or null if no view has
        /// that id. The no-selection index also yields null. Any other index changes nothing.
        /// </summary>
        private void OnAdaptiveViewChanged(object sender, EventArgs e)
        {
            var index = _adaptiveViewComboBox.SelectedIndex;
            if (_adaptiveViewIdByIndex.ContainsKey(index))
            {
                var viewId = _adaptiveViewIdByIndex[index];
                Value = AdaptiveViewQueries.AdaptiveViews(_host).FirstOrDefault(view => view.Id == viewId);
                OnValueChanged(EventArgs.Empty);
                return;
            }
            if (index == _adaptiveViewComboBox.NoSelectionIndex)
            {
                Value = null;
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the picker just below the text box, at its height plus one, truncated to whole
        /// units. An operation must be selected, because it indexes _operations by the selected
        /// index. The current WidgetPath, if any, is passed so the picker can show it.
        /// </summary>
        private void OnWidgetPickerClick(object sender, EventArgs e)
        {
            var location = new Point(0d, (int)(_widgetTextBox.Height + 1d));
            WidgetPicker.Reset();
            // Subscribes for a single selection; OnWidgetPathSelected removes the handler again.
            WidgetPicker.PathSelected += OnWidgetPathSelected;
            WidgetPicker.SetAnchor(_widgetTextBox);
            var operation = _operations[_operationComboBox.SelectedIndex];
            var path = Value as WidgetPath;
            WidgetPicker.Show(operation, location, path);
        }

        private void OnWidgetPathSelected(object sender, WidgetPathEventArgs e)
        {
            SetWidgetPath(e.Path);
            WidgetPicker.PathSelected -= OnWidgetPathSelected;
        }

        /// <summary>
        /// Runs on every text change, so Value always holds the text box's current text.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            Value = _textBox.Text;
            OnValueChanged(EventArgs.Empty);
        }

        public ExpressionScope Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        /// <summary>
        /// The scope of the context widget's data, passed into string and rich-text literals by
        /// ToExpression. It is null when the context object is not a Widget.
        /// </summary>
        public RepeaterScope ContextData
        {
            get
            {
                if (ContextWidget != null)
                {
                    return ContextWidget.Data;
                }
                return null;
            }
        }

        /// <summary>
        /// The scope of the target widget's data, passed into literals alongside ContextData. It is
        /// null when the target is not a Widget.
        /// </summary>
        public RepeaterScope TargetRepeaterScope
        {
            get
            {
                if (TargetWidget != null)
                {
                    return TargetWidget.Data;
                }
                return null;
            }
        }

        /// <summary>
        /// Focus requests are ignored unless the related editor exists and is currently visible.
        /// </summary>
        public void FocusText()
        {
            if (_textBox != null && _textBox.Visible)
            {
                _textBox.Focus();
            }
        }

        public void FocusAndSelectText()
        {
            if (_textBox == null || !_textBox.Visible)
            {
                return;
            }
            _textBox.Focus();
            _textBox.SelectAll();
        }

        public void ActivateWidgetSelection()
        {
            if (_widgetTextBox != null && _widgetTextBox.Visible)
            {
                _widgetTextBox.Activate();
            }
        }

        public void FocusOptions()
        {
            if (_optionComboBox != null && _optionComboBox.Visible)
            {
                _optionComboBox.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the boolean drop-down with two entries, true and false, or three when toggle is
        /// allowed. Setting it does not restore an earlier selection.
        /// </summary>
        public bool AllowToggle
        {
            get
            {
                return _allowToggle;
            }
            set
            {
                _allowToggle = value;
                string[] items;
                if (!AllowToggle)
                {
                    items = new string[] { IxConstants.LOCAL_TRUE_VALUE, IxConstants.LOCAL_FALSE_VALUE };
                }
                else
                {
                    items = new string[] { IxConstants.LOCAL_TRUE_VALUE, IxConstants.LOCAL_FALSE_VALUE, IxConstants.LOCAL_TOGGLE_VALUE };
                }
                _booleanComboBox.SetItems(items);
            }
        }

        /// <summary>
        /// Opens a modal expression editor on the diagram of the host's parent, which must be a
        /// DocumentNode. The editor starts from the current Value and scope. Only OK copies back
        /// the scope and text, and the text reaches Value through the text box handler. The editor
        /// is disposed either way.
        /// </summary>
        private void OnExpressionButtonClick(object sender, MouseEventArgs e)
        {
            var dialog = new DialogWindow();
            dialog.SetOwner(this);
            dialog.Title = Localizer.Translate(StringTable.Get(89670));
            var editor = new ExpressionEditor(dialog, Client, ((DocumentNode)_host.Parent).Diagram, Scope, Value, ContextObject, TargetObject);
            editor.SetDocument((IDocument)_host.Root);
            dialog.ShowModal(false);
            if (dialog.Result == Quaratia.Platform.AxDialogResult.OK)
            {
                Scope = editor.Scope;
                _textBox.Text = editor.Text;
                OnValueChanged(EventArgs.Empty);
            }
            editor.Dispose();
        }

        /// <summary>
        /// Stores the unlocalized form of the selected entry, the same form SetValue stores.
        /// </summary>
        private void OnBooleanSelected(object sender, EventArgs e)
        {
            Value = IxConstants.Unlocalize(_booleanComboBox.SelectedText);
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Stores the string paired with the chosen radio button.
        /// </summary>
        private void OnBooleanRadioChanged(object sender, EventArgs e)
        {
            Value = _radioButtonValues[_booleanRadioGroup.SelectedButton];
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// A cleared selection of -1 is clamped to 0, so it maps to the first option; at least one
        /// option must exist.
        /// </summary>
        private void OnOptionChanged(object sender, EventArgs e)
        {
            Value = _options[Math.Max(_optionComboBox.SelectedIndex, 0)];
            OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Finds a literal by its display text and stores it; every literal with that text raises a
        /// notification.
        /// </summary>
        private void OnPanelDiagramSelected(object sender, EventArgs e)
        {
            foreach (var literal in _panelDiagrams)
            {
                if (literal.ToString().Equals(_panelDiagramComboBox.SelectedText))
                {
                    Value = literal;
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Value must hold a RichTextValue. The editor uses the WidgetPicker's diagram and the
        /// current scope, and only OK copies back the value and scope. The editor is disposed in
        /// both cases.
        /// </summary>
        private void OnRichTextClick(object sender, MouseEventArgs e)
        {
            var dialog = new DialogWindow();
            var editor = new RichTextEditor(dialog, Client, WidgetPicker.Diagram, Scope, ContextObject, TargetObject);
            editor.SetValue((RichTextValue)Value);
            editor.SetDocument((IDocument)_host.Root);
            dialog.ShowModal(false);
            if (dialog.Result == Quaratia.Platform.AxDialogResult.OK)
            {
                Scope = editor.Scope;
                Value = editor.Value;
                OnValueChanged(EventArgs.Empty);
            }
            editor.Dispose();
        }

        /// <summary>
        /// A null Value yields no expression, except for AdaptiveViewList, where a null view is
        /// allowed. The host must be a Document, because every node is created with it. The
        /// function names built here are the same ones LoadExpression recognises, so a round trip
        /// recovers the operation.
        /// </summary>
        public Expr ToExpression()
        {
            if (Value == null && Operation != ReadValueOperation.AdaptiveViewList)
            {
                return null;
            }

            switch (Operation)
            {
                case ReadValueOperation.ValueOfVariable:
                case ReadValueOperation.LengthOfVariable:
                {
                    var variableId = (Guid)Value;
                    // Guid.Empty, which the no-selection entry stores, means no variable was
                    // chosen, so no expression is built.
                    if (variableId == Guid.Empty)
                    {
                        return null;
                    }
                    var call = new FCall((Document)_host);
                    if (Operation == ReadValueOperation.ValueOfVariable)
                    {
                        call.FunctionName = StringTable.Get(1884);
                    }
                    else if (Operation == ReadValueOperation.LengthOfVariable)
                    {
                        call.FunctionName = StringTable.Get(1932);
                    }
                    var variable = new GlobalVariableLiteral((Document)_host);
                    variable.LiteralValue = variableId;
                    call.AddArg(variable);
                    return call;
                }
                case ReadValueOperation.WidgetText:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(1810);
                    // Each widget operation becomes a call with one argument: a path literal for
                    // the stored WidgetPath.
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.SelectedOption:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(1772);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.CheckState:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(1706);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.ErrorState:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88408);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.BooleanLiteral:
                    // With toggle allowed, the stored string, which may be the toggle value, is
                    // emitted unparsed and without scopes. Otherwise it must parse as a boolean;
                    // an unlocalized value such as "False" gives false.
                    if (AllowToggle)
                    {
                        return new StringLiteral((Document)_host, (string)Value, (ExpressionScope)null, (RepeaterScope)null, (RepeaterScope)null);
                    }
                    return new BooleanLiteral((Document)_host, bool.Parse((string)Value));
                case ReadValueOperation.OptionLiteral:
                {
                    // An empty string, stored when no options existed, becomes a string literal;
                    // an OptionProperty becomes an option literal.
                    var text = Value as string;
                    if (text == null)
                    {
                        return new OptionLiteral((Document)_host, (OptionProperty)Value);
                    }
                    return new StringLiteral((Document)_host, text, Scope, ContextData, TargetRepeaterScope);
                }
                case ReadValueOperation.TextLiteral:
                    return new StringLiteral((Document)_host, (string)Value, Scope, ContextData, TargetRepeaterScope);
                case ReadValueOperation.RichTextLiteral:
                {
                    var literal = new RichTextLiteral((Document)_host, Scope, ContextData, TargetRepeaterScope);
                    literal.LiteralValue = Value;
                    return literal;
                }
                case ReadValueOperation.LengthOfObject:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(1840);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.PanelState:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(87614);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.WidgetVisibility:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88482);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.PanelDiagramLiteral:
                {
                    // Builds a new literal from the stored literal's path and state Guid instead
                    // of returning the stored object.
                    var target = (Pair<WidgetPath, Guid>)((DynamicPanelDiagramLiteral)Value).LiteralValue;
                    return new DynamicPanelDiagramLiteral((Document)_host, target.First, target.Second);
                }
                case ReadValueOperation.DragCursor:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88524);
                    return call;
                }
                case ReadValueOperation.WidgetRectangle:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(87644);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.FocusedWidgetText:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88438);
                    return call;
                }
                case ReadValueOperation.KeyPressed:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88566);
                    return call;
                }
                case ReadValueOperation.KeyPressCombo:
                {
                    // The typed character is included only when one was captured. A missing
                    // combination becomes an empty key press with AxKeys.None.
                    if (Value is Pair<AxKeys, char>)
                    {
                        var keys = (Pair<AxKeys, char>)Value;
                        if (keys.Second != '\0')
                        {
                            return new KeyPressLiteral((Document)_host, keys.Second, keys.First);
                        }
                        return new KeyPressLiteral((Document)_host, '\0', keys.First);
                    }
                    return new KeyPressLiteral((Document)_host, '\0', AxKeys.None);
                }
                case ReadValueOperation.Widget:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(89692);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                case ReadValueOperation.AdaptiveView:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(88596);
                    return call;
                }
                case ReadValueOperation.AdaptiveViewList:
                    // Value is read as an AdaptiveView; anything else, including null, is passed
                    // on as null.
                    return new AdaptiveViewLiteral((Document)_host, Value as AdaptiveView);
                case ReadValueOperation.CheckDisabled:
                {
                    var call = new FCall((Document)_host);
                    call.FunctionName = StringTable.Get(1736);
                    call.AddArg(new DiagramObjectPathLiteral((Document)_host, (WidgetPath)Value));
                    return call;
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// The expression is unwrapped first. Calls are recognised by function name, and an unknown
        /// name becomes None. Literals are recognised by type. Each branch ends in exactly one
        /// SetValue. An expression matching none of these branches is ignored.
        /// </summary>
        public void LoadExpression(Expr expression, ReadValueOperation context, Widget widget = null)
        {
            expression = ExprFunctions.Unwrap(expression);

            var call = expression as FCall;
            if (call != null)
            {
                var operation = ReadValueOperation.None;
                var name = call.FunctionName;
                if (name == StringTable.Get(1884))
                {
                    operation = ReadValueOperation.ValueOfVariable;
                }
                else if (name == StringTable.Get(1932))
                {
                    operation = ReadValueOperation.LengthOfVariable;
                }
                else if (name == StringTable.Get(1810))
                {
                    operation = ReadValueOperation.WidgetText;
                }
                else if (name == StringTable.Get(1772))
                {
                    operation = ReadValueOperation.SelectedOption;
                }
                else if (name == StringTable.Get(1706))
                {
                    operation = ReadValueOperation.CheckState;
                }
                else if (name == StringTable.Get(88408))
                {
                    operation = ReadValueOperation.ErrorState;
                }
                else if (name == StringTable.Get(1840))
                {
                    operation = ReadValueOperation.LengthOfObject;
                }
                else if (name == StringTable.Get(87614))
                {
                    operation = ReadValueOperation.PanelState;
                }
                else if (name == StringTable.Get(88482))
                {
                    operation = ReadValueOperation.WidgetVisibility;
                }
                else if (name == StringTable.Get(88524))
                {
                    operation = ReadValueOperation.DragCursor;
                }
                else if (name == StringTable.Get(87644))
                {
                    operation = ReadValueOperation.WidgetRectangle;
                }
                else if (name == StringTable.Get(88438))
                {
                    operation = ReadValueOperation.FocusedWidgetText;
                }
                else if (name == StringTable.Get(88566))
                {
                    operation = ReadValueOperation.KeyPressed;
                }
                else if (name == StringTable.Get(89692))
                {
                    operation = ReadValueOperation.Widget;
                }
                else if (name == StringTable.Get(88596))
                {
                    operation = ReadValueOperation.AdaptiveView;
                }
                else if (name == StringTable.Get(1736))
                {
                    operation = ReadValueOperation.CheckDisabled;
                }

                // Only the first argument is read: a path literal gives its path, and a global
                // variable literal gives the variable's Id. Calls without arguments pass null.
                object value = null;
                if (call.ArgCount > 0)
                {
                    var argument = call.GetArg(0);
                    var pathLiteral = argument as DiagramObjectPathLiteral;
                    if (pathLiteral != null)
                    {
                        value = pathLiteral.LiteralValue;
                    }
                    else
                    {
                        var variableLiteral = argument as GlobalVariableLiteral;
                        if (variableLiteral != null)
                        {
                            var variable = variableLiteral.LiteralValue as GlobalVariable;
                            if (variable != null)
                            {
                                value = variable.Id;
                            }
                        }
                    }
                }
                SetValue(operation, value);
                return;
            }

            var booleanLiteral = expression as BooleanLiteral;
            if (booleanLiteral != null)
            {
                SetValue(ReadValueOperation.BooleanLiteral, booleanLiteral.LiteralValue);
                return;
            }

            var stringLiteral = expression as StringLiteral;
            if (stringLiteral != null)
            {
                var value = stringLiteral.LiteralValue;
                var operation = ReadValueOperation.TextLiteral;
                // A string under the ErrorState or CheckState context with toggle allowed is
                // edited as a boolean. ErrorState also sets _isErrorStateValue before SetValue
                // runs, because SetValue reads that flag to choose the radio group.
                if (context == ReadValueOperation.ErrorState && AllowToggle)
                {
                    operation = ReadValueOperation.BooleanLiteral;
                    _isErrorStateValue = true;
                }
                else if (context == ReadValueOperation.CheckState && AllowToggle)
                {
                    operation = ReadValueOperation.BooleanLiteral;
                }
                SetValue(operation, value);
                // The scope is taken from the expression after SetValue, because SetValue does not
                // touch Scope.
                Scope = expression.Scope;
                return;
            }

            var richTextLiteral = expression as RichTextLiteral;
            if (richTextLiteral != null)
            {
                SetValue(ReadValueOperation.RichTextLiteral, richTextLiteral.LiteralValue);
                Scope = expression.Scope;
                return;
            }

            var panelDiagramLiteral = expression as DynamicPanelDiagramLiteral;
            if (panelDiagramLiteral != null)
            {
                SetValue(ReadValueOperation.PanelDiagramLiteral, panelDiagramLiteral.LiteralValue);
                return;
            }

            var keyPressLiteral = expression as KeyPressLiteral;
            if (keyPressLiteral != null)
            {
                SetValue(ReadValueOperation.KeyPressCombo, keyPressLiteral.KeyCombination);
                return;
            }

            var adaptiveViewLiteral = expression as AdaptiveViewLiteral;
            if (adaptiveViewLiteral != null)
            {
                SetValue(ReadValueOperation.AdaptiveViewList, adaptiveViewLiteral.ViewId);
                return;
            }

            var optionLiteral = expression as OptionLiteral;
            if (optionLiteral == null)
            {
                return;
            }
            // An option that is not in the current list is matched by Text, and otherwise replaced
            // by the first listed option. If there is no list, or the list is empty, the option's
            // text is loaded as a plain text literal. For example, a saved "Red" that is a
            // different instance but matches by text is replaced by the listed "Red".
            var option = optionLiteral.Option;
            var optionText = option.Text;
            if (_options == null)
            {
                option = null;
            }
            else if (!_options.Contains(option))
            {
                option = Options.FirstOrDefault(currentOption => currentOption.Text == optionText) ?? Options.FirstOrDefault();
            }
            if (option != null)
            {
                SetValue(ReadValueOperation.OptionLiteral, option);
            }
            else
            {
                SetValue(ReadValueOperation.TextLiteral, optionText);
            }
        }

        /// <summary>
        /// Adapts the SuspendValueChanged setter to the Setter&lt;bool&gt; delegate that
        /// SuspendValueChangedScope needs.
        /// </summary>
        private void SetSuspendValueChanged(bool suspend)
        {
            SuspendValueChanged = suspend;
        }

        /// <summary>
        /// Labels differ depending on whether the host is a MasterNode, so RefreshOperations should
        /// run again after Host changes type.
        /// </summary>
        private string GetOperationLabel(ReadValueOperation operation)
        {
            return OperationLabels.GetLabel(operation, _host is MasterNode);
        }
    }
}
