/*
 * Holds a window's outer and client rectangles, normal and extended styles, status, border sizes,
 * window type atom and creator version.
 */
namespace kxKD
{
    public struct WindowInfo
    {
        public uint Size;
        public NxDD.OxDe WindowRect;
        public NxDD.OxDe ClientRect;
        public Quaratia.Win32Wrapper.User32.WindowStyles Style;
        public Quaratia.Win32Wrapper.User32.WindowExStyles ExStyle;
        public uint WindowStatus;
        public uint WindowBordersX;
        public uint WindowBordersY;
        public ushort AtomWindowType;
        public ushort CreatorVersion;
    }
}
