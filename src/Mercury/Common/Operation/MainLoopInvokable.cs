/*
 * Runs a Win32 message pump on the calling thread, translating and dispatching each queued message
 * until the loop ends.
 */
using System;
using Quaratia.Win32Wrapper;

namespace Mercury.Common.Operation
{
    public class MainLoopInvokable : DispatchObject
    {
        public MainLoopInvokable(object context = null) : base(context)
        {
        }

        public override int ProcessNewMessages()
        {
            User32.MSG message;
            int ret;
            // GetMessage returns 0 on WM_QUIT and -1 on error; either ends the loop and is
            // returned.
            while ((ret = User32.GetMessage(out message, IntPtr.Zero, 0, 0)) > 0)
            {
                User32.TranslateMessage(ref message);
                User32.DispatchMessage(ref message);
            }
            return ret;
        }
    }
}
