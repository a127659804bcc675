/*
 * Handles the context actions for tables, menus and trees, and reacts to selection changes in
 * those views. Each click handler either forwards to a public method or calls YgcR.XgcC directly
 * with WcQS() and the current table or selection. The table methods read the shared static
 * Selection and turn its cell bounds from mcoL into a position and a count. The menu item actions
 * resolve the owning MenuObject and pick the row or column variant from its orientation. Tree row
 * deletion works out which node to select once the delete edit is committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Quaratia
{
    public abstract partial class HandlingTableClicks
    {
        /// <summary>
        /// Backed by the static field BcvC; the private setter lets only this class assign it.
        /// </summary>
        public static NMoE.tMoG MenuActionsItem
        {
            get { return BcvC; }
            private set { BcvC = value; }
        }

        /// <summary>
        /// Backed by the static field acnr; the private setter lets only this class assign it.
        /// </summary>
        public static NMoE.tMoG TreeActionsItem
        {
            get { return acnr; }
            private set { acnr = value; }
        }

        #region Table Actions

        /// <summary>
        /// Checks that a pasted table fits the current selection, anchored at the selection's first
        /// row and column. Each non-empty source cell must map to an existing target cell that Yyxq
        /// accepts on the selection. Each empty-paste cell must map to one that Yyxq rejects. For
        /// example, with a selection anchored at row 2, column 1, a 2x2 paste targets (2,1) through
        /// (3,2).
        /// </summary>
        public static bool PasteExcelData(object tableObj, out int startRow, out int startCol)
        {
            var table = QcfG();
            var selectedCells = Selection;
            mcoL(selectedCells, out var firstRow, out var firstCol, out var lastRow, out var lastCol);
            // The start position is assigned before the loop, so the out values are set even when
            // the method returns false.
            startRow = firstRow;
            startCol = firstCol;
            // Throws InvalidCastException if tableObj is not a Table.
            var pasted = (Table)tableObj;
            for (int r = 0; r < pasted.Rows; r++)
            {
                for (int s = 0; s < pasted.Columns; s++)
                {
                    var sourceCell = pasted.GetCell(r, s);
                    var targetCell = table.Ny8E(r + firstRow, s + firstCol);
                    // A non-empty source cell that lands past the table edge fails at once; an
                    // empty-paste cell gets past this check and goes on to the Yyxq test.
                    if (targetCell == null && !sourceCell.IsEmptyPaste)
                        return false;

                    if (sourceCell.IsEmptyPaste)
                    {
                        if (selectedCells.Yyxq(targetCell))
                            return false;
                    }
                    else
                    {
                        if (!selectedCells.Yyxq(targetCell))
                            return false;
                    }
                }
            }
            return true;
        }

        static void InsertExcelData_OnClick(object sender, object e)
        {
            YgcR.XgcC.SgI9(WcQS(), QcfG(), fcvW);
        }

        static void InsertColumnLeft_OnClick(object sender, object e)
        {
            InsertColumnLeft();
        }

        public static void InsertColumnLeft()
        {
            var selected = Selection;
            // Does nothing unless the selection is non-empty and its first item is a TableCell.
            if (selected.Count != 0 && selected[0] is TableCell)
            {
                mcoL(selected, out var rowNumber, out var colNumber, out var endRow, out var endCol);
                // Inserts as many columns as are selected; for example, selected columns 2 through
                // 4 give 4 - 2 + 1 = 3.
                var colCount = endCol - colNumber + 1;
                // Passes the first selected column for both position arguments; InsertColumnRight
                // instead passes the column after the last selected one and the last selected one.
                YgcR.XgcC.QgIi(WcQS(), QcfG(), colNumber, colNumber, colCount);
            }
        }

        static void InsertColumnRight_OnClick(object sender, object e)
        {
            InsertColumnRight();
        }

        public static void InsertColumnRight()
        {
            var selected = Selection;
            if (selected.Count != 0 && selected[0] is TableCell)
            {
                mcoL(selected, out var rowNumber, out var colNumber, out var endRow, out var endCol);
                var colCount = endCol - colNumber + 1;
                // For selected columns 2 through 4, this passes 5, 4 and a count of 3.
                YgcR.XgcC.QgIi(WcQS(), QcfG(), endCol + 1, endCol, colCount);
            }
        }

        static void DeleteColumn_OnClick(object sender, object e)
        {
            // A null menu marks a plain table deletion; DeleteMenuItem_OnClick passes the owning
            // menu instead.
            DeleteColumn(null);
        }

        public static void DeleteColumn(Quaratia.DocumentModel.Objects.MenuObject menu = null)
        {
            var cells = eVaz.mVap.qVk1<TableCell>(Selection);
            YgcR.XgcC.OgIY(WcQS(), cells, menu);
        }

        static void InsertExcelDataAbove_OnClick(object sender, object e)
        {
            YgcR.XgcC.jgIU(WcQS(), QcfG(), vcvX);
        }

        static void InsertRowAbove_OnClick(object sender, object e)
        {
            InsertRowAbove();
        }

        public static void InsertRowAbove()
        {
            var selected = Selection;
            if (selected.Count != 0 && selected[0] is TableCell)
            {
                mcoL(selected, out var rowNumber, out var colNumber, out var endRow, out var endCol);
                // Row count works as in the column methods; for example, rows 1 through 2 give 2.
                var rowCount = endRow - rowNumber + 1;
                YgcR.XgcC.jgIL(WcQS(), QcfG(), rowNumber, rowNumber, rowCount);
            }
        }

        static void InsertRowBelow_OnClick(object sender, object e)
        {
            InsertRowBelow();
        }

        public static void InsertRowBelow()
        {
            var selected = Selection;
            if (selected.Count != 0 && selected[0] is TableCell)
            {
                mcoL(selected, out var rowNumber, out var colNumber, out var endRow, out var endCol);
                var rowCount = endRow - rowNumber + 1;
                // For selected rows 1 through 2, this passes 3, 2 and a count of 2.
                YgcR.XgcC.jgIL(WcQS(), QcfG(), endRow + 1, endRow, rowCount);
            }
        }

        static void DeleteRow_OnClick(object sender, object e)
        {
            DeleteRow(null);
        }

        public static void DeleteRow(Quaratia.DocumentModel.Objects.MenuObject menu = null)
        {
            var cells = eVaz.mVap.qVk1<TableCell>(Selection);
            YgcR.XgcC.TgIs(WcQS(), cells, menu);
        }

        /// <summary>
        /// Resolves the menu behind the first selected item. A MenuObject is returned as is, a
        /// Table yields iLRZ() cast with as, and a TableCell yields its ParentMenu. Any other item
        /// throws.
        /// </summary>
        static MenuObject _ParentMenu()
        {
            object selectedOb = Selection.First();
            MenuObject parentMenu = selectedOb as MenuObject;
            if (parentMenu == null)
            {
                var tableOb = selectedOb as Table;
                if (tableOb == null)
                {
                    var cellOb = selectedOb as TableCell;
                    if (cellOb == null)
                        throw new Exception(string.Format("Selected item not menu, but \"{0}\".", Selection.First()));
                    return cellOb.ParentMenu;
                }
                return tableOb.iLRZ() as MenuObject;
            }
            return parentMenu;
        }

        /// <summary>
        /// Returns null when the sender is not a TableCell. Otherwise it passes the cell to Scfi
        /// and refreshes every child of BcvZ with TcQl(). It then sets the submenu-dependent items
        /// and hands the item index from _GetMenuOrientation to WcfY before returning BcvZ.
        /// </summary>
        public static lMoT.MMoH _MenuSelectionChanged(object sender)
        {
            var cell = sender as TableCell;
            if (cell == null)
                return null;
            Scfi(cell);
            var children = eVaz.mVap.DVkI<HMfC.RMfD>(BcvZ.OMQb()
                .Select(_x => _x.IMQF()));
            foreach (var child in children)
                child.oMvq(TcQl());
            bool hasSubmenu = jcfb().HasSubmenu;
            // UcvS and Ccvu are always given opposite visibility, so exactly one of them shows.
            UcvS.Visible = !hasSubmenu;
            Ccvu.Visible = hasSubmenu;
            WcfY(_GetMenuOrientation());
            return BcvZ;
        }

        /// <summary>
        /// Returns an index rather than an orientation: the first value from GetRowColumnIndex for
        /// vertical menus, otherwise the second. For example, a vertical menu with the cell
        /// reported at (2, 0) gives 2.
        /// </summary>
        static int _GetMenuOrientation()
        {
            MenuObject menu = _ParentMenu();
            MenuOrientation mo = menu.Orientation;
            int siblingMenus, siblingTables;
            menu.ContainedTable.GetRowColumnIndex(jcfb(), out siblingTables, out siblingMenus);
            if (mo.Vertical())
                return siblingTables;
            return siblingMenus;
        }

        /// <summary>
        /// Vertical menus stack items in rows, so "before" maps to a row above; horizontal menus
        /// map it to a column to the left.
        /// </summary>
        private static void InsertMenuItemBefore_OnClick(object sender, object e)
        {
            MenuObject menu = (MenuObject)_ParentMenu();
            if (menu.Orientation.Vertical())
                InsertRowAbove();
            else
                InsertColumnLeft();
        }

        static void InsertMenuItemAfter_OnClick(object sender, object e)
        {
            MenuObject menu = _ParentMenu();
            if (menu.Orientation.Vertical())
                InsertRowBelow();
            else
                InsertColumnRight();
        }

        static void DeleteMenuItem_OnClick(object sender, object e)
        {
            MenuObject menu =_ParentMenu();
            // The menu is passed on so the row or column delete knows it came from a menu.
            if (menu.Orientation.Vertical())
                DeleteRow(menu);
            else
                DeleteColumn(menu);
        }

        static void AddSubmenu_OnClick(object sender, object e)
        {
            YgcR.XgcC.lgI3(WcQS(), jcfb());
        }

        static void RemoveSubmenu_OnClick(object sender, object e)
        {
            YgcR.XgcC.tgIG(WcQS(), jcfb());
        }

        #endregion

        #region Menu Tab Actions

        static void EditMenuPadding_OnClick(object sender, object e)
        {
            EditMenuPadding(null);
        }

        static void EditMenuPaddingFromTable_OnClick(object sender, object e)
        {
            EditMenuPadding(null);
        }

        /// <summary>
        /// The parameter a narrows which selected menus are affected through SelectionFilter; both
        /// click handlers pass null. The dialog is seeded from sgVM with 3.0 and the menus'
        /// MenuPadding values. Nothing changes unless the dialog returns OK.
        /// </summary>
        public static void EditMenuPadding(ICollection<string> a)
        {
            // Runs HcM2 on the parent menu before the menus are gathered, so _ParentMenu's
            // throwing rules apply here too.
            WcQS().HcM2(_ParentMenu(), false, true);
            List<MenuObject> allMenus = eVaz.mVap.lVD1<MenuObject>(eIpl.DiagramObjectExtensions.SelectionFilter<MenuObject>(Ecm7(true), a));
            double indent = 3.0;
            var paddingDialog = new bNnq.RNnM(YgcR.XgcC.sgVM<double, MenuObject>(indent, allMenus, _x => _x.MenuPadding)
                , true);
            if (paddingDialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)
            {
                IEnumerable<MenuObject> executeOn;
                // When lNnb() is true, the submenus gathered through Submenus are combined with
                // the selected menus by IV74, so the new padding reaches them as well.
                if (!paddingDialog.lNnb())
                    executeOn = allMenus;
                else
                    executeOn = eVaz.mVap.IV74<MenuObject>(allMenus, eVaz.mVap.mVkR<MenuObject, MenuObject>(allMenus, _x => _x.Submenus, false));
                var newPadding = paddingDialog.TNnH();
                // Applies the dialog value to each target menu, using the getter and setter
                // lambdas to read and write MenuPadding.
                qcm6<double, MenuObject>(executeOn,
                    newPadding,
                    _x => _x.MenuPadding,
                    (_x, _v) => _x.MenuPadding = _v);
            }
        }

        #endregion

        #region Tree Actions

        /// <summary>
        /// Throws InvalidCastException if the sender is not an eI6b.FI6j, and returns null when its
        /// iI8B() is true. Otherwise it refreshes the direct children of bcvR and then the items
        /// under the tMoG entries among them, and returns bcvR.
        /// </summary>
        public static lMoT.MMoH _TreeSelectionChanged(object sender)
        {
            if (((eI6b.FI6j)sender).iI8B())
                return null;
            var items = eVaz.mVap.DVkI<HMfC.RMfD>(bcvR.OMQb()
                .Select(_x => _x.IMQF()));
            foreach (var item in items)
                item.oMvq(TcQl());
            // This second pass covers items one level down, which the first pass over bcvR's
            // direct children does not reach.
            var menuItems = eVaz.mVap.qVk1<NMoE.tMoG>(bcvR.OMQb());
            var subItems = eVaz.mVap.mVkR<NMoE.tMoG, global::Menus.MenuItem>(menuItems, _x => _x.OMQb(), false);
            items = eVaz.mVap.DVkI<HMfC.RMfD>(subItems
                .Select(_x => _x.IMQF()));
            foreach (var item in items)
                item.oMvq(TcQl());
            return bcvR;
        }

        #region Row Handlers

        private static void InsertRowAboveTreeRow_OnClick(object sender, object e)
        {
            // If the first selected item is not a TreeNodeObject, the as cast passes null on to
            // DgIR.
            YgcR.XgcC.DgIR(WcQS(), Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingBefore);
        }

        private static void InsertRowBelowClick(object sender, object e)
        {
            YgcR.XgcC.DgIR(WcQS(), Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertSiblingAfter);
        }

        private static void DeleteTreeRow_OnClick(object sender, object e)
        {
            DeleteSelectedTreeRows((TreeNodeObject)Selection.First());
        }

        /// <summary>
        /// The node is used only to find the parent, and all TreeNodeObjects in the selection are
        /// then deleted under it. Returns false for a node without a parent, and true otherwise
        /// even if DeleteTreeNodes declines.
        /// </summary>
        public static bool DeleteSelectedTreeRows(object node)
        {
            var firstRow = (TreeNodeObject)node;
            if (firstRow.ParentNode == null)
                return false;
            DeleteTreeNodes(firstRow.ParentNode, eVaz.mVap.qVkl<TreeNodeObject>(Selection));
            return true;
        }

        /// <summary>
        /// Picks the node to select after deletion: the sibling after the node mVRV picks by Index,
        /// else the nearest earlier sibling not being deleted, else the parent. For example, with
        /// children A, B and C, deleting B and C leaves no sibling after C; the backward walk skips
        /// B and selects A.
        /// </summary>
        private static void DeleteTreeNodes(object parent, IEnumerable<TreeNodeObject> nodes)
        {
            List<TreeNodeObject> toDelete = eVaz.mVap.lVD1<TreeNodeObject>(nodes);
            if (eVaz.mVap.owv(toDelete))
                return;
            var parentNode = (TreeNodeObject)parent;
            // Refuses to remove every child of the tree root and shows a message instead, so the
            // root keeps at least one row.
            if (parentNode.IsTreeRoot && toDelete.Count == parentNode.NumberChildren)
            {
                B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86538)));
                return;
            }
            TreeNodeObject selectAfter = parentNode;
            TreeNodeObject last = eVaz.mVap.mVRV<TreeNodeObject, int>(toDelete, _x => _x.Index);
            TreeNodeObject after = last.SiblingAfter;
            if (after != null)
            {
                selectAfter = after;
            }
            else
            {
                for (var before = last.SiblingBefore; before != null; before = before.SiblingBefore)
                {
                    if (!toDelete.Contains(before))
                    {
                        selectAfter = before;
                        break;
                    }
                }
            }
            var edit = new TreeNodeObjectEdit(toDelete, TreeNodeObjectEditType.Delete);
            // SelectOnCommit moves the selection to the chosen node when xcm8 commits the edit.
            edit.SelectOnCommit = eVaz.mVap.yVDZ<TreeNodeObject>(selectAfter);
            xcm8(edit);
        }

        #endregion

        private static void InsertChildBlurbClick(object sender, object e)
        {
            // If the first selected item is not a TreeNodeObject, the as cast passes null on to
            // DgIR as the parent for the new child.
            YgcR.XgcC.DgIR(WcQS(), Selection.First() as TreeNodeObject, TreeNodeObjectEditType.InsertChild);
        }

        private static void EditNewRowName_OnClick(object sender, object e)
        {
            // Passes the TreeNodeObjects that qVk1 takes from the selection to EgID.
            YgcR.XgcC.EgID(WcQS(), eVaz.mVap.qVk1<TreeNodeObject>(Selection));
        }

        private static void RenameRow_OnClick(object sender, object e)
        {
            // Passes the TreeNodeObjects that qVk1 takes from the selection to mgIa.
            YgcR.XgcC.mgIa(WcQS(), eVaz.mVap.qVk1<TreeNodeObject>(Selection));
        }

        #endregion

    }
}
