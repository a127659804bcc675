/*
 * Handles commands that edit the selected document objects: a custom preview image on inline
 * frames, selection buttons, radio-button group names, connector reflow and connector type, and
 * the selected table cell range. The public edit methods take an optional id collection and pass
 * it with rOYF(true) to OfTypeNames to pick the targets. They then hand a value and two delegates
 * to fOYy, or collect ConnEdit objects into a CompositeEdit for fOYJ. Table handling shares static
 * state: NOeg holds the last table cell, SOeY and LOeq hold a row and a column index, and LOnT
 * rewrites six menu texts from the extent NOnP computes. NOnP and OOnW rely on yOIb, which throws
 * unless the first selected object is a table or a table cell.
 */
namespace LQ5 {

  public abstract partial class rQF {

    /// <summary>
    /// Sets the Custom preview with the given image on the matched inline frames. The image is kept
    /// on a state object so its fsf predicate can be used as a delegate. If All reports true for
    /// every matched frame, the method returns without calling fOYy.
    /// </summary>
    public static void SOny(System.Collections.Generic.ICollection<string> ids, Yl3.ImageAsset image) {
      vj state;
      state = new vj();
      state.imageRef = image;
      // Held as a List so the All check and fOYy work on the same set of frames.
      System.Collections.Generic.List<Quaratia.DocumentModel.Objects.InlineFrame> frames =
          FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.InlineFrame>(CRj.LogicExtensions.OfTypeNames<Quaratia.DocumentModel.Objects.InlineFrame>(rOYF(true), ids));
      if (FHt.jHD.All<Quaratia.DocumentModel.Objects.InlineFrame>(frames, new kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, bool>(state.fsf))) {
        return;
      }
      fOYy<ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.FramePreview, Yl3.ImageAsset>, Quaratia.DocumentModel.Objects.InlineFrame>(frames, new ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.FramePreview, Yl3.ImageAsset>(
        Quaratia.DocumentModel.Objects.FramePreview.Custom, state.imageRef), vg.fjq.fox, vg.fjq.foy);
    }

    /// <summary>
    /// This getter and uOIw give access to jOEP. The setter casts, so a non-null value that is not
    /// a MenuItem throws InvalidCastException.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static erkJ.MenuItem eOIW() {
      return jOEP;
    }

    [System.Runtime.CompilerServices.SpecialName]
    private static void uOIw(object value) {
      jOEP = (erkJ.MenuItem)value;
    }

    private static void lOn4(object sender, object e) {
      mOnd();
    }

    private static void mOnd() {
      fAG.eAq.Vj03(POIc(), FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Screenshot>(Selection));
    }

    private static void cOnk(object sender, object e) {
    }

    private static void gOnA(object sender, object e) {
      fAG.eAq.Uj0F(POIc(), FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Screenshot>(Selection), (bool)((Quaratia.Commands.Command)sender).Value);
    }

    /// <summary>
    /// kOns and qOns both pass null ids, so the targets come from rOYF(true); one writes false and
    /// the other writes true.
    /// </summary>
    private static void kOns(object sender, object e) {
      KOn9(null, false);
    }

    private static void qOnx(object sender, object e) {
      KOn9(null, true);
    }

    /// <summary>
    /// The bool goes to fOYy together with the foz and fpa delegates for every SelectionButton that
    /// OfTypeNames yields.
    /// </summary>
    public static void KOn9(System.Collections.Generic.ICollection<string> ids, bool value) {
      System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.SelectionButton> buttons =
          CRj.LogicExtensions.OfTypeNames<Quaratia.DocumentModel.Objects.SelectionButton>(rOYF(true), ids);
      bool newValue = value;
      fOYy<bool, Quaratia.DocumentModel.Objects.SelectionButton>(buttons, newValue, vg.fjq.foz, vg.fjq.fpa);
    }

    /// <summary>
    /// Gets the current group name from the selected radio buttons through mqOy and shows it in the
    /// dialog. The edit runs only when the dialog returns OK and the new name differs from the
    /// current one.
    /// </summary>
    private static void bOnm(object sender, object e) {
      string current;
      Gvf.yvd dialog;
      current = s1Z.d1B.mqOy<string, Quaratia.DocumentModel.Objects.RadioButton>(FHt.jHD.j2EX<Quaratia.DocumentModel.Objects.RadioButton>(Selection), vg.fjq.fpb);
      dialog = new Gvf.yvd(KOIO(true), current);
      if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK) {
        return;
      }
      if (dialog.i7x4() == current) {
        return;
      }
      lOnU(null, dialog.i7x4());
    }

    /// <summary>
    /// groupName is cast to string, so a value of another type throws. Unlike SOny, the buttons are
    /// updated only when b2eI reports true for the fsg predicate.
    /// </summary>
    public static void lOnU(System.Collections.Generic.ICollection<string> ids, object groupName) {
      vk state;
      state = new vk();
      state.groupName = (string)groupName;
      System.Collections.Generic.List<Quaratia.DocumentModel.Objects.RadioButton> buttons =
          FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.RadioButton>(CRj.LogicExtensions.OfTypeNames<Quaratia.DocumentModel.Objects.RadioButton>(rOYF(true), ids));
      if (FHt.jHD.b2eI<Quaratia.DocumentModel.Objects.RadioButton>(buttons, new kHp.VHP<Quaratia.DocumentModel.Objects.RadioButton, bool>(state.fsg))) {
        fOYy<string, Quaratia.DocumentModel.Objects.RadioButton>(buttons, state.groupName, vg.fjq.fpc, vg.fjq.fpd);
      }
    }

    /// <summary>
    /// This getter and sOIH give access to cOED, with the same casting setter as uOIw.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static erkJ.MenuItem TOIa() {
      return cOED;
    }

    [System.Runtime.CompilerServices.SpecialName]
    private static void sOIH(object value) {
      cOED = (erkJ.MenuItem)value;
    }

    private static void YOnL(object sender, object e) {
      ReflowConnectors();
    }

    public static void ReflowConnectors() {
      fOYJ(oOnh(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Selection)));
    }

    /// <summary>
    /// Builds the edit without applying it; ReflowConnectors passes the result to fOYJ. Connectors
    /// are first filtered with fpe. For each one a ConnEdit is created before AutoReflowInEditor is
    /// set to true. Segments are then batch-initialized for the fpf subset, and middle points are
    /// set up for the fpg subset.
    /// </summary>
    public static yLB.CompositeEdit oOnh(System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Connector> connectors) {
      System.Collections.Generic.List<Quaratia.DocumentModel.Objects.Connector> selected;
      yLB.CompositeEdit edits;
      selected = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Connector>(FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(connectors, vg.fjq.fpe));
      // Starts empty, so an empty input still returns a valid CompositeEdit that holds no edits.
      edits = new yLB.CompositeEdit(new CL3.EditBase[] { });
      foreach (Quaratia.DocumentModel.Objects.Connector connector in selected) {
        edits.Add(new Quaratia.DocumentModel.Objects.ConnEdit(connector, true));
        connector.AutoReflowInEditor = true;
      }
      Quaratia.DocumentModel.Objects.Connector.BatchInitializeSegments(FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(selected, vg.fjq.fpf), false);
      foreach (Quaratia.DocumentModel.Objects.Connector connector in FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.Connector>(selected, vg.fjq.fpg)) {
        connector.InitiateMiddlePoint();
      }
      return edits;
    }

    /// <summary>
    /// A negative typeIndex does nothing. Otherwise one ConnEdit per matched connector goes into a
    /// single CompositeEdit, and fOYJ receives it even when no connectors match.
    /// </summary>
    public static void qOno(System.Collections.Generic.ICollection<string> ids, int typeIndex) {
      if (typeIndex >= 0) {
        Quaratia.Platform.ConnectorType type;
        yLB.CompositeEdit edits;
        type = l50.i5Q.sq3Q[typeIndex];
        edits = new yLB.CompositeEdit(new CL3.EditBase[] { });
        foreach (Quaratia.DocumentModel.Objects.Connector connector in FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.Connector>(CRj.LogicExtensions.OfTypeNames<Quaratia.DocumentModel.Objects.Connector>(rOYF(true), ids))) {
          edits.Add(new Quaratia.DocumentModel.Objects.ConnEdit(connector, type));
        }
        fOYJ(edits);
      }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static Quaratia.DocumentModel.Objects.TableCell XOID() {
      return NOeg;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static void sOIp(object value) {
      NOeg = (Quaratia.DocumentModel.Objects.TableCell)value;
    }

    /// <summary>
    /// Writes the same value to both the row index (SOeY) and the column index (LOeq).
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static void kOIX(int value) {
      LOeq = value;
      SOeY = value;
    }

    /// <summary>
    /// Returns null for anything that is not a TableCell. Otherwise it stores the cell in NOeg and
    /// enables the fph-selected items according to MOIe().
    /// </summary>
    private static Vrk8.mrka hOnf(object target) {
      Quaratia.DocumentModel.Objects.Table table;
      int row;
      int column;
      Quaratia.DocumentModel.Objects.TableCell cell;
      cell = target as Quaratia.DocumentModel.Objects.TableCell;
      if (cell == null) {
        return null;
      }
      table = cell.ContainingTable;
      sOIp(cell);
      foreach (DrkD.irkI item in FHt.jHD.O2EL<DrkD.irkI>(FHt.jHD.Select<urkG.hrkq, DrkD.irkI>(rOEz.WcQz(), vg.fjq.fph))) {
        item.fchP(MOIe());
      }
      // When MOIe() is true, bOEt is enabled only if the table has more than one row, and OOEb
      // only if it has more than one column.
      if (MOIe()) {
        bOEt.fchP(table.Rows != 1);
        OOEb.fchP(table.Columns != 1);
      }
      // Stores the clicked cell's row and column before LOnT refreshes the menu texts.
      table.GetRowColumnIndex(cell, out row, out column);
      SOeY = row;
      LOeq = column;
      LOnT();
      return rOEz;
    }

    /// <summary>
    /// Does nothing unless the first selected object is a TableCell. The extent is inclusive: a
    /// selection covering rows 2 to 4 gives rows = 3. A count other than 1 uses a format string
    /// filled with the count, and a count of 1 uses a fixed text.
    /// </summary>
    private static void LOnT() {
      p9K.U9N selection;
      int minRow;
      int minColumn;
      int maxRow;
      int maxColumn;
      int rows;
      int columns;
      selection = Selection;
      if (selection.Count == 0) {
        return;
      }
      if (!(selection[0] is Quaratia.DocumentModel.Objects.TableCell)) {
        return;
      }
      NOnP(selection, out minRow, out minColumn, out maxRow, out maxColumn);
      rows = maxRow - minRow + 1;
      columns = maxColumn - minColumn + 1;
      KOer.Text = (columns != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(191994), new object[] { columns }) : DfF.nf1.i2JE(fraD.xraI.qESJ(191654));
      iOej.Text = (columns != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(192046), new object[] { columns }) : DfF.nf1.i2JE(fraD.xraI.qESJ(191696));
      WOe7.Text = (columns != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(192100), new object[] { columns }) : DfF.nf1.i2JE(fraD.xraI.qESJ(87036));
      POeG.Text = (rows != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(192132), new object[] { rows }) : DfF.nf1.i2JE(fraD.xraI.qESJ(191838));
      jOeO.Text = (rows != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(192180), new object[] { rows }) : DfF.nf1.i2JE(fraD.xraI.qESJ(191876));
      uOe2.Text = (rows != 1) ? DfF.nf1.K2JI(fraD.xraI.qESJ(91592), new object[] { rows }) : DfF.nf1.i2JE(fraD.xraI.qESJ(86930));
    }

    /// <summary>
    /// Like hOnf, but it disables bOEt and OOEb when selection.HgY8 holds for every cell in the
    /// table, and it sets both indices to count.
    /// </summary>
    internal static void HOnZ(object table, int count) {
      p9K.U9N selection;
      bool wholeTable;
      foreach (DrkD.irkI item in FHt.jHD.O2EL<DrkD.irkI>(FHt.jHD.Select<urkG.hrkq, DrkD.irkI>(rOEz.WcQz(), vg.fjq.fpi))) {
        item.fchP(MOIe());
      }
      if (MOIe()) {
        selection = Selection;
        wholeTable = FHt.jHD.All<Quaratia.DocumentModel.Objects.TableCell>(((Quaratia.DocumentModel.Objects.Table)table).AllTableCells,
            new kHp.VHP<Quaratia.DocumentModel.Objects.TableCell, bool>(selection.HgY8));
        bOEt.fchP(!wholeTable);
        OOEb.fchP(!wholeTable);
      }
      SOeY = count;
      LOeq = count;
      LOnT();
    }

    /// <summary>
    /// The first selected object can be a table itself or one of its cells; in both cases the table
    /// is returned. Any other object throws an Exception whose formatted message includes that
    /// object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private static Quaratia.DocumentModel.Objects.Table yOIb() {
      Quaratia.DocumentModel.Objects.Table table;
      Quaratia.DocumentModel.Objects.TableCell cell;
      FRF.sR1 first;
      first = FHt.jHD.First<FRF.sR1>(Selection);
      table = first as Quaratia.DocumentModel.Objects.Table;
      if (table != null) {
        return table;
      }
      cell = first as Quaratia.DocumentModel.Objects.TableCell;
      if (cell != null) {
        return cell.ContainingTable;
      }
      throw new System.Exception(string.Format(fraD.xraI.qESJ(192228), FHt.jHD.First<FRF.sR1>(Selection)));
    }

    /// <summary>
    /// Scans every position of the table returned by yOIb, not a table taken from cells, and tests
    /// each cell for membership in cells. For example, matches at (1,2) and (3,0) give min (1,0)
    /// and max (3,2). If nothing matches, the sentinels int.MaxValue and int.MinValue stay in
    /// place.
    /// </summary>
    internal static void NOnP(System.Collections.Generic.IEnumerable<FRF.sR1> cells, out int minRow, out int minColumn, out int maxRow, out int maxColumn) {
      Quaratia.DocumentModel.Objects.Table table;
      Quaratia.DocumentModel.Objects.TableCell cell;
      table = yOIb();
      minRow = int.MaxValue;
      minColumn = int.MaxValue;
      maxRow = int.MinValue;
      maxColumn = int.MinValue;
      for (int row = 0; row < table.Rows; row = row + 1) {
        for (int column = 0; column < table.Columns; column = column + 1) {
          cell = table.GetCell(row, column);
          if (FHt.jHD.D21i<FRF.sR1>(cells, cell)) {
            minRow = System.Math.Min(minRow, row);
            minColumn = System.Math.Min(minColumn, column);
            maxRow = System.Math.Max(maxRow, row);
            maxColumn = System.Math.Max(maxColumn, column);
          }
        }
      }
    }

    /// <summary>
    /// Anchors the source table at the top-left corner of the selection. If that corner is (2,1),
    /// source cell (0,0) maps to target (2,1). It returns false as soon as a non-empty source cell
    /// falls outside the target or off the selection, or an empty-paste cell lands on a selected
    /// cell. The offsets are set before any check, so they are filled in even when it returns
    /// false.
    /// </summary>
    public static bool OOnW(object source, out int rowOffset, out int columnOffset) {
      Quaratia.DocumentModel.Objects.Table target;
      p9K.U9N selection;
      int minRow;
      int minColumn;
      int maxRow;
      int maxColumn;
      Quaratia.DocumentModel.Objects.TableCell copied, existing;
      target = yOIb();
      selection = Selection;
      NOnP(selection, out minRow, out minColumn, out maxRow, out maxColumn);
      rowOffset = minRow;
      columnOffset = minColumn;
      for (int row = 0; row < ((Quaratia.DocumentModel.Objects.Table)source).Rows; row = row + 1) {
        for (int column = 0; column < ((Quaratia.DocumentModel.Objects.Table)source).Columns; column = column + 1) {
          copied = ((Quaratia.DocumentModel.Objects.Table)source).GetCell(row, column);
          existing = target.GetCell(row + minRow, column + minColumn);
          if (existing == null && !copied.IsEmptyPaste) {
            return false;
          }
          if (copied.IsEmptyPaste) {
            if (selection.HgY8(existing)) {
              return false;
            }
          } else {
            if (!selection.HgY8(existing)) {
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Passes the stored column index LOeq along with the table found by yOIb.
    /// </summary>
    private static void AOnw(object sender, object e) {
      fAG.eAq.vj0U(POIc(), yOIb(), LOeq);
    }

    private static void gOnM(object sender, object e) {
      InsertColumnLeft();
    }
  }
}
