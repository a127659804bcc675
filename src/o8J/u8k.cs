using System;

namespace o8J
{
    /// <summary>
    /// Base of build C's long-running operations (the twin of build A's hr2a.Ar2l): holds the
    /// progress, status text and running, complete and cancelled flags, and raises progress,
    /// status and finished events. Subclasses do the work in fC6F and start it in JC6U.
    /// </summary>
    public abstract class u8k
    {
        private readonly rVz.qVm progressHandlers;
        private readonly rVz.qVm statusHandlers;
        private readonly rVz.qVm finishedHandlers;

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

        protected u8k()
        {
            progressHandlers = new rVz.qVm();
            statusHandlers = new rVz.qVm();
            finishedHandlers = new rVz.qVm();
            // The status starts as an empty string, so readers get a string before any update.
            status = "";
        }

        /// <summary>The work itself.</summary>
        protected abstract void fC6F();

        /// <summary>Starts the operation.</summary>
        public abstract void JC6U();

        public void ftS6(EventHandler handler)
        {
            progressHandlers.Add(handler, true);
        }

        protected virtual void VC6S(EventArgs e)
        {
            progressHandlers.Raise(this, e);
        }

        public void UtSX(EventHandler handler)
        {
            statusHandlers.Add(handler, true);
        }

        protected virtual void rC65(EventArgs e)
        {
            statusHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raising the finished event first clears the cancelled flag, as in build A.
        /// </summary>
        protected virtual void UC6i(EventArgs e)
        {
            cancelled = false;
            finishedHandlers.Raise(this, e);
        }

        protected void htS9(bool value)
        {
            running = value;
        }

        protected void OtSV(bool value)
        {
            complete = value;
        }

        /// <summary>
        /// Cancellation only sets a flag; the work polls itSf and stops on its own.
        /// </summary>
        public virtual void Cancel()
        {
            cancelled = true;
        }

        public bool itSf()
        {
            return cancelled;
        }

        /// <summary>Whether the operation is running now.</summary>
        public bool etSd()
        {
            return running;
        }

        /// <summary>Whether the operation has run to its end.</summary>
        public bool EtSF()
        {
            return complete;
        }

        /// <summary>Progress in percent.</summary>
        public double HtSc()
        {
            return progress;
        }

        /// <summary>Stores the progress before raising the progress event.</summary>
        protected void WtSo(double value)
        {
            progress = value;
            VC6S(EventArgs.Empty);
        }

        public string OtSn()
        {
            return status;
        }

        /// <summary>Stores the text before raising the status event.</summary>
        protected void ftS8(string value)
        {
            status = value;
            rC65(EventArgs.Empty);
        }
    }
}
