/*
 * Implements copy, paste and the context menus for a grid of cells. Copying packs the selected
 * rectangle into a jagged cell array stored under a format key, and pasting reads the same key
 * back. Pasting builds a paste edit whose group first inserts any new columns and rows and then
 * writes each cell. Handlers on those edits move the current selection so that it follows the
 * affected range. Right clicks on cells and headers choose a popup from the same position checks
 * that also decide whether a menu is allowed.
 */
namespace KLs
{
    public partial class Ojz : G0o.j0F<E0c.G0B> {
        /// <summary>
        /// Passes at once when YsTi() is not -1; otherwise the name is checked against an empty
        /// list of taken names, and the message and any change made through ref stay local.
        /// </summary>
        private bool Thbz(string columnName) {
            if (YsTi() != -1)
                return true;
            string message;
            return UJo.BJY.ColumnName(ref columnName, System.Array.Empty<string>(), out message);
        }

        /// <summary>
        /// Cells outside the selection mask still get a slot, so the pasted block keeps its
        /// rectangular shape and relative offsets.
        /// </summary>
        public void ahDw() {
            var data = new I2Z.b24(false);
            int rowStart, columnStart, rowCount, columnCount;
            // The mask is indexed relative to rowStart and columnStart, so mask cell [i, j] maps
            // to grid cell (i + rowStart, j + columnStart).
            bool[,] selected = wsMn(out rowStart, out columnStart, out rowCount, out columnCount);
            var cells = new NJk.BJN[rowCount][];
            for (int i = 0; i < rowCount; i++)
            {
                cells[i] = new NJk.BJN[columnCount];
                for (int j = 0; j < columnCount; j++)
                {
                    if (selected[i, j])
                    {
                        NJk.BJN cell = qhoT().eTLs(i + rowStart, j + columnStart);
                        if (cell.Type == Quaratia.DocumentModel.DataType.Image)
                        {
                            // 画像である場合、Cellの値を更新
                            cell = UJo.BJY.KTLh(cell.aTjw(), cell.PTAL());
                        }
                        cells[i][j] = cell;
                    }
                    else
                    {
                        // 空で埋める
                        cells[i][j] = UJo.BJY.uTL2;
                    }
                }
            }
            // The same format key is read back in ohDh, which expects exactly this NJk.BJN[][]
            // shape.
            data.gvR4(wxDc.FxDB.bJku(116922), cells);
            AppRuntime.AppHost.Services.qCt5().mCnH(data);
        }

        /// <summary>
        /// Delegates to ahDw, so both entry points produce identical data.
        /// </summary>
        public void JhDt() => ahDw();

        /// <summary>
        /// Pastes the stored block with its top-left corner at column csTk() and row YsTi(), unless
        /// msyD() allows a row of -1.
        /// </summary>
        public void ohDh() {
            if (rsTK() == null)
                return;
            // The as-cast returns null when the stored data is missing or has another type, and
            // that case is handled the same as an empty block.
            var rows = AppRuntime.AppHost.Services.qCt5().fC6y().BvRB(wxDc.FxDB.bJku(116922)) as NJk.BJN[][];
            if (rows == null || rows.Length == 0)
                return;
            int columnStart = csTk();
            int rowStart = YsTi();
            bool isMultiRowTable = msyD();
            if (!isMultiRowTable && rowStart == -1)
                return;

            for (int i = 0; i < rows.Length; i++)
            {
                NJk.BJN[] row = rows[i];
                for (int j = 0; j < row.Length; j++)
                {
                    // When Dh72 gives no value, the target cell's current content is written back,
                    // so that cell is left as it is.
                    System.Nullable<NJk.BJN> resolved = Dh72(row[j], i + rowStart, j + columnStart);
                    row[j] = resolved.HasValue ? resolved.Value : qhoT().eTLs(i + rowStart, j + columnStart);
                }
            }

            // Its events are hooked only after Rh71 has been called with it, and the group is
            // filled only if it has not failed.
            var handler = new RepeaterEdits.Rows.PasteDataEdit(qhoT(), rows, columnStart, rowStart, isMultiRowTable);
            Rh71(handler);
            // The same selection handler is attached to both events, so either one reselects the
            // pasted rectangle.
            handler.DvwS(new System.EventHandler(DhDT));
            handler.DvwY(new System.EventHandler(DhDT));

            // 中断
            if (handler.HasFailed)
                return;

            var items = new RepeaterEdits.Repeaters.RepeaterEditGroup();
            // Both counts are read before any insert runs, so new indices continue from the
            // current ends; the column example below works the same way for rows.
            int columnCount = qhoT().dTj8();
            int rowCount = qhoT().lTjr();

            for (int n = 0; n < handler.AddedColumnCount; n++)
            {
                // For example, with 4 columns and AddedColumnCount of 2, the new columns get
                // indices 4 and 5.
                var column = new RepeaterEdits.Indexes.InsertColumnEdit(qhoT(), columnCount + n, false);
                column.DvwS(new System.EventHandler(ihDm));
                column.DvwY(new System.EventHandler(GhDs));
                items.Add((global::MelsaVanLib.Edits.CommandEditBase)column);
            }

            for (int p = 0; p < handler.AddedRowCount; p++)
            {
                // With 10 rows and AddedRowCount of 3, rows 10, 11 and 12 are inserted.
                var rowHeader = new RepeaterEdits.Rows.InsertRowEdit(qhoT(), rowCount + p, -1, false);
                rowHeader.DvwS(new System.EventHandler(ihDv));
                rowHeader.DvwY(new System.EventHandler(lhD0));
                items.Add((global::MelsaVanLib.Edits.CommandEditBase)rowHeader);
            }

            // Column-level edits use row -1, and IsEditingProps is set only for columns that
            // already existed and whose PTAQ() is true.
            foreach (int columnIndex in handler.ColumnsIndicesToAdd.Keys)
            {
                if (columnIndex < columnCount && qhoT().fTj9(columnIndex).PTAQ())
                    items.IsEditingProps = true;
                items.Add((global::MelsaVanLib.Edits.CommandEditBase)new dhZ.xh4(qhoT(), -1, columnIndex, handler.ColumnsIndicesToAdd[columnIndex], Jhbj(columnIndex), jhbL(columnIndex), false));
            }

            // セルを読み込む
            for (int v = 0; v < rows.Length; v++)
            {
                NJk.BJN[] row = rows[v];
                for (int x = 0; x < row.Length; x++)
                {
                    // Cell edits are added after all inserts in the group, so added rows and
                    // columns exist before any value is written to them.
                    items.Add((global::MelsaVanLib.Edits.CommandEditBase)new dhZ.xh4(qhoT(), handler.RowIndex + v, handler.ColumnIndex + x, row[x], Jhbj(x), jhbL(x), false));
                }
            }

            // The group is attached before dhb1 receives the handler.
            handler.EditGroup = items;
            dhb1(handler);
        }

        private void whDM(object sender, System.EventArgs e)
        {
            var item = sender as VhG.ph8;
            lh7K(item);
        }

        /// <summary>
        /// Unlike whDM, lh7K is skipped when uCYv() returns true.
        /// </summary>
        private void mhDy(object sender, System.EventArgs e)
        {
            var item = sender as VhG.ph8;
            if (!item.uCYv())
                lh7K(item);
        }

        /// <summary>
        /// Selects from the paste's first cell to its last cell inside one lsM9() scope.
        /// </summary>
        private void DhDT(object sender, System.EventArgs e)
        {
            var handler = sender as RepeaterEdits.Rows.PasteDataEdit;
            using (lsM9())
            {
                JsTQ(msMf(handler.RowIndex, handler.ColumnIndex));
                isTo(msMf(handler.LastRowIndex, handler.LastColumnIndex));
            }
        }

        /// <summary>
        /// Clears the current cell, then passes the inserted row index to SsMW.
        /// </summary>
        private void lhD0(object sender, System.EventArgs e)
        {
            JsTQ(null);
            var rowHeader = sender as RepeaterEdits.Rows.InsertRowEdit;
            SsMW(rowHeader.Row);
        }

        /// <summary>
        /// Attached to the other event of the same row insert as lhD0; it clears the current cell
        /// and calls Bh7G with the edit itself.
        /// </summary>
        private void ihDv(object sender, System.EventArgs e)
        {
            JsTQ(null);
            var rowHeader = sender as RepeaterEdits.Rows.InsertRowEdit;
            Bh7G(rowHeader, false, true);
        }

        /// <summary>
        /// Column counterpart of lhD0; it clears the current cell and passes the column index to
        /// Fh7o.
        /// </summary>
        private void GhDs(object sender, System.EventArgs e)
        {
            JsTQ(null);
            RepeaterEdits.Indexes.InsertColumnEdit column = sender as RepeaterEdits.Indexes.InsertColumnEdit;
            Fh7o(column.Column);
        }

        private void ihDm(object sender, System.EventArgs e)
        {
            JsTQ(null);
            RepeaterEdits.Indexes.InsertColumnEdit column = sender as RepeaterEdits.Indexes.InsertColumnEdit;
            th77(column.Column);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private GnV.JnP Whor() => this.Hh87;

        /// <summary>
        /// Setting the current cell also forwards its two-part position from DsMd to HhDO, so the
        /// stored cell and that position stay in step.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private void vhop(GnV.JnP value) {
            this.Hh87 = value;
            ValueTypes.ValuePair<int, int> position = this.DsMd(this.Whor());
            this.HhDO(position.First, position.Second);
        }

        /// <summary>
        /// Does nothing without the header menu oh8d or when msMf finds no cell at the header's
        /// index in column 0; otherwise it makes that cell current before showing the popup.
        /// </summary>
        private void phDW(global::Geometry.Vector2D location, Ojz.nDD header) {
            if (this.oh8d == null)
                return;
            GnV.JnP cell = this.msMf(header.Sy5Y(), 0);
            if (cell == null)
                return;
            this.vhop(cell);
            this.jh75(header);
            header.ShowPopupAt(location, this.oh8d);
        }

        /// <summary>
        /// Cells for which ehDu finds no position get no menu at all, and the current cell is left
        /// unchanged.
        /// </summary>
        public override void ShowContextMenu(global::Geometry.Vector2D location, GnV.JnP cell) {
            System.Nullable<ValueTypes.ValuePair<int, int>> nullable = this.ehDu(cell);
            if (!nullable.HasValue)
                return;
            ValueTypes.ValuePair<int, int> position = nullable.Value;
            this.vhop(cell);
            bool isTable = this.Whor() is E0c.G0B;
            // The selection is replaced only when XsM6 is false for the clicked position, so a
            // right click inside it keeps a multi-cell selection.
            if (!this.XsM6(position.First, position.Second))
            {
                // A using statement accepts null, so non-table cells get no lsM9() scope.
                using (isTable ? this.lsM9() : null)
                {
                    this.JsTQ(cell);
                    if (isTable)
                        this.NsM8(new ValueTypes.ValuePair<int, int>(this.qsTJ(), this.csTk()));
                }
            }
            // Table cells use the Ah88 menu and all others use sh8o.
            cell.ShowPopupAt(location, isTable ? this.Ah88 : this.sh8o);
        }

        private void ahDB(object sender, QvZ.Sv4 e) {
            if (e.HvP5() != Quaratia.Platform.AxMouseButtons.Right) return;
            // Right clicks are marked with evkM(true) before the menu opens; any other button
            // returns without touching the event.
            e.evkM(true);
            var cell = (GnV.JnP)sender;
            this.ShowContextMenu(e.Location, cell);
        }

        /// <summary>
        /// Passes true to BvgC exactly when ehDu rejects the cell, which is the same test
        /// ShowContextMenu applies.
        /// </summary>
        private void ohDJ(object sender, C20.a2t e) {
            System.Nullable<ValueTypes.ValuePair<int, int>> nullable = this.ehDu((GnV.JnP)sender);
            e.BvgC(!nullable.HasValue);
        }

        /// <summary>
        /// Table cells qualify only when msyD() is true and Ah88 exists; any cell then fails when
        /// NsMl is true for the second part of its position.
        /// </summary>
        private System.Nullable<ValueTypes.ValuePair<int, int>> ehDu(GnV.JnP cell) {
            if (cell is E0c.G0B) {
                if (!this.msyD() || this.Ah88 == null)
                    return null;
            }
            ValueTypes.ValuePair<int, int> position = this.DsMd(cell);
            return this.NsMl(position.Second) ? default(System.Nullable<ValueTypes.ValuePair<int, int>>) : new System.Nullable<ValueTypes.ValuePair<int, int>>(position);
        }

        /// <summary>
        /// ContextMenuで表示する項目
        /// </summary>
        private void khDq() {
            // Builds eleven menu entries in the same pattern: a command with no shortcuts, a click
            // handler on this class, and a label taken from wxDc.FxDB by id, each stored in its
            // own field.
            var cwKB = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB.uW9Q(new System.EventHandler(this.ghDx));
            this.ch8n = new jxTc.fxTB(wxDc.FxDB.bJku(116936), cwKB, null, null, null, null);
            var cwKB2 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB2.uW9Q(new System.EventHandler(this.KhDR));
            this.Nh8U = new jxTc.fxTB(wxDc.FxDB.bJku(116960), cwKB2, null, null, null, null);
            var cwKB3 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB3.uW9Q(new System.EventHandler(this.rhDa));
            this.rh8Y = new jxTc.fxTB(wxDc.FxDB.bJku(116980), cwKB3, null, null, null, null);
            var cwKB4 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB4.uW9Q(new System.EventHandler(this.thDi));
            this.Eh86 = new jxTc.fxTB(wxDc.FxDB.bJku(117002), cwKB4, null, null, null, null);
            var cwKB5 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB5.uW9Q(new System.EventHandler(this.MhDg));
            this.Wh8r = new jxTc.fxTB(wxDc.FxDB.bJku(117024), cwKB5, null, null, null, null);
            var cwKB6 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB6.uW9Q(new System.EventHandler(this.HhDP));
            this.wh8p = new jxTc.fxTB(wxDc.FxDB.bJku(117038), cwKB6, null, null, null, null);
            var cwKB7 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB7.uW9Q(new System.EventHandler(this.qhDk));
            this.Oh8X = new jxTc.fxTB(wxDc.FxDB.bJku(117056), cwKB7, null, null, null, null);
            var cwKB8 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB8.uW9Q(new System.EventHandler(this.DhD3));
            this.lh8A = new jxTc.fxTB(wxDc.FxDB.bJku(117084), cwKB8, null, null, null, null);
            var cwKB9 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB9.uW9Q(new System.EventHandler(this.AhD1));
            this.Bh8j = new jxTc.fxTB(wxDc.FxDB.bJku(117112), cwKB9, null, null, null, null);
            var cwKB10 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB10.uW9Q(new System.EventHandler(this.ChDK));
            this.Kh8L = new jxTc.fxTB(wxDc.FxDB.bJku(117136), cwKB10, null, null, null, null);
            var cwKB11 = new uxTo.NxTY(null, null, System.Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>());
            cwKB11.uW9Q(new System.EventHandler(this.GhDQ));
            this.Xh8z = new jxTc.fxTB(wxDc.FxDB.bJku(117162), cwKB11, null, null, null, null);
        }
    }
}
