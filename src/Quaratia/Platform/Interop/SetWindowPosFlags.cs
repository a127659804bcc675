namespace Quaratia.Platform.Interop
{
    /// <summary>
    /// The SWP_* flags of SetWindowPos and WINDOWPOS.flags (a native UINT); no caller names one yet.
    /// </summary>
    [System.Flags]
    public enum SetWindowPosFlags : uint
    {
    }
}
