namespace Quaratia.Client.Import
{
    /// <summary>
    /// How an imported package is matched with one in the project: by its unique name or by its
    /// package id.
    /// </summary>
    public enum MatchType
    {
        ByUniqueName,
        ByPackageId
    }
}
