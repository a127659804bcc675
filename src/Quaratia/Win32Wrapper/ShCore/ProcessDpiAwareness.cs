namespace Quaratia.Win32Wrapper.ShCore
{
    /// <summary>
    /// DPI awareness levels of SetProcessDpiAwareness (PROCESS_*).
    /// </summary>
    public enum ProcessDpiAwareness
    {
    }
}
