using System;

namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that carries a payload value.
/// </summary>
/// <typeparam name="TPayload">The specific type of payload that this event contains.</typeparam>
/// <seealso cref="System.EventArgs" />
public class PayloadEventArgs<TPayload> : System.EventArgs
{
    /// <summary>Initializes a new instance of the <see cref="PayloadEventArgs{TPayload}"/> class.</summary>
    /// <param name="value">The <see cref="Value"/>.</param>
    public PayloadEventArgs(TPayload value = default)
    {
        // With no argument, the payload is the type default, null for reference types, so handlers
        // cannot tell it from an explicit default.
        Value = value;
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>The <typeparamref name="TPayload"/> carried by the event.</returns>
    public TPayload Value { get; }
}
