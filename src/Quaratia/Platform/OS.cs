namespace Quaratia.Platform
{
    /// <summary>
    /// Operating system a document or shortcut set is laid out for.
    /// </summary>
    public enum OS
    {
        PC,
        Mac
    }
}
