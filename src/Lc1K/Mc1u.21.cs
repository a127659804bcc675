/*
 * Switches which container and layer of the diagram are being edited, and handles context menus
 * and mouse-down routing for the grid view. RcLH is the main path. When the target changes, it
 * clears the selection and records the target in FcYa. If hHEd(true) passes, it rebuilds the view,
 * calls OcLs to set panel states, repeater display and the open-container chain, then calls CcLF
 * to reset them, and raises SelectedPageChanged. HcLb hands out a scope guarded by the OcYD flag:
 * while the flag is set, further calls return null. KcL3 passes a mouse-down through a chain of
 * handlers and stops at the first one that reports it handled.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using cOf5;
using ecly;
using eI6b;
using HyA8;
using LcXC;
using q1JU;
using SIDp;
using SyMy;
using uyMC;
using WUWq;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace Lc1K
{
	public partial class Mc1u : GridDefinition
	{
		private void CcLF()
		{
			// Clears every OpenChildContainer link; OcLs rebuilds the chain from the same xcLL
			// sequence.
			foreach (IEditContainer container in xcLL())
			{
				container.OpenChildContainer = null;
			}

			EMu4().WIRF(false);
			foreach (Repeater repeater in LcLq())
			{
				repeater.BaseDiagram.nIRH(false);
				repeater.ClearEvalCacheAllKeys();
			}

			foreach (DynamicPanel panel in UcLM())
			{
				panel.CurrentPanelDiagram.nIRH(false);
				// Each dynamic panel goes back to state index 0 and leaves all-states mode.
				panel.CurrentPanelIndex = 0;
				panel.InAllStatesMode = false;
				panel.rIPI(true, true);
			}
		}

		private void OcLs()
		{
			EMu4().WIRF(true);
			this.EMu4().Update(oOfP.Normal(pc9U(), true, false, false, true));

			// FcYa is null when the diagram itself was chosen in RcLH, so only a real
			// sub-container switches Ucjn's panel state.
			if (FcYa != null)
			{
				Ucjn().CurrentPanelIndex = Ucjn().Uy72(this.FcYa.bORZ());
				Ucjn().CurrentPanelDiagram.nIRH(true);
				Ucjn().rIPI(true, true);
			}

			// :== display state for dynamic panels 
			var list = UcLM();
			var parent = jcjX();
			
			// parent starts as jcjX() and becomes each processed panel in turn, so a nested panel
			// picks its state from the panel that encloses it. Ucjn still gets ucFw but keeps the
			// state set above.
			foreach (DynamicPanel panel in list)
			{
				ucFw(panel);

				if (panel == Ucjn()) continue;
				
				var xid = parent.OI4z();
				// An ayMD result is replaced by its repeater's OI4z before the state lookup.
				if (xid is ayMD mdPanel) xid = mdPanel.Repeater.OI4z();

				panel.CurrentPanelIndex = panel.GetPanelStateDiagramIndex(xid.bORZ());
				panel.CurrentPanelDiagram.nIRH(true);
				panel.rIPI(true, true);
				parent = panel;
			}

			// :== display repeaters
			foreach (Repeater repeater in LcLq())
			{
				repeater.BaseDiagram.nIRH(true);
				repeater.ClearEvalCacheAllKeys();
			}

			// :== restore opencontainer chain
			IEditContainer iEditContainer = null;
			var edit = xcLL();

			// Each container's OpenChildContainer is set to the one before it in the sequence. For
			// A, B, C this gives A→null, B→A, C→B.
			foreach (IEditContainer container in edit)
			{
				container.OpenChildContainer = iEditContainer;
				iEditContainer = container;
			}
		}

		internal void PcL9(bool a)
		{
			var selection = ocj8() as FI6j;
			// A TcLi scope opens only when a is true and the selection is a Repeater; a using on
			// null does nothing.
			using (a && selection is Repeater ? TcLi() : null)
			{
				if (selection != null)
				{
					RcLH(selection.OI4z(), selection.yI8y());
				}

				// When a is false, the container switch happens but HcM2 is not called.
				if (!a) return;
				
				HcM2(selection, false, true);
			}
		}

		public void RcLH(xID2 a, Layer b)
		{
			// Clearing the selection and recomputing Jcbf runs only when the target differs from
			// Ccjf().
			if (Ccjf() != a)
			{
				Jcbf(null);
				HcM2(null, false, true);

				this.FcYa = a == Diagram ? null : a;

				var value = ccFm(acjm() as lyA4);
				if (value == null)
				{
					Jcbf(null);
				}
				else
				{
					var iEditContainer = Diagram.tOSO(value.dyMB());
					if (iEditContainer != null)
					{
						Jcbf(iEditContainer);
					}
				}

				nUmm();
			}

			// The layer is applied even when the container did not change.
			if (Ccjf().TIRu() != b)
			{
				this.Ccjf().nIRK(b);
			}

			// All work below runs only if hHEd(true) returns true.
			if (!this.hHEd(true)) return;

			{
				// HcLb returns null when a scope is already held, so Dispose is null-conditional.
				var earlyDispose = HcLb();
				try
				{
					EI6h().aICZ(true);
				}
				finally
				{
					earlyDispose?.Dispose();
				}
			}

			Jcbf(null);
			EMu4().WIRF(true);
			this.EMu4().Update(oOfP.Normal(pc9U(), false, false, false, true));
			HcM2(null, false, true);
			
			global::Geometry.Rect? q = default;
			ucAS(q);

			// OcLs runs only when Ccjf() differs from jcjX().
			if (Ccjf() != jcjX())
			{
				OcLs();
			}

			{
				wcOl(true);

				var earlyDispose = HcLb();
				try
				{
					EFcC().WLP9(true);
				}
				finally
				{
					earlyDispose?.Dispose();
				}

				wcOl(false);
			}

			this.OcLD(true);
			Eci5.ResetPasteOffset();
			// CcLF runs after OcLs and resets the panel states, repeater flags and open-container
			// chain that OcLs set.
			CcLF();

			LcLT(EventArgs.Empty);

			// nUmm and ccsm().Update run only for a non-empty selection.
			if (Selection.IsEmpty() == false)
			{
				var earlyDispose = HcLb();
				try
				{
					this.nUmm();
					this.ccsm().Update();
				}
				finally
				{
					earlyDispose?.Dispose();
				}
			}
		}

		public event EventHandler SelectedPageChanged
		{
			add
			{
				dcY7.Add(value, true);
			}
			remove
			{
				dcY7.Remove(value);
			}
		}

		private void LcLT(EventArgs a)
		{
			dcY7.Raise(this, a);
		}

		private bool qcj2()
		{
			return OcYD;
		}

		private void Dcjp(bool a)
		{
			OcYD = a;
		}

		public YVS5.dVSP HcLb()
		{
			// A null return means the scope is already held, and the caller has nothing to
			// dispose.
			if (qcj2()) return null;

			Dcjp(true);
			return new YVS5.dVSP(new rVaK.dVau(tcFk), null);
		}

		private void CcLj(xID2 a, Layer b)
		{
			// hcYk is set to NaN first, so an early return on a null Diagram leaves it NaN.
			hcYk = global::Quaratia.Geometry.Vector2D.NaN;
			Jcbf(null);
			ccsm().Hide();

			this.HciR.iOs5(false);
			this.jcjy(false);

			if (this.Diagram == null) return;
			
			hcYk = -bcjC();

			if (a != null)
			{
				this.ocFE(zcbQ(), false);
				this.Jcbf(null);
				{
					{
						var scope = this.HcLb();
						try
						{
							// ClampToPositiveCanvas ends false on both branches.
							this.ClampToPositiveCanvas = false;
							if (this.ShowNegativeCanvas)
							{
								this.Scsf().dcEp();
								this.ClampToPositiveCanvas = false;
							}
						}
						finally
						{
							scope?.Dispose();
						}
					}

					// GcXD entries are skipped. Panels and repeater base diagrams get HSoc, and
					// iESu runs after each of them. The first xID2 also gets HSoc and ends the
					// loop.
					foreach (IEditContainer iec in this.xcLL())
					{
						if (iec is GcXD)
							continue;

						if (iec is xID2 == false)
						{
							if (iec is DynamicPanel p)
								p.HSoc("PageDocument");
							else if (iec is Repeater q)
							{
								q.BaseDiagram.HSoc("PageDocument");
							}
						}
						else
						{
							((xID2) iec).HSoc("PageDocument");
							break;
						}

						this.xcLL().iESu();
					}
				}
			}

			Diagram.BaseDiagram.nIRH(false);
			this.Diagram.pIRg(this.hcYk);
			this.gIpo(b);

			// The diagram becomes null, and null becomes tOSO(hcYk). Either result is overridden
			// when the selection is a ByMI, by walking GPss upward until an xID2 is reached.
			if (a == Diagram)
				a = null;
			else if (a == null)
				a = Diagram.tOSO(this.hcYk);

			if (this.ccFm(this.acjm() as lyA4) is ByMI selected)
			{
				a = selected.dyMB();
				while (!(a is xID2)) a = xAyO.GPss(a);
			}

			this.UcUp(false);
		}

		public IDisposable TcLi()
		{
			return ccsm().kc6i();
		}

		public void mcLB(FI6j a)
		{
			lMoT.MMoH cmsMenu = null;
			if (a != null)
			{
				cmsMenu = Ocmk.Hcma.gcQX(a);
			}

			// The origin is scaled before subtracting: GcYv (100,50), CanvasOrigin (10,10), Zoom 2
			// gives (80,30).
			dAPE clientMouseLocation = HciR.uOFt(GcYv - CanvasOrigin * Zoom);

			if (cmsMenu != null)
			{
				Client.ShowContextMenu(cmsMenu, clientMouseLocation);
			}
			else
			{
				VcOG(new UcSn.ycSv(a, clientMouseLocation));
			}
		}

		public void JcLY(JU8a.Popup a, dAPE b)
		{
			// Converts the point from canvas space to client space: the offset CanvasOrigin is subtracted
			// first, then the result is scaled by Zoom.
			a.Position = (b - CanvasOrigin) * this.Zoom;
			// For example, b (30,20) with origin (10,10) and Zoom 2 gives (40,20).
			this.HciR.XOF4(a);
		}
		
		public dAPE Acbx()
		{
			return tcYC;
		}

		private void Xcbr(dAPE a)
		{
			tcYC = a;
		}

		public dAPE acbN()
		{
			// Rounds to whole units, with midpoints away from zero: 2.5 becomes 3 and -2.5 becomes
			// -3.
			dAPE rounded = tcYC.Round(0, MidpointRounding.AwayFromZero);
			return rounded;
		}

		private void KcL3(object a, P1J1 b)
		{
			this.HciR.iOs5(false);
			this.jcjy(false);

			// This return also skips LcLR and WcU2.
			if (Diagram == null || McTM() == null || !Gc9f()) return;

			{
				mcYX = null;
				lcsl(false);

				GcYv = b.Location;

				using (var handle = this.JcOo(true))
				{
					this.Xcbr(eAZd.PAZt.cASV(GcYv, handle));

					var handled_as_dynamic_panel = false;

					var allow_move = McTM().bLaa();

					// mcLA and then WcLy get first chance only when McTM().bLaa() is false.
					if (!allow_move)
					{
						handled_as_dynamic_panel = this.mcLA();
						if (!handled_as_dynamic_panel)
						{
							handled_as_dynamic_panel = this.WcLy(b, handle);
						}
					}

					if (!handled_as_dynamic_panel)
					{
						handled_as_dynamic_panel = this.AcLU(b, handle);
					}

					if (!handled_as_dynamic_panel)
					{
						var oldLayer = Jcj6();
						handled_as_dynamic_panel = McTM().WLkB(b.J1JM(), allow_move, false, false);
						var newLayer = Jcj6();

						// jcjy(true) is called only when both layers are non-null and differ.
						if (oldLayer != null && newLayer != null)
						{
							if (oldLayer != newLayer)
							{
								jcjy(true);
							}
						}
					}

					if (!handled_as_dynamic_panel)
					{
						// DLah is the fallback when no earlier handler took the event.
						McTM().DLah(this, b, handle);
					}
				}
			}

			LcLR();
			WcU2();
		}

		private bool lcLG(P1J1 a, PAk1 b)
		{
			// Returns true at the first Eci8 item whose eLao accepts, and false when Eci8 is
			// empty.
			foreach (var itm in Eci8)
			{
				if (itm.eLao(a, b))
					return true;
			}
			
			return false;
		}

		public void WcLE(IEnumerable<FI6j> a, GeometryEditType b)
		{
			global::Geometry.Rect bounds = eIpl.DiagramObjectExtensions.BoundingBox(a).mFcV();
			// The bounding box of a passes through mFcV and WA5K(false), and is paired with b for
			// ucOd.
			this.ucOd(new V15o.N15m<(global::Geometry.Rect, GeometryEditType)>((bounds.WA5K(false), b)));
		}

		internal jclI FcbV()
		{
			return XcYR;
		}
	}
}
