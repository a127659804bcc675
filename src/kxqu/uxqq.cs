namespace kxqu
{
    /// <summary>
    /// A link: one stretch of an offset curve's outline, kept in XxAm.OffsetCurve.links. The links
    /// are cut along the curve's nodes by a dash pattern, or made as the circle of a connector head,
    /// and are then turned into closed outlines.
    /// </summary>
    internal class uxqq
    {
    }
}
