using System;
using static Quaratia.Win32Wrapper.User32;

namespace NativeInterop {
    /// <summary>
    /// Mirrors the Win32 WINDOWPOS layout received with position-changing messages, so field order
    /// must not change.
    /// </summary>
    public struct WindowPos
    {
        public IntPtr Hwnd; // Handle to window
        /// <summary>
        /// Z-order neighbour; it is ignored when Flags contains the no-z-order flag.
        /// </summary>
        public IntPtr HwndInsertAfter; // placed above this handle
        public int X; // Specifies the new position of the left side of the window, in client coordinates.
        public int Y; // Specifies the new position of the top of the window, in client coordinates.
        public int Width; // Specifies the new width of the window, in pixels.
        public int Height; // Specifies the new height of the window, in pixels.
        public WindowPositionFlags Flags; // Specifies the window sizing and positioning flags.
    }
}
