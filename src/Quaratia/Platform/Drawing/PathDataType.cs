namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Kind of one segment of stored path data.
    /// </summary>
    public enum PathDataType
    {
        None,
        Move,
        Line,
        Bezier,
        PolyBezier,
        Curve,
        Arc,
        TrueArc,
        Ellipse,
        Archimedes,
        Transform,
        Close
    }
}
