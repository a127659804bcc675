/*
 * Runs DoWork on a thread pool thread and hands progress and text events to
 * AppRuntime.AppHost.Services.AClZ instead of raising them on that thread. Nothing here resets
 * IsBusy or sets IsFinished or BarState, so subclasses must.
 */
using System;
using System.Threading;

namespace QuaratiaRP.App.AsyncWork
{
	public abstract class AsyncWorkFolderLevel : AsyncWork
	{
		public enum ProgressBarState
		{
			Regular,
			Marquee,
			Success,
			Failure
		}
		
		ProgressBarState progressBarState;
		public ProgressBarState BarState
		{
			get => progressBarState;
			protected set
			{
				if (value != progressBarState)
				{
					progressBarState = value;
				}
			}
		}

		public override void Start()
		{
			IsBusy = true;
			// IsBusy is set before queuing, so it already reads true when Start returns.
			ThreadPool.QueueUserWorkItem(Work);
		}

		void Work(object arg)
		{
			DoWork();
		}
		protected override void OnProgressChanged(EventArgs e)
		{
			AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => base.OnProgressChanged(e)), true);
		}
		protected override void OnImpaceDisplayingTextChanged(EventArgs e)
		{
			AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(() => base.OnImpaceDisplayingTextChanged(e)), true);
		}
	}
}
