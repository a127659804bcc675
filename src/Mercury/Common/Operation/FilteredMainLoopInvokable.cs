/*
 * Blocking GetMessage pump with hooks: when FilterMessage returns false the message is neither
 * translated nor dispatched; when PreDispatchMessage returns false only DispatchMessage is
 * skipped, and PostDispatchMessage still runs.
 */
using System;
using Quaratia.Win32Wrapper;

namespace Mercury.Common.Operation
{
    public abstract class FilteredMainLoopInvokable : FilteringDispatchObject
    {
        protected FilteredMainLoopInvokable(object context) : base(context)
        {
        }

        public override int ProcessNewMessages()
        {
            User32.MSG message;
            int ret;
            while ((ret = User32.GetMessage(out message, IntPtr.Zero, 0, 0)) > 0)
            {
                if (!FilterMessage(ref message))
                    continue;
                User32.TranslateMessage(ref message);
                if (PreDispatchMessage(ref message))
                    User32.DispatchMessage(ref message);
                PostDispatchMessage(ref message);
            }
            // GetMessage returns 0 for WM_QUIT and -1 on error; either ends the loop and is
            // returned.
            return ret;
        }
    }
}
