namespace P57 {
  /// <summary>
  /// Carries a mouse move as a previous and current point plus the buttons held; only the handled
  /// flag can change after construction.
  /// </summary>
  public class H55 : System.EventArgs {
    private readonly irxv.srxh previous;
    private readonly irxv.srxh current;
    private readonly Quaratia.Platform.AxMouseButtons mouseButtons;
    /// <summary>
    /// Starts false and is changed only through kqFe, letting one handler stop others from acting
    /// on the move.
    /// </summary>
    private bool handled;

    /// <summary>
    /// Initializes a new instance of the <see cref="H55" /> class.
    /// </summary>
    /// <param name="previous">The previous.</param>
    /// <param name="current">The current.</param>
    /// <param name="mouseButtons"></param>
    public H55(irxv.srxh previous, irxv.srxh current, Quaratia.Platform.AxMouseButtons mouseButtons) {
      this.previous = previous;
      this.current = current;
      this.mouseButtons = mouseButtons;
    }

    /// <summary>
    /// Gets the previous mouse point.
    /// </summary>
    /// <value>
    /// The previous.
    /// </value>
    public irxv.srxh xqFg() => previous;

    /// <summary>
    /// Gets the current mouse point.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public irxv.srxh GqFY() => current;

    /// <summary>
    /// Gets the mouse buttons.
    /// </summary>
    public Quaratia.Platform.AxMouseButtons hqFc() => mouseButtons;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="H55"/> is handled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if handled; otherwise, <c>false</c>.
    /// </value>
    public bool rqFE() => (handled);
    public void kqFe(bool handled) => this.handled = handled;
  }
}
