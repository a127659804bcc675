using System.Collections.Generic;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that contains a <see cref="IEnumerable{T}"/> of tooltip components.
/// </summary>
/// <typeparam name="T">The type of element contained in the enumerable.</typeparam>
/// <seealso cref="System.EventArgs" />
public class TooltipEventArgs<T> : System.EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="TooltipEventArgs{T}"/> class.</summary>
    /// <param name="tooltip">The tooltip.</param>
    public TooltipEventArgs(IEnumerable<T> tooltip) : base()
    {
        // The sequence is stored without copying or a null check, so later changes to the source
        // show through here.
        Tooltip = tooltip;
    }

    /// <summary>Initializes a new instance of the <see cref="TooltipEventArgs{T}"/> class with the given elements.</summary>
    /// <param name="tooltip">The tooltip components.</param>
    public TooltipEventArgs(params T[] tooltip) : this((IEnumerable<T>)tooltip)
    {
    }

    /// <summary>
    /// Gets the tooltip.
    /// </summary>
    /// <value>An enumerable of tooltip components.</value>
    public IEnumerable<T> Tooltip { get; }

    /// <summary>
    /// Checks if the <see cref="Tooltip"/> contains a given element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>A boolean indicating the result.</returns>
    public bool Contains(T element) => eVaz.mVap.IVRU<T>(Tooltip, element);

    /// <summary>
    /// Emptiness is checked on the sequence as an object, so a null Tooltip is passed straight to
    /// that check.
    /// </summary>
    public bool IsEmpty() => eVaz.mVap.IsEmpty((object)Tooltip);
}
