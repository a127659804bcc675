/*
 * Abstract base for a long-running operation that reports progress, status and a finished
 * notification to handlers held in SimpleWeakEvent lists. Subclasses update state through mr2k and
 * vr27, which store the value and then raise the matching event. They signal the end of their work
 * by calling tLuJ. Cancel only records a flag, which the running work can check through Gr24.
 */
namespace hr2a {
    using System;
    using pIyO;

    public abstract class Ar2l {
        private readonly SimpleWeakEvent progressHandlers;
        private readonly SimpleWeakEvent statusHandlers;
        private readonly SimpleWeakEvent finishedHandlers;

        private bool isComplete;

        private bool hasErrors;

        private bool cancelled;

        private double progress;

        private string status;

        public event EventHandler Finished {
            add {
                this.finishedHandlers.Add(value, true);
            }
            remove {
                this.finishedHandlers.Remove(value);
            }
        }

        protected Ar2l() {
            this.progressHandlers = new SimpleWeakEvent();
            this.statusHandlers = new SimpleWeakEvent();
            this.finishedHandlers = new SimpleWeakEvent();
            // Status starts as an empty string rather than null, so hrpx returns a value before
            // any update.
            this.SetStatus("");
        }

        protected abstract void WLuP();
        public abstract void WLuC();

        public void hrpN(EventHandler a) {
            this.progressHandlers.Add(a, true);
        }

        public void Jrpc(EventHandler a) {
            this.progressHandlers.Remove(a);
        }

        protected virtual void CLuR(EventArgs e) {
            this.progressHandlers.Raise(this, e);
        }

        public void XrpI(EventHandler a) {
            this.statusHandlers.Add(a, true);
        }

        public void rrpy(EventHandler a) {
            this.statusHandlers.Remove(a);
        }

        protected virtual void uLu6(EventArgs e) {
            this.statusHandlers.Raise(this, e);
        }

        protected virtual void tLuJ(EventArgs e) {
            // The cancelled flag is cleared before the handlers run, so they see Gr24 return false
            // even after Cancel was called.
            this.SetCancelled(false);
            this.finishedHandlers.Raise(this, e);
        }

        public bool wr2D() {
            return isComplete;
        }
        protected void Xr2C(bool a) {
            isComplete = a;
        }
        public bool Gr26() {
            return hasErrors;
        }
        protected void Sr2P(bool a) {
            hasErrors = a;
        }
        public bool Gr24() {
            return cancelled;
        }
        private void SetCancelled(bool a) {
            cancelled = a;
        }


        /// <summary>
        /// Virtual so that subclasses can also stop their own work; the base only records the
        /// request.
        /// </summary>
        public virtual void Cancel() => this.SetCancelled(true);

        public double hr22() {
            return progress;
        }
        private void SetProgress(double a) {
            progress = a;
        }
        protected void mr2k(double a) {
            // The value is stored before the event is raised, so handlers that read hr22 get the
            // new value.
            SetProgress(a);
            CLuR(EventArgs.Empty);
        }

        public string hrpx() {
            return status;
        }
        private void SetStatus(string a) {
            status = a;
        }
        protected void vr27(string a) {
            // As with progress, the status is stored first so handlers that call hrpx see the new
            // text.
            this.SetStatus(a);
            uLu6(EventArgs.Empty);
        }
    }
}
