/*
 * Holds a native window message's handle, message id, two parameters and a writable result, which
 * handlers set through SetResult.
 */
using System;
using Quaratia.Win32Wrapper;

namespace NativeMessages
{
    public struct WindowMessage
    {
        public nint Handle;

        public User32.WM Msg;

        public nint WParam;

        public nint LParam;

        public nint Result;

        public void SetResult(nint value)
        {
            Result = value;
        }

        /// <summary>
        /// Widens an int to nint so that callers can pass plain int values.
        /// </summary>
        public void SetResult(int value)
        {
            SetResult((nint)value);
        }
    }
}
