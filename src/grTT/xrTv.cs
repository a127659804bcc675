/*
 * Wraps a WinForms timer whose ticks are passed on to handlers registered through a WeakEvent,
 * stopping after one tick unless the repeat flag is set.
 */
namespace grTT
{
	using System;
	using System.Windows.Forms;
	using I2H;
	using MathUtilities;
	using EventHelpers;

	public class xrTv : M2U, IDisposable
	{
		private readonly Timer timer;

		public string TInv;

		public string hInX;

		private readonly WeakEvent tickHandlers;

		private bool repeat;

		public xrTv(string value)
		{
			Lraj.eraw.uYtZJ6();
			this.tickHandlers = new WeakEvent();
			this.hInX = value;
			this.timer = new Timer();
			this.timer.Tick += new EventHandler(this.OnTimerTick);
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			// With repeat off the timer stops before handlers run, so each Start yields a single
			// tick that handlers still receive.
			if (!this.OFxv())
			{
				this.Stop();
			}
			this.tickHandlers.Raise(this, EventArgs.Empty);
		}

		int M2U.EFxB()
		{
			return this.timer.Interval;
		}

		void M2U.YFxK(int value)
		{
			// The WinForms timer rejects intervals below 1, so e.g. 0 or -5 becomes 1.
			this.timer.Interval = MathExtensions.Max(value, 1);
		}

		public void HFx3(EventHandler handler)
		{
			this.tickHandlers.Add(handler, true);
		}

		public void bFxY(EventHandler handler)
		{
			this.tickHandlers.Remove(handler);
		}

		public void Dispose()
		{
			// Disposal only stops the timer.
			this.Stop();
		}

		public void Start()
		{
			this.timer.Start();
		}

		public void Stop()
		{
			this.timer.Stop();
		}

		public bool OFxv()
		{
			return this.repeat;
		}

		public void EFxr(bool value)
		{
			this.repeat = value;
		}
	}
}
