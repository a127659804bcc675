namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Kinds of edit to a page in the site map: changing its diagram type or its template.
    /// </summary>
    public enum SiteTreeMapEditType
    {
        SetDiagramType,
        ChangeTemplate,
        ChangeDiagramType,
        Change
    }
}
