namespace Quaratia.Client.Dialogs
{
    /// <summary>
    /// How a dialog is used: PackageEdit dialogs hand their closing to their content's handler.
    /// </summary>
    public enum DialogMode
    {
        Default,
        PackageEdit
    }
}
