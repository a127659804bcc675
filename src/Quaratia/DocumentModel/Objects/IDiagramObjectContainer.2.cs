namespace Quaratia.DocumentModel.Objects
{
    public partial interface IDiagramObjectContainer
    {
        /// <summary>The objects held directly by this container.</summary>
        nF8.qFa DiagramObjects { get; }
    }
}
