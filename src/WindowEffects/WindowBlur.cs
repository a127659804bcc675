/*
 * Turns on a window's blur-behind accent by marshalling an accent record into unmanaged memory and
 * passing its pointer and size as a composition attribute.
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
        var accentStructSize = Marshal.SizeOf<OrZV.drZK>();
        var accent = new OrZV.drZK {
            tEeo = AccentState.ACCENT_ENABLE_BLURBEHIND,
        };

        var pointerAccentStruct = Marshal.AllocHGlobal(accentStructSize);

        try {
            // false because the fresh block holds no earlier structure to release.
            Marshal.StructureToPtr(accent, pointerAccentStruct, false);

            var data = new KrZN.xrZe {
                tEeQ = WindowCompositionAttributeType.WCA_ACCENT_POLICY,
                BEeh = accentStructSize,
                dEeL = pointerAccentStruct,
            };

            TrZr.xrZy.zEeU(hwnd, ref data);
        }
        finally {
            // Freed in finally, after zEeU has used the pointer, even when the call throws.
            Marshal.FreeHGlobal(pointerAccentStruct);
        }
    }
}
