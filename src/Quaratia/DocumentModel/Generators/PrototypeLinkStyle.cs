namespace Quaratia.DocumentModel.Generators
{
    /// <summary>
    /// When a published prototype shows the targets of a link: always, only when there are
    /// several, or never.
    /// </summary>
    public enum PrototypeLinkStyle
    {
        AlwaysDisplayTargets,
        DisplayMultipleTargetsOnly,
        NeverDisplayTargets
    }
}
