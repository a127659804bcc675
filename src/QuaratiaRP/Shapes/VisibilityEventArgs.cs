using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that affects the visibility of a shape or dynamic panel.
/// </summary>
/// <seealso cref="EventArgs" />
public class VisibilityEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="VisibilityEventArgs"/> class.</summary>
    /// <param name="value">The <see cref="Value"/>.</param>
    public VisibilityEventArgs(bool value = default)
    {
        // Omitting the argument yields false, so a parameterless construction means hide rather
        // than show.
        Value = value;
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <returns>The value to show or hide.</returns>
    public bool Value { get; set; }
}
