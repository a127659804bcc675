/*
 * Holds the settings for drawing an image fill: source, image, repeat mode, placement, alignment
 * and opacity. It gives subclasses a field-by-field equality check, a hash built from those fields
 * and a copy constructor.
 */
using axu6;
using Quaratia.Platform;
using GxQJ;
using gxqi;
using kxTj;
using Shared.Numerics;

namespace ExuB {
  public class ImageStyle : XxuZ {
    public XxTC Source;
    public NxQk Image;
    public ImageRepeat Repeat;
    public Uxqk.uxqN Placement;
    public Qxqy Alignment;
    public double Opacity;

    /// <summary>
    /// Returns false at the first field that differs. Opacity counts as equal within 1E-05, so 0.5
    /// and 0.500004 match. The result comes from oWBU only once every field here agrees.
    /// </summary>
    protected bool ImageStyleEquals(ImageStyle other) {
      if (!(other.Source == this.Source)) {
        return false;
      }

      if (other.Repeat != this.Repeat) {
        return false;
      }

      if (!(other.Image == this.Image)) {
        return false;
      }

      if (!this.Placement.Equals((object) other.Placement)) {
        return false;
      }

      if (!(other.Alignment == this.Alignment)) {
        return false;
      }

      if (!NumberExtensions.IsNear(other.Opacity, this.Opacity, 1E-05)) {
        return false;
      }

      return this.oWBU(other);
    }

    public override int GetHashCode() {
      int a = base.GetHashCode();
      a = a * 397 ^ this.Source.GetHashCode();
      a = a * 397 ^ this.Repeat.GetHashCode();
      a = a * 397 ^ this.Alignment.GetHashCode();
      a = a * 397 ^ this.Opacity.GetHashCode();

      // Placement and Image join the hash only when they are set, so a null one leaves the running
      // value unchanged.
      if (Uxqk.uxqN.op_Inequality((object) this.Placement, (object) null)) {
        a = a * 397 ^ this.Placement.GetHashCode();
      }

      if (this.Image != null) {
        a = a * 397 ^ this.Image.GetHashCode();
      }

      return a;
    }

    internal ImageStyle() {
    }

    /// <summary>
    /// Placement gets its own instance through Copy, while Source, Image and Repeat are assigned as
    /// they stand.
    /// </summary>
    internal ImageStyle(ImageStyle other)
      : base(other) {
      this.Source = other.Source;
      this.Image = other.Image;
      this.Repeat = other.Repeat;
      this.Placement = other.Placement.Copy(null, null, null, null, null, null);
    }
  }
}
