namespace sxKG
{
    /// <summary>
    /// Callback taking a native window handle and a native-sized parameter and returning a bool.
    /// </summary>
    public delegate bool EnumWindowsProc(nint hWnd, nint lParam);
}
