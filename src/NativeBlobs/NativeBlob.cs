/*
 * Native size, pointer and flag record; any nonzero Flag reads as set.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeBlobs;

[StructLayout(LayoutKind.Sequential)]
public struct NativeBlob
{
    public uint Size;
    public IntPtr Data;
    public uint Flag;

    public bool IsFlagSet => Flag != 0;
}
