/*
 * Overlays mouse, keyboard and hardware input on one block of memory for native interop.
 */
using System.Runtime.InteropServices;

using NativeKeyboardInput;
using NativeHardwareInput;

namespace NativeInterop {
    [StructLayout(LayoutKind.Explicit)]
    public struct InputData
    {
        /// <summary>
        /// All three fields start at offset zero, so writing one overwrites the others.
        /// </summary>
        [FieldOffset(0)] public MouseInput Mouse;
        [FieldOffset(0)] public KeyboardInput Keyboard;
        [FieldOffset(0)] public HardwareInput Hardware;
    }
}
