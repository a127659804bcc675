/*
 * Mirrors several Win32 structures so they can be passed to native calls. C# structs default to
 * sequential layout, so field order and types define the memory layout. Reordering, adding or
 * removing a field would break the match with the native side.
 */
namespace Quaratia.Platform.Interop
{
    public struct WINDOWPOS
    {
        public nint hwnd;
        public nint hwndInsertAfter;
        public IntVector2 position;
        public IntVector2 size;
        public SetWindowPosFlags flags;
    }

    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    public struct MOUSEINPUT
    {
        public int dx;
        public int dy;
        public uint mouseData;
        public Quaratia.Win32Wrapper.User32.MouseInputFlags dwFlags;
        public uint time;
        public nint dwExtraInfo;
    }

    public struct TITLEBARINFO
    {
        public uint cbSize;
        public RECT rcTitleBar;
        public Quaratia.Win32Wrapper.User32.ElementSystemStates titleBarState;
        /// <summary>
        /// The private reserved state keeps the six state fields lined up with the native array of
        /// six entries. Win32 expects cbSize to hold the struct size before it fills the rest.
        /// </summary>
        private Quaratia.Win32Wrapper.User32.ElementSystemStates reservedState;
        public Quaratia.Win32Wrapper.User32.ElementSystemStates minimizeButtonState;
        public Quaratia.Win32Wrapper.User32.ElementSystemStates maximizeButtonState;
        public Quaratia.Win32Wrapper.User32.ElementSystemStates helpButtonState;
        public Quaratia.Win32Wrapper.User32.ElementSystemStates closeButtonState;
    }

    public struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        /// <summary>
        /// The private reserved byte completes the four-byte blue, green, red layout of the native
        /// RGBQUAD.
        /// </summary>
        private byte rgbReserved;
    }

    public struct MSG
    {
        public nint hwnd;
        public uint message;
        public nint wParam;
        public nint lParam;
        public uint time;
        public POINT pt;
    }
}
