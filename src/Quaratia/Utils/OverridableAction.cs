namespace Quaratia.Utils
{
    /// <summary>
    /// What a request does to an overridable value of an item: set an override, disable or
    /// enable it, or reset it. HardReset is a reset too, one that callers can tell apart.
    /// </summary>
    public enum OverridableAction
    {
        Override,
        Disable,
        Enable,
        Reset,
        HardReset
    }
}
