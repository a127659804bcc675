namespace DiagramModel
{
    /// <summary>
    /// A diagram of the readable document model: Diagrams.Diagram derives from it, and a diagram
    /// object (DiagramObjects.DiagramObject.Diagram) and a package (Packages.Package.Diagram) hold
    /// one. Its readers call no member through this base yet.
    /// </summary>
    public abstract class DiagramBase
    {
    }
}
