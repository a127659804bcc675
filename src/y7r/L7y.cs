namespace y7r {
  /// <summary>
  /// Holds a time range fixed at construction; the constructor does not check that start comes
  /// before end.
  /// </summary>
  public class L7y : System.EventArgs {
    private readonly System.DateTime start;
    private readonly System.DateTime end;

    /// <summary>
    /// The new start.
    /// </summary>
    /// <value>
    /// The new start.
    /// </value>
    public System.DateTime Start => start;

    /// <summary>
    /// The new end.
    /// </summary>
    /// <value>
    /// The new end.
    /// </value>
    public System.DateTime End => end;

    /// <summary>
    /// Initializes a new instance of the <see cref="L7y"/> class.
    /// </summary>
    /// <param name="newStart">The new start.</param>
    /// <param name="newEnd">The new end.</param>
    public L7y(System.DateTime newStart, System.DateTime newEnd) {
      start = newStart;
      end = newEnd;
    }
  }
}
