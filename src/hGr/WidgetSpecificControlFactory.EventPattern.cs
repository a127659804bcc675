/*
 * Builds the table and tree editing toolbars and routes their button clicks to row, column and
 * tree-node edits on a diagram. Each toolbar registers the widget paths it serves in Etjc under
 * its StackPanel, and each click handler looks them up through the clicked button's Parent, so a
 * button works only while it sits in that panel. Handlers resolve the paths to TableCell or
 * TreeNodeObject widgets, then call public static operations that take the diagram as object, cast
 * it to DiagramCanvas and push a command with AddCommand. The static operations check the
 * selection first and either return or show a message instead of issuing an invalid edit.
 */
using System;
using System.Collections.Generic;
using Eff;
using uvO;
using hVv;
using wxDc;
using GnV;
using AppRuntime;
using hGr;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Controls;
using gcD;
using lRt;
using Quaratia.Platform;
using YJv;
using VnM;
using PM6;
using Wgh;
using LJz;
using global::MelsaVanLib.Edits;
using nF8;
using IconButton = global::sWC.MWO;
using StackPanel = global::Quaratia.Platform.StackPanel;
using UIElement = global::Qw3.kwG;

namespace hGr
{
    public partial class WidgetSpecificControlFactory
    {
        /// <summary>
        /// Builds a panel of six icon buttons for a table cell. Storing widgetPaths in Etjc under
        /// the panel is what lets every handler below find its cells, because each handler looks up
        /// the sender's Parent, which is this panel once the buttons are added to it.
        /// </summary>
        private UIElement ValidateTableButtons(ICollection<string> widgetPaths)
        {
            var sp = new StackPanel(false, 0d, true, null);
            Etjc[sp] = widgetPaths;
            var addRowAboveButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableInsertRowAboveIcon,
                ToolTip = Strings.TableInsertRowAboveToolTip,
            };
            addRowAboveButton.Click += AddRowAboveButton_Click;
            var addRowBelowButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableInsertRowAfterIcon,
                ToolTip = Strings.TableInsertRowAfterToolTip,
            };
            addRowBelowButton.Click += AddRowBelowButton_Click;
            var deleteRow = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableDeleteRowIcon,
                ToolTip = Strings.TableDeleteRowToolTip,
            };
            deleteRow.Click += DeleteRow_Click;
            var addColumnLeftButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableInsertColumnBeforeIcon,
                ToolTip = Strings.TableInsertColumnBeforeToolTip,
            };
            addColumnLeftButton.Click += AddColumnLeftButton_Click;
            var addColumnRightButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableInsertColumnAfterIcon,
                ToolTip = Strings.TableInsertColumnAfterToolTip,
            };
            addColumnRightButton.Click += AddColumnRightButton_Click;
            var deleteColumn = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TableDeleteColumnIcon,
                ToolTip = Strings.TableDeleteColumnToolTip,
            };
            deleteColumn.Click += DeleteColumn_Click;
            sp.Add(new UIElement[] { addRowAboveButton, addRowBelowButton, deleteRow, addColumnLeftButton, addColumnRightButton, deleteColumn });
            return sp;
        }

        /// <summary>
        /// Resolves the stored paths to TableCell widgets; the delete handlers use every resolved
        /// cell, while the insert handlers go through GetOnlyTableCell.
        /// </summary>
        private IEnumerable<TableCell> GetTableCell(ICollection<string> widgetPaths)
        {
            return Widgets.GetByPaths<TableCell>(widgetPaths);
        }
        /// <summary>
        /// The insert operations need exactly one anchor cell, so the sequence is reduced with
        /// SingleItem.
        /// </summary>
        private TableCell GetOnlyTableCell(ICollection<string> widgetPaths)
        {
            return GetTableCell(widgetPaths).SingleItem();
        }

        public static void SelectRow(object diagram, object table, int row)
        {
            ((DiagramCanvas) diagram).SelectObject(((Table) table).GetCellsWithRow(row), false, true);
        }

        private void AddRowAboveButton_Click(object sender, EventArgs e)
        {
            // The sender is cast to IconButton, so this handler must only be attached to buttons
            // whose Parent key was registered in Etjc.
            InsertRowAbove(GetOnlyTableCell(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Inserting above puts the new row at the cell's own index, shifting that row down; for a
        /// cell in row 2 this inserts at location 2 with source row 2.
        /// </summary>
        private void InsertRowAbove(TableCell cell)
        {
            int row = cell.Row;
            InsertRow(DiagramEditor, cell.ContainingTable, row, row, 1);
        }

        private void AddRowBelowButton_Click(object sender, EventArgs e)
        {
            InsertRowBelow(GetOnlyTableCell(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Inserting below uses the next index as location but keeps the cell's row as source; for
        /// a cell in row 2 this inserts at location 3 with source row 2.
        /// </summary>
        private void InsertRowBelow(TableCell cell)
        {
            int row = cell.Row;
            InsertRow(DiagramEditor, cell.ContainingTable, row + 1, row, 1);
        }

        /// <summary>
        /// The sourceRow is passed along with the location to RowColumnEdit, and step defaults to
        /// one row; the edit goes to the canvas through AddCommand.
        /// </summary>
        public static void InsertRow(object diagram, object table, int location, int sourceRow, int step = 1)
        {
            ((DiagramCanvas) diagram).AddCommand(new Table.RowColumnEdit((Table) table, location, sourceRow, step, Table.RowColumnEditAction.InsertRow, null), true);
        }

        private void DeleteRow_Click(object sender, EventArgs e)
        {
            // Unlike the insert handlers, deletion takes every resolved cell, so one click can
            // remove several rows.
            DeleteRows(DiagramEditor, GetTableCell(Etjc[((IconButton) sender).Parent]), null);
        }

        /// <summary>
        /// Collects the distinct rows of the given cells and deletes them in one RowColumnEdit. The
        /// edit argument is passed through to the command, and the click handler passes null for
        /// it.
        /// </summary>
        public static void DeleteRows(object diagram, IEnumerable<TableCell> cells, MenuObject edit = null)
        {
            // Materialising once keeps First and Select below from enumerating the source sequence
            // twice.
            cells = cells.AsList();
            // The table is taken from the first cell only, so all cells are expected to belong to
            // one table.
            Table containingTable = cells.First().ContainingTable;
            // Unique drops repeated rows, so several selected cells in the same row count as one
            // row.
            List<int> rows = cells.Select(cell => cell.Row).Unique().AsList();
            if (rows.IsNullOrEmpty())
            {
                return;
            }
            // Deleting every row would leave an empty table, so when the distinct rows cover the
            // whole table the user is shown a message and no edit is made.
            if (rows.Count == containingTable.Rows)
            {
                MessageBox.Show(Strings.MustKeepOneItem);
                return;
            }
            // Sorting then reversing orders the rows highest first; cells in rows 3, 1 and 3 give
            // [3, 1]. If rows are removed in list order, removing a later row first leaves the
            // indices of earlier rows unchanged.
            rows.Sort();
            rows.Reverse();
            ((DiagramCanvas) diagram).AddCommand(new Table.RowColumnEdit(containingTable, rows, Table.RowColumnEditAction.DeleteRow, edit), true);
        }

        /// <summary>
        /// Mirrors SelectRow but selects the cells of one column; the last flag passed to
        /// SelectObject is false here where SelectRow passes true.
        /// </summary>
        public static void SelectColumn(object diagram, object table, int column)
        {
            ((DiagramCanvas) diagram).SelectObject(((Table) table).GetCellsWithColumn(column), false, false);
        }

        private void AddColumnLeftButton_Click(object sender, EventArgs e)
        {
            InsertColumnLeft(GetOnlyTableCell(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// As with rows, inserting left uses the cell's column as both location and source; column
        /// 4 gives location 4, source 4.
        /// </summary>
        private void InsertColumnLeft(TableCell cell)
        {
            int column = cell.Column;
            InsertColumn(DiagramEditor, cell.ContainingTable, column, column, 1);
        }

        private void AddColumnRightButton_Click(object sender, EventArgs e)
        {
            InsertColumnRight(GetOnlyTableCell(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Inserting right moves the location one past the cell; column 4 gives location 5 with
        /// source column 4.
        /// </summary>
        private void InsertColumnRight(TableCell cell)
        {
            int column = cell.Column;
            InsertColumn(DiagramEditor, cell.ContainingTable, column + 1, column, 1);
        }

        public static void InsertColumn(object diagram, object table, int location, int sourceColumn, int step = 1)
        {
            ((DiagramCanvas) diagram).AddCommand(new Table.RowColumnEdit((Table) table, location, sourceColumn, step, Table.RowColumnEditAction.InsertColumn, null), true);
        }

        private void DeleteColumn_Click(object sender, EventArgs e)
        {
            DeleteColumns(DiagramEditor, GetTableCell(Etjc[((IconButton) sender).Parent]), null);
        }

        /// <summary>
        /// Same flow as DeleteRows on columns: distinct columns, refuse to remove them all, then
        /// order them highest first so, if removed in list order, each removal leaves the remaining
        /// lower indices in place.
        /// </summary>
        public static void DeleteColumns(object diagram, IEnumerable<TableCell> cells, MenuObject edit = null)
        {
            cells = cells.AsList();
            Table containingTable = cells.First().ContainingTable;
            List<int> columns = cells.Select(cell => cell.Column).Unique().AsList();
            if (columns.IsNullOrEmpty())
            {
                return;
            }
            // Selecting cells that span every column would empty the table, so this shows the same
            // keep-one message as rows.
            if (columns.Count == containingTable.Columns)
            {
                MessageBox.Show(Strings.MustKeepOneItem);
                return;
            }
            columns.Sort();
            columns.Reverse();
            ((DiagramCanvas) diagram).AddCommand(new Table.RowColumnEdit(containingTable, columns, Table.RowColumnEditAction.DeleteColumn, edit), true);
        }

        /// <summary>
        /// AddSibling and AddChild differ only in the flag given to SubmenuEdit.GetEdit: true here,
        /// false in AddChild.
        /// </summary>
        public static void AddSibling(object diagram, object cell)
        {
            ((DiagramCanvas) diagram).AddCommand(SubmenuEdit.GetEdit((TableCell) cell, true), true);
        }

        public static void AddChild(object diagram, object cell)
        {
            ((DiagramCanvas) diagram).AddCommand(SubmenuEdit.GetEdit((TableCell) cell, false), true);
        }

        /// <summary>
        /// Registers the control in Etjc with its paths and in dtjN with the ExpandCollapse
        /// property, keyed by the control itself rather than by a parent panel.
        /// </summary>
        private UIElement CreateExpandCollapseControl(ICollection<string> widgetPaths)
        {
            var control = new ExpandCollapseControl(this, widgetPaths);
            Etjc[control] = widgetPaths;
            dtjN[control] = WidgetSpecificProps.ExpandCollapse;
            return control;
        }

        /// <summary>
        /// Does nothing when the editor is not editable; otherwise builds one edit per resolved
        /// tree node with createEdit and applies them together as a single CompositeEdit.
        /// </summary>
        private void EditTreeNodes(ICollection<string> widgetPaths, Func<TreeNodeObject, WidgetEdit> createEdit)
        {
            if (!IsEditable())
            {
                return;
            }
            ApplyEdit(new CompositeEdit(Widgets.GetByPaths<TreeNodeObject>(widgetPaths).Select(createEdit).AsArray()), true);
        }

        /// <summary>
        /// Here the registrations are keyed by the control's button, not by the returned control,
        /// so lookups for this control must use that button.
        /// </summary>
        private UIElement CreateTreeNodeIconControl(ICollection<string> widgetPaths)
        {
            var iconControl = new TreeNodeIconControl(this, widgetPaths);
            Etjc[iconControl.GetButton()] = widgetPaths;
            dtjN[iconControl.GetButton()] = WidgetSpecificProps.TreeNodeIcon;
            return iconControl;
        }

        /// <summary>
        /// Opens the icon dialog for the given nodes and issues an edit only when the user confirms
        /// and the icon actually changed.
        /// </summary>
        public static void ChangeIcon(object diagram, IEnumerable<TreeNodeObject> nodes)
        {
            nodes = nodes.AsList();
            // The dialog starts from the icon the nodes share, obtained with GetCommonValue, which
            // is given a Normal style state as its other argument.
            var dialog = new TreeNodeIconDialog(nodes.Select(node => node.Icon).GetCommonValue(Strings.TreeNodeIconStyleProperty, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal).GetValue());
            dialog.SetNodes(nodes);
            if (dialog.ShowDialog() == AxDialogResult.OK && dialog.IconChanged())
            {
                // NodeProvider wraps the dialog's GetNodes method, so the edit reads its nodes
                // from the dialog rather than from the nodes argument.
                var edit = new TreeNodeObjectEdit(new NodeProvider(dialog.GetNodes), TreeNodeObjectEditType.Icon)
                {
                    NewImage = dialog.Image,
                };
                ((DiagramCanvas) diagram).AddCommand(edit, true);
            }
        }

        /// <summary>
        /// Builds the eight-button tree toolbar; the panel is constructed and then set to
        /// horizontal with no spacing before the buttons are added, and its paths are registered in
        /// Etjc the same way as the table panel.
        /// </summary>
        private UIElement ValidateTreeButtons(ICollection<string> widgetPaths)
        {
            var sp = new StackPanel(true, 0d, true, null);
            sp.Vertical = false;
            sp.SetSpacing(0d);
            Etjc[sp] = widgetPaths;
            var addBeforeButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TreeInsertSiblingBeforeIcon,
                ToolTip = Strings.TreeInsertSiblingBeforeToolTip,
            };
            addBeforeButton.Click += AddBeforeButton_Click;
            var addAfterButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TreeInsertSiblingAfterIcon,
                ToolTip = Strings.TreeInsertSiblingAfterToolTip,
            };
            addAfterButton.Click += AddAfterButton_Click;
            var addChildButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TreeInsertChildIcon,
                ToolTip = Strings.TreeInsertChildToolTip,
            };
            addChildButton.Click += AddChildButton_Click;
            var deleteButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.TreeDeleteIcon,
                ToolTip = Strings.TreeDeleteToolTip,
            };
            deleteButton.Click += DeleteButton_Click;
            var moveUpButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.move_dynamic_panel_state_up,
                ToolTip = Strings.TreeMoveUpToolTip,
            };
            moveUpButton.Click += MoveUpButton_Click;
            var moveDownButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.move_dynamic_panel_state_down,
                ToolTip = Strings.TreeMoveDownToolTip,
            };
            moveDownButton.Click += MoveDownButton_Click;
            var demoteButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.indent_16,
                ToolTip = Strings.TreeDemotionToolTip,
            };
            demoteButton.Click += Demote_Click;
            var promoteButton = new IconButton()
            {
                Size = ControlSize.Regular,
                Flat = false,
                Image = Resources.outdent_16,
                ToolTip = Strings.TreePromotionToolTip,
            };
            promoteButton.Click += Promote_Click;
            sp.Add(new UIElement[] { addBeforeButton, addAfterButton, addChildButton, deleteButton, moveUpButton, moveDownButton, demoteButton, promoteButton });
            return sp;
        }

        private IEnumerable<TreeNodeObject> GetTreeNodes(ICollection<string> widgetPaths)
        {
            return Widgets.GetByPaths<TreeNodeObject>(widgetPaths);
        }
        /// <summary>
        /// Inserting before, after or as a child needs a single anchor node, so these handlers
        /// reduce the selection with SingleItem; delete, move and indent handlers take every node.
        /// </summary>
        private TreeNodeObject GetOnlyTreeNode(ICollection<string> widgetPaths)
        {
            return GetTreeNodes(widgetPaths).SingleItem();
        }

        private void AddBeforeButton_Click(object sender, EventArgs e)
        {
            TreeNodeObject treeNode = GetOnlyTreeNode(Etjc[((IconButton) sender).Parent]);
            TreeEdit(DiagramEditor, treeNode, TreeNodeObjectEditType.InsertSiblingBefore);
        }

        private void AddAfterButton_Click(object sender, EventArgs e)
        {
            TreeNodeObject treeNode = GetOnlyTreeNode(Etjc[((IconButton) sender).Parent]);
            TreeEdit(DiagramEditor, treeNode, TreeNodeObjectEditType.InsertSiblingAfter);
        }

        private void AddChildButton_Click(object sender, EventArgs e)
        {
            TreeNodeObject treeNode = GetOnlyTreeNode(Etjc[((IconButton) sender).Parent]);
            TreeEdit(DiagramEditor, treeNode, TreeNodeObjectEditType.InsertChild);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            DeleteNodes(DiagramEditor, GetTreeNodes(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Deletes the given nodes in one TreeEdit after two checks: the first node must have a
        /// parent, and a selection under the tree root must not cover all of its children.
        /// </summary>
        public static void DeleteNodes(object diagram, IEnumerable<TreeNodeObject> nodes)
        {
            List<TreeNodeObject> nodeList = nodes.AsList();
            if (!CanDeleteAll(nodeList))
            {
                return;
            }
            // Only the first node's parent is inspected, so the nodes are expected to share it.
            TreeNodeObject parent = nodeList[0].ParentNode;
            // Under the root, selecting as many nodes as it has children would empty the tree; for
            // a root with 3 children, a 3-node selection shows the message instead.
            if (parent.IsTreeRoot && nodeList.Count == parent.NumberChildren)
            {
                MessageBox.Show(Strings.MustKeepOneItem);
                return;
            }
            TreeEdit(diagram, nodeList, TreeNodeObjectEditType.Delete);
        }

        /// <summary>
        /// Empty input returns false, which lets DeleteNodes read nodeList[0] safely afterwards.
        /// </summary>
        private static bool CanDeleteAll(IList<TreeNodeObject> nodeList)
        {
            return nodeList.HasItems() && nodeList[0].ParentNode != null;
        }

        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            MoveUp(DiagramEditor, GetTreeNodes(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Issues the move only when CanMoveUp passes; otherwise the call has no effect and gives
        /// no message.
        /// </summary>
        public static void MoveUp(object diagram, IEnumerable<TreeNodeObject> nodes)
        {
            List<TreeNodeObject> nodeList = nodes.AsList();
            if (CanMoveUp(nodeList))
            {
                TreeEdit(diagram, nodeList, TreeNodeObjectEditType.MoveUp);
            }
        }

        /// <summary>
        /// Every node must have a sibling before it; if any selected node is already first among
        /// its siblings, nothing moves.
        /// </summary>
        private static bool CanMoveUp(IList<TreeNodeObject> nodeList)
        {
            return nodeList.HasItems() && nodeList.All(n => n.SiblingBefore != null);
        }

        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            MoveDown(DiagramEditor, GetTreeNodes(Etjc[((IconButton) sender).Parent]));
        }

        public static void MoveDown(object diagram, IEnumerable<TreeNodeObject> nodes)
        {
            List<TreeNodeObject> nodeList = nodes.AsList();
            if (CanMoveDown(nodeList))
            {
                TreeEdit(diagram, nodeList, TreeNodeObjectEditType.MoveDown);
            }
        }

        /// <summary>
        /// The last index comes from the first node's parent only; with 4 children, last is 3, and
        /// any selected node at index 3 blocks the move.
        /// </summary>
        private static bool CanMoveDown(IList<TreeNodeObject> nodeList)
        {
            if (!nodeList.HasItems())
            {
                return false;
            }
            int last = nodeList[0].ParentNode.NumberChildren - 1;
            return nodeList.All(n => n.IndexInParent != last);
        }

        private void Demote_Click(object sender, EventArgs e)
        {
            Indent(DiagramEditor, GetTreeNodes(Etjc[((IconButton) sender).Parent]));
        }

        /// <summary>
        /// Indenting (the demote button) goes through CanIndent and, like the moves, does nothing
        /// silently when the check fails.
        /// </summary>
        public static void Indent(object diagram, IEnumerable<TreeNodeObject> nodes)
        {
            List<TreeNodeObject> nodeList = nodes.AsList();
            if (CanIndent(nodeList))
            {
                TreeEdit(diagram, nodeList, TreeNodeObjectEditType.Indent);
            }
        }

        /// <summary>
        /// The check rests on the selected node with the smallest IndexInParent, which needs a
        /// sibling before it; for indices 2 and 0 the fold picks index 0, which has none, so the
        /// result is false.
        /// </summary>
        private static bool CanIndent(IList<TreeNodeObject> nodeList)
        {
            if (!nodeList.HasItems())
            {
                return false;
            }
            TreeNodeObject first = nodeList[0];
            // The fold starts from the first node and keeps the current top on ties, replacing it
            // only when a node with a strictly lower index is found.
            return nodeList.Fold(first, (top, cur) => cur.IndexInParent < top.IndexInParent ? cur : top).SiblingBefore != null;
        }
    }
}
