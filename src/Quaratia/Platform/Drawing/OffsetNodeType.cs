namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Kind of a node of an offset (outlined) path.
    /// </summary>
    public enum OffsetNodeType
    {
        NotActive,
        Straight,
        Flat,
        Extension,
        Junction,
        JunctionAContinue,
        JunctionAFinish,
        Loop,
        SelfIntersection
    }
}
