namespace Quaratia.Client.Import
{
    /// <summary>
    /// What the import does with a package that matches one already in the project: add it as a
    /// new one, overwrite the existing one, or leave it out.
    /// </summary>
    public enum ImportPackageAction
    {
        Add,
        Overwrite,
        Ignore
    }
}
