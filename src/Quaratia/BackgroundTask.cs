namespace Quaratia
{
	using System;

	/// <summary>
	/// Work that runs on its own once started, keeping its last reported progress (in percent) and
	/// status text, and raising Finished when it is done.
	/// </summary>
	public abstract class BackgroundTask
	{
		public double Progress { get; private set; }

		public string Status { get; private set; }

		public event EventHandler Finished;

		public void Start()
		{
			this.DoWork();
		}

		protected abstract void DoWork();

		protected void ReportProgress(double progress)
		{
			this.Progress = progress;
		}

		protected void ReportStatus(string status)
		{
			this.Status = status;
		}

		protected virtual void OnFinished(EventArgs e)
		{
			this.Finished?.Invoke(this, e);
		}
	}
}
