using System;
using Quaratia.Platform;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Represents a mouse button event.
/// </summary>
/// <seealso cref="EventArgs" />
public class MouseButtonEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="MouseButtonEventArgs"/> class.</summary>
    /// <param name="button">The <see cref="Button"/>.</param>
    /// <param name="clickDetail">The <see cref="ClickDetail"/></param>
    /// <param name="location">The <see cref="Location"/>.</param>
    /// <param name="x">The X-coordinate</param>
    /// <param name="y">The Y coordinate</param>
    /// <param name="scrollX">The <see cref="_ScrollX"/>.</param>
    /// <param name="scrollY">The <see cref="_ScrollY"/>.</param>
    /// <param name="affectsHistory">The <see cref="AffectsHistory"/>.</param>
    public MouseButtonEventArgs(AxMouseButtons button, long clickDetail, global::Quaratia.Geometry.Vector2D location, double x, double y, double scrollX, double scrollY = 0, bool affectsHistory = default) : 
        base()
    {
        Button = button;
        ClickDetail = clickDetail;
        Location = location;
        int _cursorX;
        // Coordinates are rounded away from zero: 2.1 becomes 3 and -2.1 becomes -3, and zero
        // stays 0.
        if (!(x > 0))
        {
            // Zero and negative values take the floor, which for negatives moves further from
            // zero.
            _cursorX = (int)Math.Floor(x);
        }
        else
        {
            // Positive fractions round up, so any partial pixel counts as a whole pixel.
            _cursorX = (int)Math.Ceiling(x);
        }
        _CursorX = _cursorX;
        int _cursorY;
        if (!(y > 0))
        {
            _cursorY = (int)Math.Floor(y);
        }
        else
        {
            _cursorY = (int)Math.Ceiling(y);
        }

        // The Y coordinate uses the same away-from-zero rounding as X, so the two axes stay
        // consistent.
        _CursorY = _cursorY;
        _ScrollX = scrollX;
        _ScrollY = scrollY;
        AffectsHistory = affectsHistory;
    }

    /// <summary>
    /// Gets the button that was pressed.
    /// </summary>
    /// <returns>A <see cref="AxMouseButtons" /> value indicating which button was pressed.</returns>
    public AxMouseButtons Button { get; }

    /// <summary>
    /// Gets the number of times the mouse button was pressed and released.
    /// </summary>
    /// <returns>An integer that represents the number of times the mouse button was pressed and released.</returns>
    public long ClickDetail { get; }

    public global::Quaratia.Geometry.Vector2D Location { get; set; }

    /// <summary>
    /// Gets the X coordinate of the mouse pointer.
    /// </summary>
    /// <returns>The X coordinate in pixels.</returns>
    public int _CursorX { get; }

    /// <summary>
    /// Gets the Y coordinate of the mouse pointer.
    /// </summary>
    /// <returns>The Y coordinate in pixels.</returns>
    public int _CursorY { get; }

    /// <summary>
    /// A new point is built on each read from the rounded cursor values, not from Location.
    /// </summary>
    public global::Quaratia.Geometry.Vector2D _CursorLocation => new global::Quaratia.Geometry.Vector2D(_CursorX, _CursorY);

    public double _ScrollX { get; }

    public double _ScrollY { get; }

    public bool AffectsHistory { get; }

    /// <summary>
    /// Handlers set this; an overlay scope clears it and merges it back when the scope ends.
    /// </summary>
    public bool _Handled { get; set; }

    /// <summary>
    /// Location and the handled flag are swapped for the scope's lifetime; dispose the result to
    /// restore them, innermost scope first when nested.
    /// </summary>
    public IDisposable WithOverlayLocation(global::Quaratia.Geometry.Vector2D aPoint)
    {
        global::Quaratia.Geometry.Vector2D oldLocation = Location;
        bool oldHandled = _Handled;
        Location = aPoint;
        // The flag is cleared so only handling inside the overlay scope is seen as new handling.
        _Handled = false;
        return new YVS5.dVSP(new rVaK.dVau(delegate
        {
            Location = oldLocation;
            // Restoring ORs the flags, so handled inside the scope or before it stays handled;
            // disposal never clears the flag.
            _Handled = _Handled | oldHandled;
        }), null);
    }

    public IDisposable WithScaledOverlayLocation(double scale)
    {
        // The current Location is scaled, so nested scaled scopes multiply: 2 then 1.5 gives 3
        // times the original.
        return WithOverlayLocation(Location * scale);
    }
}
