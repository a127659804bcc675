namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// How the corners of a stroked path are joined (the values of System.Drawing.Drawing2D.LineJoin).
    /// </summary>
    public enum LineJoin
    {
        Miter = 0,
        Bevel = 1,
        Round = 2,
        MiterClipped = 3
    }
}
