/*
 * Exposes the dialog's lifecycle as events over weak handler lists, with public methods that raise
 * them. Cancel and Accept set the dialog result before notifying. OnActivated, CLle, OnLoaded,
 * OnShown and OnClosed raise their lists when called from outside. Closing handlers are added and
 * removed through CNAt and JNAd instead of an event, and PushDialogSize and PopDialogSize forward
 * to SizeHost.
 */
namespace TNOc
{
    using System;

    using Quaratia.Platform;

    public partial class DialogControl
    {
        public event EventHandler Cancelled
        {
            add => cancelledHandlers.Add(value, true);
            remove => cancelledHandlers.Remove(value);
        }

        public void Cancel()
        {
            // The result is set before Cancelled is raised, so its handlers already see Cancel.
            SetDialogResult(AxDialogResult.Cancel);
            cancelledHandlers.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Accepted
        {
            add => acceptedHandlers.Add(value, true);
            remove => acceptedHandlers.Remove(value);
        }

        public void Accept()
        {
            // Same order as Cancel: handlers of Accepted run with the OK result already set.
            SetDialogResult(AxDialogResult.OK);
            acceptedHandlers.Raise(this, EventArgs.Empty);
        }

        public event EventHandler<O155.J15P> Activated
        {
            add => activatedHandlers.Add(value, true);
            remove => activatedHandlers.Remove(value);
        }

        /// <summary>
        /// Activated handlers run first, and q154 is checked only after they have all run. When it
        /// returns true the default focus control is not focused, and a null DefaultFocusControl
        /// leaves focus where it is.
        /// </summary>
        public virtual void OnActivated(O155.J15P e)
        {
            activatedHandlers.Raise(this, e);
            if (e.q154())
            {
                return;
            }

            var control = DefaultFocusControl;
            if (control != null)
            {
                control.Focus();
            }
        }

        /// <summary>
        /// Adds a handler of the dialog's closing: the dialog host raises it through CLle when the
        /// window is about to close, and a handler that sets the args' flag (d158) keeps it open.
        /// </summary>
        public void CNAt(EventHandler<O155.J15P> handler) => closingHandlers.Add(handler, true);

        /// <summary>
        /// Removes a handler added with CNAt; build A's dialog contents call it from Dispose (build
        /// B's twin: s7CO).
        /// </summary>
        public void JNAd(EventHandler<O155.J15P> handler) => closingHandlers.Remove(handler);

        /// <summary>
        /// Virtual, so a subclass can act before or instead of the handlers; the same args object
        /// is handed to the closing handlers.
        /// </summary>
        public virtual void CLle(O155.J15P e) => closingHandlers.Raise(this, e);

        public event EventHandler Loaded
        {
            add => loadedHandlers.Add(value, true);
            remove => loadedHandlers.Remove(value);
        }

        public void OnLoaded(EventArgs e) => loadedHandlers.Raise(this, e);

        public event EventHandler Shown
        {
            add => shownHandlers.Add(value, true);
            remove => shownHandlers.Remove(value);
        }

        public void OnShown(EventArgs e) => shownHandlers.Raise(this, e);

        public event EventHandler TitleChanged
        {
            add
            {
                // Created on first subscription; removal and OnTitleChanged use the
                // null-conditional operator, so both do nothing before then.
                if (titleChangedHandlers == null)
                {
                    titleChangedHandlers = new pIyO.SimpleWeakEvent();
                }
                titleChangedHandlers.Add(value, true);
            }
            remove => titleChangedHandlers?.Remove(value);
        }

        private void OnTitleChanged(EventArgs e) => titleChangedHandlers?.Raise(this, e);

        public event EventHandler Closed
        {
            add => closedHandlers.Add(value, true);
            remove => closedHandlers.Remove(value);
        }

        public void OnClosed(EventArgs e) => closedHandlers.Raise(this, e);

        /// <summary>
        /// Without a SizeHost the size is dropped silently; otherwise size and apply go to the host
        /// as given, with apply defaulting to true.
        /// </summary>
        public void PushDialogSize(global::Geometry.Size2D size, bool apply = true)
        {
            var host = SizeHost;
            if (host != null)
            {
                host.PushDialogSize(size, apply);
            }
        }

        /// <summary>
        /// Goes to whatever SizeHost is set at call time, so replacing the host between a push and
        /// its pop sends the pop to the new host.
        /// </summary>
        public void PopDialogSize()
        {
            var host = SizeHost;
            if (host != null)
            {
                host.PopDialogSize();
            }
        }
    }
}
