namespace M52 {
  /// <summary>
  /// Carries a node of a type constrained to Qw3.kwG with a cancel flag a handler can set to veto
  /// the operation on that node.
  /// </summary>
  public class L5O<T> : System.EventArgs where T : Qw3.kwG {
    private readonly T node;
    /// <summary>
    /// Starts false, so the operation goes ahead unless some handler sets it.
    /// </summary>
    private bool cancel;

    /// <summary>
    /// Gets the node.
    /// </summary>
    /// <value>
    /// The node.
    /// </value>
    public T GqF3() => this.node;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is cancel.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is cancel; otherwise, <c>false</c>.
    /// </value>
    public bool QqFS() => this.cancel;
    public void IqF5(bool cancel) => this.cancel = cancel;

    /// <summary>
    /// Initializes a new instance of the <see cref="L5O{T}"/> class.
    /// </summary>
    /// <param name="node">The node.</param>
    public L5O(T node) {
      this.node = node;
    }
  }
}
