namespace Quaratia.Client.Interaction
{
    /// <summary>
    /// The checks a text field's validation can make: digits only, letters only, letters and
    /// digits, or one of a list of values. The rule pickers (build C's ETa.xTu, build A's
    /// cgsW.Ags0) cast their combo index to this enum, so the values follow their list order.
    /// </summary>
    public enum ValidationOperations
    {
        Numeric,
        Alpha,
        AlphaNumeric,
        OneOf
    }
}
