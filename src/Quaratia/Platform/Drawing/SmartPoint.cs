namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Handles that a vector shape exposes beside its bounds: the arrow tips of the left, right and
    /// double ellipse shapes, the two angles of a pie, and the two anchors and the notch point of a
    /// speech bubble.
    /// </summary>
    public enum SmartPoint
    {
        RightArrow,
        LeftArrow,
        LeftDoubleArrow,
        RightDoubleArrow,
        SpeechAnchor1,
        SpeechAnchor2,
        SpeechNotchPoint,
        Angle1,
        Angle2
    }
}
