using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that contains a string and an index.
/// </summary>
/// <seealso cref="EventArgs" />
public class StatusBarEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="StatusBarEventArgs"/> class.</summary>
    /// <param name="text">The <see cref="Text"/>.</param>
    /// <param name="index">The <see cref="CurrentIndex"/></param>
    public StatusBarEventArgs(string text, int index) : 
        base()
    {
        Text = text;
        // The index is stored unchecked, so negative or out-of-range values reach handlers
        // unchanged.
        CurrentIndex = index;
    }

    public string Text { get; }

    public int CurrentIndex { get; }

    public bool Handled { get; set; }

    /// <summary>
    /// Produces the text, a comma, then the flag, such as "Ready,False"; a null Text gives
    /// ",False".
    /// </summary>
    public override string ToString() => $"{Text},{Handled}";
}
