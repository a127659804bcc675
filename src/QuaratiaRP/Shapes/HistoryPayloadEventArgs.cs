namespace QuaratiaRP.Shapes;

/// <summary>
/// Provides data for an event that carries a payload value and a history flag.
/// </summary>
/// <typeparam name="TPayload">The specific type of payload that this event contains.</typeparam>
/// <seealso cref="PayloadEventArgs{TPayload}" />
public class HistoryPayloadEventArgs<TPayload> : PayloadEventArgs<TPayload>
{
    /// <summary>Initializes a new instance of the <see cref="HistoryPayloadEventArgs{TPayload}"/> class.</summary>
    /// <param name="value">The payload value.</param>
    /// <param name="affectsHistory">Initial <see cref="AffectsHistory"/> value.</param>
    public HistoryPayloadEventArgs(TPayload value = default, bool affectsHistory = false) :
        base(value)
    {
        // History tracking is off unless asked for, and the setter lets a handler turn it on or
        // off after construction.
        AffectsHistory = affectsHistory;
    }

    /// <summary>
    /// Gets or sets a flag indicating whether the change should be noted in the history.
    /// </summary>
    public bool AffectsHistory { get; set; }
}
