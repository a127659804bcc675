/*
 * Part of a diagram mode that creates and removes per-object controllers and hot zones, copies
 * inline links and table-cell ranges, pastes into a selected table, and drives point-by-point
 * vector-shape drawing from mouse events. Controllers are kept in six dictionaries keyed by
 * document object, while other handlers live in the mode's hot-zone collection, keyed through
 * EmsJ(). Drawing state is the active shape controller: MouseDown starts a shape or adds points,
 * MouseMove updates it under OpenPen, and MouseUp flushes the edit and unlocks the editor.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace lMo
{
  public partial class IMY : cSr.DiagramMode
  {
    #region Controllers

    /// <summary>
    /// Type tests run in a fixed order and return at the first match, so an object matching several
    /// types gets only the first controller. Assigning through the indexer replaces any controller
    /// already stored for the same object instead of throwing. Types not listed get nothing.
    /// </summary>
    public void MakeController(YJv.oJ2 obj)
    {
      var vectorShape = obj as VectorShape;
      if (vectorShape != null) {
        // Vector shapes and image boxes also get a PWD hot zone before their adorner is stored.
        when_key_left(vectorShape);
        vectorShapeAdorners[vectorShape] = new OSb.VSR(vectorShape, this);
        return;
      }
      var imageBox = obj as ImageBox;
      if (imageBox != null) {
        when_key_left(imageBox);
        imageBoxAdorners[imageBox] = new IMY.dWp(imageBox, this);
        return;
      }
      var dynamicPanel = obj as DynamicPanel;
      if (dynamicPanel != null) {
        AddHotZone(new IMY.EWX(dynamicPanel, this));
        return;
      }
      var screenshot = obj as Screenshot;
      if (screenshot != null) {
        AddHotZone(new IMY.yWU(screenshot, this));
        return;
      }
      var selectionButton = obj as SelectionButton;
      if (selectionButton != null) {
        AddHotZone(new IMY.DWg(selectionButton, this));
        return;
      }
      var connector = obj as Connector;
      if (connector != null) {
        // Segments are initialized only when not yet initialized, and always before the MWI
        // controller is constructed.
        if (!connector.Initialized) {
          connector.InitializeSegments();
        }
        connectorAdorners[connector] = new IMY.MWI(connector, this);
        return;
      }
      var table = obj as Table;
      if (table != null) {
        tableAdorners[table] = new dS4.SSL(table, this, false);
        return;
      }
      var menu = obj as MenuObject;
      if (menu != null) {
        menuAdorners[menu] = new vMr.WMI(menu, this);
        return;
      }
      var treeNode = obj as TreeNodeObject;
      if (treeNode != null) {
        treeNodeAdorners[treeNode] = new ES6.FSZ(treeNode, this);
      }
    }

    /// <summary>
    /// Every YMN hot zone goes through RemoveHandler, then all six dictionaries are emptied; unlike
    /// RemoveController, Clear is not called on the stored controllers here.
    /// </summary>
    public void ClearControllers()
    {
      foreach (var handler in Wgh.zgc.ITqD<tMk.YMN>(AllHotZones)) {
        RemoveHandler(handler);
      }
      vectorShapeAdorners.Clear();
      tableAdorners.Clear();
      menuAdorners.Clear();
      treeNodeAdorners.Clear();
      imageBoxAdorners.Clear();
      connectorAdorners.Clear();
    }

    /// <summary>
    /// Hot zones registered under the object's EmsJ() key are removed first, then the type-specific
    /// controller. An image box is only dropped from its dictionary, without Clear.
    /// </summary>
    public void RemoveController(YJv.oJ2 obj)
    {
      foreach (var handler in Wgh.zgc.ITqD<tMk.YMN>(GetHotZones(obj.EmsJ()))) {
        RemoveHandler(handler);
      }
      var vectorShape = obj as VectorShape;
      if (vectorShape != null) {
        Dispose<VectorShape, OSb.VSR>(vectorShape, vectorShapeAdorners);
        return;
      }
      var table = obj as Table;
      if (table != null) {
        Dispose<Table, dS4.SSL>(table, tableAdorners);
        return;
      }
      var menu = obj as MenuObject;
      if (menu != null) {
        Dispose<MenuObject, vMr.WMI>(menu, menuAdorners);
        return;
      }
      var treeNode = obj as TreeNodeObject;
      if (treeNode != null) {
        Dispose<TreeNodeObject, ES6.FSZ>(treeNode, treeNodeAdorners);
        return;
      }
      var connector = obj as Connector;
      if (connector != null) {
        Dispose<Connector, IMY.MWI>(connector, connectorAdorners);
        return;
      }
      var imageBox = obj as ImageBox;
      if (imageBox != null) {
        imageBoxAdorners.Remove(imageBox);
      }
    }

    /// <summary>
    /// An absent key is a no-op; a present controller is cleared before its entry is removed.
    /// </summary>
    private static void Dispose<TKey, Controller>(TKey key, 
           Dictionary<TKey,Controller> dictionary) where TKey:YJv.oJ2 where Controller:fM3.UMV
    {
      if(dictionary.ContainsKey(key))
      {
        dictionary[key].Clear();
        dictionary.Remove(key);
      }
    }

    private void when_key_left(YJv.oJ2 obj)
    {
      AddHotZone(new IMY.PWD(obj, this));
    }

    public void RemoveHandler(tMk.YMN handler)
    {
      // The handler is cleared before it is passed to RemoveHotZone.
      handler.Clear();
      RemoveHotZone(handler);
    }
    #endregion

    /// <summary>
    /// Only an InlineLink is handled: its AttributedString is written into a new b24 and handed to
    /// the service from qCt5. Any other object returns false with no side effect.
    /// </summary>
    public bool Copy(YJv.oJ2 obj)
    {
      var link = obj as InlineLink;
      if (link == null) {
        return false;
      }
      var data = new I2Z.b24(false);
      DalvoBex.LxHj.imGP(link.AttributedString, data);
      AppRuntime.AppHost.Services.qCt5().mCnH(data);
      return true;
    }

    /// <summary>
    /// Returns null, with csv null, when prs holds for the list or the first item is not a
    /// TableCell; the whole table is then copied and trimmed to the selection's rectangle.
    /// </summary>
    internal static gYu.LYq CopyTableCells(IEnumerable<YJv.oJ2> objects, object context, out string csv)
    {
      csv = null;
      List<YJv.oJ2> cells = Wgh.zgc.ITqD<YJv.oJ2>(objects);
      if (Wgh.zgc.prs(cells)) {
        return null;
      }
      var firstCell = cells[0] as TableCell;
      if (firstCell == null) {
        return null;
      }
      Table table = firstCell.ContainingTable;
      int firstRow, firstColumn, lastRow, lastColumn;
      // The four bounds of the selected cells come back as out values and set the trimmed size.
      gM2.bM9.zyWQ(cells, out firstRow, out firstColumn, out lastRow, out lastColumn);
      int rowCount = lastRow - firstRow + 1;
      int columnCount = lastColumn - firstColumn + 1;
      var copy = (Table)table.Copy(table.Vmsi());
      // Unselected cells are marked using the original indices, so this must run before any
      // deletion shifts them; unselected cells inside the rectangle stay in the result as
      // empty-paste cells.
      for (int row = 0; row < copy.Rows; row++) {
        for (int column = 0; column < copy.Columns; column++) {
          if (!cells.Contains(table.GetCell(row, column))) {
            copy.GetCell(row, column).IsEmptyPaste = true;
          }
        }
      }
      // Example: a 5x4 table with rows 1..2 and columns 1..3 selected gives rowCount 2 and
      // columnCount 3. Rows 4 and 3 are deleted from the end and no column is beyond 3. Row 0 is
      // then deleted once, leaving 2 rows, and column 0 once, leaving 3 columns.
      for (int row = table.Rows - 1; row > lastRow; row--) {
        copy.DeleteRow(row);
      }
      for (int column = table.Columns - 1; column > lastColumn; column--) {
        copy.DeleteColumn(column);
      }
      while (copy.Rows > rowCount) {
        copy.DeleteRow(0);
      }
      while (copy.Columns > columnCount) {
        copy.DeleteColumn(0);
      }
      csv = copy.GetCsv();
      // The cast throws InvalidCastException if context is not an hdw.Xdn.
      var result = new gYu.LYq(table.Vmsi(), ((hdw.Xdn)context).qCQ9());
      result.N0Pw(copy);
      return result;
    }

    /// <summary>
    /// Returns the controller member of the first SSL.OWJ hot zone found among those under the
    /// table's key; the two methods below do the same for tree nodes and vector shapes.
    /// </summary>
    public dS4.SSL GetTableController(Table table)
    {
      return Wgh.zgc.First<dS4.SSL.OWJ>(Wgh.zgc.ATu5<dS4.SSL.OWJ>(GetHotZones(table.EmsJ()))).Oyp9;
    }

    public ES6.FSZ GetTreeNodeController(TreeNodeObject treeNode)
    {
      return Wgh.zgc.First<ES6.FSZ.dWc>(Wgh.zgc.ATu5<ES6.FSZ.dWc>(GetHotZones(treeNode.EmsJ()))).eyXy;
    }

    public OSb.VSR GetVectorShapeController(VectorShape vectorShape)
    {
      return Wgh.zgc.First<OSb.VSR.YW2>(Wgh.zgc.ATu5<OSb.VSR.YW2>(GetHotZones(vectorShape.EmsJ()))).SyXi();
    }

    internal OSb.VSR ActiveShapeController
    {
      get { return activeVectorShapeAdorner; }
      private set { activeVectorShapeAdorner = value; }
    }

    /// <summary>
    /// Unlike the private setter, this also raises the hot-zones-changed notification.
    /// </summary>
    internal void SetActiveShapeController(OSb.VSR controller)
    {
      ActiveShapeController = controller;
      RaiseHotZonesChanged();
    }

    /// <summary>
    /// Once a press passes IsPressIgnored, it always returns true. A right button does nothing, no
    /// active controller starts a shape, and GyO8 adds a point. PyRQ adds a point and completes,
    /// yyOG completes without adding, and otherwise a point is added.
    /// </summary>
    public override bool MouseDown(QvZ.Sv4 e, Ix7j.jx7C canvas)
    {
      if (IsPressIgnored(e.HvP5())) {
        return false;
      }
      if (G2e.a2K.Right(e.HvP5())) {
        return true;
      }
      if (ActiveShapeController == null) {
        StartShape(e.nvPA());
        return true;
      }
      if (ActiveShapeController.GyO8()) {
        AddPoint(e.nvPA());
        return true;
      }
      if (ActiveShapeController.PyRQ()) {
        AddPoint(e.nvPA());
        CompleteShape();
        return true;
      }
      if (ActiveShapeController.yyOG(e.nvPA())) {
        CompleteShape();
        return true;
      }
      AddPoint(e.nvPA());
      return true;
    }

    /// <summary>
    /// The controller stays active after completion; only its flags are set.
    /// </summary>
    private void CompleteShape()
    {
      DrawingMode.ThirdTool.CyxT();
      ActiveShapeController.eyOd(true);
      ActiveShapeController.yyRL = true;
    }

    /// <summary>
    /// The new shape starts with one control point at StartPoint, wrapped in a list of lists. It is
    /// added inside the yMn2 scope, and only then is its controller looked up. The added result
    /// goes to nyOC with true, whereas AddPoint passes false and null.
    /// </summary>
    private void StartShape(double position)
    {
      var shape = new VectorShape(Editor.Diagram.Vmsi(), Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
      shape.ForceStrokeVisible(nxAg.NxAU.kmFW());
      shape.SetLocSizeAndControlPoints(Wgh.zgc.WTqS<List<CxA6.lxAZ>>(Wgh.zgc.WTqS<CxA6.lxAZ>(new CxA6.lxAZ(StartPoint, false))), false);
      shape.GetAndClearInvalidArea();
      Qc5.tcg added = null;
      using (Editor.yMn2()) {
        added = (Qc5.tcg)Editor.qMYv(shape);
      }
      ActiveShapeController = Editor.pMp3().GetVectorShapeController(shape);
      ActiveShapeController.HyRZ(false);
      ActiveShapeController.nyOC(StartPoint, position, true, added);
    }

    private void AddPoint(double position)
    {
      // The lock set here is released in MouseUp.
      Editor.SetLocked(true);
      ActiveShapeController.nyOC(StartPoint, position, false, null);
    }

    /// <summary>
    /// A press is ignored when the editor check fails. Under OpenPen it is always accepted. Otherwise
    /// it is accepted only if Pen holds and the active controller reports PyRQ.
    /// </summary>
    private bool IsPressIgnored(Quaratia.Platform.AxMouseButtons buttons)
    {
      if (!Editor.IsEditable()) {
        return true;
      }
      if (jSk.DiagramModeExtMethods.OpenPen(ActiveTool)) {
        return false;
      }
      if (!jSk.DiagramModeExtMethods.Pen(ActiveTool)) {
        return true;
      }
      // Execution reaches this line only when Pen holds, and it dereferences
      // ActiveShapeController without a null check, so a controller must already be active here.
      return !ActiveShapeController.PyRQ();
    }

    /// <summary>
    /// Acts only with an active controller under OpenPen and always returns false. With the left
    /// button down, CyOD runs only when the pointer differs from StartPoint; without it, iyOl
    /// tracks the pointer.
    /// </summary>
    public override bool MouseMove(QvZ.Sv4 e, Ix7j.jx7C canvas)
    {
      if (!Editor.IsEditable()) {
        return false;
      }
      if (ActiveShapeController == null) {
        return false;
      }
      if (!jSk.DiagramModeExtMethods.OpenPen(ActiveTool)) {
        return false;
      }
      if (G2e.a2K.Left(e.HvP5())) {
        if (StartPoint != Editor.mMzT()) {
          ActiveShapeController.CyOD(Editor.mMzT(), StartPoint, canvas);
        }
      }
      else {
        ActiveShapeController.iyOl(Editor.mMzT(), canvas);
      }
      return false;
    }

    /// <summary>
    /// Uses the same press filtering as MouseDown, then flushes the edit, unlocks the editor locked
    /// by AddPoint, and calls LyOE on the active controller.
    /// </summary>
    public override bool MouseUp(QvZ.Sv4 e, Ix7j.jx7C canvas)
    {
      if (IsPressIgnored(e.HvP5())) {
        return false;
      }
      if (G2e.a2K.Right(e.HvP5())) {
        return true;
      }
      FlushEdit();
      Editor.SetLocked(false);
      Editor.Client.tRn();
      ActiveShapeController.LyOE();
      return true;
    }

    public override void MouseLeave()
    {
      // Only under OpenPen with an active controller is fyO9(true) called.
      if (jSk.DiagramModeExtMethods.OpenPen(ActiveTool)) {
        var controller = ActiveShapeController;
        if (controller != null) {
          controller.fyO9(true);
        }
      }
    }

    /// <summary>
    /// Pasting happens only when PTqx holds for the selection and the first selected item's R0Tc is
    /// a Table; the work goes to that table's controller, otherwise false.
    /// </summary>
    public bool Paste(List<YJv.oJ2> objects)
    {
      if (Wgh.zgc.PTqx<YJv.oJ2>(Selection)) {
        var table = Selection[0].R0Tc() as Table;
        if (table != null) {
          GetTableController(table).Paste(objects);
          return true;
        }
      }
      return false;
    }

    public bool Paste(string text, Y2a.I2u attrString)
    {
      if (Wgh.zgc.PTqx<YJv.oJ2>(Selection)) {
        var table = Selection[0].R0Tc() as Table;
        if (table != null) {
          GetTableController(table).Paste(text, attrString);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The mode always reports itself busy.
    /// </summary>
    public override bool IsBusy
    {
      get
      {
        return true;
      }
    }
  }
}
