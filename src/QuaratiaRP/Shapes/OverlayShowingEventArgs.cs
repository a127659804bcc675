using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that reports an attempt to open an overlay window.
/// </summary>
/// <seealso cref="EventArgs" />
public class OverlayShowingEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="OverlayShowingEventArgs"/> class.</summary>
    /// <param name="href">The <see cref="HRef"/>.</param>
    /// <param name="location">The <see cref="PredefinedPosition"/>.</param>
    /// <exception cref="System.ArgumentNullException">href</exception>
    public OverlayShowingEventArgs(xAkU.PAk1 href, global::Geometry.Rect location) : 
        base()
    {
        // Only href is null-checked; the position is stored unchecked.
        _ = href ?? throw new ArgumentNullException(nameof(href));

        // Assigned only after the null check succeeds, so HRef is never null on a constructed
        // instance.
        HRef = href;
        PredefinedPosition = location;
    }

    /// <summary>
    /// Gets the target of the overlay.
    /// </summary>
    public xAkU.PAk1 HRef { get; }

    /// <summary>
    /// Gets the position with which to place the overlay window.
    /// </summary>
    public global::Geometry.Rect PredefinedPosition { get; }
}
