using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that expresses the new and old value of an attribute.
/// </summary>
/// <typeparam name="T">The type of the values.</typeparam>
/// <seealso cref="EventArgs" />
public class ChangeEventArgs<T> : EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="ChangeEventArgs{T}"/> class.</summary>
    /// <param name="newValue">The new <see cref="NewValue"/>.</param>
    /// <param name="oldValue">The old <see cref="OldValue"/>.</param>
    public ChangeEventArgs(T newValue, T oldValue)
    {
        // Both values are stored as given, with no equality check, so an event can carry identical
        // new and old values.
        NewValue = newValue;
        // Neither value is null-checked, so handlers must allow a null old or new value for
        // reference types.
        OldValue = oldValue;
    }

    /// <summary>
    /// Gets the new/current value after the change.
    /// </summary>
    /// <returns>The new or current value of the attribute.</returns>
    public T NewValue { get; }

    /// <summary>
    /// Gets the old/former value before the change.
    /// </summary>
    /// <returns>The old or former value of the attribute.</returns>
    public T OldValue { get; }
}
