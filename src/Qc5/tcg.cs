using System.Collections.Generic;
using System.Linq;
using LJz;
using Quaratia.DocumentModel.Objects;

namespace Qc5
{
	/// <summary>
	/// Build C's undoable add or delete of objects on one diagram (build B's ILU.wLJ, build A's
	/// s1G4.ObjectsEditAction). Commit applies the edit and records the redraw regions and the
	/// layer bounds before and after; RollBack restores the prior state from what Commit kept.
	/// </summary>
	public class tcg : global::MelsaVanLib.Edits.CommandEditBase
	{
		private readonly Quaratia.DocumentModel.Edit.DiagramEditAction action;

		private readonly pJE.tJh diagram;

		private readonly nF8.qFa objects;

		private Layer targetLayer;

		private global::Geometry.Vector2D adaptiveOffset;

		private bool rolledBack;

		private readonly List<gxqi.Qxqy> invalidRectsBefore = new List<gxqi.Qxqy>();

		private readonly List<gxqi.Qxqy> invalidRectsAfter = new List<gxqi.Qxqy>();

		private List<gxqi.Qxqy> boundsBefore = new List<gxqi.Qxqy>();

		private List<gxqi.Qxqy> boundsAfter = new List<gxqi.Qxqy>();

		private readonly HashSet<YJv.oJ2> affectedContainers = new HashSet<YJv.oJ2>();

		private readonly HashSet<Connector> affectedConnectors = new HashSet<Connector>();

		private readonly List<ConnEdit.ConnState> connectorStatesBefore = new List<ConnEdit.ConnState>();

		private readonly List<ConnEdit.ConnState> connectorStatesAfter = new List<ConnEdit.ConnState>();

		private Dictionary<int, YJv.oJ2> deletedIndices;

		private Dictionary<YJv.oJ2, Layer> deletedLayers;

		private List<vzf.wzO> savedPackages;

		public tcg(Quaratia.DocumentModel.Edit.DiagramEditAction action, pJE.tJh diagram, IEnumerable<YJv.oJ2> objects)
			: base(true)
		{
			this.action = action;
			this.diagram = diagram;
			this.objects = new nF8.qFa(objects);
			// Every enclosing layer of each object, up to the outermost, is an affected container,
			// so their bounds are refreshed with their members.
			foreach (YJv.oJ2 item in objects)
			{
				for (Layer layer = item.X0TH(); layer != null; layer = layer.X0TH())
				{
					affectedContainers.Add(layer);
				}
			}
		}

		public nF8.qFa Objects => objects;

		public pJE.tJh Diagram => diagram;

		public Quaratia.DocumentModel.Edit.DiagramEditAction Action => action;

		/// <summary>The objects' redraw regions before the edit (none for an add).</summary>
		public List<gxqi.Qxqy> V0zz() => invalidRectsBefore;

		/// <summary>The objects' redraw regions after the edit.</summary>
		public List<gxqi.Qxqy> jvwt() => invalidRectsAfter;

		/// <summary>The enclosing layers' bounds before the edit.</summary>
		public List<gxqi.Qxqy> jvwM() => boundsBefore;

		/// <summary>The enclosing layers' bounds after the edit.</summary>
		public List<gxqi.Qxqy> ovw0() => boundsAfter;

		/// <summary>The layers around the objects, whose bounds change with them.</summary>
		public IEnumerable<YJv.oJ2> ivwm() => affectedContainers;

		/// <summary>
		/// Builds an Add edit. The layer and the adaptive offset are only read when the edit is
		/// committed.
		/// </summary>
		public static tcg U0zG(IEnumerable<YJv.oJ2> objects, object diagram, object layer, global::Geometry.Vector2D offset = default, IEnumerable<System.Guid> ids = null)
		{
			tcg edit = new tcg(Quaratia.DocumentModel.Edit.DiagramEditAction.Add, (pJE.tJh)diagram, objects);
			edit.targetLayer = (Layer)layer;
			edit.adaptiveOffset = offset;
			return edit;
		}

		/// <summary>
		/// Builds a delete edit. One diagram with no annotation change gives a single edit;
		/// otherwise the annotation edit and one delete per diagram are grouped. No objects gives
		/// null.
		/// </summary>
		public static global::MelsaVanLib.Edits.CommandEditBase K0zl(IEnumerable<YJv.oJ2> objects, object diagram, object layer, Quaratia.DocumentModel.RetainAnn retain)
		{
			Dictionary<pJE.tJh, List<YJv.oJ2>> objectsByDiagram = DiagramObjectExtensions.GroupByDiagram(objects, diagram);
			lcK.ScS annotationEdit = null;
			// Unless all annotations are kept, an annotation edit is made, either for the objects as
			// given or for everything they contain.
			if (retain != Quaratia.DocumentModel.RetainAnn.All)
			{
				annotationEdit = lcK.ScS.ForPageEvent(diagram, retain == Quaratia.DocumentModel.RetainAnn.Children ? objects : DiagramObjectExtensions.FlattenObjects(objects, true, true, false, true, false, false, null));
			}
			if (objectsByDiagram.Count == 1 && annotationEdit == null)
			{
				tcg edit = new tcg(Quaratia.DocumentModel.Edit.DiagramEditAction.Delete, objectsByDiagram.First().Key, objects);
				edit.targetLayer = (Layer)layer;
				return edit;
			}
			if (objectsByDiagram.Count > 0)
			{
				gcD.wce group = new gcD.wce(new global::MelsaVanLib.Edits.CommandEditBase[0]);
				// The annotation edit goes first in the group, ahead of the per-diagram deletes.
				group.Add(annotationEdit);
				foreach (KeyValuePair<pJE.tJh, List<YJv.oJ2>> entry in objectsByDiagram)
				{
					tcg edit = new tcg(Quaratia.DocumentModel.Edit.DiagramEditAction.Delete, entry.Key, entry.Value);
					edit.targetLayer = (Layer)layer;
					group.Add(edit);
				}
				return group;
			}
			return null;
		}

		public override void Commit()
		{
			// Commit runs again on a redo, so the redraw lists are cleared rather than growing.
			invalidRectsBefore.Clear();
			invalidRectsAfter.Clear();
			// Added objects are not on the page yet, so they have no prior region to redraw.
			if (Action != Quaratia.DocumentModel.Edit.DiagramEditAction.Add)
			{
				invalidRectsBefore.AddRange(Objects.Select(obj => obj.InvalidRect(true)));
			}
			boundsBefore = DiagramObjectExtensions.AncestorLayerEdges(Objects).ToList();
			Repeater repeater;
			if (TryGetEditedRepeater(out repeater))
			{
				boundsBefore.Add(repeater.Rect);
			}
			if (Action == Quaratia.DocumentModel.Edit.DiagramEditAction.Delete)
			{
				DeleteObjects();
			}
			else if (Action == Quaratia.DocumentModel.Edit.DiagramEditAction.Add)
			{
				AddObjects();
			}
			// Regions after the edit are taken once the objects are in or out, so redraw covers
			// both the old and the new placement.
			n0z1();
			boundsAfter = DiagramObjectExtensions.AncestorLayerEdges(Objects).ToList();
			if (repeater != null)
			{
				boundsAfter.Add(repeater.Rect);
			}
			base.Commit();
		}

		/// <summary>Records the objects' current redraw regions as the regions after the edit.</summary>
		public void n0z1()
		{
			invalidRectsAfter.AddRange(Objects.Select(obj => obj.InvalidRect(true)));
		}

		public override void RollBack()
		{
			if (Action == Quaratia.DocumentModel.Edit.DiagramEditAction.Delete)
			{
				RestoreDeletedObjects();
			}
			else if (Action == Quaratia.DocumentModel.Edit.DiagramEditAction.Add)
			{
				RemoveAddedObjects();
			}
			rolledBack = true;
			base.RollBack();
		}

		private void AddObjects()
		{
			// On a redo the packages kept by the first commit are put back before the objects
			// return, so references find their master.
			if (rolledBack)
			{
				RestoreMasterPackages();
			}
			// Background objects keep their place; connectors are moved against everything already
			// on the page, other objects only against the added set.
			if (!adaptiveOffset.IsZero())
			{
				foreach (YJv.oJ2 item in Objects.Where(next => !next.IsBackground))
				{
					item.MoveAdaptive(adaptiveOffset, item is Connector ? Diagram.DiagramObjects.Except(Objects) : Objects, Diagram.uCEn().EditAllAdaptive);
				}
			}
			if (targetLayer != null)
			{
				// Objects go into the diagram list just after the layer's last member, so the layer
				// stays contiguous in z-order. The index is read before the layer grows.
				int index = targetLayer.GetLastIndexIn(Diagram.DiagramObjects.Cast<DiagramObject>()) + 1;
				targetLayer.Add(Objects);
				Diagram.DiagramObjects.j0W0(index, Objects);
				affectedContainers.Add(targetLayer);
			}
			else
			{
				Diagram.DiagramObjects.f0WM(Objects);
			}
			// First commit: connector segments are built and every connector touching an added
			// object is snapshotted. A redo instead reapplies the states kept when it was undone.
			if (!rolledBack)
			{
				HashSet<Connector> added = new HashSet<Connector>(Objects.OfType<Connector>());
				Connector.BatchInitializeSegments(added, true);
				List<Connector> all = Diagram.DiagramObjects.OfType<Connector>().ToList();
				foreach (YJv.oJ2 item in Objects)
				{
					TrackConnectors(ConnEdit.yylB(all, item).Where(conn => !added.Contains(conn)));
				}
				Connector.BatchInitializeSegments(affectedConnectors, true);
			}
			else
			{
				foreach (ConnEdit.ConnState state in connectorStatesAfter)
				{
					state.Apply();
				}
			}
			StoreMasterPackages();
			RefreshLayout();
			RefreshRepeaterData();
		}

		private void RemoveAddedObjects()
		{
			if (targetLayer != null)
			{
				// Only objects that are actually members of the target layer are taken out of it.
				foreach (YJv.oJ2 obj in DiagramObjectExtensions.IntersectObjects(Objects, targetLayer.DiagramObjects).ToList())
				{
					targetLayer.Remove(obj);
				}
			}
			Diagram.DiagramObjects.T0Wy(Objects);
			// The adaptive offset is reset so a redo does not move the objects a second time.
			adaptiveOffset = global::Geometry.Vector2D.Zero;
			RefreshLayout();
			RestoreConnectors();
			RefreshRepeaterData();
		}

		private void DeleteObjects()
		{
			// Packages are kept before deletion so undo can bring back any that go away with the
			// last reference.
			StoreMasterPackages();
			List<Connector> all = Diagram.DiagramObjects.OfType<Connector>().ToList();
			HashSet<Connector> connectors = new HashSet<Connector>(Objects.OfType<Connector>());
			foreach (YJv.oJ2 obj in Objects)
			{
				// Connectors attached to a deleted object are tracked along with the deleted
				// connectors, so their endpoints can be restored on undo.
				connectors.UnionWith(ConnEdit.yylB(all, obj));
			}
			TrackConnectors(connectors);
			foreach (Connector connector in connectors)
			{
				// Endpoints on a deleted object are detached; endpoints on objects that stay are kept.
				if (connector.StartObj != null && Objects.j0Wm(connector.StartObj))
				{
					connector.qylv();
				}
				if (connector.EndObj != null && Objects.j0Wm(connector.EndObj))
				{
					connector.Vyln();
				}
			}
			// Each object's index in the diagram list is kept before removal, so undo can reinsert
			// it at the same z-position.
			deletedIndices = Objects.ToDictionary(obj => Diagram.DiagramObjects.M0WB(obj));
			deletedLayers = new Dictionary<YJv.oJ2, Layer>();
			// Only objects whose layer is not itself being deleted are removed from it; a deleted
			// layer takes its members with it.
			foreach (YJv.oJ2 obj in Objects.Where(obj => obj.X0TH() != null && !Objects.j0Wm(obj.X0TH())).ToList())
			{
				deletedLayers[obj] = obj.X0TH();
				obj.X0TH().Remove(obj);
			}
			Diagram.DiagramObjects.T0Wy(Objects);
			RefreshLayout();
			Connector.BatchInitializeSegments(connectors, true);
			RefreshRepeaterData();
		}

		private void RestoreDeletedObjects()
		{
			RestoreMasterPackages();
			// Objects are reinserted by ascending original index, so each earlier slot is filled
			// before a later one: indices 2 and 5 go back as 2 then 5, and both end up where they were.
			foreach (KeyValuePair<int, YJv.oJ2> entry in deletedIndices.OrderBy(pair => pair.Key))
			{
				Layer layer;
				if (deletedLayers.TryGetValue(entry.Value, out layer))
				{
					// The layer position is the diagram index minus the layer's own index minus one:
					// with the layer at 3 and the object at 6, the object goes to position 2.
					layer.Add(entry.Value, entry.Key - Diagram.DiagramObjects.M0WB(layer) - 1);
				}
				Diagram.DiagramObjects.Insert(entry.Key, entry.Value);
			}
			RestoreConnectors();
			RefreshLayout();
			RefreshRepeaterData();
		}

		private void RefreshLayout()
		{
			yYd.cYx panelDiagram = Diagram as yYd.cYx;
			if (panelDiagram != null && panelDiagram.j0gK() != null)
			{
				panelDiagram.j0gK().u0hF(false, true);
			}
			Repeater repeater;
			if (TryGetEditedRepeater(out repeater))
			{
				repeater.ClearEvalCacheAllKeys();
			}
		}

		/// <summary>
		/// Tells the data set of the repeater around the diagram that its items changed (build
		/// B's wLJ.RefreshRepeaterData, build A's ObjectsEditAction.RefreshRepeaterData).
		/// </summary>
		private void RefreshRepeaterData()
		{
			zYA.yYH repeaterDiagram = global::Quaratia.DocumentModel.Extensions.NestedDiagramExtensions.GetRepeaterDiagram(Diagram);
			if (repeaterDiagram == null)
			{
				return;
			}
			Repeater repeater = repeaterDiagram.Repeater;
			if (repeater == null)
			{
				return;
			}
			UJo.BJY data = repeater.Data;
			if (data != null)
			{
				data.KTLu();
			}
		}

		private bool TryGetEditedRepeater(out Repeater repeater)
		{
			zYA.yYH template = Diagram as zYA.yYH;
			repeater = template?.Repeater;
			return repeater != null;
		}

		/// <summary>
		/// Keeps the package infos the references among the objects point at, so a package that
		/// goes away with its last reference can be put back.
		/// </summary>
		private void StoreMasterPackages()
		{
			wxsG.ixs8 document = Diagram.uCEn();
			savedPackages = DiagramObjectExtensions.Refs(Objects).Select(reference => document.Wm04(reference.ReferredPackageId)).Where(info => info != null).ToList();
		}

		private void RestoreMasterPackages()
		{
			wxsG.ixs8 document = Diagram.uCEn();
			foreach (vzf.wzO saved in savedPackages)
			{
				// Packages still present need nothing; a missing one comes back from its kept info.
				if (document.Wm04(saved.PackageId) == null)
				{
					document.Am0W(saved.PackageId, saved.gmh8(), saved.rmhH());
				}
			}
		}

		private void TrackConnectors(IEnumerable<Connector> connectors)
		{
			// Only connectors not already tracked are snapshotted, so the first, pre-edit state is
			// kept when a connector is touched more than once.
			foreach (Connector connector in connectors.ToList())
			{
				if (affectedConnectors.Add(connector))
				{
					connectorStatesBefore.Add(new ConnEdit.ConnState(connector));
				}
			}
		}

		private void RestoreConnectors()
		{
			// The after-edit states are kept for the redo path on the first undo only, so a second
			// undo does not add duplicates.
			if (!rolledBack)
			{
				foreach (Connector connector in affectedConnectors)
				{
					connectorStatesAfter.Add(new ConnEdit.ConnState(connector));
				}
			}
			foreach (ConnEdit.ConnState state in connectorStatesBefore)
			{
				state.Apply();
			}
		}

		public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
		{
			return Objects;
		}

		public override IEnumerable<gzw.qzn> EditedOuterObjects
		{
			get
			{
				yield return Diagram.Vmsi();
			}
		}
	}
}
