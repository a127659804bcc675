/*
 * Sorts a grid's rows by a column, rebuilds its header rows from a list of titles, and keeps
 * header cells, column records and the grid body in step when column widths change. Sort(int)
 * passes the column's JcCk state to RYjh, which flags only the chosen column, asks it for a
 * comparer and reorders rows by removing and re-adding them between BeginUpdate and EndUpdate.
 * IY2v keeps the last sorted index so EYjo can reapply that sort. The Header setter creates LY2U,
 * the header row that the later header-cell and width methods read, so it must run before them.
 * Scroll handling shifts the header rows by the content's horizontal offset.
 */
namespace NC9 {
    public abstract partial class ACY<SCR> : GridDefinitions.GridDefinition where SCR : Ywq.Gwu, zCf.kCd
{
  public void Sort(int column)
  {
    // The column's current JcCk result becomes the descending argument of RYjh.
    RYjh(column, FHt.jHD.S21S<ACY<SCR>.frhG>(Columns, column).JcCk());
  }

  public void RYjh(int columnIndex, bool descending)
  {
    ACY<SCR>.frhG sortColumn = FHt.jHD.S21S<ACY<SCR>.frhG>(Columns, columnIndex);
    // Clearing every column first leaves only the chosen column flagged once its own flag is set
    // on the next line.
    foreach (ACY<SCR>.frhG column in Columns)
      column.icCA(false);
    sortColumn.icCA(!descending);
    // A null comparer from hcCJ makes the private Sort return early, but IY2v is still updated.
    Sort(sortColumn.hcCJ());
    IY2v = columnIndex;
  }

  private void Sort(System.Collections.Generic.IComparer<cwp.AwM> comparer)
  {
    // A null comparer returns before BeginUpdate, so no unmatched update pair and no change to
    // rows or selection.
    if ((object)comparer == null)
      return;
    GridList.BeginUpdate();
    // The selection is taken before the rows are removed so it can be put back after they are
    // re-added.
    Qw3.kwG selected = GridList.SelectedItem;
    System.Collections.Generic.List<cwp.AwM> rows = FHt.jHD.c2ed<cwp.AwM>(Items);
    foreach (cwp.AwM row in rows)
      GridList.RemoveItem(row);
    // The rows are re-added in the order h2ex leaves in the list, which is how the new order
    // reaches the grid.
    FHt.jHD.h2ex<cwp.AwM>(rows, comparer);
    foreach (cwp.AwM row in rows)
      GridList.AddItem(row);
    GridList.SelectedItem = selected;
    GridList.SelectNone(false, false);
    GridList.EndUpdate();
  }

  public void EYjo()
  {
    // A negative IY2v means no sort is recorded; the next check needs FY7w() above the index, e.g.
    // IY2v = 3 needs at least 4.
    if (IY2v < 0)
      return;
    if (FY7w() < IY2v + 1)
      return;
    ACY<SCR>.frhG column = FHt.jHD.S21S<ACY<SCR>.frhG>(Columns, IY2v);
    if (!column.WcCs())
      return;
    // The recorded column is sorted again, with descending set to the inverse of its JcCk result,
    // and only when WcCs allows it.
    RYjh(IY2v, !column.JcCk());
  }

  private void OnContentScrolled(object sender, System.EventArgs e)
  {
    irxv.srxh offset = GridList.uYFg();
    // Header rows move opposite to the content offset, e.g. a scroll offset X of 120 places them
    // at X = -120.
    double x = -offset.X;
    offset = GridList.uYFg();
    double y = -offset.Y;
    // Each row is moved and redrawn only when its position actually differs, which avoids redraws
    // on every scroll event.
    if (LY2U != null && LY2U.X != x)
    {
      LY2U.X = x;
      LY2U.WYUT(false, false);
    }
    if (TFED() && eY2Q.X != x)
    {
      eY2Q.X = x;
      eY2Q.WYUT(false, false);
    }
    if (zYG1() && RY2f.Y != y)
    {
      RY2f.Y = y;
      LY2K.WYUT(false, false);
    }
    GridList.Content.WYUT(false, false);
  }

  private void OnItemsPointerMoved(object sender, N7s.v7P e)
  {
    if (!UYGI())
      return;
    lrbk.FrbA position = e.OqSN();
    Qw3.kwG firstRow = FHt.jHD.Q2eO<Qw3.kwG>(GridList.Items);
    // Row height comes from the first row, or from RFwy when the grid has no rows.
    double rowHeight = firstRow != null ? firstRow.xYQN().Height : RFwy();
    DrxM.prxs area = new DrxM.prxs(irxv.srxh.BcjK, GridList.EYFe());
    B7o.O78.cq50().xqMV(position, area, rowHeight, jFwz());
    // The second call runs only for a positive MFw4, the same threshold used when the header rows
    // are built.
    if (MFw4() > 0d)
      B7o.O78.cq50().JqMD(position, area, CYGL(), MFw4());
  }

  protected void BYjT(object sender, N7s.v7P e)
  {
    // The sender is cast to Qw3.kwG, and its CYQ8 result is used as the area.
    if (MFw4() > 0d)
      B7o.O78.cq50().JqMD(e.OqSN(), (sender as Qw3.kwG).CYQ8(), CYGL(), MFw4());
  }

  public System.Collections.Generic.IEnumerable<string> Header
  {
    set
    {
      // An existing header row leads to rY7i(-1, -1) before anything is rebuilt.
      if (LY2U != null)
        rY7i(-1, -1);
      System.Collections.Generic.List<string> titles = FHt.jHD.c2ed<string>(value);
      // When SYGd holds, the extra title lY2a is appended, so three titles give four columns and
      // only the fourth counts as last.
      if (SYGd())
        titles.Add(lY2a);
      int count = titles.Count;
      System.Collections.Generic.List<ACY<SCR>.frhG> columns = new System.Collections.Generic.List<ACY<SCR>.frhG>(count);
      for (int index = 0; index < count; index = index + 1)
      {
        ACY<SCR>.frhG column = new ACY<SCR>.frhG();
        column.Width = rFwf();
        column.VcC5(false);
        column.fcCu(index);
        column.bcCx(aY2Z);
        columns.Add(column);
      }
      sY7W();
      // Columns must be replaced before vYjZ runs, because vYjZ looks up each column by index.
      Columns = columns;
      // The handler is detached from the old panel before that panel is disposed further down.
      if (OY2L != null)
        OY2L.QYhZ(new System.EventHandler<N7s.v7P>(tFEl));
      // The corner cell at column 0, row 0 is created only once and kept across later header
      // changes.
      if (eY2o == null)
      {
        Ywq.Gwu corner = new Ywq.Gwu();
        corner.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(184838));
        eY2o = corner;
        eY2o.SYhT(new System.EventHandler<N7s.v7P>(tFEl));
        Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(eY2o, GridCells.GridCellArea.Column, 0);
        Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(eY2o, GridCells.GridCellArea.Row, 0);
        lYUx(eY2o, true);
      }
      if (OY2L != null)
        OY2L.Dispose();
      Qw3.kwG headerPanel = new Qw3.kwG();
      headerPanel.zYQj(true);
      headerPanel.uYL4(bFwa());
      OY2L = headerPanel;
      Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(OY2L, GridCells.GridCellArea.Column, 1);
      Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(OY2L, GridCells.GridCellArea.Row, 0);
      OY2L.SYhT(new System.EventHandler<N7s.v7P>(tFEl));
      cwp.AwM headerRow = new cwp.AwM(true, 0d, true, null);
      headerRow.Vertical = false;
      headerRow.Height = bFwa();
      irxv.srxh offset = GridList.uYFg();
      // The new row starts at the current negated scroll offset, so it lines up without waiting
      // for a scroll event.
      headerRow.X = -offset.X;
      headerRow.NYxC(MFw4());
      LY2U = headerRow;
      if (MFw4() > 0d)
        LY2U.SYhT(new System.EventHandler<N7s.v7P>(BYjT));
      OY2L.lYUx(LY2U, true);
      // The secondary row must exist before vYjZ runs, since vYjZ fills eY2Q whenever TFED holds.
      if (TFED())
        CreateSecondaryHeaderRow();
      int lastIndex = titles.Count - 1;
      for (int index = 0; index < titles.Count; index = index + 1)
      {
        bool isLast = SYGd() && index == lastIndex;
        vYjZ(index, titles[index], isLast);
      }
      eYL5(LY2U.OYLS());
      GridList.eYL5(LY2U.OYLS());
      lYUx(OY2L, true);
    }
  }

  protected void vYjZ(int index, string text, bool isLast)
  {
    ACY<SCR>.frhG column = vYGx()[index];
    SCR header = WFw5(text, column.Width, index, this, UYGI());
    if (TFED())
      eY2Q.cYU9(index, FFEL(column.Width, index), true);
    // Only the appended last column gets the AnWW font and xFSC(false).
    if (isLast)
    {
      header.Font = header.Font.AnWW();
      header.xFSC(false);
    }
    NY7O(header);
    LY2U.cYU9(index, header, true);
    // The header cell is stored on its column record so later code can reach it by index.
    FHt.jHD.S21S<ACY<SCR>.frhG>(Columns, index).Header = header;
  }

  private void CreateSecondaryHeaderRow()
  {
    // Unlike eY2o, this corner is created anew on each call, at column 0, row 1.
    Qw3.kwG corner = new Qw3.kwG();
    corner.SYhT(new System.EventHandler<N7s.v7P>(KFE1));
    Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(corner, GridCells.GridCellArea.Column, 0);
    Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(corner, GridCells.GridCellArea.Row, 1);
    lYUx(corner, true);
    if (OY2h != null)
      OY2h.Dispose();
    Qw3.kwG panel = new Qw3.kwG();
    panel.zYQj(true);
    panel.uYL4(bFwa());
    OY2h = panel;
    OY2h.SYhT(new System.EventHandler<N7s.v7P>(KFE1));
    Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(OY2h, GridCells.GridCellArea.Column, 1);
    Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(OY2h, GridCells.GridCellArea.Row, 1);
    cwp.AwM row = new cwp.AwM(true, 0d, true, null);
    row.Vertical = false;
    row.Height = bFwa();
    irxv.srxh offset = GridList.uYFg();
    row.X = -offset.X;
    row.NYxC(MFw4());
    eY2Q = row;
    if (MFw4() > 0d)
      eY2Q.SYhT(new System.EventHandler<N7s.v7P>(BYjT));
    OY2h.lYUx(eY2Q, true);
    lYUx(OY2h, true);
  }

  protected void XYjW(System.EventHandler handler)
  {
    foreach (SCR header in FHt.jHD.j2EX<SCR>(LY2U))
      header.GFSg(handler);
  }

  protected void wYjw(System.EventHandler handler, int index)
  {
    (LY2U.YYUQ(index) as SCR).GFSg(handler);
  }

  protected void JYjM(System.EventHandler handler)
  {
    foreach (SCR header in FHt.jHD.j2EX<SCR>(LY2U))
      header.GFSM(handler);
  }

  protected void gYja(System.EventHandler handler, int index)
  {
    (LY2U.YYUQ(index) as SCR).GFSM(handler);
  }

  public void vYjH(System.Collections.Generic.IEnumerable<double> widths)
  {
    int index = 0;
    foreach (double width in widths)
    {
      // A width of -1 leaves that column unchanged; any other width becomes a delta, e.g. 150
      // against a 120 cell gives 30.
      if (width != -1d)
      {
        double delta = width - LY2U.YYUQ(index).Width;
        QYjV(index, delta, false);
      }
      // The index advances for -1 entries too, so widths stay matched to column positions.
      index = index + 1;
    }
  }

  public void QYjV(int index, double delta, bool skipHeader)
  {
    // A zero delta returns with no redraw.
    if (delta == 0d)
      return;
    // skipHeader leaves the header cell and the column record as they are, but still resizes the
    // secondary row and the body.
    if (!skipHeader)
    {
      Qw3.kwG headerCell = LY2U.YYUQ(index);
      headerCell.eYL5(headerCell.OYLS() + delta);
      ACY<SCR>.frhG column = FHt.jHD.S21S<ACY<SCR>.frhG>(Columns, index);
      column.Width = column.Width + delta;
    }
    if (TFED())
    {
      Qw3.kwG secondaryCell = eY2Q.YYUQ(index);
      secondaryCell.eYL5(secondaryCell.OYLS() + delta);
    }
    eYL5(LY2U.OYLS());
    // The body is not resized when SYGd holds and the changed cell is the last header cell.
    if (!SYGd() || index != LY2U.SYUU() - 1)
    {
      if (SYGd())
      {
        Qw3.kwG lastRow = GridList.xYQN();
        lastRow.eYL5(lastRow.OYLS() + delta);
      }
      H29.T2R body = GridList;
      double height = GridList.Height;
      NrVy.prKz extent = GridList.dYLO();
      // The body's height grows by the extent height that dYLO reports.
      body.uYL4(height + extent.Height);
      H29.T2R shrinking = GridList;
      // The width changes by delta - 1 and then by 1, a net of delta: width 500 with delta 20
      // becomes 519, then 520.
      shrinking.eYL5(shrinking.OYLS() + (delta - 1d));
      H29.T2R growing = GridList;
      double width = growing.OYLS();
      growing.eYL5(width + 1d);
      GridList.Width = GridList.OYLS();
    }
    WYUT(false, false);
    iY7y();
  }

  protected internal override void YFvo(P7V.y7K args)
  {
    // The base handler runs only when sqFt returns false after XYjD has had the arguments.
    if (UYGI())
      XYjD(args);
    if (!args.sqFt())
      base.YFvo(args);
  }
}
}
