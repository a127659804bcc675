/*
 * Keeps a tree view of diagram objects in step with the diagram editor. It adds sibling panel
 * states through an edit, rebinds diagram event handlers and rebuilds the tree when the page
 * changes, and maps the diagram selection to tree selection. It also expands and collapses nodes.
 * The shared state includes the bound diagram CjTG, its id IjT2, per-id host values in EjTO, the
 * reentrancy flag cjT7 and the ancestor buffer ijT1.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using eVe;
using FHt;
using OUX;
using sHu;

namespace tSp
{
	public partial class FSM : AVr
	{
		public void AddSiblingStates(DynamicPanel dynamicPanel = null)
		{
			// get the selected tree nodes
			var selectedDiagramObjects = FHt.jHD.c2ed<jVJ.OVo>(bZc());

			// arbitrary select first selected node
			var dynamicPanelDiagramObject = FHt.jHD.F2en<jVJ.OVo>(selectedDiagramObjects) ? selectedDiagramObjects[0] : null;
			var dynamicPanelNode = dynamicPanelDiagramObject as NSA.RSg;

			// The dynamicPanel argument is used only when the first selected tree object is not an
			// NSA.RSg node.
			var selectedDynamicPanel = dynamicPanelNode != null ? dynamicPanelNode.jjoX() : dynamicPanel;

			// early out if there isn't a dynamic panel selected
			if (selectedDynamicPanel == null)
			{
				return;
			}

			// Lists every existing state as a name/state pair so the edit receives the full state
			// list.
			var newPanelIndices = FHt.jHD.c2ed<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>(
				FHt.jHD.Select<global::Quaratia.Diagram.Interface.PanelState, ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>(selectedDynamicPanel.PanelStates,
					(state) => new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(state.Name, state)));

			// The added entry has a freshly generated name and a null state, unlike the existing
			// entries, which carry their own state objects.
			newPanelIndices.Add(new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(selectedDynamicPanel.GetNewStateName(null, VWg), null));

			// remember the selected nodes
			var selectedGuids = FHt.jHD.c2ed<Guid>(JZ1());

			// edit the panel states
			var editInfo = new DynamicPanelStatesEdit(selectedDynamicPanel, selectedDynamicPanel.Name, newPanelIndices, true);
			// The selected guids are captured before this edit so that wFrS can restore the
			// selection afterwards.
			WFYV(editInfo);

			// select them again after the edit
			wFrS(selectedGuids);

			// If the reselected node is an expanded panel node, its last child is selected.
			// Otherwise the last item of YTh() is selected, but only when cjfV() holds.
			var selectedNode = FHt.jHD.Q2eO<jVJ.OVo>(bZc());

			if (selectedNode is NSA.RSg && selectedNode.IsExpanded())
			{
				// select the last panel state of this dynamic panel after this edit
				IjKB(FHt.jHD.Last<jVJ.OVo>(selectedNode.GetChildren()));
				return;
			}

			if (cjfV())
			{
				IjKB(FHt.jHD.Last<jVJ.OVo>(YTh()));
			}
		}

		private void OnPanelStateAdd(object sender, EventArgs e)
		{
			jjKt(sender, e);
		}

		/// <summary>
		/// Inspects composite edits, except S1d.P13 instances, before forwarding every edit to the
		/// editor's oFY5 with false.
		/// </summary>
		protected override void WFYV(CL3.EditBase node)
		{
			if (!(node is S1d.P13))
			{
				var setView = node as yLB.CompositeEdit;

				if (setView != null)
				{
					FHt.jHD.First<CL3.EditBase>(setView.kg8Q());
				}
			}

			((BNr.nNy)Client.jF3w()).oFY5(node, false);
		}

		public override bool gFri()
		{
			return true;
		}

		public override bool DFrk()
		{
			return true;
		}

		private void OnDisconnectedFromServer(object sender, EventArgs e)
		{
			// When Client.JFYe() holds, the rebuild is not run here; only EPt is set.
			if (Client.JFYe())
			{
				EPt = true;
			}
			else
			{
				cFde();
			}
		}

		/// <summary>
		/// Detaches from the old diagram before CjTG is replaced, so handlers are never attached
		/// twice. It stores Host.yFxh() under the previous diagram id IjT2, so that the value can
		/// be restored through Host.XFxe when that diagram is bound again.
		/// </summary>
		public override void cFde()
		{
			// Remove any old events attached to the diagram
			if (CjTG != null)
			{
				EjTO[IjT2] = Host.yFxh();

				CjTG.DiagramObjects.Lgnw(new EventHandler<KJL.UJD<FRF.sR1>>(Cjfq));
				CjTG.DiagramObjects.DgnH(new EventHandler<KJL.UJD<FRF.sR1>>(pjfg));
				CjTG.DiagramObjects.Ggnp(new EventHandler<u7n.R7b<FRF.sR1>>(ijfY));
				CjTG.dgrF(new EventHandler(Djfn));
			}

			var page = Client.sFYo();

			// With no page, the tree is reset by tfz() and CjTG is cleared, so the next call does
			// not detach again.
			if (page == null)
			{
				tfz();
				CjTG = null;
				return;
			}

			var pageDiagram = page as E92.f9C;
			CjTG = pageDiagram != null ? pageDiagram.Diagram : (mRL.NRt)page;

			// Clear tree
			Njfz().Clear();

			SjTr(CRj.LogicExtensions.AsSet(CjTG.t2tN<FRF.sR1>(true, false, true)));
			dFdO();

			var editor = Client.jF3w();
			// The tree is read-only when there is no editor or when the editor's vFYk() is false.
			ReadOnly = editor == null || !editor.vFYk();

			// attach required events to the diagram
			if (CjTG != null)
			{
				// These are the same four handlers that were removed above, attached again to the
				// new diagram.
				CjTG.DiagramObjects.wgnW(new EventHandler<KJL.UJD<FRF.sR1>>(Cjfq));
				CjTG.DiagramObjects.Qgna(new EventHandler<KJL.UJD<FRF.sR1>>(pjfg));
				CjTG.DiagramObjects.sgnD(new EventHandler<u7n.R7b<FRF.sR1>>(ijfY));
				CjTG.Bgr3(new EventHandler(Djfn));

				var diagramId = pageDiagram != null ? pageDiagram.PFVq() : page.TngZ().PFVq();
				Host.XFxe(EjTO[diagramId]);
				IjT2 = diagramId;
			}

			ufb(DfY(Client.sFYo().vngU()));
		}

		private void OnDiagramSelectionChanged(object sender, EventArgs e)
		{
			if (cjT7)
			{
				return;
			}

			// cjT7 stays set only while the using block runs. A selection change raised during the
			// update therefore returns early instead of recursing.
			using (Disposal.DisposableAction.Set(new JHH<bool>(UjfA), cjT7))
			{
				UpdateTreeSelectionFromDiagram(false);
				ExpandToFocusedNode();
				wfB();
			}
		}

		public void ExpandAll()
		{
			if (FHt.jHD.F2en<Guid>(JZ1()) && fZq() == null)
			{
				return;
			}

			var nodesToExpand = new List<jVJ.OVo>();
			var expandedNodes = new List<jVJ.OVo>();
			var allNodes = new List<jVJ.OVo>();

			// Candidates skip nodes in vWq and nodes whose QFmT() is false. Each candidate goes
			// into one of two lists, depending on whether it is already expanded.
			foreach (var node in mPA.BOUx())
			{
				if (vWq.Contains(node) || !node.QFmT())
				{
					continue;
				}

				if (node.IsExpanded())
				{
					expandedNodes.Add(node);
				}
				else
				{
					nodesToExpand.Add(node);
				}

				allNodes.Add(node);
			}

			if (FHt.jHD.pqo(expandedNodes))
			{
				foreach (var node in nodesToExpand)
				{
					Expand(node, false, true, false);
				}

				nTq(FHt.jHD.c2ed<jVJ.OVo>(mPA.BOUx()));
				kfT(false);
			}
			else
			{
				foreach (var node in allNodes)
				{
					Expand(node, false, true, false);
				}

				nTq(FHt.jHD.c2ed<jVJ.OVo>(mPA.BOUx()));
				kfT(false);

				// Collapses run in the reverse of the enumeration order in which the nodes were
				// expanded.
				allNodes.Reverse();

				foreach (var node in allNodes)
				{
					Collapse(node, false, true);
				}

				kfT(false);
			}

			// When the focused node fZq() is missing or Efn gives it a non-negative value, the
			// method stops here. Otherwise focus is cleared and the editor is refreshed.
			if (fZq() == null || Efn(fZq()) >= 0)
			{
				return;
			}

			KFr5();
			jZY(null);
			df3(EventArgs.Empty);
			DiagramEditor.DGv1(true, false);
		}

		private void ExpandToFocusedNode()
		{
			if (FHt.jHD.F2en<Guid>(JZ1()) && fZq() == null)
			{
				return;
			}

			if (fZq() == null || Efn(fZq()) >= 0)
			{
				return;
			}

			var parent = fZq().GetParent();

			if (!parent.IsExpanded())
			{
				ijT1.Add(parent);
			}

			// Climbs the ancestors until Efn returns a non-negative value, collecting the
			// collapsed ones. If parent C (collapsed) sits under B (collapsed) under A (Efn >= 0),
			// then ijT1 is [C, B], B is expanded before C, and the buffer is then cleared.
			while (Efn(parent) < 0)
			{
				parent = parent.GetParent();

				if (!parent.IsExpanded())
				{
					ijT1.Add(parent);
				}
			}

			for (int index = FHt.jHD.Count<jVJ.OVo>((ICollection<jVJ.OVo>)ijT1) - 1; index >= 0; index--)
			{
				Expand(ijT1[index], true, true, true);
			}

			ijT1.Clear();
		}

		/// <summary>
		/// This override and the two below call the base first and then SjKd and ojK4, so every
		/// selection path refreshes the same way.
		/// </summary>
		protected override void wFrS(IReadOnlyCollection<Guid> selectedGuids)
		{
			// update the base implementation.
			base.wFrS(selectedGuids);
			SjKd();
			ojK4();
		}

		protected override void oFrx(Guid selectedGuid)
		{
			// update the base implementation.
			base.oFrx(selectedGuid);
			SjKd();
			ojK4();
		}

		protected override void vFrV(Guid selectedGuid)
		{
			// update the base implementation.
			base.vFrV(selectedGuid);
			SjKd();
			ojK4();
		}

		private void UpdateTreeSelectionFromDiagram(bool keepShapeSelection = false)
		{
			// The shape shortcut applies only when keepShapeSelection is true;
			// OnDiagramSelectionChanged passes false.
			bool firstSelectedIsShape = FHt.jHD.F2en<jVJ.OVo>(bZc()) && FHt.jHD.First<jVJ.OVo>(bZc()) is KSQ.eSm;

			if (firstSelectedIsShape && keepShapeSelection)
			{
				QjKx();
				return;
			}

			var selection = DiagramEditor.Selection;

			// Checks are tried in order: a dynamic panel in the selection maps to its current
			// state's PackageId. After that come all selected PackageIds, then dG8D's current
			// state, and finally rG8v's vngU.
			if (FHt.jHD.o2eY<DynamicPanel>(selection, out DynamicPanel selectedDynamicPanel))
			{
				wFrS(FHt.jHD.B2eT<Guid>(selectedDynamicPanel.CurrentPanelState.PackageId));
				return;
			}

			if (FHt.jHD.F2en<FRF.sR1>(selection) || DiagramEditor.nG8B() == null)
			{
				wFrS(FHt.jHD.c2ed<Guid>(FHt.jHD.Select<FRF.sR1, Guid>(DiagramEditor.Selection, x => x.PackageId)));
				return;
			}

			if (DiagramEditor.dG8D() != null)
			{
				wFrS(FHt.jHD.B2eT<Guid>(DiagramEditor.dG8D().CurrentPanelState.PackageId));
				return;
			}

			if (DiagramEditor.rG8v() != null)
			{
				wFrS(FHt.jHD.B2eT<Guid>(DiagramEditor.rG8v().vngU()));
			}
		}
	}
}
