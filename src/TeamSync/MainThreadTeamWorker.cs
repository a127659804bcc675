/*
 * Runs a team worker's job on a thread-pool thread and sends its callbacks, connection query and
 * exception handling through C123.O127().gLpN, always passing true. WLuC sets Xr2C(true) and
 * queues RunWork, which calls WLuP; WLuP runs the base work, sets Sr2P(true) and Xr2C(false), then
 * raises completion via tLuJ through gLpN.
 */
using System;
using System.Threading;
using System.Diagnostics;
using B12G;
using rrJ3;
using rVnT;

namespace TeamSync
{
	/// <summary>
	/// Team worker that hands its callbacks to the main thread.
	/// </summary>
	public class MainThreadTeamWorker : nrJY
	{
		public override void WLuC()
		{
			Xr2C(true);
			// RunWork runs on a pool thread, so WLuC returns before the work finishes.
			ThreadPool.QueueUserWorkItem(RunWork);
		}

		protected override void CLuR(EventArgs e)
		{
			C123.O127().gLpN(() => InvokeBaseCLuR(e), true);
		}

		protected override void uLu6(EventArgs e)
		{
			C123.O127().gLpN(() => InvokeBaseULu6(e), true);
		}

		protected override void WLuP()
		{
			base.WLuP();
			Sr2P(true);
			// Clears the flag that WLuC set before queuing the work.
			Xr2C(false);
			C123.O127().gLpN(RaiseCompleted, true);
		}

		public override void dLu5(aVnH client, out bool hasCon, out bool canUseVers, bool gettingAllChanges)
		{
			ValueTuple<bool, bool> valueTuple = GetConnectionState(client, gettingAllChanges);
			hasCon = valueTuple.Item1;
			canUseVers = valueTuple.Item2;
		}

		private ValueTuple<bool, bool> GetConnectionState(aVnH client, bool gettingAllChanges)
		{
			bool hasCon = false;
			bool canUseVers = false;
			// Out parameters cannot be captured by a lambda, so the results pass through locals
			// and a tuple.
			C123.O127().gLpN(() => InvokeBaseDLu5(client, out hasCon, out canUseVers, gettingAllChanges), true);
			return new ValueTuple<bool, bool>(hasCon, canUseVers);
		}

		protected override bool HLu4(Exception e, string address)
		{
			bool handled = false;
			C123.O127().gLpN(() => handled = InvokeBaseHLu4(e, address), true);
			return handled;
		}

		/// <summary>
		/// Empty override, so TLu8 does nothing here.
		/// </summary>
		protected override void TLu8()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:TeamSync.MainThreadTeamWorker" /> class.
		/// </summary>
		public MainThreadTeamWorker()
		{
		}

		private void RunWork(object _)
		{
			WLuP();
		}

		[DebuggerHidden]
		private void InvokeBaseCLuR(EventArgs e)
		{
			base.CLuR(e);
		}

		[DebuggerHidden]
		private void InvokeBaseULu6(EventArgs e)
		{
			base.uLu6(e);
		}

		private void RaiseCompleted()
		{
			tLuJ(EventArgs.Empty);
		}

		[DebuggerHidden]
		private void InvokeBaseDLu5(aVnH client, out bool hasCon, out bool canUseVers, bool gettingAllChanges)
		{
			base.dLu5(client, out hasCon, out canUseVers, gettingAllChanges);
		}

		[DebuggerHidden]
		private bool InvokeBaseHLu4(Exception e, string address)
		{
			return base.HLu4(e, address);
		}
	}
}
