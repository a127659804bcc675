/*
 * Repaints and invalidates a diagram editor canvas. Painting goes from vMNl through
 * RenderPanelDiagram and RenderObjects to RenderContainerBackground, and low-priority hot zones
 * are sorted into per-level lists by uMNS or AMNn. Invalidation starts at nMSv, kMST or SMSB,
 * collects each object's invalid area in nMS0, merges the areas in IMSm when there are more than
 * seven, then grows and converts each area in iMSW and passes it to bMNz. HMSh invalidates the
 * strips that open edit containers swept when their bounds changed. While Client.cCQu() returns
 * true, the entry points only set flags (vyw1, sywK, pywE) or add to Kyty or eywG instead of
 * invalidating.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using gxqi;
using Wgh;

namespace PM6
{
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		/// <summary>
		/// A visible zone at priority 1 or below is rendered at once, unless it is a DrawingHotZone
		/// or its bounds fail fWyr against context.FCyP(). Any other zone whose bounds pass that
		/// test, including an invisible priority-0 zone, goes into the list for its priority, and
		/// the list is created on first use. A DrawingHotZone at priority 2 is bucketed here, not
		/// rendered.
		/// </summary>
		private static void uMNS(IDictionary<int, List<LSO.Zone>> zonesByLevel, object source, object renderContext)
		{
			cSr.DiagramMode owner = (cSr.DiagramMode)source;
			Ix7j.jx7C context = (Ix7j.jx7C)renderContext;
			foreach (LSO.Zone zone in zgc.JT4o<LSO.Zone>(owner.HotZones))
			{
				if (zone.GetPriority() <= 1 && zone.Visible)
				{
					if (!(zone is MS3.DrawingHotZone) && zone.GetBounds().fWyr(context.FCyP()))
					{
						zone.Render(context);
					}
				}
				else if (zone.GetBounds().fWyr(context.FCyP()))
				{
					if (zonesByLevel.ContainsKey(zone.GetPriority()))
					{
						zonesByLevel[zone.GetPriority()].Add(zone);
					}
					else
					{
						zonesByLevel[zone.GetPriority()] = new List<LSO.Zone> { zone };
					}
				}
			}
		}

		private static void AMNn(IDictionary<int, List<LSO.Zone>> zonesByLevel, object source, object renderContext)
		{
			cSr.DiagramMode owner = (cSr.DiagramMode)source;
			Ix7j.jx7C context = (Ix7j.jx7C)renderContext;
			// Unlike uMNS, the filter runs before the level check, so DrawingHotZone zones and
			// zones outside the clip area never reach zonesByLevel at any level.
			IEnumerable<LSO.Zone> zones = zgc.bTuF<LSO.Zone>(owner.HotZones, (LSO.Zone zone) => !(zone is MS3.DrawingHotZone) && zone.GetBounds().fWyr(context.FCyP()));
			// Zones that pass the filter and are visible at priority 1 or below are rendered
			// immediately. Every other zone that passed, including invisible low-priority ones,
			// goes to its level's list.
			foreach (LSO.Zone zone in zgc.JT4o<LSO.Zone>(zones))
			{
				if (zone.GetPriority() <= 1 && zone.Visible)
				{
					zone.Render(context);
				}
				else if (zonesByLevel.ContainsKey(zone.GetPriority()))
				{
					zonesByLevel[zone.GetPriority()].Add(zone);
				}
				else
				{
					zonesByLevel[zone.GetPriority()] = new List<LSO.Zone> { zone };
				}
			}
		}

		/// <summary>
		/// Builds the fill seen behind selectedObject by stacking the fills of the objects that
		/// nest around it. Candidates are selectedObject itself and any non-Layer object whose
		/// X0TH() is null, whose m0yf() is true and whose Fill passes wCxn() with LCxx() above
		/// zero.
		/// </summary>
		private nxAg.NxAU eMNU(YJv.oJ2 selectedObject)
		{
			List<YJv.oJ2> containers = new List<YJv.oJ2> { selectedObject };
			bool includeBackground = true;
			IEnumerable<YJv.oJ2> candidates = zgc.gT4h<YJv.oJ2>(Diagram.DiagramObjects, (YJv.oJ2 candidate) => selectedObject != null && ((!(candidate is Quaratia.DocumentModel.Objects.Layer) && candidate.X0TH() == null && candidate.m0yf() && candidate.Fill.wCxn() && candidate.Fill.LCxx() > 0) || ReferenceEquals(candidate, selectedObject)));
			foreach (YJv.oJ2 candidate in zgc.JT4o<YJv.oJ2>(candidates))
			{
				YJv.oJ2 innermost = zgc.Last<YJv.oJ2>(containers);
				// The test is strict on all four edges and is made against the last object added,
				// so the chain only grows outward. An object sharing an edge with the current
				// innermost object is not added.
				if (innermost.X > candidate.X && innermost.Y > candidate.Y && innermost.Right < candidate.Right && innermost.Bottom < candidate.Bottom)
				{
					containers.Add(candidate);
					if (!candidate.Fill.wCxn())
					{
						includeBackground = false;
						break;
					}
				}
			}
			// Example: S sits inside A, which sits inside B. Containers is [S, A, B], fills is
			// [fS, fA, fB, bg], and after Reverse it is [bg, fB, fA, fS]. The result is
			// bg.vWJt(fB).vWJt(fA).vWJt(fS), outermost first.
			List<nxAg.NxAU> fills = zgc.ITqD<nxAg.NxAU>(zgc.Select<YJv.oJ2, nxAg.NxAU>(containers, si.faa.fcm));
			if (includeBackground)
			{
				fills.Add(MMNB());
			}
			fills.Reverse();
			IEnumerable<nxAg.NxAU> rest = zgc.fTqz<nxAg.NxAU>(fills, 1);
			nxAg.NxAU first = zgc.First<nxAg.NxAU>((IEnumerable<nxAg.NxAU>)fills);
			return zgc.OT4v<nxAg.NxAU, nxAg.NxAU>(rest, first, (nxAg.NxAU below, nxAg.NxAU above) => below.vWJt(above));
		}

		private void fMNY(lxqj.DiagramBase node, Qxqy? bounds = default(Qxqy?))
		{
			// With no host, the invalidation request is dropped.
			tn0.Vnt host = mywd.Host;
			if (host != null)
			{
				host.HCSw(node, bounds);
			}
		}

		/// <summary>
		/// Paints the objects on the content layer (build A's Mc1u.DcUh, B's HQ4.RenderObjectBackgrounds):
		/// the objects meeting the areas being repainted, then the extra objects. While a dynamic
		/// panel is edited on its own (FMzQ), its other states are painted before the current one.
		/// The zones of the pMg.WMU modes at level 1 and below come last. The flag is not used (as
		/// in A and B).
		/// </summary>
		private void vMNl(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, IEnumerable<YJv.oJ2> extraObjects, bool option)
		{
			// The repaint regions come from the graphics context once and are shared by every
			// RenderObjects call, so every panel state is filtered against the same areas.
			Ix7j.jx7C graphics = context.U0uJ();
			List<Quaratia.DocumentModel.Objects.IEditContainer> containers = GetOpenEditContainers();
			Jr9.brh<Qxqy> regions = zgc.jTqX<Qxqy>(graphics.FCyP());
			if (FMzQ())
			{
				// Other states are always drawn without widening; only the current state below
				// uses aMre().
				foreach (yYd.cYx panelDiagram in zgc.bTuF<yYd.cYx>(zMzx().PanelDiagrams, IsOtherPanel))
				{
					RenderPanelDiagram(context, panelDiagram, regions, containers, extraObjects, false);
				}
				RenderPanelDiagram(context, mMz1(), regions, containers, extraObjects, aMre());
			}
			else
			{
				RenderObjects(context, mMpz(), regions, containers, extraObjects, aMre());
			}
			// A fresh SortedDictionary is passed on every paint, so no zone lists carry over from
			// a previous pass, and the keys enumerate in ascending priority order.
			IMNc(graphics, new SortedDictionary<int, List<LSO.Zone>>());
		}

		/// <summary>
		/// One state of the edited dynamic panel (no build declares this step; written from its
		/// callers): its background when it is an open edit container, then its objects.
		/// </summary>
		private void RenderPanelDiagram(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, yYd.cYx panelDiagram, Jr9.brh<Qxqy> regions, List<Quaratia.DocumentModel.Objects.IEditContainer> containers, IEnumerable<YJv.oJ2> extraObjects, bool widenPanels)
		{
			// The panel state's background is painted only when it is among the open edit
			// containers, and before its objects so they paint over it.
			if (containers.Contains(panelDiagram))
			{
				RenderContainerBackground(context, panelDiagram, widenPanels);
			}
			RenderObjects(context, panelDiagram.DiagramObjects, regions, containers, extraObjects, widenPanels);
		}

		/// <summary>
		/// Only objects meeting the repaint areas are kept (an open container always is); the extra
		/// objects are added unfiltered. An open edit container gets its background before itself.
		/// Each object is drawn moved by its offset to the editor diagram (A's RcUQ and xcUf).
		/// </summary>
		private void RenderObjects(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, IEnumerable<YJv.oJ2> objects, Jr9.brh<Qxqy> regions, List<Quaratia.DocumentModel.Objects.IEditContainer> containers, IEnumerable<YJv.oJ2> extraObjects, bool widenPanels)
		{
			Jr9.brh<YJv.oJ2> toRender = LJz.DiagramObjectExtensions.FilterRectsActiveContainer(objects, regions, containers, null);
			if (extraObjects != null)
			{
				// The extra objects are added to the same collection, after filtering, so they are
				// drawn even when they lie outside the repaint regions.
				toRender.UnionWith(extraObjects);
			}
			foreach (YJv.oJ2 item in toRender)
			{
				if (item is Quaratia.DocumentModel.Objects.IEditContainer container && containers.Contains(container))
				{
					// The background must come before S0M2 on the container itself, or the
					// background would cover it.
					RenderContainerBackground(context, container, widenPanels);
				}
				// The offset from km68 applies only inside the using block, so each object starts
				// from the untransformed context.
				using (exQj.dxQC.km68(context.U0uJ(), item.OffsetToEditorDiagram(null), double.NaN, double.NaN))
				{
					item.S0M2(context, false);
				}
			}
		}

		/// <summary>
		/// With widenPanels, a dynamic panel or a panel state reaches over nMj9 as well, as the
		/// invalidation in HMSh does.
		/// </summary>
		private void RenderContainerBackground(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, Quaratia.DocumentModel.Objects.IEditContainer container, bool widenPanels)
		{
			Qxqy bounds = container.FitBoundingRectInEditor();
			if (widenPanels && (container is Quaratia.DocumentModel.Objects.DynamicPanel || container is yYd.cYx))
			{
				// The union with nMj9() is taken after FitBoundingRectInEditor, so the background
				// always covers at least the container's own rect.
				bounds = exQj.dxQC.Em6r(bounds, nMj9(), true);
			}
			container.RenderBackgroundToRect(context, bounds);
		}

		public void oMN6(lxqj.DiagramBase node, IReadOnlyCollection<Qxqy> bounds)
		{
			// Makes one fMNY call per rect; an empty collection invalidates nothing.
			zgc.IT4E<Qxqy>(bounds, (Qxqy rect) => fMNY(node, rect));
		}

		private void JMNr()
		{
			// Requests a full repaint, the same as SMNp.
			GMNj(true);
		}

		public void SMNp()
		{
			GMNj(true);
		}

		public void oMNX(Qxqy? bounds = default(Qxqy?))
		{
			XMNA();
		}

		public void XMNA()
		{
			// Passes no bounds, so the host receives a null rect for iywJ.
			fMNY(iywJ);
		}

		public void GMNj(bool full = false)
		{
			// The |= means a pending full request is never downgraded by a later partial one
			// before the flags are processed.
			if (Client.cCQu())
			{
				vyw1 = true;
				sywK |= full;
				return;
			}
			// The order is fixed: zywW first, then gywB when full, then aMN4 and sM6S, each only
			// while mMzW() is false, and iywJ last.
			AMSw();
			if (full)
			{
				HMSh();
			}
			// mMzW() is read again before sM6S rather than once for both calls.
			if (!mMzW())
			{
				aMN4();
			}
			if (!mMzW())
			{
				sM6S();
			}
			XMNA();
		}

		/// <summary>
		/// gywQ stays true until the returned object is disposed. On disposal with doUpdate,
		/// iywJ.vsC is toggled and iywJ invalidated, then gywQ is cleared. A caller that never
		/// disposes leaves the flag set.
		/// </summary>
		public IDisposable RMNL(bool doUpdate)
		{
			gywQ = true;
			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				if (doUpdate)
				{
					iywJ.vsC = !iywJ.vsC;
					XMNA();
				}
				gywQ = false;
			}), null);
		}

		private void bMNz(Qxqy bounds)
		{
			// Rects queued in eywG are kept as given and are not merged here.
			if (Client.cCQu())
			{
				eywG.Add(bounds);
			}
			else
			{
				HMSh(bounds);
			}
		}

		internal void AMSw(Qxqy? bounds = default(Qxqy?))
		{
			if (!bounds.HasValue)
			{
				// With no rect given, the host's ss2q() rect is used, so OMpT() must not be null
				// at that point.
				bounds = OMpT().ss2q();
			}
			fMNY(zywW, bounds);
		}

		public void xMSt(Qxqy? bounds = default(Qxqy?))
		{
			if (Client.cCQu())
			{
				vyw1 = true;
				sywK = true;
			}
			else
			{
				HMSh();
			}
		}

		/// <summary>
		/// Invalidates gywB and then the edges that changed for each open edit container, plus
		/// every panel state while FMzQ() holds. Both rects are multiplied by the zoom BMAA(), so
		/// the comparison and the invalidation happen in zoomed units.
		/// </summary>
		private void HMSh(Qxqy? bounds = default(Qxqy?))
		{
			if (!bounds.HasValue)
			{
				bounds = OMpT().ss2q();
			}
			fMNY(gywB, bounds);
			List<Quaratia.DocumentModel.Objects.IEditContainer> containers = GetOpenEditContainers();
			if (FMzQ())
			{
				containers.AddRange(zMzx().PanelDiagrams);
			}
			// Layers are skipped, and so are containers whose rect equals LastBoundsRendered.
			foreach (Quaratia.DocumentModel.Objects.IEditContainer container in zgc.JT4o<Quaratia.DocumentModel.Objects.IEditContainer>(zgc.jTqX<Quaratia.DocumentModel.Objects.IEditContainer>(containers)))
			{
				if (container is Quaratia.DocumentModel.Objects.Layer)
				{
					continue;
				}
				Qxqy current = container.FitBoundingRectInEditor() * BMAA();
				// Widening with nMj9() here mirrors RenderContainerBackground, so the invalidated
				// rect matches what is painted.
				if (aMre() && (container is Quaratia.DocumentModel.Objects.DynamicPanel || container is yYd.cYx))
				{
					current = exQj.dxQC.Em6r(current, nMj9() * BMAA(), true);
				}
				Qxqy previous = container.LastBoundsRendered * BMAA();
				if (previous == current)
				{
					continue;
				}
				List<Qxqy> dirtyAreas = new List<Qxqy>();
				// Full-bounds containers get the union of the old and new rects. Background
				// containers get only the strips that moved.
				if (container.ShouldInvalidateFullBounds)
				{
					dirtyAreas.Add(exQj.dxQC.Em6r(previous, current, true));
				}
				else if (container.HasBackgroundToRender)
				{
					Qxqy union = exQj.dxQC.Em6r(previous, current, true);
					// Example: previous (0,0,100,50) and current (0,10,100,60) give union
					// (0,0,100,70). Y changes by 10, giving strip (0,0,100,10). Bottom goes from
					// 50 to 70, giving height 20 and strip (0,50,100,20). X and Right are
					// unchanged, so no side strips are added.
					if (current.Y != previous.Y)
					{
						dirtyAreas.Add(new Qxqy(union.X, union.Y, union.Width, Math.Abs(current.Y - previous.Y)));
					}
					if (current.Bottom != previous.Bottom)
					{
						double height = Math.Abs(current.Bottom - previous.Bottom);
						dirtyAreas.Add(new Qxqy(union.X, union.Bottom - height, union.Width, height));
					}
					if (current.X != previous.X)
					{
						dirtyAreas.Add(new Qxqy(union.X, union.Y, Math.Abs(current.X - previous.X), union.Height));
					}
					if (current.Right != previous.Right)
					{
						double width = Math.Abs(current.Right - previous.Right);
						dirtyAreas.Add(new Qxqy(union.Right - width, union.Y, width, union.Height));
					}
				}
				// A container with neither flag set, or with no changed edge, adds nothing here.
				if (!zgc.PTqx<Qxqy>(dirtyAreas))
				{
					continue;
				}
				// For this fragment type, each dirty strip keeps its horizontal extent but takes
				// the fragment's own vertical span, scaled by the zoom.
				if (container is yYd.cYx fragment && fragment.p0gZ())
				{
					oMN6(gywB, zgc.ITqD<Qxqy>(zgc.Select<Qxqy, Qxqy>(dirtyAreas, (Qxqy area) => new Qxqy(area.X, fragment.FitBoundingRectInEditor().Y * BMAA(), area.Width, fragment.FitBoundingRectInEditor().Height * BMAA()))));
				}
				else
				{
					oMN6(gywB, dirtyAreas);
				}
			}
			if (GetOpenContainerWidget() != null)
			{
				mMnd(RMN9(false));
			}
		}

		public void LMSM()
		{
			// Only pywE is set here; iywJ is invalidated later by whatever reads that flag.
			if (Client.cCQu())
			{
				pywE = true;
			}
			else
			{
				XMNA();
			}
		}

		private void wMSy(Qc5.tcg change)
		{
			// Changed objects have their own area invalidated and are passed to wMSJ. Related
			// objects from ivwm() only go through wMSJ, and their areas are not invalidated here.
			foreach (YJv.oJ2 changedObject in change.Objects)
			{
				SMSB(changedObject, null);
				wMSJ(changedObject);
			}
			foreach (YJv.oJ2 relatedObject in change.ivwm())
			{
				wMSJ(relatedObject);
			}
		}

		private void kMST(IEnumerable<YJv.oJ2> objects, Ix7j.jx7C context = null)
		{
			// Copying into a list lets the loop and AMSs see the same objects, and stops a lazy
			// sequence from being enumerated twice.
			objects = zgc.ITqD<YJv.oJ2>(objects);
			if (Client.cCQu())
			{
				Kyty.UnionWith(objects);
				return;
			}
			// GetOrCreateContext may replace context through ref, so nMS0, IMSm and AMSs all share
			// one context. The scope it returns is disposed in finally, and the ?. allows a null
			// scope.
			Ix7j.jx7C scope = GetOrCreateContext(ref context);
			try
			{
				List<Qxqy> invalidAreas = new List<Qxqy>();
				foreach (YJv.oJ2 diagramObject in objects)
				{
					nMS0(diagramObject, context, invalidAreas);
				}
				IMSm(invalidAreas, context);
				AMSs(objects, context);
			}
			finally
			{
				scope?.Dispose();
			}
		}

		public void nMS0(YJv.oJ2 diagramObject, Ix7j.jx7C context, List<Qxqy> invalidAreas)
		{
			if (diagramObject != null)
			{
				Ix7j.jx7C scope = GetOrCreateContext(ref context);
				try
				{
					// The connector's map is swapped for an empty one before the recursion. If the
					// same connector is reached again, it finds no keys, which ends any cycle
					// among connectors.
					if (diagramObject is Quaratia.DocumentModel.Objects.Connector connector)
					{
						ICollection<Quaratia.DocumentModel.Objects.Connector> connectors = connector.InvalidatedConnectors.Keys;
						connector.InvalidatedConnectors = new sPO.LPv<Quaratia.DocumentModel.Objects.Connector, object>();
						foreach (Quaratia.DocumentModel.Objects.Connector attached in connectors)
						{
							nMS0(attached, context, invalidAreas);
						}
					}
					// GetAndClearInvalidArea clears the stored area, so calling nMS0 again for the
					// same object adds only what has changed since.
					invalidAreas.Add(diagramObject.GetAndClearInvalidArea());
					wMSJ(diagramObject);
				}
				finally
				{
					scope?.Dispose();
				}
			}
			if (diagramObject == null)
			{
				return;
			}
			// Every ancestor layer up the X0TH() chain also goes through wMSJ.
			for (Quaratia.DocumentModel.Objects.Layer layer = diagramObject.X0TH(); layer != null; layer = layer.X0TH())
			{
				wMSJ(layer);
			}
		}

		public void nMSv(YJv.oJ2 diagramObject, Ix7j.jx7C context = null)
		{
			if (Client.cCQu())
			{
				// While Client.cCQu() is true, the object is only recorded in Kyty and its invalid
				// area is left uncleared.
				Kyty.Add(diagramObject);
				return;
			}
			List<Qxqy> invalidAreas = new List<Qxqy>();
			nMS0(diagramObject, context, invalidAreas);
			IMSm(invalidAreas);
		}

		public void AMSs(IEnumerable<YJv.oJ2> objects, Ix7j.jx7C context = null)
		{
			// Invalidates the edges of the ancestor layers of the given objects.
			IMSm(zgc.ITqD<Qxqy>(LJz.DiagramObjectExtensions.AncestorLayerEdges(objects)), context);
		}

		public void IMSm(IReadOnlyCollection<Qxqy> areas, Ix7j.jx7C context = null)
		{
			if (Diagram == null || zgc.IsEmpty(areas))
			{
				return;
			}
			Ix7j.jx7C scope = GetOrCreateContext(ref context);
			try
			{
				// Up to seven areas are invalidated one by one. Eight or more are replaced by a
				// single rect from sm6X, which trades a larger repaint for fewer host calls.
				if (areas.Count <= 7)
				{
					foreach (Qxqy area in areas)
					{
						iMSW(area, context);
					}
				}
				else
				{
					iMSW(exQj.dxQC.sm6X(areas, true), context);
				}
			}
			finally
			{
				scope?.Dispose();
			}
		}

		public void iMSW(Qxqy area, Ix7j.jx7C context = null)
		{
			if (Diagram == null)
			{
				return;
			}
			Ix7j.jx7C scope = GetOrCreateContext(ref context);
			try
			{
				// 12.0 is added to the area through Qxqy's + operator before Cmr0 converts it with
				// the context. Below a zoom of 0.15, a further 1.0 is added to the converted rect.
				Qxqy padded = area + 12.0;
				Qxqy screenArea = exQj.dxQC.Cmr0(padded.lWMF(false), context);
				if (BMAA() < 0.15)
				{
					screenArea = screenArea + 1.0;
				}
				bMNz(screenArea);
			}
			finally
			{
				scope?.Dispose();
			}
		}

		public void SMSB(YJv.oJ2 diagramObject, Ix7j.jx7C context = null)
		{
			iMSW(diagramObject.GetAndClearInvalidArea(), context);
		}

		public void wMSJ(YJv.oJ2 diagramObject)
		{
			// The object goes to bMpi().myT7 before its children, so the walk is depth-first with
			// parents first. The container checks return early, so at most one child loop runs.
			if (diagramObject.hCan() || diagramObject.HasUnmatchedInteractions())
			{
				bMpi().myT7(diagramObject);
			}
			if (diagramObject is Quaratia.DocumentModel.Objects.DiagramObjectContainer container)
			{
				foreach (YJv.oJ2 child in container.DiagramObjects)
				{
					wMSJ(child);
				}
				return;
			}
			if (diagramObject is Quaratia.DocumentModel.Objects.Repeater repeater)
			{
				foreach (YJv.oJ2 child in repeater.DiagramObjects)
				{
					wMSJ(child);
				}
				return;
			}
			if (diagramObject is Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel)
			{
				foreach (YJv.oJ2 child in dynamicPanel.DiagramObjects)
				{
					wMSJ(child);
				}
			}
		}

		public void WMSu(IEnumerable<YJv.oJ2> objects)
		{
			foreach (YJv.oJ2 diagramObject in objects)
			{
				wMSJ(diagramObject);
			}
		}

		public void KMSq(Ix7j.jx7C context = null)
		{
			// Every panel state's rect goes through IMSm, so more than seven states are merged
			// into one rect.
			IMSm(zgc.ITqD<Qxqy>(zgc.Select<yYd.cYx, Qxqy>(zMzx().PanelDiagrams, (yYd.cYx panel) => panel.FitBoundingRectInEditor())), context);
		}

		public nxAg.NxAU? pMS4(global::Geometry.Vector2D location)
		{
			// The screen point is made local, shifted by the static offset scaled by the zoom, and
			// rounded away from zero to a whole pixel. A point outside OMjx() returns null without
			// rendering.
			global::Geometry.Vector2D point = (mywd.PointFromScreen(location) + GMrN() * BMAA()).Round(0, MidpointRounding.AwayFromZero);
			Qxqy visibleArea = OMjx();
			if (!visibleArea.Contains(point))
			{
				return null;
			}
			Ix7j.jx7C scope = CreateContext(true);
			try
			{
				// Renders only the drawn objects whose hit rects meet a 1x1 area at the point (the
				// filter is C's closure sq.ffd, B's HQ4.sz.feg), then reads the pixel at its origin to
				// get the blended colour there.
				Qxqy bounds = new Qxqy(exQj.dxQC.ymrJ(point, scope), 1.0, 1.0);
				RMZ.sq filter = new RMZ.sq();
				filter.bounds = bounds;
				List<YJv.oJ2> filledObjects = new List<YJv.oJ2>();
				LJz.DiagramObjectExtensions.ActiveContainerFilterHelper(filledObjects, mMpz(), filter.ffd, GetOpenEditContainers(), null);
				using (ox7b.IImage renderer = Diagram.N0wJ(false, ShowBackgroundStyles, false, GetShowFootnotes(), bounds, filledObjects))
				{
					return renderer.Render(new global::Geometry.Vector2D(0.0, 0.0));
				}
			}
			finally
			{
				scope?.Dispose();
			}
		}

		[SpecialName]
		public static global::Geometry.Vector2D GMrN()
		{
			return tywl;
		}

		/// <summary>
		/// Sets the offset and stores its size in Bywb, then sets qywD to BywI minus that size.
		/// FMrj must run before KMpw, because YMrA() reads the Bywb just written.
		/// </summary>
		[SpecialName]
		public static void xMrS(global::Geometry.Vector2D value)
		{
			tywl = value;
			FMrj(value.ToSize());
			KMpw(BywI - YMrA());
		}

		[SpecialName]
		public bool DMrU()
		{
			return hywZ;
		}

		[SpecialName]
		public void zMrY(bool value)
		{
			hywZ = value;
		}

		[SpecialName]
		public bool MMrr()
		{
			return WywC;
		}

		public static global::Quaratia.SizeD YMrA()
		{
			return Bywb;
		}

		private static void FMrj(global::Quaratia.SizeD value)
		{
			Bywb = value;
		}

		public static global::Quaratia.SizeD iMrz()
		{
			return qywD;
		}

		private static void KMpw(global::Quaratia.SizeD value)
		{
			qywD = value;
		}

		/// <summary>Whether the canvas reaches into negative coordinates (the stored setting).</summary>
		[SpecialName]
		public bool nMph()
		{
			return pdN.Yd3.HW5;
		}

		private void iMSx()
		{
			// If Parent is not a QHs, bCAM receives null.
			Client.bCAM(this.Parent as iHx.QHs, null);
		}

		public void GMSa()
		{
			// Does nothing when OMpT() returns null.
			tn0.Vnt host = OMpT();
			if (host != null)
			{
				host.qsFF();
			}
		}
	}
}
