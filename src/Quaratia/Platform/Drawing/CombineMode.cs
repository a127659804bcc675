namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// How a new clip region is combined with the current one.
    /// </summary>
    public enum CombineMode
    {
        Replace,
        Intersect,
        Union
    }
}
