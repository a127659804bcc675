using PackageModel;

namespace ObjectModel
{
    /// <summary>
    /// An object of a loaded diagram: the package it belongs to. DiagramObjects.DiagramObject
    /// implements it, giving its concrete Package.
    /// </summary>
    public interface IDiagramObject
    {
        IPackage Package { get; }
    }
}
