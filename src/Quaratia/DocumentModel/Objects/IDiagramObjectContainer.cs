namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Marks what can hold diagram objects: a diagram, or a widget that holds others (a group,
    /// a table). A widget keeps its holder as this type and walks up through it. The builds keep
    /// their object lists under different types; the built model's list (build C's) is in the
    /// other half, IDiagramObjectContainer.2.cs.
    /// </summary>
    public partial interface IDiagramObjectContainer
    {
    }
}
