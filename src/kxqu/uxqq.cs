namespace kxqu
{
    /// <summary>
    /// A link: one stretch of an offset curve's outline, kept in XxAm.OffsetCurve.links. The links
    /// are cut along the curve's nodes by a dash pattern, or made as the circle of a connector head,
    /// and are then turned into closed outlines.
    /// </summary>
    /// <remarks>
    /// Build C's twin of the readable Quaratia.RP.Platform.LineInterval. A link is kept as node
    /// indices and ratios along the nodes' references: it starts at StartRatio of node FirstIndex
    /// and ends at EndRatio of node LastIndex. The indices count the curve's marginNodes; MWtO mirrors
    /// them onto the baseNodes, which hold the same run backwards on the other side.
    /// </remarks>
    internal partial class uxqq
    {
    }
}
