namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// A run's font weight as the number the platform uses, passed through unchanged.
    /// </summary>
    public enum FontWeight
    {
    }
}
