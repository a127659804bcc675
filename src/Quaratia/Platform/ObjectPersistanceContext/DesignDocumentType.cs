namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// Kind of design document a file holds: a plain project (prototype), a widget library, or a
    /// team project export. Names that share a value are the names the builds' last-folder
    /// settings test for the document types their callers pass.
    /// </summary>
    public enum DesignDocumentType
    {
        Standard,
        WidgetLibrary,
        Library = WidgetLibrary,
        TeamProject,
        TeamProjectExport = TeamProject,
        Prototype = Standard,
        Specification = TeamProject,
        Import = TeamProject
    }
}
