/*
 * Runs the operation's work on a thread-pool thread: JC6U calls htS9(true), then queues RunWork,
 * which calls fC6F. The VC6S and rC65 overrides do not call their base handlers directly; they
 * pass them to AppHost.Services.AClZ. A progress bar state is kept here for subclasses to set and
 * callers to read.
 */
using System;
using System.Threading;

namespace H85
{
    public abstract class BackgroundOperation : o8J.u8k
    {
        public enum ProgressBarState
        {
            Regular,
            Marquee,
            Success,
            Failure
        }

        private ProgressBarState progressBarState;

        public ProgressBarState GetProgressBarState()
        {
            return progressBarState;
        }

        protected void SetProgressBarState(ProgressBarState a)
        {
            progressBarState = a;
        }

        public override void JC6U()
        {
            // htS9(true) runs on the calling thread before the work is queued, so it is already in
            // effect when fC6F starts on the pool thread.
            this.htS9(true);
            ThreadPool.QueueUserWorkItem(RunWork);
        }

        protected override void VC6S(EventArgs a)
        {
            // The base handler is wrapped in a delegate and handed to AClZ instead of being run on
            // the current thread, which may be the pool thread.
            AppRuntime.AppHost.Services.AClZ(() => this.CallBaseVC6S(a), true);
        }

        protected override void rC65(EventArgs a)
        {
            AppRuntime.AppHost.Services.AClZ(() => this.CallBaseRC65(a), true);
        }

        private void RunWork(object a)
        {
            fC6F();
        }

        private void CallBaseVC6S(EventArgs a)
        {
            base.VC6S(a);
        }

        private void CallBaseRC65(EventArgs a)
        {
            base.rC65(a);
        }
    }
}
