/*
 * Extends the image style with a grid of cells, an image hash and shape settings such as border
 * width, sketch factor and corner radius. Equals checks these grid fields first and then defers to
 * the inherited image-style comparison. GetHashCode adds a sample of the grid to the base hash.
 */
using System.Collections.Generic;
using ExuB;
using LxAn;
using Quaratia.Platform;
using Shared.Numerics;

namespace Lxuh {
  public class GridImageStyle : ImageStyle {
    private List<List<xxAf>> cells;
    private string imageHash;
    public double BorderWidth;
    public double SketchFactor;
    public double CornerRadius;
    public Position BorderVisibility;
    public Position CornerVisibility;
    public Quaratia.SizeD Size;

    /// <summary>Sets the hash of the shape's image.</summary>
    public void iWB6(string hash) {
      imageHash = hash;
    }

    /// <summary>
    /// The getter is private, so outside code can replace the grid but cannot read it back.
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
      // The shape settings count too, since the style keys the rendered fill (SxuJ, yxqY).
      if (other.imageHash != imageHash || other.BorderVisibility != BorderVisibility || other.CornerVisibility != CornerVisibility || !other.Size.Equals(Size)
          || !NumberExtensions.IsNear(other.BorderWidth, BorderWidth, 1E-05) || !NumberExtensions.IsNear(other.SketchFactor, SketchFactor, 1E-05) || !NumberExtensions.IsNear(other.CornerRadius, CornerRadius, 1E-05)) {
        return false;
      }

      // Two null grids count as matching, so the cell comparison is skipped and only the inherited
      // fields decide.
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
      // The grid is shared by reference, not copied, so edits to its rows show up in both styles.
      Cells = other.Cells;
      imageHash = other.imageHash;
      BorderWidth = other.BorderWidth;
      SketchFactor = other.SketchFactor;
      CornerRadius = other.CornerRadius;
      BorderVisibility = other.BorderVisibility;
      CornerVisibility = other.CornerVisibility;
      Size = other.Size;
    }

    internal GridImageStyle() {
    }

    public override bool Equals(object a) {
      GridImageStyle other = a as GridImageStyle;

      if (other == null) {
        return false;
      }

      return GridImageStyleEquals(other);
    }

    /// <summary>
    /// Only the image hash, the row count, the first row's column count and four members of that
    /// row's second cell go into the hash. With a null grid, the row count is null, hashes as 0,
    /// and the method returns there. A grid whose first row has a single column stops after the
    /// column count.
    /// </summary>
    public override int GetHashCode() {
      int a = base.GetHashCode();
      a = a * 397 ^ (imageHash == null ? 0 : imageHash.GetHashCode());
      List<List<xxAf>> rows = Cells;
      int? rowCount = rows == null ? (int?) null : rows.Count;
      a = a * 397 ^ rowCount.GetHashCode();

      if (!(rowCount > 0)) {
        return a;
      }

      List<xxAf> firstRow = rows[0];
      int columnCount = firstRow.Count;
      a = a * 397 ^ columnCount.GetHashCode();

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
