namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// List style of a text paragraph; 0 is a paragraph without a list.
    /// </summary>
    public enum TextListType
    {
        Bullet = 1
    }
}
