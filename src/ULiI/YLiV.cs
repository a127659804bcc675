namespace ULiI
{
    /// <summary>A window procedure (build C: Prototyping.Native.WindowProc).</summary>
    public delegate nint YLiV(nint hwnd, uint msg, nint wParam, nint lParam);
}
