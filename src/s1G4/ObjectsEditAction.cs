/*
 * Records an undoable edit that adds objects to a diagram's object list, deletes them from it, or
 * applies an annotation. Commit captures each object's rect (skipped for Add) and the layer
 * outline rects, plus the repeater rect if there is one, before and after it runs the step for the
 * action type. The vLCy override runs the matching reverse step. The Cache hashtable carries state
 * from each forward step to its undo: original indexes, the outer layers objects were removed
 * from, package copies and the annotation object. Connector states are captured once per
 * connector, so undo can restore old routing and a later add can reapply the newer states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;

namespace s1G4 {
	/// <summary>
	/// Undoable action for adding widget object(s) to a diagram or deleting them from it.
	/// </summary>
	public class ObjectsEditAction : R1w1.D1wy {
		#region Fields
		/// <summary>
		/// Ids of the repeaters the added objects are expanded with.
		/// </summary>
		private List<Guid> _repeaterIds;

		/// <summary>
		/// The parent layer the objects are added into.
		/// </summary>
		private Layer _parentLayer;

		/// <summary>
		/// The objects being added or deleted.
		/// </summary>
		private readonly vyxV.tyxc _objects;

		/// <summary>
		/// The diagram model object where the action occurs.
		/// </summary>
		private readonly SIDp.xID2 _diagram;

		/// <summary>
		/// The action type.
		/// </summary>
		private readonly DiagramEditAction _action;

		/// <summary>
		/// Offset applied to each non-background object in AddObjects when nonzero. UnAddObjects
		/// resets it to zero, so a repeated AddObjects does not offset the objects a second time.
		/// </summary>
		private global::Quaratia.Geometry.Vector2D _placement;

		/// <summary>
		/// Holds, under string keys from ELQe.ULf1, the state that a forward step stores and its
		/// undo step reads back. An undo step that runs before its forward step would find its
		/// entry missing.
		/// </summary>
		private readonly Hashtable _cache;

		/// <summary>
		/// Per-object rects from oLRw(true) taken before the step. It stays empty for Add, since
		/// the objects are not yet in the diagram.
		/// </summary>
		private readonly List<global::Geometry.Rect> _oldStates;

		/// <summary>
		/// Per-object rects from oLRw(true) taken after the step, appended by RecordNewStates.
		/// </summary>
		private readonly List<global::Geometry.Rect> _newStates;

		/// <summary>
		/// Layer outline rects of Objects before the step, followed by the repeater rect when
		/// TryGetRepeater finds one.
		/// </summary>
		private List<global::Geometry.Rect> _oldRects;

		/// <summary>
		/// Layer outline rects after the step, with the same repeater rect appended when one was
		/// found before the step.
		/// </summary>
		private List<global::Geometry.Rect> _newRects;

		/// <summary>
		/// Every ancestor layer of each object, found by walking the yI8y chain. AddObjects also
		/// adds ParentLayer.
		/// </summary>
		private readonly zVPW.PVPe<eI6b.FI6j> _affectedObjects;

		/// <summary>
		/// The connectors touched by this action.
		/// </summary>
		private readonly zVPW.PVPe<Connector> _connectors;

		/// <summary>
		/// The state of each touched connector before the action.
		/// </summary>
		private readonly zVPW.PVPe<ConnEdit.ConnState> _oldConnectorStates;

		/// <summary>
		/// The state of each touched connector after the action.
		/// </summary>
		private readonly zVPW.PVPe<ConnEdit.ConnState> _newConnectorStates;
		#endregion

		#region Constructors
		/// <summary>
		/// The objects sequence is enumerated twice, once by the tyxc constructor and once by the
		/// layer walk, so it must yield the same items each time.
		/// </summary>
		public ObjectsEditAction(DiagramEditAction action, SIDp.xID2 diagram, IEnumerable<eI6b.FI6j> objects)
			: base(true) {
			_cache = new Hashtable();
			_connectors = new zVPW.PVPe<Connector>();
			_oldConnectorStates = new zVPW.PVPe<ConnEdit.ConnState>();
			_newConnectorStates = new zVPW.PVPe<ConnEdit.ConnState>();
			NewRects = new List<global::Geometry.Rect>();
			OldRects = new List<global::Geometry.Rect>();
			_newStates = new List<global::Geometry.Rect>();
			_oldStates = new List<global::Geometry.Rect>();

			_action = action;
			_diagram = diagram;
			_objects = new vyxV.tyxc(objects);
			_affectedObjects = new zVPW.PVPe<eI6b.FI6j>();
			foreach (var o in objects) {
				Layer layer;
				for (layer = o.yI8y(); layer != null; layer = layer.yI8y())
					AffectedObjects.Add(layer);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Only the class itself reads these ids; AddObjects passes them to each object's vI6a when
		/// EditAllAdaptive is off.
		/// </summary>
		public List<Guid> RepeaterIds {
			private get { return _repeaterIds; }
			set { _repeaterIds = value; }
		}

		public Layer ParentLayer {
			get { return _parentLayer; }
			set { _parentLayer = value; }
		}

		public vyxV.tyxc Objects {
			get { return _objects; }
		}

		public SIDp.xID2 Diagram {
			get { return _diagram; }
		}

		public DiagramEditAction Action {
			get { return _action; }
		}

		public global::Quaratia.Geometry.Vector2D Placement {
			get { return _placement; }
			set { _placement = value; }
		}

		public Hashtable Cache {
			get { return _cache; }
		}

		public List<global::Geometry.Rect> OldStates {
			get { return _oldStates; }
		}

		public List<global::Geometry.Rect> NewStates {
			get { return _newStates; }
		}

		public List<global::Geometry.Rect> OldRects {
			get { return _oldRects; }
			private set { _oldRects = value; }
		}

		public List<global::Geometry.Rect> NewRects {
			get { return _newRects; }
			private set { _newRects = value; }
		}

		public zVPW.PVPe<eI6b.FI6j> AffectedObjects {
			get { return _affectedObjects; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The steps run in a fixed order: clear the snapshots, capture the old rects, mutate the
		/// diagram, then capture the new rects. With two added objects, OldStates ends empty and
		/// NewStates holds two rects.
		/// </summary>
		public override void Commit() {
			Repeater repeater;

			OldStates.Clear();
			NewStates.Clear();
			if (Action != DiagramEditAction.Add)
				OldStates.AddRange(eVaz.mVap.Select<eI6b.FI6j, global::Geometry.Rect>((IEnumerable<eI6b.FI6j>)Objects, obj => obj.oLRw(true)));

			OldRects.Clear();
			NewRects.Clear();
			// Replaces the list that was just cleared with a new list built from the current layer
			// outlines.
			OldRects = eVaz.mVap.lVD1<global::Geometry.Rect>(eIpl.DiagramObjectExtensions.LayerOutlineRects(Objects));
			// The repeater is looked up once, before the mutation, and the same instance supplies
			// the rect for NewRects.
			if (TryGetRepeater(out repeater))
				OldRects.Add(repeater.Rect);

			// Action values other than these three change nothing, but Commit still records both
			// rect snapshots.
			switch (Action) {
				case DiagramEditAction.Delete:
					DeleteObjects();
					break;
				case DiagramEditAction.Add:
					AddObjects();
					break;
				case DiagramEditAction.AddAnnotation:
					ApplyAnnotation();
					break;
			}

			RecordNewStates();
			NewRects = eVaz.mVap.lVD1<global::Geometry.Rect>(eIpl.DiagramObjectExtensions.LayerOutlineRects(Objects));
			if (repeater != null)
				NewRects.Add(repeater.Rect);

			base.Commit();
		}

		/// <summary>
		/// Appends without clearing. Commit clears the list first, so a direct call adds to
		/// whatever is already there.
		/// </summary>
		public void RecordNewStates() {
			NewStates.AddRange(eVaz.mVap.Select<eI6b.FI6j, global::Geometry.Rect>((IEnumerable<eI6b.FI6j>)Objects, obj => obj.oLRw(true)));
		}

		/// <summary>
		/// Undo counterpart of Commit's switch. It leaves the rect snapshots untouched.
		/// </summary>
		public override void vLCy() {
			switch (Action) {
				case DiagramEditAction.Delete:
					UnDeleteObjects();
					break;
				case DiagramEditAction.Add:
					UnAddObjects();
					break;
				case DiagramEditAction.AddAnnotation:
					UnApplyAnnotation();
					break;
			}

			base.vLCy();
		}

		/// <summary>
		/// Creates the action which adds the objects to the diagram.
		/// </summary>
		public static ObjectsEditAction CreateAddAction(IEnumerable<eI6b.FI6j> objects, object diagram, object parentLayer,
				global::Quaratia.Geometry.Vector2D placement = default, IEnumerable<Guid> repeaterIds = null) {
			// The diagram and parentLayer arguments are cast directly, so an argument of the wrong
			// type throws InvalidCastException here.
			var action = new ObjectsEditAction(DiagramEditAction.Add, (SIDp.xID2)diagram, objects);
			action.ParentLayer = (Layer)parentLayer;
			action.Placement = placement;
			action.RepeaterIds = eVaz.mVap.QVDO<Guid>(repeaterIds);
			return action;
		}

		/// <summary>
		/// Creates the combined action which deletes the objects from their diagrams.
		/// </summary>
		public static R1w1.D1wy CreateDeleteAction(IEnumerable<eI6b.FI6j> objects, RetainAnn retainAnn) {
			// Groups the objects by diagram, passing the first diagram found among them. An empty
			// grouping returns null instead of a composite.
			Dictionary<SIDp.xID2, List<eI6b.FI6j>> objectsByDiagram = eIpl.DiagramObjectExtensions.SortedByDiagram(objects, eIpl.DiagramObjectExtensions.FirstDiagram(objects));
			if (eVaz.mVap.IsEmpty((object)objectsByDiagram))
				return null;

			var actions = new List<R1w1.D1wy>();
			foreach (var diagram in objectsByDiagram.Keys) {
				List<eI6b.FI6j> diagramObjects = objectsByDiagram[diagram];
				C1Gg.F1Gr annotationAction;
				// With RetainAnn.All no annotation action is built. With Children the deleted
				// objects themselves are passed. Any other value passes their descendants from
				// Descendants.
				if (retainAnn != RetainAnn.All) {
					IEnumerable<eI6b.FI6j> annotated;
					if (retainAnn != RetainAnn.Children)
						annotated = eIpl.DiagramObjectExtensions.Descendants(diagramObjects, true, true, false, true, false, false, null);
					else
						annotated = diagramObjects;
					annotationAction = C1Gg.F1Gr.P1GN(diagram, annotated);
				} else
					annotationAction = null;

				// P1GN may yield null. When it does not, its action is placed before that
				// diagram's delete action.
				if (annotationAction != null)
					actions.Add((R1w1.D1wy)annotationAction);
				actions.Add(new ObjectsEditAction(DiagramEditAction.Delete, diagram, diagramObjects));
			}
			return O1GB.CompositeEditExtensions.Combine(actions);
		}
		#endregion

		#region Add/Delete

		/// <summary>
		/// When iL5i() holds, the annotation of the first object only is stored in Cache. Otherwise
		/// the stored value is passed to Diagram.MICk.
		/// </summary>
		private void ApplyAnnotation() {
			if (iL5i())
				Cache[lLQ0.ELQe.ULf1(34462)] = Objects[0].cL6j();
			else
				Diagram.MICk((mIKp.QIK2)Cache[lLQ0.ELQe.ULf1(34462)]);
		}

		/// <summary>
		/// Reads the same cache entry that ApplyAnnotation stored.
		/// </summary>
		private void UnApplyAnnotation() {
			Diagram.CICD((mIKp.QIK2)Cache[lLQ0.ELQe.ULf1(34462)]);
		}

		/// <summary>
		/// Adds the objects to the diagram.
		/// </summary>
		private void AddObjects() {
			// Referenced packages are restored before the objects go back into the diagram, and
			// only when iL5i() is false.
			if (!iL5i())
				RestoreReferencedPackages();

			if (!Placement.IsZero) {
				foreach (var obj in eVaz.mVap.CVkx<eI6b.FI6j>(Objects, o => !o.IsBackground)) {
					IEnumerable<eI6b.FI6j> others;
					// Non-connectors are placed relative to the added set alone. Connectors use a
					// sequence that IV74 builds from the diagram's objects and the added set.
					if (!(obj is Connector))
						others = Objects;
					else
						others = eVaz.mVap.IV74<eI6b.FI6j>(Diagram.DiagramObjects, Objects);
					obj.lL6g(Placement, others, Diagram.rFrX().EditAllAdaptive);
				}
			}

			if (!Diagram.rFrX().EditAllAdaptive) {
				foreach (var widget in Objects)
					widget.vI6a(RepeaterIds);
			}

			if (ParentLayer != null) {
				// Objects go right after the layer's last member in the diagram list. If that
				// member is at index 7, insertion starts at 8.
				int index = ParentLayer.GetLastIndexIn(Diagram.DiagramObjects) + 1;
				ParentLayer.Add((IEnumerable<eI6b.FI6j>)Objects);
				Diagram.DiagramObjects.EyxO(index, Objects);
				AffectedObjects.Add(ParentLayer);
			} else
				Diagram.DiagramObjects.ayxy(Objects);

			// When iL5i() holds, connectors among the added objects are released, and diagram
			// connectors attached to each object, other than those moved ones, are recorded and
			// then released. Otherwise the states saved by RevertConnectors are reapplied.
			if (iL5i()) {
				zVPW.PVPe<Connector> movedConnectors = eVaz.mVap.hVCN<Connector>(eVaz.mVap.qVk1<Connector>(Objects));
				ReleaseConnectors(movedConnectors);
				zVPW.PVPe<Connector> diagramConnectors = eVaz.mVap.hVCN<Connector>(eVaz.mVap.qVk1<Connector>(Diagram.DiagramObjects));
				foreach (var obj in Objects)
					RecordConnectors(eVaz.mVap.hVCN<Connector>(eIpl.DiagramObjectExtensions.ExceptObjects<Connector>(ConnEdit.yylB(diagramConnectors, obj), movedConnectors)));
				ReleaseConnectors(_connectors);
			} else
				ApplyNewConnectorStates();

			SaveReferencedPackages();
			RefreshRepeater();
			RefreshRepeaterData();
		}

		/// <summary>
		/// Undo the adding.
		/// </summary>
		private void UnAddObjects() {
			// Only objects still contained in ParentLayer are removed from it, so objects already
			// taken out do not reach Remove.
			if (ParentLayer != null) {
				foreach (var obj in eIpl.DiagramObjectExtensions.IntersectObjects(Objects, eVaz.mVap.hVCN<eI6b.FI6j>(ParentLayer.DiagramObjects)))
					ParentLayer.Remove(obj);
			}
			Diagram.DiagramObjects.wyx1(Objects);
			Placement = global::Quaratia.Geometry.Vector2D.Zero;
			RefreshRepeater();
			RepeaterFunctions.FyPQ(Objects);
			RevertConnectors();
			RefreshRepeaterData();
		}

		/// <summary>
		/// Removes the objects from the diagram.
		/// </summary>
		private void DeleteObjects() {
			// Package copies are saved while the objects and their references are still in the
			// diagram.
			SaveReferencedPackages();

			// Collects the connectors among the deleted objects and every diagram connector that
			// yylB reports for each deleted object. They are recorded before any detaching, so
			// their old states still hold the attachments.
			zVPW.PVPe<Connector> diagramConnectors = eVaz.mVap.hVCN<Connector>(eVaz.mVap.qVk1<Connector>(Diagram.DiagramObjects));
			zVPW.PVPe<Connector> connectors = eVaz.mVap.hVCN<Connector>(eVaz.mVap.qVk1<Connector>(Objects));
			foreach (var obj in Objects)
				connectors.Add(ConnEdit.yylB(diagramConnectors, obj));
			RecordConnectors(connectors);

			// detach the connectors from the deleted objects
			foreach (var conn in connectors) {
				// Only ends attached to a deleted object are detached. An end attached to a
				// surviving object stays connected.
				if (conn.StartObj != null && Objects.Yyxq(conn.StartObj))
					conn.qylv();
				if (conn.EndObj != null && Objects.Yyxq(conn.EndObj))
					conn.Vyln();
			}

			// Maps each object's diagram index to the object. The indexes are taken before
			// removal, so they are the original positions that UnDeleteObjects needs.
			Cache[lLQ0.ELQe.ULf1(367100)] = eVaz.mVap.AVRP<int, eI6b.FI6j>(
					eVaz.mVap.Select<eI6b.FI6j, KeyValuePair<int, eI6b.FI6j>>((IEnumerable<eI6b.FI6j>)Objects,
							new LVaf.gVah<eI6b.FI6j, KeyValuePair<int, eI6b.FI6j>>(GetIndexedObject)), false);

			var parentLayers = new Dictionary<eI6b.FI6j, Layer>();
			// Only objects whose parent layer survives are removed from that layer. An object
			// inside a layer that is also being deleted stays in it and returns with it.
			foreach (var obj in eVaz.mVap.CVkx<eI6b.FI6j>(Objects, new LVaf.gVah<eI6b.FI6j, bool>(HasOuterParentLayer))) {
				parentLayers[obj] = obj.yI8y();
				obj.yI8y().Remove(obj);
			}
			Cache[lLQ0.ELQe.ULf1(367124)] = parentLayers;

			Diagram.DiagramObjects.wyx1(Objects);
			RefreshRepeater();
			RepeaterFunctions.FyPQ(Objects);
			ReleaseConnectors(connectors);
			RefreshRepeaterData();
		}

		/// <summary>
		/// Undo the deleting.
		/// </summary>
		private void UnDeleteObjects() {
			RestoreReferencedPackages();

			// Sorting the indexes ascending makes each Insert land on its original position. For
			// deleted indexes 2 and 5, inserting at 2 first shifts the list so that 5 is correct
			// again.
			var indexedObjects = (Dictionary<int, eI6b.FI6j>)Cache[lLQ0.ELQe.ULf1(367100)];
			var indexes = new ArrayList((ICollection)indexedObjects.Keys);
			indexes.Sort();
			var parentLayers = (Dictionary<eI6b.FI6j, Layer>)Cache[lLQ0.ELQe.ULf1(367124)];
			foreach (int index in indexes) {
				eI6b.FI6j obj = indexedObjects[index];
				if (parentLayers.ContainsKey(obj)) {
					Layer layer = parentLayers[obj];
					// The position inside the layer is relative to the layer's own diagram index.
					// A layer at 3 and an object at 5 give position 1.
					layer.Add(obj, index - Diagram.DiagramObjects.dyxF(layer) - 1);
				}
				Diagram.DiagramObjects.Insert(index, obj);
			}

			// Connector states are restored after the objects are back, so restored attachments
			// point at objects that are present.
			RevertConnectors();
			RefreshRepeater();
			RefreshRepeaterData();
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Asks a ByMI diagram to run rIPI(false, true), then clears all cached evaluations of the
		/// diagram's repeater, if it has one.
		/// </summary>
		private void RefreshRepeater() {
			var repeaterDiagram = Diagram as SyMy.ByMI;
			if (repeaterDiagram != null)
				repeaterDiagram.dyMB().rIPI(false, true);

			Repeater repeater;
			if (TryGetRepeater(out repeater))
				repeater.ClearEvalCacheAllKeys();
		}

		/// <summary>
		/// Returns true only when the diagram is an ayMD whose pL6W() result is a Repeater.
		/// </summary>
		private bool TryGetRepeater(out Repeater repeater) {
			var repeaterDiagram = Diagram as uyMC.ayMD;
			Repeater found = null;
			if (repeaterDiagram != null)
				found = repeaterDiagram.pL6W() as Repeater;

			if (found == null) {
				repeater = null;
				return false;
			}
			repeater = found;
			return true;
		}

		/// <summary>
		/// Save copies of the packages referred by the objects.
		/// </summary>
		private void SaveReferencedPackages() {
			// For each master instance, fetches the referred package, passes the sequence through
			// DVkI, copies each package against the diagram's document, and caches the copies as a
			// list.
			Cache[lLQ0.ELQe.ULf1(367148)] = eVaz.mVap.lVD1<uOlo.mOlh>(
					eVaz.mVap.Select<uOlo.mOlh, uOlo.mOlh>(
							eVaz.mVap.DVkI<uOlo.mOlh>(
									eVaz.mVap.Select<ReferenceDiagramObject, uOlo.mOlh>(eIpl.DiagramObjectExtensions.MasterInstances(Objects),
											new LVaf.gVah<ReferenceDiagramObject, uOlo.mOlh>(GetReferredPackage))),
							new LVaf.gVah<uOlo.mOlh, uOlo.mOlh>(CopyPackage)));
		}

		/// <summary>
		/// Resolves the diagram through lyAD and returns quietly at the first missing link:
		/// diagram, repeater or data.
		/// </summary>
		private void RefreshRepeaterData() {
			uyMC.ayMD repeaterDiagram = pyA7.AyAk.lyAD(Diagram);
			if (repeaterDiagram == null)
				return;
			Repeater repeater = repeaterDiagram.Repeater;
			if (repeater == null)
				return;
			RIkh.WIkm data = repeater.Data;
			if (data == null)
				return;
			data.OI73();
		}

		/// <summary>
		/// Load again the packages referred by the objects which are not loaded anymore.
		/// </summary>
		private void RestoreReferencedPackages() {
			var site = (dIDy.DesignDocument)Diagram.rFrX();
			var savedPackages = (List<uOlo.mOlh>)Cache[lLQ0.ELQe.ULf1(367148)];
			foreach (var reference in eIpl.DiagramObjectExtensions.MasterInstances(Objects)) {
				var master = reference.ReferredMaster;
				// Masters that are null or already present in the package tree are skipped.
				if (master == null || site.ContainsPackageTreeItem(master.PackageId))
					continue;

				if (!site.GetPackageTree().Uy9R())
					site.GetPackageTree().Iy9o();

				// The package is looked up first in the document, then among the saved copies by
				// PackageId, and otherwise created with pODe. Any package not found in the
				// document is registered with yODa.
				uOlo.mOlh package = site.gODS(master.PackageId);
				if (package == null) {
					package = eVaz.mVap.vV7G<uOlo.mOlh>(savedPackages, info => info.PackageId == master.PackageId)
							?? site.pODe(master.PackageId, lLQ0.ELQe.ULf1(2338), lLQ0.ELQe.ULf1(367174));
					site.yODa(package);
				}
				site.GetPackageTree().KL6B(site.GetPackageTree().Tree.JyyO(), (object)package.PackageId);
			}

			// The package tree gets vy9Q once after the loop, on the condition that Uy9R() holds.
			if (site.GetPackageTree().Uy9R())
				site.GetPackageTree().vy9Q();
		}
		#endregion

		#region Connector Routing
		/// <summary>
		/// Remember the connectors and their current states.
		/// </summary>
		private void RecordConnectors(zVPW.PVPe<Connector> connectors) {
			// Connectors already tracked are skipped, so each keeps the first state captured for
			// it.
			foreach (var conn in eIpl.DiagramObjectExtensions.ExceptObjects<Connector>(connectors, _connectors)) {
				_connectors.Add(conn);
				_oldConnectorStates.Add(new ConnEdit.ConnState(conn));
			}
		}

		private static void ReleaseConnectors(IEnumerable<Connector> connectors) {
			Connector.JyaT(connectors, true);
		}

		/// <summary>
		/// Restore the connectors to the states before the action.
		/// </summary>
		private void RevertConnectors() {
			// Current states are captured as the new states before the old ones are applied, but
			// only when v1wF() is false. ApplyNewConnectorStates later reapplies them.
			if (!v1wF()) {
				foreach (var conn in _connectors)
					_newConnectorStates.Add(new ConnEdit.ConnState(conn));
			}
			foreach (var state in _oldConnectorStates)
				state.Apply();
		}

		private void ApplyNewConnectorStates() {
			foreach (var state in _newConnectorStates)
				state.Apply();
		}
		#endregion

		#region ICombined Members

		/// <summary>
		/// Returns Objects whatever includeAll is.
		/// </summary>
		public override IEnumerable<eI6b.FI6j> ELC1(bool includeAll = false) {
			return Objects;
		}

		/// <summary>
		/// Yields exactly one item, taken from the diagram's FORD().
		/// </summary>
		public override IEnumerable<cOam.GOad> EditedOuterObjects {
			get {
				yield return Diagram.FORD();
			}
		}
		#endregion

		/// <summary>
		/// Pairs the object with its current index in the diagram list, as given by dyxF.
		/// </summary>
		private KeyValuePair<int, eI6b.FI6j> GetIndexedObject(eI6b.FI6j obj) {
			return new KeyValuePair<int, eI6b.FI6j>(Diagram.DiagramObjects.dyxF(obj), obj);
		}

		/// <summary>
		/// Whether the object is in a layer which is not deleted with it.
		/// </summary>
		private bool HasOuterParentLayer(eI6b.FI6j obj) {
			// An object with no parent layer, or whose parent layer is itself among Objects,
			// returns false.
			if (obj.yI8y() == null)
				return false;
			return !Objects.Yyxq(obj.yI8y());
		}

		/// <summary>
		/// Looks the package up in the diagram's document by the reference's package id.
		/// </summary>
		private uOlo.mOlh GetReferredPackage(ReferenceDiagramObject reference) {
			return Diagram.rFrX().gODS(reference.ReferredPackageId);
		}

		/// <summary>
		/// Copies the package, passing the diagram's document to Copy.
		/// </summary>
		private uOlo.mOlh CopyPackage(uOlo.mOlh package) {
			return (uOlo.mOlh)package.Copy((cOam.GOad)Diagram.rFrX());
		}
	}
}
