using System;
using CGx;

namespace H8w
{
	/// <summary>
	/// Reports a change on every 20 s timer tick, with no look at the disk, but never more often than
	/// once per 6 s (build B's Ygj.Sgw).
	/// </summary>
	public class t8n : YGs
	{
		public t8n(string path) : base(path)
		{
			VxDz.txDm.oWct5B();
			this.lastUpdate = DateTime.MinValue;
			// The timer's name is a hidden string of this build that is not known here; it is left out.
			this.timer = AppRuntime.AppHost.TimeoutInvoke(20000.0, true, new EventHandler(this.OnTimerTick), null, false);
		}

		private bool UpdatedRecently()
		{
			return DateTime.UtcNow.Subtract(this.lastUpdate).TotalSeconds < 6.0;
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			this.CheckForChanges();
		}

		private void CheckForChanges()
		{
			// Keeps a manual check from Start and a tick from reporting twice within 6 s of each other.
			if (this.UpdatedRecently())
			{
				return;
			}
			this.ftYE();
			this.lastUpdate = DateTime.UtcNow;
		}

		public override void Start(bool checkForUpdate)
		{
			this.timer.Start();
			if (checkForUpdate)
			{
				this.CheckForChanges();
			}
		}

		public override void NC6e()
		{
			this.timer.Stop();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.timer.rCGX(new EventHandler(this.OnTimerTick));
				this.timer.Dispose();
			}
			base.Dispose(disposing);
		}

		private readonly LO1.jO5 timer;

		private DateTime lastUpdate;
	}
}
