using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace gM2
{
    public abstract partial class bM9
    {
        /// <summary>
        /// The first selected item decides the table: the table itself or the table holding the
        /// cell. Anything else throws (here an InvalidCastException; build B's twin rQF.yOIb throws
        /// with a hidden message), so callers make sure a table or cell is selected first.
        /// </summary>
        private static Table LyJd()
        {
            YJv.oJ2 first = Wgh.zgc.First<YJv.oJ2>(Selection);
            return first as Table ?? ((TableCell)first).ContainingTable;
        }

        /// <summary>
        /// The bounding rows and columns of the given cells within the table of LyJd. With no cell
        /// found the results stay at int.MaxValue and int.MinValue (build B's twin is rQF.NOnP).
        /// </summary>
        internal static void zyWQ(IEnumerable<YJv.oJ2> cells, out int minRow, out int minColumn, out int maxRow, out int maxColumn)
        {
            Table table = LyJd();
            minRow = int.MaxValue;
            minColumn = int.MaxValue;
            maxRow = int.MinValue;
            maxColumn = int.MinValue;
            for (int row = 0; row < table.Rows; row++)
            {
                for (int column = 0; column < table.Columns; column++)
                {
                    if (Wgh.zgc.zT4Q<YJv.oJ2>(cells, table.GetCell(row, column)))
                    {
                        minRow = Math.Min(minRow, row);
                        minColumn = Math.Min(minColumn, column);
                        maxRow = Math.Max(maxRow, row);
                        maxColumn = Math.Max(maxColumn, column);
                    }
                }
            }
        }

        public static void InsertColumnLeft()
        {
            hF7.SameContainerObjectList selection = Selection;
            int columnStart; int rowStart; int columnEnd; int rowEnd;
            if (selection.Count != 0 &&
                selection[0] is TableCell)
            {
                zyWQ(selection, out rowStart, out columnStart, out rowEnd, out columnEnd);
                // The new columns go at columnStart, one per selected column; a selection
                // spanning columns 2 to 4 inserts 3 columns at index 2.
                hGr.jGI.OtXL(Editor, LyJd(), columnStart, columnStart, columnEnd - columnStart + 1);
            }
        }

        public static void InsertColumnRight()
        {
            hF7.SameContainerObjectList selection = Selection;
            int columnStart; int rowStart; int columnEnd; int rowEnd;
            // Only a selection whose first item is a table cell gives a cell range; any other
            // selection leaves the table unchanged.
            if (selection.Count != 0 &&
                selection[0] is TableCell)
            {
                zyWQ(selection, out rowStart, out columnStart, out rowEnd, out columnEnd);
                // The new columns go at columnEnd + 1, one per selected column; a selection
                // spanning columns 2 to 4 inserts 3 columns at index 5.
                hGr.jGI.OtXL(Editor, LyJd(), columnEnd + 1, columnEnd, columnEnd - columnStart + 1);
            }
        }

        private static void TableColumnMenuExecute(object sender, object e)
        {
            hGr.jGI.MtXe(Editor, LyJd(), Wyu6);
        }

        private static void InsertRowAboveMenuExecute(object sender, object e)
        {
            InsertRowAbove();
        }

        public static void InsertRowAbove()
        {
            hF7.SameContainerObjectList selection = Selection;
            int columnStart; int rowStart; int columnEnd; int rowEnd;
            if (selection.Count != 0 &&
                selection[0] is TableCell)
            {
                zyWQ(selection, out rowStart, out columnStart, out rowEnd, out columnEnd);
                // Inserting at rowStart places the new rows above the selection, one per selected
                // row; rows 1 to 2 selected inserts 2 rows at index 1.
                hGr.jGI.btXU(Editor, LyJd(), rowStart, rowStart, rowEnd - rowStart + 1);
            }
        }

        private static void InsertRowBelowMenuExecute(object sender, object e)
        {
            InsertRowBelow();
        }

        public static void InsertRowBelow()
        {
            hF7.SameContainerObjectList selection = Selection;
            int columnStart; int rowStart; int columnEnd; int rowEnd;
            if (selection.Count != 0 &&
                selection[0] is TableCell)
            {
                zyWQ(selection, out rowStart, out columnStart, out rowEnd, out columnEnd);
                // Inserting at rowEnd + 1 places the new rows below the selection; rows 3 to 5
                // selected inserts 3 rows at index 6.
                hGr.jGI.btXU(Editor, LyJd(), rowEnd + 1, rowEnd, rowEnd - rowStart + 1);
            }
        }

        private static void InsertColumnBeforeOrInsertRowAbove(object sender, object e)
        {
            // Menu items follow the menu's orientation: items of a vertical menu are rows, so
            // "before" means a row above; otherwise it means a column to the left.
            if (G2e.a2K.Vertical(TableCellMenu.Orientation)) InsertRowAbove(); else InsertColumnLeft();
        }

        private static void InsertColumnAfterOrInsertRowBelow(object sender, object e)
        {
            if (G2e.a2K.Vertical(TableCellMenu.Orientation)) InsertRowBelow(); else InsertColumnRight();
        }

        private static void InsertSubMenuExecute(object sender, object e)
        {
            hGr.jGI.otAt(Editor, HyJb());
        }

        private static void InsertSubMenuExecuteAction(object sender, object e)
        {
            hGr.jGI.ntAh(Editor, HyJb());
        }

        public static SxTg.ExTU TableMenuCommand
        {
            get { return Cyqh; }
            private set { Cyqh = value; }
        }

        private static MenuObject TableCellMenu
        {
            get
            {
                // Throws on an empty selection, because First has no element to return.
                var first = Selection.First();
                if (first is MenuObject menu) return menu;
                if (first is Table table) return table.JCa9() as MenuObject;
                if (first is TableCell tableCell) return tableCell.ParentMenu;
                // Any selection that is not a menu, table or table cell is rejected here, so the
                // menu handlers below never act on an unknown object.
                throw new Exception("Unknown selection type: " + Selection.First());
            }
        }

        public static yxTX.GxTp GetTableCellContextMenu(object target)
        {
            var tableCell = target as TableCell;
            if (tableCell == null) return null;

            yyJD(tableCell);
            foreach (var item in Wgh.zgc.ATuf<jxTc.fxTB>(Kyur.UWoc().Select<mxTP.VxTl, jxTc.fxTB>(vd.fks.fqi)))
                item.eWdI(EditorFlag);

            bool hasSubmenu = HyJb().HasSubmenu;
            // The insert-submenu item and the remove-submenu item are mutually exclusive, so
            // exactly one of them is shown for the clicked cell.
            hyup.Visible = !hasSubmenu;
            LyuX.Visible = hasSubmenu;
            cyJo(GetIndexInDirection());
            return Kyur;
        }

        private static int GetIndexInDirection()
        {
            int column, row;
            var tableCellMenu = TableCellMenu;
            tableCellMenu.ContainedTable.GetRowColumnIndex(HyJb(), out column, out row);
            // A vertical menu lays its items out in rows, so its position along the menu is the
            // column index; a horizontal menu uses the row index.
            return G2e.a2K.Vertical(tableCellMenu.Orientation) ? column : row;
        }

        public static SxTg.ExTU TreeNodeMenuCommand
        {
            get { return Cyqq; }
            private set { Cyqq = value; }
        }

        /// <summary>The table cell whose context menu was opened last.</summary>
        [SpecialName]
        private static TableCell HyJb()
        {
            return AyuU;
        }

        [SpecialName]
        private static void yyJD(object cell)
        {
            AyuU = (TableCell)cell;
        }

        /// <summary>
        /// Both stored indexes take the same value (build B's twin is rQF.kOIX); GetTableMenu sets
        /// them apart.
        /// </summary>
        [SpecialName]
        private static void cyJo(int index)
        {
            XyuY = index;
            Wyu6 = index;
        }

        public static yxTX.GxTp GetNodeContextMenu(object target)
        {
            // Returns null so that no context menu opens for this target.
            if (((YJv.oJ2)target).Q0Tn()) return null;

            foreach (var item in Wgh.zgc.ATuf<jxTc.fxTB>(UyqM.UWoc().Select<mxTP.VxTl, jxTc.fxTB>(vd.fks.fqn)))
                item.eWdI(EditorFlag);

            var subItems = Wgh.zgc.ATqM<SxTg.ExTU, mxTP.VxTl>(UyqM.UWoc().OfType<SxTg.ExTU>(), vd.fks.fqo, false);
            foreach (var item in Wgh.zgc.ATuf<jxTc.fxTB>(subItems.Select<mxTP.VxTl, jxTc.fxTB>(vd.fks.fqp)))
                item.eWdI(EditorFlag);

            return UyqM;
        }

        /// <summary>
        /// The context menu for an object: cells of a menu get GetTableCellContextMenu, other
        /// table cells the table menu, tree nodes GetNodeContextMenu; any other type, including
        /// null, gets null.
        /// </summary>
        public static yxTX.GxTp kyB6(object item)
        {
            var cell = item as TableCell;
            if (cell != null)
                return cell.IsMenuItem ? GetTableCellContextMenu(cell) : GetTableMenu(cell);
            if (item is TreeNodeObject)
                return GetNodeContextMenu(item);
            return null;
        }

        private static yxTX.GxTp GetTableMenu(TableCell cell)
        {
            Table table = cell.ContainingTable;
            yyJD(cell);
            foreach (var item in Wgh.zgc.ATuf<jxTc.fxTB>(tyuf.UWoc().Select<mxTP.VxTl, jxTc.fxTB>(vd.fks.fqi)))
                item.eWdI(EditorFlag);

            // A table's last remaining row or column cannot be removed, so those two commands are
            // disabled when only one is left.
            if (EditorFlag)
            {
                lyu2.eWdI(table.Rows != 1);
                Jyud.eWdI(table.Columns != 1);
            }
            int row, column;
            table.GetRowColumnIndex(cell, out row, out column);
            Wyu6 = row;
            XyuY = column;
            return tyuf;
        }

        /// <summary>
        /// Readies the table menu for a row or column header: with every cell of the table
        /// selected, the row and column removals are disabled, and both stored indexes take the
        /// header's index (twins: build B's rQF.HOnZ, build A's RPApp.UpdateTableMenu). The twins
        /// then relabel the insert/remove rows with the selected counts; those labels are hidden
        /// strings of this build that the tree lacks, so that step is left out here as in
        /// GetTableMenu.
        /// </summary>
        internal static void UyWK(object table, int index)
        {
            foreach (var item in Wgh.zgc.ATuf<jxTc.fxTB>(tyuf.UWoc().Select<mxTP.VxTl, jxTc.fxTB>(vd.fks.fqi)))
                item.eWdI(EditorFlag);

            if (EditorFlag)
            {
                hF7.SameContainerObjectList selection = Selection;
                bool wholeTable = ((Table)table).AllTableCells.All(cell => selection.j0Wm(cell));
                lyu2.eWdI(!wholeTable);
                Jyud.eWdI(!wholeTable);
            }
            Wyu6 = index;
            XyuY = index;
        }

        /// <summary>
        /// Whether the copied table source fits the selected cells when its top-left corner is put
        /// on the top-left of the selection: non-empty copied cells must land on selected cells
        /// and empty-paste cells on unselected ones (twins: build B's rQF.OOnW, build A's
        /// RPApp.MatchesSelection). The offsets are set from the selection even when it does not
        /// fit.
        /// </summary>
        public static bool DyWG(object source, out int row, out int column)
        {
            Table target = LyJd();
            hF7.SameContainerObjectList selection = Selection;
            int maxRow, maxColumn;
            zyWQ(selection, out row, out column, out maxRow, out maxColumn);
            Table copied = (Table)source;
            for (int r = 0; r < copied.Rows; r++)
            {
                for (int c = 0; c < copied.Columns; c++)
                {
                    TableCell from = copied.GetCell(r, c);
                    TableCell to = target.GetCell(r + row, c + column);
                    if (to == null && !from.IsEmptyPaste)
                        return false;
                    if (from.IsEmptyPaste ? selection.j0Wm(to) : !selection.j0Wm(to))
                        return false;
                }
            }
            return true;
        }

        private static void InsertSiblingBeforeExecute(object sender, object e)
        {
            hGr.jGI.ptAG(Editor, Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingBefore);
        }

        private static void InsertSiblingAfterExecute(object sender, object e)
        {
            hGr.jGI.ptAG(Editor, Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingAfter);
        }

        private static void DeleteNodeMenuExecute(object sender, object e)
        {
            DeleteSelectedSiblings((TreeNodeObject)Selection.First());
        }

        public static bool DeleteSelectedSiblings(object selectedNode)
        {
            var parentNode = ((TreeNodeObject)selectedNode).ParentNode;
            // A node without a parent cannot be deleted as a sibling; false tells the caller
            // nothing was done.
            if (parentNode == null) return false;

            DeleteNodes(parentNode, Wgh.zgc.dTqw<TreeNodeObject>(Selection));
            return true;
        }

        private static void DeleteNodes(object parent, IEnumerable<TreeNodeObject> selectedNodes)
        {
            List<TreeNodeObject> nodes = selectedNodes.ToList();
            // An empty node list leaves the tree unchanged.
            if (Wgh.zgc.prs(nodes)) return;

            var parentNode = (TreeNodeObject)parent;
            // Deleting every child of the tree root would force a new root, so that case is
            // reported to the user and nothing is deleted.
            if (parentNode.IsTreeRoot && nodes.Count == parentNode.NumberChildren)
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g("Error_ReRootOperationIsForbidden"));
                return;
            }

            TreeNodeObject first = parentNode;
            // Selection after the delete prefers the sibling following the chosen node; if there
            // is none, the nearest earlier sibling that is not itself being deleted is used, and
            // the parent is the last fallback.
            TreeNodeObject node = Wgh.zgc.qT4K<TreeNodeObject, int>(nodes, vd.fks.fqq);
            TreeNodeObject next = node.SiblingAfter;
            if (next != null)
            {
                first = next;
            }
            else
            {
                for (var before = node.SiblingBefore; before != null; before = before.SiblingBefore)
                {
                    // Earlier siblings that are also in the delete list are skipped, since they
                    // will no longer exist once the edit commits.
                    if (!nodes.Contains(before)) { first = before; break; }
                }
            }

            var edit = new TreeNodeObjectEdit(nodes, TreeNodeObjectEditType.Delete);
            // The selection target is set before the edit is submitted, so it is selected when the
            // edit commits.
            edit.SelectOnCommit = Wgh.zgc.WTqS<TreeNodeObject>(first);
            SubmitEdit(edit);
        }

        private static void InsertChildExecute(object sender, object e)
        {
            hGr.jGI.ptAG(Editor, Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertChild);
        }

        private static void LoadAllChildNodesMenuExecute(object sender, object e)
        {
            hGr.jGI.ztAK(Editor, Selection.OfType<TreeNodeObject>());
        }

        private static void LinkNodesMenuExecute(object sender, object e)
        {
            hGr.jGI.ntAk(Editor, Selection.OfType<TreeNodeObject>());
        }

        private static void ExpandNodesMenuExecute(object sender, object e)
        {
            hGr.jGI.dtAi(Editor, Selection.OfType<TreeNodeObject>());
        }

        private static void CollapseNodesMenuExecute(object sender, object e)
        {
            hGr.jGI.itAR(Editor, Selection.OfType<TreeNodeObject>());
        }
    }
}
