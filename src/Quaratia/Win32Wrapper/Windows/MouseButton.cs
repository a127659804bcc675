namespace Quaratia.Win32Wrapper.Windows
{
    /// <summary>
    /// The mouse button a window message is about; Other is a button the wrapper does not name.
    /// </summary>
    public enum MouseButton
    {
        Left,
        Right,
        Middle,
        XButton1,
        XButton2,
        Other
    }
}
