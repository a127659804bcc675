namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of list a paragraph belongs to.
    /// </summary>
    public enum TextListType
    {
        Bullet
    }
}
