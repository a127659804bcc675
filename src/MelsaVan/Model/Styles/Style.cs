namespace MelsaVan.Model.Styles {
/// <summary>
/// A mutable set of element style properties.
/// </summary>
public class Style
{
  /// <summary>
  /// Nullable so an unset position is distinguishable from a zero location.
  /// </summary>
  Vxq4.vxqL? location;
  /// <summary>
  /// Null means no size has been assigned, as opposed to an explicit zero size.
  /// </summary>
  cxuS.UxuM? size;

  /// <summary>
  /// The element's location
  /// </summary>
  public Vxq4.vxqL? Location
  {
    get
    {
      return this.location;
    }
    set
    {
      this.location = value;
    }
  }

  /// <summary>
  /// The element's dimensions (width and height)
  /// </summary>
  public cxuS.UxuM? Size
  {
    get
    {
      return this.size;
    }
    set
    {
      this.size = value;
    }
  }
}

}
