namespace H59 {
  /// <summary>
  /// EventArgs with 1 value and a handled flag
  /// </summary>
  /// <typeparam name="T">The type of the value</typeparam>
  public class K5Y<T> : C5a.j5B<T> {
    /// <summary>
    /// This flag is separate from the value and is the only mutable state, so handlers can mark the
    /// event handled while the value stays read-only.
    /// </summary>
    private bool handled;

    /// <summary>
    /// Initializes a new instance of the <see cref="K5Y{T}" /> class.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="handled">if set to <c>true</c> [handled].</param>
    public K5Y(T value = default(T), bool handled = false)
      : base(value) {
      // Goes through the setter so the constructor and later handlers set the flag the same way.
      this.Eq3V(handled);
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="K5Y{T}" /> is handled.
    /// </summary>
    /// <value><c>true</c> if handled; otherwise, <c>false</c>.</value>
    public bool wq3H() => handled;

    /// <summary>
    /// Sets the handled.
    /// </summary>
    /// <param name="handled">if set to <c>true</c> [handled].</param>
    public void Eq3V(bool handled) => this.handled = handled;
  }
}
