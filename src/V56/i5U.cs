namespace V56 {
  /// <summary>
  /// EventArgs with 2 values of type
  /// </summary>
  /// <typeparam name="T">The type of the 2 values</typeparam>
  public class i5U<T> : System.EventArgs {
    /// <summary>
    /// Both values are fixed at construction, so a handler can compare them but never alter the
    /// change it is told about.
    /// </summary>
    private readonly T oldValue;
    private readonly T newValue;

    /// <summary>
    /// Gets the old value.
    /// </summary>
    /// <value>
    /// The old value.
    /// </value>
    public T hq3o() => oldValue;

    /// <summary>
    /// Gets the new value.
    /// </summary>
    /// <value>
    /// The new value.
    /// </value>
    public T Qq3f() => newValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="i5U{T}"/> class.
    /// </summary>
    /// <param name="oldValue">The old.</param>
    /// <param name="newValue">The new.</param>
    public i5U(T oldValue, T newValue) {
      this.oldValue = oldValue;
      this.newValue = newValue;
    }
  }
}
