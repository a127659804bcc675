/*
 * Keeps the editor's current container and layer in step with the selection and routes mouse input
 * through a chain of handlers. jGXQ is the central step: when the container or layer changes, it
 * reopens nested panels and repeaters, resets selection and view state, and raises the event whose
 * subscribers QGzS and vGz5 manage. aGXo sets a flag that jGXQ checks, so the container switch
 * cannot start again while one is running. The mouse handler zGXZ stores the click point in rOjT
 * and sOjC, which the context-menu and coordinate helpers then read.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using GridDefinitions;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
		public void pGXW(IEnumerable<FRF.sR1> elements, GeometryEditType editType)
		{
			// Turns the content rectangle of the elements into a reference and passes it to GGVb
			// together with the edit type.
			DrxM.prxs drawingReference = CRj.LogicExtensions.ContentRect(elements).pFWB();
			GGVb(new C5a.j5B<ValueTuple<DrxM.prxs, GeometryEditType>>(new ValueTuple<DrxM.prxs, GeometryEditType>(drawingReference.wcj8(false), editType)));
		}

		public void VGXT(nWe.TWr item, irxv.srxh location)
		{
			// The offset is subtracted first and the result is then scaled; for example, location
			// (110,60) with offset (10,10) and factor 2 gives (200,100).
			item.RYRn((location - sGb1()) * xGCy());
			aGzN.eYUW(item);
		}

		public void YGXf(FRF.sR1 element)
		{
			// Here only the offset is scaled before it is subtracted from the last click point
			// rOjT.
			irxv.srxh point = aGzN.HYUR(rOjT - sGb1() * xGCy());
			if (element != null)
			{
				// A menu specific to the element wins and ends the method; a null element or a
				// missing menu falls through to kGVD.
				Vrk8.mrka contextMenu = LQ5.rQF.hOIY(element);
				if (contextMenu != null)
				{
					Client.ShowContextMenu(contextMenu, point);
					return;
				}
			}
			kGVD(new q0u.k06(element, point));
		}

		internal void EGXU(bool refreshSelection)
		{
			FRF.sR1 element = EGtg() as FRF.sR1;
			// Suspension is taken only for a Repeater when refreshing; using on a null value
			// simply does nothing.
			IDisposable suspension = (refreshSelection && element is Repeater) ? PGXK() : null;
			using (suspension)
			{
				if (element != null)
				{
					jGXQ(element.GetContainingDesign(), element.GetLayer());
				}
				if (refreshSelection)
				{
					PGv3(element, false, true);
				}
			}
		}

		public void jGXQ(mRL.NRt container, Layer layer)
		{
			// cGtY is true while an aGXo scope is open, so a nested call returns immediately.
			if (cGtY())
			{
				return;
			}
			aOjb = irxv.srxh.TcjZ;
			bool changed = false;
			if (BG8H() != container)
			{
				using (aGXo())
				{
					xGX5(true);
				}
				NGX9();
				if (EOjB != null)
				{
					EOjB.fgrY(null);
				}
				// The root Diagram itself is never stored in EOjB; null stands for it.
				EOjB = (container != Diagram) ? container : null;
				if (container == null)
				{
					// A null container clears the panel, hides, refreshes and returns before the
					// checks that follow.
					if (MGta())
					{
						eGtP(null);
					}
					sGbP().Hide();
					PGVJ(true);
					FGDn(true);
					return;
				}
				OGXm();
				if (nG8B() != null && (Selection.IsEmpty() || Selection.HgY8(nG8B())))
				{
					using (aGXo())
					{
						PGv3(null, false, true);
					}
				}
				sGbP().Update();
				BG8H().n2zM(true);
				changed = true;
			}
			if (BG8H() != null && BG8H().Vgrq() != layer)
			{
				BG8H().fgrY(layer);
				changed = true;
			}
			// Leaves the all-states mode whenever any of these conditions says it no longer fits
			// the current container.
			if (MGta() && (!yGtZ().InAllStatesMode || BG8H() == null || t9w.e9W.Bg3H(BG8H(), yGtZ())))
			{
				yGtZ().InAllStatesMode = false;
				eGtP(null);
				changed = true;
			}
			EIy.G9z hit = iGBP(sG8W() as E9l.U9j);
			DynamicPanel panel = (hit != null) ? hit.PgFn() : null;
			if (panel != null && panel != yGtZ())
			{
				eGtP(panel);
				changed = true;
			}
			// The view refresh and the event are raised once, however many of the steps above made
			// a change.
			if (changed)
			{
				gGba().dOOp();
				FGDn(true);
				QGpG((nG8B() != null) ? VGV2(false) : DrxM.prxs.tc7z);
				PGVJ(true);
				LGz8.ResetAnchor();
				NGXL(EventArgs.Empty);
			}
			aOjb = -pGtr();
		}

		public void QGzS(EventHandler handler)
		{
			tOjN.Add(handler, true);
		}

		public void vGz5(EventHandler handler)
		{
			tOjN.Remove(handler);
		}

		private void NGXL(EventArgs args)
		{
			tOjN.Raise(this, args);
		}

		private void zGXh(mRL.NRt container, Layer layer)
		{
			if (IGb6())
			{
				return;
			}
			// Acts only at the root level; when a layer is given, more than one nested panel,
			// repeater or h0B container cancels the reset.
			if (container != Diagram && container != null)
			{
				return;
			}
			if (layer != null)
			{
				int count = 0;
				foreach (IEditContainer editContainer in eGXx())
				{
					if (editContainer is DynamicPanel || editContainer is Repeater || editContainer is W0Z.h0B)
					{
						count++;
						if (count > 1)
						{
							return;
						}
					}
				}
			}
			if (BGbR())
			{
				GGbu(new irxv.srxh(0d, 0d));
				HGbi(false);
				PGDN();
			}
		}

		private void zGXZ(object sender, K7T.C7v e)
		{
			aGzN.jYQP(false);
			kG83(false);
			if (Diagram == null)
			{
				return;
			}
			if (!gGNV())
			{
				return;
			}
			// Handlers are tried in order until one reports handled; if yFj8() is true the chain
			// is skipped and KFjn receives the event directly.
			COja = null;
			RGbC(false);
			rOjT = e.Location;
			lrbk.FrbA locator = SGVC(true);
			try
			{
				DGtE(lrVk.hrVA.MnX6(rOjT, locator));
				bool handled = false;
				if (!dGCA().yFj8())
				{
					handled = rGXA();
					if (!handled)
					{
						handled = uGXJ(e, locator);
					}
					if (!handled)
					{
						handled = fGXd(e, locator);
					}
					if (!handled)
					{
						Layer layer = nGt7();
						handled = dGCA().AF8g(e.CqSd(), true, false, false);
						Layer layer2 = nGt7();
						// A layer change caused by AF8g is flagged through kG83.
						if (layer != layer2)
						{
							kG83(true);
						}
					}
				}
				if (!handled)
				{
					dGCA().KFjn(this, e, locator);
				}
			}
			finally
			{
				// The locator is disposed even when a handler throws.
				if (locator != null)
				{
					locator.Dispose();
				}
			}
			YGBq();
			qGVy();
		}

		private bool GGXP(K7T.C7v e, lrbk.FrbA locator)
		{
			// The first handler that returns true stops the loop; an empty list gives false.
			foreach (E0G.Q0q handler in TGzz)
			{
				if (handler.LFjJ(e, locator))
				{
					return true;
				}
			}
			return false;
		}

		public irxv.srxh pGtI()
		{
			return sOjC;
		}

		private void DGtE(irxv.srxh value)
		{
			sOjC = value;
		}

		public irxv.srxh AGt1()
		{
			// Rounds to zero digits with ties away from zero, so 2.5 becomes 3 and -2.5 becomes
			// -3.
			return pGtI().kcrv(0, MidpointRounding.AwayFromZero);
		}

		private void OGXm()
		{
			BG8H().n2zM(true);
			BG8H().Update(lj5.pjF.Normal(UGNy(), true, false, false, true));
			if (dG8D() != null)
			{
				dG8D().CurrentPanelIndex = dG8D().GetPanelDiagramIndex(EOjB.vngU());
				dG8D().CurrentPanelDiagram.A2zV(true);
				dG8D().Pgjs(true, true);
			}
			List<DynamicPanel> list = IGX6();
			FRF.sR1 child = nG8B();
			foreach (DynamicPanel panel in list)
			{
				if (panel == dG8D())
				{
					continue;
				}
				// An item inside a repeater takes its panel state from the repeater's container
				// instead of its own.
				mRL.NRt owner = child.GetContainingDesign();
				XIe.CIr repeaterItem = owner as XIe.CIr;
				if (repeaterItem != null)
				{
					owner = repeaterItem.Repeater.GetContainingDesign();
				}
				panel.CurrentPanelIndex = panel.GetPanelStateDiagramIndex(owner.vngU());
				panel.CurrentPanelDiagram.A2zV(true);
				panel.Pgjs(true, true);
				child = panel;
			}
			foreach (Repeater repeater in VGXs())
			{
				repeater.BaseDiagram.A2zV(true);
				repeater.ClearEvalCacheAllKeys();
			}
			IEditContainer openChild = null;
			// Links each container to the one before it in eGXx() order; the first gets null.
			foreach (IEditContainer editContainer in eGXx())
			{
				editContainer.OpenChildContainer = openChild;
				openChild = editContainer;
			}
		}

		private void LGtn(bool value)
		{
			NOj0 = value;
		}

		private bool cGtY()
		{
			return NOj0;
		}

		public Disposal.DisposableAction aGXo()
		{
			// Returns null when a scope is already open, so only the outermost using hands DGBC to
			// the disposable action.
			if (cGtY())
			{
				return null;
			}
			LGtn(true);
			return new Disposal.DisposableAction(new gHU.FHJ(DGBC), null);
		}

		public IDisposable PGXK()
		{
			return sGbP().cOdd();
		}

		private s02.u0C GGtl()
		{
			return OOj8;
		}
	}
}
