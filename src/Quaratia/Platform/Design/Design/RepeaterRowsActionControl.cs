/*
 * A designer panel for a repeater rows action: the user picks which rows the action targets (this
 * row, rows given by text, rows matched by a rule, or marked rows) and a list of column/value
 * pairs. The model comes from BjNc(). QFwD copies the model's state into the controls and rebuilds
 * the column list. The target radio handlers and the rows and rule text handlers write back to the
 * model. Each column pair is a ColumnValueRow, found again in the local two-column valuesTable by
 * its name. Row edits and removals are applied at that table index both in the model and in
 * valuesTable, so the two stay row-for-row in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

namespace Quaratia.Platform.Design.Design
{
    /// <summary>
    /// The generic argument ghQ.uhm is the model type that BjNc() returns here, as the nested row's
    /// Model property shows.
    /// </summary>
    public class RepeaterRowsActionControl : xAo.HAa<ghQ.uhm>
    {
        protected readonly iej.eew Package;
        /// <summary>
        /// Compared in QFwD with the model's ijNR() to decide what is passed for index 0 of
        /// targetGrid.
        /// </summary>
        private readonly OR9.TRR thisRepeater;
        /// <summary>
        /// Scope of the rule expression. It is loaded from the model when the rule target is
        /// active, replaced by OnRuleEdited, and always passed to E71Z together with the rule text.
        /// </summary>
        private Q98.Q9a ruleScope;
        /// <summary>
        /// Column ids from the model's T71Q(). OnColumnSelected indexes this list with the
        /// combobox's selected index, so it must stay in the same order and length as the combobox
        /// items set by UpdateColumnChoices.
        /// </summary>
        private List<Guid> sortedLinks;

        private lCS.RadioButtonSet targetGroup;
        private GridDefinitions.GridDefinition targetGrid;
        private wOW.HO2 thisOption;
        private wOW.HO2 rowsOption;
        private wOW.HO2 ruleOption;
        private wOW.HO2 markedOption;
        private GridDefinitions.GridDefinition rowsPanel;
        private eCr.MCy rowsHint;
        private nCs.HCP rowsTextbox;
        private GridDefinitions.GridDefinition rulePanel;
        private nCs.HCP ruleTextbox;
        private QuaratiaRPHelper.RPComponents.Contexts.FunctionButton ruleButton;
        /// <summary>
        /// Two-column table: column 0 holds the column name that FindRow matches on, and column 1
        /// holds the value cell shown in each ColumnValueRow.
        /// </summary>
        private OR9.TRR valuesTable;
        private cwp.AwM columnRows;
        private eCr.MCy addColumnLink;
        private MWv.HWh columnCombobox;

        public RepeaterRowsActionControl(iej.eew package, OR9.TRR repeater)
        {
            Package = package;
            thisRepeater = repeater;
            InitializeComponent();
        }

        /// <summary>
        /// Builds two titled sections. The target section holds the four-way radio group and the
        /// rows and rule panels, both hidden until their option is active. The columns section
        /// holds the add link and a hidden combobox that swaps in for the link while a column is
        /// being chosen.
        /// </summary>
        private void InitializeComponent()
        {
            Content = new cwp.AwM(true, 14d, true, (IEnumerable<Qw3.kwG>)null);
            cwp.AwM targetSection = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(184786)), null, true);

            targetGroup = new lCS.RadioButtonSet();
            targetGroup.SelectedButtonChanged += new EventHandler<B5z.g5l>(OnTargetChanged);

            targetGrid = new GridDefinitions.GridDefinition();
            targetGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            targetGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star, GridSizing.GridSize.Star });

            thisOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
            thisOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(80412));
            thisOption.Selected = true;

            rowsOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
            rowsOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(184838));

            ruleOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
            ruleOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(178428));

            markedOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
            markedOption.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(184042));

            targetGrid.LYU6(new Qw3.kwG[] { thisOption, rowsOption, ruleOption, markedOption });
            targetGroup.lYUx(targetGrid, true);

            rowsPanel = new GridDefinitions.GridDefinition();
            rowsPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            rowsPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rowsPanel.vYrz(5d);
            rowsPanel.Visible = false;

            rowsTextbox = FormatPanels.FormatPanel.CreateCheckBox();
            rowsTextbox.NqCz(false);
            rowsTextbox.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(184852)));
            rowsTextbox.uq8N(new EventHandler(OnRowsTextChanged));

            rowsHint = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            rowsHint.fqBU(ControlSize.Small);
            rowsHint.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(184876));

            rowsPanel.LYU6(new Qw3.kwG[] { rowsTextbox, rowsHint });

            rulePanel = new GridDefinitions.GridDefinition();
            rulePanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            rulePanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rulePanel.Visible = false;

            GridDefinitions.GridDefinition ruleRow = new GridDefinitions.GridDefinition();
            ruleRow.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            ruleRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            ruleRow.eYjO(0d);

            ruleTextbox = FormatPanels.FormatPanel.CreateCheckBox();
            ruleTextbox.uq8N(new EventHandler(OnRuleTextChanged));

            ruleButton = new QuaratiaRPHelper.RPComponents.Contexts.FunctionButton();
            ruleButton.eYmH(new EventHandler<P57.H55>(OnRuleButtonClick));

            eCr.MCy ruleHint = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            ruleHint.fqBU(ControlSize.Small);
            ruleHint.Text = Sf7.Kf5.g2Jx;

            ruleRow.LYU6(new Qw3.kwG[] { ruleTextbox, ruleButton });
            rulePanel.LYU6(new Qw3.kwG[] { ruleRow, ruleHint });

            targetSection.LYU6(new Qw3.kwG[] { targetGroup, rowsPanel, rulePanel });

            columnRows = new cwp.AwM(true, 7d, true, (IEnumerable<Qw3.kwG>)null);
            cwp.AwM columnsSection = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(185032)), columnRows, true);

            addColumnLink = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            U5V.I5K addColumnRun = new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(37520)), null);
            addColumnRun.Typeface = B7o.O78.cq50().uqHr().gnWw().Dnw7();
            addColumnRun.Color = hOX.TOf.Uqam().PrimaryUiAccentColor;
            addColumnLink.AttributedString = new P5x.t5b(new H5N.B5e[]
            {
                new H5N.B5e(new U5V.I5K[] { addColumnRun }, AxStringAlignment.Near, 0d, default(zalrevo.TextIndent))
            });
            addColumnLink.eYmH(new EventHandler<P57.H55>(OnAddColumnClick));

            columnCombobox = new MWv.HWh();
            columnCombobox.zY5h(true);
            columnCombobox.sYye(true);
            columnCombobox.OYyv(true);
            columnCombobox.YY5P(false);
            columnCombobox.mYyl(50);
            columnCombobox.DYFa(DfF.nf1.i2JE(fraD.xraI.qESJ(185060)));
            columnCombobox.Visible = false;
            columnCombobox.WYJE(new EventHandler<B5z.g5l>(OnColumnSelected));
            columnCombobox.KYJJ(new EventHandler(OnColumnDropDownClosed));

            columnsSection.LYU6(new Qw3.kwG[] { addColumnLink, columnCombobox });
            Content.LYU6(new Qw3.kwG[] { targetSection, columnsSection });
        }

        /// <summary>
        /// Writes the rows text to the model only when a model is attached and tjNe is not set.
        /// </summary>
        private void OnRowsTextChanged(object sender, EventArgs e)
        {
            if (BjNc() != null && !tjNe)
            {
                BjNc().q71T(rowsTextbox.Text);
            }
        }

        /// <summary>
        /// Adds the picked column. It returns early when D2qK rejects the selected text or when
        /// nothing is selected (index below zero).
        /// </summary>
        private void OnColumnSelected(object sender, B5z.g5l e)
        {
            columnCombobox.WYST();
            string columnName = columnCombobox.XY5c();
            if (hUM.aUs.D2qK(columnName))
            {
                return;
            }
            int selectedIndex = columnCombobox.sYSN();
            if (selectedIndex < 0)
            {
                return;
            }
            // The id is taken at the combobox index and removed from sortedLinks, so the list
            // lines up with the shorter choice list that UpdateColumnChoices produces next.
            Guid columnId = sortedLinks[selectedIndex];
            sortedLinks.RemoveAt(selectedIndex);
            BjNc().h71P(columnId);
            // The table is re-fetched from the model after h71P because the new column's row
            // exists only there.
            valuesTable = BjNc().a71L();
            UpdateColumnChoices();
            // The control is inserted at the same index as its table row, keeping columnRows in
            // table order. For example, with rows A,B, a new column landing at table row 1 yields
            // FindRow = 1, and its control goes between A and B.
            int row = FindRow(columnName);
            JRX.CellData value = valuesTable.h2C0(row, 1);
            ColumnValueRow rowControl = CreateRow(value, columnName);
            columnRows.cYU9(row, rowControl, true);
            columnCombobox.VYSu();
        }

        /// <summary>
        /// Linear scan comparing the column-0 text of each row with the name by ordinal string
        /// equality. It returns the first match, so with duplicate names the earlier row wins; it
        /// returns -1 when no row matches.
        /// </summary>
        private int FindRow(string columnName)
        {
            for (int row = 0; row < valuesTable.I2CZ(); row++)
            {
                if (columnName == valuesTable.h2C0(row, 0).t20a())
                {
                    return row;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears and refills columnRows with one control per table row, in table order, so control
        /// position equals table row index.
        /// </summary>
        private void CreateRows()
        {
            columnRows.oFSc();
            for (int row = 0; row < valuesTable.I2CZ(); row++)
            {
                JRX.CellData value = valuesTable.h2C0(row, 1);
                string columnName = valuesTable.h2C0(row, 0).t20a();
                ColumnValueRow rowControl = CreateRow(value, columnName);
                columnRows.lYUx(rowControl, true);
            }
        }

        private ColumnValueRow CreateRow(JRX.CellData value, string columnName)
        {
            ColumnValueRow row = new ColumnValueRow(this, value, columnName);
            row.ValueChanged += new EventHandler(OnRowValueChanged);
            row.RemoveRequested += new EventHandler(OnRowRemoveRequested);
            return row;
        }

        /// <summary>
        /// Removes the column at the row's table index from both the model and valuesTable. It then
        /// refreshes the choices and reloads sortedLinks from the model so the freed column can be
        /// picked again. Disposing the control also detaches its page listener.
        /// </summary>
        private void OnRowRemoveRequested(object sender, EventArgs e)
        {
            ColumnValueRow row = (ColumnValueRow)sender;
            int index = FindRow(row.ColumnName);
            BjNc().DeleteColumn(index);
            valuesTable.DeleteRow(index, true);
            UpdateColumnChoices();
            sortedLinks = BjNc().T71Q();
            columnRows.nFrK(row);
            row.Dispose();
        }

        /// <summary>
        /// Writes the row's new value into column 1 of the same table row, in the model first and
        /// then in valuesTable.
        /// </summary>
        private void OnRowValueChanged(object sender, EventArgs e)
        {
            ColumnValueRow row = (ColumnValueRow)sender;
            int index = FindRow(row.ColumnName);
            BjNc().G71W(index, 1, row.Value);
            valuesTable.L2C8(index, 1, row.Value, true, true);
        }

        private void OnColumnDropDownClosed(object sender, EventArgs e)
        {
            addColumnLink.Visible = true;
            columnCombobox.Visible = false;
        }

        /// <summary>
        /// Does nothing unless yYLP() on the link returns true; otherwise it hides the link and
        /// shows and opens the column combobox in its place.
        /// </summary>
        private void OnAddColumnClick(object sender, P57.H55 e)
        {
            if (!addColumnLink.yYLP())
            {
                return;
            }
            addColumnLink.Visible = false;
            columnCombobox.Visible = true;
            columnCombobox.mYSq();
        }

        /// <summary>
        /// Refreshes the controls from the model. Without a model, an existing table is replaced by
        /// an empty one on the same diagram (TngZ); a null table is left null.
        /// </summary>
        protected override void QFwD()
        {
            if (BjNc() == null)
            {
                if (valuesTable != null)
                {
                    InitializeTable(valuesTable.TngZ(), true);
                }
                return;
            }

            // When the model's target repeater differs from this one and M71w() holds, k71f() is
            // called before the mode flags are read below, so the radio selection reflects the
            // model after that call.
            VYLW(true);
            if (BjNc().ijNR() == thisRepeater)
            {
                targetGrid.yYr6(0, true);
            }
            else
            {
                if (BjNc().M71w())
                {
                    BjNc().k71f();
                }
                targetGrid.yYr6(0, false);
            }

            // Only the first true flag in this order picks the radio option. The rows text and
            // rule scope/text are loaded only for their own mode.
            if (BjNc().M71w())
            {
                thisOption.Selected = true;
            }
            else if (BjNc().g71V())
            {
                markedOption.Selected = true;
            }
            else if (BjNc().l71p())
            {
                rowsTextbox.Text = BjNc().N71X();
                rowsOption.Selected = true;
            }
            else if (BjNc().h71a())
            {
                ruleScope = BjNc().O710();
                ruleTextbox.Text = BjNc().c71b();
                ruleOption.Selected = true;
            }

            // Panel visibility follows the model flags directly, not the radio selection; then the
            // table, choices, ids and row controls are rebuilt in that order.
            rulePanel.Visible = BjNc().h71a();
            rowsPanel.Visible = BjNc().l71p();
            valuesTable = BjNc().a71L();
            UpdateColumnChoices();
            sortedLinks = BjNc().T71Q();
            CreateRows();
        }

        /// <summary>
        /// Loads the combobox items from M71U() and passes the result of L2ec over those items to
        /// the add link's VYLW.
        /// </summary>
        private void UpdateColumnChoices()
        {
            columnCombobox.bYyf(BjNc().M71U());
            addColumnLink.VYLW(FHt.jHD.L2ec<string>(columnCombobox.EYyK()));
        }

        /// <summary>
        /// Keeps an existing table unless recreate is true. Otherwise it builds a new table on the
        /// given diagram and names its two columns.
        /// </summary>
        public void InitializeTable(SzW.rz2 diagram, bool recreate = false)
        {
            if (valuesTable != null && !recreate)
            {
                return;
            }
            valuesTable = new OR9.TRR(diagram);
            valuesTable.w2C9();
            valuesTable.s2Ck(0).Name = DfF.nf1.i2JE(fraD.xraI.qESJ(183922));
            valuesTable.s2Ck(1).Name = DfF.nf1.i2JE(fraD.xraI.qESJ(89838));
        }

        /// <summary>
        /// Ignored without a model or while tjNe is set. Inside the UjNg scope, the panels follow
        /// the selected radio and the model is switched to the matching mode. The rows and rule
        /// modes also push the current textbox text, and for rules the current ruleScope, so
        /// switching back restores what was typed.
        /// </summary>
        private void OnTargetChanged(object sender, B5z.g5l e)
        {
            if (BjNc() == null || tjNe)
            {
                return;
            }
            using (UjNg(null))
            {
                rowsPanel.Visible = rowsOption.Selected;
                rulePanel.Visible = ruleOption.Selected;
                if (thisOption.Selected)
                {
                    BjNc().b71h();
                }
                else if (markedOption.Selected)
                {
                    BjNc().c71K();
                }
                else if (rowsOption.Selected)
                {
                    BjNc().k71f();
                    BjNc().q71T(rowsTextbox.Text);
                }
                else
                {
                    BjNc().Y71o();
                    BjNc().E71Z(ruleTextbox.Text, ruleScope);
                }
            }
        }

        /// <summary>
        /// Opens the rule editor with the current scope and text; OnRuleEdited receives the result.
        /// </summary>
        private void OnRuleButtonClick(object sender, P57.H55 e)
        {
            ejNY(Package, ruleScope, ruleTextbox.Text, true, new Action<Q98.Q9a, string>(OnRuleEdited));
        }

        private void OnRuleTextChanged(object sender, EventArgs e)
        {
            if (BjNc() != null && !tjNe)
            {
                BjNc().E71Z(ruleTextbox.Text, ruleScope);
            }
        }

        /// <summary>
        /// Stores the edited scope and text, then writes both to the model.
        /// </summary>
        private void OnRuleEdited(Q98.Q9a scope, string text)
        {
            ruleScope = scope;
            ruleTextbox.Text = text;
            BjNc().E71Z(ruleTextbox.Text, ruleScope);
        }

        /// <summary>
        /// Editor for one column's value. A header shows the name and a remove icon. A value grid
        /// holds a type combobox (text, image, page) and the editor for the current type. Text and
        /// image values and the selected page are kept separately, so switching type back returns
        /// the earlier value.
        /// </summary>
        private class ColumnValueRow : GridDefinitions.GridDefinition
        {
            private readonly GridDefinitions.GridDefinition valueGrid;
            private GridDefinitions.GridDefinition textEditor;
            private nCs.HCP valueTextbox;
            private QuaratiaRPHelper.RPComponents.Contexts.FunctionButton expressionButton;
            private cwp.AwM imageEditor;
            private pCw.ECW imagePicker;
            private readonly RepeaterRowsActionControl owner;
            private JRX.CellData textValue;
            private JRX.CellData imageValue;
            /// <summary>
            /// Backing field for Value. The constructor assigns it directly so no ValueChanged is
            /// raised while the row is built.
            /// </summary>
            private JRX.CellData currentValue;
            private MzC.xzO page;
            private readonly EventHelpers.WeakEvent valueChangedHandlers = new EventHelpers.WeakEvent();
            private readonly EventHelpers.WeakEvent removeRequestedHandlers = new EventHelpers.WeakEvent();
            public readonly string ColumnName;
            /// <summary>
            /// Index of the shown type, matching the combobox order: 0 text, 1 image, 2 page.
            /// </summary>
            private int typeIndex;
            /// <summary>
            /// Set while the expression dialog's result is written into the textbox, so
            /// OnValueTextChanged does not rebuild the value from the plain text.
            /// </summary>
            private bool updatingText;
            private bp5.epF pageChooser;

            private sWC.MWO PageChooserControl => pageChooser?.BGha;

            private OR9.TRR RepeaterScope => Model.a7YT();

            private OR9.TRR TargetRepeater => Model.ijNR();

            private FRF.sR1 ThisObject => Model.njNu().ThisObject;

            private Nrec.ereL DiagramObject => Model.DiagramObject;

            private SzW.rz2 Diagram => owner.valuesTable.FFVG();

            private iej.eew Package => owner.Package;

            private ghQ.uhm Model => owner.BjNc();

            /// <summary>
            /// Falls back to the owner's valuesTable when the model has no repeater scope.
            /// </summary>
            private OR9.TRR Scope => RepeaterScope ?? owner.valuesTable;

            /// <summary>
            /// Each assignment raises ValueChanged, which the owner handles by writing the value
            /// into the model and table.
            /// </summary>
            public JRX.CellData Value
            {
                get { return currentValue; }
                private set
                {
                    currentValue = value;
                    valueChangedHandlers.Raise(this, EventArgs.Empty);
                }
            }

            public event EventHandler ValueChanged
            {
                add { valueChangedHandlers.Add(value, true); }
                remove { valueChangedHandlers.Remove(value); }
            }

            public event EventHandler RemoveRequested
            {
                add { removeRequestedHandlers.Add(value, true); }
                remove { removeRequestedHandlers.Remove(value); }
            }

            public ColumnValueRow(RepeaterRowsActionControl owner, JRX.CellData value, string columnName)
            {
                this.owner = owner;
                currentValue = value;
                qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
                CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
                vYrz(4d);
                tYj7(18d);

                GridDefinitions.GridDefinition header = new GridDefinitions.GridDefinition(new GridSizing.GridSize[] { GridSizing.GridSize.Fit }, new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
                ColumnName = columnName;
                eCr.MCy nameLabel = new eCr.MCy(columnName, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                sWC.MWO removeIcon = new LWQ.TWm();
                xrnm.wrnp iconSize = new xrnm.wrnp(7d, 7d);
                removeIcon.LYL7(iconSize);
                removeIcon.Size = iconSize;
                sO9.UIBase removeIconHolder = new sO9.UIBase(LayoutAlignment.Right, LayoutAlignment.Center, default(NrVy.prKz));
                removeIconHolder.Content = removeIcon;
                removeIconHolder.PYL2(new NrVy.prKz(0d, 0d, 0d, 3d));
                header.LYU6(new Qw3.kwG[] { nameLabel, removeIconHolder });

                // Column 0 is a fixed 60-unit width for the type combobox; column 1 takes the
                // editor. The editor is always the grid's last child, which OnTypeChanged relies
                // on when it swaps editors.
                valueGrid = new GridDefinitions.GridDefinition(new GridSizing.GridSize[] { GridSizing.GridSize.Fit }, new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(60d, double.MinValue), GridSizing.GridSize.Star });
                valueGrid.eYjO(18d);

                wWE.mWT typeCombobox = new wWE.mWT();
                typeCombobox.OYyv(true);
                typeCombobox.iY5f(false);
                typeCombobox.tYy7(true);
                typeCombobox.bYyf(new string[]
                {
                    DfF.nf1.i2JE(fraD.xraI.qESJ(89838)),
                    DfF.nf1.i2JE(fraD.xraI.qESJ(84760)),
                    DfF.nf1.i2JE(fraD.xraI.qESJ(36348))
                });
                sO9.UIBase typeHolder = new sO9.UIBase(LayoutAlignment.Left, LayoutAlignment.Top, default(NrVy.prKz));
                typeHolder.Content = typeCombobox;
                valueGrid.lYUx(typeHolder, true);

                Page = null;
                // Text and Literal share the text editor. Any other type adds no editor and leaves
                // typeIndex at 0.
                switch (value.Type)
                {
                    case DataType.Text:
                    case DataType.Literal:
                        typeCombobox.fYS0(0);
                        typeIndex = 0;
                        CreateTextEditor();
                        valueGrid.lYUx(textEditor, true);
                        break;
                    case DataType.Image:
                        typeCombobox.fYS0(1);
                        typeIndex = 1;
                        CreateImageEditor();
                        valueGrid.lYUx(imageEditor, true);
                        break;
                    case DataType.Page:
                        typeCombobox.fYS0(2);
                        typeIndex = 2;
                        CreatePageEditor();
                        valueGrid.lYUx(PageChooserControl, true);
                        break;
                }

                LYU6(new Qw3.kwG[] { header, valueGrid });
                // The handlers are attached only after the initial selection is set, so setting it
                // never reaches OnTypeChanged.
                typeCombobox.WYJE(new EventHandler<B5z.g5l>(OnTypeChanged));
                removeIcon.eYmH(new EventHandler<P57.H55>(OnRemoveClick));
            }

            private void OnRemoveClick(object sender, P57.H55 e)
            {
                removeRequestedHandlers.Raise(this, EventArgs.Empty);
            }

            /// <summary>
            /// Clearing Page first unsubscribes OnPageChanged from the current page before the
            /// control is torn down.
            /// </summary>
            public override void Dispose()
            {
                Page = null;
                base.Dispose();
            }

            /// <summary>
            /// Ignores a reselect of the current type. Otherwise it removes the last child (the
            /// current editor) and creates the new editor on first use. It then sets Value to that
            /// editor's stored value, which the owner writes back. For pages with none chosen, the
            /// value is built from Guid.Empty.
            /// </summary>
            private void OnTypeChanged(object sender, B5z.g5l e)
            {
                wWE.mWT typeCombobox = (wWE.mWT)sender;
                if (typeIndex == typeCombobox.sYSN())
                {
                    return;
                }
                typeIndex = typeCombobox.sYSN();
                using (valueGrid.cYUy(true))
                {
                    valueGrid.nFrK(FHt.jHD.Last<Qw3.kwG>(valueGrid));
                    switch (typeIndex)
                    {
                        case 0:
                            if (textEditor == null)
                            {
                                CreateTextEditor();
                            }
                            valueGrid.lYUx(textEditor, true);
                            Value = textValue;
                            break;
                        case 1:
                            if (imageEditor == null)
                            {
                                CreateImageEditor();
                            }
                            valueGrid.lYUx(imageEditor, true);
                            Value = imageValue;
                            break;
                        case 2:
                            if (PageChooserControl == null)
                            {
                                CreatePageEditor();
                            }
                            valueGrid.lYUx(PageChooserControl, true);
                            Value = OR9.TRR.t2CD(Page != null ? Page.PackageId : Guid.Empty);
                            break;
                    }
                }
            }

            /// <summary>
            /// Derives the starting text value from Value. A literal has its scopes reset to this
            /// row's Scope and target repeater, and its text shown. Plain text is shown as is. Any
            /// other type, which is the case when switching from image or page, starts from an
            /// empty text value.
            /// </summary>
            private void CreateTextEditor()
            {
                textEditor = FormatPanels.FormatPanel.CreateCheckBoxRow("", out valueTextbox, out expressionButton, double.MaxValue);
                if (Value.Type == DataType.Literal)
                {
                    StringLiteral literal = Value.GetStringLiteral();
                    if (literal != null)
                    {
                        literal.RepeaterScope = Scope;
                        literal.TargetRepeaterScope = TargetRepeater;
                        valueTextbox.Text = literal.LiteralTextValue;
                    }
                    else
                    {
                        valueTextbox.Text = "";
                    }
                    textValue = Value;
                }
                else if (Value.Type == DataType.Text)
                {
                    textValue = Value;
                    valueTextbox.Text = Value.t20a();
                }
                else
                {
                    textValue = OR9.TRR.J2CV("");
                }
                valueTextbox.uq8N(new EventHandler(OnValueTextChanged));
                expressionButton.eYmH(new EventHandler<P57.H55>(OnExpressionClick));
            }

            /// <summary>
            /// Builds a new literal from the typed text on Scope's diagram. It keeps the current
            /// literal's own scope, or null when Value holds no literal.
            /// </summary>
            private void OnValueTextChanged(object sender, EventArgs e)
            {
                if (updatingText)
                {
                    return;
                }
                Q98.Q9a scope = Value.GetStringLiteral()?.Scope;
                textValue = OR9.TRR.i2Cv(new StringLiteral(Scope.TngZ(), valueTextbox.Text, scope, Scope, TargetRepeater));
                Value = textValue;
            }

            /// <summary>
            /// Opens a modal expression editor on the current literal, or on a new empty one. Only
            /// an OK result replaces the value, and the editor's O7Nc() runs whether or not the
            /// dialog was accepted.
            /// </summary>
            private void OnExpressionClick(object sender, EventArgs e)
            {
                KEF.BlazorUCDialog dialog = new KEF.BlazorUCDialog();
                dialog.Title = DfF.nf1.i2JE(fraD.xraI.qESJ(84676));
                dialog.Size = new xrnm.wrnp(700d, 350d);
                dialog.MinimumSize = new xrnm.wrnp(700d, 300d);
                dialog.N70g(this);
                E92.f9C diagram = (E92.f9C)Diagram;
                StringLiteral literal = Value.GetStringLiteral() ?? new StringLiteral(diagram, "", null, Scope, TargetRepeater);
                Fgc.cgL editor = new Fgc.cgL(dialog, Package, diagram.Diagram, literal.Scope, literal.LiteralTextValue, ThisObject, DiagramObject);
                editor.hjpF((CRD.DesignDocument)diagram.pFVH());
                editor.NjpR(true);
                dialog.RestoreFocusOnClose = false;
                if (dialog.mFEN() == AxDialogResult.OK)
                {
                    // The edited literal takes the text and scope from the editor, but the
                    // repeater scopes from this row.
                    StringLiteral edited = new StringLiteral(literal.TngZ(), editor.ijp5(), editor.Ajp4(), Scope, TargetRepeater);
                    updatingText = true;
                    valueTextbox.Text = edited.LiteralTextValue;
                    updatingText = false;
                    textValue = OR9.TRR.i2Cv(edited);
                    Value = textValue;
                }
                editor.O7Nc();
            }

            /// <summary>
            /// Shows a 28x28 picker. A non-image Value starts as the Default asset with an empty
            /// file name.
            /// </summary>
            private void CreateImageEditor()
            {
                YCl.NCj imageBox = new YCl.NCj(false);
                imagePicker = imageBox.gYYm;
                imagePicker.Text = "";
                imagePicker.fYqb(new xrnm.wrnp(28d, 28d));
                imagePicker.VYqC(new xrnm.wrnp(28d, 28d));
                imageEditor = hEV.TEK.F7Da(imageBox);
                if (Value.Type == DataType.Image)
                {
                    imagePicker.dYYG(Value.GetImage());
                    imageValue = Value;
                }
                else
                {
                    imageValue = OR9.TRR.O2Cp(Yl3.ImageAsset.Default, "");
                }
                imagePicker.nYYE(new EventHandler(OnImageChanged));
                imageBox.xYYU.eYmH(new EventHandler<P57.H55>(OnImageBrowseClick));
            }

            /// <summary>
            /// Stops if no path was chosen or fO4S returns no image. Otherwise it stores the loaded
            /// image together with the file's name.
            /// </summary>
            private void OnImageBrowseClick(object sender, P57.H55 e)
            {
                string path = uBJ.YBo.JO4x(true);
                if (path == null)
                {
                    return;
                }
                Yl3.ImageAsset? format = uBJ.YBo.fO4S(path, true, false, 0, true);
                if (!format.HasValue)
                {
                    return;
                }
                string fileName = Path.GetFileName(path);
                imagePicker.dYYG(format.Value);
                imageValue = OR9.TRR.O2Cp(imagePicker.oYY7(), fileName);
                Value = imageValue;
            }

            /// <summary>
            /// When the picker reports a change while holding a non-Default image, it is reset to
            /// Default and the value gets an empty file name. A change that leaves Default showing
            /// does nothing.
            /// </summary>
            private void OnImageChanged(object sender, EventArgs e)
            {
                if (imagePicker.oYY7() == Yl3.ImageAsset.Default)
                {
                    return;
                }
                imagePicker.dYYG(Yl3.ImageAsset.Default);
                imageValue = OR9.TRR.O2Cp(Yl3.ImageAsset.Default, "");
                Value = imageValue;
            }

            /// <summary>
            /// Preselects the page whose id is stored in Value, looked up through the package's
            /// bF35() document; other value types start with no page.
            /// </summary>
            private void CreatePageEditor()
            {
                pageChooser = new bp5.epF(Package, false);
                pageChooser.CGhW(new EventHandler(OnPageSelected));
                MzC.xzO selectedPage;
                if (Value.Type != DataType.Page)
                {
                    selectedPage = null;
                }
                else
                {
                    CRD.DesignDocument pages = Package.bF35();
                    selectedPage = pages.UnOh(Value.GetPageId());
                }
                Page = selectedPage;
            }

            /// <summary>
            /// Skips reselecting the current page. Otherwise it looks the page up by id and stores
            /// a page value with that id.
            /// </summary>
            private void OnPageSelected(object sender, EventArgs e)
            {
                Guid pageId = pageChooser.pGhK();
                if (Page != null && Page.PackageId == pageId)
                {
                    return;
                }
                Page = Package.bF35().UnOh(pageId);
                Value = OR9.TRR.t2CD(pageId);
            }

            /// <summary>
            /// Moves the OnPageChanged subscription from the old page to the new one. It writes the
            /// page name (empty for null) into the chooser only when Y2qf accepts it and the
            /// chooser exists.
            /// </summary>
            private MzC.xzO Page
            {
                get { return page; }
                set
                {
                    if (page != null)
                    {
                        page.nnjS(new EventHandler(OnPageChanged));
                    }
                    page = value;
                    if (page != null)
                    {
                        page.BnjF(new EventHandler(OnPageChanged));
                    }
                    string pageName = page?.jnjj() ?? "";
                    if (!hUM.aUs.Y2qf(pageName))
                    {
                        return;
                    }
                    if (pageChooser != null)
                    {
                        pageChooser.BGha.Text = pageName;
                    }
                }
            }

            /// <summary>
            /// Re-looks up the page from the id held in Value so the setter refreshes the
            /// subscription and the shown name; nothing happens when no page is set.
            /// </summary>
            private void OnPageChanged(object sender, EventArgs e)
            {
                if (Page != null)
                {
                    Page = Package.bF35().UnOh(Value.GetPageId());
                }
            }
        }
    }
}
