/*
 * Runs a task on the calling thread: marks it running, calls DoWork, then raises completion and
 * marks it finished.
 */
namespace SharedSrc.Tasks
{
    using System;
    using System.Windows.Forms;

    public abstract class WorkerBase : LogEntryViewModel
    {
        public override void Begin()
        {
            SetRunning(true);
            SetFinished(false);
            DoWork();
            SetRunning(false);
            TriggerCompleted(EventArgs.Empty);
            SetFinished(true);
        }
    }
}
