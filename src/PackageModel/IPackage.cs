namespace PackageModel
{
    /// <summary>
    /// A package of the readable document model, as a diagram object sees it
    /// (ObjectModel.IDiagramObject.Package); Packages.Package implements it. Its readers call no
    /// member through this interface yet.
    /// </summary>
    public interface IPackage
    {
    }
}
