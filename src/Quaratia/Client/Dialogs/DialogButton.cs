namespace Quaratia.Client.Dialogs
{
    /// <summary>
    /// The button of a dialog that the Enter key presses; None leaves Enter to the content.
    /// </summary>
    public enum DialogButton
    {
        None,
        OK
    }
}
