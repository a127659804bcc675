#pragma warning disable 1591

namespace Quaratia.Client
{
    public partial class AxUpdateDialog
    {
        protected global::o8J.u8k GetTask()
        {
            return task;
        }

        protected void SetTask(global::o8J.u8k value)
        {
            if (object.ReferenceEquals(task, value))
                return;
            task = value;

            if (task != null)
            {
                task.Finished += new System.EventHandler(OnFinished);
                task.ftS6(new System.EventHandler(OnProgressChanged));
                task.UtSX(new System.EventHandler(OnStatusChanged));
            }

            QueueLoadingState();
        }

        private void OnStart(object sender, System.EventArgs e)
        {
            GetTask().JC6U();
        }

        private void OnProgressChanged(object sender, System.EventArgs e)
        {
            QueueProgressUpdate();
        }

        private void OnStatusChanged(object sender, System.EventArgs e)
        {
            QueueStatusUpdate();
        }

        private void OnFinished(object sender, System.EventArgs e)
        {
            AppRuntime.AppHost.Services.AClZ(new global::Lg5.Ogg(HandleFinished), true);
        }
    }
}
