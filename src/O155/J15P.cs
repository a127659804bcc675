using System;

namespace O155
{
    /// <summary>
    /// Event data that a handler can cancel: the flag starts as the constructor gives it, and a
    /// handler sets it to reject or stop what the event announces.
    /// </summary>
    public class J15P : EventArgs
    {
        private bool cancel;

        public J15P(bool cancel)
        {
            dLvA.DLvO.MTTr();
            this.cancel = cancel;
        }

        /// <summary>Whether a handler cancelled.</summary>
        public bool q154()
        {
            return cancel;
        }

        public void d158(bool value)
        {
            cancel = value;
        }
    }
}
