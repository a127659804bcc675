namespace Quaratia.DocumentModel
{
    /// <summary>
    /// A node of the site tree (the page map); SiteTreeFolderNode is the folder kind. The session
    /// data keeps each node's value (a page Guid or a placeholder).
    /// </summary>
    public class SiteTreeNode
    {
    }
}
