namespace Yyc
{
	public class NyB : H4h.k4c
	{
		private readonly oyo.wyY monitor;

		/// <summary>
		/// Calls Accept on qhp5() whenever the monitor fires.
		/// </summary>
		private void OnMonitorTriggered(object sender, System.EventArgs e)
		{
			qhp5().Accept();
		}

		private void AttachHandlers()
		{
			qhp5().Shown += new System.EventHandler(OnFormShown);
			monitor.TM7r(new System.EventHandler(OnMonitorTriggered));
		}

		private void DetachHandlers()
		{
			qhp5().Shown -= new System.EventHandler(OnFormShown);
			monitor.GM7p(new System.EventHandler(OnMonitorTriggered));
		}

		/// <summary>
		/// Detaches from the window and monitor first, so neither calls back into a disposed panel.
		/// </summary>
		public override void Dispose()
		{
			DetachHandlers();
			base.Dispose();
		}

		private void OnFormShown(object sender, System.EventArgs e)
		{
			monitor.UM7C();
		}
	}
}
