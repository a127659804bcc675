/*
 * Pairs a composition attribute kind with a pointer to its data and that data's size, in
 * sequential field order.
 */
using System;
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32.Experimental;

namespace rxeQ
{
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowCompositionAttributeData
    {
        public WindowCompositionAttributeType Attribute;
        public nint Data;
        public int SizeOfData;
    }
}
