using System;

namespace Dgq
{
    /// <summary>
    /// Base of build B's long-running operations (the twin of build C's o8J.u8k and build A's
    /// hr2a.Ar2l): holds the progress, status text and running, complete and cancelled flags, and
    /// raises progress, status and finished events. Subclasses do the work in bFIV; uFI7 starts it.
    /// </summary>
    public abstract class Cgu
    {
        private readonly EventHelpers.WeakEvent progressHandlers;
        private readonly EventHelpers.WeakEvent statusHandlers;
        private readonly EventHelpers.WeakEvent finishedHandlers;

        private bool running;

        private bool complete;

        private bool cancelled;

        private double progress;

        private string status;

        public event EventHandler Finished
        {
            add
            {
                finishedHandlers.Add(value, true);
            }
            remove
            {
                finishedHandlers.Remove(value);
            }
        }

        protected Cgu()
        {
            progressHandlers = new EventHelpers.WeakEvent();
            statusHandlers = new EventHelpers.WeakEvent();
            finishedHandlers = new EventHelpers.WeakEvent();
            // The status starts as an empty string, so readers get a string before any update.
            status = "";
        }

        /// <summary>The work itself.</summary>
        protected abstract void bFIV();

        /// <summary>
        /// Runs the work on the calling thread, then raises the finished event and marks the
        /// operation complete (as build C's o8I.SynchronousOperation.JC6U). Operations that run
        /// elsewhere override this and finish on their own.
        /// </summary>
        public virtual void uFI7()
        {
            KjD3(true);
            WjD5(false);
            bFIV();
            KjD3(false);
            wFIH(EventArgs.Empty);
            WjD5(true);
        }

        public void OjDm(EventHandler handler)
        {
            progressHandlers.Add(handler, true);
        }

        protected virtual void gFIS(EventArgs e)
        {
            progressHandlers.Raise(this, e);
        }

        public void xjDL(EventHandler handler)
        {
            statusHandlers.Add(handler, true);
        }

        protected virtual void CFIx(EventArgs e)
        {
            statusHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raising the finished event first clears the cancelled flag, as in builds A and C.
        /// </summary>
        protected virtual void wFIH(EventArgs e)
        {
            cancelled = false;
            finishedHandlers.Raise(this, e);
        }

        protected void KjD3(bool value)
        {
            running = value;
        }

        protected void WjD5(bool value)
        {
            complete = value;
        }

        /// <summary>
        /// Cancellation only sets a flag; the work polls kjDJ and stops on its own.
        /// </summary>
        public virtual void Cancel()
        {
            cancelled = true;
        }

        public bool kjDJ()
        {
            return cancelled;
        }

        /// <summary>Progress in percent.</summary>
        public double njDk()
        {
            return progress;
        }

        /// <summary>Stores the progress before raising the progress event.</summary>
        protected void DjDl(double value)
        {
            progress = value;
            gFIS(EventArgs.Empty);
        }

        public string kjDs()
        {
            return status;
        }

        /// <summary>Stores the text before raising the status event.</summary>
        protected void qjDR(string value)
        {
            status = value;
            CFIx(EventArgs.Empty);
        }
    }
}
