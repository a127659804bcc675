namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Kinds of edit to a page in the site map. The builds name the change of a page's diagram
    /// type differently (creators pass SetDiagramType, the edits test the other names): one value.
    /// </summary>
    public enum SiteTreeMapEditType
    {
        SetDiagramType,
        ChangeTemplate = SetDiagramType,
        ChangeDiagramType = SetDiagramType,
        Change = SetDiagramType
    }
}
