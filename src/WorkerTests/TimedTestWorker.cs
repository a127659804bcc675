using System;
using System.Threading;
using B12G;
using lLQ0;
using pIyO;
using Rr2y;

namespace WorkerTests
{
	/// <summary>
	/// Test worker that reports progress in 100 timed steps.
	/// </summary>
	public class TimedTestWorker : or2I
	{
		private int sleepTime;

		private readonly SimpleWeakEvent startHandlers = new SimpleWeakEvent();

		private readonly SimpleWeakEvent stopHandlers = new SimpleWeakEvent();

		/// <summary>
		/// Initializes a new instance of the <see cref="T:WorkerTests.TimedTestWorker" /> class.
		/// </summary>
		public TimedTestWorker()
		{
			// With the default 100 ms a run takes about 10 seconds.
			sleepTime = 100;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:WorkerTests.TimedTestWorker" /> class.
		/// </summary>
		/// <param name="sleepTime">The sleep time.</param>
		public TimedTestWorker(int sleepTime)
		{
			this.sleepTime = sleepTime;
		}

		/// <summary>
		/// Raised before the steps begin.
		/// </summary>
		public event EventHandler Start
		{
			add
			{
				startHandlers.Add(value, true);
			}
			remove
			{
				startHandlers.Remove(value);
			}
		}

		/// <summary>
		/// Raised after the last step.
		/// </summary>
		public event EventHandler Stop
		{
			add
			{
				stopHandlers.Add(value, true);
			}
			remove
			{
				stopHandlers.Remove(value);
			}
		}

		protected override void WLuP()
		{
			startHandlers.Raise(this, EventArgs.Empty);
			// Progress goes from 0 to 99, so it never reports 100.
			for (int i = 0; i < 100; i++)
			{
				vr27(string.Format(ELQe.ULf1(74184), i));
				mr2k(i);
				// Each step calls a12d before sleeping.
				C123.a12d();
				Thread.Sleep(sleepTime);
			}
			// Stop is raised only after all 100 steps; nothing here stops the loop early.
			stopHandlers.Raise(this, EventArgs.Empty);
		}
	}
}
