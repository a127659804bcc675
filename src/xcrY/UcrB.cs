/*
 * Edits the object returned by Wgce() through a pane with two modes: a combo lists the object's
 * alias columns from qgBB() plus two extra entries, and picking the last entry switches from
 * condition mode to value mode. tLKO pushes the bound state into the widgets, including the filter
 * combination, the remove-other-filters flag, the condition, the column and the mode. The change
 * handlers write user edits back and return early while egcZ is set. The expression evaluator is
 * created with the controller, gets its host in NLXy and its repeater and diagram in tLKO, and is
 * disposed with the pane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AIVB;
using Quaratia.Client.Interaction;

namespace xcrY
{
    public class UcrB : kgcm.lgct<rgBO.hgBU>
    {
        /// <summary>
        /// The controller and action data are stored before BldControls runs, because the condition
        /// text box is built from actionData_.FORD() and the controller.
        /// </summary>
        public UcrB(qsM.MsA controller, SIDp.xID2 actionData)
        {
            dLvA.DLvO.MTTr();

            this.controller_ = controller;
            this.actionData_ = actionData;

            // The evaluator gets only the controller here. Its host, repeater and diagram arrive
            // later, in NLXy and tLKO.
            this.expressionEvaluator_ = new ggAc.pgAN(controller);

            this.BldControls();
        }

        /// <summary>
        /// base.Dispose runs first, then the evaluator this pane created is disposed and the held
        /// references are dropped.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            this.expressionEvaluator_.Dispose();
            this.expressionEvaluator_ = null;

            this.actionData_ = null;

            this.controller_ = null;
        }

        protected override void NLXy(EventArgs e)
        {
            // Host is handed to the evaluator before the base handler runs.
            this.expressionEvaluator_.zgA3(this.Host);

            base.NLXy(e);
        }

        /// <summary>
        /// Builds the widget tree once. A two-row grid holds a titled group with the condition and
        /// value editors, and a second group, hidden at first, with the filter combination
        /// selector.
        /// </summary>
        private void BldControls()
        {
            // Declare references to widgets.
            WUWq.GridDefinition rowLayout;
            WUWq.GridDefinition combinedColumnLayout;
            nUd5.yUdP expressionLabel;
            hOM0.wOMe valueGroup;
            WUWq.GridDefinition columnLayout;

            // Build control hierarchy.
            rowLayout = new WUWq.GridDefinition();
            rowLayout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            rowLayout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            rowLayout.pUWp(18);

            combinedColumnLayout = new WUWq.GridDefinition();
            // Four rows, one for each of the four children added later: column combo, condition
            // box, value layout and remove-other-filters check box.
            combinedColumnLayout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            combinedColumnLayout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            combinedColumnLayout.pUWp(18);

            // Build the column selector.
            this.FootprintOptions = new Quaratia.Components.ComboBox();
            this.FootprintOptions.IsEditable = false;
            this.FootprintOptions.OpenOnClick = true;
            this.FootprintOptions.gOgH(false);
            this.FootprintOptions.AutoSizeDropDownWidth = true;
            // Choosing an entry runs ValueLabel_AliasColumn_Combo_Changed_2, which switches
            // between condition and value mode.
            this.FootprintOptions.nON7(new EventHandler<B148.r144>(this.ValueLabel_AliasColumn_Combo_Changed_2));

            // Build the conditions text box.
            this.ConditionExpression_TextBox = new LgAZ.TgAX(
                (oyUQ.gyUo)this.actionData_.FORD(),
                this.controller_, false, true, true, DataReadOperationTypes);

            // The condition box, limited to DataReadOperationTypes, shares this pane's evaluator
            // and is put in Condition mode.
            this.ConditionExpression_TextBox.NgMe(
                this.expressionEvaluator_);
            this.ConditionExpression_TextBox.HgMX(
                ExprDialogMode.Condition);
            this.ConditionExpression_TextBox.hgM7(true);
            // Starts as an empty TextLiteral. set_ColumnName later replaces it with a literal
            // built around the chosen column name.
            this.ConditionExpression_TextBox.kgA5(ReadValueOperation.TextLiteral, null);
            // Condition edits are copied to Wgce().Condition by
            // ValueLabel_AliasColumn_Combo_Changed.
            this.ConditionExpression_TextBox.IgM8(new EventHandler(this.ValueLabel_AliasColumn_Combo_Changed));

            // Build the value layout, hidden until a value is chosen.
            this.ValueLabel_AliasColumn_and_Condition_Layout = new WUWq.GridDefinition();
            this.ValueLabel_AliasColumn_and_Condition_Layout.bUWD(
                new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            this.ValueLabel_AliasColumn_and_Condition_Layout.iUWR(
                new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            this.ValueLabel_AliasColumn_and_Condition_Layout.pUWp(18);
            // Hidden at first. tLKO and the combo handler show it only in value mode, always the
            // opposite of the condition box.
            this.ValueLabel_AliasColumn_and_Condition_Layout.Visible = false;

            // Build the value text box.
            this.ValueLabel_TextBox = new KUQl.PUQK();
            this.ValueLabel_TextBox.ILpC(true);
            this.ValueLabel_TextBox.xUfe(GIVS.SharedStrings.pIVP);
            // Typed text is written to the bound object by ValueLabelTextValueChanged.
            this.ValueLabel_TextBox.FUv8(new EventHandler(this.ValueLabelTextValueChanged));

            // Build the value expression button.
            this.ValueLabel_ReadOperation_Selector = new EOVT.MOVH();
            // The button opens the value expression editor through InsertValueTextBox.
            this.ValueLabel_ReadOperation_Selector.GOLJ(new EventHandler<b14t.c14w>(this.InsertValueTextBox));

            expressionLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            expressionLabel.BUmq(Quaratia.Platform.ControlSize.Small);
            expressionLabel.Text = GIVS.SharedStrings.nIV6;

            this.ValueLabel_AliasColumn_and_Condition_Layout.WOFX(new XOFN.YOFg[] {
                this.ValueLabel_TextBox,
                this.ValueLabel_ReadOperation_Selector,
                expressionLabel
            });

            this.RemoveOtherFilters = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular,
              true, false, false, true);
            this.RemoveOtherFilters.Text = sIVi.UIVh(lLQ0.ELQe.ULf1(187778));
            // Toggling stores the flag and shows DefaultFootprintLabel only while the box is
            // cleared.
            this.RemoveOtherFilters.uUtw(new EventHandler(this.RemoveOtherFilters_Changed));

            combinedColumnLayout.WOFX(new XOFN.YOFg[] {
                this.FootprintOptions,
                this.ConditionExpression_TextBox,
                this.ValueLabel_AliasColumn_and_Condition_Layout,
                this.RemoveOtherFilters
            });

            valueGroup = FNaU.aNa1.zNaO(sIVi.UIVh(lLQ0.ELQe.ULf1(187822)),
                combinedColumnLayout, true);

            columnLayout = new WUWq.GridDefinition();
            columnLayout.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            columnLayout.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            columnLayout.pUWp(18);

            // Build the filter combination selector.
            this.ValueLabel_AliasField_Combo = POUh.SimpleButtonGroup.FromTexts(eVaz.mVap.eVCO<string>(
                eVaz.mVap.Select<int, string>(
                    Enumerable.Range(0, 3),
                    new LVaf.gVah<int, string>(index => pcrq.scrM.Jcrs(index)))));
            // The group holds the texts pcrq.scrM.Jcrs gives for indexes 0, 1 and 2, so
            // SelectedIndex maps to a FilterComboType through GcrF and back through ocrL.
            this.ValueLabel_AliasField_Combo.SelectionChanged += new EventHandler(this.FootprintOptionChanged);

            this.ValueLabel_AliasField_Description = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            columnLayout.WOFX(new XOFN.YOFg[] {
                this.ValueLabel_AliasField_Combo,
                this.ValueLabel_AliasField_Description
            });

            this.DefaultFootprintLabel = FNaU.aNa1.zNaO(sIVi.UIVh(lLQ0.ELQe.ULf1(187848)),
                columnLayout, true);
            // Kept visible exactly when RemoveOtherFilters is off, both here on load in tLKO and
            // on each toggle.
            this.DefaultFootprintLabel.Visible = false;

            rowLayout.WOFX(new XOFN.YOFg[] {
                valueGroup,
                this.DefaultFootprintLabel
            });
            this.Content = rowLayout;
        }

        /// <summary>
        /// Bound to the condition box's IgM8 event. Copies fgMK() to Wgce().Condition unless egcZ
        /// is set.
        /// </summary>
        private void ValueLabel_AliasColumn_Combo_Changed(
            object sender, EventArgs e)
        {
            if (!this.egcZ)
            {
                this.Wgce().Condition = this.ConditionExpression_TextBox.fgMK();
            }
        }

        private void FootprintOptionChanged(object sender, EventArgs e)
        {
            if (!this.egcZ)
            {
                // Maps the button index to a FilterComboType, then shows its description and
                // stores it on the bound object.
                Quaratia.DocumentModel.Interaction.FilterComboType filterComboType =
                    pcrq.scrM.GcrF(this.ValueLabel_AliasField_Combo.SelectedIndex);

                this.ValueLabel_AliasField_Description.Text =
                    pcrq.scrM.Description(filterComboType);
                this.Wgce().FilterComboType = filterComboType;
            }
        }

        /// <summary>
        /// True only when the last combo entry is selected. With 3 alias columns the list has 5
        /// entries, so only index 4 means value mode.
        /// </summary>
        private bool RemoveAliasInfoRows_AreVisible()
        {
            return
                (eVaz.mVap.Count((object)this.FootprintOptions.Items) - 1)
                == this.FootprintOptions.cOrm();
        }

        private void ValueLabel_AliasColumn_Combo_Changed_2(
            object sender, B148.r144 e)
        {
            if (this.egcZ)
            {
                return;
            }

            // The chained assignment gives UseCondition and the condition box's visibility the
            // same value, !valueSelected, and the value layout gets the opposite.
            bool valueSelected = this.RemoveAliasInfoRows_AreVisible();

            this.Wgce().UseCondition =
                this.ConditionExpression_TextBox.Visible =
                !valueSelected;

            this.ValueLabel_AliasColumn_and_Condition_Layout.Visible =
                valueSelected;

            if (!valueSelected)
            {
                // In condition mode the combo index picks the entry at the same position in
                // qgBB(), and that entry's Guid and name become the bound column.
                ValueTypes.ValuePair<Guid, string> item =
                    eVaz.mVap.yVRs<ValueTypes.ValuePair<Guid, string>>(
                        this.Wgce().qgBB(),
                        this.FootprintOptions.cOrm());

                this.Wgce().ColumnId = item.First;
                this.set_ColumnName(item.Second);
            }
            else
            {
                // OgBq() runs before the text is read back, so the box shows what VgBh() returns
                // after that call.
                this.Wgce().OgBq();
                this.ValueLabel_TextBox.Text = this.Wgce().VgBh();
            }
        }

        /// <summary>
        /// Does nothing when no object is bound. Otherwise jgBM() runs first, and then each widget
        /// is loaded from the bound values.
        /// </summary>
        protected override void tLKO()
        {
            if (this.Wgce() == null)
            {
                return;
            }

            this.Wgce().jgBM();
            this.ValueLabel_TextBox.Text =
                this.Wgce().VgBh();

            this.RemoveOtherFilters.Selected =
                this.Wgce().RemoveOtherFilters;
            this.DefaultFootprintLabel.Visible =
                !this.Wgce().RemoveOtherFilters;

            this.ValueLabel_AliasField_Combo.SelectedIndex = 
                pcrq.scrM.ocrL(
                    this.Wgce().FilterComboType);
            this.ValueLabel_AliasField_Description.Text =
                pcrq.scrM.Description(
                    this.Wgce().FilterComboType);

            // The action's PFrl() result is cast to gyUo so that its Diagram can go to the
            // evaluator along with the repeater.
            oyUQ.gyUo page =
                (oyUQ.gyUo)this.Wgce().Action.PFrl();
            this.expressionEvaluator_.dgAs(
                this.Wgce().Repeater);
            this.expressionEvaluator_.sgAi(page.Diagram);

            // With no stored condition, the box gets a WidgetText read operation with no value.
            // Otherwise it loads the stored condition.
            if (this.Wgce().Condition == null)
            {
                this.ConditionExpression_TextBox.jgA4(
                    ReadValueOperation.WidgetText, null);
            }
            else
            {
                this.ConditionExpression_TextBox.xgMl(
                    this.Wgce().Condition);
            }

            // Combo entries are the alias names in qgBB() order followed by two extra entries, so
            // combo indexes below the alias count match alias indexes.
            List<ValueTypes.ValuePair<Guid, string>> aliasValues =
                eVaz.mVap.lVD1<ValueTypes.ValuePair<Guid, string>>(this.Wgce().qgBB());

            List<string> columnNames =
                eVaz.mVap.lVD1<string>(
                    eVaz.mVap.Select<ValueTypes.ValuePair<Guid, string>, string>(
                        aliasValues,
                        new LVaf.gVah<ValueTypes.ValuePair<Guid, string>, string>(info => info.Second)));
            columnNames.Add(lLQ0.ELQe.ULf1(53624));
            columnNames.Add(sIVi.UIVh(lLQ0.ELQe.ULf1(187912)));
            this.FootprintOptions.PONF(columnNames);

            // The column is chosen by id, then by name, then falls back to the first alias. An
            // empty Guid skips both searches.
            Guid columnId = this.Wgce().ColumnId;
            bool columnFound = false;

            if (columnId != Guid.Empty)
            {
                // Select the column by its id.
                for (int index = 0; index < aliasValues.Count; ++index)
                {
                    if (aliasValues[index].First == columnId)
                    {
                        this.FootprintOptions.MOrh(index);
                        this.set_ColumnName(aliasValues[index].Second);
                        columnFound = true;
                        break;
                    }
                }

                // Select the column by its name.
                for (int index = 0; index < aliasValues.Count; ++index)
                {
                    // This search runs even after an id match. By then ColumnName holds the
                    // matched name, so the first alias with that name is selected and its id is
                    // stored.
                    if (aliasValues[index].Second == this.val_ColumnName())
                    {
                        this.FootprintOptions.MOrh(index);
                        this.Wgce().ColumnId = aliasValues[index].First;
                        columnFound = true;
                        break;
                    }
                }
            }

            if (!columnFound)
            {
                this.FootprintOptions.MOrh(0);

                // qgBB() must hold at least one entry, since indexing an empty list here throws
                // ArgumentOutOfRangeException.
                ValueTypes.ValuePair<Guid, string> firstColumn = aliasValues[0];
                this.Wgce().ColumnId = firstColumn.First;
                this.set_ColumnName(firstColumn.Second);
            }

            if (!this.Wgce().UseCondition)
            {
                // A stored value mode replaces the column selection above with the last entry, the
                // one RemoveAliasInfoRows_AreVisible tests for.
                this.FootprintOptions.MOrh(
                    eVaz.mVap.Count((object)this.FootprintOptions.Items) - 1);
            }

            // Visibilities are set here directly, matching what
            // ValueLabel_AliasColumn_Combo_Changed_2 sets on a user change.
            this.ConditionExpression_TextBox.Visible =
                this.Wgce().UseCondition;

            this.ValueLabel_AliasColumn_and_Condition_Layout.Visible =
                !this.Wgce().UseCondition;
        }

        private void ValueLabelTextValueChanged(object sender, EventArgs e)
        {
            if (this.egcZ)
            {
                return;
            }

            // The typed text is stored together with the current tgBQ() value.
            this.Wgce().OgBA(
                this.ValueLabel_TextBox.Text,
                this.Wgce().tgBQ());
        }

        private void InsertValueTextBox(object sender, b14t.c14w e)
        {
            // Opens the expression editor seeded with the current tgBQ() value and text. The
            // callback puts the returned text in the box, then stores it with the returned
            // condition. This path does not check egcZ.
            this.Qgcv(
                this.controller_,
                this.Wgce().tgBQ(),
                this.ValueLabel_TextBox.Text,
                true,
                new Action<lyIT.IyIH, string>(
                    (lyIT.IyIH condition, string valueText)
                    =>
                    {
                        this.ValueLabel_TextBox.Text = valueText;
                        this.Wgce().OgBA(
                            this.ValueLabel_TextBox.Text, condition);
                    }));
        }

        private void RemoveOtherFilters_Changed(object sender, EventArgs e)
        {
            if (this.egcZ)
            {
                return;
            }

            this.Wgce().RemoveOtherFilters = this.RemoveOtherFilters.Selected;
            this.DefaultFootprintLabel.Visible = !this.RemoveOtherFilters.Selected;
        }

        /// <summary>
        /// Gives an empty string when nothing is bound.
        /// </summary>
        private string val_ColumnName()
        {
            if (this.Wgce() == null)
            {
                return string.Empty;
            }
            else
            {
                return this.Wgce().ColumnName;
            }
        }

        /// <summary>
        /// Stores the name and rebuilds the condition box's TextLiteral by wrapping the name in two
        /// fixed strings.
        /// </summary>
        private void set_ColumnName(string value)
        {
            this.Wgce().ColumnName = value;
            this.ConditionExpression_TextBox.kgA5(
                ReadValueOperation.TextLiteral,
                lLQ0.ELQe.ULf1(187950) + value + lLQ0.ELQe.ULf1(1990));

            // Condition is refreshed from the box here only while egcZ is set, the case in which
            // ValueLabel_AliasColumn_Combo_Changed skips the copy.
            if (this.egcZ)
            {
                this.Wgce().Condition = this.ConditionExpression_TextBox.fgMK();
            }
        }

        /// <summary>
        /// The read operations the condition text box accepts, passed to its constructor in
        /// BldControls.
        /// </summary>
        private static readonly ReadValueOperation[] DataReadOperationTypes =
            new ReadValueOperation[]{
                ReadValueOperation.TextLiteral,
                ReadValueOperation.WidgetText,
                ReadValueOperation.SelectedOption
            };

        private qsM.MsA controller_;
        private SIDp.xID2 actionData_;
        /// <summary>
        /// Created in the constructor, then disposed and set to null in Dispose.
        /// </summary>
        private ggAc.pgAN expressionEvaluator_;
        private LgAZ.TgAX ConditionExpression_TextBox;
        private Quaratia.Components.ComboBox FootprintOptions;
        private WUWq.GridDefinition ValueLabel_AliasColumn_and_Condition_Layout;
        private KUQl.PUQK ValueLabel_TextBox;
        private EOVT.MOVH ValueLabel_ReadOperation_Selector;
        private HUwh.IUwm RemoveOtherFilters;
        private hOM0.wOMe DefaultFootprintLabel;
        private POUh.SimpleButtonGroup ValueLabel_AliasField_Combo;
        private nUd5.yUdP ValueLabel_AliasField_Description;
    }
}
