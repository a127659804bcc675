namespace Yyc
{
	public class NyB : H4h.k4c
	{
		private readonly oyo.wyY monitor;

		/// <summary>
		/// The link target dialog: shows the target editor (oyo.wyY, built with the same arguments)
		/// as its content; the editor edits the target in place, and a change it signals accepts
		/// the dialog.
		/// </summary>
		public NyB(hdw.Xdn a, Quaratia.DocumentModel.Interaction.IxTarget b, bool c, UJo.BJY d, uJ0.ILifeCycleItem e, bool f = false)
		{
			VxDz.txDm.oWct5B();
			monitor = new oyo.wyY(a, b, c, d, e, f);
			Content = monitor;
			AttachHandlers();
		}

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
