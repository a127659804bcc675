namespace ixqs
{
    /// <summary>
    /// Build C's extension of an outer joint: the straight piece jWwi added before or after the
    /// offset curve oWwx (PWwa set: before it). Build A's twin is nACI's OAC2.
    /// </summary>
    internal class dx7z
    {
        internal XxAm.OffsetCurve oWwx;
        internal bool PWwa;
        internal LxAn.xxAf jWwi;
    }
}
