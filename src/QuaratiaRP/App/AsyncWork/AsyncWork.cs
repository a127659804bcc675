/*
 * Base for background work that reports a progress value, a display text and completion through
 * three weak event lists. Subclasses implement Start and DoWork, and call OnProgress or
 * OnImpaceDisplayingText to store a value and then raise its event. They call OnFinished to clear
 * the cancellation flag and raise Finished. Cancellation is cooperative: Cancel only sets
 * IsCancellationPending, which the running work has to poll, since nothing here stops it.
 */
using System;

namespace QuaratiaRP.App.AsyncWork
{
	public abstract class AsyncWork
	{
		readonly Events.WeakEvent<EventArgs> progressChangedHandlers = new();
		readonly Events.WeakEvent<EventArgs> displayingTextChangedHandlers = new();
		readonly Events.WeakEvent<EventArgs> finishedHandlers = new();

		bool isBusy;
		bool isFinished;
		bool isCancellationPending;
		double progressImpact;
		string displayingText;

		protected AsyncWork()
		{
			// Starts as an empty string, so readers get a non-null text before the first update.
			ImpaceDisplayingText = "";
		}

		public event EventHandler ProgressChanged
		{
			add
			{
				progressChangedHandlers.Add(value, true);
			}
			remove
			{
				progressChangedHandlers.Remove(value);
			}
		}

		protected virtual void OnProgressChanged(EventArgs e)
		{
			progressChangedHandlers.Raise(this, e);
		}

		protected abstract void DoWork();
		public abstract void Start();

		public bool IsCancellationPending
		{
			get => isCancellationPending;
			private set
			{
				if (value == isCancellationPending) return;
				isCancellationPending = value;
			}
		}

		public bool IsBusy
		{
			get => isBusy;
			protected set
			{
				if (value == isBusy) return;
				isBusy = value;
			}
		}

		/// <summary>
		/// Only raises the flag; it neither stops the thread nor raises Finished.
		/// </summary>
		public virtual void Cancel()
		{
			IsCancellationPending = true;
		}

		public double ProgressImpance
		{
			get => progressImpact;
			private set
			{
				if (value == progressImpact) return;
				progressImpact = value;
			}
		}

		/// <summary>
		/// The event is raised even when the value is unchanged, because the setter's early return
		/// skips only the store.
		/// </summary>
		protected void OnProgress(double progressImpance)
		{
			ProgressImpance = progressImpance;
			OnProgressChanged(EventArgs.Empty);
		}

		public string ImpaceDisplayingText
		{
			get => displayingText;
			private set
			{
				if (value == displayingText) return;
				displayingText = value;
			}
		}
		public event EventHandler ImpaceDisplayingTextChanged
		{
			add
			{
				displayingTextChangedHandlers.Add(value, true);
			}
			remove
			{
				displayingTextChangedHandlers.Remove(value);
			}
		}

		protected virtual void OnImpaceDisplayingTextChanged(EventArgs e)
		{
			displayingTextChangedHandlers.Raise(this, e);
		}

		protected void OnImpaceDisplayingText(string text)
		{
			ImpaceDisplayingText = text;
			OnImpaceDisplayingTextChanged(EventArgs.Empty);
		}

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
		protected virtual void OnFinished(EventArgs e)
		{
			// Cleared before handlers run, so they already see IsCancellationPending as false.
			IsCancellationPending = false;

			finishedHandlers.Raise(this, e);
		}

		public bool IsFinished
		{
			get => isFinished;
			protected set
			{
				if (value == isFinished) return;
				isFinished = value;
			}
		}
	}
}
