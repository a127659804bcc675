/*
 * Edits one value expression. The user picks a read operation in a drop-down, the control shows
 * only the editor that operation needs, and the chosen value is kept in currentValue. The editors
 * cover variables, widget paths, booleans, options, text, rich text, panel states, key
 * combinations and adaptive views. z77N and A7GJ load an existing operation or expression into the
 * editors, and the editor handlers update currentValue as the user works. w7Gy turns the selected
 * operation plus currentValue back into an expression. Value changes are reported through H77W,
 * which raises the value-changed event at once or, while notifications are suspended, records it
 * as pending until y7GA resumes them. The diagram must be set before variables or expressions are
 * used, because RefreshVariables and w7Gy read it without a null check. Widget picking and default
 * paths need the context set through V7Ga.
 */
namespace AkN
{
    using System;
    using System.Collections.Generic;

    public class Lke : global::cwp.AwM
    {
        /// <summary>
        /// When true, the boolean drop-down offers a third toggle entry, and w7Gy writes
        /// BooleanLiteral values as string literals instead of parsed booleans. Set through t7Oe.
        /// </summary>
        private bool toggleEnabled;

        /// <summary>
        /// The list of Objects which the user can select.
        /// </summary>
        private List<global::jryD.SelectableObject> options;

        /// <summary>
        /// The list of available options for dynamic panel literal, if defined.
        /// </summary>
        private List<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral> panelStates;

        /// <summary>
        /// Its entries are built from operations in the same order, so a selected index indexes
        /// that list.
        /// </summary>
        private readonly global::wWE.mWT operationDropDown;

        private readonly global::Ywq.Gwu pickWidgetButton;

        private readonly global::nCs.HCP widgetTextBox;

        /// <summary>
        /// Grid holding widgetTextBox and pickWidgetButton. It is shown and hidden as one unit for
        /// the widget-path operations.
        /// </summary>
        private readonly global::GridDefinitions.GridDefinition widgetRow;

        private readonly global::wWE.mWT variableDropDown;

        private readonly global::wWE.mWT optionDropDown;

        private readonly global::wWE.mWT panelStateDropDown;

        private readonly global::wWE.mWT booleanDropDown;

        private readonly global::oWl.uWj booleanRadioGroup;

        private readonly global::sWC.MWO trueRadioButton;

        private readonly global::sWC.MWO falseRadioButton;

        private readonly global::sWC.MWO toggleRadioButton;

        /// <summary>
        /// Pairs each of the three boolean tab buttons with the string stored as the value when
        /// that button is chosen. z77N uses it the other way round to find the button for a stored
        /// string.
        /// </summary>
        private readonly Dictionary<global::sWC.MWO, string> radioButtonValues;

        /// <summary>
        /// Set only in A7GJ, when an ErrorState string literal is loaded with toggling enabled, and
        /// nothing shown clears it again. Together with Vertical it makes BooleanLiteral use the
        /// radio group instead of the drop-down.
        /// </summary>
        private bool useBooleanChoice;

        private readonly global::wWE.mWT adaptiveViewDropDown;

        private readonly global::nCs.HCP textBox;

        private readonly global::eCr.MCy keyLabel;

        private readonly global::GridDefinitions.GridDefinition textRow;

        private readonly global::sWC.MWO expressionButton;

        private readonly global::sWC.MWO richTextButton;

        /// <summary>
        /// Created only for a vertical layout with labels and null otherwise. When it is null,
        /// every editor is added directly to this control instead.
        /// </summary>
        private readonly global::cwp.AwM valuePanel;

        /// <summary>
        /// Null unless the vertical layout with labels is used. u7GW then hides this whole section
        /// instead of only the drop-down.
        /// </summary>
        private readonly global::cwp.AwM operationPanel;

        private readonly global::eCr.MCy valueLabel;

        private readonly global::eCr.MCy operationLabel;

        private global::E92.f9C diagram;

        /// <summary>
        /// The operations offered, in drop-down order. E7GD replaces it and RefreshOperations
        /// rebuilds the drop-down from it.
        /// </summary>
        private List<global::Quaratia.Client.Interaction.ReadValueOperation> operations;

        /// <summary>
        /// Maps a global variable id to its entry position in variableDropDown. RefreshVariables
        /// rebuilds it together with variableIdByIndex, so the two maps always describe the same
        /// list.
        /// </summary>
        private readonly global::hdO.ydF<Guid, int> variableIndexById;

        /// <summary>
        /// Inverse of variableIndexById. The extra entry appended after the variables has no key
        /// here, which is how OnVariableSelected tells it apart from a real variable.
        /// </summary>
        private readonly global::hdO.ydF<int, Guid> variableIdByIndex;

        /// <summary>
        /// Maps an adaptiveViewDropDown position to a view id. Position 0 always holds ulx.JYNA,
        /// whether or not the diagram has a view set.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<int, Guid> adaptiveViewIdByIndex;

        /// <summary>
        /// Raised through M77Z when the offered choices change, as after the variable dialog,
        /// rather than when the user edits the value.
        /// </summary>
        private readonly global::EventHelpers.WeakEvent settingsChanged;

        private readonly global::EventHelpers.WeakEvent valueChanged;

        /// <summary>
        /// While true, H77W only records a pending change instead of raising valueChanged.
        /// </summary>
        private bool notificationsSuspended;

        /// <summary>
        /// Set when a value change arrives during suspension. Consumed when y7GA turns suspension
        /// off.
        /// </summary>
        private bool valueChangePending;

        /// <summary>
        /// Consulted by the Data getter only while data is null, and invoked again on every read.
        /// </summary>
        private waS dataProvider;

        private global::OR9.TRR data;

        private global::Nrec.ereL targetWidget;

        private global::uAj.lAw context;

        /// <summary>
        /// Starts as None. OnOperationSelected sets it before showing the new editor, while z77N
        /// sets it only after its switch has run.
        /// </summary>
        private global::Quaratia.Client.Interaction.ReadValueOperation selectedOperation;

        /// <summary>
        /// Holds a value whose type depends on the operation. It is a Guid for variables, a path
        /// copy for widget operations, a string for booleans, text and the input-free calls, and a
        /// SelectableObject or string for options. It can also be a rich-text object, a
        /// DynamicPanelDiagramLiteral, a key pair or an adaptive view. w7Gy casts it according to
        /// selectedOperation, so the two must agree.
        /// </summary>
        private object currentValue;

        private global::iej.eew client;

        /// <summary>
        /// Passed to the string and rich-text literals that w7Gy builds. Replaced when the
        /// expression or rich-text dialog closes with OK, and when A7GJ loads a string or rich-text
        /// literal.
        /// </summary>
        private global::Q98.Q9a variableScope;

        /// <summary>
        /// Signature of the provider that the Data property falls back to when no explicit data is
        /// set.
        /// </summary>
        public delegate global::OR9.TRR waS();

        /// <summary>
        /// Occurs when the settings are changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void P7Ou(EventHandler handler)
        {
            settingsChanged.Add(handler, true);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void x7Ol(EventHandler handler)
        {
            settingsChanged.Remove(handler);
        }

        /// <summary>
        /// Occurs when the user has changed the value.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void M7Oi(EventHandler handler)
        {
            valueChanged.Add(handler, true);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void u7O3(EventHandler handler)
        {
            valueChanged.Remove(handler);
        }

        /// <summary>
        /// Raises settingsChanged, for example after the variable dialog has changed the variable
        /// list.
        /// </summary>
        protected void M77Z(EventArgs e)
        {
            settingsChanged.Raise(this, e);
        }

        /// <summary>
        /// Gets whether value change notifications are held back.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public bool R7Gk()
        {
            return notificationsSuspended;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void y7GA(bool suspended)
        {
            // Setting the same state again returns early, so a pending change cannot be flushed
            // twice.
            if (notificationsSuspended == suspended)
            {
                return;
            }
            notificationsSuspended = suspended;
            // Only a move from suspended to active with a change pending raises the event.
            // Entering suspension, or resuming with nothing pending, just stores the flag.
            if (notificationsSuspended || !valueChangePending)
            {
                return;
            }
            // The flag is already false here, so H77W raises immediately instead of marking the
            // change pending again. The pending flag is cleared only afterwards.
            H77W(EventArgs.Empty);
            valueChangePending = false;
        }

        /// <summary>
        /// Hands DisposableAction the SetNotificationsSuspended adapter together with the current
        /// suspended state. OnOperationSelected wraps its whole update in the returned object.
        /// </summary>
        public IDisposable Q77P()
        {
            return global::Disposal.DisposableAction.Set(new global::sHu.JHH<bool>(SetNotificationsSuspended), R7Gk());
        }

        /// <summary>
        /// The argument is not forwarded: subscribers always receive EventArgs.Empty. While
        /// suspended, any number of changes collapse into a single pending notification.
        /// </summary>
        protected void H77W(EventArgs e)
        {
            if (R7Gk())
            {
                valueChangePending = true;
                return;
            }
            valueChanged.Raise(this, EventArgs.Empty);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public waS E7Gs()
        {
            return dataProvider;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void g7Gx(waS provider)
        {
            dataProvider = provider;
        }

        public global::OR9.TRR Data
        {
            get
            {
                // An explicitly set value wins. Otherwise the provider delegate is invoked on each
                // read, and the result is null when neither is set.
                return data ?? E7Gs()?.Invoke();
            }
            set
            {
                data = value;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::gR7.TR5 u7GQ()
        {
            // Null when no context has been set, or when the context's v7rF() returns null.
            return U7GM()?.v7rF();
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::FRF.sR1 b7Gh()
        {
            // The as-cast yields null when the context's object is not an sR1, and R7On then
            // returns null as well.
            return (object)u7GQ() as global::FRF.sR1;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Nrec.ereL t7GK()
        {
            return targetWidget;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void a7Gf(global::Nrec.ereL widget)
        {
            targetWidget = widget;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::FRF.sR1 X7GZ()
        {
            // Same as b7Gh but for the target widget. TargetRepeaterScope relies on it returning
            // null for a widget that is not an sR1.
            return (object)t7GK() as global::FRF.sR1;
        }

        /// <summary>
        /// Builds every editor up front and hides them all, so z77N or OnOperationSelected only has
        /// to show the one an operation needs. vertical selects the stacked layout. Labels and the
        /// separate operation and value sections exist only when vertical and showLabels are both
        /// true.
        /// </summary>
        public Lke(bool vertical = false, bool showLabels = true)
            : base(true, 0d, true, (IEnumerable<global::Qw3.kwG>)null)
        {
            panelStates = new List<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral>();
            operations = new List<global::Quaratia.Client.Interaction.ReadValueOperation>();
            variableIndexById = new global::hdO.ydF<Guid, int>();
            variableIdByIndex = new global::hdO.ydF<int, Guid>();
            adaptiveViewIdByIndex = new global::TwoWayCollections.TwoWayDictionary<int, Guid>();
            settingsChanged = new global::EventHelpers.WeakEvent();
            valueChanged = new global::EventHelpers.WeakEvent();
            // Starting at None makes w7Gy return null until an operation is chosen or loaded.
            SetSelectedOperation(global::Quaratia.Client.Interaction.ReadValueOperation.None);
            Vertical = vertical;
            // NYxC receives 14 in the vertical layout and 18 otherwise.
            NYxC(Vertical ? 14 : 18);

            operationDropDown = new global::wWE.mWT();
            operationDropDown.OYyv(true);
            operationDropDown.eYL5(150d);
            operationDropDown.iY5f(false);
            operationDropDown.tYy7(true);
            operationDropDown.mYyl(50);
            operationDropDown.WYJE(OnOperationSelected);

            // The 121-unit text box plus the 20-unit pick button give the same 141-unit width as
            // the other editors. Clicking either one starts widget picking.
            widgetTextBox = new global::nCs.HCP();
            widgetTextBox.eYL5(121d);
            widgetTextBox.eqCE(false);
            widgetTextBox.eYmH(OnPickWidget);

            pickWidgetButton = new global::Ywq.Gwu();
            pickWidgetButton.eYL5(20d);
            pickWidgetButton.eYmH(OnPickWidget);
            pickWidgetButton.SYhT(OnPickWidgetButtonPaint);

            // Headers and sections are created only in this case, so valueLabel, operationLabel
            // and both panels stay null in every other layout.
            if (Vertical && showLabels)
            {
                operationLabel = global::FormatPanels.FormatPanel.CreateHeader(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89822)), true);
                operationPanel = global::FormatPanels.FormatPanel.CreateSection(operationLabel, operationDropDown, true);
                lYUx(operationPanel, true);
                valueLabel = global::FormatPanels.FormatPanel.CreateHeader(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89838)), true);
                valuePanel = global::FormatPanels.FormatPanel.CreateSection(valueLabel, null, true);
            }

            booleanDropDown = new global::wWE.mWT();
            booleanDropDown.iY5f(false);
            booleanDropDown.tYy7(true);
            booleanDropDown.WYJE(OnBooleanSelected);

            radioButtonValues = new Dictionary<global::sWC.MWO, string>();
            // Each tab button is paired with the string stored when it is chosen. The true button
            // uses the same string that OnOperationSelected stores as the initial boolean value.
            trueRadioButton = global::FormatPanels.FormatPanel.CreateTabButton(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89852)));
            trueRadioButton.PYL2(new global::NrVy.prKz(0d, 6d, 0d, 9d));
            radioButtonValues.Add(trueRadioButton, global::fraD.xraI.qESJ(1678));
            falseRadioButton = global::FormatPanels.FormatPanel.CreateTabButton(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89886)));
            falseRadioButton.PYL2(new global::NrVy.prKz(0d, 6d, 0d, 9d));
            radioButtonValues.Add(falseRadioButton, global::fraD.xraI.qESJ(61790));
            toggleRadioButton = global::FormatPanels.FormatPanel.CreateTabButton(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89926)));
            toggleRadioButton.PYL2(new global::NrVy.prKz(0d, 6d, 0d, 6d));
            radioButtonValues.Add(toggleRadioButton, global::fraD.xraI.qESJ(1690));
            booleanRadioGroup = global::FormatPanels.FormatPanel.CreateTabBar(new global::sWC.MWO[] { trueRadioButton, falseRadioButton, toggleRadioButton });
            booleanRadioGroup.TY6w(OnBooleanRadioChanged);
            // Fills booleanDropDown with the true and false entries only. Toggling stays off until
            // t7Oe(true) is called.
            t7Oe(false);

            optionDropDown = new global::wWE.mWT();
            optionDropDown.iY5f(false);
            optionDropDown.eYL5(141d);
            optionDropDown.aY54(141d);
            optionDropDown.tYy7(true);
            optionDropDown.OYyv(true);
            optionDropDown.TYJG(OnOptionSelected);

            panelStateDropDown = new global::wWE.mWT();
            panelStateDropDown.iY5f(false);
            panelStateDropDown.eYL5(141d);
            panelStateDropDown.tYy7(true);
            panelStateDropDown.OYyv(true);
            panelStateDropDown.WYJE(OnPanelStateSelected);

            richTextButton = new global::sWC.MWO();
            richTextButton.Text = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89942));
            richTextButton.bYLx(true);
            richTextButton.eYmH(OnEditRichText);

            variableDropDown = new global::wWE.mWT();
            variableDropDown.iY5f(false);
            variableDropDown.eYL5(141d);
            variableDropDown.tYy7(true);
            variableDropDown.OYyv(true);
            variableDropDown.CY5A(Vertical ? -1 : 0);
            variableDropDown.TYJG(OnVariableSelected);

            adaptiveViewDropDown = new global::wWE.mWT();
            adaptiveViewDropDown.iY5f(false);
            adaptiveViewDropDown.eYL5(141d);
            adaptiveViewDropDown.tYy7(true);
            adaptiveViewDropDown.OYyv(true);
            adaptiveViewDropDown.CY5A(0);
            adaptiveViewDropDown.TYJG(OnAdaptiveViewSelected);

            global::QuaratiaRPHelper.RPComponents.Contexts.FunctionButton fxButton = new global::QuaratiaRPHelper.RPComponents.Contexts.FunctionButton();
            fxButton.Width = 22d;
            fxButton.eYL5(22d);
            fxButton.PYL2(new global::NrVy.prKz(2d, 0d, 0d, 0d));
            expressionButton = fxButton;
            expressionButton.eYmH(OnEditExpression);

            textBox = new global::nCs.HCP();
            // The width is 141 minus the 22-unit expression button, which gives 119, so the text
            // row lines up with the 141-unit editors.
            textBox.eYL5(141d - expressionButton.Width);
            textBox.WF7G(Vertical);
            textBox.nqCh(global::Sf7.Kf5.G2J9);
            textBox.uq8N(OnTextChanged);

            // Captures a key combination. After a click focuses it, its key-down and key-up
            // handlers build the KeyPressCombo value and its label text.
            keyLabel = new global::eCr.MCy("", null, global::Quaratia.Platform.AxStringAlignment.Near, global::Quaratia.Platform.AxStringAlignment.Center, global::Quaratia.Platform.ControlSize.Regular, true);
            keyLabel.eYL5(141d);
            keyLabel.iYQg(global::Quaratia.Platform.BorderStyle.FixedSingle);
            keyLabel.ToolTip = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89970));
            keyLabel.eYmH(OnKeyLabelClick);
            keyLabel.kYKG(OnKeyDown);
            keyLabel.tYKE(OnKeyUp);
            keyLabel.oYo8(OnKeyLabelActivated);
            keyLabel.SYKr(OnKeyLabelDeactivated);

            textRow = new global::GridDefinitions.GridDefinition();
            // One row, fitted to content when vertical and stretched otherwise, and two columns.
            // The text box stretches while the expression button keeps its own width.
            textRow.qYrN(new global::GridSizing.GridSize[] { Vertical ? global::GridSizing.GridSize.Fit : global::GridSizing.GridSize.Star });
            textRow.CYrC(new global::GridSizing.GridSize[] { global::GridSizing.GridSize.Star, global::GridSizing.GridSize.Fit });
            textRow.LYU6(new global::Qw3.kwG[] { textBox, expressionButton });

            widgetRow = new global::GridDefinitions.GridDefinition();
            widgetRow.qYrN(new global::GridSizing.GridSize[] { Vertical ? global::GridSizing.GridSize.Fit : global::GridSizing.GridSize.Star });
            widgetRow.CYrC(new global::GridSizing.GridSize[] { global::GridSizing.GridSize.Star, global::GridSizing.GridSize.Fit });
            widgetRow.LYU6(new global::Qw3.kwG[] { widgetTextBox, pickWidgetButton });

            // All value editors start hidden, so only the operation selector shows until an
            // operation is chosen.
            HideValueEditors();
            if (valuePanel != null)
            {
                // With sections, the operation drop-down already sits in operationPanel, so only
                // the value editors go into valuePanel.
                valuePanel.LYU6(new global::Qw3.kwG[] { widgetRow, keyLabel, textRow, optionDropDown, panelStateDropDown, booleanDropDown, booleanRadioGroup, richTextButton, variableDropDown, adaptiveViewDropDown });
                lYUx(valuePanel, true);
            }
            else
            {
                // Without sections, the operation drop-down comes first and the value editors
                // follow it directly in this control.
                LYU6(new global::Qw3.kwG[] { operationDropDown, widgetRow, keyLabel, textRow, optionDropDown, panelStateDropDown, booleanDropDown, booleanRadioGroup, richTextButton, variableDropDown, adaptiveViewDropDown });
            }
        }

        /// <summary>
        /// Hides or shows the operation selector.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void u7GW(bool hideOperation)
        {
            // With sections, the whole operation section, header included, is hidden; otherwise
            // only the drop-down is.
            bool visible = !hideOperation;
            if (operationPanel == null)
            {
                operationDropDown.Visible = visible;
            }
            else
            {
                operationPanel.Visible = visible;
            }
        }

        private void OnPickWidgetButtonPaint(object sender, global::N7s.v7P e)
        {
            global::lrbk.FrbA graphics = e.OqSN();
            // Draws the pick glyph into a 10 by 10 square offset 5 units from the button's corner.
            global::hOX.TOf.Current.DqaJ(graphics, new global::DrxM.prxs(5d, 5d, 10d, 10d), false);
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::uAj.lAw U7GM()
        {
            return context;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void V7Ga(global::uAj.lAw value)
        {
            context = value;
        }

        /// <summary>
        /// Assigns meaning to the entries in the Items list for when a value is being read and displayed in the UI.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public IEnumerable<global::Quaratia.Client.Interaction.ReadValueOperation> t7GV()
        {
            return operations;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void E7GD(IEnumerable<global::Quaratia.Client.Interaction.ReadValueOperation> value)
        {
            // The sequence is copied, so later changes to the caller's collection do not reach
            // this list. The drop-down is rebuilt at once.
            operations = new List<global::Quaratia.Client.Interaction.ReadValueOperation>(value);
            RefreshOperations();
        }

        /// <summary>
        /// The currently selected read value operation.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Quaratia.Client.Interaction.ReadValueOperation N7Gv()
        {
            return selectedOperation;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        private void SetSelectedOperation(global::Quaratia.Client.Interaction.ReadValueOperation operation)
        {
            selectedOperation = operation;
        }

        /// <summary>
        /// Stores the selected value, read from the current selection in one of the drop downs.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public object A7Gb()
        {
            return currentValue;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        private void SetValue(object value)
        {
            currentValue = value;
        }

        public global::iej.eew Client
        {
            get
            {
                return client;
            }
            set
            {
                if (client != null)
                {
                    Client.MF3x().DocumentChangeReceived -= OnDocumentOpened;
                    Client.MF3x().DocumentChanged -= OnDocumentClosed;
                }
                client = value;
                if (client != null)
                {
                    Client.MF3x().DocumentChangeReceived += OnDocumentOpened;
                    Client.MF3x().DocumentChanged += OnDocumentClosed;
                }
            }
        }

        private void OnDocumentOpened(object sender, EventArgs e)
        {
            if (Client.bF35() != null)
            {
                Client.bF35().Tn2w(OnAdaptiveViewsChanged);
            }
        }

        private void OnDocumentClosed(object sender, EventArgs e)
        {
            if (Client.bF35() != null)
            {
                Client.bF35().Bn2W(OnAdaptiveViewsChanged);
            }
        }

        private void OnAdaptiveViewsChanged(object sender, EventArgs e)
        {
            RefreshAdaptiveViews();
        }

        /// <summary>
        /// The diagram whose variables and adaptive views are offered.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::E92.f9C Y7Gt()
        {
            return diagram;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void c7Gz(global::E92.f9C value)
        {
            // Both refreshes follow. RefreshVariables reads diagram.pFVH() directly, so the value
            // must not be null.
            diagram = value;
            RefreshAdaptiveViews();
            RefreshVariables();
        }

        protected override void OnResize(global::e7a.X7Z e)
        {
            base.OnResize(e);
            // Only the horizontal layout sizes its children by hand here; the vertical layout
            // keeps the sizes set at construction.
            if (Vertical)
            {
                return;
            }
            foreach (global::Qw3.kwG control in FYQI())
            {
                if (control != operationDropDown && control != pickWidgetButton)
                {
                    // Every other child fills the width left beside the operation drop-down.
                    // Example: with Width 400, an operation drop-down of 150 and YYx0() returning
                    // 4, the width is 400 - 150 - 8 = 242. The widget text box is then reduced by
                    // 4 + 20 to 218, and the pick button is placed 4 units to its right.
                    control.Width = Width - operationDropDown.Width - 2d * YYx0();
                    if (control == widgetTextBox)
                    {
                        control.Width = control.Width - (YYx0() + pickWidgetButton.Width);
                        pickWidgetButton.X = widgetTextBox.Right + YYx0();
                    }
                }
            }
        }

        public IEnumerable<global::jryD.SelectableObject> Options
        {
            get
            {
                return options;
            }
            set
            {
                options = new List<global::jryD.SelectableObject>(value);
                // The selection handler is passed to mYJO before the entries are replaced and to
                // TYJG after, the same pattern the refresh methods use around bYyf.
                optionDropDown.mYJO(OnOptionSelected);
                optionDropDown.bYyf(global::FHt.jHD.Select<global::jryD.SelectableObject, string>(options, option => option.GetName()));
                optionDropDown.TYJG(OnOptionSelected);
            }
        }

        /// <summary>
        /// Gets or sets the states offered for the dynamic panel literal.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public IEnumerable<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral> R7OG()
        {
            return panelStates;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void F7OO(IEnumerable<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral> value)
        {
            panelStates = new List<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral>(value);
            // Entries use each literal's ToString text, which is the text that
            // OnPanelStateSelected and z77N compare against.
            panelStateDropDown.bYyf(global::FHt.jHD.Select<global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral, string>(panelStates, dlit => dlit.ToString()));
        }

        /// <summary>
        /// Numbers the diagram's global variables in enumeration order, fills both id maps and the
        /// drop-down names, then appends one extra entry that has no id.
        /// </summary>
        private void RefreshVariables()
        {
            variableIndexById.Clear();
            variableIdByIndex.Clear();
            int index = 0;
            List<string> names = new List<string>();
            // With three variables, the names take positions 0 to 2 and both maps hold the pairs
            // for 0 to 2.
            foreach (global::ql6.llH variable in diagram.pFVH().GlobalVariableSet.VY00())
            {
                names.Add(variable.Name);
                variableIndexById[variable.KFZy()] = index;
                variableIdByIndex[index] = variable.KFZy();
                index = index + 1;
            }
            // The extra final entry has no mapping; with three variables it sits at position 3.
            // Selecting it leads OnVariableSelected to either Guid.Empty or the variable dialog.
            names.Add(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90076)));
            variableDropDown.mYJO(OnVariableSelected);
            variableDropDown.bYyf(names);
            variableDropDown.TYJG(OnVariableSelected);
        }

        /// <summary>
        /// Rebuilds the variable list and reselects the stored variable by id, since its position
        /// may have moved. If the value is not a Guid or the variable no longer exists, the
        /// position reported by SY5k() is selected instead.
        /// </summary>
        public void E77D()
        {
            RefreshVariables();
            int index;
            if (A7Gb() is Guid variableId && variableIndexById.ContainsKey(variableId))
            {
                index = variableIndexById[variableId];
            }
            else
            {
                index = variableDropDown.SY5k();
            }
            variableDropDown.fYS0(index);
        }

        /// <summary>
        /// Rebuilds adaptiveViewDropDown and its position-to-id map from the diagram's adaptive
        /// views, keeping the default view at position 0.
        /// </summary>
        private void RefreshAdaptiveViews()
        {
            adaptiveViewIdByIndex.Clear();
            List<string> names = new List<string>();
            // Position 0 is mapped to ulx.JYNA in both branches below.
            adaptiveViewIdByIndex[0] = global::dln.ulx.JYNA;
            global::olb.ElV viewSet = global::N9O.N97.AdaptiveViewSet(diagram);
            // Without a view set, the drop-down has only one entry, named by ulx.DYN6.
            if (viewSet == null)
            {
                names.Add(global::dln.ulx.DYN6);
            }
            else
            {
                names.Add(viewSet.DefaultAdaptiveView.JYb8());
                // Views follow from position 1, so with two views the map holds positions 0, 1 and
                // 2.
                int index = 1;
                foreach (global::dln.ulx view in global::N9O.N97.AdaptiveViews(diagram))
                {
                    names.Add(view.Name);
                    adaptiveViewIdByIndex[index++] = view.Id;
                }
            }
            adaptiveViewDropDown.mYJO(OnAdaptiveViewSelected);
            adaptiveViewDropDown.bYyf(names);
            adaptiveViewDropDown.TYJG(OnAdaptiveViewSelected);
        }

        private void RefreshOperations()
        {
            operationDropDown.bYyf(global::FHt.jHD.Select<global::Quaratia.Client.Interaction.ReadValueOperation, string>(operations, DescribeOperation));
            // If the selected operation is no longer offered, the drop-down selection is left as
            // it is.
            int index = operations.IndexOf(N7Gv());
            if (index >= 0)
            {
                operationDropDown.fYS0(index);
            }
        }

        /// <summary>
        /// Relabels the TextLiteral entry, if offered, and then calls NYF8(false) on the drop-down.
        /// The item at that operation's index is cast to MCy, so the drop-down items must be of
        /// that type.
        /// </summary>
        public void P77X()
        {
            int index = operations.IndexOf(global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral);
            if (index < 0)
            {
                return;
            }
            ((global::eCr.MCy)(object)global::FHt.jHD.S21S<global::Qw3.kwG>(operationDropDown.Items, index)).Text = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(80518));
            operationDropDown.NYF8(false);
        }

        private void HideValueEditors()
        {
            variableDropDown.Visible = false;
            keyLabel.Visible = false;
            textRow.Visible = false;
            optionDropDown.Visible = false;
            booleanDropDown.Visible = false;
            booleanRadioGroup.Visible = false;
            richTextButton.Visible = false;
            panelStateDropDown.Visible = false;
            widgetRow.Visible = false;
            adaptiveViewDropDown.Visible = false;
        }

        /// <summary>
        /// Pushes a value into the current editor from outside. For TextLiteral, a string or the
        /// Text of a t5b goes into the text box; for RichTextLiteral, the value is stored as is.
        /// Other operations ignore the value, but a value-changed notification is raised in every
        /// case.
        /// </summary>
        public void C77b(object value)
        {
            switch (N7Gv())
            {
                case global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral:
                    textBox.Text = value as string ?? ((global::P5x.t5b)value).Text;
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.RichTextLiteral:
                    SetValue(value);
                    break;
            }
            H77W(EventArgs.Empty);
        }

        /// <summary>
        /// Shows the editor for operation and seeds it with value, which must have the shape that
        /// operation keeps in currentValue. selectedOperation is updated only after the switch, and
        /// one value-changed notification follows.
        /// </summary>
        public void z77N(global::Quaratia.Client.Interaction.ReadValueOperation operation, object value)
        {
            HideValueEditors();
            // An operation missing from operations passes -1 to fYS0.
            operationDropDown.fYS0(operations.IndexOf(operation));
            switch (operation)
            {
                case global::Quaratia.Client.Interaction.ReadValueOperation.None:
                    SetValue(null);
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable:
                case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfVariable:
                    variableDropDown.Visible = true;
                    // The variable is selected by its name. A non-Guid value or Guid.Empty selects
                    // position 0 instead.
                    if (value is Guid variableId && variableId != Guid.Empty)
                    {
                        variableDropDown.hY5I(diagram.pFVH().GlobalVariableSet.jY0H(variableId).Name);
                    }
                    else
                    {
                        variableDropDown.fYS0(0);
                    }
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetText:
                case global::Quaratia.Client.Interaction.ReadValueOperation.SelectedOption:
                case global::Quaratia.Client.Interaction.ReadValueOperation.CheckState:
                case global::Quaratia.Client.Interaction.ReadValueOperation.ErrorState:
                case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfObject:
                case global::Quaratia.Client.Interaction.ReadValueOperation.PanelState:
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility:
                case global::Quaratia.Client.Interaction.ReadValueOperation.Widget:
                case global::Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled:
                    {
                        widgetRow.Visible = true;
                        global::J9E.k9T path = (global::J9E.k9T)value;
                        // A missing path, or one where IgIu() holds and the context's U7rE rejects
                        // it for this operation, is replaced by the context's default path. Only
                        // when that is also null are the text and value cleared.
                        if (path == null || (path.IgIu() && !U7GM().U7rE(operation, path)))
                        {
                            path = GetDefaultPath(operation);
                        }
                        if (path != null)
                        {
                            SetWidgetPath(path);
                        }
                        else
                        {
                            widgetTextBox.Text = "";
                            SetValue(null);
                        }
                        break;
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral:
                    // The radio group is used only in the vertical layout, after an ErrorState
                    // literal has switched useBooleanChoice on, and only for a string value. The
                    // button for the string is found from radioButtonValues through u21w.
                    if (useBooleanChoice && Vertical && value is string choice)
                    {
                        booleanRadioGroup.tY61(global::FHt.jHD.u21w<global::sWC.MWO, string>(radioButtonValues, choice));
                        SetValue(value);
                        booleanRadioGroup.Visible = true;
                    }
                    else
                    {
                        // With toggling on, a string value is localized and selected by its text.
                        // Otherwise a bool false selects the false entry, and anything else,
                        // including null, true or a string, selects true.
                        if (k7OE() && value is string text)
                        {
                            booleanDropDown.hY5I(global::Quaratia.DocumentModel.Expressions.IxConstants.Localize(text));
                        }
                        else
                        {
                            booleanDropDown.hY5I(value is bool flag && !flag ? global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_FALSE_VALUE : global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_TRUE_VALUE);
                        }
                        // The stored value is read back from the drop-down through XY5c() and
                        // unlocalized. It therefore follows the drop-down's entry, not the raw
                        // input.
                        SetValue(global::Quaratia.DocumentModel.Expressions.IxConstants.Unlocalize(booleanDropDown.XY5c()));
                        booleanDropDown.Visible = true;
                    }
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.OptionLiteral:
                    {
                        optionDropDown.Visible = true;
                        global::jryD.SelectableObject option = value as global::jryD.SelectableObject;
                        // An option that is not in the current list is swapped for the first
                        // option when F2en holds for the list.
                        if (option != null && !options.Contains(option) && global::FHt.jHD.F2en<global::jryD.SelectableObject>(options))
                        {
                            option = options[0];
                        }
                        // No value is stored in this case, so currentValue keeps what it held
                        // unless the drop-down's selection handler updates it. With no option, an
                        // empty entry list gets an empty name and a non-empty list gets position
                        // 0.
                        if (option != null)
                        {
                            optionDropDown.hY5I(option.GetName());
                        }
                        else if (global::FHt.jHD.IsEmpty((object)optionDropDown.EYyK()))
                        {
                            optionDropDown.hY5I("");
                        }
                        else
                        {
                            optionDropDown.fYS0(0);
                        }
                        break;
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral:
                    textRow.Visible = true;
                    // value must be a string or null; null shows as empty text. The value itself
                    // is not stored here.
                    textBox.Text = (string)value ?? "";
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.RichTextLiteral:
                    richTextButton.Visible = true;
                    // A null value is replaced by a new empty t5b from oqeM, so RichTextLiteral
                    // always has a rich-text value that OnEditRichText can cast.
                    SetValue(value ?? global::P5x.t5b.oqeM("", null));
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.PanelDiagramLiteral:
                    {
                        panelStateDropDown.Visible = true;
                        global::EIy.G9z panelDiagram = null;
                        // value is a pair of the panel's path and a panel-diagram id. The path is
                        // resolved through vgct(null) and the diagram is looked up on that panel.
                        if (value != null)
                        {
                            ValueTypes.ValuePair<global::J9E.k9T, Guid> pair = (ValueTypes.ValuePair<global::J9E.k9T, Guid>)value;
                            global::Quaratia.DocumentModel.Objects.DynamicPanel panel = (global::Quaratia.DocumentModel.Objects.DynamicPanel)(object)pair.First.vgct(null);
                            if (panel != null)
                            {
                                panelDiagram = panel.GetPanelDiagram(pair.Second);
                            }
                        }
                        if (panelDiagram != null)
                        {
                            ValueTypes.ValuePair<global::J9E.k9T, Guid> pair = (ValueTypes.ValuePair<global::J9E.k9T, Guid>)value;
                            // The matching entry is the literal whose pair has an equal path under
                            // PgcH and the same id. It becomes both the value and the drop-down
                            // text. If none matches, currentValue keeps its previous contents.
                            foreach (global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral literal in panelStates)
                            {
                                ValueTypes.ValuePair<global::J9E.k9T, Guid> literalPair = (ValueTypes.ValuePair<global::J9E.k9T, Guid>)literal.LiteralValue;
                                if (global::l9v.B9h.PgcH(literalPair.First, pair.First) && literalPair.Second == pair.Second)
                                {
                                    panelStateDropDown.hY5I(literal.ToString());
                                    SetValue(literal);
                                    break;
                                }
                            }
                        }
                        else if (global::FHt.jHD.IsEmpty((object)panelStateDropDown.EYyK()))
                        {
                            // Without a resolvable panel diagram, an empty list gets selection -1
                            // and a non-empty one position 0.
                            panelStateDropDown.fYS0(-1);
                        }
                        else
                        {
                            panelStateDropDown.fYS0(0);
                        }
                        break;
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.DragCursor:
                    // DragCursor and FocusedWidgetText take no input. An empty string marks them
                    // as set, because w7Gy returns null for a null value.
                    SetValue("");
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetRectangle:
                    widgetRow.Visible = true;
                    // Unlike the other widget operations, a null value here gets no default path;
                    // the field is simply cleared.
                    if (value != null)
                    {
                        SetWidgetPath((global::J9E.k9T)value);
                    }
                    else
                    {
                        widgetTextBox.Text = "";
                        SetValue(null);
                    }
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText:
                    SetValue("");
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressCombo:
                    keyLabel.Visible = true;
                    SetValue(value);
                    // The label shows only the key part of the pair, described by DescribeKeys; a
                    // null value clears it. The character in the pair is kept only in the value.
                    keyLabel.Text = value == null ? "" : DescribeKeys(((ValueTypes.ValuePair<global::Quaratia.Constants.AxKeys, char>)value).First);
                    break;
                case global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveViewList:
                    adaptiveViewDropDown.Visible = true;
                    SetValue(value);
                    // A null or non-Guid value looks up ulx.JYNA, which is always mapped to
                    // position 0.
                    adaptiveViewDropDown.fYS0(adaptiveViewIdByIndex.GetKeyFromValue(value as Guid? ?? global::dln.ulx.JYNA));
                    break;
            }
            SetSelectedOperation(operation);
            H77W(EventArgs.Empty);
        }

        /// <summary>
        /// Describes a key combination in a readable format.
        /// </summary>
        /// <param name="keys">The key combination to describe.</param>
        private static string DescribeKeys(global::Quaratia.Constants.AxKeys keys)
        {
            // Builds the label text in a fixed order: control (either kind) first, then alt, then
            // shift, then the key itself unless it is a modifier, with the fixed prefix in front.
            // For Ctrl+Shift+A the parts are control, shift and the description of A, with a
            // separator between each pair.
            string text = "";
            if (global::Dix.KeyExtensions.HasControl(keys) || global::Dix.KeyExtensions.HasMacControl(keys))
            {
                text = text + global::fraD.xraI.qESJ(90100);
            }
            if (global::Dix.KeyExtensions.HasAlt(keys))
            {
                text = AppendKeyPart(text, global::fraD.xraI.qESJ(90112));
            }
            if (global::Dix.KeyExtensions.HasShift(keys))
            {
                text = AppendKeyPart(text, global::fraD.xraI.qESJ(90122));
            }
            global::Quaratia.Constants.AxKeys key = global::Dix.KeyExtensions.GetKeyCode(keys);
            if (!IsModifierKey(key))
            {
                text = AppendKeyPart(text, global::hUM.aUs.Description(key));
            }
            return global::fraD.xraI.qESJ(90136) + text;
        }

        private static string AppendKeyPart(string text, string part)
        {
            // The separator is added only when text already holds a part, so the first part never
            // gets one.
            return text + (global::FHt.jHD.IsEmpty((object)text) ? "" : global::fraD.xraI.qESJ(81492)) + part;
        }

        private static bool IsModifierKey(global::Quaratia.Constants.AxKeys key)
        {
            // Key code 0 counts as a modifier too, so a combination of modifiers alone adds no key
            // part after them.
            return key == global::Quaratia.Constants.AxKeys.LeftCtrl
                || key == global::Quaratia.Constants.AxKeys.RightCtrl
                || key == global::Quaratia.Constants.AxKeys.LeftAlt
                || key == global::Quaratia.Constants.AxKeys.RightAlt
                || key == global::Quaratia.Constants.AxKeys.LeftShift
                || key == global::Quaratia.Constants.AxKeys.RightShift
                || key == global::Quaratia.Constants.AxKeys.System
                || key == 0;
        }

        /// <summary>
        /// Records the combination while the key label has focus. The key data from sqFb() goes
        /// into the pair's first half. The character from XqFC() goes into the second half only
        /// when a non-modifier key is down, otherwise it stays '\0'. The label uses the same part
        /// order and separators as DescribeKeys.
        /// </summary>
        private void OnKeyDown(object sender, global::P7V.y7K e)
        {
            string text = "";
            ValueTypes.ValuePair<global::Quaratia.Constants.AxKeys, char> keys = new ValueTypes.ValuePair<global::Quaratia.Constants.AxKeys, char>(e.sqFb(), '\0');
            if (e.zqSY() || global::Dix.KeyExtensions.HasMacControl(e.MqSj()))
            {
                text = text + global::fraD.xraI.qESJ(90100);
            }
            if (e.HqS2())
            {
                text = AppendKeyPart(text, global::fraD.xraI.qESJ(90112));
            }
            if (e.WqSI())
            {
                text = AppendKeyPart(text, global::fraD.xraI.qESJ(90122));
            }
            global::Quaratia.Constants.AxKeys key = e.bqSG();
            if (!IsModifierKey(key))
            {
                text = AppendKeyPart(text, e.rqFX());
                keys.Second = e.XqFC();
            }
            SetValue(keys);
            keyLabel.Text = global::fraD.xraI.qESJ(90136) + text;
            e.CqFz(true);
            H77W(EventArgs.Empty);
        }

        /// <summary>
        /// Releasing a key re-runs OnKeyDown only when the event's key data has a modifier that the
        /// stored combination lacks. Otherwise the recorded combination stays, so letting go of
        /// keys after a combination keeps it.
        /// </summary>
        private void OnKeyUp(object sender, global::P7V.y7K e)
        {
            global::Quaratia.Constants.AxKeys previousKeys = global::Quaratia.Constants.AxKeys.None;
            if (A7Gb() is ValueTypes.ValuePair<global::Quaratia.Constants.AxKeys, char> keys)
            {
                previousKeys = keys.First;
            }
            if (AddsModifier(previousKeys, e.sqFb()))
            {
                OnKeyDown(sender, e);
            }
        }

        private void OnKeyLabelClick(object sender, global::P57.H55 e)
        {
            keyLabel.Focus();
        }

        private void OnKeyLabelActivated(object sender, EventArgs e)
        {
            keyLabel.xFEv(global::fraD.xraI.qESJ(31478));
        }

        private void OnKeyLabelDeactivated(object sender, EventArgs e)
        {
            keyLabel.xFEv(global::fraD.xraI.qESJ(31036));
        }

        /// <summary>
        /// True when control (either kind), alt or shift is present in current but absent from
        /// previous. Example: previous Ctrl and current Ctrl+Shift give true; previous Ctrl+Shift
        /// and current Ctrl give false.
        /// </summary>
        private bool AddsModifier(global::Quaratia.Constants.AxKeys previous, global::Quaratia.Constants.AxKeys current)
        {
            bool previousHasCtrl = global::Dix.KeyExtensions.HasControl(previous) || global::Dix.KeyExtensions.HasMacControl(previous);
            if (!previousHasCtrl && (global::Dix.KeyExtensions.HasControl(current) || global::Dix.KeyExtensions.HasMacControl(current)))
            {
                return true;
            }
            if (!global::Dix.KeyExtensions.HasAlt(previous) && global::Dix.KeyExtensions.HasAlt(current))
            {
                return true;
            }
            if (global::Dix.KeyExtensions.HasShift(previous))
            {
                return false;
            }
            return global::Dix.KeyExtensions.HasShift(current);
        }

        /// <summary>
        /// Asks the context for the operation's default path, so the context must be set.
        /// </summary>
        private global::J9E.k9T GetDefaultPath(global::Quaratia.Client.Interaction.ReadValueOperation operation)
        {
            return U7GM().F7rR(operation);
        }

        /// <summary>
        /// Shows a fixed label when IgIu() or VgIR() holds, and the path's Jgc0() text otherwise.
        /// It stores the result of path.Copy(path.TngZ()) rather than the passed path. A null path
        /// clears the text and the value. A value-changed notification is raised in every case.
        /// </summary>
        private void SetWidgetPath(global::J9E.k9T path)
        {
            if (path != null)
            {
                string text;
                if (path.IgIu())
                {
                    text = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(80412));
                }
                else if (path.VgIR())
                {
                    text = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(80424));
                }
                else
                {
                    text = path.Jgc0();
                }
                widgetTextBox.Text = text;
                SetValue(path.Copy(path.TngZ()));
            }
            else
            {
                widgetTextBox.Text = "";
                SetValue(null);
            }
            H77W(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the label of the value panel.
        /// </summary>
        private void SetValueLabel(string text)
        {
            // Does nothing when labels were not created. The text is shown in upper case.
            if (valueLabel == null)
            {
                return;
            }
            valueLabel.Text = (text != null ? text.ToUpper() : null);
        }

        /// <summary>
        /// Sets the label of the operation selector.
        /// </summary>
        private void SetOperationLabel(string text)
        {
            if (operationLabel != null)
            {
                operationLabel.Text = (text != null ? text.ToUpper() : null);
            }
        }

        /// <summary>
        /// Handles a new choice in the operation drop-down. It clears the value, shows the matching
        /// editor with a default value, updates the labels and then raises one notification, all
        /// inside the Q77P scope.
        /// </summary>
        private void OnOperationSelected(object sender, EventArgs e)
        {
            using (Q77P())
            {
                global::Quaratia.Client.Interaction.ReadValueOperation operation = global::Quaratia.Client.Interaction.ReadValueOperation.None;
                // No selection counts as None.
                if (operationDropDown.sYSN() >= 0)
                {
                    operation = operations[operationDropDown.sYSN()];
                }
                // Choosing the operation that is already selected returns before anything changes,
                // so the value stays and no notification is raised.
                if (operation == N7Gv())
                {
                    return;
                }
                SetSelectedOperation(operation);
                // The old value is kept so that switching between text and rich text can carry the
                // text across.
                object previousValue = A7Gb();
                SetValue(null);
                if (valueLabel != null)
                {
                    valueLabel.Visible = true;
                }
                SetOperationLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89822)));
                switch (operation)
                {
                    // None clears and disables the text box and hides its row but does not call
                    // HideValueEditors, so any other editor keeps its visibility.
                    case global::Quaratia.Client.Interaction.ReadValueOperation.None:
                        textBox.Text = "";
                        textBox.eqCE(false);
                        expressionButton.VYLW(false);
                        textRow.Visible = false;
                        SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89838)));
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfVariable:
                        HideValueEditors();
                        variableDropDown.Visible = true;
                        // The first entry is preselected, and the value becomes the id mapped to
                        // position 0.
                        variableDropDown.fYS0(0);
                        SetValue(variableIdByIndex[0]);
                        SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90144)));
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetText:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.SelectedOption:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.CheckState:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.ErrorState:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfObject:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.PanelState:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetRectangle:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.Widget:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled:
                        HideValueEditors();
                        widgetRow.Visible = true;
                        // The default path comes from the context for the newly chosen operation.
                        // SetWidgetPath raises its own notification, and the H77W at the end of
                        // this method follows it.
                        SetWidgetPath(GetDefaultPath(operations[operationDropDown.sYSN()]));
                        SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(80174)));
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral:
                        HideValueEditors();
                        // The initial value is the same string radioButtonValues holds for
                        // trueRadioButton, matching the true entry preselected in either editor.
                        SetValue(global::fraD.xraI.qESJ(1678));
                        if (useBooleanChoice && Vertical)
                        {
                            booleanRadioGroup.tY61(trueRadioButton);
                            booleanRadioGroup.Visible = true;
                        }
                        else
                        {
                            booleanDropDown.fYS0(0);
                            booleanDropDown.Visible = true;
                        }
                        SetOperationLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90164)));
                        SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90174)));
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.OptionLiteral:
                        HideValueEditors();
                        // With no entries, the value is an empty string, which w7Gy writes as a
                        // string literal. Otherwise the first option is selected and stored.
                        if (global::FHt.jHD.IsEmpty((object)optionDropDown.EYyK()))
                        {
                            optionDropDown.hY5I("");
                            SetValue("");
                        }
                        else
                        {
                            optionDropDown.fYS0(0);
                            SetValue(options[0]);
                        }
                        optionDropDown.Visible = true;
                        SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90182)));
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral:
                        {
                            HideValueEditors();
                            textRow.Visible = true;
                            textBox.eqCE(true);
                            expressionButton.VYLW(true);
                            // Rich text carries its plain text into the new text literal; any
                            // other previous value gives empty text.
                            string text = previousValue is global::P5x.t5b richText ? richText.Text : "";
                            SetValue(text);
                            textBox.Text = text;
                            SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89838)));
                            break;
                        }
                    case global::Quaratia.Client.Interaction.ReadValueOperation.RichTextLiteral:
                        {
                            HideValueEditors();
                            // A string previous value becomes the rich text. If the target widget
                            // is a TextRectObject whose text equals it, the widget's own
                            // attributed string, through BqeW(), is reused so its formatting
                            // stays. Otherwise a new t5b is made with the widget's style chain, or
                            // with none.
                            string text = previousValue as string ?? "";
                            global::Quaratia.DocumentModel.Objects.TextRectObject textObject = (object)t7GK() as global::Quaratia.DocumentModel.Objects.TextRectObject;
                            if (textObject != null && textObject.Text == text)
                            {
                                SetValue(textObject.AttributedString.BqeW());
                            }
                            else
                            {
                                SetValue(global::P5x.t5b.oqeM(text, textObject != null ? textObject.GetStyleChain() : null));
                            }
                            richTextButton.Visible = true;
                            SetValueLabel(global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(89838)));
                            break;
                        }
                    // PanelDiagramLiteral, KeyPressCombo and AdaptiveViewList change no editors
                    // here and leave the value null from above.
                    case global::Quaratia.Client.Interaction.ReadValueOperation.PanelDiagramLiteral:
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.DragCursor:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText:
                    case global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressed:
                        // These operations need no input. The value label is hidden, and the empty
                        // string keeps w7Gy from returning null.
                        HideValueEditors();
                        SetValue("");
                        if (valueLabel != null)
                        {
                            valueLabel.Visible = false;
                        }
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressCombo:
                        break;
                    // AdaptiveView also needs no input but keeps the value label visible; the
                    // empty string again lets w7Gy build the call.
                    case global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveView:
                        HideValueEditors();
                        SetValue("");
                        break;
                    case global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveViewList:
                        break;
                }
                H77W(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the options. For OptionLiteral it also restores a selection. It uses c from
        /// O21y on the current value when that is non-negative, otherwise the old position b if it
        /// still fits the new list, otherwise 0. Example: old position 3, a new list of two, and
        /// the value not found give position 0. The drop-down is hidden during the change and shown
        /// again afterwards.
        /// </summary>
        internal void x7Gq(List<global::jryD.SelectableObject> a)
        {
            if (N7Gv() == global::Quaratia.Client.Interaction.ReadValueOperation.OptionLiteral)
            {
                int b = optionDropDown.sYSN();
                Options = a;
                optionDropDown.Visible = false;
                if (!global::FHt.jHD.IsEmpty((object)optionDropDown.EYyK()))
                {
                    int c = global::FHt.jHD.O21y<object>(a, A7Gb());
                    optionDropDown.fYS0((c < 0 ? (b < a.Count && b >= 0 ? b : 0) : c));
                }
                else
                {
                    optionDropDown.hY5I("");
                }
                optionDropDown.Visible = true;
            }
            else
            {
                Options = a;
            }
        }

        private void OnVariableSelected(object sender, EventArgs e)
        {
            // A position with an id stores that variable. The extra trailing entry has no id and
            // is handled by the checks below.
            int index = variableDropDown.sYSN();
            if (variableIdByIndex.ContainsKey(index))
            {
                SetValue(variableIdByIndex[index]);
                H77W(EventArgs.Empty);
                return;
            }
            // The SY5k() position stores Guid.Empty, for which w7Gy builds no expression. Any
            // other unmapped position opens the variable dialog.
            if (index == variableDropDown.SY5k())
            {
                SetValue(Guid.Empty);
                H77W(EventArgs.Empty);
                return;
            }
            // The id of the previous selection is needed to reselect it if the dialog yields no
            // valid position.
            Guid previousVariableId = (Guid)A7Gb();
            variableDropDown.WYST();
            global::Ev3.JvG dialog = new global::Ev3.JvG(Client, Client.bF35().GlobalVariableSet);
            dialog.J7Nn();
            RefreshVariables();
            int newIndex = dialog.Y7xn();
            // Uses the dialog's position if it maps to a variable in the rebuilt list; otherwise
            // it uses the previous variable's new position.
            variableDropDown.fYS0(variableIdByIndex.ContainsKey(newIndex) ? newIndex : variableIndexById[previousVariableId]);
            // The list itself changed, so settingsChanged is raised instead of a value
            // notification.
            M77Z(EventArgs.Empty);
        }

        private void OnAdaptiveViewSelected(object sender, EventArgs e)
        {
            int index = adaptiveViewDropDown.sYSN();
            // The stored value is the view object found through i2e2 by matching Id, not the id
            // itself. Position 0 maps to ulx.JYNA.
            if (adaptiveViewIdByIndex.ContainsKey(index))
            {
                Guid viewId = adaptiveViewIdByIndex[index];
                SetValue(global::FHt.jHD.i2e2<global::dln.ulx>(global::N9O.N97.AdaptiveViews(diagram), view => view.Id == viewId));
                H77W(EventArgs.Empty);
            }
            else if (index == adaptiveViewDropDown.SY5k())
            {
                // The SY5k() position clears the value, and w7Gy then builds an adaptive-view
                // literal with a null view.
                SetValue(null);
                H77W(EventArgs.Empty);
            }
        }

        private void OnPickWidget(object sender, EventArgs e)
        {
            // The picker is placed just below the text box, one unit under its bottom edge.
            global::irxv.srxh location = new global::irxv.srxh(0d, (int)(widgetTextBox.Height + 1d));
            U7GM().C7rI();
            // OnWidgetPicked is passed to r7rQ here and to k7rL once a pick arrives.
            U7GM().r7rQ(OnWidgetPicked);
            U7GM().N7rm(widgetTextBox);
            // The pick request carries the currently selected operation and the current path, if
            // any. The drop-down must have a selection for this index.
            global::Quaratia.Client.Interaction.ReadValueOperation operation = operations[operationDropDown.sYSN()];
            global::J9E.k9T currentPath = A7Gb() as global::J9E.k9T;
            U7GM().d7rl(operation, location, currentPath);
        }

        private void OnWidgetPicked(object sender, global::tA7.fA5 e)
        {
            SetWidgetPath(e.Path);
            U7GM().k7rL(OnWidgetPicked);
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            SetValue(textBox.Text);
            H77W(EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets the variable context
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Q98.Q9a Y7Og()
        {
            return variableScope;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void G7Oq(global::Q98.Q9a scope)
        {
            variableScope = scope;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::OR9.TRR R7On()
        {
            // Returns the Data of the context's object when that object is an sR1, and null
            // otherwise. w7Gy passes it to the literals it builds.
            if (!(b7Gh() != null))
            {
                return null;
            }
            return b7Gh().Data;
        }

        public global::OR9.TRR TargetRepeaterScope
        {
            get
            {
                // Same as R7On but for the target widget; null when that widget is not an sR1.
                if (X7GZ() != null)
                {
                    return X7GZ().Data;
                }
                return null;
            }
        }

        /// <summary>
        /// Focuses the text input.
        /// </summary>
        public void b7Ge()
        {
            if (textBox != null && textBox.Visible)
            {
                textBox.Focus();
            }
        }

        /// <summary>
        /// Focuses and selects the text input.
        /// </summary>
        public void z7G1()
        {
            if (textBox != null && textBox.Visible)
            {
                textBox.Focus();
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Focuses the widget field.
        /// </summary>
        public void A7Gu()
        {
            if (widgetTextBox != null && widgetTextBox.Visible)
            {
                widgetTextBox.ManualDrag();
            }
        }

        /// <summary>
        /// Focuses the option list.
        /// </summary>
        public void S7Gl()
        {
            if (optionDropDown != null && optionDropDown.Visible)
            {
                optionDropDown.Focus();
            }
        }

        /// <summary>
        /// Indicates whether the boolean choices include toggling.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        public bool k7OE()
        {
            return toggleEnabled;
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        public void t7Oe(bool enabled)
        {
            toggleEnabled = enabled;
            // The drop-down entries are rebuilt at once: true and false, plus toggle when enabled.
            // The flag also changes how w7Gy and A7GJ treat boolean values.
            booleanDropDown.bYyf(k7OE() ? new[] { global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_TRUE_VALUE, global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_FALSE_VALUE, global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_TOGGLE_VALUE } : new[] { global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_TRUE_VALUE, global::Quaratia.DocumentModel.Expressions.IxConstants.LOCAL_FALSE_VALUE });
        }

        /// <summary>
        /// Opens the expression dialog seeded with the current scope, value, context object and
        /// target widget. On OK, the new scope is stored and the result text goes into textBox
        /// before one notification is raised. O7Nc is called on the editor whether or not the
        /// dialog was confirmed.
        /// </summary>
        private void OnEditExpression(object sender, global::P57.H55 e)
        {
            global::KEF.BlazorUCDialog dialogHost = new global::KEF.BlazorUCDialog();
            dialogHost.N70g(this);
            dialogHost.Title = global::DfF.nf1.i2JE(global::fraD.xraI.qESJ(90198));
            global::Fgc.cgL editor = new global::Fgc.cgL(dialogHost, Client, ((global::E92.f9C)(object)diagram.FFVG()).Diagram, Y7Og(), A7Gb(), u7GQ(), t7GK());
            editor.hjpF((global::CRD.DesignDocument)(object)diagram.pFVH());
            dialogHost.RestoreFocusOnClose = false;
            if (dialogHost.mFEN() == global::Quaratia.Platform.AxDialogResult.OK)
            {
                G7Oq(editor.Ajp4());
                textBox.Text = editor.ijp5();
                H77W(EventArgs.Empty);
            }
            editor.O7Nc();
        }

        private void OnBooleanSelected(object sender, EventArgs e)
        {
            SetValue(global::Quaratia.DocumentModel.Expressions.IxConstants.Unlocalize(booleanDropDown.XY5c()));
            H77W(EventArgs.Empty);
        }

        private void OnBooleanRadioChanged(object sender, EventArgs e)
        {
            // The value is the string paired with the chosen tab button.
            SetValue(radioButtonValues[booleanRadioGroup.WY6e()]);
            H77W(EventArgs.Empty);
        }

        private void OnOptionSelected(object sender, EventArgs e)
        {
            // A selection of -1 is clamped to the first option, so the list must hold at least one
            // option when this runs.
            SetValue(options[Math.Max(optionDropDown.sYSN(), 0)]);
            H77W(EventArgs.Empty);
        }

        private void OnPanelStateSelected(object sender, EventArgs e)
        {
            // Matches by display text. Each literal whose text equals the selection is stored and
            // reported, so duplicate texts give several notifications and the last one wins.
            foreach (global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral dlit in panelStates)
            {
                if (!dlit.ToString().Equals(panelStateDropDown.XY5c()))
                {
                    continue;
                }
                SetValue(dlit);
                H77W(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Edits the stored rich text in a dialog, so currentValue must be a t5b here. On OK, both
        /// the scope and the value are replaced; O7Nc runs either way.
        /// </summary>
        private void OnEditRichText(object sender, global::P57.H55 e)
        {
            global::KEF.BlazorUCDialog dialogHost = new global::KEF.BlazorUCDialog();
            global::vEt.xED editor = new global::vEt.xED(dialogHost, Client, U7GM().t7rd(), Y7Og(), u7GQ(), t7GK());
            editor.m7bD((global::P5x.t5b)A7Gb());
            editor.G7ba((global::CRD.DesignDocument)(object)diagram.pFVH());
            dialogHost.RestoreFocusOnClose = false;
            if (dialogHost.mFEN() == global::Quaratia.Platform.AxDialogResult.OK)
            {
                G7Oq(editor.Y7bv());
                SetValue(editor.k7bV());
                H77W(EventArgs.Empty);
            }
            editor.O7Nc();
        }

        /// <summary>
        /// Returns the expression represented by the input controls.
        /// </summary>
        public global::Quaratia.DocumentModel.Expressions.Expr w7Gy()
        {
            // A null value gives no expression, except for AdaptiveViewList, which builds a
            // literal even without a view.
            if (A7Gb() == null && N7Gv() != global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveViewList)
            {
                return null;
            }
            global::SzW.rz2 owner = (global::SzW.rz2)diagram;
            switch (N7Gv())
            {
                case global::Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable:
                case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfVariable:
                    {
                        Guid variableId = (Guid)A7Gb();
                        // Guid.Empty, the value stored for the trailing extra entry, produces no
                        // expression.
                        if (variableId == Guid.Empty)
                        {
                            return null;
                        }
                        global::Quaratia.DocumentModel.Expressions.FCall call = new global::Quaratia.DocumentModel.Expressions.FCall(owner);
                        call.FunctionName = N7Gv() == global::Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable ? global::fraD.xraI.qESJ(1884) : global::fraD.xraI.qESJ(1932);
                        global::Quaratia.DocumentModel.Expressions.GlobalVariableLiteral variable = new global::Quaratia.DocumentModel.Expressions.GlobalVariableLiteral(owner);
                        variable.LiteralValue = variableId;
                        call.AddArg(variable);
                        return call;
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetText:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(1810));
                case global::Quaratia.Client.Interaction.ReadValueOperation.SelectedOption:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(1772));
                case global::Quaratia.Client.Interaction.ReadValueOperation.CheckState:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(1706));
                case global::Quaratia.Client.Interaction.ReadValueOperation.ErrorState:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(88936));
                case global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral:
                    // Without toggling, the stored string is parsed as a bool, so it must be
                    // readable by bool.Parse. With toggling there is a third choice, so the string
                    // itself becomes a string literal with no scopes.
                    if (!k7OE())
                    {
                        return new global::Quaratia.DocumentModel.Expressions.BooleanLiteral(owner, bool.Parse((string)A7Gb()));
                    }
                    return new global::Quaratia.DocumentModel.Expressions.StringLiteral(owner, (string)A7Gb(), (global::Q98.Q9a)null, (global::OR9.TRR)null, (global::OR9.TRR)null);
                case global::Quaratia.Client.Interaction.ReadValueOperation.OptionLiteral:
                    // A string value, as stored when no options exist, becomes a string literal
                    // carrying the current scopes.
                    if (A7Gb() is string optionText)
                    {
                        return new global::Quaratia.DocumentModel.Expressions.StringLiteral(owner, optionText, Y7Og(), R7On(), TargetRepeaterScope);
                    }
                    return new global::Quaratia.DocumentModel.Expressions.OptionLiteral(owner, (global::jryD.SelectableObject)A7Gb());
                case global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral:
                    return new global::Quaratia.DocumentModel.Expressions.StringLiteral(owner, (string)A7Gb(), Y7Og(), R7On(), TargetRepeaterScope);
                case global::Quaratia.Client.Interaction.ReadValueOperation.RichTextLiteral:
                    {
                        global::Quaratia.DocumentModel.Expressions.RichTextLiteral richText = new global::Quaratia.DocumentModel.Expressions.RichTextLiteral(owner, Y7Og(), R7On(), TargetRepeaterScope);
                        richText.LiteralValue = A7Gb();
                        return richText;
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfObject:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(1840));
                case global::Quaratia.Client.Interaction.ReadValueOperation.PanelState:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(88142));
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(89010));
                case global::Quaratia.Client.Interaction.ReadValueOperation.PanelDiagramLiteral:
                    {
                        // A fresh literal is built from the stored literal's path and id.
                        ValueTypes.ValuePair<global::J9E.k9T, Guid> pair = (ValueTypes.ValuePair<global::J9E.k9T, Guid>)((global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral)A7Gb()).LiteralValue;
                        return new global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral(owner, pair.First, pair.Second);
                    }
                case global::Quaratia.Client.Interaction.ReadValueOperation.DragCursor:
                    return CreateCall(owner, global::fraD.xraI.qESJ(89052));
                case global::Quaratia.Client.Interaction.ReadValueOperation.WidgetRectangle:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(88172));
                case global::Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText:
                    return CreateCall(owner, global::fraD.xraI.qESJ(88966));
                case global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressed:
                    return CreateCall(owner, global::fraD.xraI.qESJ(89094));
                case global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressCombo:
                    if (A7Gb() is ValueTypes.ValuePair<global::Quaratia.Constants.AxKeys, char> keys)
                    {
                        return new global::Quaratia.DocumentModel.Expressions.KeyPressLiteral(owner, keys.Second, keys.First);
                    }
                    // With no recorded combination, the literal gets '\0' and AxKeys.None.
                    return new global::Quaratia.DocumentModel.Expressions.KeyPressLiteral(owner, '\0', global::Quaratia.Constants.AxKeys.None);
                case global::Quaratia.Client.Interaction.ReadValueOperation.Widget:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(90220));
                case global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveView:
                    return CreateCall(owner, global::fraD.xraI.qESJ(89124));
                case global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveViewList:
                    // A value that is not a view, including the view id that z77N stores, gives a
                    // literal with a null view.
                    return new global::Quaratia.DocumentModel.Expressions.AdaptiveViewLiteral(owner, A7Gb() as global::dln.ulx);
                case global::Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled:
                    return CreateWidgetCall(owner, global::fraD.xraI.qESJ(1736));
                // Operations without a case, such as None and KeyPressed's neighbours not listed,
                // return null.
                default:
                    return null;
            }
        }

        private global::Quaratia.DocumentModel.Expressions.FCall CreateCall(global::SzW.rz2 owner, string functionName)
        {
            global::Quaratia.DocumentModel.Expressions.FCall call = new global::Quaratia.DocumentModel.Expressions.FCall(owner);
            call.FunctionName = functionName;
            return call;
        }

        /// <summary>
        /// The stored value must be a path or null, because it becomes the call's single argument
        /// literal.
        /// </summary>
        private global::Quaratia.DocumentModel.Expressions.FCall CreateWidgetCall(global::SzW.rz2 owner, string functionName)
        {
            global::Quaratia.DocumentModel.Expressions.FCall call = CreateCall(owner, functionName);
            call.AddArg(new global::Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral(owner, (global::J9E.k9T)A7Gb()));
            return call;
        }

        /// <summary>
        /// Loads an expression into the editors, the reverse of w7Gy. The expression is matched by
        /// type in turn: call, boolean, string, rich text, panel, key press, adaptive view, option.
        /// b only decides whether a string literal is shown as a boolean.
        /// </summary>
        public void A7GJ(global::Quaratia.DocumentModel.Expressions.Expr a, global::Quaratia.Client.Interaction.ReadValueOperation b, global::FRF.sR1 c = null)
        {
            a = global::Quaratia.DocumentModel.Expressions.ExprFunctions.WithoutToLowerCaseWrapper(a);
            global::Quaratia.DocumentModel.Expressions.FCall call = a as global::Quaratia.DocumentModel.Expressions.FCall;
            if (call != null)
            {
                // The function name maps back through GetOperationForFunction, and an unknown name
                // gives None. Only the first argument is read. A path literal gives the path, and
                // a variable literal gives the variable's id only when its value is a variable
                // object.
                global::Quaratia.Client.Interaction.ReadValueOperation operation = GetOperationForFunction(call.FunctionName);
                object value = null;
                if (call.ArgCount > 0)
                {
                    global::Quaratia.DocumentModel.Expressions.Expr argument = call.GetArg(0);
                    if (argument is global::Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral path)
                    {
                        value = path.LiteralValue;
                    }
                    else if (argument is global::Quaratia.DocumentModel.Expressions.GlobalVariableLiteral variable && variable.LiteralValue is global::ql6.llH globalVariable)
                    {
                        value = globalVariable.KFZy();
                    }
                }
                z77N(operation, value);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.BooleanLiteral booleanLiteral = a as global::Quaratia.DocumentModel.Expressions.BooleanLiteral;
            if (booleanLiteral != null)
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral, booleanLiteral.LiteralValue);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.StringLiteral stringLiteral = a as global::Quaratia.DocumentModel.Expressions.StringLiteral;
            if (stringLiteral != null)
            {
                object text = stringLiteral.LiteralValue;
                global::Quaratia.Client.Interaction.ReadValueOperation operation = global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral;
                // With toggling enabled, a string read against ErrorState or CheckState is a
                // boolean choice, so it loads as BooleanLiteral. ErrorState also turns on
                // useBooleanChoice, which then stays on.
                if (b == global::Quaratia.Client.Interaction.ReadValueOperation.ErrorState && k7OE())
                {
                    operation = global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral;
                    useBooleanChoice = true;
                }
                else if (b == global::Quaratia.Client.Interaction.ReadValueOperation.CheckState && k7OE())
                {
                    operation = global::Quaratia.Client.Interaction.ReadValueOperation.BooleanLiteral;
                }
                z77N(operation, text);
                // The literal's scope is kept so that w7Gy rebuilds the literal with the same
                // scope.
                G7Oq(a.Scope);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.RichTextLiteral richTextLiteral = a as global::Quaratia.DocumentModel.Expressions.RichTextLiteral;
            if (richTextLiteral != null)
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.RichTextLiteral, richTextLiteral.LiteralValue);
                G7Oq(a.Scope);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral panelLiteral = a as global::Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral;
            if (panelLiteral != null)
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.PanelDiagramLiteral, panelLiteral.LiteralValue);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.KeyPressLiteral keyPressLiteral = a as global::Quaratia.DocumentModel.Expressions.KeyPressLiteral;
            if (keyPressLiteral != null)
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressCombo, keyPressLiteral.GetPair());
                return;
            }

            global::Quaratia.DocumentModel.Expressions.AdaptiveViewLiteral adaptiveViewLiteral = a as global::Quaratia.DocumentModel.Expressions.AdaptiveViewLiteral;
            if (adaptiveViewLiteral != null)
            {
                // The view id is passed on, and z77N maps it to a drop-down position.
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveViewList, adaptiveViewLiteral.ViewId);
                return;
            }

            global::Quaratia.DocumentModel.Expressions.OptionLiteral optionLiteral = a as global::Quaratia.DocumentModel.Expressions.OptionLiteral;
            if (optionLiteral == null)
            {
                return;
            }
            // An option not in the list is replaced by the one with the same name or, failing
            // that, by the result of Q2eO. With no list at all, the option's name is loaded as
            // text.
            global::jryD.SelectableObject option = optionLiteral.Option;
            string optionText = option.GetName();
            if (options == null)
            {
                option = null;
            }
            else if (!options.Contains(option))
            {
                option = global::FHt.jHD.i2e2<global::jryD.SelectableObject>(Options, currOption => currOption.GetName() == optionText) ?? global::FHt.jHD.Q2eO<global::jryD.SelectableObject>(Options);
            }
            if (option != null)
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.OptionLiteral, option);
            }
            else
            {
                z77N(global::Quaratia.Client.Interaction.ReadValueOperation.TextLiteral, optionText);
            }
        }

        /// <summary>
        /// Inverse of the function names that w7Gy writes, compared by exact string equality. An
        /// unmatched name gives None.
        /// </summary>
        private global::Quaratia.Client.Interaction.ReadValueOperation GetOperationForFunction(string functionName)
        {
            if (functionName == global::fraD.xraI.qESJ(90220))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.Widget;
            }
            if (functionName == global::fraD.xraI.qESJ(1706))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.CheckState;
            }
            if (functionName == global::fraD.xraI.qESJ(88936))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.ErrorState;
            }
            if (functionName == global::fraD.xraI.qESJ(1932))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfVariable;
            }
            if (functionName == global::fraD.xraI.qESJ(1884))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.ValueOfVariable;
            }
            if (functionName == global::fraD.xraI.qESJ(88966))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.FocusedWidgetText;
            }
            if (functionName == global::fraD.xraI.qESJ(1736))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.CheckDisabled;
            }
            if (functionName == global::fraD.xraI.qESJ(89094))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.KeyPressed;
            }
            if (functionName == global::fraD.xraI.qESJ(89052))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.DragCursor;
            }
            if (functionName == global::fraD.xraI.qESJ(1840))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.LengthOfObject;
            }
            if (functionName == global::fraD.xraI.qESJ(88142))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.PanelState;
            }
            if (functionName == global::fraD.xraI.qESJ(1810))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.WidgetText;
            }
            if (functionName == global::fraD.xraI.qESJ(1772))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.SelectedOption;
            }
            if (functionName == global::fraD.xraI.qESJ(89010))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.WidgetVisibility;
            }
            if (functionName == global::fraD.xraI.qESJ(88172))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.WidgetRectangle;
            }
            if (functionName == global::fraD.xraI.qESJ(89124))
            {
                return global::Quaratia.Client.Interaction.ReadValueOperation.AdaptiveView;
            }
            return global::Quaratia.Client.Interaction.ReadValueOperation.None;
        }

        /// <summary>
        /// Adapter passed to DisposableAction in Q77P, so the suspension flag is always changed
        /// through y7GA and its pending-change flush.
        /// </summary>
        private void SetNotificationsSuspended(bool suspended)
        {
            y7GA(suspended);
        }

        /// <summary>
        /// Converts the item into its corresponding string representation.
        /// </summary>
        private string DescribeOperation(global::Quaratia.Client.Interaction.ReadValueOperation operation)
        {
            // Labels come from rky.X77T, given the operation and whether the diagram is an f9o.
            return global::Xkr.rky.X77T(operation, (object)diagram is global::P9J.f9o);
        }
    }
}
