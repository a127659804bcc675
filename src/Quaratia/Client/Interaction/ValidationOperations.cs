namespace Quaratia.Client.Interaction
{
    /// <summary>
    /// The checks a text field's validation can make: letters only, digits only, letters and
    /// digits, or one of a list of values.
    /// </summary>
    public enum ValidationOperations
    {
        Alpha,
        Numeric,
        AlphaNumeric,
        OneOf
    }
}
