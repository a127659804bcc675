/*
 * Builds the inline toolbars that edit table cells and tree nodes inside the grid, and turns their
 * button clicks into edits submitted to the diagram editor. Each toolbar builder records the
 * selected widget ids in Jg1O under the panel it returns. Each click handler reads those ids back
 * through the clicked button, filters Widgets down to the table cells or tree nodes they name, and
 * hands them to a static helper. The helpers cast the editor and target to Mc1u and Table, check
 * the selection, and submit one edit through ycM1. Deletions that would remove every row, every
 * column or every child of the tree root are refused with a message instead of an edit.
 */
using System;
using System.Collections.Generic;
using sNSp;
using RAki;
using Quaratia.DocumentModel.Objects;
using vyxV;
using Lc1K;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using b14t;
using oOIL;
using pU1q;
using v1Gq;
using LVaf;
using XOFN;
using hOM0;
using AIVB;
using lLQ0;
using B12G;
using R1w1;
using eI6b;

namespace YgcR
{
  public partial class XgcC: WUWq.GridDefinition, OAkb, iVn9.sVns
  {
    /// <summary>
    /// Returns a panel of six regular-size buttons: insert row above, insert row below, delete
    /// rows, insert column left, insert column right and delete columns. No button stores the ids
    /// itself, so every handler depends on the Jg1O entry written for the panel.
    /// </summary>
    YOFg ogII(ICollection<string> widgetIds)
    {
      wOMe panel = new wOMe(false, 0d, true);
      // The handlers look the selection up in Jg1O with the key vO9I gives for the clicked button,
      // so this entry must exist before any button is clicked.
      Jg1O[panel]=widgetIds;
      zOIq insertRowAbove = new zOIq();
      insertRowAbove.nOIp(ControlSize.Regular);
      insertRowAbove.JOyk(false);
      insertRowAbove.Image=HU1M.NUsg();
      insertRowAbove.ToolTip=sIVi.UIVh(ELQe.ULf1(86330));
      insertRowAbove.GOLJ(new EventHandler<c14w>(OnInsertRowAbove));
      zOIq insertRowBelow = new zOIq();
      insertRowBelow.nOIp(ControlSize.Regular);
      insertRowBelow.JOyk(false);
      insertRowBelow.Image=HU1M.zUsc();
      insertRowBelow.ToolTip=sIVi.UIVh(ELQe.ULf1(86366));
      insertRowBelow.GOLJ(new EventHandler<c14w>(OnInsertRowBelow));
      zOIq deleteRows = new zOIq();
      deleteRows.nOIp(ControlSize.Regular);
      deleteRows.JOyk(false);
      deleteRows.Image=HU1M.HUsI();
      deleteRows.ToolTip=sIVi.UIVh(ELQe.ULf1(86402));
      deleteRows.GOLJ(new EventHandler<c14w>(OnDeleteRows));
      zOIq insertColumnLeft = new zOIq();
      insertColumnLeft.nOIp(ControlSize.Regular);
      insertColumnLeft.JOyk(false);
      insertColumnLeft.Image=HU1M.CUs1();
      insertColumnLeft.ToolTip=sIVi.UIVh(ELQe.ULf1(86426));
      insertColumnLeft.GOLJ(new EventHandler<c14w>(OnInsertColumnLeft));
      zOIq insertColumnRight = new zOIq();
      insertColumnRight.nOIp(ControlSize.Regular);
      insertColumnRight.JOyk(false);
      insertColumnRight.Image=HU1M.sUsO();
      insertColumnRight.ToolTip=sIVi.UIVh(ELQe.ULf1(86466));
      insertColumnRight.GOLJ(new EventHandler<c14w>(OnInsertColumnRight));
      zOIq deleteColumns = new zOIq();
      deleteColumns.nOIp(ControlSize.Regular);
      deleteColumns.JOyk(false);
      deleteColumns.Image=HU1M.VUsM();
      deleteColumns.ToolTip=sIVi.UIVh(ELQe.ULf1(86508));
      deleteColumns.GOLJ(new EventHandler<c14w>(OnDeleteColumns));
      panel.WOFX(new[]{insertRowAbove, insertRowBelow, deleteRows, insertColumnLeft, insertColumnRight, deleteColumns});
      return panel;
    }

    /// <summary>
    /// Calls SelectionFilter typed to TableCell over Widgets and the ids; delete actions use this
    /// whole result, while inserts narrow it through jgI1.
    /// </summary>
    IEnumerable<TableCell> MgIy(ICollection<string> widgetIds)
    {
      return eIpl.DiagramObjectExtensions.SelectionFilter<TableCell>(Widgets, widgetIds);
    }

    /// <summary>
    /// Reduces the filtered cells to the one TableCell that WV7Y yields; the insert handlers use it
    /// as the anchor for row and column positions.
    /// </summary>
    TableCell jgI1(ICollection<string> widgetIds)
    {
      return eVaz.mVap.WV7Y<TableCell>(MgIy(widgetIds));
    }

    /// <summary>
    /// Hands the cells of row index to the editor's ncMp with false and true; SgI9 does the same
    /// for a column with false and false.
    /// </summary>
    public static void jgIU(object editor, object table, int index)
    {
      ((Mc1u)editor).ncMp(((Table)table).GetCellsWithRow(index), false, true);
    }

    void OnInsertRowAbove(object sender, EventArgs e)
    {
      InsertRowAbove(jgI1(Jg1O[((zOIq)sender).vO9I()]));
    }

    void InsertRowAbove(TableCell cell)
    {
      int row;
      row=cell.Row;
      // Inserting above puts the new row at the anchor's own index, so the anchor row moves down;
      // a cell in row 3 gives index 3 and reference 3.
      jgIL(DiagramEditor, cell.ContainingTable, row, row);
    }

    void OnInsertRowBelow(object sender, EventArgs e)
    {
      InsertRowBelow(jgI1(Jg1O[((zOIq)sender).vO9I()]));
    }

    void InsertRowBelow(TableCell cell)
    {
      int row;
      row=cell.Row;
      // Inserting below uses row+1 but keeps the anchor row as reference, so a cell in row 3 gives
      // index 4 and reference 3.
      jgIL(DiagramEditor, cell.ContainingTable, row+1, row);
    }

    /// <summary>
    /// Wraps the insert in a RowColumnEdit of count rows, 1 by default, and submits it with true;
    /// editor must be an Mc1u and table a Table, or the casts throw.
    /// </summary>
    public static void jgIL(object editor, object table, int index, int referenceIndex, int count=1)
    {
      ((Mc1u)editor).ycM1(new Table.RowColumnEdit((Table)table, index, referenceIndex, count, Table.RowColumnEditAction.InsertRow), true);
    }

    void OnDeleteRows(object sender, EventArgs e)
    {
      TgIs(DiagramEditor, MgIy(Jg1O[((zOIq)sender).vO9I()]));
    }

    public static void TgIs(object editor, IEnumerable<TableCell> cells, MenuObject menu=null)
    {
      Table table;
      List<int> rows;
      // lVD1 turns the sequence into a list, so the filter over Widgets runs once although it is
      // read twice below.
      cells=eVaz.mVap.lVD1<TableCell>(cells);
      // The table comes from the first cell only; cells from other tables still add their row
      // numbers to the list.
      table=eVaz.mVap.First<TableCell>(cells).ContainingTable;
      rows=eVaz.mVap.lVD1<int>(eVaz.mVap.hVCN<int>(eVaz.mVap.Select<TableCell, int>(cells, cell=>cell.Row)));
      if (eVaz.mVap.owv(rows)) {
      return;
      }
      // A row list as long as the table's row count is refused with a message, so this path never
      // submits an edit that deletes every row.
      if (rows.Count==table.Rows) {
      C123.u12S(sIVi.UIVh(ELQe.ULf1(86538)));
      return;
      }
      // Sorting and then reversing leaves the rows in descending order, so 1, 4, 2 becomes 4, 2,
      // 1, and the highest rows come first in the edit's list.
      rows.Sort();
      rows.Reverse();
      ((Mc1u)editor).ycM1(new Table.RowColumnEdit(table, rows, Table.RowColumnEditAction.DeleteRow, menu), true);
    }

    public static void SgI9(object editor, object table, int index)
    {
      ((Mc1u)editor).ncMp(((Table)table).GetCellsWithColumn(index), false, false);
    }

    void OnInsertColumnLeft(object sender, EventArgs e)
    {
      InsertColumnLeft(jgI1(Jg1O[((zOIq)sender).vO9I()]));
    }

    void InsertColumnLeft(TableCell cell)
    {
      int column;
      column=cell.Column;
      // Inserting left mirrors inserting above: the new column takes the anchor's index, with the
      // anchor column as reference.
      QgIi(DiagramEditor, cell.ContainingTable, column, column);
    }

    void OnInsertColumnRight(object sender, EventArgs e)
    {
      InsertColumnRight(jgI1(Jg1O[((zOIq)sender).vO9I()]));
    }

    void InsertColumnRight(TableCell cell)
    {
      int column;
      column=cell.Column;
      // Inserting right uses column+1 with the anchor column as reference; a cell in column 0
      // gives index 1 and reference 0.
      QgIi(DiagramEditor, cell.ContainingTable, column+1, column);
    }

    public static void QgIi(object editor, object table, int index, int referenceIndex, int count=1)
    {
      ((Mc1u)editor).ycM1(new Table.RowColumnEdit((Table)table, index, referenceIndex, count, Table.RowColumnEditAction.InsertColumn), true);
    }

    void OnDeleteColumns(object sender, EventArgs e)
    {
      OgIY(DiagramEditor, MgIy(Jg1O[((zOIq)sender).vO9I()]));
    }

    /// <summary>
    /// Column version of TgIs: one list, the first cell's table, refusal with the same message when
    /// every column is selected, then descending order; menu is passed to the edit unchanged.
    /// </summary>
    public static void OgIY(object editor, IEnumerable<TableCell> cells, MenuObject menu=null)
    {
      Table table;
      List<int> columns;
      cells=eVaz.mVap.lVD1<TableCell>(cells);
      table=eVaz.mVap.First<TableCell>(cells).ContainingTable;
      columns=eVaz.mVap.lVD1<int>(eVaz.mVap.hVCN<int>(eVaz.mVap.Select<TableCell, int>(cells, cell=>cell.Column)));
      if (eVaz.mVap.owv(columns)) {
      return;
      }
      if (columns.Count==table.Columns) {
      C123.u12S(sIVi.UIVh(ELQe.ULf1(86538)));
      return;
      }
      columns.Sort();
      columns.Reverse();
      ((Mc1u)editor).ycM1(new Table.RowColumnEdit(table, columns, Table.RowColumnEditAction.DeleteColumn, menu), true);
    }

    /// <summary>
    /// lgI3 and tgIG differ only in the flag given to SubmenuEdit.GetEdit, true here and false in
    /// tgIG.
    /// </summary>
    public static void lgI3(object editor, object submenu)
    {
      ((Mc1u)editor).ycM1(SubmenuEdit.GetEdit(submenu, true), true);
    }

    public static void tgIG(object editor, object submenu)
    {
      ((Mc1u)editor).ycM1(SubmenuEdit.GetEdit(submenu, false), true);
    }

    /// <summary>
    /// The expander is keyed by itself in both maps: Jg1O holds the ids and lg1A marks it as
    /// ExpandCollapse.
    /// </summary>
    YOFg xgIE(ICollection<string> widgetIds)
    {
      var expander=new rVUL(this, widgetIds);
      Jg1O[expander]=widgetIds;
      lg1A[expander]=WidgetSpecificProps.ExpandCollapse;
      return expander;
    }

    /// <summary>
    /// Does nothing unless kgyd() returns true; otherwise maps each selected tree node through
    /// action and submits all results together as one CompositeEdit through XgVG.
    /// </summary>
    void fgIw(ICollection<string> widgetIds, gVah<TreeNodeObject, D1wy> action)
    {
      if (!kgyd())
      return;
      XgVG(new CompositeEdit(eVaz.mVap.DVkI(eVaz.mVap.Select(sgIh(widgetIds), action))), true);
    }

    YOFg ygIt(ICollection<string> widgetIds)
    {
      var iconPicker=new LV1l(this, widgetIds);
      // Unlike the expander, the icon picker is registered under the object tV1k returns, not
      // under the picker itself.
      Jg1O[iconPicker.tV1k()]=widgetIds;
      lg1A[iconPicker.tV1k()]=WidgetSpecificProps.TreeNodeIcon;
      return iconPicker;
    }

    /// <summary>
    /// Submits an Icon edit only when the dialog closes with OK and KNuy() is true; any other
    /// outcome changes nothing.
    /// </summary>
    public static void GgId(object editor, IEnumerable<TreeNodeObject> nodes)
    {
      TNS2 dialog;
      TreeNodeObjectEdit edit;
      nodes=eVaz.mVap.lVD1<TreeNodeObject>(nodes);
      // The dialog starts from the Normal style of the nodes' icon image boxes, looked up by
      // GetNormalOrInstanceStyle and passed through IO2r.
      dialog=new TNS2(eIpl.DiagramObjectExtensions.GetNormalOrInstanceStyle(eVaz.mVap.Select<TreeNodeObject, ImageBox>(nodes, node=>node.IconImageBox), ELQe.ULf1(86590), Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal).IO2r());
      dialog.DNuA(nodes);
      if (dialog.cNUw()==AxDialogResult.OK && dialog.KNuy()) {
      // The edit's targets come from the dialog's ANuF rather than from nodes, and its new image
      // is the dialog's Image.
      edit=new TreeNodeObjectEdit(new tyxc(dialog.ANuF), TreeNodeObjectEditType.Icon);
      edit.NewImage=dialog.Image;
      ((Mc1u)editor).ycM1(edit, true);
      }
    }

    /// <summary>
    /// Builds the horizontal tree-node toolbar with eight buttons: insert before, insert after,
    /// insert child, delete, move up, move down, indent and outdent; Jg1O registration works as in
    /// the table panel.
    /// </summary>
    YOFg qgIm(ICollection<string> widgetIds)
    {
      wOMe panel = new wOMe(true, 0d, true){Vertical=false};
      panel.IOM4(0d);
      Jg1O[panel]=widgetIds;
      zOIq insertBefore = new zOIq();
      insertBefore.nOIp(ControlSize.Regular);
      insertBefore.JOyk(false);
      insertBefore.Image=HU1M.HUF4();
      insertBefore.ToolTip=sIVi.UIVh(ELQe.ULf1(86644));
      insertBefore.GOLJ(new EventHandler<c14w>(OnInsertSiblingBefore));
      zOIq insertAfter = new zOIq();
      insertAfter.nOIp(ControlSize.Regular);
      insertAfter.JOyk(false);
      insertAfter.Image=HU1M.BUFJ();
      insertAfter.ToolTip=sIVi.UIVh(ELQe.ULf1(86684));
      insertAfter.GOLJ(new EventHandler<c14w>(OnInsertSiblingAfter));
      zOIq insertChild = new zOIq();
      insertChild.nOIp(ControlSize.Regular);
      insertChild.JOyk(false);
      insertChild.Image=HU1M.aUFP();
      insertChild.ToolTip=sIVi.UIVh(ELQe.ULf1(86722));
      insertChild.GOLJ(new EventHandler<c14w>(OnInsertChild));
      zOIq deleteNodes = new zOIq();
      deleteNodes.nOIp(ControlSize.Regular);
      deleteNodes.JOyk(false);
      deleteNodes.Image=HU1M.lUFp();
      deleteNodes.ToolTip=sIVi.UIVh(ELQe.ULf1(36654));
      deleteNodes.GOLJ(new EventHandler<c14w>(OnDeleteNodes));
      zOIq moveUp = new zOIq();
      moveUp.nOIp(ControlSize.Regular);
      moveUp.JOyk(false);
      moveUp.Image=HU1M.move_dynamic_panel_state_up;
      moveUp.ToolTip=sIVi.UIVh(ELQe.ULf1(36614));
      moveUp.GOLJ(new EventHandler<c14w>(OnMoveNodesUp));
      zOIq moveDown = new zOIq();
      moveDown.nOIp(ControlSize.Regular);
      moveDown.JOyk(false);
      moveDown.Image=HU1M.move_dynamic_panel_state_down;
      moveDown.ToolTip=sIVi.UIVh(ELQe.ULf1(36632));
      moveDown.GOLJ(new EventHandler<c14w>(OnMoveNodesDown));
      zOIq indent = new zOIq();
      indent.nOIp(ControlSize.Regular);
      indent.JOyk(false);
      indent.Image=HU1M.indent_16;
      indent.ToolTip=sIVi.UIVh(ELQe.ULf1(36538));
      indent.GOLJ(new EventHandler<c14w>(OnIndentNodes));
      zOIq outdent = new zOIq();
      outdent.nOIp(ControlSize.Regular);
      outdent.JOyk(false);
      outdent.Image=HU1M.outdent_16;
      outdent.ToolTip=sIVi.UIVh(ELQe.ULf1(36554));
      outdent.GOLJ(new EventHandler<c14w>(pgI7));
      panel.WOFX(new[]{insertBefore, insertAfter, insertChild, deleteNodes, moveUp, moveDown, indent, outdent});
      return panel;
    }

    IEnumerable<TreeNodeObject> sgIh(ICollection<string> widgetIds)
    {
      return eIpl.DiagramObjectExtensions.SelectionFilter<TreeNodeObject>(Widgets, widgetIds);
    }

    /// <summary>
    /// Narrows the tree-node selection with WV7Y to the single value the three insert handlers pass
    /// on.
    /// </summary>
    FI6j PgIo(ICollection<string> widgetIds)
    {
      return eVaz.mVap.WV7Y<TreeNodeObject>(sgIh(widgetIds));
    }

    void OnInsertSiblingBefore(object sender, EventArgs e)
    {
      // The three insert handlers act on one node and differ only in the edit type given to DgIR.
      DgIR(DiagramEditor, PgIo(Jg1O[((zOIq)sender).vO9I()]), TreeNodeObjectEditType.InsertSiblingBefore);
    }

    void OnInsertSiblingAfter(object sender, EventArgs e)
    {
      DgIR(DiagramEditor, PgIo(Jg1O[((zOIq)sender).vO9I()]), TreeNodeObjectEditType.InsertSiblingAfter);
    }

    void OnInsertChild(object sender, EventArgs e)
    {
      DgIR(DiagramEditor, PgIo(Jg1O[((zOIq)sender).vO9I()]), TreeNodeObjectEditType.InsertChild);
    }

    void OnDeleteNodes(object sender, EventArgs e)
    {
      mgIe(DiagramEditor, sgIh(Jg1O[((zOIq)sender).vO9I()]));
    }

    /// <summary>
    /// Example: if the tree root has 3 children and all 3 are selected, the message is shown and
    /// nothing is deleted; selecting 2 of them deletes both in one Delete edit.
    /// </summary>
    public static void mgIe(object editor, IEnumerable<TreeNodeObject> nodes)
    {
      List<TreeNodeObject> selected;
      TreeNodeObject parent;
      selected=eVaz.mVap.lVD1<TreeNodeObject>(nodes);
      if (!WgI0(selected))
      return;
      // Only the first node's parent is read; the parents of the other nodes are not checked.
      parent=selected[0].ParentNode;
      if (parent.IsTreeRoot && selected.Count == parent.NumberChildren) {
      C123.u12S(sIVi.UIVh(ELQe.ULf1(86538)));
      return;
      }
      IgI6(editor, selected, TreeNodeObjectEditType.Delete);
    }

    /// <summary>
    /// Requires yV7Q to accept the list and the first node to have a parent, which guards the
    /// ParentNode reads in mgIe.
    /// </summary>
    static bool WgI0(IList<TreeNodeObject> nodes)
    {
      return eVaz.mVap.yV7Q<TreeNodeObject>(nodes)&&nodes[0].ParentNode!=null;
    }

    void OnMoveNodesUp(object sender, EventArgs e)
    {
      sgIX(DiagramEditor, sgIh(Jg1O[((zOIq)sender).vO9I()]));
    }

    public static void sgIX(object editor, IEnumerable<TreeNodeObject> nodes)
    {
      List<TreeNodeObject> selected;
      selected=eVaz.mVap.lVD1<TreeNodeObject>(nodes);
      if (VgIZ(selected)) {
      IgI6(editor, selected, TreeNodeObjectEditType.MoveUp);
      }
    }

    /// <summary>
    /// A move up is allowed only when every node's index is above 0; with nodes at 0 and 2, the
    /// node at 0 blocks the whole move.
    /// </summary>
    static bool VgIZ(IList<TreeNodeObject> nodes)
    {
      return eVaz.mVap.yV7Q<TreeNodeObject>(nodes)&&eVaz.mVap.All<TreeNodeObject>(nodes, node=>node.IndexInParent()>0);
    }

    void OnMoveNodesDown(object sender, EventArgs e)
    {
      hgIu(DiagramEditor, sgIh(Jg1O[((zOIq)sender).vO9I()]));
    }

    public static void hgIu(object editor, IEnumerable<TreeNodeObject> nodes)
    {
      List<TreeNodeObject> selected;
      selected=eVaz.mVap.lVD1<TreeNodeObject>(nodes);
      if (KgIK(selected)) {
      IgI6(editor, selected, TreeNodeObjectEditType.MoveDown);
      }
    }

    static bool KgIK(IList<TreeNodeObject> nodes)
    {
      if (eVaz.mVap.yV7Q<TreeNodeObject>(nodes)==false) {
      return false;
      }
      // last is the final child index under the first node's parent; with 5 children last is 4,
      // and a selected node at 4 blocks the move down.
      int last=nodes[0].ParentNode.NumberChildren - 1;
      return eVaz.mVap.All<TreeNodeObject>(nodes, node=>node.IndexInParent()<last);
    }

    void OnIndentNodes(object sender, EventArgs e)
    {
      mgIa(DiagramEditor, sgIh(Jg1O[((zOIq)sender).vO9I()]));
    }

    /// <summary>
    /// Submits one Indent edit for the whole selection, and only when xgIk accepts the list.
    /// </summary>
    public static void mgIa(object editor, IEnumerable<TreeNodeObject> nodes)
    {
      List<TreeNodeObject> selected = eVaz.mVap.lVD1<TreeNodeObject>(nodes);
      if (xgIk(selected)) {
      IgI6(editor, selected, TreeNodeObjectEditType.Indent);
      }
    }
  }
}
