/*
 * Runs the editor mode that lays all of a dynamic panel's state diagrams side by side. Activation
 * (kOyB) subscribes to editor, client and panel events, shows the hot zones and arranges the
 * diagrams into rows. Deactivation (HOyb) unsubscribes, resets each diagram's location and
 * restores the saved view offset. ArrangeStates is the central routine, and event handlers reach
 * it either directly or through a restartable timer. That timer is used for resizes and for size,
 * location, visibility or rotation changes. It also keeps one StateNameLabel hot zone per diagram
 * and rebuilds that set when the diagram list changes.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;

namespace CBv
{
	public class JBh : E0G.Q0q, No7.co5, IDisposable
	{
		private readonly kBP.ExitAllStatesButton panelStatesZone;

		private readonly mBM.AddStateButton changeSizeZone;

		private readonly WBm.ConditionLabel statesListZone;

		private readonly xB0.DuplicateStateButton duplicateZone;

		private readonly uBZ.DeleteStateButton deleteZone;

		/// <summary>
		/// Restarted on each resize or relevant property change, so a burst of changes leads to one
		/// ArrangeStates(true) call when it fires.
		/// </summary>
		private I2H.M2U fitTimer;

		private bool canEditStates;

		/// <summary>
		/// Holds the editor offset from activation so that HOyb can put it back.
		/// </summary>
		private irxv.srxh savedScrollPosition;

		private bool disposed;

		internal xB0.DuplicateStateButton Duplicate { get { return duplicateZone; } }

		internal uBZ.DeleteStateButton Delete { get { return deleteZone; } }

		public JBh(sQP.HQ4 editor) : base(editor, true)
		{
			savedScrollPosition = irxv.srxh.TcjZ;
			panelStatesZone = new kBP.ExitAllStatesButton(this);
			changeSizeZone = new mBM.AddStateButton(this);
			statesListZone = new WBm.ConditionLabel(this);
			duplicateZone = new xB0.DuplicateStateButton(this);
			deleteZone = new uBZ.DeleteStateButton(this);
			// Registers the five fixed zones. All of them start hidden until kOyB shows them.
			cO39(new s02.u0C[] { panelStatesZone, changeSizeZone, statesListZone, Duplicate, Delete });
			FHt.jHD.y21F<s02.u0C>(HotZones, zone => zone.Visible = false);
			fitTimer = B7o.O78.pq5x(hOX.TOf.jqVd(), false, new EventHandler(OnFitTimerTick), "build fit to content", false);
		}
		public bool hOJc()
		{
			return canEditStates;
		}
		public void pOJI(bool value)
		{
			// Skips the forward to changeSizeZone when the flag is unchanged.
			if (canEditStates == value)
			{
				return;
			}
			canEditStates = value;
			changeSizeZone.mF8w(value);
		}
		private void OnTeamChanged(object sender, dDZ.YDB e)
		{
			Guid userId = Client.viB();
			otd.Pt3 member = Client.MF3x().Team.pqqo(userId);
			pOJI(member.ngP7());
		}
		private void OnEditorChanged(object sender, EventArgs e)
		{
			UpdateZones();
		}
		private void UpdateZones()
		{
			if (xOJe() == null)
			{
				return;
			}
			panelStatesZone.OOJT();
			changeSizeZone.jOJW();
			statesListZone.jOJM();
			FHt.jHD.y21F<KB8.StateNameLabel>(StateZones(), zone => zone.cOJX());
		}
		internal DynamicPanel xOJe()
		{
			return Editor.yGtZ();
		}
		private void OnPanelStatesEdit(object sender, EventArgs e)
		{
			statesListZone.zOJw();
			ArrangeStates(false);
		}
		private void OnPanelStateMoved(object sender, EventArgs e)
		{
			ArrangeStates(false);
		}
		public void sOyX()
		{
			Editor.jGCQ(irxv.srxh.BcjK);
		}
		public void kOyB()
		{
			SFjO();
			// SFjO runs first, so the handlers are attached before the layout below can raise
			// editor events.
			savedScrollPosition = Editor.cGCU();
			FHt.jHD.y21F<s02.u0C>(HotZones, zone => zone.Visible = true);
			Editor.FGDn(true);
			xOJe().Pgjs(true, true);
			ArrangeStates(false);
			pOJI(Editor.Client.jF3w().vFYk());
			sOyX();
			UpdateZones();
		}
		public void HOyb()
		{
			bFj0();
			// Puts every diagram back at the BcjK location before the zones are dropped.
			FHt.jHD.y21F<EIy.G9z>(xOJe().PanelDiagrams, diagram => diagram.LFsM(irxv.srxh.BcjK));
			xOJe().Pgjs(true, true);
			RemoveStateZones();
			FHt.jHD.y21F<s02.u0C>(HotZones, zone => zone.Visible = false);
			// The saved offset is applied only when jcjQ reports false, which can depend on its
			// TcjZ initial value.
			if (!savedScrollPosition.jcjQ())
			{
				Editor.jGCQ(savedScrollPosition);
			}
		}
		private static bool FitRowsEnabled()
		{
			return true;
		}
		private void ArrangeStates(bool followCurrent = false)
		{
			// When JFYe is true, no layout happens here. The editor is asked to take this object
			// through SGDx unless tGDm already reports it.
			if (Client.JFYe())
			{
				if (Editor.tGDm(this))
				{
					return;
				}
				Editor.SGDx(this);
				return;
			}
			if (xOJe() == null || !xOJe().InAllStatesMode)
			{
				return;
			}
			// First pass: flows the diagrams left to right from (50, 100) with a 70 gap and wraps
			// rows at the view width. Example: with width 800 and diagrams 300 wide, they land at
			// x=50 and x=420. The third would reach 1090, so it wraps to x=50 at y = 100 + tallest
			// height + 70.
			DrxM.prxs viewRect = Editor.oGCf();
			double maxWidth = viewRect.Width;
			double left = 50d;
			double x = left;
			double y = 100d;
			int gap = 70;
			double rowHeight = 0d;
			irxv.srxh viewShift = irxv.srxh.BcjK;
			bool moved = false;
			foreach (EIy.G9z diagram in xOJe().PanelDiagrams)
			{
				DrxM.prxs fitRect = diagram.FitBoundingRectInEditor();
				xrnm.wrnp size = fitRect.Size;
				// The x != left test keeps a diagram wider than the view on its own row instead of
				// wrapping forever.
				if (x != left && x + size.Width > maxWidth)
				{
					x = left;
					y = y + rowHeight + gap;
					rowHeight = 0d;
				}
				rowHeight = global::MathUtilities.MathExtensions.Max(rowHeight, size.Height);
				DrxM.prxs bounds = diagram.BoundingRect;
				// A negative bounds origin is compensated so the visible left/top edge lands on
				// the slot. Example: bounds.X = -20 at slot x=50 gives location 70.
				double locationX = bounds.X < 0d ? x - bounds.X : x;
				double locationY = bounds.Y < 0d ? y - bounds.Y : y;
				irxv.srxh location = new irxv.srxh(locationX, locationY);
				if (diagram.LocationInDiagram != location)
				{
					moved = true;
					// Records how far the current diagram moved so the view can follow it. Only
					// timer ticks pass followCurrent as true.
					if (followCurrent && diagram == xOJe().CurrentPanelDiagram)
					{
						viewShift = location - diagram.LocationInDiagram;
					}
					diagram.LFsM(location);
				}
				x = x + size.Width + gap;
			}
			// Second pass: groups diagrams by their fit-rect Y. Within a group of two or more, any
			// diagram whose qgFG top is above rowTop is shifted down by the difference.
			if (FitRowsEnabled() && !xOJe().FitToContent)
			{
				foreach (xGZ.GGQ<double, EIy.G9z> row in FHt.jHD.v2er<EIy.G9z, double>(xOJe().PanelDiagrams, panel => panel.FitBoundingRectInEditor().Y))
				{
					if (FHt.jHD.Count(row) <= 1)
					{
						continue;
					}
					double rowTop = FHt.jHD.z21u<EIy.G9z, double>(row, panel => panel.qgFG().Y);
					foreach (EIy.G9z diagram in row)
					{
						DrxM.prxs rect = diagram.qgFG();
						if (rect.Y < rowTop)
						{
							moved = true;
							irxv.srxh offset = new irxv.srxh(0d, rowTop - rect.Y);
							if (followCurrent && diagram.j2zw())
							{
								viewShift = viewShift + offset;
							}
							diagram.LFsM(diagram.LocationInDiagram + offset);
						}
					}
				}
			}
			// Compares the labels' diagrams with the panel's diagram list to tell whether labels
			// must be rebuilt.
			bool zonesChanged = !FHt.jHD.y2e4<EIy.G9z>(FHt.jHD.Select<KB8.StateNameLabel, EIy.G9z>(StateZones(), zone => zone.YOJb()), xOJe().PanelDiagrams, false);
			// Nothing moved and the labels still match, so the view, zones and events are left
			// alone.
			if (!moved && !zonesChanged)
			{
				return;
			}
			// Scrolls by the current diagram's displacement so it stays at the same screen
			// position.
			if (!viewShift.Ncjx())
			{
				sQP.HQ4 editor = Editor;
				editor.jGCQ(editor.cGCU() + viewShift);
			}
			Editor.CGDs();
			if (zonesChanged)
			{
				RemoveStateZones();
				AddStateZones();
			}
			FHt.jHD.y21F<KB8.StateNameLabel>(StateZones(), zone => zone.cOJX());
			Editor.CGbp().KOqi(this, EventArgs.Empty);
			Editor.WGbh().mO5m();
			Editor.aGXF();
		}
		private IEnumerable<KB8.StateNameLabel> StateZones()
		{
			return FHt.jHD.S2Eh<KB8.StateNameLabel>(HotZones);
		}
		private void AddStateZones()
		{
			foreach (EIy.G9z diagram in xOJe().PanelDiagrams)
			{
				KB8.StateNameLabel item = new KB8.StateNameLabel(this, diagram);
				dO3m(item);
			}
		}
		private void RemoveStateZones()
		{
			// Iterates over the c2ed result of StateZones() while MO3U removes zones from
			// HotZones. Each label is passed null through VOJN before removal.
			foreach (KB8.StateNameLabel item in FHt.jHD.c2ed<KB8.StateNameLabel>(StateZones()))
			{
				item.VOJN(null);
				MO3U(item);
			}
		}
		public void HOy8(EIy.G9z diagram)
		{
			// Hides the label of the given diagram, if it has one. A diagram with no label is
			// ignored.
			KB8.StateNameLabel zone = FHt.jHD.i2e2<KB8.StateNameLabel>(StateZones(), new rHg.wHn<KB8.StateNameLabel>(z => z.YOJb() == diagram));
			if (zone != null)
			{
				zone.Visible = false;
			}
		}
		public void jOyt()
		{
			foreach (KB8.StateNameLabel item in FHt.jHD.n2EQ<KB8.StateNameLabel>(StateZones(), (KB8.StateNameLabel a) => a.Visible))
			{
				item.Visible = true;
				item.cOJX();
			}
		}
		public override void SFjO()
		{
			// Every subscription here has a matching removal in bFj0. Change both together or
			// handlers will leak or fire after deactivation.
			Editor.yGzu(new EventHandler(OnEditorChanged));
			Editor.cGzE(new EventHandler(OnEditorChanged));
			Editor.QGzS(new EventHandler(OnZonesInvalidated));
			Client.MF3x().Team.qqnB(new EventHandler<dDZ.YDB>(OnTeamChanged));
			Client.Controller.BcUn(new EventHandler<u7n.R7b<PName>>(OnPropertiesChanged));
			Client.hFYM(new EventHandler(OnClientChanged));
			xOJe().PanelStateMoved += new EventHandler(OnPanelStateMoved);
			xOJe().PanelStatesEdit += new EventHandler(OnPanelStatesEdit);
			xOJe().Resized += new EventHandler(OnPanelResized);
			base.SFjO();
		}
		public override void bFj0()
		{
			Editor.dGzl(new EventHandler(OnEditorChanged));
			Editor.fGze(new EventHandler(OnEditorChanged));
			Editor.vGz5(new EventHandler(OnZonesInvalidated));
			Client.MF3x().Team.Lqnb(new EventHandler<dDZ.YDB>(OnTeamChanged));
			Client.Controller.icUc(new EventHandler<u7n.R7b<PName>>(OnPropertiesChanged));
			Client.kFYF(new EventHandler(OnClientChanged));
			xOJe().PanelStateMoved -= new EventHandler(OnPanelStateMoved);
			xOJe().PanelStatesEdit -= new EventHandler(OnPanelStatesEdit);
			xOJe().Resized -= new EventHandler(OnPanelResized);
			base.bFj0();
		}
		private void OnZonesInvalidated(object sender, EventArgs e)
		{
			foreach (KB8.StateNameLabel item in StateZones())
			{
				item.cOJX();
			}
		}
		private void OnPanelResized(object sender, EventArgs e)
		{
			RestartFitTimer();
		}
		private void OnClientChanged(object sender, EventArgs e)
		{
			jOyt();
		}
		private void OnFitTimerTick(object sender, EventArgs e)
		{
			ArrangeStates(true);
		}
		private void OnPropertiesChanged(object sender, u7n.R7b<PName> e)
		{
			// Only these four properties affect layout. When JFYe is true, the current diagram's
			// label is hidden instead of scheduling a relayout.
			if (FHt.jHD.E213<PName>(e.sqSS(), new PName[] { PName.SIZE, PName.LOCATION, PName.VISIBLE, PName.ROTATION }))
			{
				if (!Client.JFYe())
				{
					RestartFitTimer();
				}
				else
				{
					HOy8(xOJe().CurrentPanelDiagram);
				}
			}
		}
		public override bool YFj6(AxKeys key)
		{
			if (hOJc())
			{
				if (key == AxKeys.Delete)
				{
					// Delete removes the current state only if editing is allowed, nothing is
					// selected (or tGtf holds), and more than one state exists. The key is then
					// consumed; otherwise the base handles it.
					if (Editor.Selection.IsEmpty() || Editor.tGtf())
					{
						DynamicPanel panel = xOJe();
						global::Quaratia.Diagram.Interface.PanelState currentPanelState = panel != null ? panel.CurrentPanelState : null;
						if (currentPanelState != null)
						{
							if (xOJe().NumberOfPanelStates > 1)
							{
								fOJO();
								return true;
							}
						}
					}
				}
			}
			return base.YFj6(key);
		}
		internal void fOJO()
		{
			DynamicPanelStatesEdit fGCpi = DynamicPanelStatesEdit.DeleteStates(new global::Quaratia.Diagram.Interface.PanelState[] { xOJe().CurrentPanelState });
			int num;
			// Picks the neighbour to show: the previous state when deleting the last one,
			// otherwise the next. Example: with 3 states, deleting index 2 shows 1, and deleting
			// index 0 shows 1.
			if (xOJe().CurrentPanelIndex == xOJe().NumberOfPanelStates - 1)
			{
				num = xOJe().CurrentPanelIndex - 1;
			}
			else
			{
				num = xOJe().CurrentPanelIndex + 1;
			}
			int qY7 = num;
			// Switches to the neighbour before SGpA runs the delete edit.
			Editor.jGXQ(xOJe().GetPanelDiagram(qY7), null);
			Editor.SGpA(fGCpi, true);
		}
		private void RestartFitTimer()
		{
			// Stop before Start makes the full interval count again from this event.
			fitTimer.Stop();
			fitTimer.Start();
		}
		public void mFNV()
		{
			if (xOJe() != null)
			{
				ArrangeStates(false);
			}
		}
		protected void AOJg(bool disposing)
		{
			// Repeat calls are ignored. Labels, the timer and the editor registration are released
			// once, and only on the disposing path.
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				RemoveStateZones();
				fitTimer.Dispose();
				sQP.HQ4 editor = Editor;
				if (editor != null)
				{
					editor.yGD9(this);
				}
			}
			disposed = true;
		}
		public void Dispose()
		{
			AOJg(true);
			GC.SuppressFinalize(this);
		}
	}
}
