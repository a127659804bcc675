namespace Quaratia.Win32Wrapper.Windows
{
    /// <summary>
    /// What a mouse-button handler did with the message: Handled stops it there, NotHandled lets
    /// the window's default handling run.
    /// </summary>
    public enum MouseButtonResult
    {
        NotHandled,
        Handled
    }
}
