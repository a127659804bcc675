namespace Quaratia.Platform.ObjectPersistanceContext
{
    /// <summary>
    /// How a master is placed on a page: as ordinary content, locked behind the page as a
    /// background, or as a custom widget.
    /// </summary>
    public enum MasterMode
    {
        Normal,
        Background,
        CustomWidget
    }
}
