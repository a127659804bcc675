/*
 * An undoable edit that adds objects to a diagram, deletes them, or adds an annotation, and
 * reverses each of these in RollBack. Commit records invalid rectangles and layer outlines before
 * and after the chosen action so both regions can be redrawn. The action methods move objects into
 * or out of the diagram's object list and its layers, keep connectors attached, and leave in the
 * shared Hashtable state what RollBack needs. Connector states are snapshotted when connectors are
 * first tracked and again on the first rollback, so a later AddObjects run with SFsj() false can
 * reapply the post-commit geometry. The factories qgtY and PgtI build add and delete edits; PgtI
 * splits objects per diagram and may group them with an annotation edit.
 */
namespace ILU
{
	public class wLJ : CL3.EditBase
	{
		/// <summary>
		/// Passed to each object's DgjY in AddObjects, and only when the document's EditAllAdaptive
		/// is off.
		/// </summary>
		private System.Collections.Generic.List<System.Guid> viewIds;

		/// <summary>
		/// Layer that added objects join; null means they go into the diagram's object list without
		/// a layer.
		/// </summary>
		private Quaratia.DocumentModel.Objects.Layer targetLayer;

		private readonly q9n.i9x objects;

		private readonly mRL.NRt diagram;

		private readonly Quaratia.DocumentModel.Edit.DiagramEditAction action;

		/// <summary>
		/// Offset applied with MoveAdaptive to non-background objects in AddObjects, skipped when
		/// Ncjx() reports true.
		/// </summary>
		private irxv.srxh adaptiveOffset;

		/// <summary>
		/// Values saved during a commit for RollBack, keyed by strings from qESJ: the
		/// index-to-object map, the object-to-layer map, copied master packages and the annotation.
		/// </summary>
		private readonly System.Collections.Hashtable state;

		/// <summary>
		/// Invalid rectangles of the objects before the action; left empty for Add because the
		/// objects are not yet on the diagram.
		/// </summary>
		private readonly System.Collections.Generic.List<DrxM.prxs> invalidRectsBefore;

		private readonly System.Collections.Generic.List<DrxM.prxs> invalidRectsAfter;

		/// <summary>
		/// Layer outlines of the objects, plus the edited repeater's rectangle when there is one.
		/// </summary>
		private System.Collections.Generic.List<DrxM.prxs> boundsBefore;

		private System.Collections.Generic.List<DrxM.prxs> boundsAfter;

		/// <summary>
		/// Layers that enclose the edited objects; the target layer is added too when objects are
		/// added into it.
		/// </summary>
		private readonly BGc.IGt<FRF.sR1> affectedContainers;

		private readonly BGc.IGt<Quaratia.DocumentModel.Objects.Connector> affectedConnectors;

		/// <summary>
		/// Each affected connector's state, captured when it is first tracked and reapplied on
		/// rollback.
		/// </summary>
		private readonly BGc.IGt<Quaratia.DocumentModel.Objects.ConnEdit.ConnState> connectorStatesBefore;

		/// <summary>
		/// Each affected connector's state captured on the first rollback, reapplied when
		/// AddObjects runs with SFsj() false.
		/// </summary>
		private readonly BGc.IGt<Quaratia.DocumentModel.Objects.ConnEdit.ConnState> connectorStatesAfter;

		public wLJ(Quaratia.DocumentModel.Edit.DiagramEditAction a, mRL.NRt b, System.Collections.Generic.IEnumerable<FRF.sR1> c)
			: base(initNestedActions: true)
		{
			this.state = new System.Collections.Hashtable();
			this.affectedConnectors = new BGc.IGt<Quaratia.DocumentModel.Objects.Connector>();
			this.connectorStatesBefore = new BGc.IGt<Quaratia.DocumentModel.Objects.ConnEdit.ConnState>();
			this.connectorStatesAfter = new BGc.IGt<Quaratia.DocumentModel.Objects.ConnEdit.ConnState>();
			this.SetBoundsAfter(new System.Collections.Generic.List<DrxM.prxs>());
			this.SetBoundsBefore(new System.Collections.Generic.List<DrxM.prxs>());
			invalidRectsAfter = new System.Collections.Generic.List<DrxM.prxs>();
			invalidRectsBefore = new System.Collections.Generic.List<DrxM.prxs>();
			this.action = a;
			diagram = b;
			this.objects = new q9n.i9x(c);
			this.affectedContainers = new BGc.IGt<FRF.sR1>();
			// Walks each object's layer chain up to the top, so an object in a layer nested in
			// another layer registers both layers.
			foreach (FRF.sR1 item in c)
			{
				for (Quaratia.DocumentModel.Objects.Layer layer = item.GetLayer(); layer != null; layer = layer.GetLayer())
				{
					zgtp().Add((FRF.sR1)layer);
				}
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		private System.Collections.Generic.List<System.Guid> GetViewIds()
		{
			return viewIds;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void egtA(System.Collections.Generic.List<System.Guid> a)
		{
			viewIds = a;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.DocumentModel.Objects.Layer Mgts()
		{
			return targetLayer;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void qgtx(Quaratia.DocumentModel.Objects.Layer a)
		{
			targetLayer = a;
		}

		public q9n.i9x Objects
		{
			get
			{
				return objects;
			}
		}

		public mRL.NRt Diagram
		{
			get
			{
				return diagram;
			}
		}

		public Quaratia.DocumentModel.Edit.DiagramEditAction Action
		{
			get
			{
				return action;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public irxv.srxh igtL()
		{
			return adaptiveOffset;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void zgth(irxv.srxh a)
		{
			adaptiveOffset = a;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Hashtable jgtK()
		{
			return state;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.List<DrxM.prxs> XgtT()
		{
			return invalidRectsBefore;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.List<DrxM.prxs> xgtP()
		{
			return invalidRectsAfter;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.List<DrxM.prxs> hgtw()
		{
			return boundsBefore;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetBoundsBefore(System.Collections.Generic.List<DrxM.prxs> a)
		{
			boundsBefore = a;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.List<DrxM.prxs> wgtH()
		{
			return boundsAfter;
		}

		[System.Runtime.CompilerServices.SpecialName]
		private void SetBoundsAfter(System.Collections.Generic.List<DrxM.prxs> a)
		{
			boundsAfter = a;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public BGc.IGt<FRF.sR1> zgtp()
		{
			return affectedContainers;
		}

		public override void Commit()
		{
			// Lists are cleared first so committing again does not pile up rectangles from an
			// earlier run.
			XgtT().Clear();
			xgtP().Clear();
			if (Action != Quaratia.DocumentModel.Edit.DiagramEditAction.Add)
			{
				XgtT().AddRange(FHt.jHD.Select(this.Objects, (FRF.sR1 obj) => obj.InvalidRect(drawself: true)));
			}
			hgtw().Clear();
			wgtH().Clear();
			// Outlines are read before the action changes the objects, and again after it.
			SetBoundsBefore(FHt.jHD.c2ed<DrxM.prxs>(CRj.LogicExtensions.LayerOutlines(Objects)));
			Quaratia.DocumentModel.Objects.Repeater repeater;
			if (TryGetEditedRepeater(out repeater))
			{
				hgtw().Add(repeater.Rect);
			}
			switch (Action)
			{
			case Quaratia.DocumentModel.Edit.DiagramEditAction.Delete:
				DeleteObjects();
				break;
			case Quaratia.DocumentModel.Edit.DiagramEditAction.Add:
				AddObjects();
				break;
			case Quaratia.DocumentModel.Edit.DiagramEditAction.AddAnnotation:
				CommitAnnotation();
				break;
			}
			// After-rectangles are collected once the action has run, so deleted objects report
			// their state after removal.
			agt2();
			SetBoundsAfter(FHt.jHD.c2ed<DrxM.prxs>(CRj.LogicExtensions.LayerOutlines(Objects)));
			if (repeater != null)
			{
				wgtH().Add(repeater.Rect);
			}
			// The base commit runs last, after all diagram changes and measurements.
			base.Commit();
		}

		public void agt2()
		{
			xgtP().AddRange(FHt.jHD.Select(this.Objects, (FRF.sR1 obj) => obj.InvalidRect(drawself: true)));
		}

		public override void RollBack()
		{
			// Only Delete, Add and AddAnnotation are undone here; other actions go straight to the
			// base rollback.
			switch (Action)
			{
			case Quaratia.DocumentModel.Edit.DiagramEditAction.Delete:
				RestoreDeletedObjects();
				break;
			case Quaratia.DocumentModel.Edit.DiagramEditAction.Add:
				RemoveAddedObjects();
				break;
			case Quaratia.DocumentModel.Edit.DiagramEditAction.AddAnnotation:
				RemoveAnnotation();
				break;
			}
			base.RollBack();
		}

		private void CommitAnnotation()
		{
			// When SFsj() is false the annotation stored earlier is passed to B2zR; otherwise the
			// value from the first object's kFiy() is stored, so later runs reuse that same
			// annotation. Objects must then hold at least one item.
			if (!SFsj())
			{
				Diagram.B2zR((AnnotationModel.Annotation)jgtK()[fraD.xraI.qESJ(35244)]);
			}
			else
			{
				jgtK()[fraD.xraI.qESJ(35244)] = Objects[0].kFiy();
			}
		}

		private void RemoveAnnotation()
		{
			// Passes the annotation saved by CommitAnnotation to Q2z3.
			Diagram.Q2z3((AnnotationModel.Annotation)jgtK()[fraD.xraI.qESJ(35244)]);
		}

		/// <summary>
		/// Builds an Add edit: b is cast to the diagram, c to the target layer (null means no
		/// layer), d is the adaptive offset and e is turned into the view id list by j2ek.
		/// </summary>
		public static wLJ qgtY(System.Collections.Generic.IEnumerable<FRF.sR1> a, object b, object c, irxv.srxh d = default(irxv.srxh), System.Collections.Generic.IEnumerable<System.Guid> e = null)
		{
			wLJ edit = new wLJ(Quaratia.DocumentModel.Edit.DiagramEditAction.Add, (mRL.NRt)b, a);
			edit.qgtx((Quaratia.DocumentModel.Objects.Layer)c);
			edit.zgth(d);
			edit.egtA(FHt.jHD.j2ek(e));
			return edit;
		}

		private void AddObjects()
		{
			// With SFsj() false, master packages saved by an earlier commit are restored before
			// the objects come back.
			if (!SFsj())
			{
				RestoreMasterPackages();
			}
			irxv.srxh srxh = igtL();
			if (!srxh.Ncjx())
			{
				foreach (FRF.sR1 item in FHt.jHD.G2Em(Objects, (FRF.sR1 next) => !next.IsBackground))
				{
					// Connectors get the sequence b2e3 builds from the diagram's objects and
					// Objects; other objects get only Objects.
					item.MoveAdaptive(srxh, (item is Quaratia.DocumentModel.Objects.Connector) ? FHt.jHD.b2e3<FRF.sR1>(Diagram.DiagramObjects, Objects) : Objects, Diagram.pFVH().EditAllAdaptive);
				}
			}
			if (!Diagram.pFVH().EditAllAdaptive)
			{
				foreach (FRF.sR1 obj in Objects)
				{
					obj.DgjY(GetViewIds());
				}
			}
			if (Mgts() != null)
			{
				// Objects are inserted just past the target layer's last child in the diagram
				// list; if that child sits at index 7, insertion starts at 8.
				int num = Mgts().GetLastIndexIn(Diagram.DiagramObjects) + 1;
				Mgts().Add((System.Collections.Generic.IEnumerable<FRF.sR1>)Objects);
				Diagram.DiagramObjects.lgYN(num, Objects);
				zgtp().Add((FRF.sR1)Mgts());
			}
			else
			{
				// Without a target layer the objects go to bgYX with no index.
				Diagram.DiagramObjects.bgYX(Objects);
			}
			if (SFsj())
			{
				// Connectors that are themselves being added get their segments built first.
				BGc.IGt<Quaratia.DocumentModel.Objects.Connector> igt = FHt.jHD.I2eH(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Objects));
				InitializeSegments(igt);
				BGc.IGt<Quaratia.DocumentModel.Objects.Connector> igt2 = FHt.jHD.I2eH(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Diagram.DiagramObjects));
				foreach (FRF.sR1 item2 in Objects)
				{
					// For each added object, diagram connectors attached to it but not being added
					// are tracked, which captures their before state.
					TrackConnectors(FHt.jHD.I2eH(CRj.LogicExtensions.ExceptObjects(Quaratia.DocumentModel.Objects.ConnEdit.GetConnsForObj(igt2, item2), igt)));
				}
				InitializeSegments(affectedConnectors);
			}
			else
			{
				// With SFsj() false, the connector states from the first rollback are reapplied.
				ReapplyConnectorStates();
			}
			// Package copies are stored after the add, so a rollback followed by another add can
			// restore them.
			StoreMasterPackages();
			RefreshLayout();
			RefreshRepeaterData();
		}

		private void RemoveAddedObjects()
		{
			if (Mgts() != null)
			{
				// Only objects still in the target layer are taken out of it.
				foreach (FRF.sR1 obj in CRj.LogicExtensions.Among(Objects, FHt.jHD.I2eH(Mgts().DiagramObjects)))
				{
					Mgts().Remove(obj);
				}
			}
			Diagram.DiagramObjects.ugYB(Objects);
			// The offset is replaced by BcjK, which AddObjects reads on any later run.
			zgth(irxv.srxh.BcjK);
			RefreshLayout();
			Quaratia.DocumentModel.Objects.RepeaterFunctions.ClearRepeatersFromCache(Objects);
			// Connector before-states are applied after the objects are gone; on the first
			// rollback this also records their after-states.
			RestoreConnectors();
			RefreshRepeaterData();
		}

		public static CL3.EditBase PgtI(System.Collections.Generic.IEnumerable<FRF.sR1> a, object b, object c, Quaratia.DocumentModel.RetainAnn d)
		{
			// Groups the objects by diagram; the RetainAnn value decides the annotation edit: All
			// gives none, Children uses a as given, any other value uses a flattened list.
			System.Collections.Generic.Dictionary<mRL.NRt, System.Collections.Generic.List<FRF.sR1>> objectsByDiagram = CRj.LogicExtensions.PerDiagram(a, b);
			TLQ.aLm annotationEdit;
			if (d != Quaratia.DocumentModel.RetainAnn.All)
			{
				object m = b;
				System.Collections.Generic.IEnumerable<FRF.sR1> n;
				if (d != Quaratia.DocumentModel.RetainAnn.Children)
				{
					n = CRj.LogicExtensions.Flattened(a, true, true, false, true, false, false, null);
				}
				else
				{
					n = a;
				}
				annotationEdit = TLQ.aLm.sg8y(m, n);
			}
			else
			{
				annotationEdit = null;
			}
			// One diagram and no annotation edit gives a single Delete edit for all of a.
			if (objectsByDiagram.Count == 1 && annotationEdit == null)
			{
				System.Collections.Generic.KeyValuePair<mRL.NRt, System.Collections.Generic.List<FRF.sR1>> entry = FHt.jHD.First(objectsByDiagram);
				wLJ edit = new wLJ(Quaratia.DocumentModel.Edit.DiagramEditAction.Delete, entry.Key, a);
				edit.qgtx((Quaratia.DocumentModel.Objects.Layer)c);
				return edit;
			}
			if (objectsByDiagram.Count > 0)
			{
				// Otherwise the annotation edit is added ahead of one Delete edit per diagram; no
				// diagrams at all gives null.
				yLB.CompositeEdit group = new yLB.CompositeEdit(System.Array.Empty<CL3.EditBase>());
				group.Add((CL3.EditBase)annotationEdit);
				foreach (mRL.NRt key in objectsByDiagram.Keys)
				{
					System.Collections.Generic.List<FRF.sR1> item = objectsByDiagram[key];
					wLJ edit = new wLJ(Quaratia.DocumentModel.Edit.DiagramEditAction.Delete, key, item);
					edit.qgtx((Quaratia.DocumentModel.Objects.Layer)c);
					group.Add((CL3.EditBase)edit);
				}
				return group;
			}
			return null;
		}

		private void DeleteObjects()
		{
			// Package copies are taken while the reference objects are still on the diagram.
			StoreMasterPackages();
			BGc.IGt<Quaratia.DocumentModel.Objects.Connector> allConnectors = FHt.jHD.I2eH(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Diagram.DiagramObjects));
			BGc.IGt<Quaratia.DocumentModel.Objects.Connector> connectors = FHt.jHD.I2eH(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(Objects));
			foreach (FRF.sR1 obj in Objects)
			{
				// Adds connectors attached to each deleted object, so both connectors being
				// deleted and surviving ones that touch deleted objects are tracked.
				connectors.Add(Quaratia.DocumentModel.Objects.ConnEdit.GetConnsForObj(allConnectors, obj));
			}
			// Tracking happens before any end is detached, so the saved states keep the original
			// attachments.
			TrackConnectors(connectors);
			foreach (Quaratia.DocumentModel.Objects.Connector connector in connectors)
			{
				// Surviving connectors drop ends that point at deleted objects.
				if (connector.StartObj != null && Objects.HgY8(connector.StartObj))
				{
					connector.ResetStartDiagramObject();
				}
				if (connector.EndObj != null && Objects.HgY8(connector.EndObj))
				{
					connector.ResetEndDiagramObject();
				}
			}
			// Each object's current position in the diagram list is saved before removal, so
			// RestoreDeletedObjects can reinsert it there.
			jgtK()[fraD.xraI.qESJ(359168)] = FHt.jHD.l21U<int, FRF.sR1>(FHt.jHD.Select<FRF.sR1, System.Collections.Generic.KeyValuePair<int, FRF.sR1>>(Objects, new kHp.VHP<FRF.sR1, System.Collections.Generic.KeyValuePair<int, FRF.sR1>>(ToIndexedObject)), false);
			System.Collections.Generic.Dictionary<FRF.sR1, Quaratia.DocumentModel.Objects.Layer> dictionary = new System.Collections.Generic.Dictionary<FRF.sR1, Quaratia.DocumentModel.Objects.Layer>();
			// Objects whose layer is also being deleted stay inside it and return with it; the
			// others are taken out of their layer and the layer is remembered.
			foreach (FRF.sR1 obj in FHt.jHD.G2Em(Objects, new kHp.VHP<FRF.sR1, bool>(IsInOtherLayer)))
			{
				dictionary[obj] = obj.GetLayer();
				obj.GetLayer().Remove(obj);
			}
			jgtK()[fraD.xraI.qESJ(359192)] = dictionary;
			Diagram.DiagramObjects.ugYB(Objects);
			RefreshLayout();
			Quaratia.DocumentModel.Objects.RepeaterFunctions.ClearRepeatersFromCache(Objects);
			// Segments are rebuilt for the tracked connectors after detachment.
			InitializeSegments(connectors);
			RefreshRepeaterData();
		}

		private void RefreshLayout()
		{
			EIy.G9z g9z = Diagram as EIy.G9z;
			// Relayout happens only when the diagram is a G9z whose settings have FitToContent
			// set, and without an adaptive move.
			if (g9z != null && g9z.PgFn().FitToContent)
			{
				g9z.PgFn().Pgjs(doAdaptiveMove: false, relayout: true);
			}
			Quaratia.DocumentModel.Objects.Repeater repeater;
			if (TryGetEditedRepeater(out repeater))
			{
				repeater.ClearEvalCacheAllKeys();
			}
		}

		private bool TryGetEditedRepeater(out Quaratia.DocumentModel.Objects.Repeater a)
		{
			XIe.CIr cIr = Diagram as XIe.CIr;
			if (cIr != null)
			{
				// The repeater comes from EFsg() when the diagram is a CIr; any other case yields
				// null and false.
				Quaratia.DocumentModel.Objects.Repeater repeater = cIr.EFsg() as Quaratia.DocumentModel.Objects.Repeater;
				if (repeater != null)
				{
					a = repeater;
					return true;
				}
			}
			a = null;
			return false;
		}

		private void StoreMasterPackages()
		{
			// Master packages of the referenced pages are found in the document, filtered by O2EL,
			// copied into the document, and the copies are stored as a list.
			jgtK()[fraD.xraI.qESJ(359216)] = FHt.jHD.c2ed<MzC.xzO>(FHt.jHD.Select<MzC.xzO, MzC.xzO>(FHt.jHD.O2EL<MzC.xzO>(FHt.jHD.Select<Quaratia.DocumentModel.Objects.ReferenceDiagramObject, MzC.xzO>(CRj.LogicExtensions.ReferencedPages(Objects), new kHp.VHP<Quaratia.DocumentModel.Objects.ReferenceDiagramObject, MzC.xzO>(GetMasterPackage))), new kHp.VHP<MzC.xzO, MzC.xzO>(CopyPackage)));
		}

		private void RefreshRepeaterData()
		{
			// Resolves the diagram through ag3W; with no CIr, no repeater or no data, nothing is
			// refreshed.
			XIe.CIr cIr = t9w.e9W.ag3W(Diagram);
			if (cIr == null)
			{
				return;
			}
			Quaratia.DocumentModel.Objects.Repeater repeater = cIr.Repeater;
			if (repeater == null)
			{
				return;
			}
			OR9.TRR data = repeater.Data;
			if (data != null)
			{
				data.Q28j();
			}
		}

		private void RestoreDeletedObjects()
		{
			// Packages are restored first so the reinserted references can find their masters.
			RestoreMasterPackages();
			System.Collections.Generic.Dictionary<FRF.sR1, Quaratia.DocumentModel.Objects.Layer> dictionary = (System.Collections.Generic.Dictionary<FRF.sR1, Quaratia.DocumentModel.Objects.Layer>)jgtK()[fraD.xraI.qESJ(359192)];
			System.Collections.Generic.Dictionary<int, FRF.sR1> dictionary2 = (System.Collections.Generic.Dictionary<int, FRF.sR1>)jgtK()[fraD.xraI.qESJ(359168)];
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList(dictionary2.Keys);
			// Indexes are reinserted in ascending order so each saved index is right when reached;
			// with objects saved at 2 and 5, inserting at 2 first moves the later items back to
			// where 5 is their old position.
			arrayList.Sort();
			foreach (int item in arrayList)
			{
				FRF.sR1 sR = dictionary2[item];
				if (dictionary.ContainsKey(sR))
				{
					Quaratia.DocumentModel.Objects.Layer layer = dictionary[sR];
					// The layer position is the saved index minus the layer's own index minus one;
					// a layer at 3 and an object at 6 give layer slot 2.
					layer.Add(sR, item - Diagram.DiagramObjects.BgYz(layer) - 1);
				}
				Diagram.DiagramObjects.Insert(item, sR);
			}
			RestoreConnectors();
			RefreshLayout();
			RefreshRepeaterData();
		}

		private void RestoreMasterPackages()
		{
			CRD.DesignDocument dRI = (CRD.DesignDocument)(object)Diagram.pFVH();
			System.Collections.Generic.List<MzC.xzO> list = (System.Collections.Generic.List<MzC.xzO>)jgtK()[fraD.xraI.qESJ(359216)];
			foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference in CRj.LogicExtensions.ReferencedPages(Objects))
			{
				P9J.f9o master = reference.ReferredMaster;
				// Pages whose master is missing or whose package id is already in the region are
				// skipped.
				if (master == null || dRI.IsIdInRegion(master.PackageId))
				{
					continue;
				}
				if (!dRI.Region.BgJb())
				{
					dRI.Region.YgJL();
				}
				MzC.xzO xzO = dRI.UnOh(master.PackageId);
				// The package comes from the document, then from the saved copies, and otherwise
				// is created with YnO9; the last two are registered through GnOT.
				if (xzO == null)
				{
					xzO = FHt.jHD.i2e2(list, (MzC.xzO info) => info.PackageId == master.PackageId);
					if (xzO == null)
					{
						xzO = dRI.YnO9(master.PackageId, fraD.xraI.qESJ(2338), fraD.xraI.qESJ(359242));
					}
					dRI.GnOT(xzO);
				}
				dRI.Region.LFif(dRI.Region.Tree.pguy(), (object)xzO.PackageId);
			}
			// TgJh runs only when BgJb() reports true at the end, which covers the case where YgJL
			// ran in the loop.
			if (dRI.Region.BgJb())
			{
				dRI.Region.TgJh();
			}
		}

		private void TrackConnectors(BGc.IGt<Quaratia.DocumentModel.Objects.Connector> connectors)
		{
			// Only connectors not yet tracked get a before state, so the state first captured is
			// kept when this runs again.
			foreach (Quaratia.DocumentModel.Objects.Connector connector in CRj.LogicExtensions.ExceptObjects<Quaratia.DocumentModel.Objects.Connector>(connectors, affectedConnectors))
			{
				affectedConnectors.Add(connector);
				connectorStatesBefore.Add(new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector));
			}
		}

		private static void InitializeSegments(System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Connector> a)
		{
			Quaratia.DocumentModel.Objects.Connector.BatchInitializeSegments(a, redoIntersections: true);
		}

		private void RestoreConnectors()
		{
			// After-states are recorded only while the edit is not yet rolled back.
			if (!IsRolledBack)
			{
				foreach (Quaratia.DocumentModel.Objects.Connector connector in affectedConnectors)
				{
					connectorStatesAfter.Add(new Quaratia.DocumentModel.Objects.ConnEdit.ConnState(connector));
				}
			}
			foreach (Quaratia.DocumentModel.Objects.ConnEdit.ConnState connState in connectorStatesBefore)
			{
				connState.Apply();
			}
		}

		private void ReapplyConnectorStates()
		{
			foreach (Quaratia.DocumentModel.Objects.ConnEdit.ConnState connState in connectorStatesAfter)
			{
				connState.Apply();
			}
		}

		public override System.Collections.Generic.IEnumerable<FRF.sR1> GetObjectsToSelect(bool a = false)
		{
			// The flag is ignored; the edited objects are always returned.
			return Objects;
		}

		public override System.Collections.Generic.IEnumerable<SzW.rz2> EditedOuterObjects
		{
			get
			{
				// Yields one item, the diagram's TngZ() result.
				yield return Diagram.TngZ();
			}
		}

		private System.Collections.Generic.KeyValuePair<int, FRF.sR1> ToIndexedObject(FRF.sR1 a)
		{
			// Pairs the object with its current index in the diagram list from BgYz.
			return new System.Collections.Generic.KeyValuePair<int, FRF.sR1>(Diagram.DiagramObjects.BgYz(a), a);
		}

		private bool IsInOtherLayer(FRF.sR1 a)
		{
			// Top-level objects report false; an object reports true when its layer is not among
			// the edited objects.
			if (a.GetLayer() == null)
			{
				return false;
			}
			return !Objects.HgY8(a.GetLayer());
		}

		private MzC.xzO GetMasterPackage(Quaratia.DocumentModel.Objects.ReferenceDiagramObject a)
		{
			return Diagram.pFVH().UnOh(a.ReferredPackageId);
		}

		private MzC.xzO CopyPackage(MzC.xzO a)
		{
			// The copy is made against the diagram's document.
			return (MzC.xzO)(object)a.Copy((SzW.rz2)Diagram.pFVH());
		}
	}
}
