/*
 * Builds and runs a dialog that edits the settings object returned by BjNc(): a column or
 * condition, a case name, whether other filters are removed, and a filter combination type.
 * Initialize lays out two titled sections, one for cases and one for the filter type, and hooks
 * every control's change event. QFwD copies the settings object into the controls. The event
 * handlers write control values back into it and return early while tjNe is true. Choosing the
 * grid's last row switches the dialog from condition editing to case-name editing.
 */
using Quaratia.Client.Interaction;

namespace vmE
{
    public class AddCasesDialog : xAo.HAa<bkC.gkO>
    {
        /// <summary>
        /// Read operations offered by the condition editor built in Initialize; TextLiteral is the
        /// one SetControlNameToValue fills with the chosen column name.
        /// </summary>
        static readonly ReadValueOperation[] WidgetTextOperations = new ReadValueOperation[] { ReadValueOperation.TextLiteral, ReadValueOperation.WidgetText, ReadValueOperation.SelectedOption };

        iej.eew curPageModelHandler;
        mRL.NRt styleKeyResolver;
        /// <summary>
        /// Created in the constructor from the page model handler and shared with the condition
        /// control; it receives the Host in MFdD and a repeater and diagram in QFwD.
        /// </summary>
        uAj.lAw repeaterHandler;
        aAz.rAl conditionControl;
        wWE.mWT repeaterDataGrid;
        /// <summary>
        /// Two-by-two grid holding the case name box, its button and a label, shown only while the
        /// grid's last row is selected.
        /// </summary>
        GridDefinitions.GridDefinition caseFilterControl;
        nCs.HCP caseNameControl;
        QuaratiaRPHelper.RPComponents.Contexts.FunctionButton caseNameButton;
        LOj.XOw removeOtherFiltersControl;
        cwp.AwM filterTypeSection;
        oWl.uWj filterTypeConditionRadioList;
        eCr.MCy filterTypeDescriptionLabel;

        public AddCasesDialog(iej.eew curPageModelHandler, mRL.NRt styleKeyResolver)
        {
            this.curPageModelHandler = curPageModelHandler;
            this.styleKeyResolver = styleKeyResolver;
            // The repeater handler must exist before Initialize runs, because Initialize passes it
            // to the condition control.
            this.repeaterHandler = new uAj.lAw(curPageModelHandler);
            Initialize();
        }

        public override void Dispose()
        {
            // The base class is disposed first, then the repeater handler, and the handler
            // reference is cleared so it cannot be reused.
            base.Dispose();
            this.repeaterHandler.Dispose();
            this.repeaterHandler = null;

            this.styleKeyResolver = null;
            this.curPageModelHandler = null;
        }

        protected override void MFdD(System.EventArgs args)
        {
            // The Host is handed to the repeater handler before the base class handles the event.
            this.repeaterHandler.J7rs(this.Host);
            base.MFdD(args);
        }

        void Initialize()
        {
            GridDefinitions.GridDefinition mainLayout = new GridDefinitions.GridDefinition();
            mainLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            mainLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            mainLayout.eYjO(18d);

            GridDefinitions.GridDefinition casesLayout = new GridDefinitions.GridDefinition();
            casesLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            casesLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            casesLayout.eYjO(18d);

            // Lists one row per repeater column plus two extra rows added in QFwD;
            // RepeaterSelectionChanged runs on each selection change.
            this.repeaterDataGrid = new wWE.mWT();
            this.repeaterDataGrid.iY5f(false);
            this.repeaterDataGrid.tYy7(true);
            this.repeaterDataGrid.YY5P(false);
            this.repeaterDataGrid.OYyv(true);
            this.repeaterDataGrid.WYJE(RepeaterSelectionChanged);

            this.conditionControl = new aAz.rAl((E92.f9C)this.styleKeyResolver.TngZ(), this.curPageModelHandler, false, true, true, WidgetTextOperations);
            this.conditionControl.m7jT(this.repeaterHandler);
            this.conditionControl.J7jW(ExprDialogMode.Condition);
            this.conditionControl.d7jv(true);
            this.conditionControl.U7rC(ReadValueOperation.TextLiteral, null);
            this.conditionControl.h7jt(ConditionControlChanged);

            this.caseFilterControl = new GridDefinitions.GridDefinition();
            this.caseFilterControl.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            this.caseFilterControl.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            this.caseFilterControl.eYjO(18d);
            // Starts hidden; QFwD and RepeaterSelectionChanged show it only in case-name mode.
            this.caseFilterControl.Visible = false;

            this.caseNameControl = new nCs.HCP();
            this.caseNameControl.WF7G(true);
            this.caseNameControl.nqCh(Sf7.Kf5.G2J9);
            this.caseNameControl.uq8N(CaseNameControlChanged);

            this.caseNameButton = new QuaratiaRPHelper.RPComponents.Contexts.FunctionButton();
            this.caseNameButton.eYmH(CaseNameButtonClicked);

            eCr.MCy caseNameLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            caseNameLabel.fqBU(Quaratia.Platform.ControlSize.Small);
            caseNameLabel.Text = Sf7.Kf5.g2Jx;
            this.caseFilterControl.LYU6(new Qw3.kwG[] { this.caseNameControl, this.caseNameButton, caseNameLabel });

            this.removeOtherFiltersControl = new LOj.XOw("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.removeOtherFiltersControl.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(183320));
            this.removeOtherFiltersControl.eqvX(NameOptionControlChanged);

            // Cases section stacks the row grid, the condition editor, the case-name area and the
            // remove-other-filters option, each in a Fit row.
            casesLayout.LYU6(new Qw3.kwG[] { this.repeaterDataGrid, this.conditionControl, this.caseFilterControl, this.removeOtherFiltersControl });
            cwp.AwM casesSection = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(183364)), casesLayout, true);

            GridDefinitions.GridDefinition filterTypeLayout = new GridDefinitions.GridDefinition();
            filterTypeLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            filterTypeLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            filterTypeLayout.eYjO(18d);

            // Radio options come from passing indices 0, 1 and 2 through Hmv.Jmh.bGTf, so the list
            // always has exactly three entries.
            this.filterTypeConditionRadioList = oWl.uWj.NYAz(FHt.jHD.T2ep<string>(FHt.jHD.Select<int, string>(System.Linq.Enumerable.Range(0, 3), index => Hmv.Jmh.bGTf(index))));
            this.filterTypeConditionRadioList.TY6w(FilterTypeControlChanged);

            this.filterTypeDescriptionLabel = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            filterTypeLayout.LYU6(new Qw3.kwG[] { this.filterTypeConditionRadioList, this.filterTypeDescriptionLabel });

            this.filterTypeSection = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(183390)), filterTypeLayout, true);
            // Starts hidden; QFwD and NameOptionControlChanged show it only when other filters are
            // not removed.
            this.filterTypeSection.Visible = false;

            mainLayout.LYU6(new Qw3.kwG[] { casesSection, this.filterTypeSection });
            Content = mainLayout;
        }

        void ConditionControlChanged(object sender, System.EventArgs e)
        {
            if (tjNe) return;
            BjNc().Condition = this.conditionControl.W7jH();
        }

        void FilterTypeControlChanged(object sender, System.EventArgs e)
        {
            if (tjNe) return;
            // Maps the selected radio entry to a FilterComboType, the reverse of the RGTo call
            // that QFwD uses to select the entry.
            Quaratia.DocumentModel.Interaction.FilterComboType newComboType = Hmv.Jmh.vGTK(this.filterTypeConditionRadioList.KY6R());
            this.filterTypeDescriptionLabel.Text = Hmv.Jmh.Description(newComboType);
            BjNc().FilterComboType = newComboType;
        }

        bool IsLastRow()
        {
            // True when the selected index equals the last row's index: with 3 columns the grid
            // has 5 rows, so only index 4 counts.
            return (FHt.jHD.Count(this.repeaterDataGrid.Items) - 1) == this.repeaterDataGrid.sYSN();
        }

        void RepeaterSelectionChanged(object sender, B5z.g5l e)
        {
            if (tjNe) return;
            bool isLastRow = IsLastRow();
            // The condition editor and the case-name area are exclusive; UseCondition records
            // which of the two is active.
            this.conditionControl.Visible = !isLastRow;
            BjNc().UseCondition = !isLastRow;
            this.caseFilterControl.Visible = isLastRow;
            if (isLastRow)
            {
                // In case-name mode the settings are refreshed first, so the name box shows the
                // value F7Ib returns afterwards.
                BjNc().D7IL();
                this.caseNameControl.Text = BjNc().F7Ib();
                return;
            }

            // Other rows are read by their grid index from the column list returned by E7IM, and
            // that column's id and name become the current column.
            ValueTypes.ValuePair<System.Guid, string> selectedColumnInfo = FHt.jHD.S21S<ValueTypes.ValuePair<System.Guid, string>>(BjNc().E7IM(), this.repeaterDataGrid.sYSN());
            BjNc().ColumnId = selectedColumnInfo.First;
            SetControlNameToValue(selectedColumnInfo.Second);
        }

        protected override void QFwD()
        {
            // Nothing is loaded until a settings object exists.
            if (BjNc() == null) return;

            BjNc().J7IQ();
            this.caseNameControl.Text = BjNc().F7Ib();
            this.removeOtherFiltersControl.Selected = BjNc().RemoveOtherFilters;
            this.filterTypeSection.Visible = !BjNc().RemoveOtherFilters;
            this.filterTypeConditionRadioList.vY6i(Hmv.Jmh.RGTo(BjNc().FilterComboType));
            this.filterTypeDescriptionLabel.Text = Hmv.Jmh.Description(BjNc().FilterComboType);

            // The action's page provides the diagram that the repeater handler uses next to the
            // repeater.
            E92.f9C page = (E92.f9C)BjNc().Action.FFVG();
            this.repeaterHandler.V7rS(BjNc().Repeater);
            this.repeaterHandler.h7rk(page.Diagram);

            if (BjNc().Condition != null)
            {
                this.conditionControl.B7jV(BjNc().Condition);
            }
            else
            {
                // With no stored condition, the editor starts on the WidgetText operation.
                this.conditionControl.w7r8(ReadValueOperation.WidgetText, null);
            }

            System.Collections.Generic.List<ValueTypes.ValuePair<System.Guid, string>> columns = FHt.jHD.c2ed<ValueTypes.ValuePair<System.Guid, string>>(BjNc().E7IM());
            System.Collections.Generic.List<string> rows = FHt.jHD.c2ed<string>(FHt.jHD.Select<ValueTypes.ValuePair<System.Guid, string>, string>(columns, info => info.Second));
            // Two extra rows follow the column names, so the last row is always the one that
            // selects case-name mode.
            rows.Add(fraD.xraI.qESJ(54242));
            rows.Add(DfF.nf1.i2JE(fraD.xraI.qESJ(183454)));
            this.repeaterDataGrid.bYyf(rows);

            System.Guid columnId = BjNc().ColumnId;
            bool found = false;
            // Matching runs only for a non-empty stored id; an empty id falls through to the first
            // column.
            if (columnId != System.Guid.Empty)
            {
                // The first match by id selects that row and, through SetControlNameToValue, also
                // sets ColumnName to that column's name.
                for (int i = 0; i < columns.Count; i++)
                {
                    ValueTypes.ValuePair<System.Guid, string> column = columns[i];
                    if (column.First == columnId)
                    {
                        this.repeaterDataGrid.fYS0(i);
                        SetControlNameToValue(column.Second);
                        found = true;
                        break;
                    }
                }

                // Name matching runs after the id search, selects the first column whose name
                // equals ColumnName and writes its id back. Example: with columns
                // (g1,"A"),(g2,"B") and stored id g2, row 1 is selected and ColumnName becomes
                // "B", so this loop selects row 1 again.
                for (int i = 0; i < columns.Count; i++)
                {
                    ValueTypes.ValuePair<System.Guid, string> column = columns[i];
                    if (column.Second == ColumnName)
                    {
                        this.repeaterDataGrid.fYS0(i);
                        BjNc().ColumnId = column.First;
                        found = true;
                        break;
                    }
                }
            }

            if (!found)
            {
                // With no match, the first column is selected and becomes the stored column.
                this.repeaterDataGrid.fYS0(0);
                ValueTypes.ValuePair<System.Guid, string> firstColumn = columns[0];
                BjNc().ColumnId = firstColumn.First;
                SetControlNameToValue(firstColumn.Second);
            }

            // Case-name mode overrides the column selection and moves the grid to its last row.
            if (!BjNc().UseCondition)
            {
                this.repeaterDataGrid.fYS0(FHt.jHD.Count(this.repeaterDataGrid.Items) - 1);
            }

            this.conditionControl.Visible = BjNc().UseCondition;
            this.caseFilterControl.Visible = !BjNc().UseCondition;
        }

        string ColumnName
        {
            get
            {
                // Gives an empty string while there is no settings object.
                return BjNc() == null ? "" : BjNc().ColumnName;
            }
        }

        void SetControlNameToValue(string value)
        {
            BjNc().ColumnName = value;
            // The condition editor's text literal is the column name placed between two fixed
            // strings.
            this.conditionControl.U7rC(ReadValueOperation.TextLiteral, fraD.xraI.qESJ(183492) + value + fraD.xraI.qESJ(1990));
            // Unlike the event handlers, this writes the condition back only when tjNe is true.
            if (tjNe)
            {
                BjNc().Condition = this.conditionControl.W7jH();
            }
        }

        void NameOptionControlChanged(object sender, System.EventArgs e)
        {
            if (tjNe) return;
            // A selected option hides the filter type section, and QFwD applies the same rule when
            // loading.
            BjNc().RemoveOtherFilters = this.removeOtherFiltersControl.Selected;
            this.filterTypeSection.Visible = !this.removeOtherFiltersControl.Selected;
        }

        void CaseNameControlChanged(object sender, System.EventArgs e)
        {
            if (tjNe) return;
            // The typed name is stored together with the current case condition from R7I0.
            BjNc().W7IU(this.caseNameControl.Text, BjNc().R7I0());
        }

        void CaseNameButtonClicked(object sender, P57.H55 e)
        {
            // Opens an editor with the current condition and name. CaseNameEdited receives the
            // result.
            ejNY(this.curPageModelHandler, BjNc().R7I0(), this.caseNameControl.Text, true, CaseNameEdited);
        }

        void CaseNameEdited(Q98.Q9a caseCondition, string caseName)
        {
            // The edited name goes into the box first, and the stored value is then built from the
            // box text and the returned condition.
            this.caseNameControl.Text = caseName;
            BjNc().W7IU(this.caseNameControl.Text, caseCondition);
        }
    }
}
