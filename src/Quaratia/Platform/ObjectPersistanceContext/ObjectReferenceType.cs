namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// How one persisted object refers to another: inside the same document, weakly (the target
    /// may be missing), or through a package.
    /// </summary>
    public enum ObjectReferenceType
    {
        Internal,
        Weak,
        Package
    }
}
