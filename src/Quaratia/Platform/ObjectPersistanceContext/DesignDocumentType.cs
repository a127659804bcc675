namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Kind of design document a file holds: a plain project, a widget library, a team project
    /// (or its export), and the forms kept for import, prototypes and specifications.
    /// </summary>
    public enum DesignDocumentType
    {
        Standard,
        WidgetLibrary,
        Library,
        TeamProject,
        TeamProjectExport,
        Prototype,
        Specification,
        Import
    }
}
