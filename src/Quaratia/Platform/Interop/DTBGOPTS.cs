namespace Quaratia.Platform.Interop
{
    /// <summary>
    /// Options of DrawThemeBackgroundEx; set dwSize to the struct size before passing it.
    /// </summary>
    public struct DTBGOPTS
    {
        public uint dwSize;
        public uint dwFlags;
        public RECT rcClip;
    }
}
