namespace Quaratia.Document
{
    /// <summary>
    /// Kind of a node of the page tree map. A node that is neither comes back as -1.
    /// </summary>
    public enum RPTreeMapNodeType
    {
        Unknown = -1,
        Folder,
        PackageHandle
    }
}
