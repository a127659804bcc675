namespace Quaratia.Client.Dialogs
{
    /// <summary>
    /// How the open-library dialog was closed: None when cancelled (or nothing to do), else
    /// whether the library is opened to view or to edit.
    /// </summary>
    public enum OpenLibraryOptions
    {
        None,
        Open,
        Edit
    }
}
