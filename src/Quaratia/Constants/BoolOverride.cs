namespace Quaratia.Constants
{
    /// <summary>
    /// A style's override of a yes/no property: set it true, set it false, or leave the
    /// inherited value (IGNORE). IGNORE comes first, so a default value overrides nothing.
    /// </summary>
    public enum BoolOverride
    {
        IGNORE,
        TRUE,
        FALSE
    }
}
