/*
 * Decides when the states control is shown, from the editor's state and selection, and provides
 * helpers that change a panel's current state or move to an adjacent diagram. Editor and team
 * events are subscribed in SFjO and removed in bFj0; they end in statesControl.YOdv or YOdp.
 */
using System;
using Quaratia.DocumentModel.Objects;
using dBL;
using dDZ;
using DrxM;
using FHt;
using FRF;
using mRL;
using s02;
using sQP;

namespace wQl
{
	public partial class lQj : E0G.Q0q
	{
		private readonly zBt statesControl;

		public override void SFjU(G7N.I7e context)
		{
			statesControl.NOdX();
		}

		public void qOef()
		{
			// Any of these three editor checks hides the control. Otherwise a selected panel wins
			// over dG8D(), and panels in all-states mode are skipped.
			if (Editor.EGb0() || Editor.AGbt() || Editor.lGt9())
			{
				HideControl();
				return;
			}
			if (jHD.o2eY<DynamicPanel>(Editor.Selection, out DynamicPanel selected) && !selected.InAllStatesMode)
			{
				ShowControl(selected);
				return;
			}
			if (Editor.dG8D() != null && !Editor.dG8D().InAllStatesMode)
			{
				ShowControl(Editor.dG8D());
				return;
			}
			HideControl();
			statesControl.uOdD(null);
		}

		public lQj(HQ4 host) : base(host, true)
		{
			statesControl = new zBt(this, host);
			dO3m(statesControl.kOdz);
			HideControl();
			SFjO();
		}

		private void OnToggleClick(object sender, EventArgs e)
		{
			Editor.rGCG(!Editor.hGC7());
		}

		private void HideControl()
		{
			foreach (u0C zone in HotZones)
			{
				zone.Visible = false;
			}
			statesControl.Visible = false;
		}

		private void ShowControl(DynamicPanel panel)
		{
			// Re-binds only when the panel changes or the control is hidden, so repeated editor
			// events do not reset it.
			if (panel != statesControl.cOdb() || !statesControl.Visible)
			{
				statesControl.uOdD(panel);
				statesControl.Visible = true;
				jHD.y21F<u0C>(HotZones, zone => zone.Visible = true);
			}
		}

		public override void SFjO()
		{
			Editor.yGzu(OnEditorChanged);
			Editor.cGzE(OnEditorChanged);
			Client.MF3x().Team.qqnB(OnTeamChanged);
			base.SFjO();
		}

		public override void bFj0()
		{
			Editor.dGzl(OnEditorChanged);
			Editor.fGze(OnEditorChanged);
			Client.MF3x().Team.Lqnb(OnTeamChanged);
			base.bFj0();
		}

		private void OnTeamChanged(object sender, YDB e)
		{
			Guid id = Client.viB();
			otd.Pt3 member = Client.MF3x().Team.pqqo(id);
			statesControl.YOdp(member.ngP7());
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			RefreshControl();
		}

		private void RefreshControl()
		{
			statesControl.YOdv();
		}

		/// <summary>
		/// Returns false and leaves the panel untouched when the index is unchanged; otherwise RgjJ
		/// runs before the index is set and Pgjs runs after it.
		/// </summary>
		public static bool eOea(object panel, int index, bool invalidate = true)
		{
			if (((DynamicPanel)panel).CurrentPanelIndex == index)
			{
				return false;
			}
			((sR1)panel).RgjJ();
			((DynamicPanel)panel).CurrentPanelIndex = index;
			((sR1)panel).Pgjs(true, true);
			if (invalidate)
			{
				((sR1)panel).vgrD(Array.Empty<prxs>());
			}
			return true;
		}

		public void WOeH(int offset)
		{
			JOeD(Editor.dG8D().GetAdjacentDiagram(offset));
		}

		private void StepState(DynamicPanel panel, int offset)
		{
			// The index is clamped to the valid range: with 4 states at index 3, +1 stays 3, eOea
			// returns false and SGDy is not raised.
			if (eOea(panel, global::MathUtilities.MathExtensions.Clamp(panel.CurrentPanelIndex + offset, 0, panel.NumberOfPanelStates - 1), true))
			{
				Editor.SGDy(EventArgs.Empty);
			}
		}

		public void JOeD(NRt diagram)
		{
			Editor.jGXQ(diagram, null);
			using (Editor.aGXo())
			{
				Editor.PGv3(null, false, true);
			}
		}
	}
}
