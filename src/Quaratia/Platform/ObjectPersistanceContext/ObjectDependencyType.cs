namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Kind of dependency between a document object and what it uses: a package that must be
    /// present, a package that may be missing, or an object outside the packages.
    /// </summary>
    public enum ObjectDependencyType
    {
        StrongPackage,
        WeakPackage,
        ExternalObject
    }
}
