/*
 * Pgk overrides RgJ so uFI7 sets KjD3(true) and queues bFIV onto a thread-pool worker, while base
 * calls and the completion notice are wrapped in delegates passed to B7o.O78.jq5V().MF7g with
 * true. Results of wrapped base calls come back through captured locals.
 */
namespace jgh
{
	using System;
	using System.Threading;
	using igU;

	public class Pgk : RgJ
	{
		public override void uFI7()
		{
			base.KjD3(true);
			// uFI7 returns at once; bFIV runs later on a pool thread.
			ThreadPool.QueueUserWorkItem(RunOnWorkerThread);
		}

		protected override void gFIS(EventArgs a)
		{
			B7o.O78.jq5V().MF7g(new gHU.FHJ(() => base.gFIS(a)), true);
		}

		protected override void CFIx(EventArgs a)
		{
			B7o.O78.jq5V().MF7g(new gHU.FHJ(() => base.CFIx(a)), true);
		}

		protected override void bFIV()
		{
			base.bFIV();
			base.WjD5(true);
			base.KjD3(false);
			// The completion notice is dispatched only after KjD3 is reset to false.
			B7o.O78.jq5V().MF7g(new gHU.FHJ(NotifyCompletion), true);
		}

		public override void pFI5(doC.coO a, out bool b, out bool c, bool d)
		{
			(bool hasCon, bool canUseVers) = CheckClientOnMainThread(a, d);
			b = hasCon;
			c = canUseVers;
		}

		private (bool hasCon, bool canUseVers) CheckClientOnMainThread(doC.coO client, bool gettingAllChanges)
		{
			bool hasCon = false;
			bool canUseVers = false;
			// The captured locals are read after MF7g returns, so false comes back unless the
			// delegate has run by then.
			B7o.O78.jq5V().MF7g(new gHU.FHJ(() =>
			{
				bool connected;
				bool versionUsable;
				base.pFI5(client, out connected, out versionUsable, gettingAllChanges);
				hasCon = connected;
				canUseVers = versionUsable;
			}), true);
			return (hasCon, canUseVers);
		}

		protected override bool KFIQ(Exception exception, string address)
		{
			bool handled = false;
			B7o.O78.jq5V().MF7g(new gHU.FHJ(() => handled = base.KFIQ(exception, address)), true);
			return handled;
		}

		/// <summary>
		/// Empty override: the base NFIW body never runs.
		/// </summary>
		protected override void NFIW()
		{
		}

		private void RunOnWorkerThread(object state)
		{
			bFIV();
		}

		private void NotifyCompletion()
		{
			wFIH(EventArgs.Empty);
		}
	}
}
