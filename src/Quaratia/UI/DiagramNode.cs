namespace Quaratia.UI
{
    /// <summary>
    /// A node of a diagram, the item type of DiagramNodeCollection. No caller in the tree reads a
    /// member of it yet.
    /// </summary>
    public class DiagramNode
    {
    }
}
