namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Kind of corner of a routed connector: none (straight), inner or outer.
    /// </summary>
    public enum Elbow
    {
        Straight,
        Inner,
        Outer
    }
}
