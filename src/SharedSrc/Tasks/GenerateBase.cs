using System;
using System.Threading;
using System.Windows.Forms;

namespace SharedSrc.Tasks
{
    /// <summary>
    /// Base for tasks that run DoWork on a thread-pool thread and report progress and completion on
    /// the UI thread.
    /// </summary>
    public abstract class GenerateBase : LogEntryViewModel
    {
        private ProgressBarState progressBarState;

        public enum ProgressBarState
        {
            Regular,
            Marquee,
            Success,
            Failure
        }

        /// <summary>
        /// Gets or sets the state of the progress bar.
        /// </summary>
        public ProgressBarState CurrentProgressBarState
        {
            get { return progressBarState; }
            protected set { progressBarState = value; }
        }

        /// <summary>
        /// Begins working on a different thread.
        /// </summary>
        public override void Begin()
        {
            SetRunning(true);
            // Begin returns at once; DoWork runs later on a pool thread, so nothing here marks the
            // task as finished.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.DoWorkEx));
        }

        private void DoWorkEx(object state)
        {
            DoWork();
        }

        protected override void OnProgress(EventArgs e)
        {
            // Raises the progress notification on the UI thread.
            PanelCache.PanelRepository.InvokeOnUI(delegate() { base.OnProgress(e); }, true);
        }

        protected override void OnCompleted(EventArgs e)
        {
            // Raises the completion notification on the UI thread.
            PanelCache.PanelRepository.InvokeOnUI(delegate() { base.OnCompleted(e); }, true);
        }
    }
}
