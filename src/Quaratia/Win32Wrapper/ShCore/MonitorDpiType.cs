namespace Quaratia.Win32Wrapper.ShCore
{
    /// <summary>
    /// Which DPI GetDpiForMonitor reports (MDT_*).
    /// </summary>
    public enum MonitorDpiType
    {
    }
}
