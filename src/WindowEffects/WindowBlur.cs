/*
 * Turns on blur-behind for a window by copying an accent policy into unmanaged memory and passing
 * a pointer to it, with its size, to SetWindowCompositionAttribute.
 */
using System;
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32.Experimental;

namespace WindowEffects;

public abstract class WindowBlur
{
    public static void EnableBlurBehind(IntPtr hwnd)
    {
        //Enable blur behind the window
        var accentStructSize = Marshal.SizeOf<Quaratia.Abstractions.AccentPolicy>();
        var accent = new Quaratia.Abstractions.AccentPolicy {
            AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND,
        };

        var pointerAccentStruct = Marshal.AllocHGlobal(accentStructSize);

        try {
            // False because the fresh buffer holds no earlier structure to release.
            Marshal.StructureToPtr(accent, pointerAccentStruct, false);

            var data = new rxeQ.WindowCompositionAttributeData {
                Attribute = WindowCompositionAttributeType.WCA_ACCENT_POLICY,
                SizeOfData = accentStructSize,
                Data = pointerAccentStruct,
            };

            Quaratia.Abstractions.CompositionNativeMethods.SetWindowCompositionAttribute(hwnd, ref data);
        }
        finally {
            // Runs even if marshaling or the native call throws.
            Marshal.FreeHGlobal(pointerAccentStruct);
        }
    }
}
