/*
 * Edits a list of named rows, each holding one value, as a panel of row editors kept in step with
 * two stores: the table fetched from the context (Wgce) and the context itself. Rows are matched
 * between the panel, the table and the context by the text in column 0, and values live in column
 * 1. tLKO loads the table, the list of removed row ids and the panel, in that order. Removing a
 * row deletes it from the context and the table and moves its id into removedRowIds, which the
 * add-row dropdown offers back. Each RowEditor switches between text, image and page values, keeps
 * the last value of each kind, and raises ValueChanged whenever Value is assigned.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Bcc7
{
    public class UpdateItemsInDataSetActionEditor : Ncc3.iccb<egGP.dgG6, Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction,
        Quaratia.DocumentModel.Interaction.UpdateItemsInDataSetInfo>
    {
        /// <summary>
        /// Ids of removed rows, refreshed from the context on load and after each removal; a
        /// dropdown index is used directly as an index into this list, so its order must match the
        /// items given to addRowList.
        /// </summary>
        List<Guid> removedRowIds;
        /// <summary>
        /// Local copy of the row table; column 0 holds each row's name and column 1 its value.
        /// </summary>
        RIkh.WIkm table;
        hOM0.wOMe rowsPanel;
        nUd5.yUdP addRowLink;
        COxV.cOxc addRowList;

        public UpdateItemsInDataSetActionEditor(qsM.MsA project, RIkh.WIkm data) : base(project, data)
        {
        }

        protected override string sLaB()
        {
            return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189412));
        }

        protected override bool YLaY()
        {
            return false;
        }

        protected override bool CLa3()
        {
            return true;
        }

        /// <summary>
        /// Builds the layout: a headed section with rowsPanel, then the add-row link and the
        /// add-row dropdown side by side. Only one of the two is shown at a time, and the dropdown
        /// starts hidden.
        /// </summary>
        protected override void zLaG()
        {
            base.zLaG();

            rowsPanel = new hOM0.wOMe(true, 7, true, null);
            hOM0.wOMe section = FNaU.aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189464)), rowsPanel, true);

            addRowLink = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true);
            addRowLink.AttributedString = new c17M.P17A(new M1kH.V1k9[]
            {
                new M1kH.V1k9(new Y1ko.g1kh[]
                {
                    new Y1ko.g1kh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), null)
                    {
                        Typeface = B12G.C123.v128().iUY9().iAoC().HAQ1(),
                        Color = gUig.yUir.zUBD().PrimaryUiAccentColor
                    }
                }, Quaratia.Platform.AxStringAlignment.Near, 0, default(DAAo.LAAh))
            });

            addRowLink.GOLJ(new EventHandler<b14t.c14w>(AddRowLink_Clicked));

            addRowList = new COxV.cOxc();
            addRowList.BOgM(true);
            addRowList.ROgD(true);
            addRowList.AutoSizeDropDownWidth = true;
            addRowList.gOgH(false);
            addRowList.mOg6(50);
            addRowList.nOxT(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(189492)));
            addRowList.Visible = false;

            addRowList.nON7(new EventHandler<B148.r144>(AddRowList_ItemSelected));
            addRowList.KONz(new EventHandler(AddRowList_Closed));

            section.WOFX(new XOFN.YOFg[] { addRowLink, addRowList });
            Content.vOFS(section, true);
        }

        /// <summary>
        /// Restores a removed row: takes the id at the selected index, hands it to the context,
        /// reloads the table and inserts a new editor at the row's table index, so the panel order
        /// keeps matching the table order.
        /// </summary>
        void AddRowList_ItemSelected(object sender, B148.r144 e)
        {
            // Called before the selected text and index are read; both are checked, and an empty
            // name or negative index ends the handler with no change.
            addRowList.XOrs();

            string rowName = addRowList.gOra();
            if (EVXj.StringExtensions.IsNullOrEmpty(rowName))
                return;

            int selectedIndex = addRowList.cOrm();
            if (selectedIndex < 0)
                return;

            Guid rowId = removedRowIds[selectedIndex];
            // The id is dropped from the local list here because, unlike removal, this path does
            // not reload removedRowIds from the context.
            removedRowIds.RemoveAt(selectedIndex);
            Wgce().pgG2(rowId);

            // The table is reloaded after pgG2 so the restored row can be found by name in the
            // next steps.
            table = Wgce().NgGJ();
            UpdateAddRowList();

            // For example, if the restored row lands third in the reloaded table, rowIndex is 2
            // and its editor is inserted at panel position 2.
            int rowIndex = FindRowIndex(rowName);
            RepeaterValues.CellValue value = table.II7T(rowIndex, 1);
            RowEditor row = CreateRowEditor(value, rowName);
            rowsPanel.jOFu(rowIndex, row, true);

            addRowList.lOxR();
        }

        /// <summary>
        /// Returns the index of the first row whose column 0 text equals rowName, or -1 if none
        /// does; with duplicate names, the lower index is returned.
        /// </summary>
        private int FindRowIndex(string rowName)
        {
            for (int z = 0; z < table.pI7c(); z++)
            {
                if (rowName == table.II7T(z, 0).GetText())
                    return z;
            }

            return -1;
        }

        /// <summary>
        /// Clears the panel and adds one editor per table row in table order, so panel position i
        /// matches table row i.
        /// </summary>
        private void PopulateRows()
        {
            rowsPanel.jLpp();

            for (int z = 0; z < table.pI7c(); z++)
            {
                RepeaterValues.CellValue value = table.II7T(z, 1);
                string rowName = table.II7T(z, 0).GetText();

                rowsPanel.vOFS(CreateRowEditor(value, rowName), true);
            }
        }

        /// <summary>
        /// Every row editor is created here, so all of them report value changes and remove clicks
        /// back to this editor.
        /// </summary>
        RowEditor CreateRowEditor(RepeaterValues.CellValue value, string rowName)
        {
            var row = new RowEditor(this, value, rowName);
            row.ValueChanged += new EventHandler(RowEditor_ValueChanged);
            row.RemoveClicked += new EventHandler(RowEditor_RemoveClicked);
            return row;
        }

        /// <summary>
        /// The row index is looked up by name before anything is deleted, since the name can no
        /// longer be found once the table row is gone. The index is then used to delete from the
        /// context and from the local table in turn.
        /// </summary>
        void RowEditor_RemoveClicked(object sender, EventArgs e)
        {
            RowEditor row = (RowEditor)sender;

            int rowIndex = FindRowIndex(row.RowName);
            Wgce().DeleteColumn(rowIndex);
            table.DeleteRow(rowIndex, true);
            UpdateAddRowList();

            // Reloaded from the context instead of adding the id locally, so the list stays in
            // step with the dropdown just refreshed by UpdateAddRowList.
            removedRowIds = Wgce().WgG8();

            // The editor is taken out of the panel and disposed, which also detaches it from any
            // page it was watching.
            rowsPanel.ALWB(row);
            row.Dispose();
        }

        /// <summary>
        /// Writes the editor's new value into column 1 of its row, both in the context and in the
        /// local table, so the two stores agree.
        /// </summary>
        void RowEditor_ValueChanged(object sender, EventArgs e)
        {
            RowEditor row = (RowEditor)sender;

            int rowIndex = FindRowIndex(row.RowName);
            Wgce().FgGp(rowIndex, 1, row.Value);
            table.pI7b(rowIndex, 1, row.Value, true, true);
        }

        /// <summary>
        /// Closing the dropdown, with or without a choice, swaps the link back in.
        /// </summary>
        void AddRowList_Closed(object sender, EventArgs e)
        {
            addRowLink.Visible = true;
            addRowList.Visible = false;
        }

        /// <summary>
        /// The swap to the dropdown happens only when the link's CO95 check passes.
        /// </summary>
        void AddRowLink_Clicked(object sender, b14t.c14w e)
        {
            if (addRowLink.CO95())
            {
                addRowLink.Visible = false;
                addRowList.Visible = true;
                addRowList.TryOpenDropDown();
            }
        }

        /// <summary>
        /// With a context, the table must be loaded before PopulateRows reads it, and removedRowIds
        /// must match the list built by UpdateAddRowList. With no context, an existing table is
        /// rebuilt empty for the same document.
        /// </summary>
        protected override void tLKO()
        {
            base.tLKO();

            if (Wgce() != null)
            {
                table = Wgce().NgGJ();
                UpdateAddRowList();
                removedRowIds = Wgce().WgG8();
                PopulateRows();
            }
            else if (table != null)
            {
                InitializeTable(table.FORD(), true);
            }
        }

        /// <summary>
        /// Fills the dropdown with the context's fgG4 items, then passes the result of jV7v over
        /// those items to the link's nO94, so the link follows the refreshed list.
        /// </summary>
        private void UpdateAddRowList()
        {
            addRowList.PONF(Wgce().fgG4());
            addRowLink.nO94(eVaz.mVap.jV7v<string>(addRowList.JONL()));
        }

        /// <summary>
        /// Creates and names the two columns only when there is no table yet or reset is true;
        /// otherwise the existing table is kept. Column 1's name uses the same resource string as
        /// the first entry of a row editor's type list.
        /// </summary>
        public void InitializeTable(cOam.GOad document, bool reset = false)
        {
            if (table == null || reset)
            {
                table = new RIkh.WIkm(document);
                table.jIk4();

                table.AIkC(0).Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117324));
                table.AIkC(1).Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89310));
            }
        }

        /// <summary>
        /// One row's editor: a header with the row name and a remove button, above a value area
        /// holding a type list and the editor for the chosen kind of value. The type list index
        /// maps 0 to text or literal, 1 to image and 2 to page.
        /// </summary>
        private class RowEditor : WUWq.GridDefinition
        {
            readonly WUWq.GridDefinition valueArea;
            WUWq.GridDefinition literalEditor;
            KUQl.PUQK literalTextBox;
            EOVT.MOVH literalEditButton;
            hOM0.wOMe imageEditor;
            BUaS.PUaZ imagePicker;
            readonly UpdateItemsInDataSetActionEditor owner;
            /// <summary>
            /// literalValue, imageValue and the page selection each keep the last value of their
            /// kind, so switching the type back restores it instead of starting empty.
            /// </summary>
            RepeaterValues.CellValue literalValue;
            RepeaterValues.CellValue imageValue;
            RepeaterValues.CellValue currentValue;
            uOlo.mOlh selectedPage;
            /// <summary>
            /// Handlers are held through SimpleWeakEvent and raised in Value's setter and
            /// RemoveButton_Clicked.
            /// </summary>
            readonly pIyO.SimpleWeakEvent valueChangedHandlers;
            readonly pIyO.SimpleWeakEvent removeClickedHandlers;
            /// <summary>
            /// The owner finds this row's table index by this name, so it has to match the text in
            /// column 0 of the table.
            /// </summary>
            public readonly string RowName;
            /// <summary>
            /// Index of the type now shown, compared against the type list so re-selecting the same
            /// entry does nothing.
            /// </summary>
            int selectedType;
            /// <summary>
            /// Set while the literal dialog writes into the text box, so LiteralTextBox_TextChanged
            /// skips that write.
            /// </summary>
            bool isUpdatingText;
            ENJm.tNJd pageLinkEditor;

            oOIL.zOIq PageLinkControl
            {
                get { return pageLinkEditor == null ? null : pageLinkEditor.ENJz; }
            }

            RIkh.WIkm RepeaterTable
            {
                get { return Context.agT6(); }
            }

            RIkh.WIkm TargetRepeaterTable
            {
                get { return Context.Vgc7(); }
            }

            eI6b.FI6j ThisObject
            {
                get { return Context.Ggca().ThisObject; }
            }

            YAA2.NAAJ DiagramObject
            {
                get { return Context.DiagramObject; }
            }

            cOam.GOad Document
            {
                get { return owner.table.PFrl(); }
            }

            qsM.MsA Project
            {
                get { return owner.Wcch; }
            }

            egGP.dgG6 Context
            {
                get { return owner.Wgce(); }
            }

            /// <summary>
            /// Falls back to the owner's local table when the context gives no repeater table.
            /// </summary>
            RIkh.WIkm ScopeTable
            {
                get { return RepeaterTable ?? owner.table; }
            }

            public RepeaterValues.CellValue Value
            {
                get { return currentValue; }
                // Each assignment raises ValueChanged, even when the value is the same; the owner
                // then writes it into the context and the table.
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

            public event EventHandler RemoveClicked
            {
                add { removeClickedHandlers.Add(value, true); }
                remove { removeClickedHandlers.Remove(value); }
            }

            /// <summary>
            /// currentValue is set directly instead of through Value, so building the editor raises
            /// no ValueChanged.
            /// </summary>
            public RowEditor(UpdateItemsInDataSetActionEditor owner, RepeaterValues.CellValue value, string rowName)
            {
                valueChangedHandlers = new pIyO.SimpleWeakEvent();
                removeClickedHandlers = new pIyO.SimpleWeakEvent();
                this.owner = owner;
                currentValue = value;

                bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
                iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
                EUW5(4);
                PUWJ(18);

                WUWq.GridDefinition header = new WUWq.GridDefinition(new iU02.GridSize[] { iU02.GridSize.VUWy }, new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });
                RowName = rowName;

                var label = new nUd5.yUdP(rowName, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                    Quaratia.Platform.ControlSize.Regular, true);

                oOIL.zOIq removeButton = new POVA.mOVO();
                global::Geometry.Size2D removeButtonSize = new global::Geometry.Size2D(7, 7);
                removeButton.BO9L(removeButtonSize);
                removeButton.Size = removeButtonSize;

                var removeButtonHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
                removeButtonHost.Content = removeButton;
                removeButtonHost.KO99(new BAW8.BoundingBox(0, 0, 0, 3));

                header.WOFX(new XOFN.YOFg[] { label, removeButtonHost });

                // The value area has a fixed 60-unit first column for the type list; the second
                // column holds the active editor, which must stay the last child because
                // TypeList_ItemSelected swaps it out by removing the last child.
                valueArea = new WUWq.GridDefinition(new iU02.GridSize[] { iU02.GridSize.VUWy }, new iU02.GridSize[] { iU02.GridSize.Fixed(60, double.MinValue), iU02.GridSize.PUWI });
                valueArea.pUWp(18);

                Quaratia.Components.ComboBox typeList = new Quaratia.Components.ComboBox();
                typeList.AutoSizeDropDownWidth = true;
                typeList.IsEditable = false;
                typeList.OpenOnClick = true;
                typeList.PONF(new string[]
                {
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(89310)),
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84232)),
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566))
                });

                var typeListHost = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
                typeListHost.Content = typeList;
                valueArea.vOFS(typeListHost, true);

                SelectedPage = null;

                // Text and Literal values both open the literal editor at index 0. Each case sets
                // selectedType to the index it selects, so TypeList_ItemSelected sees no change
                // for the starting type.
                switch (value.Type)
                {
                    case Quaratia.DocumentModel.DataType.Text:
                        typeList.MOrh(0);
                        selectedType = 0;
                        CreateLiteralEditor();
                        valueArea.vOFS(literalEditor, true);
                        break;
                    case Quaratia.DocumentModel.DataType.Page:
                        typeList.MOrh(2);
                        selectedType = 2;
                        CreatePageLinkEditor();
                        valueArea.vOFS(PageLinkControl, true);
                        break;
                    case Quaratia.DocumentModel.DataType.Image:
                        typeList.MOrh(1);
                        selectedType = 1;
                        CreateImageEditor();
                        valueArea.vOFS(imageEditor, true);
                        break;
                    case Quaratia.DocumentModel.DataType.Literal:
                        typeList.MOrh(0);
                        selectedType = 0;
                        CreateLiteralEditor();
                        valueArea.vOFS(literalEditor, true);
                        break;
                }

                WOFX(new XOFN.YOFg[] { header, valueArea });

                // Subscribed only after the starting selection is made, so that selection cannot
                // reach TypeList_ItemSelected.
                typeList.nON7(new EventHandler<B148.r144>(TypeList_ItemSelected));
                removeButton.GOLJ(new EventHandler<b14t.c14w>(RemoveButton_Clicked));
            }

            void RemoveButton_Clicked(object sender, b14t.c14w e)
            {
                removeClickedHandlers.Raise(this, EventArgs.Empty);
            }

            /// <summary>
            /// Clearing SelectedPage first detaches SelectedPage_Changed from the page before the
            /// control is disposed.
            /// </summary>
            public override void Dispose()
            {
                SelectedPage = null;
                base.Dispose();
            }

            /// <summary>
            /// Swaps the editor in the value area for the newly chosen type. Each editor is created
            /// only the first time its type is picked, and Value is set to that type's kept value,
            /// which makes the owner store it.
            /// </summary>
            void TypeList_ItemSelected(object sender, B148.r144 e)
            {
                Quaratia.Components.ComboBox typeList = (Quaratia.Components.ComboBox)sender;
                if (selectedType == typeList.cOrm())
                    return;

                selectedType = typeList.cOrm();

                // The removal and the addition happen inside the scope returned by VOFf(true), and
                // the last child removed is the editor of the previous type.
                using (valueArea.VOFf(true))
                {
                    valueArea.ALWB(eVaz.mVap.Last<XOFN.YOFg>(valueArea));

                    switch (selectedType)
                    {
                        case 0:
                            if (literalEditor == null)
                                CreateLiteralEditor();
                            valueArea.vOFS(literalEditor, true);
                            Value = literalValue;
                            break;
                        case 1:
                            if (imageEditor == null)
                                CreateImageEditor();
                            valueArea.vOFS(imageEditor, true);
                            Value = imageValue;
                            break;
                        case 2:
                            if (PageLinkControl == null)
                                CreatePageLinkEditor();
                            valueArea.vOFS(PageLinkControl, true);
                            // With no page selected, the stored value holds Guid.Empty.
                            Value = RIkh.WIkm.BI7M(SelectedPage == null ? Guid.Empty : SelectedPage.PackageId);
                            break;
                    }
                }
            }

            /// <summary>
            /// Fills the text box from the current value: a literal shows its literal text, a text
            /// value shows its text, and any other type starts from an empty literal. The text box
            /// handler is attached only after this first fill.
            /// </summary>
            void CreateLiteralEditor()
            {
                literalEditor = FNaU.aNa1.jNaL("", out literalTextBox, out literalEditButton, double.MaxValue);

                if (Value.Type == Quaratia.DocumentModel.DataType.Literal)
                {
                    Quaratia.DocumentModel.Expressions.StringLiteral literal = Value.GetLiteral();
                    if (literal != null)
                    {
                        // The literal is given this row's repeater scopes before its text is read.
                        literal.RepeaterScope = ScopeTable;
                        literal.TargetRepeaterScope = TargetRepeaterTable;
                        literalTextBox.Text = literal.LiteralTextValue;
                    }
                    else
                        literalTextBox.Text = "";

                    literalValue = Value;
                }
                else if (Value.Type == Quaratia.DocumentModel.DataType.Text)
                {
                    literalValue = Value;
                    literalTextBox.Text = Value.GetText();
                }
                else
                    literalValue = RIkh.WIkm.II7A("");

                literalTextBox.FUv8(new EventHandler(LiteralTextBox_TextChanged));
                literalEditButton.GOLJ(new EventHandler<b14t.c14w>(LiteralEditButton_Clicked));
            }

            /// <summary>
            /// Builds a new literal from the typed text, keeping the scope of the current literal
            /// when there is one and null otherwise.
            /// </summary>
            void LiteralTextBox_TextChanged(object sender, EventArgs e)
            {
                if (isUpdatingText)
                    return;

                Quaratia.DocumentModel.Expressions.StringLiteral literal = Value.GetLiteral();
                lyIT.IyIH scope = literal?.Scope;

                literalValue = RIkh.WIkm.PI7L(new Quaratia.DocumentModel.Expressions.StringLiteral(ScopeTable.FORD(), literalTextBox.Text, scope, ScopeTable, TargetRepeaterTable));
                Value = literalValue;
            }

            /// <summary>
            /// Opens a 700 by 350 dialog, at least 700 by 300, to edit the literal's text with its
            /// scope. Without a literal, an empty one is made for the dialog. The content editor's
            /// pNUt is called whether or not the dialog ends with OK.
            /// </summary>
            void LiteralEditButton_Clicked(object sender, EventArgs e)
            {
                TNOc.DialogControl dialog = new TNOc.DialogControl();
                dialog.Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84148));
                dialog.InitialSize = new global::Geometry.Size2D(700, 350);
                dialog.MinimumSize = new global::Geometry.Size2D(700, 300);
                dialog.qNOh(this);

                oyUQ.gyUo document = (oyUQ.gyUo)(object)Document;
                Quaratia.DocumentModel.Expressions.StringLiteral literal = Value.GetLiteral();
                if (literal == null)
                    literal = new Quaratia.DocumentModel.Expressions.StringLiteral((cOam.GOad)document, "", null, ScopeTable, TargetRepeaterTable);

                orpe.lrpn contentEditor = new orpe.lrpn(dialog, Project, document.Diagram, literal.Scope, literal.LiteralTextValue, ThisObject, DiagramObject);
                contentEditor.drpJ((dIDy.DesignDocument)(object)document.rFrX());
                contentEditor.erp5(true);

                dialog.AllowViewReset = false;
                if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
                {
                    // The new literal takes both its text and its scope from the dialog, so a
                    // scope chosen there is kept.
                    var newLiteral = new Quaratia.DocumentModel.Expressions.StringLiteral(literal.FORD(), contentEditor.drpp(), contentEditor.Irzr(), ScopeTable, TargetRepeaterTable);

                    // Without this guard, setting the text box would start
                    // LiteralTextBox_TextChanged, which would build a second literal holding the
                    // old literal's scope in place of the one from the dialog.
                    isUpdatingText = true;
                    literalTextBox.Text = newLiteral.LiteralTextValue;
                    isUpdatingText = false;

                    literalValue = RIkh.WIkm.PI7L(newLiteral);
                    Value = literalValue;
                }

                contentEditor.pNUt();
            }

            /// <summary>
            /// Builds a 28 by 28 image picker. An image value is shown and kept; any other type
            /// keeps an empty image with an empty name as the image value.
            /// </summary>
            void CreateImageEditor()
            {
                FUkl.dUkK imageSelector = new FUkl.dUkK(false);
                imagePicker = imageSelector.PUk7;
                imagePicker.Text = "";
                imagePicker.uUky(new global::Geometry.Size2D(28, 28));
                imagePicker.MUkO(new global::Geometry.Size2D(28, 28));

                imageEditor = bNgR.TNgC.CNNe(imageSelector);

                if (Value.Type == Quaratia.DocumentModel.DataType.Image)
                {
                    imagePicker.aUk9(Value.GetImage());
                    imageValue = Value;
                }
                else
                    imageValue = RIkh.WIkm.zI7q(SOWk.CacheableImageSource.Empty, "");

                imagePicker.sUkG(new EventHandler(ImagePicker_Cleared));
                imageSelector.xUkD.GOLJ(new EventHandler<b14t.c14w>(ImportImage_Clicked));
            }

            /// <summary>
            /// Ends with no change if the file dialog returns no path or the image fails to load.
            /// The stored name is only the file name, without its folder.
            /// </summary>
            void ImportImage_Clicked(object sender, b14t.c14w e)
            {
                string path = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.ShowImageFileDialog(true);
                if (path == null)
                    return;

                SOWk.CacheableImageSource? image = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.LoadImage(path, true, false, 0, true);
                if (!image.HasValue)
                    return;

                string fileName = System.IO.Path.GetFileName(path);
                imagePicker.aUk9(image.Value);
                // The value is made from the picker's image after aUk9, not from the loaded image
                // directly.
                imageValue = RIkh.WIkm.zI7q(imagePicker.jUks(), fileName);
                Value = imageValue;
            }

            /// <summary>
            /// Returns early when the picker is already empty, so clearing twice raises
            /// ValueChanged only once.
            /// </summary>
            void ImagePicker_Cleared(object sender, EventArgs e)
            {
                if (imagePicker.jUks() == SOWk.CacheableImageSource.Empty)
                    return;

                imagePicker.aUk9(SOWk.CacheableImageSource.Empty);
                imageValue = RIkh.WIkm.zI7q(SOWk.CacheableImageSource.Empty, "");
                Value = imageValue;
            }

            /// <summary>
            /// pageLinkEditor is assigned before SelectedPage, so the setter can put the page name
            /// into the new control. Only a Page value leads to a page lookup; other types start
            /// with no page.
            /// </summary>
            void CreatePageLinkEditor()
            {
                pageLinkEditor = new ENJm.tNJd(Project, false);
                pageLinkEditor.DNJJ(new EventHandler(PageLink_ValueChanged));

                uOlo.mOlh page;
                if (Value.Type != Quaratia.DocumentModel.DataType.Page)
                    page = null;
                else
                    page = Project.hLn7().gODS(Value.GetPageId());

                SelectedPage = page;
            }

            /// <summary>
            /// Ignores notices that name the page already selected. The value is built from the
            /// editor's page id, not from the lookup result.
            /// </summary>
            void PageLink_ValueChanged(object sender, EventArgs e)
            {
                Guid pageId = pageLinkEditor.uNJ6();
                if (SelectedPage != null && SelectedPage.PackageId == pageId)
                    return;

                SelectedPage = Project.hLn7().gODS(pageId);
                Value = RIkh.WIkm.BI7M(pageId);
            }

            /// <summary>
            /// Moves the SelectedPage_Changed subscription from the old page to the new one, then
            /// shows the new page's name. An empty name or null page returns before the text is
            /// touched, so the control keeps its old text.
            /// </summary>
            uOlo.mOlh SelectedPage
            {
                get { return selectedPage; }
                set
                {
                    if (selectedPage != null)
                        selectedPage.HOaL(new EventHandler(SelectedPage_Changed));

                    selectedPage = value;

                    if (selectedPage != null)
                        selectedPage.AOaq(new EventHandler(SelectedPage_Changed));

                    string pageName = selectedPage?.SOlJ() ?? "";
                    if (!EVXj.StringExtensions.IsNotNullOrEmpty(pageName))
                        return;

                    if (pageLinkEditor != null)
                        pageLinkEditor.ENJz.Text = pageName;
                }
            }

            /// <summary>
            /// When the watched page changes, it is looked up again by the id in Value and
            /// reassigned, which renews the subscription and refreshes the shown name.
            /// </summary>
            void SelectedPage_Changed(object sender, EventArgs e)
            {
                if (SelectedPage != null)
                    SelectedPage = Project.hLn7().gODS(Value.GetPageId());
            }
        }
    }
}
