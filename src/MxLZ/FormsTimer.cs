/*
 * Wraps a Windows Forms timer whose Tick stops the timer unless the flag set through MCGT is true,
 * then raises every handler added through KCGw. Dispose only stops the timer.
 */
namespace MxLZ
{
	public class FormsTimer : LO1.jO5, System.IDisposable
	{
		private readonly System.Windows.Forms.Timer timer;

		public string Description;

		public string Name;

		private readonly rVz.qVm tickHandlers;

		private bool isRepeating;

		public FormsTimer(string name)
		{
			VxDz.txDm.oWct5B();
			tickHandlers = new rVz.qVm();
			Name = name;
			timer = new System.Windows.Forms.Timer();
			timer.Tick += new System.EventHandler(OnTimerTick);
		}

		private void OnTimerTick(object sender, System.EventArgs e)
		{
			// The flag defaults to false, so the timer fires once. Stopping before the handlers
			// run lets a handler call Start to rearm it.
			if (!oCGB())
			{
				Stop();
			}
			tickHandlers.Raise(this, System.EventArgs.Empty);
		}

		int LO1.jO5.JCGV()
		{
			return timer.Interval;
		}

		void LO1.jO5.hCG7(int value)
		{
			timer.Interval = global::Shared.Numerics.NumberExtensions.Max(value, 1);
		}

		public void KCGw(System.EventHandler value)
		{
			tickHandlers.Add(value, true);
		}

		public void rCGX(System.EventHandler value)
		{
			tickHandlers.Remove(value);
		}

		public void Dispose()
		{
			Stop();
		}

		public void Start()
		{
			timer.Start();
		}

		public void Stop()
		{
			timer.Stop();
		}

		public bool oCGB()
		{
			return isRepeating;
		}

		public void MCGT(bool value)
		{
			isRepeating = value;
		}
	}
}
