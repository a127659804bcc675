namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The kind of a ruler guide: global (on every page), page, adaptive-view or print guide, and
    /// the generic and flow-layout guides, and guides of the document or generated ones.
    /// </summary>
    public enum GuideType
    {
        Global,
        Page,
        Adaptive,
        Print,
        GenericGuide,
        FlowFixedGuide,
        Document,
        Generated
    }
}
