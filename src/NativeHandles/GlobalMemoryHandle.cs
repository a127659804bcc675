/*
 * Owns a block that is freed with Marshal.FreeHGlobal on release; zero counts as invalid, so an
 * unset handle is never freed.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeHandles;

public class GlobalMemoryHandle : CriticalHandle
{
    public GlobalMemoryHandle() : base(IntPtr.Zero)
    {
    }

    public override bool IsInvalid => handle == IntPtr.Zero;

    protected override bool ReleaseHandle()
    {
        Marshal.FreeHGlobal(handle);
        return true;
    }

    public IntPtr GetHandle()
    {
        return handle;
    }
}
