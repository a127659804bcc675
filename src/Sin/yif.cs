using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;

namespace Sin
{
    /// <summary>
    /// Editor card of the update-items-in-data-set action (UiO.Hi0 builds it over the action's
    /// data set): which rows to update (this row, listed rows, rows matching a rule, or marked
    /// rows) and, per column, the value to write (text, image or page).
    /// Build C's port of build B's Quaratia.Platform.Design.Design.RepeaterRowsActionControl
    /// (made on B's side by the missing Xm2.VmC, the page of B's 60778 where C's Ebc.hbB makes
    /// UiO.Hi0 for 61166; its model ghQ.uhm has the members of C's
    /// UpdateItemsInDataSetActionViewModel in the same roles, and its InitializeTable(diagram,
    /// recreate) is the fMfx that Hi0 calls); build A's twin of the column rows is the RowEditor
    /// of Bcc7.UpdateItemsInDataSetActionEditor.
    /// Types and members mapped through the pairs B's LPX.CPf / C's T63.G6V, B's
    /// RepeaterRowsActionControl / C's xiW.LinkOptionsEditor (the same row options), B's
    /// CpD.SpI / C's oyo.wyY (the expression dialog), B's Quaratia/Pages/Import/
    /// LibraryPropertiesPanel / C's pqj.qqC (the image picker), B's hEV.TEK / C's
    /// PropertyPanels.PropertiesEditor, and A's ENJm.tNJd / C's Fy2.cy9 (the page picker):
    /// HAa is jGp.oGD (BjNc Itpl, QFwD jC6O, tjNe btpb, UjNg GtpQ, ejNY utpE), iej.eew is
    /// hdw.Xdn, OR9.TRR is UJo.BJY (h2C0 eTLs, I2CZ lTjr, L2C8 yTLW, s2Ck fTj9, w2C9 a column
    /// added at the end with DTj5, TngZ Vmsi, FFVG qCEh, t2CD uTLt, J2CV mTLw, i2Cv OTLM, O2Cp
    /// KTLh), JRX.CellData is NJk.BJN (t20a PTAL, GetStringLiteral gTjt, GetImage aTjw,
    /// GetPageId cTAz), Q98.Q9a is lFX.aFp, the model's a7YT/ijNR/njNu().ThisObject are the
    /// action's DataSet, Htp8() and Action.ThisObject.
    /// String ids (build B id -> build C id): pinned at matched sites are 80412 -> 80800 (B's
    /// aKN.Lke / C's WidgetStyleComboBox), 89838 -> 90226 (the same pair's value label), 37520
    /// -> 37884 (B's Xv4.gvE / C's sjL.Djj add button), 84760 -> 85148 (B's fAG.eAq / C's
    /// hGr.jGI), 36348 -> 36712 (B's llg.GlS / C's hmT.NmG), 84676 -> 85064 (B's CpD.SpI / C's
    /// oyo.wyY), 178428 -> 178778 and 184042 -> 184392 (this file's rule and marked options
    /// against the options of C's xiW.LinkOptionsEditor) and 184838 -> 185188 (B's NC9.ACY / C's
    /// G0o.j0F corner tooltip). The section captions, the rows box hint and note, the column
    /// list's prompt and the first column's name (B's 184786, 185032, 184852, 184876, 185060,
    /// 183922) are hidden strings whose build C ids are not known, so they are left out.
    /// Left out: the hint under the rule box (B's named resource Sf7.Kf5.g2Jx, which has no C
    /// twin). Guesses to review: B's ECW fYqb/VYqC (both given 28 by 28) are taken as the
    /// picker's frame and image sizes (YsmB, Csmq), and B's yYr6 (a column's visibility) is
    /// done on the grid's column band.
    /// </summary>
    public class yif : jGp.oGD<DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel>
    {
        protected readonly hdw.Xdn Client;
        private readonly UJo.BJY thisRepeater;
        private lFX.aFp ruleScope;
        private List<Guid> sortedLinks;

        private x0G.g08 targetGroup;
        private global::MelsaVan.Models.Grid.GridTrackSizeList targetGrid;
        private ctw.ltn thisOption;
        private ctw.ltn rowsOption;
        private ctw.ltn ruleOption;
        private ctw.ltn markedOption;
        private global::MelsaVan.Models.Grid.GridTrackSizeList rowsPanel;
        private V0H.TextLabel rowsHint;
        private P0y.H0b rowsTextbox;
        private global::MelsaVan.Models.Grid.GridTrackSizeList rulePanel;
        private P0y.H0b ruleTextbox;
        private Kfp.bfW ruleButton;
        private UJo.BJY valuesTable;
        private VnM.jni columnRows;
        private V0H.TextLabel addColumnLink;
        private Af4.IfL columnCombobox;

        public yif(hdw.Xdn client, UJo.BJY repeater)
        {
            VxDz.txDm.oWct5B();
            Client = client;
            thisRepeater = repeater;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Content = new VnM.jni(true, 14d, true, (IEnumerable<GnV.JnP>)null);
            VnM.jni targetSection = JbL.sbj.IMGv(string.Empty, null, true);

            targetGroup = new x0G.g08();
            targetGroup.cvXz(new EventHandler<tvx.evs>(OnTargetChanged));

            targetGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            targetGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            targetGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
            });

            thisOption = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            thisOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(80800));
            thisOption.Selected = true;

            rowsOption = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            rowsOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(185188));

            ruleOption = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            ruleOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(178778));

            markedOption = new ctw.ltn("", ControlSize.Regular, true, false, false, true);
            markedOption.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(184392));

            targetGrid.AddControls(new GnV.JnP[] { thisOption, rowsOption, ruleOption, markedOption });
            targetGroup.AddControl(targetGrid, true);

            rowsPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            rowsPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            rowsPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            rowsPanel.NshR(5d);
            rowsPanel.Visible = false;

            rowsTextbox = new P0y.H0b();
            rowsTextbox.yvLR(false);
            rowsTextbox.qvzJ(new EventHandler(OnRowsTextChanged));

            rowsHint = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            rowsHint.SetControlSize(ControlSize.Small);

            rowsPanel.AddControls(new GnV.JnP[] { rowsTextbox, rowsHint });

            rulePanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            rulePanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            rulePanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            rulePanel.Visible = false;

            global::MelsaVan.Models.Grid.GridTrackSizeList ruleRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            ruleRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            ruleRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            ruleRow.eshP(0d);

            ruleTextbox = new P0y.H0b();
            ruleTextbox.qvzJ(new EventHandler(OnRuleTextChanged));

            ruleButton = new Kfp.bfW();
            ruleButton.osDP(new EventHandler<C20.a2t>(OnRuleButtonClick));

            // B's hint label under the rule box (the named resource Sf7.Kf5.g2Jx) is left out.
            ruleRow.AddControls(new GnV.JnP[] { ruleTextbox, ruleButton });
            rulePanel.AddControls(new GnV.JnP[] { ruleRow });

            targetSection.AddControls(new GnV.JnP[] { targetGroup, rowsPanel, rulePanel });

            columnRows = new VnM.jni(true, 7d, true, (IEnumerable<GnV.JnP>)null);
            VnM.jni columnsSection = JbL.sbj.IMGv(string.Empty, columnRows, true);

            addColumnLink = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            x2q.j27 addColumnRun = new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(37884)), null);
            addColumnRun.Typeface = AppRuntime.AppHost.Assets.BvNx().vm5G().Om5e();
            addColumnRun.Color = norratra.HtN.avcn().PrimaryUiAccentColor;
            addColumnLink.AttributedString = new Y2a.I2u(new T2Q.M2A[]
            {
                new T2Q.M2A(new x2q.j27[] { addColumnRun }, AxStringAlignment.Near, 0d, default(global::TextLists.TextListStyle))
            });
            addColumnLink.osDP(new EventHandler<C20.a2t>(OnAddColumnClick));

            columnCombobox = new Af4.IfL();
            columnCombobox.yskr(true);
            columnCombobox.Xs3l(true);
            columnCombobox.Cs1s(true);
            columnCombobox.bskz(false);
            columnCombobox.qs3b(50);
            columnCombobox.Visible = false;
            columnCombobox.Bs1I(new EventHandler<tvx.evs>(OnColumnSelected));
            columnCombobox.Os1F(new EventHandler(OnColumnDropDownClosed));

            columnsSection.AddControls(new GnV.JnP[] { addColumnLink, columnCombobox });
            Content.AddControls(new GnV.JnP[] { targetSection, columnsSection });
        }

        private void OnRowsTextChanged(object sender, EventArgs e)
        {
            // Edits are forwarded only when a model exists and no load is in progress.
            if (Itpl() != null && !btpb)
            {
                Itpl().SetRowIndices(rowsTextbox.Text);
            }
        }

        private void OnColumnSelected(object sender, tvx.evs e)
        {
            columnCombobox.BsPj();
            string columnName = columnCombobox.bskG();
            if (global::MelsaVan.StringExtensions.IsEmpty(columnName))
            {
                return;
            }
            int selectedIndex = columnCombobox.sskJ();
            if (selectedIndex < 0)
            {
                return;
            }
            // sortedLinks is indexed in step with the combobox items. Removing the chosen entry
            // here keeps the two aligned until UpdateColumnChoices refills the list.
            Guid columnId = sortedLinks[selectedIndex];
            sortedLinks.RemoveAt(selectedIndex);
            // The column is added to the model first. The table is then reloaded from the model so
            // that FindRow below can locate the new column by name and read its starting value.
            Itpl().AddColumn(columnId);
            valuesTable = Itpl().GetDataSet();
            UpdateColumnChoices();
            int row = FindRow(columnName);
            NJk.BJN value = valuesTable.eTLs(row, 1);
            ColumnValueRow rowControl = CreateRow(value, columnName);
            // Inserting at the row found keeps the row controls in the same order as the table
            // rows. If the name were not found, row would be -1.
            columnRows.InsertControl(row, rowControl, true);
            columnCombobox.qsPC();
        }

        /// <summary>
        /// Returns -1 when no row has that name. Callers use the result as an index without
        /// checking it.
        /// </summary>
        private int FindRow(string columnName)
        {
            for (int row = 0; row < valuesTable.lTjr(); row++)
            {
                if (columnName == valuesTable.eTLs(row, 0).PTAL())
                {
                    return row;
                }
            }
            return -1;
        }

        private void CreateRows()
        {
            columnRows.ClearControls();
            for (int row = 0; row < valuesTable.lTjr(); row++)
            {
                NJk.BJN value = valuesTable.eTLs(row, 1);
                string columnName = valuesTable.eTLs(row, 0).PTAL();
                ColumnValueRow rowControl = CreateRow(value, columnName);
                columnRows.AddControl(rowControl, true);
            }
        }

        private ColumnValueRow CreateRow(NJk.BJN value, string columnName)
        {
            ColumnValueRow row = new ColumnValueRow(this, value, columnName);
            row.ValueChanged += new EventHandler(OnRowValueChanged);
            row.RemoveRequested += new EventHandler(OnRowRemoveRequested);
            return row;
        }

        private void OnRowRemoveRequested(object sender, EventArgs e)
        {
            ColumnValueRow row = (ColumnValueRow)sender;
            // The index must be looked up before anything is deleted. The same index is used for
            // both the model and the local table, so both must still hold the column at that
            // position.
            int index = FindRow(row.ColumnName);
            Itpl().DeleteColumn(index);
            valuesTable.DeleteRow(index, true);
            UpdateColumnChoices();
            // sortedLinks is reloaded from the model because the removed column may become
            // selectable again. A stale list would map combobox indexes to the wrong ids.
            sortedLinks = Itpl().GetUnaddedColumnIds();
            columnRows.RemoveControl(row);
            // The row is disposed so that Page is cleared, which detaches its page change handler.
            row.Dispose();
        }

        private void OnRowValueChanged(object sender, EventArgs e)
        {
            ColumnValueRow row = (ColumnValueRow)sender;
            // Rows are matched by column name, not by their position among the controls. Column 1
            // of the table holds the value and column 0 holds the name.
            int index = FindRow(row.ColumnName);
            Itpl().EditCell(index, 1, row.Value);
            valuesTable.yTLW(index, 1, row.Value, true, true);
        }

        private void OnColumnDropDownClosed(object sender, EventArgs e)
        {
            addColumnLink.Visible = true;
            columnCombobox.Visible = false;
        }

        private void OnAddColumnClick(object sender, C20.a2t e)
        {
            if (!addColumnLink.IsEffectivelyActive())
            {
                return;
            }
            addColumnLink.Visible = false;
            columnCombobox.Visible = true;
            columnCombobox.zsP1();
        }

        protected override void jC6O()
        {
            // With no model, only a blank table is rebuilt, using the owner of the existing
            // table. The option controls are left as they are.
            if (Itpl() == null)
            {
                if (valuesTable != null)
                {
                    fMfx(valuesTable.Vmsi(), true);
                }
                return;
            }

            SetActive(true);
            // The first grid column, the current row option, is shown only when the action
            // targets the data set this card belongs to.
            if (Itpl().Htp8() == thisRepeater)
            {
                targetGrid.Columns[0].SetVisible(true);
            }
            else
            {
                // If another data set is targeted while the model is still in current row mode,
                // the model is switched to listed rows, so the checks below no longer select the
                // hidden option.
                if (Itpl().IsSelectionThis())
                {
                    Itpl().SelectByRowIndex();
                }
                targetGrid.Columns[0].SetVisible(false);
            }

            if (Itpl().IsSelectionThis())
            {
                thisOption.Selected = true;
            }
            else if (Itpl().IsSelectionMarked())
            {
                markedOption.Selected = true;
            }
            else if (Itpl().IsSelectionRowIndex())
            {
                rowsTextbox.Text = Itpl().GetRowIndices();
                rowsOption.Selected = true;
            }
            else if (Itpl().IsSelectionRule())
            {
                ruleScope = Itpl().GetRuleScope();
                ruleTextbox.Text = Itpl().GetRuleText();
                ruleOption.Selected = true;
            }

            // Panel visibility is read back from the model, not from the selected option, so that
            // it matches the stored mode.
            rulePanel.Visible = Itpl().IsSelectionRule();
            rowsPanel.Visible = Itpl().IsSelectionRowIndex();
            valuesTable = Itpl().GetDataSet();
            UpdateColumnChoices();
            // sortedLinks is reloaded after UpdateColumnChoices so that the ids line up with the
            // freshly filled combobox items.
            sortedLinks = Itpl().GetUnaddedColumnIds();
            CreateRows();
        }

        private void UpdateColumnChoices()
        {
            columnCombobox.Ms3A(Itpl().GetUnaddedColumns());
            // The add link's state depends on whether any column is left to offer in the combobox.
            addColumnLink.SetActive(Wgh.zgc.PTqx<string>(columnCombobox.ls3X()));
        }

        /// <summary>
        /// Makes the blank two-column values table (B's InitializeTable): once, or again when
        /// recreate is set, as the no-model branch of jC6O does.
        /// </summary>
        public void fMfx(gzw.qzn owner, bool recreate = false)
        {
            if (valuesTable != null && !recreate)
            {
                return;
            }
            valuesTable = new UJo.BJY(owner);
            // Column 0 receives the column name and column 1 the value; FindRow, CreateRows and
            // the value handlers rely on this layout.
            valuesTable.DTj5(valuesTable.dTj8(), true, null);
            valuesTable.fTj9(1).Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(90226));
        }

        private void OnTargetChanged(object sender, tvx.evs e)
        {
            // btpb suppresses writes to the model while the controls are being filled from it, so
            // loading does not echo changes back.
            if (Itpl() == null || btpb)
            {
                return;
            }
            using (GtpQ(null))
            {
                rowsPanel.Visible = rowsOption.Selected;
                rulePanel.Visible = ruleOption.Selected;
                if (thisOption.Selected)
                {
                    Itpl().SelectThis();
                }
                else if (markedOption.Selected)
                {
                    Itpl().SelectMarked();
                }
                else if (rowsOption.Selected)
                {
                    // Switching to listed rows also sends the current text at once, so the model
                    // never holds the mode without a row list.
                    Itpl().SelectByRowIndex();
                    Itpl().SetRowIndices(rowsTextbox.Text);
                }
                else
                {
                    Itpl().SelectByRule();
                    // The rule text and its scope are pushed together, because the scope comes
                    // from the rule editor and is kept only in this panel.
                    Itpl().SetRule(ruleTextbox.Text, ruleScope);
                }
            }
        }

        private void OnRuleButtonClick(object sender, C20.a2t e)
        {
            utpE(Client, ruleScope, ruleTextbox.Text, true, new Action<lFX.aFp, string>(OnRuleEdited));
        }

        private void OnRuleTextChanged(object sender, EventArgs e)
        {
            if (Itpl() != null && !btpb)
            {
                Itpl().SetRule(ruleTextbox.Text, ruleScope);
            }
        }

        private void OnRuleEdited(lFX.aFp scope, string text)
        {
            // The scope must be stored before the text is set. Setting the text raises
            // OnRuleTextChanged, which also reads ruleScope.
            ruleScope = scope;
            ruleTextbox.Text = text;
            Itpl().SetRule(ruleTextbox.Text, ruleScope);
        }

        private class ColumnValueRow : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            private readonly global::MelsaVan.Models.Grid.GridTrackSizeList valueGrid;
            private global::MelsaVan.Models.Grid.GridTrackSizeList textEditor;
            private P0y.H0b valueTextbox;
            private Kfp.bfW expressionButton;
            private VnM.jni imageEditor;
            private y0m.v0w imagePicker;
            private readonly yif owner;
            private NJk.BJN textValue;
            private NJk.BJN imageValue;
            private NJk.BJN currentValue;
            private vzf.wzO page;
            private readonly rVz.qVm valueChangedHandlers = new rVz.qVm();
            private readonly rVz.qVm removeRequestedHandlers = new rVz.qVm();
            public readonly string ColumnName;
            private int typeIndex;
            private bool updatingText;
            private Fy2.cy9 pageChooser;

            private Eff.wfO PageChooserControl => pageChooser?.BM8i;

            private UJo.BJY RepeaterScope => Model.Action.DataSet;

            private UJo.BJY TargetRepeater => Model.Htp8();

            private YJv.oJ2 ThisObject => Model.Action.ThisObject;

            private Gxd9.MxdE DiagramObject => Model.DiagramObject;

            private gzw.qzn Diagram => owner.valuesTable.qCEh();

            private hdw.Xdn Client => owner.Client;

            private DataSetItemsActionViewModels.UpdateItemsInDataSetActionViewModel Model => owner.Itpl();

            /// <summary>
            /// When the model gives no repeater scope, the local values table serves as the scope
            /// for literals.
            /// </summary>
            private UJo.BJY Scope => RepeaterScope ?? owner.valuesTable;

            /// <summary>
            /// Every assignment through this setter raises ValueChanged, so the owner copies the
            /// value into the model and the local table. The constructor sets currentValue
            /// directly, so no event fires before any handler is attached.
            /// </summary>
            public NJk.BJN Value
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

            public ColumnValueRow(yif owner, NJk.BJN value, string columnName)
            {
                this.owner = owner;
                currentValue = value;
                nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                NshR(4d);
                cshi(18d);

                global::MelsaVan.Models.Grid.GridTrackSizeList header = new global::MelsaVan.Models.Grid.GridTrackSizeList(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit }, new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                ColumnName = columnName;
                V0H.TextLabel nameLabel = new V0H.TextLabel(columnName, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                EfK.efS removeIcon = new EfK.efS();
                global::Quaratia.SizeD iconSize = new global::Quaratia.SizeD(7d, 7d);
                removeIcon.MinimumSize = iconSize;
                removeIcon.Size = iconSize;
                Tto.JnPProvider removeIconHolder = new Tto.JnPProvider(LayoutAlignment.Right, LayoutAlignment.Center, default(global::Quaratia.RectD));
                removeIconHolder.Content = removeIcon;
                removeIconHolder.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 3d);
                header.AddControls(new GnV.JnP[] { nameLabel, removeIconHolder });

                valueGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit }, new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(60d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                valueGrid.eshP(18d);

                Qf6.QfZ typeCombobox = new Qf6.QfZ();
                typeCombobox.Cs1s(true);
                typeCombobox.zskA(false);
                typeCombobox.ys3i(true);
                typeCombobox.Ms3A(new string[]
                {
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(90226)),
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(85148)),
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(36712))
                });
                Tto.JnPProvider typeHolder = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
                typeHolder.Content = typeCombobox;
                valueGrid.AddControl(typeHolder, true);

                Page = null;
                switch (value.Type)
                {
                    case DataType.Text:
                    case DataType.Literal:
                        typeCombobox.Fsku(0);
                        typeIndex = 0;
                        CreateTextEditor();
                        valueGrid.AddControl(textEditor, true);
                        break;
                    case DataType.Image:
                        typeCombobox.Fsku(1);
                        typeIndex = 1;
                        CreateImageEditor();
                        valueGrid.AddControl(imageEditor, true);
                        break;
                    case DataType.Page:
                        typeCombobox.Fsku(2);
                        typeIndex = 2;
                        CreatePageEditor();
                        valueGrid.AddControl(PageChooserControl, true);
                        break;
                }

                AddControls(new GnV.JnP[] { header, valueGrid });
                typeCombobox.Bs1I(new EventHandler<tvx.evs>(OnTypeChanged));
                removeIcon.osDP(new EventHandler<C20.a2t>(OnRemoveClick));
            }

            private void OnRemoveClick(object sender, C20.a2t e)
            {
                removeRequestedHandlers.Raise(this, EventArgs.Empty);
            }

            public override void Dispose()
            {
                Page = null;
                base.Dispose();
            }

            private void OnTypeChanged(object sender, tvx.evs e)
            {
                Qf6.QfZ typeCombobox = (Qf6.QfZ)sender;
                // This guard prevents a reselection of the same type from rebuilding the editor
                // and re-raising ValueChanged.
                if (typeIndex == typeCombobox.sskJ())
                {
                    return;
                }
                typeIndex = typeCombobox.sskJ();
                // The editor is always the last child of valueGrid, after the type selector.
                // Removing the last child swaps out only the editor.
                using (valueGrid.BeginUpdateScope(true))
                {
                    valueGrid.RemoveControl(Wgh.zgc.mTqK<GnV.JnP>(valueGrid));
                    switch (typeIndex)
                    {
                        case 0:
                            // Editors are created lazily and kept, along with textValue and
                            // imageValue. Switching the type back restores what was entered
                            // before.
                            if (textEditor == null)
                            {
                                CreateTextEditor();
                            }
                            valueGrid.AddControl(textEditor, true);
                            Value = textValue;
                            break;
                        case 1:
                            if (imageEditor == null)
                            {
                                CreateImageEditor();
                            }
                            valueGrid.AddControl(imageEditor, true);
                            Value = imageValue;
                            break;
                        case 2:
                            if (PageChooserControl == null)
                            {
                                CreatePageEditor();
                            }
                            valueGrid.AddControl(PageChooserControl, true);
                            // Empty Guid stands for no page chosen.
                            Value = UJo.BJY.uTLt(Page != null ? Page.PackageId : Guid.Empty);
                            break;
                    }
                }
            }

            private void CreateTextEditor()
            {
                textEditor = JbL.sbj.bMGB("", out valueTextbox, out expressionButton, double.MaxValue);
                // A literal gets both repeater scopes before its text is shown, so that it
                // resolves against the current repeater and the target repeater.
                if (Value.Type == DataType.Literal)
                {
                    StringLiteral literal = Value.gTjt();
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
                    valueTextbox.Text = Value.PTAL();
                }
                else
                {
                    // When the row starts with another type, an empty text value is prepared for
                    // the case where the user later switches to text.
                    textValue = UJo.BJY.mTLw("");
                }
                valueTextbox.qvzJ(new EventHandler(OnValueTextChanged));
                expressionButton.osDP(new EventHandler<C20.a2t>(OnExpressionClick));
            }

            private void OnValueTextChanged(object sender, EventArgs e)
            {
                // updatingText is set while the expression dialog writes the text box. The edited
                // literal, with its new scope, is then kept instead of being rebuilt from plain
                // text here.
                if (updatingText)
                {
                    return;
                }
                // The scope of the existing literal is carried over so that typing does not drop
                // it. It is null when the value is not a literal.
                lFX.aFp scope = Value.gTjt()?.Scope;
                textValue = UJo.BJY.OTLM(new StringLiteral(Scope.Vmsi(), valueTextbox.Text, scope, Scope, TargetRepeater));
                Value = textValue;
            }

            private void OnExpressionClick(object sender, EventArgs e)
            {
                h49.O4E dialog = new h49.O4E();
                dialog.Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(85064));
                dialog.DialogSize = new global::Quaratia.SizeD(700d, 350d);
                dialog.MinSize = new global::Quaratia.SizeD(700d, 300d);
                dialog.ShXH(this);
                yFn.SFf diagram = (yFn.SFf)Diagram;
                StringLiteral literal = Value.gTjt() ?? new StringLiteral(diagram, "", null, Scope, TargetRepeater);
                w8h.B8c editor = new w8h.B8c(dialog, Client, diagram.Diagram, literal.Scope, literal.LiteralTextValue, ThisObject, DiagramObject);
                editor.KtnH((VJc.ProjectDocument)diagram.uCEn());
                editor.Ptn8(true);
                dialog.OwnsContent = false;
                if (dialog.ShowDialog() == AxDialogResult.OK)
                {
                    StringLiteral edited = new StringLiteral(literal.Vmsi(), editor.TtnV(), editor.wtn5(), Scope, TargetRepeater);
                    updatingText = true;
                    valueTextbox.Text = edited.LiteralTextValue;
                    updatingText = false;
                    textValue = UJo.BJY.OTLM(edited);
                    Value = textValue;
                }
                // The editor is released whether or not the dialog was confirmed.
                editor.Whpf();
            }

            private void CreateImageEditor()
            {
                dOs.q0z imageBox = new dOs.q0z(false);
                imagePicker = imageBox.Qsmn;
                imagePicker.Text = "";
                imagePicker.YsmB(new global::Quaratia.SizeD(28d, 28d));
                imagePicker.Csmq(new global::Quaratia.SizeD(28d, 28d));
                imageEditor = PropertyPanels.PropertiesEditor.CreateAlignmentLayout(imageBox);
                if (Value.Type == DataType.Image)
                {
                    imagePicker.csmg(Value.aTjw());
                    imageValue = Value;
                }
                else
                {
                    imageValue = UJo.BJY.KTLh(BmV.ImageAsset.Empty, "");
                }
                imagePicker.lsmI(new EventHandler(OnImageChanged));
                imageBox.OsmU.osDP(new EventHandler<C20.a2t>(OnImageBrowseClick));
            }

            private void OnImageBrowseClick(object sender, C20.a2t e)
            {
                string path = hKg.eKU.JyKQ(true);
                // A null path means the file dialog was cancelled. A missing image means the file
                // could not be read as one; in both cases the value is left unchanged.
                if (path == null)
                {
                    return;
                }
                BmV.ImageAsset? image = hKg.eKU.eyKR(path, true, false, 0, true);
                if (!image.HasValue)
                {
                    return;
                }
                string fileName = Path.GetFileName(path);
                imagePicker.csmg(image.Value);
                imageValue = UJo.BJY.KTLh(imagePicker.tsmi(), fileName);
                Value = imageValue;
            }

            private void OnImageChanged(object sender, EventArgs e)
            {
                if (imagePicker.tsmi() == BmV.ImageAsset.Empty)
                {
                    return;
                }
                imagePicker.csmg(BmV.ImageAsset.Empty);
                imageValue = UJo.BJY.KTLh(BmV.ImageAsset.Empty, "");
                Value = imageValue;
            }

            private void CreatePageEditor()
            {
                pageChooser = new Fy2.cy9(Client, false);
                pageChooser.oM8R(new EventHandler(OnPageSelected));
                vzf.wzO selectedPage;
                // Only a page-typed value is looked up as a page id. For any other type, the
                // chooser starts with no page.
                if (Value.Type != DataType.Page)
                {
                    selectedPage = null;
                }
                else
                {
                    selectedPage = Client.rCA5().Wm04(Value.cTAz());
                }
                Page = selectedPage;
            }

            private void OnPageSelected(object sender, EventArgs e)
            {
                Guid pageId = pageChooser.fM8J();
                // Choosing the page already set changes nothing and raises no event.
                if (Page != null && Page.PackageId == pageId)
                {
                    return;
                }
                Page = Client.rCA5().Wm04(pageId);
                Value = UJo.BJY.uTLt(pageId);
            }

            private vzf.wzO Page
            {
                get { return page; }
                set
                {
                    // The handler moves from the old page to the new one. This way a row listens
                    // to at most one page, and clearing Page, as Dispose does, detaches it.
                    if (page != null)
                    {
                        page.Jmhz(new EventHandler(OnPageChanged));
                    }
                    page = value;
                    if (page != null)
                    {
                        page.AmhL(new EventHandler(OnPageChanged));
                    }
                    string pageName = page?.rmhH() ?? "";
                    if (!global::MelsaVan.StringExtensions.IsNotEmpty(pageName))
                    {
                        return;
                    }
                    if (pageChooser != null)
                    {
                        pageChooser.BM8i.Text = pageName;
                    }
                }
            }

            private void OnPageChanged(object sender, EventArgs e)
            {
                // When the watched page changes, it is looked up again by the id stored in the
                // value, so that the shown name is refreshed.
                if (Page != null)
                {
                    Page = Client.rCA5().Wm04(Value.cTAz());
                }
            }
        }
    }
}
