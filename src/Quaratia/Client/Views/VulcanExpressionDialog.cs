/*
 * Edits a single comparison as a grid of child views: a left value picker, an operator dropdown or
 * a fixed operator label, then either a right value picker or a validation view, plus add and
 * remove buttons in actions mode. When the left value changes, the operator list and the right
 * side's allowed operations and suggested value are rebuilt, and then ValueChanged is raised. Mode
 * decides the shape of Expression: in Condition mode it reads and writes a BinaryExpr or an FCall
 * for location, contains or validation checks, and in Action mode an FCall named after the left
 * read operation. Mode must be set before Expression is assigned, because the setter dispatches on
 * it.
 */
#nullable disable
using Quaratia.Client;
using Quaratia.Client.Forms;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Localization;
using V0H;
using ClickEventArgs = global::C20.a2t;
using IconButton = global::sWC.MWO;
using StringHelper = global::MelsaVan.StringExtensions;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;
using ModelObject = global::eI6b.FI6j;
using Quaratia.Utils;
using WidgetPath = global::CF6.oFZ;
using PanelDiagram = global::yYd.cYx;

namespace Quaratia.Client.Views
{
  public class VulcanExpressionDialog : GridView
  {
    /// <summary>
    /// Operators offered for text and length values. They are also the dropdown's starting items,
    /// with index 0 (EQUAL) selected when the views are built.
    /// </summary>
    private static readonly string[] TEXT_OPERATORS = new string[10]
    {
      IxConstants.EQUAL,
      IxConstants.NOT_EQUAL,
      IxConstants.CONTAINS,
      IxConstants.NOT_CONTAINS,
      IxConstants.LESS_THAN,
      IxConstants.GREATER_THAN,
      IxConstants.LESS_THAN_EQUAL,
      IxConstants.GREATER_THAN_EQUAL,
      IxConstants.IS,
      IxConstants.NOT_IS
    };
    private static readonly string[] EQ_OPERATORS = new string[2]
    {
      IxConstants.EQUAL,
      IxConstants.NOT_EQUAL
    };
    /// <summary>
    /// These three names refer to the same array instance as EQ_OPERATORS. They exist so that
    /// UpdateOperators can map each left operation to its own list, and a change to one array would
    /// show up in all of them.
    /// </summary>
    private static readonly string[] PANEL_STATE_OPERATORS = VulcanExpressionDialog.EQ_OPERATORS;
    private static readonly string[] KEY_OPERATORS = VulcanExpressionDialog.EQ_OPERATORS;
    private static readonly string[] ADAPTIVE_VIEW_OPERATORS = VulcanExpressionDialog.EQ_OPERATORS;
    /// <summary>
    /// Used for DragCursor left values; AT_OPERATORS, used for WidgetRectangle, is its subset
    /// without ENTERS and LEAVES.
    /// </summary>
    private static readonly string[] LOCATION_EVENTS = new string[4]
    {
      IxConstants.ENTERS,
      IxConstants.LEAVES,
      IxConstants.OVER,
      IxConstants.NOT_OVER
    };
    private static readonly string[] AT_OPERATORS = new string[2]
    {
      IxConstants.OVER,
      IxConstants.NOT_OVER
    };
    /// <summary>
    /// Right-hand choices for length values and text literals. Unlike TEXT_VALUE_OPERATIONS it has
    /// no check or error state reads.
    /// </summary>
    private static readonly List<ReadValueOperation> VALUE_OPERATIONS = new List<ReadValueOperation>
    {
      ReadValueOperation.TextLiteral,
      ReadValueOperation.ValueOfVariable,
      ReadValueOperation.LengthOfVariable,
      ReadValueOperation.WidgetText,
      ReadValueOperation.FocusedWidgetText,
      ReadValueOperation.LengthOfObject,
      ReadValueOperation.SelectedOption,
      ReadValueOperation.PanelState
    };
    private static readonly List<ReadValueOperation> TEXT_VALUE_OPERATIONS = new List<ReadValueOperation>
    {
      ReadValueOperation.TextLiteral,
      ReadValueOperation.ValueOfVariable,
      ReadValueOperation.LengthOfVariable,
      ReadValueOperation.WidgetText,
      ReadValueOperation.FocusedWidgetText,
      ReadValueOperation.LengthOfObject,
      ReadValueOperation.SelectedOption,
      ReadValueOperation.CheckDisabled,
      ReadValueOperation.CheckState,
      ReadValueOperation.PanelState,
      ReadValueOperation.ErrorState
    };
    /// <summary>
    /// Same as TEXT_VALUE_OPERATIONS plus RichTextLiteral. It is used only when the left side reads
    /// WidgetText in a non-Condition mode and the widget is not a PlainTextObject. TextLiteral
    /// stays first because UpdateRightValueCases falls back to the first allowed operation.
    /// </summary>
    private static readonly List<ReadValueOperation> RICH_TEXT_VALUE_OPERATIONS = new List<ReadValueOperation>
    {
      ReadValueOperation.TextLiteral,
      ReadValueOperation.RichTextLiteral,
      ReadValueOperation.ValueOfVariable,
      ReadValueOperation.LengthOfVariable,
      ReadValueOperation.WidgetText,
      ReadValueOperation.FocusedWidgetText,
      ReadValueOperation.LengthOfObject,
      ReadValueOperation.SelectedOption,
      ReadValueOperation.CheckDisabled,
      ReadValueOperation.CheckState,
      ReadValueOperation.PanelState,
      ReadValueOperation.ErrorState
    };
    private readonly ExpressionHost fHostElement;
    private readonly bool fIsActionsMode;
    private readonly bool fIsPlaceholderMode;
    /// <summary>
    /// True only when placeholder mode and conditional if/else are both requested. It enables the
    /// operator dropdown in non-actions mode and is passed negated to the right value picker.
    /// </summary>
    private readonly bool fIsPlaceholderInputConditionMode;
    private DropDown fOperatorComboBox;
    private TextLabel fOperatorLabel;
    private ValueCasesView fLeftValueCases;
    private ExprDialogMode fExprDialogMode;
    private WidgetContext fContext;
    private ValidationView fValidationView;
    private ValueCasesView fRightValueCases;
    private readonly EventStub fValueChangedEventStub;
    private readonly EventStub fAddClickedEventStub;
    private readonly EventStub fRemoveClickedEventStub;
    private readonly EventStub fActivatedEventStub;
    private DocumentData fData;
    private ButtonStrip fButtonStrip;
    /// <summary>
    /// True when the right value is empty or equal to the left widget's current text.
    /// UpdateRightValueCases reads it to decide whether to overwrite the right value with the
    /// widget's text or to keep the user's edit.
    /// </summary>
    private bool fRightValueIsDefault;
    private bool fIgnoreCase;
    private XamlClient fClient;

    public XamlClient Client
    {
      get => this.fClient;
      // The constructor assigns Client before InitSubViews creates the pickers, so both may still
      // be null here. InitSubViews copies the client into them itself.
      set
      {
        this.fClient = value;
        if (this.fLeftValueCases != null)
          this.fLeftValueCases.Client = this.Client;
        if (this.fRightValueCases == null)
          return;
        this.fRightValueCases.Client = this.Client;
      }
    }

    public event EventHandler ValueChanged
    {
      add => this.fValueChangedEventStub.Add(value, true);
      remove => this.fValueChangedEventStub.Remove(value);
    }

    public event EventHandler AddClicked
    {
      add => this.fAddClickedEventStub.Add(value, true);
      remove => this.fAddClickedEventStub.Remove(value);
    }

    public event EventHandler RemoveClicked
    {
      add => this.fRemoveClickedEventStub.Add(value, true);
      remove => this.fRemoveClickedEventStub.Remove(value);
    }

    public event EventHandler Activated
    {
      add => this.fActivatedEventStub.Add(value, true);
      remove => this.fActivatedEventStub.Remove(value);
    }

    private void RaiseValueChangedEvent() => this.fValueChangedEventStub.Raise((object) this, EventArgs.Empty);

    private void RaiseRemoveClickedEvent() => this.fRemoveClickedEventStub.Raise((object) this, EventArgs.Empty);

    private void RaiseAddClickedEvent() => this.fAddClickedEventStub.Raise((object) this, EventArgs.Empty);

    /// <summary>
    /// Passes the child picker's event args through unchanged, so subscribers see the original
    /// Activated args.
    /// </summary>
    protected void RaiseActivatedEvent(EventArgs e) => this.fActivatedEventStub.Raise((object) this, e);

    /// <summary>
    /// The subviews are created with the current Data and Context, and both are still unset at that
    /// point. Callers set Context afterwards, and its setter forwards the value to both pickers.
    /// </summary>
    public VulcanExpressionDialog(
      ExpressionHost hostElement,
      XamlClient client,
      bool isActionsMode = true,
      bool isPlaceholderMode = false,
      bool isForConditionalIfElse = false,
      IEnumerable<ReadValueOperation> operations = null)
    {
      this.fValueChangedEventStub = new EventStub();
      this.fAddClickedEventStub = new EventStub();
      this.fRemoveClickedEventStub = new EventStub();
      this.fActivatedEventStub = new EventStub();
      this.UsesGridLayout = true;
      this.Client = client;
      this.fHostElement = hostElement;
      this.fIsActionsMode = isActionsMode;
      this.fIsPlaceholderMode = isPlaceholderMode;
      this.fIsPlaceholderInputConditionMode = this.fIsPlaceholderMode & isForConditionalIfElse;
      // Placeholder mode stacks the parts vertically in one column, and the other mode lines them
      // up in one row. With actions the four tracks hold the left picker, a fixed operator cell of
      // 130, the right side, and a fixed button cell (50 tall or 76 wide).
      if (this.fIsPlaceholderMode)
      {
        this.SetColumnDefinitions(new GridSizing.GridSize[1]
        {
          GridSizing.GridSize.Auto
        });
        GridSizing.GridSize[] rows;
        if (!this.fIsActionsMode)
        {
          if (!this.fIsPlaceholderInputConditionMode)
            rows = new GridSizing.GridSize[1]
            {
              GridSizing.GridSize.Star
            };
          else
            rows = new GridSizing.GridSize[2]
            {
              GridSizing.GridSize.Star,
              GridSizing.GridSize.Star
            };
        }
        else
          rows = new GridSizing.GridSize[4]
          {
            GridSizing.GridSize.Auto,
            GridSizing.GridSize.Fixed(130d, double.MinValue),
            GridSizing.GridSize.Auto,
            GridSizing.GridSize.Fixed(50d, double.MinValue)
          };
        this.SetRowDefinitions(rows);
      }
      else
      {
        this.SetRowDefinitions(new GridSizing.GridSize[1]
        {
          GridSizing.GridSize.Star
        });
        GridSizing.GridSize[] columns;
        if (!this.fIsActionsMode)
          columns = new GridSizing.GridSize[1]
          {
            GridSizing.GridSize.Auto
          };
        else
          columns = new GridSizing.GridSize[4]
          {
            GridSizing.GridSize.Auto,
            GridSizing.GridSize.Fixed(130d, double.MinValue),
            GridSizing.GridSize.Auto,
            GridSizing.GridSize.Fixed(76d, double.MinValue)
          };
        this.SetColumnDefinitions(columns);
      }
      this.InitSubViews();
      // Runs after InitSubViews because the Mode setter uses the left picker and swaps the
      // operator views.
      this.Mode = ExprDialogMode.Action;
      // A null operations argument becomes an empty list, which RightValueOperations treats as no
      // restriction.
      this.AllowedOperations = operations?.ToList() ?? new List<ReadValueOperation>();
    }

    public bool AddBoolValue
    {
      // Write-only switch: false does nothing, so once booleans are included this property cannot
      // take them out again.
      set
      {
        if (!value)
          return;
        this.fLeftValueCases.IncludeBooleanValue(true);
        this.fRightValueCases.IncludeBooleanValue(true);
      }
    }

    public DocumentData Data
    {
      get => this.fData;
      set => this.fData = value;
    }

    public WidgetContext Context
    {
      get => this.fContext;
      set
      {
        this.fContext = value;
        this.fLeftValueCases.Context = value;
        this.fRightValueCases.Context = value;
      }
    }

    public void OpenLeftValuePicker() => this.fLeftValueCases.OpenValuePicker();

    public void FocusRightValueEditor() => this.fRightValueCases.FocusValueEditor();

    public void SelectRightValueText() => this.fRightValueCases.SelectValueText();

    public void ResetRightValue() => this.fRightValueCases.ResetValue();

    public ExprDialogMode Mode
    {
      get => this.fExprDialogMode;
      set
      {
        // Action mode restricts the left picker to seven widget and variable reads and shows the
        // fixed label. Condition mode opens it to sixteen reads, including key, drag, rectangle
        // and adaptive view, and shows the dropdown. Any other mode only updates the right side's
        // location operations.
        this.fExprDialogMode = value;
        if (this.fExprDialogMode == ExprDialogMode.Action)
        {
          this.fLeftValueCases.IncludeOnlyValueOperations((IEnumerable<ReadValueOperation>) new ReadValueOperation[7]
          {
            ReadValueOperation.CheckState,
            ReadValueOperation.CheckDisabled,
            ReadValueOperation.SelectedOption,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.WidgetText,
            ReadValueOperation.FocusedWidgetText,
            ReadValueOperation.ErrorState
          });
          this.ShowOperatorLabel();
        }
        else if (this.Mode == ExprDialogMode.Condition)
        {
          this.fLeftValueCases.IncludeOnlyValueOperations((IEnumerable<ReadValueOperation>) new ReadValueOperation[16]
          {
            ReadValueOperation.TextLiteral,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.LengthOfVariable,
            ReadValueOperation.WidgetText,
            ReadValueOperation.FocusedWidgetText,
            ReadValueOperation.LengthOfObject,
            ReadValueOperation.SelectedOption,
            ReadValueOperation.CheckDisabled,
            ReadValueOperation.ErrorState,
            ReadValueOperation.CheckState,
            ReadValueOperation.PanelState,
            ReadValueOperation.WidgetVisibility,
            ReadValueOperation.KeyPressed,
            ReadValueOperation.DragCursor,
            ReadValueOperation.WidgetRectangle,
            ReadValueOperation.AdaptiveView
          });
          this.ShowOperatorComboBox();
        }
        this.fRightValueCases.AddWidgetLocationOperations(this.Mode == ExprDialogMode.Action);
      }
    }

    public bool IsComplete
    {
      get
      {
        // The left side needs both an operation and a value. When the operator is IS outside
        // Action mode, the right side is not checked, because the validation view stands in its
        // place. In every other case the right operation and value must also be set.
        if (this.fLeftValueCases.CurrentValueOperation == ReadValueOperation.None || this.fLeftValueCases.Value == null)
          return false;
        if (this.fExprDialogMode != ExprDialogMode.Action && this.fOperatorComboBox.SelectedItem == IxConstants.IS && this.fOperatorComboBox.SelectedItem != IxConstants.NOT_IS)
          return true;
        return this.fRightValueCases.CurrentValueOperation != ReadValueOperation.None && this.fRightValueCases.Value != null;
      }
    }

    public Expr Expression
    {
      get
      {
        // Each read builds a new expression tree from the current view state. Modes other than
        // Condition and Action yield null.
        if (this.Mode == ExprDialogMode.Condition)
          return this.CreateConditionExpression();
        if (this.Mode == ExprDialogMode.Action)
          return (Expr) this.CreateActionExpression();
        return (Expr) null;
      }
      set
      {
        ExprDialogMode mode = this.Mode;
        if (mode == ExprDialogMode.Action)
        {
          // In Action mode the value must be an FCall or null, because the explicit cast throws
          // for any other Expr. Null clears the left side.
          this.SetActionExpression((FCall) value);
        }
        else
        {
          if (mode != ExprDialogMode.Condition)
            return;
          this.SetConditionExpression(value);
        }
      }
    }

    private void InitSubViews()
    {
      // Layout is held off while all children are created and attached, so the grid is measured
      // once at the end.
      using (this.ProhibitLayout(true))
      {
        DropDown comboBox = new DropDown();
        comboBox.SetReadOnly(true);
        comboBox.SetAllowsCustomText(false);
        comboBox.SetShowsArrow(true);
        comboBox.SetItems(VulcanExpressionDialog.TEXT_OPERATORS);
        comboBox.SelectIndex(0);
        comboBox.SetWidth(150d);
        // The gap follows the stacking direction: below the dropdown when vertical, to its right
        // when horizontal.
        comboBox.SetMargin(this.fIsPlaceholderMode ? new Thickness(0d, 0d, 0d, 18d) : new Thickness(0d, 0d, 18d, 0d));
        this.fOperatorComboBox = comboBox;
        this.fOperatorComboBox.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(this.operator_changed);
        AttachedProperties.SetValue<int>(this.fOperatorComboBox, GridProperties.Row, 0);
        AttachedProperties.SetValue<int>(this.fOperatorComboBox, GridProperties.Column, this.fIsPlaceholderMode ? 0 : 1);
        this.AddSubview(this.fOperatorComboBox);
        // The fixed label shares the dropdown's grid cell. ShowOperatorLabel and
        // ShowOperatorComboBox swap which of the two is attached.
        TextLabel label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
        label.SetWraps(false);
        label.Width = 40d;
        label.Text = Localizer.Translate(StringTable.Get(88602));
        this.fOperatorLabel = label;
        AttachedProperties.SetValue<int>(this.fOperatorLabel, GridProperties.Row, 0);
        AttachedProperties.SetValue<int>(this.fOperatorLabel, GridProperties.Column, this.fIsPlaceholderMode ? 0 : 1);
        this.AddSubview(this.fOperatorLabel);
        ValueCasesView rightValueCases = new ValueCasesView(this.fIsPlaceholderMode, !this.fIsPlaceholderInputConditionMode);
        rightValueCases.Data = this.Data;
        rightValueCases.Client = this.Client;
        rightValueCases.HostElement = this.fHostElement;
        rightValueCases.Context = this.Context;
        this.fRightValueCases = rightValueCases;
        this.fRightValueCases.ValueChanged += new EventHandler(this.rightValueCases_ValueChanged);
        this.fRightValueCases.Activated += new EventHandler(this.rightValueCases_Activated);
        this.AddSubview(this.fRightValueCases);
        this.fValidationView = new ValidationView();
        this.fValidationView.Changed += new EventHandler(this.validation_changed);
        this.AddSubview(this.fValidationView);
        // The left picker is created last, after the right picker and the validation view exist,
        // so its handlers never see those fields as null. ShowRightValueCases then attaches the
        // right side and runs the first refresh.
        this.InitLeftValueCases();
        this.ShowOperatorComboBox();
        this.ShowRightValueCases();
        this.InitButtons();
      }
    }

    private void InitButtons()
    {
      // Buttons exist only in actions mode, so fButtonStrip stays null otherwise.
      if (!this.fIsActionsMode)
        return;
      ButtonStrip buttonStrip = new ButtonStrip(false, 0d, true, (IEnumerable<IToolbarItem>) null);
      buttonStrip.SetSpacing(8d);
      buttonStrip.SetBordered(false);
      this.fButtonStrip = buttonStrip;
      IconButton addButton = new IconButton(IconResources.add, AxSize.Empty, false, false, (Func<AxImage, AxImage>) null);
      // The add button is marked default, while the delete button is drawn without a border. Both
      // are fixed at 26 by 26 through their size and minimum size.
      addButton.SetIsDefault(true);
      addButton.ToolTip = Localizer.Translate(StringTable.Get(88622));
      addButton.Size = new AxSize(26d, 26d);
      addButton.Clicked += new EventHandler<ClickEventArgs>(this.addButton_Click);
      addButton.SetMinimumSize(new AxSize(26d, 26d));
      IconButton deleteButton = new IconButton(IconResources.delete, AxSize.Empty, false, false, (Func<AxImage, AxImage>) null);
      deleteButton.SetShowsBorder(false);
      deleteButton.ToolTip = Localizer.Translate(StringTable.Get(87318));
      deleteButton.Clicked += new EventHandler<ClickEventArgs>(this.deleteButton_Click);
      AxSize buttonSize = new AxSize(26d, 26d);
      deleteButton.SetMinimumSize(buttonSize);
      deleteButton.Size = buttonSize;
      this.fButtonStrip.SetItems(new IToolbarItem[2]
      {
        addButton,
        deleteButton
      });
      this.AttachSubview(this.fButtonStrip, true);
      this.AddSubview(this.fButtonStrip);
    }

    /// <summary>
    /// Overridden with an empty body that does not call the base, so a style change triggers
    /// nothing in this view.
    /// </summary>
    protected override void OnStyleChanged(EventArgs e)
    {
    }

    private void addButton_Click(object sender, ClickEventArgs e) => this.RaiseAddClickedEvent();

    private void deleteButton_Click(object sender, ClickEventArgs e) => this.RaiseRemoveClickedEvent();

    /// <summary>
    /// Despite their names, these two helpers differ only in which picker receives the operation:
    /// the first sets the left picker, the second sets the right one.
    /// </summary>
    public void SendOperationToWidget(ReadValueOperation op, object value) => this.fLeftValueCases.AddValueOperationForWidget(op, value);

    public void SendOperationToVariable(ReadValueOperation op, object value) => this.fRightValueCases.AddValueOperationForWidget(op, value);

    public void ClosePopups()
    {
      this.fLeftValueCases.ClosePopup();
      this.fRightValueCases.ClosePopup();
    }

    private void InitLeftValueCases()
    {
      ValueCasesView leftValueCases = new ValueCasesView(this.fIsPlaceholderMode, true);
      leftValueCases.Data = this.Data;
      leftValueCases.Client = this.Client;
      leftValueCases.HostElement = this.fHostElement;
      leftValueCases.IncludeOnlyValueOperations((IEnumerable<ReadValueOperation>) new ReadValueOperation[7]
      {
        ReadValueOperation.CheckState,
        ReadValueOperation.SelectedOption,
        ReadValueOperation.CheckDisabled,
        ReadValueOperation.ValueOfVariable,
        ReadValueOperation.WidgetText,
        ReadValueOperation.FocusedWidgetText,
        ReadValueOperation.ErrorState
      });
      this.fLeftValueCases = leftValueCases;
      this.fLeftValueCases.ValueChanged += new EventHandler(this.leftValueCases_ValueChanged);
      this.fLeftValueCases.Activated += new EventHandler(this.leftValueCases_Activated);
      this.fLeftValueCases.Context = this.Context;
      if (this.fIsActionsMode)
        this.AttachSubview(this.fLeftValueCases, true);
      this.AddSubview(this.fLeftValueCases);
    }

    private void leftValueCases_Activated(object sender, EventArgs e)
    {
      // Opening one picker closes the other's popup, so at most one popup from this dialog stays
      // open.
      this.fRightValueCases.ClosePopup();
      this.RaiseActivatedEvent(e);
    }

    private void leftValueCases_ValueChanged(object sender, EventArgs e)
    {
      // Operators are refreshed before the right side so both match the new left operation before
      // listeners hear of the change.
      this.UpdateOperators();
      this.UpdateRightValueCases();
      this.RaiseValueChangedEvent();
    }

    private void UpdateOperators()
    {
      // With no left value, or a NullLiteral, the dropdown is disabled but keeps its current
      // items.
      if (this.fLeftValueCases.Value == null || this.fLeftValueCases.Value is NullLiteral)
      {
        this.fOperatorComboBox.SetEnabled(false);
        return;
      }
      string[] operators = (string[]) null;
      // Left operations without a case, such as BooleanLiteral, leave the items unchanged but
      // still re-enable the dropdown.
      switch (this.fLeftValueCases.CurrentValueOperation)
      {
        case ReadValueOperation.ValueOfVariable:
        case ReadValueOperation.WidgetText:
        case ReadValueOperation.SelectedOption:
        case ReadValueOperation.FocusedWidgetText:
        case ReadValueOperation.LengthOfVariable:
        case ReadValueOperation.LengthOfObject:
        case ReadValueOperation.TextLiteral:
          operators = VulcanExpressionDialog.TEXT_OPERATORS;
          break;
        case ReadValueOperation.CheckState:
        case ReadValueOperation.ErrorState:
        case ReadValueOperation.WidgetVisibility:
        case ReadValueOperation.CheckDisabled:
          operators = VulcanExpressionDialog.EQ_OPERATORS;
          break;
        case ReadValueOperation.PanelState:
          operators = VulcanExpressionDialog.PANEL_STATE_OPERATORS;
          break;
        case ReadValueOperation.DragCursor:
          operators = VulcanExpressionDialog.LOCATION_EVENTS;
          break;
        case ReadValueOperation.WidgetRectangle:
          operators = VulcanExpressionDialog.AT_OPERATORS;
          break;
        case ReadValueOperation.KeyPressed:
          operators = VulcanExpressionDialog.KEY_OPERATORS;
          break;
        case ReadValueOperation.AdaptiveView:
          operators = VulcanExpressionDialog.ADAPTIVE_VIEW_OPERATORS;
          break;
      }
      if (operators != null && operators.Length != 0)
      {
        // The previous choice is kept if the new list has it. Otherwise the first entry is
        // selected. For example, switching from a text read with CONTAINS to CheckState selects
        // EQUAL, while NOT_EQUAL would survive the switch.
        string text = this.fOperatorComboBox.Text;
        this.fOperatorComboBox.SetItems(operators);
        string selected = operators.Contains<string>(text) ? text : operators[0];
        this.fOperatorComboBox.SelectIndex(this.fOperatorComboBox.Items.ToList<string>().IndexOf(selected));
      }
      this.fOperatorComboBox.SetEnabled(true);
    }

    private void ShowOperatorComboBox()
    {
      // Only actions mode and placeholder input-condition mode ever show the dropdown. Other
      // layouts keep whatever was attached.
      if (!this.fIsActionsMode && !this.fIsPlaceholderInputConditionMode)
        return;
      // The label's attachment is tested through Parent and the dropdown's through Superview. Both
      // checks keep attaching and removing idempotent.
      if (this.fOperatorLabel.Parent != null)
        this.RemoveSubview(this.fOperatorLabel);
      if (this.fOperatorComboBox.Superview != null)
        return;
      this.AttachSubview(this.fOperatorComboBox, true);
    }

    private void operator_changed(object sender, EventArgs e)
    {
      this.RaiseValueChangedEvent();
      // The selection handler is hooked up before the right picker and the validation view are
      // created. This guard skips the view swap while either one is still missing.
      if (this.fValidationView == null || this.fRightValueCases == null)
        return;
      // IS and NOT_IS test the left value against a validation rule, so the validation view
      // replaces the right value picker.
      if (this.fOperatorComboBox.SelectedItem == IxConstants.IS || this.fOperatorComboBox.SelectedItem == IxConstants.NOT_IS)
        this.ShowValidationView();
      else
        this.ShowRightValueCases();
    }

    private void ShowOperatorLabel()
    {
      if (!this.fIsActionsMode)
        return;
      if (this.fOperatorComboBox.Superview != null)
        this.RemoveSubview(this.fOperatorComboBox);
      if (this.fOperatorLabel.Parent != null)
        return;
      this.AttachSubview(this.fOperatorLabel, true);
    }

    private void ShowRightValueCases()
    {
      // The right side is refreshed only when it is newly attached. Calling this again while it is
      // already shown does nothing.
      if (this.fValidationView.Superview != null)
        this.RemoveSubview(this.fValidationView);
      if (this.fRightValueCases.Superview != null)
        return;
      this.AttachSubview(this.fRightValueCases, true);
      this.UpdateRightValueCases();
    }

    private void rightValueCases_Activated(object sender, EventArgs e)
    {
      this.fLeftValueCases.ClosePopup();
      this.RaiseActivatedEvent(e);
    }

    private void rightValueCases_ValueChanged(object sender, EventArgs e)
    {
      // The default flag is recomputed before listeners run, so a later left-side refresh knows
      // whether the user has edited the right value.
      this.UpdateRightValueIsDefault();
      this.RaiseValueChangedEvent();
    }

    private void UpdateRightValueIsDefault()
    {
      // Only WidgetText left values can have a default right value. For any other operation the
      // flag keeps its last state.
      if (this.fLeftValueCases.CurrentValueOperation != ReadValueOperation.WidgetText)
        return;
      WidgetPath widgetPath = (WidgetPath) this.fLeftValueCases.Value;
      DiagramObject widget;
      if (widgetPath == null)
      {
        widget = (DiagramObject) null;
      }
      else
      {
        // If the path does not resolve to a widget and q0JQ() holds, the widget comes from the
        // left picker's context target instead.
        widget = (DiagramObject) widgetPath.j0JW(null);
        if (widget == null)
          widget = widgetPath.q0JQ() ? this.fLeftValueCases.Context.GetTarget() as DiagramObject : (DiagramObject) null;
      }
      // A missing widget or an empty right side counts as default, so the next refresh may fill in
      // the widget's text.
      if (widget == null || this.fRightValueCases.Value == null)
      {
        this.fRightValueIsDefault = true;
        return;
      }
      // The cast assumes that every resolved widget implements IHasText. For example, with widget
      // text "Hello", a right value of "Hello" or "" counts as default, and "Hi" does not.
      IHasText hasText = (IHasText) widget;
      AttributedString attributedValue = this.fRightValueCases.Value as AttributedString;
      if (attributedValue != null)
      {
        this.fRightValueIsDefault = attributedValue.IsEmpty() || attributedValue == hasText.AttributedString;
      }
      else
      {
        string textValue = this.fRightValueCases.Value as string;
        this.fRightValueIsDefault = !StringHelper.HasValue(textValue) || textValue == hasText.Text;
      }
    }

    public bool IgnoreCase
    {
      // Read only when condition expressions are built. Loading an expression removes ToLowerCase
      // wrappers but never sets this flag.
      get => this.fIgnoreCase;
      set => this.fIgnoreCase = value;
    }

    private void ShowValidationView()
    {
      if (this.fRightValueCases.Superview != null)
        this.RemoveSubview(this.fRightValueCases);
      if (this.fValidationView.Superview != null)
        return;
      this.AttachSubview(this.fValidationView, true);
      // The right picker is refreshed even though it is now detached, so it is already in step
      // with the left value if it is shown again.
      this.UpdateRightValueCases();
    }

    private void validation_changed(object sender, EventArgs e) => this.RaiseValueChangedEvent();

    private IEnumerable<DynamicPanelDiagramLiteral> CreatePanelDiagramLiterals(
      WidgetPath path,
      DynamicPanel panel)
    {
      // Lazy iterator: panel.PanelDiagrams is read only when the consumer enumerates. Each diagram
      // produces one literal that carries the same path and that diagram's EmsJ() value.
      foreach (PanelDiagram diagram in panel.PanelDiagrams)
        yield return new DynamicPanelDiagramLiteral((IExprParent) this.fHostElement, path, diagram.EmsJ());
    }

    /// <summary>
    /// Filled once in the constructor. When it is empty, every list given to RightValueOperations
    /// is used as is.
    /// </summary>
    private List<ReadValueOperation> AllowedOperations { get; }

    private IEnumerable<ReadValueOperation> RightValueOperations
    {
      // The getter returns what the picker reports as available, not necessarily the sequence last
      // assigned.
      get => this.fRightValueCases.AvailableOperations;
      set
      {
        ValueCasesView rightValueCases = this.fRightValueCases;
        // Intersect keeps the order of AllowedOperations, which matters because the first entry
        // becomes the fallback operation. For example, allowed [ValueOfVariable, TextLiteral] with
        // TEXT_VALUE_OPERATIONS gives [ValueOfVariable, TextLiteral], so the fallback is
        // ValueOfVariable.
        IEnumerable<ReadValueOperation> operations = this.AllowedOperations.Count != 0 ? this.AllowedOperations.Intersect<ReadValueOperation>(value) : value;
        rightValueCases.IncludeOnlyValueOperations(operations);
        // For text-reading left values the right picker also reloads the widget text after its
        // operations change.
        if (this.fLeftValueCases.CurrentValueOperation != ReadValueOperation.WidgetText && this.fLeftValueCases.CurrentValueOperation != ReadValueOperation.FocusedWidgetText)
          return;
        this.fRightValueCases.RefreshWidgetText();
      }
    }

    private void UpdateRightValueCases()
    {
      // The reference object is cleared first and set again only if the left value is a widget
      // path, so a stale widget never carries over.
      this.fRightValueCases.SetReferenceObject((DocumentObject) null);
      if (this.fLeftValueCases.Value == null || this.fLeftValueCases.Value is NullLiteral)
      {
        // Without a usable left value the right side is reset to None and disabled until a left
        // value is chosen.
        this.fRightValueCases.AddValueOperationForWidget(ReadValueOperation.None, (object) null);
        this.fRightValueCases.SetEnabled(false);
        return;
      }
      // The suggested right value for the new left operation. It stays null when the switch has no
      // suggestion.
      object value = (object) null;
      switch (this.fLeftValueCases.CurrentValueOperation)
      {
        case ReadValueOperation.ValueOfVariable:
        case ReadValueOperation.FocusedWidgetText:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) VulcanExpressionDialog.TEXT_VALUE_OPERATIONS;
          break;
        case ReadValueOperation.WidgetText:
        {
          WidgetPath widgetPath = (WidgetPath) this.fLeftValueCases.Value;
          // When q0JQ() holds, the widget is the left context's target. Otherwise it is looked up
          // through the path.
          DiagramObject widget = widgetPath.q0JQ() ? this.fLeftValueCases.Context.GetTarget() as DiagramObject : (DiagramObject) widgetPath.j0JW(null);
          if (widget != null)
          {
            try
            {
              IHasText hasText = (IHasText) widget;
              // Condition mode and plain text widgets compare plain strings. Other widgets in
              // Action mode offer rich text, and the widget's attributed string is cloned so later
              // edits do not touch the widget.
              if (this.Mode == ExprDialogMode.Condition || hasText is PlainTextObject)
              {
                this.RightValueOperations = (IEnumerable<ReadValueOperation>) VulcanExpressionDialog.TEXT_VALUE_OPERATIONS;
                value = (object) hasText.Text;
              }
              else
              {
                this.RightValueOperations = (IEnumerable<ReadValueOperation>) VulcanExpressionDialog.RICH_TEXT_VALUE_OPERATIONS;
                AttributedString attributedString = hasText.AttributedString;
                value = attributedString != null ? (object) attributedString.Clone() : (object) null;
              }
            }
            catch (Exception ex)
            {
              DiagramObject contextObject = this.fLeftValueCases.Context.GetTarget() as DiagramObject;
              // Rethrows with a message describing the widget and its context.
              // ThrowWidgetTextException always throws, so execution never continues past here.
              this.ThrowWidgetTextException(ex, contextObject, widgetPath, widget);
            }
            // If the user has changed the right value and its operation is still allowed, the
            // suggestion is dropped so that the edit survives.
            if (!this.fRightValueIsDefault && this.RightValueOperations.Contains<ReadValueOperation>(this.fRightValueCases.CurrentValueOperation))
              value = (object) null;
          }
          break;
        }
        case ReadValueOperation.SelectedOption:
        {
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>
          {
            ReadValueOperation.OptionLiteral,
            ReadValueOperation.TextLiteral,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.LengthOfVariable,
            ReadValueOperation.WidgetText,
            ReadValueOperation.FocusedWidgetText,
            ReadValueOperation.LengthOfObject,
            ReadValueOperation.SelectedOption
          };
          WidgetPath listPath = (WidgetPath) this.fLeftValueCases.Value;
          // The cast throws if the resolved target is not a ListObject. A null target skips the
          // option setup.
          ListObject list = (ListObject) (listPath.q0JQ() ? this.fLeftValueCases.Context.GetTarget() as DiagramObject : listPath.j0JW(null));
          if (list != null)
          {
            this.fRightValueCases.Options = list.Options;
            // Suggests the first option, or an empty string when the list has no options.
            value = list.Options.Count > 0 ? list.Options[0] : (object) string.Empty;
          }
          break;
        }
        case ReadValueOperation.CheckState:
        case ReadValueOperation.CheckDisabled:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>
          {
            ReadValueOperation.BooleanLiteral,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.CheckState,
            ReadValueOperation.CheckDisabled
          };
          break;
        case ReadValueOperation.ErrorState:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>
          {
            ReadValueOperation.BooleanLiteral,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.ErrorState
          };
          value = (object) StringTable.Get(1678);
          break;
        case ReadValueOperation.LengthOfVariable:
        case ReadValueOperation.LengthOfObject:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) VulcanExpressionDialog.VALUE_OPERATIONS;
          break;
        case ReadValueOperation.PanelState:
        {
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>(new ReadValueOperation[1]
          {
            ReadValueOperation.PanelDiagramLiteral
          });
          WidgetPath panelPath = (WidgetPath) this.fLeftValueCases.Value;
          DynamicPanel panel = panelPath.q0JQ() ? this.Context.GetTarget() as DynamicPanel : (DynamicPanel) panelPath.j0JW(null);
          if (panel != null)
          {
            WidgetPath literalPath = panelPath;
            // When q0JQ() holds, the literals get a copy of the path pointed at this panel's Id,
            // so they name a concrete panel. The original path stays in the suggested value.
            if (literalPath.q0JQ())
            {
              literalPath = (WidgetPath) literalPath.Copy();
              literalPath.SetWidgetId(panel.Id);
            }
            this.fRightValueCases.SetPanelDiagrams(this.CreatePanelDiagramLiterals(literalPath, panel));
            // Only the first diagram is used as the suggestion. A panel without diagrams leaves
            // the value null.
            foreach (PanelDiagram diagram in panel.PanelDiagrams)
            {
              value = (object) new Pair<WidgetPath, Guid>(panelPath, diagram.EmsJ());
              break;
            }
          }
          break;
        }
        case ReadValueOperation.WidgetVisibility:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>(new ReadValueOperation[1]
          {
            ReadValueOperation.BooleanLiteral
          });
          break;
        case ReadValueOperation.DragCursor:
        case ReadValueOperation.WidgetRectangle:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>(new ReadValueOperation[1]
          {
            ReadValueOperation.WidgetRectangle
          });
          break;
        case ReadValueOperation.TextLiteral:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) VulcanExpressionDialog.VALUE_OPERATIONS;
          value = (object) string.Empty;
          break;
        case ReadValueOperation.KeyPressed:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>(new ReadValueOperation[1]
          {
            ReadValueOperation.KeyPressCombo
          });
          break;
        case ReadValueOperation.AdaptiveView:
          this.RightValueOperations = (IEnumerable<ReadValueOperation>) new List<ReadValueOperation>(new ReadValueOperation[1]
          {
            ReadValueOperation.AdaptiveViewList
          });
          break;
      }
      WidgetPath leftPath = this.fLeftValueCases.Value as WidgetPath;
      if (leftPath != null)
      {
        DocumentObject referenceObject;
        // For q0JQ() paths the reference object is the right picker's own context object, because
        // the path alone does not resolve to a widget.
        if (leftPath.q0JQ())
          referenceObject = this.fRightValueCases.GetContextObject() as DocumentObject;
        else
          referenceObject = leftPath.j0JW(null);
        this.fRightValueCases.SetReferenceObject(referenceObject);
      }
      if (this.RightValueOperations.Any<ReadValueOperation>())
      {
        ReadValueOperation currentOperation = this.fRightValueCases.CurrentValueOperation;
        // The right side is reset to the first allowed operation in three cases: the current
        // operation is no longer allowed, it is a literal bound to a specific panel or list, or
        // the suggestion is a list option. For example, switching the left side to CheckState
        // while the right holds TextLiteral resets it to BooleanLiteral with no value.
        if (!this.RightValueOperations.Contains<ReadValueOperation>(currentOperation) || currentOperation == ReadValueOperation.PanelDiagramLiteral || currentOperation == ReadValueOperation.OptionLiteral || value is ListOptionItem)
        {
          ReadValueOperation firstOperation = this.RightValueOperations.First<ReadValueOperation>();
          AttributedString attributedValue = value as AttributedString;
          if (attributedValue != null)
            attributedValue = attributedValue.Clone();
          // A rich suggestion is turned into its plain text when the fallback operation is
          // TextLiteral.
          object newValue = firstOperation != ReadValueOperation.TextLiteral || attributedValue == null ? value : (object) attributedValue.Text;
          this.fRightValueCases.AddValueOperationForWidget(firstOperation, newValue);
        }
        else if (value == null)
          this.UpdateRightValueIsDefault();
        else
          this.fRightValueCases.SetValue(value);
      }
      // Re-enabled even when no right operations remain, for example after an empty intersection
      // with AllowedOperations.
      this.fRightValueCases.SetEnabled(true);
    }

    /// <summary>
    /// Acts only when the given list is the one the left path resolves to. It pushes that list's
    /// current options into the right picker and raises ValueChanged. The left value must be a
    /// widget path, or the cast throws.
    /// </summary>
    internal void UpdateListOptions(ListObject list)
    {
      WidgetPath listPath = (WidgetPath) this.fLeftValueCases.Value;
      DiagramObject widget = !listPath.q0JQ() ? (DiagramObject) listPath.j0JW(null) : this.fLeftValueCases.Context.GetTarget() as DiagramObject;
      ListObject currentList = widget as ListObject;
      if (currentList == null || currentList != list)
        return;
      this.fRightValueCases.UpdateOptions(currentList.Options);
      this.RaiseValueChangedEvent();
    }

    private void ThrowWidgetTextException(
      Exception exception,
      DiagramObject contextObject,
      WidgetPath widgetPath,
      DiagramObject widget)
    {
      // The message is assembled from string table fragments: widget type and description, then
      // the path with the context object (or the path alone), then the current expression's type
      // and mode when one can be built. The original exception is kept as the inner exception.
      string message = StringTable.Get(88640) + widget.ActualTypeName + StringTable.Get(88674) + widget.GetDescription() + StringTable.Get(2700);
      if (contextObject != null)
        message = message + string.Format(StringTable.Get(88684), (object) widgetPath, (object) contextObject.ActualTypeName, (object) contextObject.GetDescription());
      else
        message = message + string.Format(StringTable.Get(88756), (object) widgetPath);
      if (this.Expression != null)
        message = message + string.Format(StringTable.Get(88788), (object) this.Expression.TypeName, (object) this.Mode);
      throw new Exception(message, exception);
    }

    private string FunctionNameForOperation(ReadValueOperation operation, object argument)
    {
      // Maps a left read operation to the action function name. OperationForFunctionName performs
      // the reverse mapping.
      switch (operation)
      {
        case ReadValueOperation.ValueOfVariable:
          return StringTable.Get(59776);
        case ReadValueOperation.WidgetText:
          // WidgetText has two possible names: a TextBox or TextArea widget gets one, and any
          // other widget, or an argument that is not a path literal, gets the other. An unresolved
          // path falls back to the left picker's context object.
          DiagramObjectPathLiteral pathLiteral = argument as DiagramObjectPathLiteral;
          if (pathLiteral == null)
            return StringTable.Get(1640);
          DocumentItem widget = ((WidgetPath) pathLiteral.LiteralValue).j0JW(null);
          if (widget == null)
            widget = this.fLeftValueCases.GetContextObject();
          if (widget is Quaratia.DocumentModel.Objects.TextBox || widget is TextArea)
            return StringTable.Get(1602);
          return StringTable.Get(1640);
        case ReadValueOperation.SelectedOption:
          return StringTable.Get(1564);
        case ReadValueOperation.CheckState:
          return StringTable.Get(1534);
        case ReadValueOperation.ErrorState:
          return StringTable.Get(59824);
        // Any operation without a case here yields an empty function name.
        default:
          if (operation == ReadValueOperation.FocusedWidgetText)
            return StringTable.Get(88846);
          return string.Empty;
      }
    }

    public static ReadValueOperation OperationForFunctionName(object functionName)
    {
      // The cast throws for a non-string argument. An unknown name maps to None. Both WidgetText
      // names map back to WidgetText.
      string name = (string) functionName;
      if (name == StringTable.Get(1534))
        return ReadValueOperation.CheckState;
      if (name == StringTable.Get(59776))
        return ReadValueOperation.ValueOfVariable;
      if (name == StringTable.Get(1602) || name == StringTable.Get(1640))
        return ReadValueOperation.WidgetText;
      if (name == StringTable.Get(88846))
        return ReadValueOperation.FocusedWidgetText;
      if (name == StringTable.Get(59824))
        return ReadValueOperation.ErrorState;
      if (name == StringTable.Get(1564))
        return ReadValueOperation.SelectedOption;
      return ReadValueOperation.None;
    }

    private string ValidationFunctionName(bool isNegated)
    {
      // Each rule has a plain name and a negated name, chosen by isNegated. An unknown rule yields
      // null.
      switch (this.fValidationView.ValidationOperation)
      {
        case ValidationOperations.Numeric:
          return !isNegated ? StringTable.Get(89042) : StringTable.Get(89074);
        case ValidationOperations.Alpha:
          return !isNegated ? StringTable.Get(88890) : StringTable.Get(88918);
        case ValidationOperations.AlphaNumeric:
          return !isNegated ? StringTable.Get(88952) : StringTable.Get(88994);
        case ValidationOperations.OneOf:
          return isNegated ? StringTable.Get(89140) : StringTable.Get(89112);
        default:
          return (string) null;
      }
    }

    private string LocationFunctionName()
    {
      // Meaningful only for location operators; any other selection returns null.
      // ContainsFunctionName follows the same pattern.
      if (this.fOperatorComboBox.SelectedItem == IxConstants.ENTERS)
        return StringTable.Get(89174);
      if (this.fOperatorComboBox.SelectedItem == IxConstants.LEAVES)
        return StringTable.Get(89198);
      if (this.fOperatorComboBox.SelectedItem == IxConstants.OVER)
        return StringTable.Get(89220);
      if (this.fOperatorComboBox.SelectedItem == IxConstants.NOT_OVER)
        return StringTable.Get(89236);
      return (string) null;
    }

    private string ContainsFunctionName()
    {
      if (this.fOperatorComboBox.SelectedItem == IxConstants.CONTAINS)
        return StringTable.Get(89294);
      if (this.fOperatorComboBox.SelectedItem == IxConstants.NOT_CONTAINS)
        return StringTable.Get(89258);
      return (string) null;
    }

    private Expr CreateConditionExpression()
    {
      string op = this.fOperatorComboBox.SelectedItem;
      Expr leftExpr = this.fLeftValueCases.GenerateValueCasesExpression();
      // With IgnoreCase set, the left side is wrapped in ToLowerCase for validation, contains and
      // comparison checks. Location checks use the unwrapped expressions.
      Expr left = this.IgnoreCase ? ExprFunctions.ToLowerCase(leftExpr) : leftExpr;
      if (op == IxConstants.IS || op == IxConstants.NOT_IS)
      {
        FCall validationCall = new FCall((IExprParent) this.fHostElement, this.ValidationFunctionName(op == IxConstants.NOT_IS), new Expr[1]
        {
          left
        });
        // OneOf appends an array of string literals as a second argument, each lowercased when
        // IgnoreCase is set. The array items are a lazy sequence over the validation view's
        // values.
        if (this.fValidationView.ValidationOperation == ValidationOperations.OneOf && this.fValidationView.OneOfValues != null)
        {
          ArrayExpr values = new ArrayExpr((IExprParent) this.fHostElement);
          values.Items = this.fValidationView.OneOfValues.Select<string, StringLiteral>(this.CreateStringLiteral).Select<StringLiteral, Expr>(this.ApplyIgnoreCase);
          validationCall.AddArg(values);
        }
        return (Expr) validationCall;
      }
      Expr rightExpr = this.fRightValueCases.GenerateValueCasesExpression();
      if (leftExpr == null || rightExpr == null)
        return (Expr) null;
      // Location checks compile to a two-argument call and are never lowercased.
      if (op == IxConstants.ENTERS || op == IxConstants.LEAVES || op == IxConstants.OVER || op == IxConstants.NOT_OVER)
        return (Expr) new FCall((IExprParent) this.fHostElement, this.LocationFunctionName(), new Expr[2]
        {
          leftExpr,
          rightExpr
        });
      Expr right = this.IgnoreCase ? ExprFunctions.ToLowerCase(rightExpr) : rightExpr;
      if (op == IxConstants.CONTAINS || op == IxConstants.NOT_CONTAINS)
        return (Expr) new FCall((IExprParent) this.fHostElement, this.ContainsFunctionName(), new Expr[2]
        {
          left,
          right
        });
      // Plain comparisons become a BinaryExpr whose operation is converted from the dropdown's
      // display text. For example, CONTAINS with IgnoreCase set gives a call on ToLowerCase(left)
      // and ToLowerCase(right), while EQUAL gives left == right.
      BinaryExpr binaryExpr = new BinaryExpr((IExprParent) this.fHostElement);
      binaryExpr.Operation = IxConstants.DisplayStringToLogicalComparison(op);
      binaryExpr.LeftExpr = left;
      binaryExpr.RightExpr = right;
      return (Expr) binaryExpr;
    }

    private FCall CreateActionExpression()
    {
      ReadValueOperation operation = this.fLeftValueCases.CurrentValueOperation;
      FCall call = new FCall((IExprParent) this.fHostElement);
      LiteralExpr argument = (LiteralExpr) null;
      if (this.fLeftValueCases.Value == null)
      {
        // An unset left value is written as a NullLiteral so the call still has its first
        // argument.
        argument = (LiteralExpr) new NullLiteral((IExprParent) this.fHostElement);
      }
      else
      {
        // For left operations without a case here, the argument stays null and is passed to AddArg
        // as is.
        switch (this.fLeftValueCases.CurrentValueOperation)
        {
          case ReadValueOperation.ValueOfVariable:
            GlobalVariableLiteral variableLiteral = new GlobalVariableLiteral((IExprParent) this.fHostElement);
            // Unboxes the left value, so a value that is not a Guid throws.
            variableLiteral.LiteralValue = (object) (Guid) this.fLeftValueCases.Value;
            argument = (LiteralExpr) variableLiteral;
            break;
          case ReadValueOperation.WidgetText:
            WidgetPath widgetPath = VulcanExpressionDialog.AsWidgetPath((object) (WidgetPath) this.fLeftValueCases.Value);
            argument = (LiteralExpr) new DiagramObjectPathLiteral((IExprParent) this.fHostElement, widgetPath);
            break;
          case ReadValueOperation.SelectedOption:
          case ReadValueOperation.CheckState:
          case ReadValueOperation.ErrorState:
          case ReadValueOperation.CheckDisabled:
            argument = (LiteralExpr) new DiagramObjectPathLiteral((IExprParent) this.fHostElement, (WidgetPath) this.fLeftValueCases.Value);
            break;
        }
      }
      call.FunctionName = this.FunctionNameForOperation(operation, (object) argument);
      call.AddArg(argument);
      // The right expression is appended only when the right picker produces one.
      Expr rightExpr = this.fRightValueCases.GenerateValueCasesExpression();
      if (rightExpr != null)
        call.AddArg(rightExpr);
      // Calls with this function name get a third boolean argument. It is true unless the right
      // side is a RichTextLiteral; for example, a plain text literal gives the arguments [path,
      // text, true].
      if (call.FunctionName == StringTable.Get(1640))
        call.AddArg(new BooleanLiteral(call.Vmsi(), !(rightExpr is RichTextLiteral)));
      return call;
    }

    private void SetLeftValueFromExpression(Expr expression)
    {
      // Any ToLowerCase wrapper added for IgnoreCase is removed first, so the inner read is
      // recognised.
      expression = ExprFunctions.WithoutToLowerCaseWrapper(expression);
      ReadValueOperation operation = ReadValueOperation.None;
      object value = (object) null;
      FCall call = expression as FCall;
      if (call == null)
      {
        StringLiteral stringLiteral = expression as StringLiteral;
        // An expression that is neither a call nor a string literal leaves the left picker
        // unchanged.
        if (stringLiteral == null)
          return;
        this.fLeftValueCases.AddValueOperationForWidget(ReadValueOperation.TextLiteral, stringLiteral.LiteralValue);
        this.fLeftValueCases.SetScope(stringLiteral.Scope);
        return;
      }
      string functionName = call.FunctionName;
      // These condition-side names are separate string table entries from the action names used by
      // FunctionNameForOperation. An unrecognised name leaves the operation as None.
      if (functionName == StringTable.Get(1932))
        operation = ReadValueOperation.LengthOfVariable;
      else if (functionName == StringTable.Get(1736))
        operation = ReadValueOperation.CheckDisabled;
      else if (functionName == StringTable.Get(1840))
        operation = ReadValueOperation.LengthOfObject;
      else if (functionName == StringTable.Get(1706))
        operation = ReadValueOperation.CheckState;
      else if (functionName == StringTable.Get(1772))
        operation = ReadValueOperation.SelectedOption;
      else if (functionName == StringTable.Get(1810))
        operation = ReadValueOperation.WidgetText;
      else if (functionName == StringTable.Get(89354))
        operation = ReadValueOperation.FocusedWidgetText;
      else if (functionName == StringTable.Get(89324))
        operation = ReadValueOperation.ErrorState;
      else if (functionName == StringTable.Get(1884))
        operation = ReadValueOperation.ValueOfVariable;
      else if (functionName == StringTable.Get(88530))
        operation = ReadValueOperation.PanelState;
      else if (functionName == StringTable.Get(89398))
        operation = ReadValueOperation.WidgetVisibility;
      else if (functionName == StringTable.Get(89440))
        operation = ReadValueOperation.DragCursor;
      else if (functionName == StringTable.Get(89512))
        operation = ReadValueOperation.AdaptiveView;
      else if (functionName == StringTable.Get(89482))
        operation = ReadValueOperation.KeyPressed;
      else if (functionName == StringTable.Get(88560))
        operation = ReadValueOperation.WidgetRectangle;
      if (call.ArgCount > 0)
      {
        Expr argument = call.GetArg(0);
        DiagramObjectPathLiteral pathLiteral = argument as DiagramObjectPathLiteral;
        if (pathLiteral != null)
          value = pathLiteral.LiteralValue;
        GlobalVariableLiteral variableLiteral = argument as GlobalVariableLiteral;
        // A variable argument overrides a path argument. The stored value is the variable's id
        // rather than the reference.
        if (variableLiteral != null && variableLiteral.LiteralValue != null)
          value = ((VariableReference) variableLiteral.LiteralValue).GetId();
      }
      this.fLeftValueCases.AddValueOperationForWidget(operation, value);
    }

    private void SetConditionExpression(Expr expression)
    {
      BinaryExpr binaryExpr = expression as BinaryExpr;
      if (binaryExpr != null)
      {
        // Order matters: the left side is set first, and then UpdateRightValueCases rebuilds the
        // right operations. Only after that is the right value loaded, because the refresh could
        // otherwise replace it.
        if (binaryExpr.LeftExpr != null)
          this.SetLeftValueFromExpression(binaryExpr.LeftExpr);
        this.UpdateRightValueCases();
        if (binaryExpr.RightExpr != null)
          this.fRightValueCases.SetValueFromExpression(binaryExpr.RightExpr, this.fLeftValueCases.CurrentValueOperation, this.ResolveWidget(this.fLeftValueCases.Value as WidgetPath));
        this.fOperatorComboBox.SelectItem(IxConstants.ToDisplayString(binaryExpr.Operation));
        this.ShowRightValueCases();
        return;
      }
      FCall call = expression as FCall;
      // Null and expressions of other kinds only reset the dropdown to its first item; both value
      // pickers keep their state.
      if (call == null)
      {
        this.fOperatorComboBox.SelectIndex(0);
        return;
      }
      string functionName = call.FunctionName;
      if (functionName == StringTable.Get(89236) || functionName == StringTable.Get(89220) || functionName == StringTable.Get(89198) || functionName == StringTable.Get(89174))
      {
        this.SetLocationExpression(call);
        this.ShowRightValueCases();
      }
      else if (functionName == StringTable.Get(89258) || functionName == StringTable.Get(89294))
      {
        this.SetContainsExpression(call);
        this.ShowRightValueCases();
      }
      else
      {
        // Any call that is neither a location nor a contains call is treated as a validation rule.
        this.SetValidationExpression(call);
        this.ShowValidationView();
      }
    }

    private void SetContainsExpression(FCall call)
    {
      if (call.ArgCount > 0)
        this.SetLeftValueFromExpression(call.GetArg(0));
      string functionName = call.FunctionName;
      if (functionName == StringTable.Get(89294))
        this.fOperatorComboBox.SelectItem(IxConstants.CONTAINS);
      else if (functionName == StringTable.Get(89258))
        this.fOperatorComboBox.SelectItem(IxConstants.NOT_CONTAINS);
      if (call.ArgCount <= 1)
        return;
      // The right value is loaded with no resolved widget, unlike the comparison and action paths.
      this.fRightValueCases.SetValueFromExpression(call.GetArg(1), this.fLeftValueCases.CurrentValueOperation, (DiagramObject) null);
    }

    private void SetLocationExpression(FCall call)
    {
      if (call.ArgCount > 0)
        this.SetLeftValueFromExpression(call.GetArg(0));
      string functionName = call.FunctionName;
      if (functionName == StringTable.Get(89174))
        this.fOperatorComboBox.SelectItem(IxConstants.ENTERS);
      else if (functionName == StringTable.Get(89198))
        this.fOperatorComboBox.SelectItem(IxConstants.LEAVES);
      else if (functionName == StringTable.Get(89220))
        this.fOperatorComboBox.SelectItem(IxConstants.OVER);
      else if (functionName == StringTable.Get(89236))
        this.fOperatorComboBox.SelectItem(IxConstants.NOT_OVER);
      if (call.ArgCount <= 1)
        return;
      this.fRightValueCases.SetValueFromExpression(call.GetArg(1), this.fLeftValueCases.CurrentValueOperation, (DiagramObject) null);
    }

    private void SetValidationExpression(FCall call)
    {
      if (call.ArgCount > 0)
        this.SetLeftValueFromExpression(call.GetArg(0));
      bool isNegated = false;
      string functionName = call.FunctionName;
      if (functionName == StringTable.Get(89112) || functionName == StringTable.Get(89140))
      {
        List<string> values = new List<string>();
        if (call.ArgCount > 1)
        {
          ArrayExpr arrayExpr = (ArrayExpr) call.GetArg(1);
          // OneOf values are read back from the array items after removing their ToLowerCase
          // wrappers. Items that are not string literals are dropped, and the second argument must
          // be an ArrayExpr or the cast throws.
          values.AddRange(arrayExpr.Items.Select<Expr, string>(item => (ExprFunctions.WithoutToLowerCaseWrapper(item) as StringLiteral)?.LiteralValue as string).Where<string>(text => text != null));
        }
        this.fValidationView.SetValidation(ValidationOperations.OneOf, values);
        if (call.FunctionName == StringTable.Get(89140))
          isNegated = true;
      }
      else if (functionName == StringTable.Get(89042) || functionName == StringTable.Get(89074))
      {
        this.fValidationView.SetValidation(ValidationOperations.Numeric, (List<string>) null);
        if (call.FunctionName == StringTable.Get(89074))
          isNegated = true;
      }
      else if (functionName == StringTable.Get(88890) || functionName == StringTable.Get(88918))
      {
        this.fValidationView.SetValidation(ValidationOperations.Alpha, (List<string>) null);
        if (call.FunctionName == StringTable.Get(88918))
          isNegated = true;
      }
      else if (functionName == StringTable.Get(88952) || functionName == StringTable.Get(88994))
      {
        this.fValidationView.SetValidation(ValidationOperations.AlphaNumeric, (List<string>) null);
        if (call.FunctionName == StringTable.Get(88994))
          isNegated = true;
      }
      // An unrecognised function name leaves the validation view unchanged and selects IS. The
      // operator is located by its translated display text. If that text is not among the items,
      // IndexOf returns -1 and that is what reaches SelectIndex.
      string op = !isNegated ? IxConstants.IS : IxConstants.NOT_IS;
      this.fOperatorComboBox.SelectIndex(this.fOperatorComboBox.Items.ToList<string>().IndexOf(Localizer.Translate(op)));
    }

    private void SetActionExpression(FCall call)
    {
      if (call == null)
      {
        // A null call clears the left side and still notifies listeners.
        this.fLeftValueCases.AddValueOperationForWidget(ReadValueOperation.None, (object) null);
        this.RaiseValueChangedEvent();
        return;
      }
      ReadValueOperation operation = VulcanExpressionDialog.OperationForFunctionName((object) call.FunctionName);
      object value = (object) null;
      if (call.ArgCount > 0)
      {
        switch (operation)
        {
          case ReadValueOperation.ValueOfVariable:
            VariableReference variable = (VariableReference) ((GlobalVariableLiteral) call.GetArg(0)).LiteralValue;
            if (variable != null)
              value = variable.GetId();
            break;
          case ReadValueOperation.WidgetText:
          case ReadValueOperation.SelectedOption:
          case ReadValueOperation.CheckState:
          case ReadValueOperation.ErrorState:
          case ReadValueOperation.CheckDisabled:
            DiagramObjectPathLiteral pathLiteral = call.GetArg(0) as DiagramObjectPathLiteral;
            if (pathLiteral != null)
              value = Quaratia.DocumentModel.Interaction.IxExprAction.GetSelectableObjectPath((WidgetPath) pathLiteral.LiteralValue);
            else if (call.GetArg(0) is LiteralExpr)
              value = ((LiteralExpr) call.GetArg(0)).LiteralValue;
            else
              value = (object) new NullLiteral(call.Vmsi());
            break;
        }
      }
      this.fLeftValueCases.AddValueOperationForWidget(operation, value);
      // As with conditions, the right operations are rebuilt from the new left value before the
      // second argument is loaded into the right picker.
      this.UpdateRightValueCases();
      if (call.ArgCount > 1)
        this.fRightValueCases.SetValueFromExpression(call.GetArg(1), this.fLeftValueCases.CurrentValueOperation, this.ResolveWidget(value as WidgetPath));
      this.RaiseValueChangedEvent();
    }

    private DiagramObject ResolveWidget(WidgetPath path)
    {
      if (path == null)
        return (DiagramObject) null;
      // Paths for which q0JQ() is false are looked up directly. The others resolve to the dialog's
      // context target.
      if (!path.q0JQ())
        return (DiagramObject) path.j0JW(null);
      return this.Context.GetTarget() as DiagramObject;
    }

    /// <summary>
    /// A path for which f0Jl does not hold, whose widget has a different lookup target, is returned
    /// as a copy pointing at that target. The input path itself is never modified. In every other
    /// case the same instance is returned.
    /// </summary>
    public static WidgetPath NormalizeWidgetPath(object path)
    {
      if (((WidgetPath) path).f0Jl())
        return (WidgetPath) path;
      DiagramObject widget = (DiagramObject) ((WidgetPath) path).j0JW(null);
      if (widget == null)
        return (WidgetPath) path;
      DiagramObject target = WidgetLookup.FindTarget(widget, false);
      if (target == null || target == widget)
        return (WidgetPath) path;
      // The copy keeps the original parent, and only its widget id is changed to the target's
      // EmsJ() value.
      WidgetPath copy = (WidgetPath) ((ModelObject) path).Copy(((ModelObject) path).GetParent());
      copy.SetWidgetId(target.EmsJ());
      return copy;
    }

    /// <summary>
    /// A plain cast: null passes through, and any non-path object throws.
    /// </summary>
    internal static WidgetPath AsWidgetPath(object path) => (WidgetPath) path;

    /// <summary>
    /// Literals built here carry no format and no document data.
    /// </summary>
    private StringLiteral CreateStringLiteral(string text) => new StringLiteral((IExprParent) this.fHostElement, text, (LiteralFormat) null, (DocumentData) null, (DocumentData) null);

    private Expr ApplyIgnoreCase(StringLiteral literal)
    {
      // Used for OneOf values, so they are lowercased exactly when the left side is.
      if (!this.IgnoreCase)
        return (Expr) literal;
      return ExprFunctions.ToLowerCase((Expr) literal);
    }
  }
}
