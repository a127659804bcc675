namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Whether sub-packages are written into the saved file or kept as separate files beside it.
    /// </summary>
    public enum SubPackageHandling
    {
        SaveAllInternally,
        SaveAllExternally
    }
}
