namespace Quaratia.Client.Import
{
    /// <summary>
    /// Whether an import brings in pages or masters.
    /// </summary>
    public enum ImportType
    {
        Pages,
        Masters
    }
}
