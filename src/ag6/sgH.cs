using System;
using System.Threading;

namespace ag6
{
    /// <summary>
    /// Runs the operation's work on a thread-pool thread instead of the calling thread (build C's
    /// twin is H85.BackgroundOperation); progress and status events are handed to the main thread.
    /// </summary>
    public abstract class sgH : Dgq.Cgu
    {
        public override void uFI7()
        {
            KjD3(true);
            // Returns at once. The work runs later on a pool thread, and any exception it throws
            // is not caught here.
            ThreadPool.QueueUserWorkItem(RunWork);
        }

        protected override void gFIS(EventArgs e)
        {
            B7o.O78.jq5V().MF7g(new gHU.FHJ(() => CallBaseGFIS(e)), true);
        }

        protected override void CFIx(EventArgs e)
        {
            B7o.O78.jq5V().MF7g(new gHU.FHJ(() => CallBaseCFIx(e)), true);
        }

        private void RunWork(object state)
        {
            bFIV();
        }

        private void CallBaseGFIS(EventArgs e)
        {
            base.gFIS(e);
        }

        private void CallBaseCFIx(EventArgs e)
        {
            base.CFIx(e);
        }
    }
}
