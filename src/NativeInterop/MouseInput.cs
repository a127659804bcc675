namespace NativeInterop {
    /// <summary>
    /// Mirrors the Win32 MOUSEINPUT layout, so field order and types must stay as they are for
    /// SendInput.
    /// </summary>
    public struct MouseInput
    {
        public int Dx;
        public int Dy;
        public uint MouseData;
        public Quaratia.Win32Wrapper.User32.MouseInputFlags Flags;
        public uint Time;     // Time stamp for this message.
        public nint ExtraInfo; // Additional application-defined information associated with this event.
    }
}
