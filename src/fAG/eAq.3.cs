/*
 * Builds the inline toolbars that edit tables and tree nodes, and turns their button clicks into
 * edit objects sent to the diagram editor. Each toolbar builder stores the widget ids it acts on
 * in sj8k, keyed by the control. Each click handler reads those ids back through the key returned
 * by xYQN on the clicked button. It then resolves the ids to TableCell or TreeNodeObject widgets
 * and calls a public static method. That method casts its editor argument to sQP.HQ4, checks the
 * selection, and submits a Table.RowColumnEdit, SubmenuEdit or TreeNodeObjectEdit through SGpA.
 * The ids must be registered before any click arrives, because the handlers index sj8k directly.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using B7o;
using CL3;
using CRj;
using cwp;
using DfF;
using FHt;
using fraD;
using FRF;
using GsO;
using kHp;
using lHZ;
using No7;
using P57;
using q9n;
using Qw3;
using RrbM;
using sWC;
using t7O;
using GridDefinitions;
using yLB;

namespace fAG
{
    public partial class eAq : GridDefinitions.GridDefinition, drbs, co5
    {
        /// <summary>
        /// Builds the table toolbar: six regular-size buttons, in the order row above, row below,
        /// delete row, column left, column right, delete column. Each button's click handler is
        /// attached with eYmH, and all six are added to one AwM with LYU6.
        /// </summary>
        private kwG cj0y(ICollection<string> widgetIds)
        {
            AwM toolbar = new AwM(false, 0.0, true, null);
            // Handlers look up this entry later, so the toolbar must be registered here under the
            // same key that xYQN yields for its buttons.
            sj8k[toolbar] = widgetIds;
            MWO insertRowAboveButton = new MWO();
            insertRowAboveButton.fYdw(ControlSize.Regular);
            insertRowAboveButton.uYkm(false);
            insertRowAboveButton.Image = c77.Sqfk();
            insertRowAboveButton.ToolTip = nf1.i2JE(xraI.qESJ(86858));
            insertRowAboveButton.eYmH(rj0k);
            MWO insertRowBelowButton = new MWO();
            insertRowBelowButton.fYdw(ControlSize.Regular);
            insertRowBelowButton.uYkm(false);
            insertRowBelowButton.Image = c77.nqf6();
            insertRowBelowButton.ToolTip = nf1.i2JE(xraI.qESJ(86894));
            insertRowBelowButton.eYmH(Hj06);
            MWO deleteRowButton = new MWO();
            deleteRowButton.fYdw(ControlSize.Regular);
            deleteRowButton.uYkm(false);
            deleteRowButton.Image = c77.Sqfx();
            deleteRowButton.ToolTip = nf1.i2JE(xraI.qESJ(86930));
            deleteRowButton.eYmH(Gj09);
            MWO insertColumnLeftButton = new MWO();
            insertColumnLeftButton.fYdw(ControlSize.Regular);
            insertColumnLeftButton.uYkm(false);
            insertColumnLeftButton.Image = c77.Yqfm();
            insertColumnLeftButton.ToolTip = nf1.i2JE(xraI.qESJ(86954));
            insertColumnLeftButton.eYmH(Yj0Q);
            MWO insertColumnRightButton = new MWO();
            insertColumnRightButton.fYdw(ControlSize.Regular);
            insertColumnRightButton.uYkm(false);
            insertColumnRightButton.Image = c77.PqfQ();
            insertColumnRightButton.ToolTip = nf1.i2JE(xraI.qESJ(86994));
            insertColumnRightButton.eYmH(oj0h);
            MWO deleteColumnButton = new MWO();
            deleteColumnButton.fYdw(ControlSize.Regular);
            deleteColumnButton.uYkm(false);
            deleteColumnButton.Image = c77.kqfh();
            deleteColumnButton.ToolTip = nf1.i2JE(xraI.qESJ(87036));
            deleteColumnButton.eYmH(hj0f);
            toolbar.LYU6(new kwG[] { insertRowAboveButton, insertRowBelowButton, deleteRowButton, insertColumnLeftButton, insertColumnRightButton, deleteColumnButton });
            return toolbar;
        }

        private IEnumerable<TableCell> oj0J(ICollection<string> widgetIds)
        {
            // Keeps only the widgets whose names are in widgetIds and which are TableCell
            // instances; the insert handlers reduce this to one cell through Mj04, while the
            // delete handlers use the whole sequence.
            return LogicExtensions.OfTypeNames<TableCell>(Widgets, widgetIds);
        }

        private TableCell Mj04(ICollection<string> widgetIds)
        {
            return jHD.Q2eO<TableCell>(oj0J(widgetIds));
        }

        public static void pj0d(object a, object b, int c)
        {
            // Passes every cell of the given row to TGvF with dono true; vj0U does the same for a
            // column but with dono false.
            sQP.HQ4 obj = (sQP.HQ4)a;
            Table table = (Table)b;
            int index = c;
            obj.TGvF(table.GetCellsWithRow(index), ctrlHiddenPropOnly: false, dono: true);
        }

        private void rj0k(object sender, EventArgs e)
        {
            // The widget ids come from the sj8k entry that xYQN on the clicked button names, and
            // Mj04 reduces them to the single cell the insert works from.
            Dj0A(Mj04(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        private void Dj0A(TableCell cell)
        {
            // Inserting above passes the cell's row as both index arguments, so for a cell in row
            // 3 the call is sj0x(..., 3, 3, 1); Jj0s differs only by passing 4 as the first index.
            int row = cell.Row;
            sj0x(DiagramEditor, cell.ContainingTable, row, row, 1);
        }

        private void Hj06(object sender, EventArgs e)
        {
            Jj0s(Mj04(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        private void Jj0s(TableCell cell)
        {
            int row = cell.Row;
            // For a cell in row 3 this becomes RowColumnEdit(table, 4, 3, 1, InsertRow), one row
            // past the InsertRow that Dj0A builds for the same cell.
            sj0x(DiagramEditor, cell.ContainingTable, row + 1, row, 1);
        }

        public static void sj0x(object a, object b, int c, int d, int e = 1)
        {
            sQP.HQ4 obj = (sQP.HQ4)a;
            Table table = (Table)b;
            obj.SGpA(new Table.RowColumnEdit(table, c, d, e, Table.RowColumnEditAction.InsertRow, null), dono: true);
        }

        private void Gj09(object sender, EventArgs e)
        {
            // Deletion uses every selected cell, not only one, so a multi-cell selection can
            // remove several rows in a single edit.
            ij0m(DiagramEditor, oj0J(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        public static void ij0m(object a, IEnumerable<TableCell> b, MenuObject c = null)
        {
            // The sequence is turned into a list once here, so the First call and the Select below
            // both read the same materialized cells.
            b = jHD.c2ed<TableCell>(b);
            Table containingTable = jHD.First<TableCell>(b).ContainingTable;
            // Collects the Row of each selected cell, passed through I2eH, as a list of indices.
            List<int> rowIndices = jHD.c2ed<int>(jHD.I2eH<int>(jHD.Select<TableCell, int>(b, (TableCell cell) => cell.Row)));
            if (jHD.pqo((object)rowIndices))
            {
                return;
            }
            // If the index count equals the table's row count, the method shows a message and
            // submits nothing. For example, with a 3-row table and indices 0, 1 and 2, no edit is
            // made.
            if (rowIndices.Count == containingTable.Rows)
            {
                O78.bq5P(nf1.i2JE(xraI.qESJ(87066)));
                return;
            }
            // Sort followed by Reverse puts the indices in descending order, so a selection in
            // rows 1, 4 and 2 reaches the edit as 4, 2, 1.
            rowIndices.Sort();
            rowIndices.Reverse();
            ((sQP.HQ4)a).SGpA(new Table.RowColumnEdit(containingTable, rowIndices, Table.RowColumnEditAction.DeleteRow, c), dono: true);
        }

        public static void vj0U(object a, object b, int c)
        {
            sQP.HQ4 obj = (sQP.HQ4)a;
            Table table = (Table)b;
            int index = c;
            // dono is false here, while pj0d passes true for the row case.
            obj.TGvF(table.GetCellsWithColumn(index), ctrlHiddenPropOnly: false, dono: false);
        }

        private void Yj0Q(object sender, EventArgs e)
        {
            // Mirrors the row insert path, but works from the cell's Column and ends in Ij0K,
            // which builds an InsertColumn edit.
            Rj0L(Mj04(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        private void Rj0L(TableCell cell)
        {
            int column = cell.Column;
            Ij0K(DiagramEditor, cell.ContainingTable, column, column, 1);
        }

        private void oj0h(object sender, EventArgs e)
        {
            Mj0o(Mj04(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        private void Mj0o(TableCell cell)
        {
            // For a cell in column 2, inserting to the right sends 3 as the first index and 2 as
            // the second; inserting to the left (Rj0L) sends 2 and 2.
            int column = cell.Column;
            Ij0K(DiagramEditor, cell.ContainingTable, column + 1, column, 1);
        }

        public static void Ij0K(object a, object b, int c, int d, int e = 1)
        {
            sQP.HQ4 obj = (sQP.HQ4)a;
            Table table = (Table)b;
            obj.SGpA(new Table.RowColumnEdit(table, c, d, e, Table.RowColumnEditAction.InsertColumn, null), dono: true);
        }

        private void hj0f(object sender, EventArgs e)
        {
            // Deletes the columns of every selected cell in one edit, following the same steps as
            // ij0m.
            sj0T(DiagramEditor, oj0J(sj8k[((sWC.MWO)sender).xYQN()]));
        }

        public static void sj0T(object a, IEnumerable<TableCell> b, MenuObject c = null)
        {
            b = jHD.c2ed<TableCell>(b);
            Table containingTable = jHD.First<TableCell>(b).ContainingTable;
            List<int> columnIndices = jHD.c2ed<int>(jHD.I2eH<int>(jHD.Select<TableCell, int>(b, (TableCell cell) => cell.Column)));
            if (jHD.pqo((object)columnIndices))
            {
                return;
            }
            // Refuses to delete every column, in the same way ij0m refuses to delete every row,
            // and shows the same message string as the row case.
            if (columnIndices.Count == containingTable.Columns)
            {
                O78.bq5P(nf1.i2JE(xraI.qESJ(87066)));
                return;
            }
            // Descending order, so columns 0, 5 and 3 are passed to the edit as 5, 3, 0.
            columnIndices.Sort();
            columnIndices.Reverse();
            ((sQP.HQ4)a).SGpA(new Table.RowColumnEdit(containingTable, columnIndices, Table.RowColumnEditAction.DeleteColumn, c), dono: true);
        }

        /// <summary>
        /// Submits a SubmenuEdit with addSubmenu true for the cell; Tj0P is the same call with
        /// addSubmenu false.
        /// </summary>
        public static void Bj0Z(object a, object b)
        {
            sQP.HQ4 obj = (sQP.HQ4)a;
            TableCell cell = (TableCell)b;
            obj.SGpA(SubmenuEdit.GetEdit(cell, addSubmenu: true), dono: true);
        }

        public static void Tj0P(object a, object b)
        {
            sQP.HQ4 obj = (sQP.HQ4)a;
            TableCell cell = (TableCell)b;
            obj.SGpA(SubmenuEdit.GetEdit(cell, addSubmenu: false), dono: true);
        }

        private kwG vj0W(ICollection<string> widgetIds)
        {
            // The expand/collapse control is registered in sj8k with its widget ids and tagged in
            // gj8A with WidgetSpecificProps.ExpandCollapse.
            Nab expandCollapse = new Nab(this, widgetIds);
            sj8k[expandCollapse] = widgetIds;
            gj8A[expandCollapse] = WidgetSpecificProps.ExpandCollapse;
            return expandCollapse;
        }

        private void tj0w(ICollection<string> widgetIds, VHP<TreeNodeObject, EditBase> createEdit)
        {
            // When GjCa returns false, nothing is built or submitted.
            if (!GjCa())
            {
                return;
            }
            // Applies createEdit to each TreeNodeObject named in widgetIds and wraps all of the
            // resulting edits in one CompositeEdit, which PjNP receives with true.
            PjNP(new CompositeEdit(jHD.O2EL<EditBase>(jHD.Select<TreeNodeObject, EditBase>(LogicExtensions.OfTypeNames<TreeNodeObject>(Widgets, widgetIds), createEdit))), true);
        }

        private kwG Tj0M(ICollection<string> widgetIds)
        {
            laN treeNodeIcon = new laN(this, widgetIds);
            // The maps are keyed by the control that pOZG returns, not by the laN object itself,
            // so lookups for this widget must use that control.
            sj8k[(kwG)treeNodeIcon.pOZG()] = widgetIds;
            gj8A[(kwG)treeNodeIcon.pOZG()] = WidgetSpecificProps.TreeNodeIcon;
            return treeNodeIcon;
        }

        public static void yj0a(object a, IEnumerable<TreeNodeObject> b)
        {
            // Materialized once, because the sequence is enumerated for the dialog and then passed
            // on to HGJC.
            b = jHD.c2ed<TreeNodeObject>(b);
            IEnumerable<TreeNodeObject> treeNodeObjects = b;
            // The node-to-ImageBox delegate is stored in eAq.nb.ecy on first use and reused on
            // later calls.
            VHP<TreeNodeObject, ImageBox> selectIcon = eAq.nb.ecy;
            if (selectIcon == null)
            {
                selectIcon = new VHP<TreeNodeObject, ImageBox>(eAq.nb.ecc.efo);
                eAq.nb.ecy = selectIcon;
            }
            // The dialog starts from each node's ImageBox, resolved through StyleForState for the
            // Normal state.
            Ws7 dialog = new Ws7(LogicExtensions.StyleForState(jHD.Select<TreeNodeObject, ImageBox>(treeNodeObjects, selectIcon), xraI.qESJ(87118), Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal).vnIo());
            dialog.HGJC(b);
            // An icon edit is submitted only when the dialog returns OK and WGJB also reports
            // true; any other result leaves the nodes unchanged.
            if (dialog.J7Nn() == AxDialogResult.OK && dialog.WGJB())
            {
                // The edit targets dialog.hG4r wrapped in i9x and carries the dialog's chosen
                // Image as NewImage.
                TreeNodeObjectEdit iconEdit = new TreeNodeObjectEdit(new q9n.i9x(dialog.hG4r), TreeNodeObjectEditType.Icon);
                iconEdit.NewImage = dialog.Image;
                ((sQP.HQ4)a).SGpA(iconEdit, dono: true);
            }
        }

        /// <summary>
        /// Builds the tree toolbar as a horizontal AwM with eight buttons: insert before, insert
        /// after, insert child, delete, move up, move down, indent and outdent. Its ids are
        /// registered in sj8k like the table toolbar's.
        /// </summary>
        private kwG Mj0H(ICollection<string> widgetIds)
        {
            AwM toolbar = new AwM(true, 0.0, true, null);
            toolbar.Vertical = false;
            toolbar.NYxC(0.0);
            sj8k[toolbar] = widgetIds;
            MWO insertBeforeButton = new MWO();
            insertBeforeButton.fYdw(ControlSize.Regular);
            insertBeforeButton.uYkm(false);
            insertBeforeButton.Image = c77.yqf3();
            insertBeforeButton.ToolTip = nf1.i2JE(xraI.qESJ(87172));
            insertBeforeButton.eYmH(tj0p);
            MWO insertAfterButton = new MWO();
            insertAfterButton.fYdw(ControlSize.Regular);
            insertAfterButton.uYkm(false);
            insertAfterButton.Image = c77.YqfS();
            insertAfterButton.ToolTip = nf1.i2JE(xraI.qESJ(87212));
            insertAfterButton.eYmH(qj0v);
            MWO insertChildButton = new MWO();
            insertChildButton.fYdw(ControlSize.Regular);
            insertChildButton.uYkm(false);
            insertChildButton.Image = c77.BqfR();
            insertChildButton.ToolTip = nf1.i2JE(xraI.qESJ(87250));
            insertChildButton.eYmH(Ij0X);
            MWO deleteButton = new MWO();
            deleteButton.fYdw(ControlSize.Regular);
            deleteButton.uYkm(false);
            deleteButton.Image = c77.mqfy();
            deleteButton.ToolTip = nf1.i2JE(xraI.qESJ(37436));
            deleteButton.eYmH(Dj0B);
            MWO moveUpButton = new MWO();
            moveUpButton.fYdw(ControlSize.Regular);
            moveUpButton.uYkm(false);
            moveUpButton.Image = c77.move_dynamic_panel_state_up;
            moveUpButton.ToolTip = nf1.i2JE(xraI.qESJ(37396));
            moveUpButton.eYmH(dj00);
            MWO moveDownButton = new MWO();
            moveDownButton.fYdw(ControlSize.Regular);
            moveDownButton.uYkm(false);
            moveDownButton.Image = c77.move_dynamic_panel_state_down;
            moveDownButton.ToolTip = nf1.i2JE(xraI.qESJ(37414));
            moveDownButton.eYmH(aj0t);
            MWO indentButton = new MWO();
            indentButton.fYdw(ControlSize.Regular);
            indentButton.uYkm(false);
            indentButton.Image = c77.indent_16;
            indentButton.ToolTip = nf1.i2JE(xraI.qESJ(37320));
            indentButton.eYmH(fjCj);
            MWO outdentButton = new MWO();
            outdentButton.fYdw(ControlSize.Regular);
            outdentButton.uYkm(false);
            outdentButton.Image = c77.outdent_16;
            outdentButton.ToolTip = nf1.i2JE(xraI.qESJ(37336));
            outdentButton.eYmH(VjCO);
            toolbar.LYU6(new kwG[] { insertBeforeButton, insertAfterButton, insertChildButton, deleteButton, moveUpButton, moveDownButton, indentButton, outdentButton });
            return toolbar;
        }

        private IEnumerable<TreeNodeObject> Aj0V(ICollection<string> widgetIds)
        {
            return LogicExtensions.OfTypeNames<TreeNodeObject>(Widgets, widgetIds);
        }

        /// <summary>
        /// Reduces the matching tree nodes through Q2eO to the single node used by the three insert
        /// handlers.
        /// </summary>
        private sR1 ij0D(ICollection<string> widgetIds)
        {
            return jHD.Q2eO<TreeNodeObject>(Aj0V(widgetIds));
        }

        private void tj0p(object sender, EventArgs e)
        {
            sR1 node = ij0D(sj8k[((sWC.MWO)sender).xYQN()]);
            // The three insert handlers differ only in the TreeNodeObjectEditType passed to wjCq:
            // InsertSiblingBefore here, InsertSiblingAfter and InsertChild in the next two.
            wjCq(DiagramEditor, node, TreeNodeObjectEditType.InsertSiblingBefore);
        }

        private void qj0v(object sender, EventArgs e)
        {
            sR1 node = ij0D(sj8k[((sWC.MWO)sender).xYQN()]);
            wjCq(DiagramEditor, node, TreeNodeObjectEditType.InsertSiblingAfter);
        }

        private void Ij0X(object sender, EventArgs e)
        {
            sR1 node = ij0D(sj8k[((sWC.MWO)sender).xYQN()]);
            wjCq(DiagramEditor, node, TreeNodeObjectEditType.InsertChild);
        }

        private void Dj0B(object sender, EventArgs e)
        {
            IEnumerable<TreeNodeObject> treeNodeObjects = Aj0V(sj8k[((sWC.MWO)sender).xYQN()]);
            Bj0b(DiagramEditor, treeNodeObjects);
        }

        public static void Bj0b(object a, IEnumerable<TreeNodeObject> b)
        {
            // Hj0N rejects the call unless F2en accepts the list and its first node has a parent.
            List<TreeNodeObject> list = jHD.c2ed<TreeNodeObject>(b);
            if (!Hj0N(list))
            {
                return;
            }
            // Only the first node's parent is checked. The delete is refused only when that parent
            // is the tree root and the selection count equals its child count. For example,
            // selecting all 4 top-level nodes shows a message, while selecting 3 of them deletes
            // those 3.
            TreeNodeObject parentNode = list[0].ParentNode;
            if (parentNode.IsTreeRoot && list.Count == parentNode.NumberChildren)
            {
                O78.bq5P(nf1.i2JE(xraI.qESJ(87066)));
            }
            else
            {
                ajCY(a, list, TreeNodeObjectEditType.Delete);
            }
        }

        private static bool Hj0N(IList<TreeNodeObject> nodes)
        {
            if (jHD.F2en<TreeNodeObject>(nodes))
            {
                return nodes[0].ParentNode != null;
            }
            return false;
        }

        private void dj00(object sender, EventArgs e)
        {
            IEnumerable<TreeNodeObject> treeNodeObjects = Aj0V(sj8k[((sWC.MWO)sender).xYQN()]);
            Tj0C(DiagramEditor, treeNodeObjects);
        }

        public static void Tj0C(object a, IEnumerable<TreeNodeObject> b)
        {
            List<TreeNodeObject> list = jHD.c2ed<TreeNodeObject>(b);
            // Move up runs only if every selected node has a SiblingBefore, so one node already at
            // the top blocks the whole move.
            if (Xj08(list))
            {
                ajCY(a, list, TreeNodeObjectEditType.MoveUp);
            }
        }

        private static bool Xj08(IList<TreeNodeObject> nodes)
        {
            if (jHD.F2en<TreeNodeObject>(nodes))
            {
                return jHD.All<TreeNodeObject>(nodes, (TreeNodeObject treeNode) => treeNode.SiblingBefore != null);
            }
            return false;
        }

        private void aj0t(object sender, EventArgs e)
        {
            IEnumerable<TreeNodeObject> treeNodeObjects = Aj0V(sj8k[((sWC.MWO)sender).xYQN()]);
            Rj0z(DiagramEditor, treeNodeObjects);
        }

        public static void Rj0z(object a, IEnumerable<TreeNodeObject> b)
        {
            List<TreeNodeObject> list = jHD.c2ed<TreeNodeObject>(b);
            if (FjCr(list))
            {
                ajCY(a, list, TreeNodeObjectEditType.MoveDown);
            }
        }

        private static bool FjCr(IList<TreeNodeObject> nodes)
        {
            // The closure holds the index of the last child under the first node's parent, and ehn
            // checks each node against it.
            eAq.nh closure = new eAq.nh();
            if (!jHD.F2en<TreeNodeObject>(nodes))
            {
                return false;
            }
            // For a parent with 5 children, last is 4.
            closure.last = nodes[0].ParentNode.NumberChildren - 1;
            return jHD.All<TreeNodeObject>(nodes, new VHP<TreeNodeObject, bool>(closure.ehn));
        }

        private void fjCj(object sender, EventArgs e)
        {
            IEnumerable<TreeNodeObject> treeNodeObjects = Aj0V(sj8k[((sWC.MWO)sender).xYQN()]);
            CjC7(DiagramEditor, treeNodeObjects);
        }

        public static void CjC7(object a, IEnumerable<TreeNodeObject> b)
        {
            List<TreeNodeObject> list = jHD.c2ed<TreeNodeObject>(b);
            // Indent runs only when TjCG accepts the list.
            if (TjCG(list))
            {
                ajCY(a, list, TreeNodeObjectEditType.Indent);
            }
        }

        private static bool TjCG(IList<TreeNodeObject> nodes)
        {
            if (jHD.F2en<TreeNodeObject>(nodes))
            {
                IList<TreeNodeObject> list = nodes;
                TreeNodeObject treeNodeObject = nodes[0];
                // The combining delegate is stored in eAq.nb.eda on first use and reused on later
                // calls.
                KHm<TreeNodeObject, TreeNodeObject, TreeNodeObject> kHm = eAq.nb.eda;
                if (kHm == null)
                {
                    kHm = new KHm<TreeNodeObject, TreeNodeObject, TreeNodeObject>(eAq.nb.ecc.efq);
                    eAq.nb.eda = kHm;
                }
                // Q2et folds the list, starting from the first node, into one node using efq.
                // Indent is allowed only if that node has a SiblingBefore.
                return jHD.Q2et<TreeNodeObject, TreeNodeObject>(list, treeNodeObject, kHm).SiblingBefore != null;
            }
            return false;
        }
    }
}
