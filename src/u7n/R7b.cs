namespace u7n {
  public class R7b<T> : System.EventArgs {
    /// <summary>
    /// The sequence is stored as given and not copied, so contains and empty checks see its current
    /// state at the time they are called.
    /// </summary>
    private readonly System.Collections.Generic.IEnumerable<T> items;
    public R7b(System.Collections.Generic.IEnumerable<T> items) {
      this.items = items;
    }

    /// <summary>The items given one by one; none gives an empty sequence.</summary>
    public R7b(params T[] items) : this((System.Collections.Generic.IEnumerable<T>)items) {
    }

    /// <summary>
    /// Gets the enumerable value.
    /// </summary>
    public System.Collections.Generic.IEnumerable<T> sqSS() => this.items;

    /// <summary>
    /// Determines whether the specified o is contained.
    /// </summary>
    /// <param name="o">The o.</param>
    /// <returns>
    ///   <c>true</c> if the specified o is contained; otherwise, <c>false</c>.
    /// </returns>
    public bool FqSF(T o) => FHt.jHD.D21i(this.sqSS(), o);

    /// <summary>
    /// Determines whether this instance is empty.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance is empty; otherwise, <c>false</c>.
    /// </returns>
    public bool IsEmpty() => FHt.jHD.IsEmpty((object)sqSS());
  }
}
