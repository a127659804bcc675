using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that contains a string.
/// </summary>
/// <seealso cref="EventArgs" />
public class TextEventArgs : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="TextEventArgs"/> class.</summary>
    /// <param name="text">The <see cref="Text"/>.</param>
    public TextEventArgs(string text) :
        base()
    {
        Text = text;
    }

    public string Text { get; }

    public bool Handled { get; set; }

    /// <summary>
    /// Gives the text, a comma and the flag; a null Text leaves the text part empty.
    /// </summary>
    public override string ToString() => $"{Text},{Handled}";
}
