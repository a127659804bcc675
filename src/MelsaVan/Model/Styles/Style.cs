namespace MelsaVan.Model.Styles {
/// <summary>
/// A mutable set of element style properties.
/// </summary>
public class Style
{
  /// <summary>
  /// Nullable so an unset position is distinguishable from a zero location.
  /// </summary>
  global::Geometry.Vector2D? location;
  /// <summary>
  /// Null means no size has been assigned, as opposed to an explicit zero size.
  /// </summary>
  global::Quaratia.SizeD? size;

  /// <summary>
  /// The element's location
  /// </summary>
  public global::Geometry.Vector2D? Location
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
  public global::Quaratia.SizeD? Size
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
