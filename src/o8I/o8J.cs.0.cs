/*
 * Runs fC6F directly on the caller's thread, wrapping it in htS9 and OtSV calls, then raises UC6i.
 */
using System;

namespace o8I
{
    public abstract class SynchronousOperation : o8J.u8k
    {
        override public void JC6U()
        {
            this.htS9(true);
            this.OtSV(false);
            this.fC6F();
            this.htS9(false);
            this.UC6i(EventArgs.Empty);
            this.OtSV(true);
        }
    }
}
