/*
 * Edits one expression through a grid of child editors: a left operand editor, an operator combo
 * (swapped with a fixed label in Action mode), a right operand editor or, for IS/NOT_IS, a
 * validation editor, plus add/remove buttons in full-row layouts. Mode chooses what Expression
 * produces and accepts: in Action a read-value function call (BuildReadValueCall /
 * LoadReadValueCall), in Condition a comparison, contains, area or validation expression
 * (BuildCondition / LoadCondition). Whenever the left value changes, UpdateOperators narrows the
 * operator list and UpdateRightValue narrows the right-hand operations and proposes a default
 * right value from the left operation and its widget. Changes are reported through four weak
 * events. The constructor creates the child editors before it sets Mode, because the Mode setter
 * calls into them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace MelsaVan.Interaction
{
    public class ExprDialogHandler : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Operators for text-like and numeric left operations; it also fills the combo at
        /// creation, where index 0 (EQUAL) is selected.
        /// </summary>
        private static readonly string[] AllOperators = new string[]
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

        /// <summary>
        /// Offered when the left operation yields a state or flag that can only be compared for
        /// (in)equality.
        /// </summary>
        private static readonly string[] EqualityOperators = new string[] { IxConstants.EQUAL, IxConstants.NOT_EQUAL };

        /// <summary>
        /// Offered only for a WidgetRectangle left operation; each entry maps to its own function
        /// in GetAreaFunctionName.
        /// </summary>
        private static readonly string[] AreaOperators = new string[] { IxConstants.ENTERS, IxConstants.LEAVES, IxConstants.OVER, IxConstants.NOT_OVER };

        /// <summary>
        /// Offered only for a DragCursor left operation.
        /// </summary>
        private static readonly string[] OverOperators = new string[] { IxConstants.OVER, IxConstants.NOT_OVER };

        /// <summary>
        /// Right-hand choices for length and text-literal left operations; unlike ValueOperations
        /// it has no CheckDisabled, CheckState or ErrorState.
        /// </summary>
        private static readonly BGc.IGt<ReadValueOperation> TextOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
        {
            ReadValueOperation.TextLiteral,
            ReadValueOperation.ValueOfVariable,
            ReadValueOperation.LengthOfVariable,
            ReadValueOperation.WidgetText,
            ReadValueOperation.FocusedWidgetText,
            ReadValueOperation.LengthOfObject,
            ReadValueOperation.SelectedOption,
            ReadValueOperation.PanelState
        });

        /// <summary>
        /// Right-hand choices for variable and focused-text left operations, and for WidgetText
        /// when the expression cannot hold rich text.
        /// </summary>
        private static readonly BGc.IGt<ReadValueOperation> ValueOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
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
        });

        /// <summary>
        /// Same as ValueOperations plus RichTextLiteral; chosen only for a WidgetText left
        /// operation in Action mode whose widget is not a PlainTextObject.
        /// </summary>
        private static readonly BGc.IGt<ReadValueOperation> RichValueOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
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
        });

        /// <summary>
        /// Document model handed to every child editor and cast to SzW.rz2 for each expression node
        /// this class builds.
        /// </summary>
        private readonly E92.f9C model;
        private readonly bool fullRow;
        private readonly bool horizontal;
        /// <summary>
        /// Only true when horizontal was also requested (see the constructor); it adds a second fit
        /// column and lets the combo show outside full-row layouts.
        /// </summary>
        private readonly bool inlineOperator;
        private wWE.mWT operatorCombo;
        private eCr.MCy modeLabel;
        private AkN.Lke leftValue;
        private ExprDialogMode mode;
        private uAj.lAw context;
        private qkS.Xkn validationEditor;
        private AkN.Lke rightValue;
        private readonly EventHelpers.WeakEvent expressionChanged = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent addClicked = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent removeClicked = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent valueChanged = new EventHelpers.WeakEvent();
        private cwp.AwM buttonPanel;
        /// <summary>
        /// Written by UpdateDefaultState; when false, UpdateRightValue does not replace a
        /// still-allowed right value with the widget's current text.
        /// </summary>
        private bool rightValueIsDefault;
        /// <summary>
        /// When set, BuildCondition wraps text operands in ToLowerCase; the loaders remove that
        /// wrapper when reading expressions back in.
        /// </summary>
        private bool ignoreCase;
        private iej.eew client;

        /// <summary>
        /// The setter forwards to both child editors; the null checks matter because the
        /// constructor assigns Client before InitializeComponents has created them.
        /// </summary>
        public iej.eew Client
        {
            get { return client; }
            set
            {
                client = value;
                if (leftValue != null)
                {
                    leftValue.Client = Client;
                }
                if (rightValue != null)
                {
                    rightValue.Client = Client;
                }
            }
        }

        public event EventHandler ExpressionChanged
        {
            add { expressionChanged.Add(value, true); }
            remove { expressionChanged.Remove(value); }
        }

        public event EventHandler AddClicked
        {
            add { addClicked.Add(value, true); }
            remove { addClicked.Remove(value); }
        }

        public event EventHandler RemoveClicked
        {
            add { removeClicked.Add(value, true); }
            remove { removeClicked.Remove(value); }
        }

        public event EventHandler ValueChanged
        {
            add { valueChanged.Add(value, true); }
            remove { valueChanged.Remove(value); }
        }

        /// <summary>
        /// Raised on any change that alters the built Expression: left value, right value,
        /// operator, validation editor, list options or a load.
        /// </summary>
        private void RaiseExpressionChanged()
        {
            expressionChanged.Raise(this, EventArgs.Empty);
        }

        private void RaiseRemoveClicked()
        {
            removeClicked.Raise(this, EventArgs.Empty);
        }

        private void RaiseAddClicked()
        {
            addClicked.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised when either side reports an edit, after the other side has been refreshed with
        /// E77D; it is separate from ExpressionChanged.
        /// </summary>
        protected void OnValueChanged(EventArgs e)
        {
            valueChanged.Raise(this, e);
        }

        /// <summary>
        /// Lays out the grid, then builds the child editors, then selects Action mode, then stores
        /// the value filter. Horizontal: one star row, with four columns (star, 130 fixed, star, 50
        /// fixed) in a full row, else one fit column or two with an inline operator. Vertical: one
        /// fit column, with four rows (star, 130, star, 76) in a full row, else a single star row.
        /// </summary>
        public ExprDialogHandler(E92.f9C model, iej.eew client, bool fullRow = true, bool horizontal = false, bool inlineOperator = false, IEnumerable<ReadValueOperation> valueFilter = null)
        {
            gYjy = true;
            Client = client;
            this.model = model;
            this.fullRow = fullRow;
            this.horizontal = horizontal;
            // Example: horizontal=false with inlineOperator=true gives false, so a vertical editor
            // never uses the inline-operator layout.
            this.inlineOperator = horizontal & inlineOperator;
            if (this.horizontal)
            {
                CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
                GridSizing.GridSize[] columns;
                if (!this.fullRow)
                {
                    if (!this.inlineOperator)
                    {
                        columns = new GridSizing.GridSize[] { GridSizing.GridSize.Fit };
                    }
                    else
                    {
                        columns = new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit };
                    }
                }
                else
                {
                    columns = new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(130d, double.MinValue), GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(50d, double.MinValue) };
                }
                qYrN(columns);
            }
            else
            {
                qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
                GridSizing.GridSize[] rows;
                if (!this.fullRow)
                {
                    rows = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
                }
                else
                {
                    rows = new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(130d, double.MinValue), GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(76d, double.MinValue) };
                }
                CYrC(rows);
            }
            InitializeComponents();
            Mode = ExprDialogMode.Action;
            // A null filter becomes an empty set, which the RightOperations setter treats as "no
            // restriction" rather than "allow nothing".
            BGc.IGt<ReadValueOperation> filter = valueFilter == null ? null : FHt.jHD.I2eH<ReadValueOperation>(valueFilter);
            if (filter == null)
            {
                filter = new BGc.IGt<ReadValueOperation>();
            }
            ValueFilter = filter;
        }

        /// <summary>
        /// Write-only; assigning false returns at once, so only true reaches the child editors'
        /// u7GW.
        /// </summary>
        public bool HighlightValues
        {
            set
            {
                if (!value)
                {
                    return;
                }
                leftValue.u7GW(true);
                rightValue.u7GW(true);
            }
        }

        /// <summary>
        /// The child editors read Data only while they are created inside the constructor, before
        /// any caller can assign it, so a later assignment is not passed on by this class.
        /// </summary>
        public OR9.TRR Data { get; set; }

        /// <summary>
        /// The setter forwards to both editors; Context is also what ResolveWidget and the
        /// PanelState branch use to reach the widget when a path reports IgIu.
        /// </summary>
        public uAj.lAw Context
        {
            get { return context; }
            set
            {
                context = value;
                leftValue.V7Ga(value);
                rightValue.V7Ga(value);
            }
        }

        /// <summary>
        /// These four methods delegate directly to one child editor each and add no checks of their
        /// own.
        /// </summary>
        public void EditLeftValue()
        {
            leftValue.A7Gu();
        }

        public void EditRightValue()
        {
            rightValue.b7Ge();
        }

        public void CommitRightValue()
        {
            rightValue.z7G1();
        }

        public void ResetRightValue()
        {
            rightValue.S7Gl();
        }

        /// <summary>
        /// Action limits the left editor to seven operations and shows the label in place of the
        /// combo; Condition allows sixteen operations and shows the combo. Any other value only
        /// stores the mode and passes false to rightValue.t7Oe, which receives true only in Action.
        /// </summary>
        public ExprDialogMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                if (mode == ExprDialogMode.Action)
                {
                    leftValue.E7GD(new ReadValueOperation[]
                    {
                        ReadValueOperation.CheckState,
                        ReadValueOperation.CheckDisabled,
                        ReadValueOperation.SelectedOption,
                        ReadValueOperation.ValueOfVariable,
                        ReadValueOperation.WidgetText,
                        ReadValueOperation.FocusedWidgetText,
                        ReadValueOperation.ErrorState
                    });
                    ShowLabel();
                }
                else if (Mode == ExprDialogMode.Condition)
                {
                    leftValue.E7GD(new ReadValueOperation[]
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
                    ShowOperatorCombo();
                }
                rightValue.t7Oe(Mode == ExprDialogMode.Action);
            }
        }

        /// <summary>
        /// Requires a left operation other than None and a non-null left value. In a non-Action
        /// mode with the IS operator the right side is not checked; in every other case the right
        /// editor needs an operation and a value too.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                if (leftValue.N7Gv() == ReadValueOperation.None || leftValue.A7Gb() == null)
                {
                    return false;
                }
                if (mode != ExprDialogMode.Action && operatorCombo.XY5c() == IxConstants.IS)
                {
                    return true;
                }
                return rightValue.N7Gv() != ReadValueOperation.None && rightValue.A7Gb() != null;
            }
        }

        /// <summary>
        /// The getter returns null for modes other than Action and Condition, and BuildCondition
        /// may itself return null. The setter dispatches on the current Mode, so Mode must be set
        /// before assigning; in Action mode the value is cast to FCall, and any other non-null
        /// expression type throws.
        /// </summary>
        public Expr Expression
        {
            get
            {
                if (Mode == ExprDialogMode.Condition)
                {
                    return BuildCondition();
                }
                if (Mode == ExprDialogMode.Action)
                {
                    return BuildReadValueCall();
                }
                return null;
            }
            set
            {
                ExprDialogMode currentMode = Mode;
                if (currentMode == ExprDialogMode.Action)
                {
                    LoadReadValueCall((FCall)value);
                }
                else if (currentMode == ExprDialogMode.Condition)
                {
                    LoadCondition(value);
                }
            }
        }

        /// <summary>
        /// Builds all child controls inside the cYUy(true) scope. The combo and the mode label
        /// share row 0 and the same column, and ShowOperatorCombo / ShowLabel choose which one is
        /// present. The right editor and validation editor are created before CreateLeftValue and
        /// ShowRightValue because those steps read both fields.
        /// </summary>
        private void InitializeComponents()
        {
            using (cYUy(true))
            {
                wWE.mWT combo = new wWE.mWT();
                combo.OYyv(true);
                combo.iY5f(false);
                combo.tYy7(true);
                combo.bYyf(AllOperators);
                combo.fYS0(0);
                combo.eYL5(150d);
                combo.PYL2(horizontal ? new NrVy.prKz(0d, 0d, 0d, 18d) : new NrVy.prKz(0d, 0d, 18d, 0d));
                operatorCombo = combo;
                // The change handler is attached after the initial item list and selection are
                // set.
                operatorCombo.WYJE(new EventHandler<B5z.g5l>(OperatorCombo_Changed));
                global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(operatorCombo, GridCells.GridCellArea.Row, 0);
                global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(operatorCombo, GridCells.GridCellArea.Column, horizontal ? 0 : 1);
                oYmb(operatorCombo);

                eCr.MCy label = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                label.bYLx(false);
                label.eYL5(40d);
                label.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(88214));
                modeLabel = label;
                global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(modeLabel, GridCells.GridCellArea.Row, 0);
                global::Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(modeLabel, GridCells.GridCellArea.Column, horizontal ? 0 : 1);
                oYmb(modeLabel);

                // The second argument is false only for an inline operator, whereas the left
                // editor always passes true.
                AkN.Lke right = new AkN.Lke(horizontal, !inlineOperator);
                right.Data = Data;
                right.Client = Client;
                right.c7Gz(model);
                right.V7Ga(Context);
                rightValue = right;
                rightValue.M7Oi(new EventHandler(RightValue_Changed));
                rightValue.P7Ou(new EventHandler(RightValue_Edited));
                oYmb(rightValue);

                validationEditor = new qkS.Xkn();
                validationEditor.S72W(new EventHandler(ValidationEditor_Changed));
                oYmb(validationEditor);

                CreateLeftValue();
                ShowOperatorCombo();
                ShowRightValue();
                CreateButtons();
            }
        }

        /// <summary>
        /// Only full-row layouts get the add/remove pair; both buttons are 26 by 26 and their
        /// clicks only raise AddClicked or RemoveClicked.
        /// </summary>
        private void CreateButtons()
        {
            if (!fullRow)
            {
                return;
            }
            cwp.AwM panel = new cwp.AwM(false, 0d, true, (IEnumerable<Qw3.kwG>)null);
            panel.NYxC(8d);
            panel.GYxz(false);
            buttonPanel = panel;

            sWC.MWO addButton = new sWC.MWO(t7O.c77.@add, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
            addButton.NYkL(true);
            addButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(88234));
            addButton.Size = new xrnm.wrnp(26d, 26d);
            addButton.eYmH(new EventHandler<P57.H55>(AddButton_Click));
            addButton.LYL7(new xrnm.wrnp(26d, 26d));

            sWC.MWO removeButton = new sWC.MWO(t7O.c77.delete, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
            removeButton.uYkm(false);
            removeButton.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(86930));
            removeButton.eYmH(new EventHandler<P57.H55>(RemoveButton_Click));
            xrnm.wrnp size = new xrnm.wrnp(26d, 26d);
            removeButton.LYL7(size);
            removeButton.Size = size;

            buttonPanel.LYU6(new Qw3.kwG[] { addButton, removeButton });
            lYUx(buttonPanel, true);
            oYmb(buttonPanel);
        }

        protected override void NFd4(EventArgs e)
        {
        }

        private void AddButton_Click(object sender, P57.H55 e)
        {
            RaiseAddClicked();
        }

        private void RemoveButton_Click(object sender, P57.H55 e)
        {
            RaiseRemoveClicked();
        }

        public void SetLeftValue(ReadValueOperation operation, object value)
        {
            leftValue.z77N(operation, value);
        }

        public void SetRightValue(ReadValueOperation operation, object value)
        {
            rightValue.z77N(operation, value);
        }

        public void RefreshValues()
        {
            leftValue.E77D();
            rightValue.E77D();
        }

        /// <summary>
        /// The left editor starts with the same seven operations the Action mode setter applies, in
        /// a different order. Context is read here during construction, so it is still null at this
        /// point; the Context setter passes the real value later.
        /// </summary>
        private void CreateLeftValue()
        {
            AkN.Lke left = new AkN.Lke(horizontal, true);
            left.Data = Data;
            left.Client = Client;
            left.c7Gz(model);
            left.E7GD(new ReadValueOperation[]
            {
                ReadValueOperation.CheckState,
                ReadValueOperation.SelectedOption,
                ReadValueOperation.CheckDisabled,
                ReadValueOperation.ValueOfVariable,
                ReadValueOperation.WidgetText,
                ReadValueOperation.FocusedWidgetText,
                ReadValueOperation.ErrorState
            });
            leftValue = left;
            leftValue.M7Oi(new EventHandler(LeftValue_Changed));
            leftValue.P7Ou(new EventHandler(LeftValue_Edited));
            leftValue.V7Ga(Context);
            if (fullRow)
            {
                lYUx(leftValue, true);
            }
            oYmb(leftValue);
        }

        /// <summary>
        /// Refreshes the opposite editor before raising ValueChanged, so listeners see both sides
        /// up to date; RightValue_Edited mirrors this.
        /// </summary>
        private void LeftValue_Edited(object sender, EventArgs e)
        {
            rightValue.E77D();
            OnValueChanged(e);
        }

        /// <summary>
        /// Order matters: operators are narrowed first, then the right side is rebuilt for the new
        /// left operation, and only then do listeners get ExpressionChanged.
        /// </summary>
        private void LeftValue_Changed(object sender, EventArgs e)
        {
            UpdateOperators();
            UpdateRightValue();
            RaiseExpressionChanged();
        }

        /// <summary>
        /// A null or NullLiteral left value passes false to the combo's VYLW and leaves its items
        /// as they are. Otherwise the item list follows the left operation; an operation with no
        /// case keeps the current items. The current text is kept when the new list contains it,
        /// else the first entry is chosen. Example: the combo shows CONTAINS and the left becomes
        /// CheckState, so the list becomes EqualityOperators and EQUAL is selected.
        /// </summary>
        private void UpdateOperators()
        {
            object left = leftValue.A7Gb();
            if (left == null || left is NullLiteral)
            {
                operatorCombo.VYLW(false);
                return;
            }
            string[] operators = null;
            switch (leftValue.N7Gv())
            {
                case ReadValueOperation.ValueOfVariable:
                case ReadValueOperation.WidgetText:
                case ReadValueOperation.SelectedOption:
                case ReadValueOperation.FocusedWidgetText:
                case ReadValueOperation.LengthOfVariable:
                case ReadValueOperation.LengthOfObject:
                case ReadValueOperation.TextLiteral:
                    operators = AllOperators;
                    break;
                case ReadValueOperation.CheckState:
                case ReadValueOperation.ErrorState:
                case ReadValueOperation.PanelState:
                case ReadValueOperation.WidgetVisibility:
                case ReadValueOperation.KeyPressed:
                case ReadValueOperation.AdaptiveView:
                case ReadValueOperation.CheckDisabled:
                    operators = EqualityOperators;
                    break;
                case ReadValueOperation.WidgetRectangle:
                    operators = AreaOperators;
                    break;
                case ReadValueOperation.DragCursor:
                    operators = OverOperators;
                    break;
            }
            if (operators != null && operators.Length > 0)
            {
                string current = operatorCombo.Text;
                operatorCombo.bYyf(operators);
                // The text is captured before bYyf replaces the items, because that replacement
                // can change Text.
                string selected = FHt.jHD.D21i<string>(operators, current) ? current : operators[0];
                operatorCombo.fYS0(FHt.jHD.O21y<string>(operatorCombo.EYyK(), selected));
            }
            operatorCombo.VYLW(true);
        }

        /// <summary>
        /// Outside full-row layouts the combo is only handled when it is inline; the label and the
        /// combo are swapped in the shared cell.
        /// </summary>
        private void ShowOperatorCombo()
        {
            if (!fullRow && !inlineOperator)
            {
                return;
            }
            if (modeLabel.xYQN() != null)
            {
                nFrK(modeLabel);
            }
            if (operatorCombo.xYQN() == null)
            {
                lYUx(operatorCombo, true);
            }
        }

        /// <summary>
        /// ExpressionChanged is raised before the guard. The guard covers changes that arrive
        /// before rightValue or validationEditor exist during construction. IS and NOT_IS switch
        /// the second slot to the validation editor, and every other operator switches it to the
        /// right value editor.
        /// </summary>
        private void OperatorCombo_Changed(object sender, EventArgs e)
        {
            RaiseExpressionChanged();
            if (validationEditor == null || rightValue == null)
            {
                return;
            }
            if (operatorCombo.XY5c() == IxConstants.IS || operatorCombo.XY5c() == IxConstants.NOT_IS)
            {
                ShowValidation();
            }
            else
            {
                ShowRightValue();
            }
        }

        /// <summary>
        /// Only full-row layouts show the label; otherwise the Action mode setter leaves the combo
        /// state unchanged.
        /// </summary>
        private void ShowLabel()
        {
            if (!fullRow)
            {
                return;
            }
            if (operatorCombo.xYQN() != null)
            {
                nFrK(operatorCombo);
            }
            if (modeLabel.xYQN() == null)
            {
                lYUx(modeLabel, true);
            }
        }

        /// <summary>
        /// UpdateRightValue runs only when the right editor is newly put back, so repeated calls do
        /// not reset the user's right value.
        /// </summary>
        private void ShowRightValue()
        {
            if (validationEditor.xYQN() != null)
            {
                nFrK(validationEditor);
            }
            if (rightValue.xYQN() == null)
            {
                lYUx(rightValue, true);
                UpdateRightValue();
            }
        }

        private void RightValue_Edited(object sender, EventArgs e)
        {
            leftValue.E77D();
            OnValueChanged(e);
        }

        /// <summary>
        /// Recomputes whether the right value still equals the widget's own text before notifying
        /// listeners.
        /// </summary>
        private void RightValue_Changed(object sender, EventArgs e)
        {
            UpdateDefaultState();
            RaiseExpressionChanged();
        }

        /// <summary>
        /// Applies only when the left operation is WidgetText. The widget comes from the path
        /// through vgct(null), falling back to the left editor's u7GQ for IgIu paths. With no
        /// widget or no right value, the value counts as default. Rich text counts as default when
        /// it is empty or == the widget's AttributedString. For a string, when Y2qf returns true it
        /// counts as default only if it equals the widget's Text (widget "Hello", right "Hello"
        /// gives true, "Hi" gives false); otherwise it counts as default.
        /// </summary>
        private void UpdateDefaultState()
        {
            if (leftValue.N7Gv() != ReadValueOperation.WidgetText)
            {
                return;
            }
            J9E.k9T path = (J9E.k9T)leftValue.A7Gb();
            FRF.sR1 widget;
            if (path == null)
            {
                widget = null;
            }
            else
            {
                widget = path.vgct(null);
                if (widget == null)
                {
                    widget = path.IgIu() ? (object)leftValue.u7GQ() as FRF.sR1 : null;
                }
            }
            if (widget == null || rightValue.A7Gb() == null)
            {
                rightValueIsDefault = true;
                return;
            }
            // A widget that does not implement IHasText makes this cast throw.
            IHasText textWidget = (IHasText)(object)widget;
            P5x.t5b richText = rightValue.A7Gb() as P5x.t5b;
            if (richText != null)
            {
                rightValueIsDefault = richText.IsEmpty() || richText == textWidget.AttributedString;
            }
            else
            {
                string text = rightValue.A7Gb() as string;
                rightValueIsDefault = hUM.aUs.Y2qf(text) ? text == textWidget.Text : true;
            }
        }

        public bool IgnoreCase
        {
            get { return ignoreCase; }
            set { ignoreCase = value; }
        }

        /// <summary>
        /// Mirror of ShowRightValue; it also calls UpdateRightValue when the validation editor is
        /// newly put back.
        /// </summary>
        private void ShowValidation()
        {
            if (rightValue.xYQN() != null)
            {
                nFrK(rightValue);
            }
            if (validationEditor.xYQN() == null)
            {
                lYUx(validationEditor, true);
                UpdateRightValue();
            }
        }

        private void ValidationEditor_Changed(object sender, EventArgs e)
        {
            RaiseExpressionChanged();
        }

        /// <summary>
        /// Lazy iterator yielding one literal per panel diagram, each holding the given path and
        /// the diagram's vngU() value; it is passed to the right editor by the PanelState branch.
        /// </summary>
        private IEnumerable<DynamicPanelDiagramLiteral> GetPanelDiagrams(J9E.k9T path, DynamicPanel panel)
        {
            foreach (EIy.G9z diagram in panel.PanelDiagrams)
            {
                yield return new DynamicPanelDiagramLiteral((SzW.rz2)model, path, diagram.vngU());
            }
        }

        /// <summary>
        /// An empty set means no restriction; otherwise it is intersected with every list assigned
        /// to RightOperations.
        /// </summary>
        private BGc.IGt<ReadValueOperation> ValueFilter { get; set; }

        /// <summary>
        /// The getter reads back from the right editor, so later checks in UpdateRightValue see
        /// what the editor holds after filtering. The setter intersects with ValueFilter when it is
        /// not empty, and for text-reading left operations it also calls P77X on the right editor.
        /// </summary>
        private IEnumerable<ReadValueOperation> RightOperations
        {
            get { return rightValue.t7GV(); }
            set
            {
                IEnumerable<ReadValueOperation> operations;
                if (!FHt.jHD.IsEmpty((object)ValueFilter))
                {
                    operations = FHt.jHD.Intersect<ReadValueOperation>(ValueFilter, value);
                }
                else
                {
                    operations = value;
                }
                rightValue.E7GD(operations);
                if (leftValue.N7Gv() == ReadValueOperation.WidgetText || leftValue.N7Gv() == ReadValueOperation.FocusedWidgetText)
                {
                    rightValue.P77X();
                }
            }
        }

        /// <summary>
        /// Rebuilds the right side for the current left operation. Each case sets the allowed right
        /// operations and may propose a default value. The right editor then receives the left
        /// widget, and the current right operation is either kept or reset to the first allowed
        /// one. A null or NullLiteral left clears the right side to None and passes false to VYLW.
        /// Left operations with no case leave the previous allowed list in place.
        /// </summary>
        private void UpdateRightValue()
        {
            // Cleared first so a left side that is not a path does not keep the widget from the
            // previous left value.
            rightValue.a7Gf(null);
            object left = leftValue.A7Gb();
            if (left == null || left is NullLiteral)
            {
                rightValue.z77N(ReadValueOperation.None, null);
                rightValue.VYLW(false);
                return;
            }
            object value = null;
            J9E.k9T path;
            switch (leftValue.N7Gv())
            {
                case ReadValueOperation.ValueOfVariable:
                case ReadValueOperation.FocusedWidgetText:
                    RightOperations = ValueOperations;
                    break;
                case ReadValueOperation.WidgetText:
                    {
                        path = (J9E.k9T)leftValue.A7Gb();
                        // IgIu paths resolve through the left editor's U7GM().v7rF(), and other
                        // paths through vgct(null). When no widget is found the case breaks,
                        // keeping the previous RightOperations and a null value.
                        FRF.sR1 widget = path.IgIu() ? (object)leftValue.U7GM().v7rF() as FRF.sR1 : path.vgct(null);
                        if (widget == null)
                        {
                            break;
                        }
                        try
                        {
                            IHasText textWidget = (IHasText)(object)widget;
                            // Condition mode always compares plain text, and in Action mode a
                            // PlainTextObject does too. Other widgets accept rich text, and the
                            // proposed value is the BqeW() result of their attributed string, or
                            // null when they have none.
                            if (Mode == ExprDialogMode.Condition)
                            {
                                RightOperations = ValueOperations;
                                value = textWidget.Text;
                            }
                            else if ((object)textWidget is PlainTextObject)
                            {
                                RightOperations = ValueOperations;
                                value = textWidget.Text;
                            }
                            else
                            {
                                RightOperations = RichValueOperations;
                                P5x.t5b attributed = textWidget.AttributedString;
                                value = attributed?.BqeW();
                            }
                        }
                        catch (Exception ex)
                        {
                            FRF.sR1 contextWidget = (object)leftValue.U7GM().v7rF() as FRF.sR1;
                            ThrowLoadError(ex, contextWidget, path, widget);
                        }
                        // When the user's right value differs from the widget text and its
                        // operation is still allowed, the proposal is dropped, so the existing
                        // value survives through the UpdateDefaultState branch below.
                        if (!rightValueIsDefault && FHt.jHD.D21i<ReadValueOperation>(RightOperations, rightValue.N7Gv()))
                        {
                            value = null;
                        }
                        break;
                    }
                // Example: a list with options Red and Green proposes Red, and an empty list
                // proposes an empty string. A widget that is not a ListObject fails the cast,
                // while a null widget breaks out.
                case ReadValueOperation.SelectedOption:
                    {
                        RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
                        {
                            ReadValueOperation.OptionLiteral,
                            ReadValueOperation.TextLiteral,
                            ReadValueOperation.ValueOfVariable,
                            ReadValueOperation.LengthOfVariable,
                            ReadValueOperation.WidgetText,
                            ReadValueOperation.FocusedWidgetText,
                            ReadValueOperation.LengthOfObject,
                            ReadValueOperation.SelectedOption
                        });
                        path = (J9E.k9T)leftValue.A7Gb();
                        FRF.sR1 widget = !path.IgIu() ? path.vgct(null) : (object)leftValue.U7GM().v7rF() as FRF.sR1;
                        ListObject list = (ListObject)(object)widget;
                        if (list == null)
                        {
                            break;
                        }
                        rightValue.Options = list.Options;
                        value = list.Options.Count > 0 ? list.Options[0] : string.Empty;
                        break;
                    }
                case ReadValueOperation.CheckState:
                case ReadValueOperation.CheckDisabled:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
                    {
                        ReadValueOperation.BooleanLiteral,
                        ReadValueOperation.ValueOfVariable,
                        ReadValueOperation.CheckState,
                        ReadValueOperation.CheckDisabled
                    });
                    break;
                case ReadValueOperation.ErrorState:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[]
                    {
                        ReadValueOperation.BooleanLiteral,
                        ReadValueOperation.ValueOfVariable,
                        ReadValueOperation.ErrorState
                    });
                    // ErrorState always proposes this same fixed value.
                    value = fraD.xraI.qESJ(1678);
                    break;
                case ReadValueOperation.LengthOfVariable:
                case ReadValueOperation.LengthOfObject:
                    RightOperations = TextOperations;
                    break;
                // Only panel diagram literals are allowed. For IgIu paths the panel comes from
                // Context, and a copy of the path has its PgIe set to the panel's vngU() so the
                // diagram literals point at the actual panel without changing the left value's own
                // path. The proposed value pairs the original path with the first diagram's id;
                // with no diagrams it stays null.
                case ReadValueOperation.PanelState:
                    {
                        RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.PanelDiagramLiteral });
                        path = (J9E.k9T)leftValue.A7Gb();
                        DynamicPanel panel = !path.IgIu() ? (DynamicPanel)(object)path.vgct(null) : (object)Context.v7rF() as DynamicPanel;
                        if (panel == null)
                        {
                            break;
                        }
                        J9E.k9T panelPath = path;
                        if (panelPath.IgIu())
                        {
                            panelPath = (J9E.k9T)(object)panelPath.Copy();
                            panelPath.PgIe(panel.vngU());
                        }
                        rightValue.F7OO(GetPanelDiagrams(panelPath, panel));
                        foreach (EIy.G9z diagram in panel.PanelDiagrams)
                        {
                            value = new ValueTypes.ValuePair<J9E.k9T, Guid>(path, diagram.vngU());
                            break;
                        }
                        break;
                    }
                case ReadValueOperation.WidgetVisibility:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.BooleanLiteral });
                    break;
                case ReadValueOperation.WidgetRectangle:
                case ReadValueOperation.DragCursor:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.WidgetRectangle });
                    break;
                case ReadValueOperation.TextLiteral:
                    RightOperations = TextOperations;
                    value = string.Empty;
                    break;
                case ReadValueOperation.KeyPressed:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.KeyPressCombo });
                    break;
                case ReadValueOperation.AdaptiveView:
                    RightOperations = new BGc.IGt<ReadValueOperation>(new ReadValueOperation[] { ReadValueOperation.AdaptiveViewList });
                    break;
            }

            // Gives the right editor the widget behind the left path, or the right editor's own
            // u7GQ when the path is IgIu.
            J9E.k9T leftPath = leftValue.A7Gb() as J9E.k9T;
            if (leftPath != null)
            {
                rightValue.a7Gf(leftPath.IgIu() ? (object)rightValue.u7GQ() as Nrec.ereL : leftPath.vgct(null));
            }
            // The current right operation is kept only when it is still allowed and is neither a
            // panel diagram literal nor an option literal, because both of those are tied to the
            // old left widget.
            if (FHt.jHD.F2en<ReadValueOperation>(RightOperations))
            {
                bool keepOperation;
                if (!FHt.jHD.D21i<ReadValueOperation>(RightOperations, rightValue.N7Gv()))
                {
                    keepOperation = false;
                }
                else if (rightValue.N7Gv() == ReadValueOperation.PanelDiagramLiteral)
                {
                    keepOperation = false;
                }
                else
                {
                    keepOperation = rightValue.N7Gv() != ReadValueOperation.OptionLiteral;
                }

                // SelectableObject values force a reset even when the operation would be kept.
                // Example: the left switches to CheckState while the right holds a TextLiteral,
                // which is not allowed, so the right becomes BooleanLiteral with a null value.
                if (!keepOperation || value is jryD.SelectableObject)
                {
                    ReadValueOperation operation = FHt.jHD.First<ReadValueOperation>(RightOperations);
                    P5x.t5b richText = value as P5x.t5b;
                    if (richText != null)
                    {
                        richText = richText.BqeW();
                    }
                    // When the first allowed operation is a plain text literal, a rich text
                    // proposal is reduced to its Text.
                    object newValue = (operation != ReadValueOperation.TextLiteral || richText == null) ? value : richText.Text;
                    rightValue.z77N(operation, newValue);
                }
                else if (value != null)
                {
                    rightValue.C77b(value);
                }
                else
                {
                    UpdateDefaultState();
                }
            }
            rightValue.VYLW(true);
        }

        /// <summary>
        /// The left value must be a J9E.k9T path, since any other type fails the cast. Options are
        /// pushed only when the left widget is the very list instance that changed, which keeps
        /// right values of unrelated rows untouched.
        /// </summary>
        internal void OnListOptionsChanged(ListObject changedList)
        {
            J9E.k9T path = (J9E.k9T)leftValue.A7Gb();
            FRF.sR1 widget = path.IgIu() ? (object)leftValue.U7GM().v7rF() as FRF.sR1 : path.vgct(null);
            ListObject list = (object)widget as ListObject;
            if (list != null && list == changedList)
            {
                rightValue.x7Gq(list.Options);
                RaiseExpressionChanged();
            }
        }

        /// <summary>
        /// Builds a message from the widget's ActualTypeName and YgOD(), the path, and the context
        /// widget when there is one. When Expression is non-null, its TypeName and the mode are
        /// added. The caught exception becomes the inner exception. Reading Expression here
        /// rebuilds it from the current editors.
        /// </summary>
        private void ThrowLoadError(Exception exception, FRF.sR1 contextWidget, J9E.k9T path, FRF.sR1 widget)
        {
            string message = string.Concat(new string[]
            {
                fraD.xraI.qESJ(88252),
                widget.ActualTypeName,
                fraD.xraI.qESJ(88286),
                widget.YgOD(),
                fraD.xraI.qESJ(2700)
            });
            if (contextWidget != null)
            {
                message = message + string.Format(fraD.xraI.qESJ(88296), path, contextWidget.ActualTypeName, contextWidget.YgOD());
            }
            else
            {
                message = message + string.Format(fraD.xraI.qESJ(88368), path);
            }
            if (Expression != null)
            {
                message = message + string.Format(fraD.xraI.qESJ(88400), Expression.TypeName, Mode);
            }
            throw new Exception(message, exception);
        }

        /// <summary>
        /// Maps a left operation to the function name used in Action calls. WidgetText picks one of
        /// two names: one when the resolved widget (or the left editor's u7GQ when the path does
        /// not resolve) is a TextBox or TextArea, and the other for any other widget or a target
        /// that is not a path literal. Operations without a case get an empty string. GetOperation
        /// performs the reverse mapping.
        /// </summary>
        private string GetFunctionName(ReadValueOperation operation, object target)
        {
            switch (operation)
            {
                case ReadValueOperation.ValueOfVariable:
                    return fraD.xraI.qESJ(59388);
                case ReadValueOperation.WidgetText:
                    {
                        DiagramObjectPathLiteral pathLiteral = target as DiagramObjectPathLiteral;
                        if (pathLiteral == null)
                        {
                            return fraD.xraI.qESJ(1640);
                        }
                        gR7.TR5 widget = ((J9E.k9T)pathLiteral.LiteralValue).vgct(null);
                        if (widget == null)
                        {
                            widget = leftValue.u7GQ();
                        }
                        if ((object)widget is TextBox || (object)widget is TextArea)
                        {
                            return fraD.xraI.qESJ(1602);
                        }
                        return fraD.xraI.qESJ(1640);
                    }
                case ReadValueOperation.SelectedOption:
                    return fraD.xraI.qESJ(1564);
                case ReadValueOperation.CheckState:
                    return fraD.xraI.qESJ(1534);
                case ReadValueOperation.ErrorState:
                    return fraD.xraI.qESJ(59436);
                case ReadValueOperation.FocusedWidgetText:
                    return fraD.xraI.qESJ(88458);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The argument must be a string or null, since any other type fails the cast. Both
        /// WidgetText names map back to WidgetText, and any unmatched name yields None.
        /// </summary>
        public static ReadValueOperation GetOperation(object functionName)
        {
            string name = (string)functionName;
            if (name == fraD.xraI.qESJ(59388))
            {
                return ReadValueOperation.ValueOfVariable;
            }
            if (name == fraD.xraI.qESJ(1534))
            {
                return ReadValueOperation.CheckState;
            }
            if (name == fraD.xraI.qESJ(1564))
            {
                return ReadValueOperation.SelectedOption;
            }
            if (name == fraD.xraI.qESJ(1602) || name == fraD.xraI.qESJ(1640))
            {
                return ReadValueOperation.WidgetText;
            }
            if (name == fraD.xraI.qESJ(88458))
            {
                return ReadValueOperation.FocusedWidgetText;
            }
            if (name == fraD.xraI.qESJ(59436))
            {
                return ReadValueOperation.ErrorState;
            }
            return ReadValueOperation.None;
        }

        /// <summary>
        /// The validation kind chosen in the editor selects a name pair, and negated picks the
        /// second name of the pair. An unknown kind returns null, which BuildCondition still uses
        /// as the function name.
        /// </summary>
        private string GetValidationFunctionName(bool negated)
        {
            switch (validationEditor.k72K())
            {
                case ValidationOperations.Numeric:
                    return negated ? fraD.xraI.qESJ(88686) : fraD.xraI.qESJ(88654);
                case ValidationOperations.Alpha:
                    return negated ? fraD.xraI.qESJ(88530) : fraD.xraI.qESJ(88502);
                case ValidationOperations.AlphaNumeric:
                    return negated ? fraD.xraI.qESJ(88606) : fraD.xraI.qESJ(88564);
                case ValidationOperations.OneOf:
                    return negated ? fraD.xraI.qESJ(88752) : fraD.xraI.qESJ(88724);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the selected area operator to its function name, and returns null for any other
        /// operator; LoadCondition and LoadAreaCondition recognise the same four names.
        /// </summary>
        private string GetAreaFunctionName()
        {
            string op = operatorCombo.XY5c();
            if (op == IxConstants.ENTERS)
            {
                return fraD.xraI.qESJ(88786);
            }
            if (op == IxConstants.LEAVES)
            {
                return fraD.xraI.qESJ(88810);
            }
            if (op == IxConstants.OVER)
            {
                return fraD.xraI.qESJ(88832);
            }
            if (op == IxConstants.NOT_OVER)
            {
                return fraD.xraI.qESJ(88848);
            }
            return null;
        }

        /// <summary>
        /// Returns null for operators other than CONTAINS and NOT_CONTAINS; LoadContainsCondition
        /// reads the same two names back.
        /// </summary>
        private string GetContainsFunctionName()
        {
            if (operatorCombo.XY5c() == IxConstants.CONTAINS)
            {
                return fraD.xraI.qESJ(88906);
            }
            if (operatorCombo.XY5c() == IxConstants.NOT_CONTAINS)
            {
                return fraD.xraI.qESJ(88870);
            }
            return null;
        }

        /// <summary>
        /// IS/NOT_IS build a validation call on the left operand alone, so the right editor is
        /// ignored. Otherwise, with either side missing the result is null. Area operators use the
        /// unwrapped operands, so ignore-case never applies to them. Contains operators and
        /// comparisons use lower-cased operands when IgnoreCase is set. Example: CONTAINS with
        /// IgnoreCase gives FCall(contains, ToLowerCase(left), ToLowerCase(right)).
        /// </summary>
        private Expr BuildCondition()
        {
            string op = operatorCombo.XY5c();
            Expr left = leftValue.w7Gy();
            Expr leftOperand = IgnoreCase ? ExprFunctions.ToLowerCase(left) : left;
            if (op == IxConstants.IS || op == IxConstants.NOT_IS)
            {
                FCall validation = new FCall((SzW.rz2)model, GetValidationFunctionName(op == IxConstants.NOT_IS), new Expr[] { leftOperand });
                // OneOf appends one array argument holding a string literal for each option, each
                // lower-cased when IgnoreCase is set.
                if (validationEditor.k72K() == ValidationOperations.OneOf && validationEditor.I72T() != null)
                {
                    ArrayExpr options = new ArrayExpr((SzW.rz2)model);
                    options.Items = FHt.jHD.Select<StringLiteral, Expr>(
                        FHt.jHD.Select<string, StringLiteral>((IEnumerable<string>)validationEditor.I72T(), new kHp.VHP<string, StringLiteral>(CreateStringLiteral)),
                        new kHp.VHP<StringLiteral, Expr>(ApplyIgnoreCase));
                    validation.AddArg(options);
                }
                return validation;
            }

            Expr right = rightValue.w7Gy();
            if (left == null || right == null)
            {
                return null;
            }
            if (op == IxConstants.ENTERS || op == IxConstants.LEAVES || op == IxConstants.OVER || op == IxConstants.NOT_OVER)
            {
                return new FCall((SzW.rz2)model, GetAreaFunctionName(), new Expr[] { left, right });
            }

            Expr rightOperand = IgnoreCase ? ExprFunctions.ToLowerCase(right) : right;
            if (op == IxConstants.CONTAINS || op == IxConstants.NOT_CONTAINS)
            {
                return new FCall((SzW.rz2)model, GetContainsFunctionName(), new Expr[] { leftOperand, rightOperand });
            }

            BinaryExpr comparison = new BinaryExpr((SzW.rz2)model);
            // The combo's display text is turned back into the model's comparison operation here;
            // LoadCondition does the reverse with ToDisplayString.
            comparison.Operation = IxConstants.DisplayStringToLogicalComparison(op);
            comparison.LeftExpr = leftOperand;
            comparison.RightExpr = rightOperand;
            return comparison;
        }

        /// <summary>
        /// Builds a call whose first argument is a literal for the left target: a NullLiteral when
        /// there is no left value, a variable literal for ValueOfVariable, and a path literal for
        /// widget-based operations. Other operations leave the target null. The right expression is
        /// appended when present.
        /// </summary>
        private FCall BuildReadValueCall()
        {
            ReadValueOperation operation = leftValue.N7Gv();
            FCall call = new FCall((SzW.rz2)model);
            LiteralExpr target = null;
            if (leftValue.A7Gb() == null)
            {
                target = new NullLiteral((SzW.rz2)model);
            }
            else
            {
                switch (leftValue.N7Gv())
                {
                    case ReadValueOperation.ValueOfVariable:
                        {
                            GlobalVariableLiteral variable = new GlobalVariableLiteral((SzW.rz2)model);
                            variable.LiteralValue = (Guid)leftValue.A7Gb();
                            target = variable;
                            break;
                        }
                    case ReadValueOperation.WidgetText:
                        target = new DiagramObjectPathLiteral((SzW.rz2)model, AsObjectPath(leftValue.A7Gb()));
                        break;
                    case ReadValueOperation.SelectedOption:
                    case ReadValueOperation.CheckState:
                    case ReadValueOperation.ErrorState:
                    case ReadValueOperation.CheckDisabled:
                        target = new DiagramObjectPathLiteral((SzW.rz2)model, (J9E.k9T)leftValue.A7Gb());
                        break;
                }
            }
            call.FunctionName = GetFunctionName(operation, target);
            call.AddArg(target);
            Expr right = rightValue.w7Gy();
            if (right != null)
            {
                call.AddArg(right);
            }
            // The WidgetText name for widgets that are not TextBox or TextArea gets a third
            // boolean argument, false only when the right value is rich text. Example: a plain
            // string right value gives (path, right, true).
            if (call.FunctionName == fraD.xraI.qESJ(1640))
            {
                call.AddArg(new BooleanLiteral(call.Vmsi(), !(right is RichTextLiteral)));
            }
            return call;
        }

        /// <summary>
        /// Removes any ToLowerCase wrapper first. A bare StringLiteral becomes a TextLiteral and
        /// carries its Scope over. Any other non-call expression leaves the left editor unchanged.
        /// For calls, the name picks the operation (None when unmatched) from a name table separate
        /// from GetOperation's. The first argument supplies the value: a path literal gives its
        /// path, and a global variable literal gives the result of its KFZy().
        /// </summary>
        private void LoadLeftValue(Expr expr)
        {
            expr = ExprFunctions.WithoutToLowerCaseWrapper(expr);
            ReadValueOperation operation = ReadValueOperation.None;
            object value = null;
            FCall call = expr as FCall;
            if (call == null)
            {
                StringLiteral text = expr as StringLiteral;
                if (text == null)
                {
                    return;
                }
                leftValue.z77N(ReadValueOperation.TextLiteral, text.LiteralValue);
                leftValue.G7Oq(text.Scope);
                return;
            }

            string name = call.FunctionName;
            if (name == fraD.xraI.qESJ(1840))
            {
                operation = ReadValueOperation.LengthOfObject;
            }
            else if (name == fraD.xraI.qESJ(1884))
            {
                operation = ReadValueOperation.ValueOfVariable;
            }
            else if (name == fraD.xraI.qESJ(1772))
            {
                operation = ReadValueOperation.SelectedOption;
            }
            else if (name == fraD.xraI.qESJ(1706))
            {
                operation = ReadValueOperation.CheckState;
            }
            else if (name == fraD.xraI.qESJ(1736))
            {
                operation = ReadValueOperation.CheckDisabled;
            }
            else if (name == fraD.xraI.qESJ(1810))
            {
                operation = ReadValueOperation.WidgetText;
            }
            else if (name == fraD.xraI.qESJ(89052))
            {
                operation = ReadValueOperation.DragCursor;
            }
            else if (name == fraD.xraI.qESJ(1932))
            {
                operation = ReadValueOperation.LengthOfVariable;
            }
            else if (name == fraD.xraI.qESJ(88936))
            {
                operation = ReadValueOperation.ErrorState;
            }
            else if (name == fraD.xraI.qESJ(89124))
            {
                operation = ReadValueOperation.AdaptiveView;
            }
            else if (name == fraD.xraI.qESJ(89094))
            {
                operation = ReadValueOperation.KeyPressed;
            }
            else if (name == fraD.xraI.qESJ(88172))
            {
                operation = ReadValueOperation.WidgetRectangle;
            }
            else if (name == fraD.xraI.qESJ(89010))
            {
                operation = ReadValueOperation.WidgetVisibility;
            }
            else if (name == fraD.xraI.qESJ(88142))
            {
                operation = ReadValueOperation.PanelState;
            }
            else if (name == fraD.xraI.qESJ(88966))
            {
                operation = ReadValueOperation.FocusedWidgetText;
            }

            if (call.ArgCount > 0)
            {
                Expr argument = call.GetArg(0);
                DiagramObjectPathLiteral pathLiteral = argument as DiagramObjectPathLiteral;
                if (pathLiteral != null)
                {
                    value = pathLiteral.LiteralValue;
                }
                GlobalVariableLiteral variable = argument as GlobalVariableLiteral;
                if (variable != null && variable.LiteralValue != null)
                {
                    value = ((ql6.llH)variable.LiteralValue).KFZy();
                }
            }
            leftValue.z77N(operation, value);
        }

        /// <summary>
        /// For a BinaryExpr, UpdateRightValue runs after the left side is loaded and before the
        /// right expression, so the allowed right operations match the new left operation and the
        /// loaded right value is not overwritten by a proposed default. The combo is then set from
        /// the operation's display text. An expression that is neither binary nor a call only
        /// resets the combo to index 0. Any call that is not an area or contains function is
        /// treated as a validation call.
        /// </summary>
        private void LoadCondition(Expr expr)
        {
            BinaryExpr binary = expr as BinaryExpr;
            if (binary != null)
            {
                if (binary.LeftExpr != null)
                {
                    LoadLeftValue(binary.LeftExpr);
                }
                UpdateRightValue();
                if (binary.RightExpr != null)
                {
                    rightValue.A7GJ(binary.RightExpr, leftValue.N7Gv(), ResolveWidget(leftValue.A7Gb() as J9E.k9T));
                }
                operatorCombo.hY5I(IxConstants.ToDisplayString(binary.Operation));
                ShowRightValue();
                return;
            }

            FCall call = expr as FCall;
            if (call == null)
            {
                operatorCombo.fYS0(0);
                return;
            }

            string name = call.FunctionName;
            if (name == fraD.xraI.qESJ(88848) || name == fraD.xraI.qESJ(88832) || name == fraD.xraI.qESJ(88810) || name == fraD.xraI.qESJ(88786))
            {
                LoadAreaCondition(call);
                ShowRightValue();
            }
            else if (name == fraD.xraI.qESJ(88870) || name == fraD.xraI.qESJ(88906))
            {
                LoadContainsCondition(call);
                ShowRightValue();
            }
            else
            {
                LoadValidationCondition(call);
                ShowValidation();
            }
        }

        /// <summary>
        /// The right expression is loaded with no widget, unlike the binary path, which resolves
        /// one.
        /// </summary>
        private void LoadContainsCondition(FCall call)
        {
            if (call.ArgCount > 0)
            {
                LoadLeftValue(call.GetArg(0));
            }
            string name = call.FunctionName;
            if (name == fraD.xraI.qESJ(88906))
            {
                operatorCombo.hY5I(IxConstants.CONTAINS);
            }
            else if (name == fraD.xraI.qESJ(88870))
            {
                operatorCombo.hY5I(IxConstants.NOT_CONTAINS);
            }
            if (call.ArgCount > 1)
            {
                rightValue.A7GJ(call.GetArg(1), leftValue.N7Gv(), null);
            }
        }

        /// <summary>
        /// Same shape as LoadContainsCondition: left from argument 0, the operator from the
        /// function name, and the right side from argument 1 with no widget.
        /// </summary>
        private void LoadAreaCondition(FCall call)
        {
            if (call.ArgCount > 0)
            {
                LoadLeftValue(call.GetArg(0));
            }
            string name = call.FunctionName;
            if (name == fraD.xraI.qESJ(88786))
            {
                operatorCombo.hY5I(IxConstants.ENTERS);
            }
            else if (name == fraD.xraI.qESJ(88810))
            {
                operatorCombo.hY5I(IxConstants.LEAVES);
            }
            else if (name == fraD.xraI.qESJ(88832))
            {
                operatorCombo.hY5I(IxConstants.OVER);
            }
            else if (name == fraD.xraI.qESJ(88848))
            {
                operatorCombo.hY5I(IxConstants.NOT_OVER);
            }
            if (call.ArgCount > 1)
            {
                rightValue.A7GJ(call.GetArg(1), leftValue.N7Gv(), null);
            }
        }

        /// <summary>
        /// Each recognised name pair sets the validation kind, and the second name of each pair
        /// marks it as negated. For OneOf, argument 1 must be an ArrayExpr, and its items are
        /// unwrapped from ToLowerCase before reading, with non-string items giving null. An
        /// unmatched name leaves the validation editor as it was and selects IS.
        /// </summary>
        private void LoadValidationCondition(FCall call)
        {
            if (call.ArgCount > 0)
            {
                LoadLeftValue(call.GetArg(0));
            }
            bool negated = false;
            string name = call.FunctionName;
            if (name == fraD.xraI.qESJ(88654) || name == fraD.xraI.qESJ(88686))
            {
                validationEditor.c72Q(ValidationOperations.Numeric, null);
                negated = name == fraD.xraI.qESJ(88686);
            }
            else if (name == fraD.xraI.qESJ(88502) || name == fraD.xraI.qESJ(88530))
            {
                validationEditor.c72Q(ValidationOperations.Alpha, null);
                negated = name == fraD.xraI.qESJ(88530);
            }
            else if (name == fraD.xraI.qESJ(88564) || name == fraD.xraI.qESJ(88606))
            {
                validationEditor.c72Q(ValidationOperations.AlphaNumeric, null);
                negated = name == fraD.xraI.qESJ(88606);
            }
            else if (name == fraD.xraI.qESJ(88724) || name == fraD.xraI.qESJ(88752))
            {
                List<string> options = new List<string>();
                if (call.ArgCount > 1)
                {
                    ArrayExpr array = (ArrayExpr)call.GetArg(1);
                    options.AddRange(FHt.jHD.O2EL<string>(FHt.jHD.Select<Expr, string>(array.Items, new kHp.VHP<Expr, string>(GetStringValue))));
                }
                validationEditor.c72Q(ValidationOperations.OneOf, options);
                negated = name == fraD.xraI.qESJ(88752);
            }
            operatorCombo.fYS0(FHt.jHD.O21y<string>(operatorCombo.EYyK(), DfF.nf1.i2JE(negated ? IxConstants.NOT_IS : IxConstants.IS)));
        }

        /// <summary>
        /// A null call clears the left side and notifies listeners. Otherwise argument 0 supplies
        /// the left value. For ValueOfVariable it must be a GlobalVariableLiteral. For widget
        /// operations a path literal is passed through GetSelectableObjectPath, any other literal
        /// gives its own value, and anything else gives a NullLiteral. The right side is rebuilt
        /// before argument 1 is loaded, and later arguments are not read.
        /// </summary>
        private void LoadReadValueCall(FCall call)
        {
            if (call == null)
            {
                leftValue.z77N(ReadValueOperation.None, null);
                RaiseExpressionChanged();
                return;
            }
            ReadValueOperation operation = GetOperation(call.FunctionName);
            object value = null;
            if (call.ArgCount > 0)
            {
                switch (operation)
                {
                    case ReadValueOperation.ValueOfVariable:
                        {
                            ql6.llH variable = (ql6.llH)((GlobalVariableLiteral)call.GetArg(0)).LiteralValue;
                            if (variable != null)
                            {
                                value = variable.KFZy();
                            }
                            break;
                        }
                    case ReadValueOperation.WidgetText:
                    case ReadValueOperation.SelectedOption:
                    case ReadValueOperation.CheckState:
                    case ReadValueOperation.ErrorState:
                    case ReadValueOperation.CheckDisabled:
                        {
                            DiagramObjectPathLiteral pathLiteral = call.GetArg(0) as DiagramObjectPathLiteral;
                            if (pathLiteral != null)
                            {
                                value = global::Quaratia.DocumentModel.Interaction.IxExprAction.GetSelectableObjectPath((J9E.k9T)pathLiteral.LiteralValue);
                            }
                            else if (call.GetArg(0) is LiteralExpr)
                            {
                                value = ((LiteralExpr)call.GetArg(0)).LiteralValue;
                            }
                            else
                            {
                                value = new NullLiteral(call.Vmsi());
                            }
                            break;
                        }
                }
            }
            leftValue.z77N(operation, value);
            UpdateRightValue();
            if (call.ArgCount > 1)
            {
                rightValue.A7GJ(call.GetArg(1), leftValue.N7Gv(), ResolveWidget(value as J9E.k9T));
            }
            RaiseExpressionChanged();
        }

        /// <summary>
        /// IgIu paths resolve through Context, so Context must be set before loading such
        /// expressions; a null path gives null.
        /// </summary>
        private FRF.sR1 ResolveWidget(J9E.k9T path)
        {
            if (path == null)
            {
                return null;
            }
            if (path.IgIu())
            {
                return (object)Context.v7rF() as FRF.sR1;
            }
            return path.vgct(null);
        }

        /// <summary>
        /// The value must be castable to both J9E.k9T and MryA.pryg. The same path is returned when
        /// fgI3 reports true, when it has no widget, or when cgqH yields null or the same widget.
        /// Otherwise a copy made with TngZ() gets the target widget's vngU() through PgIe, leaving
        /// the input path unchanged.
        /// </summary>
        public static J9E.k9T ResolvePath(object value)
        {
            J9E.k9T path = (J9E.k9T)value;
            if (path.fgI3())
            {
                return path;
            }
            FRF.sR1 widget = path.vgct(null);
            if (widget == null)
            {
                return path;
            }
            FRF.sR1 target = dRW.BR2.cgqH(widget, false);
            if (target == null || target == widget)
            {
                return path;
            }
            J9E.k9T copy = (J9E.k9T)(object)((MryA.pryg)value).Copy(((MryA.pryg)value).TngZ());
            copy.PgIe(target.vngU());
            return copy;
        }

        /// <summary>
        /// A plain cast, so null passes through and any other type throws.
        /// </summary>
        internal static J9E.k9T AsObjectPath(object value)
        {
            return (J9E.k9T)value;
        }

        /// <summary>
        /// Builds the OneOf option literals in BuildCondition, with no scope or data attached.
        /// </summary>
        private StringLiteral CreateStringLiteral(string text)
        {
            return new StringLiteral((SzW.rz2)model, text, (Q98.Q9a)null, (OR9.TRR)null, (OR9.TRR)null);
        }

        private Expr ApplyIgnoreCase(StringLiteral literal)
        {
            if (!IgnoreCase)
            {
                return literal;
            }
            return ExprFunctions.ToLowerCase(literal);
        }

        /// <summary>
        /// The inverse of the OneOf wrapping: it strips ToLowerCase and returns null for items that
        /// are not string literals or whose value is not a string.
        /// </summary>
        private static string GetStringValue(Expr expr)
        {
            StringLiteral literal = ExprFunctions.WithoutToLowerCaseWrapper(expr) as StringLiteral;
            if (literal == null)
            {
                return null;
            }
            return literal.LiteralValue as string;
        }
    }
}
