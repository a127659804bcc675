namespace C5a {
  /// <summary>
  /// EventArgs with 1 value
  /// </summary>
  /// <typeparam name="T">The type of the 1 value</typeparam>
  public class j5B<T> : System.EventArgs {
    /// <summary>
    /// The value is fixed at construction; a constructor called with no argument leaves it at the
    /// default of T.
    /// </summary>
    private readonly T value;

    /// <summary>
    /// The value.
    /// </summary>
    public T Value => value;

    /// <summary>
    /// Initializes a new instance of the <see cref="j5B{T}"/> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public j5B(T value = default(T)) {
      this.value = value;
    }
  }
}
