/*
 * Adds a grid of cells to the image style. Two styles are equal only if their grids match, through
 * xxAf.Xmn2 unless both grids are null, and every image style field matches. The hash adds the row
 * count and, when the first row has two or more cells, four values of that row's second cell.
 */
using System.Collections.Generic;
using ExuB;
using LxAn;

namespace Lxuh {
  public class GridImageStyle : ImageStyle {
    private List<List<xxAf>> cells;

    /// <summary>
    /// Cells can be set from outside the class but is read only inside it.
    /// </summary>
    public List<List<xxAf>> Cells {
      private get {
        return cells;
      }
      set {
        cells = value;
      }
    }

    protected bool GridImageStyleEquals(GridImageStyle other) {
      // When both grids are null, the cell comparison is skipped and only the image style fields
      // decide.
      if (other.Cells == null && Cells == null) {
        return ImageStyleEquals(other);
      }

      if (!xxAf.Xmn2(other.Cells, Cells)) {
        return false;
      }

      return ImageStyleEquals(other);
    }

    internal GridImageStyle(GridImageStyle other)
      : base(other) {
      // The copy refers to the same list of rows as other.
      Cells = other.Cells;
    }

    internal GridImageStyle() {
    }

    public override bool Equals(object a) {
      GridImageStyle other = a as GridImageStyle;

      // Any object that is not a GridImageStyle, including null, compares unequal.
      if (other == null) {
        return false;
      }

      return GridImageStyleEquals(other);
    }

    public override int GetHashCode() {
      int a = base.GetHashCode();
      List<List<xxAf>> rows = Cells;
      int? rowCount = rows == null ? (int?) null : rows.Count;
      a = a * 397 ^ rowCount.GetHashCode();

      // Both a null grid and an empty grid return here.
      if (!(rowCount > 0)) {
        return a;
      }

      List<xxAf> firstRow = rows[0];
      int columnCount = firstRow.Count;
      a = a * 397 ^ columnCount.GetHashCode();

      // For example, a first row with one cell returns here, while with three cells only
      // firstRow[1] is read.
      if (columnCount <= 1) {
        return a;
      }

      xxAf cell = firstRow[1];
      a = a * 397 ^ cell.GmnU.GetHashCode();
      a = a * 397 ^ cell.kWTe.GetHashCode();
      a = a * 397 ^ cell.Imnn.GetHashCode();
      a = a * 397 ^ cell.VWT5.GetHashCode();
      return a;
    }
  }
}
