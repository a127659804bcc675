using System;
using System.Collections.Generic;
using System.Linq;
using AdiosAdapter;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Interaction;

namespace yii
{
    /// <summary>
    /// Action page of the add-filter-to-repeater action (C's type id 61354, A's 60372), built like
    /// ny6.HyZ and Nyu.cyq: one editor bound to the zT0.calteVex row taken from uMIE. Build C's
    /// port of build A's Rcr2.KcrJ (made where A's tNDH.CaseEditorDialog makes it, as C's Ebc.hbB
    /// and wTM.fTi make this), with A's editor xcrY.UcrB as the nested FilterEditor; A's model
    /// rgBO.hgBU is C's zT0.calteVex.
    /// A's page caption (ULf1(188086)) is a hidden string whose build C id is not known, so the
    /// page has none.
    /// </summary>
    public class niy : hGS.LGi<zT0.calteVex>
    {
        public niy(pJE.tJh diagram, IxAction action, hdw.Xdn client) : base(diagram, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<zT0.calteVex> MC6H(hdw.Xdn client)
        {
            // Seeds the editor with the action's current row before it is shown; the cast through
            // object is needed because the stored row is not statically a calteVex.
            FilterEditor editor = new FilterEditor(client, Diagram);
            editor.KtpZ((zT0.calteVex)(object)uMIE().GetSelectedItem());
            editor.MinimumHeight = 100d;
            return editor;
        }

        /// <summary>
        /// The filter section: a column selector (the repeater's columns, then the 54606 entry,
        /// then the custom-value entry, which must stay last), the condition box (aGz.cGm in
        /// condition mode, shown while a column is chosen), the value row (text box, value button
        /// and note, shown for the custom value) and the remove-other-filters check box; and the
        /// combine section (any / all / smart, with its description), shown only while other
        /// filters are kept. Build C's port of A's xcrY.UcrB onto jGp.oGD and C's controls (A's
        /// WUWq.GridDefinition is GridTrackSizeList, FNaU.aNa1.zNaO is JbL.sbj.IMGv,
        /// SimpleButtonGroup.FromTexts is JbL.sbj.WMGK of XMG3 buttons, ggAc.pgAN is EGw.qGn,
        /// pcrq.scrM is AdiosAdapter.FilterComboEnumExtensionMethods, the readable twin of B's
        /// Hmv.Jmh).
        /// String ids (build A id -> build C id), pinned at matched sites by the readable twin
        /// MelsaVan/Code/Pages/Binding_Editing/Filter_Function_Editor.cs, which holds build C's ids
        /// (its 54606 entry is C's, A's is 53624): the check box text 187778 -> 183670, the section
        /// captions 187822 -> 183714 and 187848 -> 183740, the custom-value entry 187912 ->
        /// 183804, and the condition text built around the column name 187950 -> 183842 (with
        /// 1990, the same id in both). Build B's twin vmE.AddCasesDialog holds the same texts at
        /// 183320, 183364, 183390, 183454, 183492 (C = B + 350).
        /// Left out: the value note (A's SharedStrings.nIV6) and the text box hint
        /// (SharedStrings.pIVP), whose ids no file holds.
        /// </summary>
        private class FilterEditor : jGp.oGD<zT0.calteVex>
        {
            /// <summary>
            /// These are the only read operations the condition box offers.
            /// </summary>
            private static readonly ReadValueOperation[] DataReadOperationTypes = new ReadValueOperation[]
            {
                ReadValueOperation.TextLiteral,
                ReadValueOperation.WidgetText,
                ReadValueOperation.SelectedOption
            };

            private readonly hdw.Xdn client;
            private EGw.qGn expressionContext;
            private aGz.cGm conditionBox;
            private Qf6.QfZ columnList;
            private global::MelsaVan.Models.Grid.GridTrackSizeList valueLayout;
            private P0y.H0b valueTextBox;
            private Kfp.bfW valueButton;
            private Htz.utm removeOtherFiltersCheckBox;
            private VnM.jni combineSection;
            private Sns.mfz combineButtons;
            private V0H.TextLabel combineDescription;

            public FilterEditor(hdw.Xdn client, pJE.tJh diagram)
            {
                // The hook runs before any field is set or control built.
                VxDz.txDm.oWct5B();
                this.client = client;
                expressionContext = new EGw.qGn(client);
                BuildControls(diagram.PageFragment);
            }

            public override void Dispose()
            {
                // The base is disposed first, while the context still exists, and the references
                // are then cleared.
                base.Dispose();
                if (expressionContext != null)
                {
                    expressionContext.Dispose();
                    expressionContext = null;
                }
            }

            protected override void BC23(EventArgs e)
            {
                // The context is tied to the host when the editor is attached, since the host does
                // not exist yet at construction.
                expressionContext.Dhwn(Host);
                base.BC23(e);
            }

            private void BuildControls(yFn.SFf page)
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList rowLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                rowLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                rowLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                rowLayout.eshP(18d);

                global::MelsaVan.Models.Grid.GridTrackSizeList filterLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                filterLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                filterLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                filterLayout.eshP(18d);

                columnList = new Qf6.QfZ();
                columnList.zskA(false);
                columnList.ys3i(true);
                columnList.bskz(false);
                columnList.Cs1s(true);
                columnList.Bs1I(new EventHandler<tvx.evs>(OnColumnChanged));

                conditionBox = new aGz.cGm(page, client, false, true, true, DataReadOperationTypes);
                conditionBox.SetExpressionContext(expressionContext);
                conditionBox.SetDialogMode(ExprDialogMode.Condition);
                conditionBox.SetIgnoreCase(true);
                conditionBox.ahtR(ReadValueOperation.TextLiteral, null);
                conditionBox.ValueChanged += new EventHandler(OnConditionChanged);

                // The value row starts hidden; jC6O and the column selector switch between it and
                // the condition box.
                valueLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                valueLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                valueLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                valueLayout.eshP(18d);
                valueLayout.Visible = false;

                valueTextBox = new P0y.H0b();
                valueTextBox.hClx(true);
                valueTextBox.qvzJ(new EventHandler(OnValueTextChanged));

                valueButton = new Kfp.bfW();
                valueButton.osDP(new EventHandler<C20.a2t>(OnValueButtonClicked));

                V0H.TextLabel valueNote = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                valueNote.JvrU(Quaratia.Platform.ControlSize.Small);
                valueLayout.AddControls(new GnV.JnP[] { valueTextBox, valueButton, valueNote });

                removeOtherFiltersCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
                removeOtherFiltersCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(183670));
                removeOtherFiltersCheckBox.Av6m(new EventHandler(OnRemoveOtherFiltersChanged));

                filterLayout.AddControls(new GnV.JnP[] { columnList, conditionBox, valueLayout, removeOtherFiltersCheckBox });
                VnM.jni filterSection = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(183714)), filterLayout, true);

                global::MelsaVan.Models.Grid.GridTrackSizeList combineLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                combineLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                combineLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                combineLayout.eshP(18d);

                combineButtons = JbL.sbj.WMGK(Enumerable.Range(0, 3).Select(index => JbL.sbj.XMG3(index.Description())).ToArray());
                combineButtons.Dsla(new EventHandler(OnCombineTypeChanged));

                combineDescription = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                combineLayout.AddControls(new GnV.JnP[] { combineButtons, combineDescription });

                combineSection = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(183740)), combineLayout, true);
                // The combine section shows only when other filters are kept;
                // OnRemoveOtherFiltersChanged keeps this in step.
                combineSection.Visible = false;

                rowLayout.AddControls(new GnV.JnP[] { filterSection, combineSection });
                Content = rowLayout;
            }

            private void OnConditionChanged(object sender, EventArgs e)
            {
                // Changes made while btpb is set are ignored, so filling the controls from the
                // row does not write back into it.
                if (btpb)
                {
                    return;
                }
                // As A does, the row takes what the box builds.
                Itpl().Condition = conditionBox.Vhhv();
            }

            private void OnCombineTypeChanged(object sender, EventArgs e)
            {
                if (!btpb)
                {
                    FilterComboType filterComboType = combineButtons.msIY().AsFilterComboType();
                    combineDescription.Text = filterComboType.Description();
                    Itpl().FilterComboType = filterComboType;
                }
            }

            /// <summary>
            /// The last entry is the custom-value choice added after the columns in jC6O.
            /// </summary>
            private bool IsValueSelected()
            {
                return columnList.Items.Count() - 1 == columnList.sskJ();
            }

            private void OnColumnChanged(object sender, tvx.evs e)
            {
                if (btpb)
                {
                    return;
                }

                bool valueSelected = IsValueSelected();

                // UseCondition and the condition box's visibility are set together, so the stored
                // flag always matches what is shown.
                Itpl().UseCondition = conditionBox.Visible = !valueSelected;
                valueLayout.Visible = valueSelected;

                if (!valueSelected)
                {
                    // The selected index doubles as the index into Columns, since jC6O fills the
                    // list with the column names first and appends its two extra entries after
                    // them.
                    ValueTypes.ValuePair<Guid, string> item = Itpl().Columns.ElementAt(columnList.sskJ());
                    Itpl().ColumnId = item.First;
                    SetColumnName(item.Second);
                }
                else
                {
                    // Switching to a custom value resets the value from the condition and then
                    // shows its text, so the text box never keeps a stale entry.
                    Itpl().ConvertConditionToFilter();
                    valueTextBox.Text = Itpl().GetFilterValue();
                }
            }

            protected override void jC6O()
            {
                // The editor can be refreshed before any row is set, so there is nothing to load
                // yet.
                if (Itpl() == null)
                {
                    return;
                }

                // The evaluator needs the repeater and the page diagram before the condition is
                // loaded, so that expressions resolve against the current page.
                yFn.SFf page = (yFn.SFf)Itpl().Action.qCEh();

                Itpl().ConvertToConditionIfSimpleExpression();
                valueTextBox.Text = Itpl().GetFilterValue();

                removeOtherFiltersCheckBox.Selected = Itpl().RemoveOtherFilters;
                combineSection.Visible = !Itpl().RemoveOtherFilters;

                combineButtons.JsI6(Itpl().FilterComboType.AsInt());
                combineDescription.Text = Itpl().FilterComboType.Description();

                expressionContext.jhwf(Itpl().Repeater);
                expressionContext.lhwc(page.Diagram);

                if (Itpl().Condition == null)
                {
                    conditionBox.Ghtx(ReadValueOperation.WidgetText, null);
                }
                else
                {
                    conditionBox.lhhs(Itpl().Condition);
                }

                List<ValueTypes.ValuePair<Guid, string>> columns = Itpl().Columns.ToList();
                List<string> names = columns.Select(column => column.Second).ToList();
                // Two extra entries follow the column names, and the custom-value entry stays
                // last; IsValueSelected and the UseCondition branch below rely on that order.
                names.Add(wxDc.FxDB.bJku(54606));
                names.Add(hVv.VV2.DT1g(wxDc.FxDB.bJku(183804)));
                columnList.Ms3A(names);

                Guid columnId = Itpl().ColumnId;
                bool columnFound = false;

                // An empty ColumnId means no column was stored yet, so the lookups are skipped and
                // the first column is used.
                if (columnId != Guid.Empty)
                {
                    // Select the column by its id.
                    for (int index = 0; index < columns.Count; ++index)
                    {
                        if (columns[index].First == columnId)
                        {
                            columnList.Fsku(index);
                            SetColumnName(columns[index].Second);
                            columnFound = true;
                            break;
                        }
                    }

                    // Select the column by its name.
                    for (int index = 0; index < columns.Count; ++index)
                    {
                        if (columns[index].Second == GetColumnName())
                        {
                            columnList.Fsku(index);
                            Itpl().ColumnId = columns[index].First;
                            columnFound = true;
                            break;
                        }
                    }
                }

                if (!columnFound)
                {
                    // Falls back to the first column; at least one column is assumed, as in A.
                    columnList.Fsku(0);
                    Itpl().ColumnId = columns[0].First;
                    SetColumnName(columns[0].Second);
                }

                // Selecting the custom-value entry comes after the column selection, so ColumnId
                // and ColumnName still hold a real column while a custom value is in use.
                if (!Itpl().UseCondition)
                {
                    columnList.Fsku(names.Count - 1);
                }

                conditionBox.Visible = Itpl().UseCondition;
                valueLayout.Visible = !Itpl().UseCondition;
            }

            private void OnValueTextChanged(object sender, EventArgs e)
            {
                if (btpb)
                {
                    return;
                }

                // The new text is stored with the row's current scope, so typing never changes
                // the scope.
                Itpl().SetFilterValue(valueTextBox.Text, Itpl().GetFilterScope());
            }

            private void OnValueButtonClicked(object sender, C20.a2t e)
            {
                utpE(client, Itpl().GetFilterScope(), valueTextBox.Text, true, (lFX.aFp scope, string valueText) =>
                {
                    // The text box is updated first, so the stored value uses the text returned
                    // from the dialog.
                    valueTextBox.Text = valueText;
                    Itpl().SetFilterValue(valueTextBox.Text, scope);
                });
            }

            private void OnRemoveOtherFiltersChanged(object sender, EventArgs e)
            {
                if (btpb)
                {
                    return;
                }

                Itpl().RemoveOtherFilters = removeOtherFiltersCheckBox.Selected;
                combineSection.Visible = !removeOtherFiltersCheckBox.Selected;
            }

            private string GetColumnName()
            {
                if (Itpl() == null)
                {
                    return string.Empty;
                }
                return Itpl().ColumnName;
            }

            /// <summary>
            /// The condition text is rebuilt around the column name each time the column changes.
            /// The stored Condition is updated here only while btpb is set; otherwise the
            /// condition box's change handler stores it.
            /// </summary>
            private void SetColumnName(string value)
            {
                Itpl().ColumnName = value;
                conditionBox.ahtR(ReadValueOperation.TextLiteral, wxDc.FxDB.bJku(183842) + value + wxDc.FxDB.bJku(1990));
                if (btpb)
                {
                    Itpl().Condition = conditionBox.Vhhv();
                }
            }
        }
    }
}
