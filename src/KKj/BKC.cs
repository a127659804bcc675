using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.MDGraph.Renderers.ToolbarButtons;
using cSr;
using vxqL = global::Geometry.Vector2D;

namespace KKj
{
	/// <summary>
	/// Editing mode that shows every state of the current dynamic panel side by side, with the
	/// state toolbar and one name label per state (build B's twin is CBv.JBh).
	/// </summary>
	public class BKC : DiagramMode, Vp0.Gpt, IDisposable
	{
		private readonly ExitAllStatesToolbarButton exitZone;

		private readonly AddNewStateToolbarButton addStateZone;

		private readonly StateNameToolbarButton stateNameZone;

		private readonly DuplicateSubButton duplicateZone;

		private readonly RemoveStateToolbarButton removeZone;

		private readonly LO1.jO5 fitTimer;

		private bool canEditStates;

		private vxqL savedScrollPosition;

		private bool disposed;

		/// <summary>
		/// Margin left above and to the left of the first state; the editor scrolls back by it
		/// (PM6.RMZ.HMnD) while a panel is in all-states mode.
		/// </summary>
		public static readonly vxqL by1P = new vxqL(50d, 100d);

		internal DuplicateSubButton zy3X() { return duplicateZone; }

		public BKC(PM6.RMZ editor) : base(editor, true)
		{
			savedScrollPosition = vxqL.NaN;
			exitZone = new ExitAllStatesToolbarButton(this);
			addStateZone = new AddNewStateToolbarButton(this);
			stateNameZone = new StateNameToolbarButton(this);
			duplicateZone = new DuplicateSubButton(this);
			removeZone = new RemoveStateToolbarButton(this);
			AddHotZones(exitZone, addStateZone, stateNameZone, duplicateZone, removeZone);
			foreach (var zone in HotZones)
			{
				zone.Visible = false;
			}
			// B names this timer with a plain text (JBh:42); build C names a timer with a hidden
			// string elsewhere (nfA.afH:705), and no build C id for this one is known.
			fitTimer = AppRuntime.AppHost.TimeoutInvoke(norratra.HtN.RvS2(), false, new EventHandler(OnFitTimerTick), null, false);
		}

		public bool My1M()
		{
			return canEditStates;
		}

		private bool MemberCanEdit()
		{
			var token = Editor.Client.nCA0();
			return token != null && token.kCQR();
		}

		private void OnTeamChanged(object sender, Quaratia.Team.TeamPackageActionsEventArgs e)
		{
			canEditStates = MemberCanEdit();
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			UpdateZones();
		}

		private void UpdateZones()
		{
			if (Qy1t() == null)
			{
				return;
			}
			exitZone.UpdatePosition();
			stateNameZone.RefreshLabel();
			foreach (QKX.dKp zone in StateZones())
			{
				zone.DCDF();
			}
		}

		internal DynamicPanel Qy1t()
		{
			return Editor.zMzx();
		}

		private void OnPanelStatesEdit(object sender, EventArgs e)
		{
			stateNameZone.RefreshLabel();
			ArrangeStates(false);
		}

		private void OnPanelStateMoved(object sender, EventArgs e)
		{
			ArrangeStates(false);
		}

		public void dy38()
		{
			// Handlers are attached first so the events raised by the steps below are handled.
			Subscribe();
			// Saved before arranging so leaving the mode can restore it.
			savedScrollPosition = Editor.WMjv();
			foreach (var zone in HotZones)
			{
				zone.Visible = true;
			}
			((PM6.RMZ)Editor).pMSf(true);
			Qy1t().u0hF(true, true);
			ArrangeStates(false);
			canEditStates = MemberCanEdit();
			Editor.cMjs(vxqL.Zero);
			UpdateZones();
		}

		public void ay3H()
		{
			Unsubscribe();
			// Every state goes back to the origin location used when entering.
			foreach (yYd.cYx diagram in Qy1t().PanelDiagrams)
			{
				diagram.LFsM(vxqL.Zero);
			}
			Qy1t().u0hF(true, true);
			RemoveStateZones();
			foreach (var zone in HotZones)
			{
				zone.Visible = false;
			}
			// NaN means nothing was saved.
			if (!savedScrollPosition.IsNaN())
			{
				Editor.cMjs(savedScrollPosition);
			}
		}

		/// <summary>
		/// Lays the states out left to right in rows that wrap at the visible width, starting at
		/// by1P. While a history change is open the editor is asked to call DCDF once it ends.
		/// </summary>
		private void ArrangeStates(bool followCurrent = false)
		{
			if (Editor.Client.cCQu())
			{
				if (!Editor.WMnv(this))
				{
					Editor.QMnT(this);
				}
				return;
			}
			if (Qy1t() == null || !Qy1t().InAllStatesMode)
			{
				return;
			}
			double maxWidth = Editor.aMjO().Width;
			double left = by1P.X;
			double x = left;
			double y = by1P.Y;
			int gap = 70;
			double rowHeight = 0d;
			vxqL viewShift = vxqL.Zero;
			bool moved = false;
			foreach (yYd.cYx diagram in Qy1t().PanelDiagrams)
			{
				var fitRect = diagram.FitBoundingRectInEditor();
				var size = fitRect.Size;
				// A row wraps only when it already holds a state, so a state wider than the view
				// still gets a row of its own.
				if (x != left && x + size.Width > maxWidth)
				{
					x = left;
					y = y + rowHeight + gap;
					rowHeight = 0d;
				}
				rowHeight = Math.Max(rowHeight, size.Height);
				var bounds = diagram.BoundingRect;
				// A negative bounding X or Y is offset so the visible bounds land at the row position.
				double locationX = bounds.X < 0d ? x - bounds.X : x;
				double locationY = bounds.Y < 0d ? y - bounds.Y : y;
				vxqL location = new vxqL(locationX, locationY);
				if (diagram.LocationInDiagram != location)
				{
					moved = true;
					// When following the current state, the view shifts by the same amount so it
					// stays in place on screen.
					if (followCurrent && diagram == Qy1t().CurrentPanelDiagram)
					{
						viewShift = location - diagram.LocationInDiagram;
					}
					diagram.LFsM(location);
				}
				x = x + size.Width + gap;
			}
			if (!Qy1t().FitToContent)
			{
				// States are grouped by the top of their fit rectangle, and states whose content top
				// is above the lowest one of their row are pushed down to it.
				foreach (var row in Qy1t().PanelDiagrams.Cast<yYd.cYx>().GroupBy(panel => panel.FitBoundingRectInEditor().Y))
				{
					if (row.Count() <= 1)
					{
						continue;
					}
					double rowTop = row.Max(panel => panel.qgFG().Y);
					foreach (yYd.cYx diagram in row)
					{
						var rect = diagram.qgFG();
						if (rect.Y < rowTop)
						{
							moved = true;
							vxqL offset = new vxqL(0d, rowTop - rect.Y);
							if (followCurrent && diagram.j2zw())
							{
								viewShift = viewShift + offset;
							}
							diagram.LFsM(diagram.LocationInDiagram + offset);
						}
					}
				}
			}
			// Zones are rebuilt when their diagrams no longer match the panel's diagrams.
			bool zonesChanged = !StateZones().Select(zone => zone.Oy1n()).SequenceEqual(Qy1t().PanelDiagrams.Cast<yYd.cYx>());
			if (!moved && !zonesChanged)
			{
				return;
			}
			if (!viewShift.IsZero())
			{
				Editor.cMjs(Editor.WMjv() + viewShift);
			}
			Editor.iMny();
			if (zonesChanged)
			{
				RemoveStateZones();
				AddStateZones();
			}
			foreach (QKX.dKp zone in StateZones())
			{
				zone.DCDF();
			}
			((PM6.RMZ)Editor).qMpP().Oyq9();
		}

		private IEnumerable<QKX.dKp> StateZones()
		{
			return HotZones.OfType<QKX.dKp>();
		}

		private void AddStateZones()
		{
			foreach (yYd.cYx diagram in Qy1t().PanelDiagrams)
			{
				AddHotZone(new QKX.dKp(this, diagram));
			}
		}

		private void RemoveStateZones()
		{
			// ToList takes a snapshot, because RemoveHotZone changes HotZones.
			foreach (QKX.dKp zone in StateZones().ToList())
			{
				zone.wy1U(null);
				RemoveHotZone(zone);
			}
		}

		private void ShowStateZones()
		{
			// Only hidden zones are shown and refreshed again.
			foreach (QKX.dKp zone in StateZones().Where(z => !z.Visible))
			{
				zone.Visible = true;
				zone.DCDF();
			}
		}

		private void Subscribe()
		{
			Editor.hMzf(new EventHandler(OnEditorChanged));
			Editor.AddHandlerThree(new EventHandler(OnEditorChanged));
			Editor.Mywh += new EventHandler(OnZonesInvalidated);
			Editor.Client.PCAU().Team.GvBJ(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(OnTeamChanged));
			Editor.Client.yCvh(new EventHandler(OnClientChanged));
			Qy1t().PanelStateMoved += new EventHandler(OnPanelStateMoved);
			Qy1t().PanelStatesEdit += new EventHandler(OnPanelStatesEdit);
			Qy1t().Resized += new EventHandler(OnPanelResized);
		}

		private void Unsubscribe()
		{
			Editor.RemoveHandlerOne(new EventHandler(OnEditorChanged));
			Editor.RemoveHandlerThree(new EventHandler(OnEditorChanged));
			Editor.Mywh -= new EventHandler(OnZonesInvalidated);
			Editor.Client.PCAU().Team.TvBu(new EventHandler<Quaratia.Team.TeamPackageActionsEventArgs>(OnTeamChanged));
			Editor.Client.mCvd(new EventHandler(OnClientChanged));
			Qy1t().PanelStateMoved -= new EventHandler(OnPanelStateMoved);
			Qy1t().PanelStatesEdit -= new EventHandler(OnPanelStatesEdit);
			Qy1t().Resized -= new EventHandler(OnPanelResized);
		}

		private void OnZonesInvalidated(object sender, EventArgs e)
		{
			foreach (QKX.dKp zone in StateZones())
			{
				zone.DCDF();
			}
		}

		private void OnPanelResized(object sender, EventArgs e)
		{
			// Stopping first restarts the full delay, so a burst of resizes arranges only once.
			fitTimer.Stop();
			fitTimer.Start();
		}

		private void OnClientChanged(object sender, EventArgs e)
		{
			ShowStateZones();
		}

		private void OnFitTimerTick(object sender, EventArgs e)
		{
			ArrangeStates(true);
		}

		public override bool KeyDown(AxKeys key)
		{
			// Delete removes the current state only when nothing is selected or the editor reports
			// so, and never the last remaining state.
			if (My1M() && key == AxKeys.Delete && (Editor.Selection.IsEmpty() || ((PM6.RMZ)Editor).lMzk()))
			{
				if (Qy1t()?.CurrentPanelState != null && Qy1t().NumberOfPanelStates > 1)
				{
					ry3Y();
					return true;
				}
			}
			return base.KeyDown(key);
		}

		internal void ry3Y()
		{
			var edit = DynamicPanelStatesEdit.DeleteStates(new global::Quaratia.Diagram.Interface.PanelState[] { Qy1t().CurrentPanelState });
			// Deleting the last state selects the one before it, any other the one after; the
			// neighbour is opened before the edit runs, while the index still fits the old list.
			int next = Qy1t().CurrentPanelIndex == Qy1t().NumberOfPanelStates - 1 ? Qy1t().CurrentPanelIndex - 1 : Qy1t().CurrentPanelIndex + 1;
			Editor.eM6m(Qy1t().GetPanelDiagram(next), null);
			Editor.mMUh(edit, true);
		}

		public void DCDF()
		{
			if (Qy1t() != null)
			{
				ArrangeStates(false);
			}
		}

		protected void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				RemoveStateZones();
				fitTimer.Dispose();
				// A queued refresh is dropped so the editor does not call back into a disposed mode.
				Editor?.SMn0(this);
			}
			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
