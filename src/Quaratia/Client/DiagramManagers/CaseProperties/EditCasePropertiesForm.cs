/*
 * Edits a case's description and its condition inside a windowless dialog, where the condition is
 * a list of row editors joined by one And/Or selector. The constructor builds the layout,
 * including the nested ConditionPanel and its suggestion chips. It then picks a read operation and
 * target from the case map's host object and loads the case condition, which rebuilds the rows.
 * Every row change calls back into the owner's UpdateSummary, which swaps the bottom area between
 * an illustration and a text summary of the built expression. Closing with OK writes the
 * description and the rebuilt expression back to the case; any other result leaves the case
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Platform;
using Quaratia.Platform.Windows;
using Quaratia.Client.Interaction;
using Quaratia.Client.Resources;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Misc;
using Quaratia.Platform.Windowless;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Platform.WindowlessControls.Events;
using Quaratia.Platform.WindowlessControls.Extension;
using Quaratia.Platform.WindowlessControls.Layout;
using DiagramObjectPath = global::iygO.AygU;
using StringUtils = global::MelsaVan.StringExtensions;
using IDiagramObject = global::Gxd9.MxdE;

namespace Quaratia.Client.DiagramManagers.CaseProperties
{
    /// <summary>
    /// Dialog that edits the description and the condition of a case.
    /// </summary>
    /// <exclude/>
    public class EditCasePropertiesForm : WindowlessDialog
    {
        #region Private Members

        /// <summary>
        /// Holds the condition panel plus exactly one bottom grid, either the illustration grid or
        /// the summary grid; UpdateLayoutState swaps which one is present.
        /// </summary>
        private GridContainer _mainGrid = null!;
        /// <summary>
        /// Shared service handed to every row editor through AddRow; the Diagram and ContextObject
        /// setters and OnHostChanged keep it in step with this dialog.
        /// </summary>
        private readonly ExpressionContext _expressionContext;
        private ConditionPanel _conditionPanel = null!;
        private Label2 _summaryLabel = null!;
        private GridContainer _summaryGrid = null!;
        private GridContainer _artGrid = null!;
        private global::pJE.tJh _diagram = null!;
        /// <summary>
        /// Read by AddRow for each new editor and by the Expression getter to decide whether rows
        /// form a Block or a combined condition.
        /// </summary>
        private ExprDialogMode _mode = ExprDialogMode.Condition;

        #endregion

        /// <summary>
        /// Case being edited.
        /// </summary>
        public readonly IxCase SelectedCase;

        #region Constructor

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="host">Host for this dialog.</param>
        /// <param name="selectedCase">IxCase to be edited.</param>
        /// <param name="diagram">Diagram that contains selectedCase.</param>
        /// <param name="client">Client that contains diagram.</param>
        /// <param name="reopen">Adds an empty condition row when the case has no condition.</param>
        public EditCasePropertiesForm(IDiagramObject host, IxCase selectedCase, global::pJE.tJh diagram, Client client, bool reopen)
            : base(host)
        {
            SelectedCase = selectedCase;
            Client = client;
            _expressionContext = new ExpressionContext(client);
            Diagram = diagram;

            // Must run after Diagram is assigned, because the ConditionPanel constructor builds
            // suggestions from the diagram's parent model; the Mode setter below also iterates
            // _conditionPanel.Rows, so it needs the panel to exist.
            InitializeComponent();

            Mode = ExprDialogMode.Condition;
            // Default only; SetupForMap replaces it from the host object's type name a few steps
            // later.
            ReadValueOperation = ReadValueOperation.WidgetText;
            Window.Size = new Size2D(860d, 400d);
            Window.MinimumSize = new Size2D(800d, 350d);
            Resizable = true;
            // Registers the same context instance that row editors receive, so lookups through the
            // dialog and through the editors see one state.
            RegisterService(_expressionContext);

            Window.Closed += HandleOnClosed;
            Window.Shown += HandleOnShown;
            // Unsubscribed again in HandleOnClosed so the case does not keep the dialog reachable
            // after it closes.
            SelectedCase.CaseChanged += HandleOnCaseChanged;

            Padding = Thickness.DialogPadding;
            // Sets Mode, ReadValueOperation and Target, which AddRow uses for blank rows; it
            // therefore has to precede the Condition assignment that may add rows.
            SetupForMap(SelectedCase.IxMap);
            ContextObject = SelectedCase.IxMap.GetHostObject();
            // Goes through ConditionPanel.Expression, which clears all rows, rebuilds them from
            // the case condition and refreshes the summary.
            Condition = SelectedCase.Condition;
            // Runs after the condition is loaded so the extra blank row added for a reopened,
            // condition-less case is not wiped by the row clearing in LoadExpression.
            _conditionPanel.InitializeDescription(reopen);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by HandleOnCaseChanged and never reset, so it stays true once the case has raised
        /// CaseChanged during this dialog's lifetime.
        /// </summary>
        public bool HadChanges { get; private set; }

        /// <summary>
        /// Reading rebuilds a new expression from the current rows on every access, not a stored
        /// value; assigning replaces every row.
        /// </summary>
        public Expr? Condition
        {
            get => _conditionPanel.Expression;
            set => _conditionPanel.Expression = value;
        }

        public Client Client { get; set; } = null!;

        public DiagramObject ContextObject
        {
            get => _expressionContext.ContextObject;
            set => _expressionContext.ContextObject = value;
        }

        /// <summary>
        /// Keeps the expression context's diagram in step, since row editors resolve against that
        /// context rather than this field.
        /// </summary>
        public global::pJE.tJh Diagram
        {
            get => _diagram;
            set
            {
                _diagram = value;
                _expressionContext.Diagram = value;
            }
        }

        /// <summary>
        /// Chooses how AddRow's blank rows read their target value through InitializeDefault.
        /// </summary>
        public ReadValueOperation ReadValueOperation { get; set; }

        public object? Target { get; set; }

        /// <summary>
        /// Pushes the new mode into every existing row editor; rows created later pick it up in
        /// AddRow instead.
        /// </summary>
        public ExprDialogMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                foreach (var row in _conditionPanel.Rows)
                    row.Editor.Mode = Mode;
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// The main grid splits height 3:1 between the condition panel and a bottom grid. Only the
        /// illustration grid is added here; the summary grid is built but stays detached until
        /// UpdateLayoutState swaps it in once rows exist.
        /// </summary>
        private void InitializeComponent()
        {
            _conditionPanel = new ConditionPanel(this);

            var mainGrid = new GridContainer();
            mainGrid.SetRowDefinitions(new[]
            {
                GridSizing.GridSize.Proportional(3d, double.MinValue, double.MaxValue),
                GridSizing.GridSize.Proportional(1d, double.MinValue, double.MaxValue)
            });
            mainGrid.SetColumnDefinitions(new[] { GridSizing.GridSize.Fill });
            _mainGrid = mainGrid;

            string caption;
            var widget = SelectedCase.IxMap?.GetHostObject() as Widget;
            if (widget != null)
            {
                string widgetName = StringUtils.HasText(widget.Name) ? widget.Name : widget.FriendlyTypeName;
                caption = widgetName + StringPool.Get(36058) + _conditionPanel.ParentEvent.EventTypeDescription;
            }
            else
            {
                caption = _conditionPanel.ParentEvent.EventTypeDescription;
            }
            Window.Title = LocalizedStrings.Get(StringPool.Get(88034)) + StringPool.Get(88072) + caption;

            var artGrid = new GridContainer(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill }, new[] { GridSizing.GridSize.Fill });
            artGrid.Margin = new Thickness(25d, 0d);
            _artGrid = artGrid;

            var conditionCaption = CreateCaptionLabel(LocalizedStrings.Get(StringPool.Get(88090)).ToUpper());
            conditionCaption.StyleKey = StringPool.Get(32304);
            conditionCaption.Font = ThemeSettings.Resources.CaptionFont;
            conditionCaption.Margin = new Thickness(0d, 20d);

            var artStack = new StackLayoutContainer(false, 10d, true, null);
            var art = new PictureBox2(Images.condition_case_art);
            var artLabel = new Label2(LocalizedStrings.Get(StringPool.Get(88104)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            artStack.AddRange(new Qw3.kwG[] { art, artLabel });
            _artGrid.AddRange(new Qw3.kwG[] { conditionCaption, artStack });

            var summaryGrid = new GridContainer(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill }, new[] { GridSizing.GridSize.Fill });
            summaryGrid.Margin = new Thickness(25d, 0d);
            _summaryGrid = summaryGrid;

            var summaryCaption = CreateCaptionLabel(LocalizedStrings.Get(StringPool.Get(88374)));
            summaryCaption.Margin = new Thickness(0d, 12d);

            _summaryLabel = new Label2("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            var summaryScroll = new ScrollPanel2(StringPool.Get(88392), false, false, null);
            summaryScroll.Content = _summaryLabel;
            summaryScroll.AutoScroll = true;

            _summaryGrid.AddRange(new Qw3.kwG[] { summaryCaption, summaryScroll });
            _mainGrid.AddRange(new Qw3.kwG[] { _conditionPanel, _artGrid });
            Add(_mainGrid, true);
        }

        /// <summary>
        /// Creates a micro-sized caption label; the text is set after construction rather than
        /// through the constructor's empty first argument.
        /// </summary>
        private static Label2 CreateCaptionLabel(string text)
        {
            var label = new Label2("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = text;
            label.ControlSize = ControlSize.Micro;
            return label;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Selecting the whole description means typing right after the dialog opens replaces the
        /// suggested unique name.
        /// </summary>
        private void HandleOnShown(object? sender, EventArgs e)
        {
            _conditionPanel.DescriptionTextBox.Focus();
            _conditionPanel.DescriptionTextBox.SelectAll();
        }

        private void HandleOnCaseChanged(object? sender, EventArgs e)
        {
            HadChanges = true;
        }

        /// <summary>
        /// Only an OK result writes back; cancelling or closing any other way discards the
        /// description and row edits.
        /// </summary>
        private void HandleOnClosed(object? sender, DialogClosedEventArgs e)
        {
            if (Window.DialogResult == AxDialogResult.OK)
                _conditionPanel.ApplyToCase();

            SelectedCase.CaseChanged -= HandleOnCaseChanged;
        }

        /// <summary>
        /// Updates the expression context's host before the base handler runs, so anything reacting
        /// to the host change already sees the new host there.
        /// </summary>
        protected override void OnHostChanged(EventArgs e)
        {
            _expressionContext.Host = Host;
            base.OnHostChanged(e);
        }

        // OnPaint override, draw dividers.
        public override void OnPaint(RenderTarget screen)
        {
            base.OnPaint(screen);

            // Whichever bottom grid is currently a child of the main grid is used, so the
            // separator follows the swap between illustration and summary.
            var bottomGrid = _conditionPanel.HasSibling(_artGrid) ? _artGrid : _summaryGrid;

            var graphics = screen.CreateGraphics();
            var color = UiResources.Colors.MediumUiColor;
            graphics.DrawLine(color.ToPen(1d),
                new Point2D(0d, bottomGrid.ArrangedBounds.Top),
                new Point2D(Width, bottomGrid.ArrangedBounds.Top));

            // The optional theme divider is drawn along the top edge of the condition panel, in
            // addition to the separator above the bottom grid.
            if (ThemeSettings.ShowDividers)
            {
                var dividerGraphics = screen.CreateGraphics();
                color = UiResources.Colors.MediumUiColor;
                dividerGraphics.DrawLine(color.ToPen(1d),
                    _conditionPanel.ArrangedBounds.TopLeft,
                    _conditionPanel.ArrangedBounds.TopRight);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the illustration while there are no rows and the summary while rows exist. The
        /// current state comes from the main grid's last child, and a swap happens only when the
        /// state actually changes. Removing the last row swaps back to the illustration, and adding
        /// the first row swaps in the summary. Each swap refreshes the operator selector's enabled
        /// state.
        /// </summary>
        private void UpdateLayoutState()
        {
            bool showsArt = _mainGrid.Last() == _artGrid;

            if (!_conditionPanel.HasRows)
            {
                if (!showsArt)
                {
                    _mainGrid.Remove(_summaryGrid);
                    _mainGrid.Add(_artGrid, true);
                    _conditionPanel.UpdateOperatorState();
                }
                return;
            }

            if (showsArt)
            {
                _mainGrid.Remove(_artGrid);
                _mainGrid.Add(_summaryGrid, true);
                _conditionPanel.UpdateOperatorState();
                PerformLayout();
            }
        }

        /// <summary>
        /// Returns early once the dialog is disposed or when Diagram is null. In condition mode it
        /// also updates the layout and shows the formatted condition only while rows exist. In
        /// block mode it always describes the built block, and in any other mode the label is
        /// cleared.
        /// </summary>
        private void UpdateSummary()
        {
            if (IsDisposed)
                return;

            if (Diagram == null)
                return;

            string summary = "";
            if (Mode == ExprDialogMode.Condition)
            {
                UpdateLayoutState();
                summary = _conditionPanel.HasRows
                    ? LocalizedStrings.Format(StringPool.Get(88460), new object[] { ExprFunctions.ToDisplayString(_conditionPanel.BuildCondition(), true, false, false) })
                    : "";
            }
            else if (Mode == ExprDialogMode.Block)
            {
                summary = LocalizedStrings.Format(StringPool.Get(88476), new object[] { ExprFunctions.GetBlockDescription(_conditionPanel.BuildBlock(), true, false) });
            }

            _summaryLabel.Text = summary;
        }

        /// <summary>
        /// Matches the host object's type name against pooled names to choose the read operation;
        /// the two names that select SelectedOption are the same ones that BuildSuggestionExprs
        /// treats as a ListObject. Any unmatched type falls back to WidgetText. The target path is
        /// taken from the map's parent, not from the host object.
        /// </summary>
        public void SetupForMap(IxMap map)
        {
            Mode = ExprDialogMode.Condition;

            string typeName = map.GetHostObject().TypeName;
            if (typeName == StringPool.Get(16486))
                ReadValueOperation = ReadValueOperation.PanelState;
            else if (typeName == StringPool.Get(16612) || typeName == StringPool.Get(16554))
                ReadValueOperation = ReadValueOperation.SelectedOption;
            else if (typeName == StringPool.Get(16738) || typeName == StringPool.Get(16672))
                ReadValueOperation = ReadValueOperation.CheckState;
            else
                ReadValueOperation = ReadValueOperation.WidgetText;

            Target = DiagramObjectPath.FromObject(map.GetParent());
        }

        /// <summary>
        /// A condition that is not a BinaryExpr counts as And. For a single comparison such as a
        /// BinaryExpr with Operation Equals, the Equals value is returned, and LoadExpression maps
        /// every value other than Or to the And index.
        /// </summary>
        private static LogicalComparison GetOperation(Expr expr)
        {
            var binaryExpr = expr as BinaryExpr;
            if (binaryExpr == null)
                return LogicalComparison.And;
            return binaryExpr.Operation;
        }

        #endregion

        /// <summary>
        /// Description, operator and the list of condition rows.
        /// </summary>
        public class ConditionPanel : GridContainer
        {
            /// <summary>
            /// Event the case belongs to; it supplies the caption in the dialog title and the key
            /// used to find sibling case names.
            /// </summary>
            public readonly IxEvent ParentEvent;
            public readonly Button2 AddConditionButton;
            private readonly GridContainer _suggestionsGrid;
            private readonly Label2 _suggestionsLabel;
            public readonly TextBox2 DescriptionTextBox;
            private readonly AlignContainer _footer;
            /// <summary>
            /// Must list the ConditionRow items in the same order as _rowList; OnRowsReordered
            /// rebuilds it from the list after each drag.
            /// </summary>
            internal List<ConditionRow> Rows = new List<ConditionRow>();
            private readonly EditCasePropertiesForm _owner;
            public readonly ComboBox2 OperatorSelector;
            private readonly ConditionRowList _rowList;
            private readonly GridContainer _header;
            /// <summary>
            /// Keyed by the chip text, so OnSuggestionClick can find the expression from the
            /// clicked button's Text. Dictionary.Add throws if two suggestions share the same
            /// localized text.
            /// </summary>
            private Dictionary<string, Expr> _suggestions = new Dictionary<string, Expr>();
            /// <summary>
            /// Set only by the generic-widget branch of BuildSuggestionExprs, and it then sends
            /// focus to the target selector after any chip click.
            /// </summary>
            private bool _isGenericWidget;

            private IxCase Case => _owner.SelectedCase;

            public bool HasRows => Rows.Any();

            /// <summary>
            /// Returns a Block in block mode and an And/Or combination of the rows in condition
            /// mode. Any other mode yields null, which ApplyToCase would store as the case
            /// condition.
            /// </summary>
            public Expr? Expression
            {
                get
                {
                    var mode = _owner.Mode;
                    if (mode == ExprDialogMode.Block)
                        return BuildBlock();
                    if (mode == ExprDialogMode.Condition)
                        return BuildCondition();
                    return null;
                }
                set => LoadExpression(value);
            }

            /// <summary>
            /// The header is two rows by three columns and receives six children in order, with two
            /// Qw3.kwG instances filling cells that the caption, description box and operator
            /// selector do not use. Suggestions are built before the footer stack is filled. The
            /// footer is attached to the row list, which keeps its final item in place.
            /// </summary>
            public ConditionPanel(EditCasePropertiesForm owner)
            {
                _owner = owner;
                ParentEvent = Case.GetParentEvent();

                SetRowDefinitions(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
                SetColumnDefinitions(new[] { GridSizing.GridSize.Fill });

                var header = new GridContainer();
                header.SetRowDefinitions(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto });
                header.SetColumnDefinitions(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Absolute(196d, double.MinValue) });
                header.ColumnSpacing = 18d;
                header.Margin = new Thickness(25d, 15d, 18d, 15d);
                header.RowSpacing = 8d;
                _header = header;

                var descriptionTextBox = new TextBox2();
                descriptionTextBox.Text = Case.Description;
                descriptionTextBox.MinimumWidth = 300d;
                descriptionTextBox.ControlSize = ControlSize.Regular;
                // The placeholder is composed from two pooled strings around IxCase.CASE_TEXT, the
                // same base text InitializeDescription uses for generated names.
                descriptionTextBox.PlaceholderText = StringPool.Get(53636) + IxCase.CASE_TEXT + StringPool.Get(22070);
                DescriptionTextBox = descriptionTextBox;

                OperatorSelector = ComboBox2.Create(new[]
                {
                    GetOperatorText(LogicalComparison.And),
                    GetOperatorText(LogicalComparison.Or)
                });
                // Starts on And and disabled; UpdateOperatorState enables it only once rows exist,
                // and LoadExpression may switch it to Or.
                OperatorSelector.SelectedIndex = 0;
                OperatorSelector.Enabled = false;

                _header.AddRange(new Qw3.kwG[]
                {
                    CreateCaptionLabel(LocalizedStrings.Get(StringPool.Get(204080))),
                    new Qw3.kwG(),
                    new Qw3.kwG(),
                    DescriptionTextBox,
                    new Qw3.kwG(),
                    OperatorSelector
                });

                var addButton = new Button2(LocalizedStrings.Get(StringPool.Get(204102)), ControlSize.Micro, true, false, ControlContext.Panel);
                addButton.CustomDrawType = CustomDrawType.PrimaryButton;
                addButton.Height = 26d;
                addButton.MinimumHeight = 26d;
                addButton.Width = 146d;
                addButton.MinimumWidth = 146d;
                addButton.Margin = new Thickness(0d, 8d);
                AddConditionButton = addButton;

                var suggestionsGrid = new GridContainer();
                suggestionsGrid.Width = 750d;
                suggestionsGrid.MinimumWidth = 750d;
                suggestionsGrid.SetRowDefinitions(new[] { GridSizing.GridSize.Auto });
                suggestionsGrid.SetColumnDefinitions(new[]
                {
                    GridSizing.GridSize.Proportional(1d, double.MinValue, double.MaxValue),
                    GridSizing.GridSize.Proportional(1d, double.MinValue, double.MaxValue),
                    GridSizing.GridSize.Proportional(1d, double.MinValue, double.MaxValue)
                });
                suggestionsGrid.RowSpacing = 13d;
                suggestionsGrid.ColumnSpacing = 23d;
                suggestionsGrid.Margin = new Thickness(0d, 0d, 0d, 20d);
                _suggestionsGrid = suggestionsGrid;

                var suggestionsLabel = new Label2(LocalizedStrings.Get(StringPool.Get(204132)).ToUpper(), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                suggestionsLabel.Font = UiResources.Current.CaptionFont;
                suggestionsLabel.StyleKey = StringPool.Get(32304);
                suggestionsLabel.Margin = new Thickness(0d, 0d, 5d, 0d);
                // Hidden until BuildSuggestions produces at least one chip; hosts that are not
                // widgets, or that yield no suggestions, never show it.
                suggestionsLabel.Visible = false;
                _suggestionsLabel = suggestionsLabel;

                var footerStack = new StackLayoutContainer(true, 10d, true, null);
                var footer = new AlignContainer(LayoutAlignment.Leading, LayoutAlignment.Auto, default);
                footer.Margin = new Thickness(25d, 5d, 0d, 0d);
                footer.Content = footerStack;
                _footer = footer;

                BuildSuggestions();

                var buttonContainer = new AlignContainer(LayoutAlignment.Leading, LayoutAlignment.Auto, default);
                buttonContainer.Content = AddConditionButton;
                footerStack.AddRange(new Qw3.kwG[] { buttonContainer, _suggestionsLabel, _suggestionsGrid });

                // When clicked, the sender is the button rather than an editor, so OnAddRequested
                // appends a blank row.
                AddConditionButton.Click += OnAddRequested;

                var rowList = new ConditionRowList();
                rowList.Margin = new Thickness(0d, 0d, 0d, 0d);
                _rowList = rowList;
                _rowList.Footer = _footer;
                // Dragging reorders the list's items; the handler then rebuilds Rows so the built
                // expression follows the visual order.
                _rowList.ItemsReordered += OnRowsReordered;

                AddRange(new Qw3.kwG[] { _header, _rowList });
            }

            /// <summary>
            /// The two labels double as the selector's items, and BuildCondition compares the
            /// selected text against the And label. Any other operation yields an empty string.
            /// </summary>
            private static string GetOperatorText(LogicalComparison operation)
            {
                if (operation == LogicalComparison.And)
                    return LocalizedStrings.Get(StringPool.Get(204178));
                if (operation == LogicalComparison.Or)
                    return LocalizedStrings.Get(StringPool.Get(204200));
                return "";
            }

            /// <summary>
            /// A blank description becomes a unique name derived from CASE_TEXT among the case
            /// names registered for the same event. A reopened case with no condition gets one
            /// blank row, since loading a null condition adds none.
            /// </summary>
            public void InitializeDescription(bool reopen)
            {
                var eventKey = Case.IxMap.GetEventKey(ParentEvent);
                if (StringUtils.IsBlank(Case.Description))
                {
                    var caseNames = Case.IxMap.GetCaseNames(eventKey);
                    DescriptionTextBox.Text = NameUtils.GetUniqueName(IxCase.CASE_TEXT, caseNames);
                }

                if (Case.Condition == null && reopen)
                    AddRow(null, -1);
            }

            public void UpdateOperatorState()
            {
                OperatorSelector.Enabled = HasRows;
            }

            /// <summary>
            /// Builds a comparison whose left side is a call of the named function on the argument
            /// and whose right side is the given value. The parameters are typed object and cast,
            /// so passing the wrong kinds throws InvalidCastException.
            /// </summary>
            public static Expr CreateComparison(object owner, object functionName, object argument, LogicalComparison operation, object value)
            {
                var call = new FCall((IExprOwner)owner, (string)functionName, new Expr[] { (Expr)argument });
                var comparedValue = (Expr)value;

                var comparison = new BinaryExpr((IExprOwner)owner);
                comparison.Operation = operation;
                comparison.LeftExpr = call;
                comparison.RightExpr = comparedValue;
                return comparison;
            }

            private static StringLiteral StringValue(DiagramModel model, string text)
            {
                return new StringLiteral(model, text, null, null, null);
            }

            private static string SuggestionText(int id)
            {
                return LocalizedStrings.Get(StringPool.Get(id));
            }

            /// <summary>
            /// Lays the chips out in three columns and pads the last row with empty cells. For
            /// example, 7 suggestions give remainder 1 and 7 / 3 + 1 = 3 auto rows, and 3 - 1 = 2
            /// empty cells complete the 9 cells.
            /// </summary>
            private void BuildSuggestions()
            {
                const int columnCount = 3;

                var widget = Case.IxMap?.GetHostObject() as Widget;
                if (widget == null)
                    return;

                // The diagram's parent must be a DiagramModel or this cast throws during
                // construction.
                var model = (DiagramModel)_owner.Diagram.GetParent();
                var target = new DiagramObjectPathLiteral(model, (DiagramObjectPath?)_owner.Target);
                _suggestions = BuildSuggestionExprs(widget, model, target);
                if (!_suggestions.Any())
                    return;

                var buttons = new List<ButtonBase2>();
                foreach (var text in _suggestions.Keys)
                {
                    var button = new ChipButton(text);
                    button.CornerRadius = 2d;
                    button.Click += OnSuggestionClick;
                    buttons.Add(button);
                }

                int remainder = buttons.Count % columnCount;
                // Integer division rounds down, so one extra row is added whenever there is a
                // partial row.
                var rows = new GridSizing.GridSize[buttons.Count / columnCount + (remainder > 0 ? 1 : 0)];
                for (int i = 0; i < rows.Length; i++) rows[i] = GridSizing.GridSize.Auto;
                _suggestionsGrid.SetRowDefinitions(rows);
                _suggestionsGrid.AddRange(buttons);

                if (remainder != 0)
                {
                    for (int emptyCells = columnCount - remainder; emptyCells > 0; emptyCells--)
                        _suggestionsGrid.Add(new Qw3.kwG(), true);
                }

                _suggestionsLabel.Visible = true;
            }

            /// <summary>
            /// Chooses suggestion expressions by the widget's type name and has three branches.
            /// Text-box types first try input-type-specific suggestions and return those when any
            /// exist. List types compare the selected option against the first option, or against
            /// an empty string when there are no options. The third group mixes several checks and
            /// marks the panel as generic.
            /// </summary>
            private Dictionary<string, Expr> BuildSuggestionExprs(Widget widget, DiagramModel model, Expr target)
            {
                var suggestions = new Dictionary<string, Expr>();
                string typeName = widget.TypeName;

                if (typeName == StringPool.Get(16166) || typeName == StringPool.Get(16798))
                {
                    // A text box whose input type AddTextBoxSuggestions does not handle adds
                    // nothing there, so the general text suggestions below are used instead.
                    if (widget is Quaratia.DocumentModel.Objects.TextBox textBox)
                    {
                        AddTextBoxSuggestions(model, target, suggestions, textBox);
                        if (suggestions.Count != 0)
                            return suggestions;
                    }

                    suggestions.Add(SuggestionText(204222), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                    suggestions.Add(SuggestionText(204280), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                    suggestions.Add(SuggestionText(204346), new FCall(model, StringPool.Get(89294), new Expr[]
                    {
                        new FCall(model, StringPool.Get(1810), new Expr[] { target }),
                        StringValue(model, StringPool.Get(204416))
                    }));
                    suggestions.Add(SuggestionText(204426), new FCall(model, StringPool.Get(89258), new Expr[]
                    {
                        new FCall(model, StringPool.Get(1810), new Expr[] { target }),
                        StringValue(model, StringPool.Get(204508))
                    }));
                    suggestions.Add(SuggestionText(204514), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.LessThan, StringValue(model, StringPool.Get(204618))));
                    suggestions.Add(SuggestionText(204624), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.GreaterThanEqualTo, StringValue(model, StringPool.Get(204618))));
                }
                else if (typeName == StringPool.Get(16612) || typeName == StringPool.Get(16554))
                {
                    var list = (ListObject)widget;
                    // Using the first option gives the chip a concrete option literal to start
                    // from; with no options an empty string literal stands in as the right side.
                    if (list.Options.Count != 0)
                    {
                        var firstOption = list.Options.First();
                        suggestions.Add(SuggestionText(204724), CreateComparison(model, StringPool.Get(1772), target, LogicalComparison.Equals, new OptionLiteral(model, firstOption)));
                        suggestions.Add(SuggestionText(204824), CreateComparison(model, StringPool.Get(1772), target, LogicalComparison.NotEquals, new OptionLiteral(model, firstOption)));
                    }
                    else
                    {
                        suggestions.Add(SuggestionText(204724), CreateComparison(model, StringPool.Get(1772), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(204824), CreateComparison(model, StringPool.Get(1772), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                    }
                }
                else if (typeName == StringPool.Get(17722) || typeName == StringPool.Get(17840) || typeName == StringPool.Get(17656))
                {
                    _isGenericWidget = true;

                    suggestions.Add(SuggestionText(204932), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));

                    // The option and panel suggestions are added only when the expression context
                    // finds a target for those read operations; otherwise they are left out.
                    var optionPath = _owner._expressionContext.FindTarget(ReadValueOperation.SelectedOption);
                    if (optionPath != null)
                    {
                        var optionTarget = new DiagramObjectPathLiteral(model, optionPath);
                        var listObject = optionPath.Resolve(null) as ListObject;
                        if (listObject != null && listObject.Options.Count != 0)
                        {
                            var firstOption = listObject.Options.First();
                            suggestions.Add(SuggestionText(204984), CreateComparison(model, StringPool.Get(1772), optionTarget, LogicalComparison.Equals, new OptionLiteral(model, firstOption)));
                        }
                        else
                        {
                            suggestions.Add(SuggestionText(204984), CreateComparison(model, StringPool.Get(1772), optionTarget, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        }
                    }

                    suggestions.Add(SuggestionText(205076), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, LocalizedStrings.Get(StringPool.Get(204416)))));
                    suggestions.Add(SuggestionText(205168), CreateComparison(model, StringPool.Get(89324), target, LogicalComparison.Equals, new BooleanLiteral(model, true)));
                    suggestions.Add(SuggestionText(205238), CreateComparison(model, StringPool.Get(1706), target, LogicalComparison.Equals, new BooleanLiteral(model, true)));

                    var panelPath = _owner._expressionContext.FindTarget(ReadValueOperation.PanelState);
                    if (panelPath != null)
                    {
                        var panelTarget = new DiagramObjectPathLiteral(model, panelPath);
                        // The same panel path literal is used on both sides of this comparison.
                        suggestions.Add(SuggestionText(205288), CreateComparison(model, StringPool.Get(88530), panelTarget, LogicalComparison.Equals, panelTarget));
                    }
                }

                return suggestions;
            }

            /// <summary>
            /// Each handled input type adds its own set and returns right away, so keys shared
            /// between cases, such as the empty and not-empty checks, never collide in one
            /// dictionary. Types not listed fall through to the default case and add nothing.
            /// </summary>
            private static void AddTextBoxSuggestions(DiagramModel model, Expr target, Dictionary<string, Expr> suggestions, Quaratia.DocumentModel.Objects.TextBox textBox)
            {
                switch (textBox.Type)
                {
                    case InputType.Password:
                        suggestions.Add(SuggestionText(205366), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205414), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205884), new FCall(model, StringPool.Get(88952), new Expr[]
                        {
                            new FCall(model, StringPool.Get(1810), new Expr[] { target }),
                            StringValue(model, string.Empty)
                        }));
                        suggestions.Add(SuggestionText(205790), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.LessThan, StringValue(model, StringPool.Get(204618))));
                        suggestions.Add(SuggestionText(205986), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, StringPool.Get(206072))));
                        suggestions.Add(SuggestionText(206130), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, StringPool.Get(206216))));
                        return;
                    case InputType.Email:
                        suggestions.Add(SuggestionText(205366), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205414), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205628), new FCall(model, StringPool.Get(89258), new Expr[]
                        {
                            new FCall(model, StringPool.Get(1810), new Expr[] { target }),
                            StringValue(model, StringPool.Get(204508))
                        }));
                        suggestions.Add(SuggestionText(205700), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.GreaterThanEqualTo, StringValue(model, StringPool.Get(204618))));
                        suggestions.Add(SuggestionText(205790), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.LessThan, StringValue(model, StringPool.Get(204618))));
                        return;
                    case InputType.Number:
                        suggestions.Add(SuggestionText(205366), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205414), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205470), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.LessThan, StringValue(model, StringPool.Get(131158))));
                        suggestions.Add(SuggestionText(205546), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.GreaterThan, StringValue(model, StringPool.Get(131158))));
                        return;
                    case InputType.PhoneNumber:
                        suggestions.Add(SuggestionText(205366), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.Equals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(205414), CreateComparison(model, StringPool.Get(1810), target, LogicalComparison.NotEquals, StringValue(model, string.Empty)));
                        suggestions.Add(SuggestionText(206274), new FCall(model, StringPool.Get(89074), new Expr[]
                        {
                            new FCall(model, StringPool.Get(1810), new Expr[] { target }),
                            StringValue(model, string.Empty)
                        }));
                        suggestions.Add(SuggestionText(206368), CreateComparison(model, StringPool.Get(1840), target, LogicalComparison.LessThan, StringValue(model, StringPool.Get(131158))));
                        return;
                    default:
                        return;
                }
            }

            /// <summary>
            /// Appends a row seeded with the chosen suggestion, then moves focus. Generic widgets
            /// always focus the target selector, and option comparisons focus the option selector.
            /// A string value that matches the pooled pattern leaves focus where it is, and
            /// everything else focuses the value input.
            /// </summary>
            private void OnSuggestionClick(object? sender, EventArgs e)
            {
                string text = ((ButtonBase2)sender!).Text;
                // Uses the button's Text as the key; this depends on each chip's text being
                // exactly the key it was created from.
                var expr = _suggestions[text];
                var editor = AddRow(expr, -1);

                if (_isGenericWidget)
                {
                    editor.FocusTargetSelector();
                    return;
                }

                if (expr is BinaryExpr binaryExpr)
                {
                    if (binaryExpr.RightExpr is OptionLiteral)
                    {
                        editor.FocusOptionSelector();
                        return;
                    }

                    if (binaryExpr.RightExpr is StringLiteral literal
                        && Regex.IsMatch(literal.LiteralTextValue, StringPool.Get(206456)))
                        return;
                }

                editor.FocusValueInput();
            }

            /// <summary>
            /// Fills a 10-unit-wide bar in the case's colour from the panel's top down to the
            /// header's bottom plus its bottom margin, and draws a border line across at that
            /// height. For example, an arranged bottom of 80 and a margin of 15 put both at 95.
            /// </summary>
            public override void OnPaint(RenderTarget screen)
            {
                base.OnPaint(screen);

                var graphics = screen.CreateGraphics();
                double headerBottom = _header.ArrangedBounds.Bottom + _header.Margin.Bottom;

                var colorBar = new Rect2D(Bounds.TopLeft, 10d, headerBottom);
                graphics.FillRectangle(Case.MyColor.ToBrush(), colorBar);

                var pen = new Pen(UiResources.Colors.PrimaryBorderColor, 1d);
                graphics.DrawLine(pen, new Point2D(0d, headerBottom), new Point2D(Width, headerBottom));
            }

            /// <summary>
            /// Adds one sub-expression per row, in Rows order, so reordering rows changes the
            /// block's order.
            /// </summary>
            public Block BuildBlock()
            {
                var block = new Block(_owner.Diagram.GetParent());
                foreach (var row in Rows)
                    block.AddSubExpression(row.Editor.Expression);
                return block;
            }

            /// <summary>
            /// Any selected text other than the And label counts as Or; the list helper then joins
            /// the row expressions with that single operation.
            /// </summary>
            public Expr BuildCondition()
            {
                var exprs = Rows.Select(row => row.Editor.Expression).ToList();
                var operation = OperatorSelector.SelectedItem.Text.Equals(GetOperatorText(LogicalComparison.And))
                    ? LogicalComparison.And
                    : LogicalComparison.Or;
                return ExprFunctions.BuildBinaryExprFromList(exprs, operation, _owner.Diagram.GetParent());
            }

            /// <summary>
            /// Layout is deferred while rows are cleared and re-added so the panel is not re-laid
            /// out for each row. A null expression leaves no rows at all, while an empty block or a
            /// condition with no sub-expressions gets one blank row. The summary is refreshed once
            /// more after layout resumes.
            /// </summary>
            private void LoadExpression(Expr? expr)
            {
                using (DeferLayout(true))
                {
                    ClearRows();

                    if (expr != null)
                    {
                        if (_owner.Mode == ExprDialogMode.Block)
                        {
                            var block = (Block)expr;
                            if (block.SubExpressionCount == 0)
                            {
                                AddRow(null, -1);
                            }
                            else
                            {
                                foreach (var subExpression in block.SubExpressions)
                                    AddRow(subExpression, -1);
                            }
                        }
                        else if (_owner.Mode == ExprDialogMode.Condition)
                        {
                            var subExprs = ExprFunctions.ToSubExprs(expr);
                            if (subExprs == null || subExprs.Count == 0)
                            {
                                AddRow(null, -1);
                            }
                            else
                            {
                                foreach (var subExpr in subExprs)
                                    AddRow(subExpr, -1);

                                // The operator comes from the top-level expression, so a single
                                // comparison such as Equals maps to index 0, the And label.
                                OperatorSelector.SelectedIndex = GetOperation(expr) != LogicalComparison.Or ? 0 : 1;
                            }
                        }
                    }
                }

                _owner.UpdateSummary();
            }

            /// <summary>
            /// New editors share the dialog's context and mode. With no expression, the editor
            /// starts from the dialog's read operation and target. An index of -1 means just before
            /// the list's final item: with two rows plus that item (3 items), the row goes to index
            /// 2, which is also the end of Rows.
            /// </summary>
            private ExpressionRowEditor AddRow(Expr? expr, int index = -1)
            {
                using (_rowList.DeferLayout(true))
                {
                    var editor = new ExpressionRowEditor((DiagramModel)_owner.Diagram.GetParent(), _owner.Client, true, false, false, null);
                    editor.Context = _owner._expressionContext;
                    editor.Mode = _owner.Mode;

                    if (expr != null)
                        editor.Expression = expr;
                    else
                        editor.InitializeDefault(_owner.ReadValueOperation, _owner.Target);

                    if (index < 0)
                        index = _rowList.ItemCount - 1;

                    var row = new ConditionRow(editor);
                    _rowList.InsertItem(index, row);
                    Rows.Insert(index, row);
                    Subscribe(editor);
                    _owner.UpdateSummary();
                    // Resizing to the preferred height after each insert lets the panel grow with
                    // its rows.
                    Height = PreferredHeight;
                    return editor;
                }
            }

            /// <summary>
            /// Must stay symmetric with Unsubscribe; every editor that leaves the panel has to be
            /// unsubscribed.
            /// </summary>
            private void Subscribe(ExpressionRowEditor editor)
            {
                editor.AddRequested += OnAddRequested;
                editor.ExpressionChanged += OnExpressionChanged;
                editor.RemoveRequested += OnRemoveRequested;
                editor.Activated += OnEditorActivated;
            }

            private void Unsubscribe(ExpressionRowEditor editor)
            {
                editor.ExpressionChanged -= OnExpressionChanged;
                editor.AddRequested -= OnAddRequested;
                editor.RemoveRequested -= OnRemoveRequested;
                editor.Activated -= OnEditorActivated;
            }

            private void OnExpressionChanged(object? sender, EventArgs e)
            {
                _owner.UpdateSummary();
            }

            /// <summary>
            /// The add button passes itself as sender, so it appends a blank row. A row editor
            /// instead inserts a copy of its own expression directly after its row: the editor's
            /// parent's parent is its ConditionRow, so a request from index 0 inserts at 1.
            /// </summary>
            private void OnAddRequested(object? sender, EventArgs e)
            {
                var editor = sender as ExpressionRowEditor;
                if (editor == null)
                {
                    AddRow(null, -1);
                    return;
                }

                AddRow(editor.Expression, _rowList.IndexOf(editor.Parent.Parent) + 1);
            }

            /// <summary>
            /// Rebuilds Rows from the list's current item order, keeping only items whose content
            /// is a ConditionRow, so other list items are skipped.
            /// </summary>
            private void OnRowsReordered(object? sender, ReorderEventArgs e)
            {
                var rows = new List<ConditionRow>();
                foreach (var item in _rowList.Items)
                {
                    var row = item.Content as ConditionRow;
                    if (row != null)
                        rows.Add(row);
                }

                Rows = rows;
                _owner.UpdateSummary();
            }

            /// <summary>
            /// Looks up the row whose editor raised the request, detaches the editor's handlers,
            /// removes that row from the list and refreshes the summary.
            /// </summary>
            private void OnRemoveRequested(object? sender, EventArgs e)
            {
                var editor = (ExpressionRowEditor)sender!;
                var matchingRows = Rows.FindAll(row => row.Editor == editor);
                Unsubscribe(editor);
                _rowList.RemoveItem(matchingRows.First());
                _owner.UpdateSummary();
            }

            /// <summary>
            /// Deactivates every other editor, so after activation only the sender remains active.
            /// </summary>
            private void OnEditorActivated(object? sender, EventArgs e)
            {
                foreach (var row in Rows)
                {
                    if (row.Editor == sender)
                        continue;
                    row.Editor.Deactivate();
                }
            }

            /// <summary>
            /// Rows is cleared only after the loop, because changing a List while enumerating it
            /// throws.
            /// </summary>
            private void ClearRows()
            {
                using (_rowList.DeferLayout(true))
                {
                    foreach (var row in Rows)
                    {
                        Unsubscribe(row.Editor);
                        _rowList.RemoveItem(row);
                    }
                }

                Rows.Clear();
            }

            /// <summary>
            /// The description is written before the condition, and the condition is rebuilt from
            /// the rows in the current mode.
            /// </summary>
            public void ApplyToCase()
            {
                Case.Description = DescriptionTextBox.Text;
                Case.Condition = Expression;
            }

            /// <summary>
            /// Keeps the list's final item in place: no drag adorner is created when that item is
            /// the one dragged, and a drop at index Count, past the end, is ignored.
            /// </summary>
            private class ConditionRowList : ReorderableListContainer
            {
                protected override DragAdorner? CreateDragAdorner()
                {
                    if (Items.DraggedIndex == Items.Count() - 1)
                        return null;
                    return base.CreateDragAdorner();
                }

                protected internal override void OnItemDropped(ReorderEventArgs e)
                {
                    if (DropIndex != Items.Count())
                        base.OnItemDropped(e);
                }
            }

            /// <summary>
            /// One condition row with its move handle.
            /// </summary>
            public class ConditionRow : GridContainer
            {
                private readonly ExpressionRowEditor _editor;
                private readonly PictureBox2 _moveHandle;

                public ExpressionRowEditor Editor => _editor;

                private PictureBox2 MoveHandle => _moveHandle;

                public ConditionRow(ExpressionRowEditor editor)
                {
                    SetRowDefinitions(new[] { GridSizing.GridSize.Absolute(46d, double.MinValue) });
                    SetColumnDefinitions(new[] { GridSizing.GridSize.Absolute(25d, double.MinValue), GridSizing.GridSize.Fill });
                    _editor = editor;

                    var moveHandle = new PictureBox2(Images.move_handler);
                    moveHandle.Visible = false;
                    _moveHandle = moveHandle;

                    var content = new AlignContainer(LayoutAlignment.Stretch, LayoutAlignment.Center, default);
                    content.Content = Editor;
                    AddRange(new Qw3.kwG[] { MoveHandle, content });
                }

                /// <summary>
                /// Shows the move handle only while the pointer is over the row, and invalidates so
                /// the change is repainted at once.
                /// </summary>
                protected override void OnMouseOverChanged(EventArgs e)
                {
                    MoveHandle.Visible = IsMouseOver;
                    Invalidate(false, false);
                }

                /// <summary>
                /// Draws a one-unit border along the row's bottom edge to separate it from the next
                /// row.
                /// </summary>
                public override void OnPaint(RenderTarget screen)
                {
                    base.OnPaint(screen);

                    var pen = new Pen(UiResources.Colors.PrimaryBorderColor, 1d);
                    var graphics = screen.CreateGraphics();
                    graphics.DrawLine(pen, new Point2D(0d, Bounds.Bottom), new Point2D(Width, Bounds.Bottom));
                }
            }
        }
    }
}
