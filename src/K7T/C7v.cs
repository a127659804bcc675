using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Model;
using irxv;
using FHt;

namespace K7T {
  /// <summary>
  /// Mouse event data; the location and handled flag can change, everything else is fixed at
  /// construction.
  /// </summary>
  public class C7v : System.EventArgs {
    private readonly AxMouseButtons buttons;
    private readonly long timestamp;
    private irxv.srxh location;
    private readonly int y;
    private readonly int x;
    private readonly double delta;
    private readonly double rawDelta;
    private readonly bool isDrag;
    private bool handled;

    /// <summary>
    /// Initializes a new instance of the <see cref="C7v"/> class.
    /// </summary>
    /// <param name="buttons">The buttons.</param>
    /// <param name="timestamp">The timestamp.</param>
    /// <param name="location">The location.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="delta">The delta.</param>
    /// <param name="rawDelta">The raw delta.</param>
    /// <param name="isDrag">if set to <c>true</c> [is drag].</param>
    public C7v(AxMouseButtons buttons, long timestamp, irxv.srxh location, double x, double y, double delta, double rawDelta = 0, bool isDrag = false) {
      this.buttons = buttons;
      this.timestamp = timestamp;
      Location = location;
      // Rounds away from zero so any fractional movement counts as at least one unit: 0.2 becomes
      // 1 and -0.2 becomes -1, while 0 stays 0.
      this.y = y > 0 ? (int) Math.Ceiling(y) : (int) Math.Floor(y);
      this.x = x > 0 ? (int) Math.Ceiling(x) : (int) Math.Floor(x);
      this.delta = delta;
      this.rawDelta = rawDelta;
      this.isDrag = isDrag;
    }

    /// <summary>
    /// A copy of the event at another location; the handled flag starts cleared.
    /// </summary>
    public C7v(C7v source, irxv.srxh location)
      : this(source.buttons, source.timestamp, location, source.x, source.y, source.delta, source.rawDelta, source.isDrag) {
    }

    /// <summary>
    /// Gets the mouse buttons.
    /// </summary>
    public AxMouseButtons CqSd() => buttons;

    /// <summary>
    /// Gets the timestamp.
    /// </summary>
    public long UqSA() => timestamp;

    /// <summary>
    /// Gets or sets the location.
    /// </summary>
    public irxv.srxh Location {
      get => this.location;
      set => this.location = value;
    }

    /// <summary>
    /// Gets the y.
    /// </summary>
    public int VqS9() => y;

    /// <summary>
    /// Gets the x.
    /// </summary>
    public int WqSU() => x;

    /// <summary>
    /// Gets the point.
    /// </summary>
    public irxv.srxh zqSL() => (new irxv.srxh(this.WqSU(), VqS9()));

    /// <summary>
    /// Gets the scroll amount used for scrolling.
    /// </summary>
    public double CqSo() => delta;

    /// <summary>
    /// Gets the raw delta as reported from platform events.
    /// </summary>
    public double QqSf() => rawDelta;

    /// <summary>
    /// Gets a value indicating whether this instance is dragging.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is dragging; otherwise, <c>false</c>.
    /// </value>
    public bool pqSZ() => isDrag;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="C7v"/> is handled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if handled; otherwise, <c>false</c>.
    /// </value>
    public bool BqSW() => handled;
    public void fqSw(bool handled) => this.handled = handled;

    /// <summary>
    /// Withes the offset location.
    /// </summary>
    /// <param name="offsetPoint">The offset point.</param>
    public System.IDisposable dqSJ(irxv.srxh offsetPoint) {
      var oldLocation = Location;
      var oldHandled = BqSW();
      this.Location = offsetPoint;
      // Reset so that handled afterwards shows whether code inside the offset scope claimed the
      // event.
      this.fqSw(false);
      // On dispose the flag is ORed with its earlier value, so it stays true if it was handled
      // before or during the scope and is never cleared by disposing.
      return new Disposal.DisposableAction(new gHU.FHJ(() => { this.Location = oldLocation; this.fqSw(this.BqSW() | oldHandled); }), null);
    }

    /// <summary>
    /// Withes the scaled location.
    /// </summary>
    /// <param name="scale">The scale.</param>
    public System.IDisposable aqS4(double scale) => this.dqSJ(this.Location * scale);
  }
}
