namespace f5i {
  /// <summary>
  /// EventArgs with a corresponding handled flag.  This is useful for forwarding events from
  /// platform specific events on a control.  For example, the mouse wheel event on the WPF canvas control.
  /// </summary>
  public class F5X : System.EventArgs {
    /// <summary>
    /// Starts false; nothing in this class sets it except nq3w, so the flag stays false until a
    /// handler claims the event.
    /// </summary>
    private bool handled;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="F5X"/> is handled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if handled; otherwise, <c>false</c>.
    /// </value>
    public bool Xq3W() => handled;

    public void nq3w(bool handled) => this.handled = handled;
  }
}
