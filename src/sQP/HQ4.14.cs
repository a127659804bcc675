/*
 * Editor commands that turn the current selection into a master, a dynamic panel or a repeater,
 * and toggle the locked-background state of selected reference objects. The three create commands
 * go through YGpf, which settles the active editor and runs a builder only when something is
 * selected. Each builder copies the selection into the new container's diagram, then runs one
 * composite edit built from dGpm, uGvL and vq2s that places the container at the selection's
 * common layer, location and order. Per-view state is read with KGpW before that edit and replayed
 * with HGpw after it.
 */
using System;
using System.Collections.Generic;

namespace sQP {
	public partial class HQ4 : GridDefinitions.GridDefinition {
		/// <summary>
		/// Locks every selected reference object that is currently unlocked and sends it to the
		/// background; already-locked objects are left out of both the list and the scope passed to
		/// xGp6.
		/// </summary>
		public void oGpo() {
			var objList = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(
				FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(
					FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection), obj => !obj.IsLocked));
			using (xGp6(new PcC.NcO(objList), true)) {
				foreach (var item in objList) {
					item.IsLocked = true;
					item.IsBackground = true;
					// Only the locking path calls lgjI with the BcjK offset; gGpK does not undo
					// this call.
					item.lgjI(irxv.srxh.BcjK, true, true);
				}
			}
		}

		/// <summary>
		/// Reverse of oGpo: only locked reference objects are picked, and both flags are cleared
		/// together.
		/// </summary>
		public void gGpK() {
			var objList = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(
				FHt.jHD.G2Em<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(
					FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection), obj => obj.IsLocked));
			using (xGp6(new PcC.NcO(objList), true)) {
				foreach (var item in objList) {
					item.IsLocked = false;
					item.IsBackground = false;
				}
			}
		}

		public bool CreateMaster() {
			return YGpf(new Action(iGpT));
		}

		/// <summary>
		/// Shared entry for the create commands; returns false without calling the builder when
		/// F2en finds nothing selected.
		/// </summary>
		private bool YGpf(Action a) {
			// An A0p editor gets FORJ(false); otherwise yGpn runs only if WOF5 accepts the same
			// object. UGVW runs in every case.
			var editor = dGCA() as M0m.A0p;
			if (editor != null)
				editor.FORJ(false);
			else if (q0Y.U0i.WOF5(dGCA()))
				yGpn();
			UGVW();
			bool hasSelection = FHt.jHD.F2en<FRF.sR1>(Selection);
			if (hasSelection)
				a();
			return hasSelection;
		}

		private void iGpT() {
			var state = new HQ4.tq();
			state.ffk = this;
			var selection = Selection;
			var layer = CRj.LogicExtensions.CommonLayer(selection);
			int order = selection[0].wgOr();
			state.selectionDeep = FHt.jHD.c2ed<FRF.sR1>(rGDT(true));
			var diagram = CRj.LogicExtensions.Diagram(selection);
			string defaultName = Client.bF35().Region.DglC();
			string masterName = defaultName;
			// A cancelled dialog returns before any master id or node exists. A name that zjQJ
			// rejects falls back to the default.
			if (!Gei.deX.AutoNameMasters) {
				var nameDialog = new Yv6.YvH(defaultName);
				if (nameDialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
					return;
				if (dn7.Un5.zjQJ(nameDialog.g7At()))
					masterName = nameDialog.g7At();
			}
			state.boundingRect = CRj.LogicExtensions.CombinedSizingRect(selection);
			// This one id keys the tree node, the f9o master and the cache entry at the end.
			Guid masterId = Guid.NewGuid();
			var masterNode = diagram.pFVH().YnO9(masterId, fraD.xraI.qESJ(2338), masterName);
			state.newMaster = new P9J.f9o(diagram.pFVH(), diagram.TngZ().HF3S());
			state.newMaster.Jnjw(masterId);
			state.masterMode = Quaratia.Platform.ObjectPersistanceContext.MasterMode.Normal;
			((uze.pzr)(object)masterNode).KYt1(state.masterMode);
			bool isBackground = state.masterMode == Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background;
			// The copies go into the master's diagram with the BcjK offset. oldToNew links each
			// selected object to its copy.
			var copied = eGDi(diagram, selection, false, out Guid[] copiedIds, true, true);
			state.oldToNew = pGpD(copied, irxv.srxh.BcjK, state.newMaster.Diagram, false);
			LGz8.PODA(FHt.jHD.B2eT<MzC.xzO>(masterNode));
			state.viewToObjectsToStyles = new Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>>();
			state.viewToOffset = new Dictionary<dln.ulx, irxv.srxh>();
			// The two dictionaries are created just before ffl runs for each view of the source
			// diagram; the same state object is read later by ffn.
			N9O.N97.agRR(diagram, new sHu.JHH<dln.ulx>(state.ffl), true, false);
			if (MryA.pryg.op_Inequality(N9O.N97.AdaptiveViewSet(diagram), null)) {
				// The view set is cloned into the master. viewIdMap pairs each source view id with
				// its clone's id, and TgiO records each pair on the master.
				var viewSet = E92.f9C.cgic(N9O.N97.AdaptiveViewSet(diagram), state.newMaster, out Dictionary<Guid, Guid> viewIdMap);
				state.newMaster.agRt(viewSet);
				foreach (Guid viewId in viewIdMap.Keys)
					state.newMaster.TgiO(viewId, viewIdMap[viewId]);
			}
			if (state.masterMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget) {
				var offset = new HQ4.tr();
				offset.ffm = state;
				offset.rdo = new Quaratia.DocumentModel.Objects.ReferenceDiagramObject(diagram.TngZ(), (E92.f9C)offset.ffm.newMaster) {
					CacheService = Client.HF3S(),
					IsBackground = isBackground,
				};

				// Removal, insertion and ordering form one edit. The instance goes on the common
				// layer at the bounding-rect location, with the first selected object's order
				// value.
				List<CL3.EditBase> vInterSequence = new List<CL3.EditBase> {
					dGpm(offset.ffm.selectionDeep, true, Quaratia.DocumentModel.RetainAnn.None),
					uGvL(offset.rdo, layer, offset.ffm.boundingRect.Location, null),
					c1G.D1q.vq2s(diagram, offset.rdo, order)
				};

				SGpA(new ucr.kcy(diagram, (sHu.JHH<dln.ulx>)null, vInterSequence), true);
				// ffn runs for each view only after the edit, once the instance is in the diagram.
				N9O.N97.rgRi(diagram, new sHu.JHH<dln.ulx>(offset.ffn), true);
				offset.rdo.Pgjs(true, true);
			}
			// The master is registered and then cached in HF3S under masterId with an empty second
			// key.
			Client.MF3x().Kghz(state.newMaster, state.newMaster.GgRU());
			masterNode.dnrP(state.newMaster.Diagram, false);
			Client.HF3S()[masterId, default(Guid)] = state.newMaster;
		}

		/// <summary>
		/// Replays one view's saved state: styles, the MASTER_VIEW link and the offset go onto the
		/// target, and positions go onto the mapped copies. A null or default view maps to no
		/// master view; otherwise YYbc finds the master's view by id and name. The view must be a
		/// key of viewToObjectsToStyles, or the indexer throws.
		/// </summary>
		private static void nGpZ(object view, object target, object master, Quaratia.Platform.ObjectPersistanceContext.MasterMode masterMode, Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>> viewToObjectsToStyles, Dictionary<FRF.sR1, FRF.sR1> oldToNew, Dictionary<dln.ulx, irxv.srxh> viewToOffset) {
			var state = new HQ4.ts();
			state.master = (P9J.f9o)master;
			state.oldToNew = oldToNew;
			dln.ulx ulxVar = (!MryA.pryg.op_Inequality(view, null) || ((dln.ulx)view).Default)
				? null
				: state.master.AdaptiveViewSet.YYbc(((dln.ulx)view).Id, ((dln.ulx)view).Name);
			IDictionary<FRF.sR1, Err8.rrra> dictionary = viewToObjectsToStyles[(dln.ulx)view];
			if (masterMode != Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget) {
				((FRF.sR1)target).egj2(dictionary.Values, (dln.ulx)view);
				if (MryA.pryg.op_Inequality(ulxVar, null) && !ulxVar.Default)
					((FRF.sR1)target).xg7j(Quaratia.Constants.PName.MASTER_VIEW, (object)ulxVar.Id, (dln.ulx)view);
				// The offset applies only when one is stored for this view and Ncjx returns false.
				if (viewToOffset.TryGetValue((dln.ulx)view, out var result) && !result.Ncjx())
					((FRF.sR1)target).Mgje(result, (dln.ulx)view);
			}
			yGpP(new Func<FRF.sR1, FRF.sR1>(state.ffo), dictionary, ulxVar, irxv.srxh.BcjK);
		}

		/// <summary>
		/// Non-connectors come first: each gets its saved location minus offset, its size and its
		/// placed flag, and is collected. Connectors then move by the gap between saved and current
		/// location, minus offset, with the list passed to Move. Any key that map turns into null
		/// is skipped. Example: saved (120,80), current (100,50), zero offset gives a move of
		/// (20,30).
		/// </summary>
		private static void yGpP(Func<FRF.sR1, FRF.sR1> map, IDictionary<FRF.sR1, Err8.rrra> styles, object view, irxv.srxh offset) {
			List<FRF.sR1> list = new List<FRF.sR1>();
			foreach (FRF.sR1 current in styles.Keys) {
				if (current is Quaratia.DocumentModel.Objects.Connector)
					continue;
				FRF.sR1 val = map(current);
				if (MryA.pryg.op_Equality(val, null))
					continue;
				Err8.rrra val2 = styles[current];
				val.Mgje(val2.Location - offset, (dln.ulx)view);
				val.cgjR(val2.Size, (dln.ulx)view);
				val.Egjg(val2.Placed, (dln.ulx)view);
				list.Add(val);
			}
			// Connectors are handled only when view is null or its Id equals JYNA.
			if (MryA.pryg.op_Inequality(view, null) && ((dln.ulx)view).Id != dln.ulx.JYNA)
				return;
			foreach (Quaratia.DocumentModel.Objects.Connector current2 in FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Connector>(styles.Keys)) {
				FRF.sR1 val3 = map((FRF.sR1)current2);
				if (MryA.pryg.op_Equality(val3, null))
					continue;
				Err8.rrra val4 = styles[(FRF.sR1)current2];
				val3.Move(val4.Location - val3.Location - offset, list, false, true, true);
				val3.Egjg(val4.Placed, (dln.ulx)view);
			}
		}

		/// <summary>
		/// Runs ffp over every view of diagram to snapshot the selection's per-view styles. The
		/// result is what HGpw later replays.
		/// </summary>
		private static Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>> KGpW(object diagram, List<FRF.sR1> selection) {
			HQ4.tt offset = new HQ4.tt();
			offset.andSelection = selection;
			offset.viewToObjectsToStyles = new Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>>();
			N9O.N97.agRR(diagram, new sHu.JHH<dln.ulx>(offset.ffp), true, false);
			return offset.viewToObjectsToStyles;
		}

		/// <summary>
		/// Replays a KGpW snapshot for each view through ffr, with the new container as parent and
		/// its inner diagram as target.
		/// </summary>
		private static void HGpw(object diagram, object subDiagramParent, object subDiagram, Dictionary<dln.ulx, IDictionary<FRF.sR1, Err8.rrra>> adaptiveViewState) {
			HQ4.tu offset = new HQ4.tu();
			offset.adaptiveViewState = adaptiveViewState;
			offset.subDiagramParent = (FRF.sR1)subDiagramParent;
			offset.subDiagram = (E9l.U9j)subDiagram;
			N9O.N97.rgRi(diagram, new sHu.JHH<dln.ulx>(offset.ffr), true);
		}

		public bool CreateDynamicPanel() {
			return YGpf(new Action(sGpM));
		}

		private void sGpM() {
			var selection = Selection;
			var layer = CRj.LogicExtensions.CommonLayer(selection);
			int num = selection[0].wgOr();
			var vInterSequence = FHt.jHD.c2ed<FRF.sR1>(rGDT(true));
			var diagram = CRj.LogicExtensions.Diagram(selection);
			var boundVar = selection.YgnU();
			irxv.srxh location = boundVar.Location;
			var panel = new Quaratia.DocumentModel.Objects.DynamicPanel(diagram.TngZ()) {
				FitToContent = true
			};
			// Shifting by -location puts the selection's top-left corner at the panel diagram's
			// origin. Example: with bounds at (200,150), an object at (210,160) lands at (10,10).
			pGpD(eGDi(Diagram, selection, false, out Guid[] copiedIds, true, true), -location, panel.CurrentPanelDiagram, true);
			// The snapshot is taken before the edit runs, and HGpw applies it after.
			var adaptiveViewState = KGpW(diagram, vInterSequence);
			SGpA(new icN.Hce(FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.DynamicPanel>(panel), diagram, null, new CL3.EditBase[] {
				dGpm(vInterSequence, false, Quaratia.DocumentModel.RetainAnn.All),
				uGvL(panel, layer, location, null),
				c1G.D1q.vq2s(diagram, panel, num)
			}), true);
			HGpw(diagram, panel, panel.CurrentPanelDiagram, adaptiveViewState);
		}

		/// <summary>
		/// With checkIfInRepeater, returns false before YGpf touches the editor when JGpa finds a
		/// containing repeater.
		/// </summary>
		public bool CreateRepeater(bool checkIfInRepeater = false) {
			if (checkIfInRepeater && JGpa())
				return false;
			return YGpf(new Action(VGpH));
		}

		/// <summary>
		/// True when the first selected object has a non-null LgOS result; false when nothing is
		/// selected.
		/// </summary>
		private bool JGpa() {
			FRF.sR1 first = FHt.jHD.F2en<FRF.sR1>(Selection) ? FHt.jHD.First<FRF.sR1>(Selection) : null;
			XIe.CIr repeater = first?.LgOS();
			return MryA.pryg.op_Inequality(null, repeater);
		}

		private void VGpH() {
			var selection = Selection;
			var list2 = FHt.jHD.c2ed<FRF.sR1>(rGDT(true));
			// The flattened selection, nested contents included, must hold no Repeater; otherwise
			// a message shows and nothing is created.
			if (FHt.jHD.F2en<Quaratia.DocumentModel.Objects.Repeater>(FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Repeater>(CRj.LogicExtensions.Flattened(list2, false, true, true, false, true, false, null)))) {
				B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(188974)), DfF.nf1.i2JE(fraD.xraI.qESJ(165514)));
				return;
			}
			var layer = CRj.LogicExtensions.CommonLayer(selection);
			int num = selection[0].wgOr();
			var diagram = CRj.LogicExtensions.Diagram(selection);
			var boundVar = selection.YgnU();
			irxv.srxh location = boundVar.Location;
			var repeater = new Quaratia.DocumentModel.Objects.Repeater(diagram.TngZ());
			// Same -location shift as the dynamic panel, so the repeater's base diagram starts at
			// the origin.
			pGpD(eGDi(Diagram, selection, false, out Guid[] copiedIds, true, true), -location, repeater.BaseDiagram, true);
			repeater.CreateDataFromWidgets(Quaratia.DocumentModel.Objects.RepeaterFunctions.LinkableDiagramObjectData(repeater), 3);
			var adaptiveViewState = KGpW(diagram, list2);
			SGpA(new icV.ycK(FHt.jHD.B2eT<Quaratia.DocumentModel.Objects.Repeater>(repeater), diagram, null, new CL3.EditBase[] {
				dGpm(list2, false, Quaratia.DocumentModel.RetainAnn.All),
				uGvL(repeater, layer, location, null),
				c1G.D1q.vq2s(diagram, repeater, num)
			}), true);
			HGpw(diagram, repeater, repeater.BaseDiagram, adaptiveViewState);
		}

		/// <summary>
		/// Returns false on cancel and leaves the repeater unchanged. Otherwise it rebuilds the
		/// data from the dialog's values. The dialog is disposed either way.
		/// </summary>
		private static bool qGpV(object repeater) {
			using (var dataDialog = new Usg.ksS((Quaratia.DocumentModel.Objects.Repeater)repeater)) {
				if (dataDialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
					return false;
				((Quaratia.DocumentModel.Objects.Repeater)repeater).CreateDataFromWidgets(dataDialog.PGRB(), dataDialog.zGRN());
			}
			return true;
		}
	}
}
