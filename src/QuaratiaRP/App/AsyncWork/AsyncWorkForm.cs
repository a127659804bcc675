/*
 * Two ways of running work. AsyncWorkForm runs DoWork on the calling thread between busy and
 * finished flag updates. AsyncWorkRunner runs child workers one after another, starting each from
 * the previous child's Finished event. It maps each child's progress into an equal slice of its
 * own 0 to 100 range and forwards each child's text.
 */
using System;
using System.Collections;

namespace QuaratiaRP.App.AsyncWork
{
	public abstract class AsyncWorkForm : AsyncWork
	{
		public override void Start()
		{
			// If DoWork throws, IsBusy stays true and Finished is not raised.
			IsBusy = true;
			IsFinished = false;
			DoWork();
			IsBusy = false;
			OnFinished(EventArgs.Empty);
			// Set after the Finished handlers run, so they still read IsFinished as false,
			// although IsBusy is already false.
			IsFinished = true;
		}
	}

	public class AsyncWorkRunner : AsyncWork
	{
		AsyncWork[] childAsyncWorker = Array.Empty<AsyncWork>();

		public ICollection ChildAsyncWorker
		{
			get => childAsyncWorker;
			set
			{
				// Copying into a new array means later changes to the passed collection do not
				// affect the run.
				childAsyncWorker = new AsyncWork[value.Count];
				value.CopyTo(childAsyncWorker, 0);
			}
		}

		int indexOfRunningWorker;
		public void RunNextWorker()
		{
			AsyncWork sequentialAsyncWork = childAsyncWorker[indexOfRunningWorker];

			// Subscriptions come before Start because a synchronous child raises Finished inside
			// Start. Subscribing afterwards would miss that event.
			sequentialAsyncWork.ProgressChanged += OnChildProgressChanged;
			sequentialAsyncWork.ImpaceDisplayingTextChanged += OnChildDisplayingTextChanged;
			sequentialAsyncWork.Finished += ChildFinished;

			sequentialAsyncWork.Start();
		}

		protected override void DoWork()
		{
			if (childAsyncWorker.Length == 0)
			{
				// With no children, full progress is reported at once and nothing is started.
				OnProgress(100);
				return;
			}
			RunNextWorker();
		}

		public override void Start()
		{
			IsBusy = true;
			DoWork();
		}

		void ChildFinished(object sender, EventArgs e)
		{
			AsyncWork sequentialAsyncWork = (AsyncWork)sender;
			sequentialAsyncWork.Finished -= ChildFinished;
			sequentialAsyncWork.ProgressChanged -= OnChildProgressChanged;
			sequentialAsyncWork.ImpaceDisplayingTextChanged -= OnChildDisplayingTextChanged;

			// With 4 children, finishing index 1 reports (1 + 1) / 4 * 100 = 50.
			OnProgress((indexOfRunningWorker + 1.0) / childAsyncWorker.Length * 100);

			indexOfRunningWorker++;
			if (indexOfRunningWorker < childAsyncWorker.Length)
			{
				RunNextWorker();
				return;
			}
			// The index is reset so the runner can be started again from the first child.
			indexOfRunningWorker = 0;

			IsBusy = false;
			OnFinished(EventArgs.Empty);
		}

		void OnChildProgressChanged(object sender, EventArgs e)
		{
			AsyncWork childWorker = (AsyncWork)sender;

			double marginalCostOfSingleWorker = 100d / childAsyncWorker.Length;
			// With 4 children, index 2 and child progress 40: 2 * 25 + 25 * 40 / 100 = 60.
			double progressImpance = indexOfRunningWorker * marginalCostOfSingleWorker + marginalCostOfSingleWorker * childWorker.ProgressImpance / 100;
			OnProgress(progressImpance);
		}

		void OnChildDisplayingTextChanged(object sender, EventArgs e)
		{
			OnImpaceDisplayingText(((AsyncWork)sender).ImpaceDisplayingText);
		}
	}
}
