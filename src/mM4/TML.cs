using cSr;
using LSO;
using nSg;
using PM6;
using System;
using VSs;
using VxDz;

namespace mM4
{
	public class TML : DiagramMode
	{
		public TML(RMZ owner, PSU controller) : base(owner, true)
		{
			txDm.oWct5B();
			this._controller = controller;
		}

		private void OnInfoRequested(object sender, EventArgs e)
		{
			// Only switches the info display on; nothing here turns it off.
			Editor.Client.DCA6().FWN3().Info.Value = true;
		}

		private void OnControllerCommand(object sender, EventArgs e)
		{
			this._controller.iygm();
		}

		public void hMcD()
		{
			foreach (Zone hotZone in HotZones)
			{
				hotZone.Visible = false;
			}
		}

		private void ShowHotZones()
		{
			foreach (Zone hotZone in HotZones)
			{
				hotZone.Visible = true;
			}
		}

		/// <summary>
		/// Shows the zones before Refresh so the refresh sees them visible.
		/// </summary>
		public void HMco()
		{
			this.ShowHotZones();
			this.Refresh();
		}

		public override void Enter()
		{
			// Handlers are built from the same method, so the removal calls in Leave can match
			// them; both editor events route to Refresh.
			Editor.AddHandlerFour(new EventHandler(this.OnEditorChanged));
			Editor.AddHandlerThree(new EventHandler(this.OnEditorChanged));
			Editor.Client.DCA6().FWN3().oWdD(new EventHandler(this.OnSettingsChanged));
			base.Enter();
		}

		private void OnSettingsChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Must undo every subscription made in Enter, or the editor keeps this panel alive and
		/// calls it after deactivation.
		/// </summary>
		public override void Leave()
		{
			Editor.RemoveHandlerFour(new EventHandler(this.OnEditorChanged));
			Editor.RemoveHandlerThree(new EventHandler(this.OnEditorChanged));
			Editor.Client.DCA6().FWN3().PWd7(new EventHandler(this.OnSettingsChanged));
			base.Leave();
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			this.Refresh();
		}

		private void Refresh()
		{
		}

		private readonly PSU _controller;

		private readonly wMz _firstItem;

		private readonly wMz _secondItem;

		private readonly wMz _thirdItem;
	}
}
