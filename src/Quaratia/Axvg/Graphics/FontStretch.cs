namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// A run's font stretch as the number the platform uses, passed through unchanged.
    /// </summary>
    public enum FontStretch
    {
    }
}
