using System;
using System.Collections.Generic;

namespace SharedSrc.Tasks
{
    /// <summary>
    /// Base of the background tasks (WorkerBase, GenerateBase): holds the task's log lines, its
    /// progress in percent, its running and finished flags and a cancel request, and raises
    /// Progressed and Completed through the overridable OnProgress and OnCompleted.
    /// </summary>
    public abstract class LogEntryViewModel
    {
        private readonly List<string> entries = new List<string>();
        private double progress;
        private volatile bool running;
        private volatile bool finished;
        private volatile bool cancelRequested;

        public event EventHandler Progressed;
        public event EventHandler Completed;

        /// <summary>The lines written by LogInfo, oldest first.</summary>
        public IList<string> Entries
        {
            get { lock (entries) { return entries.ToArray(); } }
        }

        public bool IsRunning
        {
            get { return running; }
        }

        public bool IsFinished
        {
            get { return finished; }
        }

        /// <summary>Starts the task; subclasses decide on which thread DoWork runs.</summary>
        public abstract void Begin();

        /// <summary>Asks the task to stop; DoWork checks CancelRequested between its stages.</summary>
        public void Cancel()
        {
            cancelRequested = true;
        }

        protected abstract void DoWork();

        protected void SetRunning(bool value)
        {
            running = value;
        }

        protected void SetFinished(bool value)
        {
            finished = value;
        }

        protected bool CancelRequested()
        {
            return cancelRequested;
        }

        protected double GetProgress()
        {
            return progress;
        }

        /// <summary>Stores the progress as given, then raises Progressed.</summary>
        protected void Progress(double value)
        {
            progress = value;
            OnProgress(EventArgs.Empty);
        }

        protected void LogInfo(string text)
        {
            lock (entries)
            {
                entries.Add(text);
            }
        }

        protected void TriggerCompleted(EventArgs e)
        {
            OnCompleted(e);
        }

        protected virtual void OnProgress(EventArgs e)
        {
            Progressed?.Invoke(this, e);
        }

        /// <summary>Clears the cancel request first, so completion handlers see the task not cancelled.</summary>
        protected virtual void OnCompleted(EventArgs e)
        {
            cancelRequested = false;
            Completed?.Invoke(this, e);
        }
    }
}
