using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Model;
using irxv;
using FHt;

namespace G7N {
  /// <summary>
  /// Drag and drop event data; the data and allowed effect are fixed, while the default effect, the
  /// handled flag and the location can change.
  /// </summary>
  public class I7e : System.EventArgs {
    private readonly b5T.p5v data;
    private irxv.srxh location;
    private bool handled;
    private readonly AxDragDropEffects allowedEffect;
    private AxDragDropEffects defaultEffect;

    /// <summary>
    /// Gets the item being dragged.
    /// </summary>
    /// <value>
    /// The drag item.
    /// </value>
    public b5T.p5v Data {
      get => this.data;
    }

    /// <summary>
    /// Gets the position of the drag effects.
    /// </summary>
    /// <value>
    /// The position.
    /// </value>
    public irxv.srxh Location {
      get => this.location;
      // The setter is private, so the location changes only in the constructor or temporarily
      // inside EqFs.
      private set => this.location = value;
    }

    /// <summary>
    /// Get or set whether the drag data has been handled
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance's drag data has been handled; otherwise, <c>false</c>.
    /// </value>
    public bool AqFU() => handled;
    public void aqFQ(bool handled) => this.handled = handled;

    /// <summary>
    /// Initializes a new instance of the <see cref="I7e" /> class.
    /// </summary>
    /// <param name="drag">The drag.</param>
    /// <param name="allowedEffect">The allowed effect.</param>
    /// <param name="defaultEffect">The default effect.</param>
    /// <param name="p">The p.</param>
    public I7e(b5T.p5v drag, AxDragDropEffects allowedEffect, AxDragDropEffects defaultEffect, irxv.srxh p) {
      this.data = drag;
      this.allowedEffect = allowedEffect;
      this.UqFf(defaultEffect);
      // The incoming point is rounded to 0 decimals with midpoint away from zero, so 2.5 becomes 3
      // and -2.5 becomes -3.
      this.Location = p.kcrv(0, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// This constructor leaves data null, both effects at their defaults and the location at the
    /// default point.
    /// </summary>
    public I7e() {}

    /// <summary>
    /// Gets the allowed effect.
    /// </summary>
    /// <value>
    /// The allowed effect.
    /// </value>
    public AxDragDropEffects rqFh() => this.allowedEffect;

    /// <summary>
    /// Gets or sets the default effect.
    /// </summary>
    /// <value>
    /// The default effect.
    /// </value>
    public AxDragDropEffects kqFK() => this.defaultEffect;
    public void UqFf(AxDragDropEffects effect) => defaultEffect = effect;

    /// <summary>
    /// Withes a new location.
    /// </summary>
    /// <param name="p">The point.</param>
    /// <returns></returns>
    public System.IDisposable EqFs(irxv.srxh p) {
      // The location is captured before it is replaced so that disposing the result puts it back.
      var oldLocation = this.Location;
      this.Location = p;
      // Disposing the returned object restores the earlier location; nested calls should be
      // disposed in reverse order to unwind correctly.
      return new Disposal.DisposableAction(new gHU.FHJ(() => this.Location = oldLocation), null);
    }
  }
}
