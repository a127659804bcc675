namespace Quaratia.DocumentModel
{
    /// <summary>
    /// The kind of a ruler guide: global (on every page), page, adaptive-view or print guide, and
    /// the generic and flow-layout guides.
    /// </summary>
    public enum GuideType
    {
        Global,
        Page,
        Adaptive,
        Print,
        GenericGuide,
        FlowFixedGuide
    }
}
