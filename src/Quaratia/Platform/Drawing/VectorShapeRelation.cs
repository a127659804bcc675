namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Where one vector shape lies against another.
    /// </summary>
    public enum VectorShapeRelation
    {
        None,
        ThisIsInside,
        ThisIsOutside,
        Intersects
    }
}
