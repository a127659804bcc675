/*
 * Runs edit sessions, per-command undo and redo lists and the saving and restoring of editor
 * display state. BeginEdit and inactiveValidating set a flag and return a disposable, or return
 * null while that flag is already set. Execute, Undo and Redo each apply an entry inside BeginEdit
 * through ApplyAction, which captures or restores display state, and then move the entry between
 * the undo lists in wTH and the redo lists in KTT, keyed by the command's kLe4 value. Each list is
 * trimmed to 100 entries, and a whole store has rV4K called once its list counts, combined by
 * jVC0, pass 1000.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace qsM
{
    public abstract partial class MsA : rVnT.aVnH
	{
		public bool ValidateEditProvider
		{
			get
			{
				return TjN;
			}
			private set
			{
				TjN = value;
			}
		}

		public bool IsFirstEdit
		{
			get
			{
				return Kjc;
			}
			private set
			{
				Kjc = value;
			}
		}

		/// <summary>
		/// A nested call returns null, so only the outermost disposal resets ValidateEditProvider,
		/// disposes the ecMO result and invokes edit. A caller that never disposes the result
		/// leaves the flag true, and every later BeginEdit returns null.
		/// </summary>
		public IDisposable BeginEdit(bool firstEdit = true, rVaK.dVau edit = null)
		{
			if (ValidateEditProvider)
				return null;

			ValidateEditProvider = true;
			IsFirstEdit = firstEdit;
			var layoutTrap = ((Lc1K.Mc1u)DiagramEditor).ecMO();

			return new YVS5.dVSP(new rVaK.dVau(delegate
			{
				ValidateEditProvider = false;
				layoutTrap.Dispose();
				edit?.Invoke();
			}), null);
		}

		/// <summary>
		/// Same as BeginEdit with firstEdit true; edit runs only when the returned object is
		/// disposed.
		/// </summary>
		public IDisposable DisableDelayUpdate(rVaK.dVau edit)
		{
			return BeginEdit(firstEdit: true, edit);
		}

		public bool CalledOnLayoutOrUpdateWhenClosing
		{
			get
			{
				return ijV;
			}
			private set
			{
				ijV = value;
			}
		}

		/// <summary>
		/// Returns null while the flag is already set; otherwise the returned object runs X92 on
		/// disposal, and nothing in this method clears the flag.
		/// </summary>
		public IDisposable inactiveValidating()
		{
			if (CalledOnLayoutOrUpdateWhenClosing)
				return null;

			CalledOnLayoutOrUpdateWhenClosing = true;
			return new YVS5.dVSP(new rVaK.dVau(X92), null);
		}

		/// <summary>
		/// Entries are saved or restored only when W1wH is true. Execute passes captureState true
		/// to store the current state in the entry, and Undo and Redo pass false to restore the
		/// state stored there.
		/// </summary>
		private void ApplyAction(R1w1.D1wy entry, aVnB.TVni command, bool captureState = false)
		{
			if (entry.W1wH())
			{
				if (captureState)
				{
					entry.ClientState = SaveDisplayState();
				}
				else
				{
					RestoreDisplayState(entry.ClientState);
				}
			}

			if (entry.DL5B())
			{
				DLnw();
			}

			if (command is oVno.pVnh || command is IcPJ.ccP8 || global::Quaratia.Platform.PlatformEnumExtensions.v1PZ(((HVnm.dVnd)command).wL0e()))
			{
				QjI.Add(eVaz.mVap.QVDO<cOam.GOad>(entry.EditedOuterObjects));
				QjI.Add(Editor.Ccjf().FORD());
			}

			bHI(true);
		}

		public void ActivateAndSelect(IEnumerable<SIDp.xID2> diagramObjects)
		{
			eVaz.mVap.OVRL<SIDp.xID2>(diagramObjects, r9p);
			bHI(true);
		}

		/// <summary>
		/// The panel id stays null when no dynamic panel is active.
		/// </summary>
		public q1wx.C1Ez SaveDisplayState()
		{
			Guid currentProjectId = hHh();
			Guid activeDiagramId = ActiveDiagramId;
			Guid parentDiagramId = ActiveParentDiagramId;
			Guid currentAdaptiveView = cOvH.nOv9.jOvj(hLn7().CurrentAdaptiveView);
			bool editAllAdaptive = hLn7().EditAllAdaptive;
			Quaratia.DocumentModel.Objects.DynamicPanel activePanel = Editor.zcbQ();
			Guid? activePanelId = null;
			if (activePanel != null)
			{
				activePanelId = activePanel.bORZ();
			}
			return new q1wx.C1Ez(currentProjectId, activeDiagramId, parentDiagramId, currentAdaptiveView, editAllAdaptive, activePanelId);
		}

		private Guid ActiveDiagramId
		{
			get
			{
				return Editor.Ccjf().bORZ();
			}
		}

		/// <summary>
		/// Returns Guid.Empty when there is no active diagram or its TIRu result is null.
		/// </summary>
		private Guid ActiveParentDiagramId
		{
			get
			{
				SIDp.xID2 activeDiagram = Editor.Ccjf();
				if (activeDiagram == null || activeDiagram.TIRu() == null)
				{
					return Guid.Empty;
				}
				return activeDiagram.TIRu().bORZ();
			}
		}

		public void RestoreDisplayState(q1wx.C1Ez state)
		{
			base.nLec(state.D1wr, Guid.Empty, false);
			hLn7().oODQ(state.p1wc, null);
			hLn7().EditAllAdaptive = state.z1wV;
			RestoreSelection(state);
		}

		/// <summary>
		/// When S1wN names a child diagram rather than the restored one, that child becomes the
		/// target and the panel found from a1wI is activated. The layer lookup yields null when the
		/// A1wg object is not a Layer.
		/// </summary>
		private void RestoreSelection(q1wx.C1Ez state)
		{
			SIDp.xID2 diagram = VLeN();
			if (diagram == null)
			{
				return;
			}

			if (diagram.bORZ() != state.S1wN)
			{
				SIDp.xID2 childDiagram = diagram.DiagramObjects.Iyxa(state.S1wN) as SIDp.xID2;
				if (childDiagram != null)
				{
					diagram = childDiagram;
					Quaratia.DocumentModel.Objects.DynamicPanel panel = T9z(childDiagram as HyA8.lyA4, state.a1wI);
					if (panel != null)
					{
						Editor.ocFE(panel, true);
					}
				}
			}

			Quaratia.DocumentModel.Objects.Layer layer = diagram.DiagramObjects.eyxn(state.A1wg, true, false, false) as Quaratia.DocumentModel.Objects.Layer;
			Editor.RcLH(diagram, layer);
		}

		/// <summary>
		/// The stopwatch starts at the call and stops when the returned object is disposed.
		/// </summary>
		private static IDisposable StartTiming(object context)
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			return new YVS5.dVSP(new rVaK.dVau(delegate
			{
				stopwatch.Stop();
			}), null);
		}

		/// <summary>
		/// When the last undo entry can absorb the new one through Combine, the combined entry
		/// replaces it in place. Otherwise the entry is pushed as a new action.
		/// </summary>
		public void Execute(aVnB.TVni command, R1w1.D1wy entry)
		{
			using (BeginEdit())
			{
				ApplyAction(entry, command, true);
				List<R1w1.D1wy> undoStack = GetUndoStack(command);
				R1w1.D1wy last = eVaz.mVap.BV7R(undoStack);
				R1w1.D1wy combined = last != null ? last.Combine(entry) : null;
				if (combined != null)
				{
					undoStack[eVaz.mVap.CV6u(undoStack)] = combined;
				}
				else
				{
					PushUndo(command, entry, true);
				}
			}
		}

		/// <summary>
		/// The item is removed from the redo list only when yV7Q holds and item.kL5H returns true.
		/// It is then reapplied and pushed to undo with isNewAction false, so PushUndo calls
		/// neither kL5H nor W9M for it again.
		/// </summary>
		public void Redo()
		{
			object obj = xLnn();
			if (obj == null)
			{
				return;
			}
			if (obj is GVn3.aVnY gVnY)
			{
				gVnY.Redo();
				v9w();
				return;
			}
			if (!(obj is aVnB.TVni command))
			{
				return;
			}
			if (command.nLe5())
			{
				JLnW();
				List<R1w1.D1wy> redoStack = GetRedoStack(command);
				R1w1.D1wy item = eVaz.mVap.BV7R(redoStack);
				if (eVaz.mVap.yV7Q(redoStack) && item.kL5H())
				{
					eVaz.mVap.XVDo(redoStack);
					using (BeginEdit())
					{
						ApplyAction(item, command, false);
						PushUndo(command, item, false);
					}
				}
			}
		}

		/// <summary>
		/// This mirrors Redo, gated by zLeP and CL6z, and moves the item from the undo list to the
		/// redo list.
		/// </summary>
		public void Undo()
		{
			object undoRedoService = xLnn();
			if (undoRedoService == null)
			{
				return;
			}
			if (undoRedoService is GVn3.aVnY gVnY)
			{
				gVnY.Undo();
				v9w();
				return;
			}
			if (!(undoRedoService is aVnB.TVni command))
			{
				return;
			}
			if (command.zLeP())
			{
				JLnW();
				List<R1w1.D1wy> undoStack = GetUndoStack(command);
				R1w1.D1wy item = eVaz.mVap.BV7R(undoStack);
				if (eVaz.mVap.yV7Q(undoStack) && item.CL6z())
				{
					eVaz.mVap.XVDo(undoStack);
					using (BeginEdit())
					{
						ApplyAction(item, command, false);
						PushRedo(command, item);
					}
				}
			}
		}

		//could be damn meticulous, trying to make the stacks stay functional over undo/redos
		private void PushUndo(aVnB.TVni command, R1w1.D1wy toUndo, bool isNewAction)
		{
			// kL5H and W9M run only for fresh actions; Commit runs for every push.
			if (isNewAction)
			{
				toUndo.kL5H();
			}
			toUndo.Commit();
			List<R1w1.D1wy> obj = GetUndoStack(command);
			obj.Add(toUndo);

			// Oldest entries go first, each released by nL5j, so pushing a 101st entry drops one.
			while (obj.Count > 100)
			{
				obj[0].nL5j();
				obj.RemoveAt(0);
			}

			// The total covers every list in wTH, so many small per-command lists can also trigger
			// rV4K.
			bool flag = eVaz.mVap.jVC0<List<R1w1.D1wy>>(wTH.GV8N(), (List<R1w1.D1wy> v122) => v122.Count) > 1000;
			if (flag)
			{
				wTH.rV4K();
			}

			if (isNewAction)
			{
				W9M(command.kLe4());
			}
			v9w();
		}

		//could be damn meticulous, trying to make the stacks stay functional over undo/redos
		private void PushRedo(aVnB.TVni command, R1w1.D1wy toRedo)
		{
			// Unlike PushUndo, vLCy runs here instead of Commit.
			toRedo.vLCy();
			List<R1w1.D1wy> redo = GetRedoStack(command);
			redo.Add(toRedo);

			while (redo.Count > 100)
			{
				redo[0].nL5j();
				redo.RemoveAt(0);
			}

			bool flag = eVaz.mVap.jVC0<List<R1w1.D1wy>>(KTT.GV8N(), (List<R1w1.D1wy> v122) => v122.Count) > 1000;
			if (flag)
			{
				KTT.rV4K();
			}

			v9w();
		}

		//gets the undo stack for a given command
		private List<R1w1.D1wy> GetUndoStack(aVnB.TVni command)
		{
			// A missing key yields null here, so a new empty list is created and stored for that
			// key.
			List<R1w1.D1wy> list = wTH[command.kLe4()];
			if (list == null)
			{
				list = new List<R1w1.D1wy>();
				wTH[command.kLe4()] = list;
			}
			return list;
		}

		//gets the redo stack for a given command
		private List<R1w1.D1wy> GetRedoStack(aVnB.TVni command)
		{
			List<R1w1.D1wy> list = KTT[command.kLe4()];
			if (list == null)
			{
				list = new List<R1w1.D1wy>();
				KTT[command.kLe4()] = list;
			}
			return list;
		}

		public bool UpdatedOnStart
		{
			get
			{
				return qjy;
			}
			set
			{
				qjy = value;
			}
		}

		/// <summary>
		/// Returns false without an fLer result and true when Team.O1XW is false; otherwise the
		/// answer comes from the Team lookup for fLer's kFra value.
		/// </summary>
		public bool DataSourceBelongs
		{
			get
			{
				if (fLer() == null)
					return false;
				if (!QLna().Team.O1XW())
					return true;
				return QLna().Team.J10B(fLer().kFra()).UyeR();
			}
		}

		/// <summary>
		/// Cut and Copy always receive the same value.
		/// </summary>
		private static bool CanCutCopy
		{
			set
			{
				LH9().qLnu().Cut.oMvq(value);
				LH9().qLnu().Copy.oMvq(value);
			}
		}

		private static bool CanPaste
		{
			set
			{
				LH9().qLnu().Paste.oMvq(value);
			}
		}

		private static bool CanDelete
		{
			set
			{
				LH9().qLnu().Delete.oMvq(value);
			}
		}

		private static bool CanSelectAll
		{
			set
			{
				LH9().qLnu().SelectAll.oMvq(value);
			}
		}

		private static bool CanUndo
		{
			set
			{
				LH9().qLnu().Undo.oMvq(value);
			}
		}

		private static bool CanRedo
		{
			set
			{
				LH9().qLnu().Redo.oMvq(value);
			}
		}

		public bool HasSafelyInited
		{
			set
			{
				oj1 = value;
			}
		}

		public bool HasSafelyExit
		{
			set
			{
				rjU = value;
			}
		}

		/// <summary>
		/// True once either setter has stored true.
		/// </summary>
		public bool HasSafelyInitedOrExited
		{
			get
			{
				if (oj1)
					return true;
				return rjU;
			}
		}

		/// <summary>
		/// Calls v9w only when the document is the same instance eLnZ returns.
		/// </summary>
		public void InvalidateIfActive(oVnt.uVnw document)
		{
			if (ReferenceEquals(eLnZ(), document))
			{
				v9w();
			}
		}
	}
}
