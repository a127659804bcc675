namespace f5c {
  /// <summary>
  /// EventArgs with a point
  /// </summary>
  public class f5L : System.EventArgs {
    /// <summary>
    /// Unlike the other event args here, the point is settable, so a handler can write back a
    /// result.
    /// </summary>
    private irxv.srxh point;

    /// <summary>
    /// Gets or sets the point.
    /// </summary>
    /// <value>
    /// The point.
    /// </value>
    public irxv.srxh Point {
      get => this.point;
      set => this.point = value;
    }
  }
}
