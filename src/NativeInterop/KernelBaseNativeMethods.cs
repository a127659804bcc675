/*
 * Imports CompareObjectHandles, which reports whether two handles refer to the same kernel object.
 * ExactSpelling skips the search for suffixed entry-point names.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeInterop
{
    public static class KernelBaseNativeMethods
    {
        [DllImport("kernelbase", EntryPoint = "CompareObjectHandles", ExactSpelling = true)]
        public static extern bool CompareObjectHandles(IntPtr first, IntPtr second);
    }
}
