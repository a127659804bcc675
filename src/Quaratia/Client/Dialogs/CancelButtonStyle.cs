namespace Quaratia.Client.Dialogs
{
    /// <summary>
    /// How a dialog view (CNUY.lNUB) builds its cancel control: a normal button, the default, or
    /// a link.
    /// </summary>
    public enum CancelButtonStyle
    {
        Button,
        Link
    }
}
