/*
 * Keeps undo and redo history per design as lists of CommandEditBase entries in two stores keyed
 * by the Guid from ECQn(): da8 holds undo entries and aad holds redo entries. RecordChanges either
 * merges a new edit into the stored entry or commits and pushes it. Undo and Redo move one entry
 * between the two stores and restore the view state saved with it. BeginHistoryChange and Freeze
 * set the flags behind IsHistorySuspended and hand back a disposable; a nested call gets null and
 * leaves the outer scope in charge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace hdw
{
	public abstract partial class Xdn : Ppf.opO
	{
		private void ClearAllHistory()
		{
			// Collects the keys of both stores with vTqG and passes each one to
			// RemoveHistory(Guid), which clears both lists for that key.
			Wgh.zgc.ITqD<Guid>(Wgh.zgc.vTqG<Guid>(this.da8.bTRR(), this.aad.bTRR())).ForEach(new Action<Guid>(this.RemoveHistory));
		}

		public void RemoveHistory(Ipz.apm design)
		{
			// Unlike the IEnumerable overload, this overload also calls tRn after removing the
			// design's history.
			this.RemoveHistory(design.ECQn());
			this.tRn();
		}

		public void RemoveHistory(IEnumerable<Guid> designIds)
		{
			foreach (Guid designId in designIds)
			{
				this.RemoveHistory(designId);
			}
		}

		public bool IsHistorySuspended
		{
			get
			{
				return this.IsUndoing || this.IsFreezing;
			}
		}

		public bool IsUndoing
		{
			get
			{
				return this.vik;
			}
		}

		private void SetUndoing(bool value)
		{
			this.vik = value;
		}

		public bool ClearPreviousEdit
		{
			get
			{
				return this.Ai3;
			}
		}

		private void SetClearPreviousEdit(bool value)
		{
			this.Ai3 = value;
		}

		public IDisposable BeginHistoryChange(bool doClearPrevEdit = true, Lg5.Ogg edit = null)
		{
			// The scope is built before the nesting check, but only an outermost call sets the
			// flags and returns a disposable; disposing it runs cnr with this instance, the edit
			// and the trap from HMUy.
			cf scope = new cf();
			// Wraps the Lg5.Ogg delegate in an Action with the same target and method.
			scope.edit = edit == null ? null : new Action(edit);
			scope.cnq = this;
			if (this.IsUndoing)
			{
				return null;
			}
			this.SetUndoing(true);
			this.SetClearPreviousEdit(doClearPrevEdit);
			scope.layoutTrap = ((PM6.RMZ)this.DiagramEditor).HMUy();
			return new Disposables.DisposableAction(new Lg5.Ogg(scope.cnr), null);
		}

		public IDisposable BeginHistoryChangeFor(Lg5.Ogg edit)
		{
			return this.BeginHistoryChange(true, edit);
		}

		public bool IsFreezing
		{
			get
			{
				return this.Ci1;
			}
		}

		private void SetFreezing(bool value)
		{
			this.Ci1 = value;
		}

		public IDisposable Freeze()
		{
			if (this.IsFreezing)
			{
				return null;
			}
			this.SetFreezing(true);
			// Returns null when already freezing, so only the outermost caller's disposal runs
			// bxi.
			return new Disposables.DisposableAction(new Lg5.Ogg(this.bxi), null);
		}

		private void TrackChanges(global::MelsaVanLib.Edits.CommandEditBase changes, Ipz.apm targetDesign, bool isRecording = false)
		{
			// When MvwF() holds, recording saves a fresh CaptureState into the edit, while undo
			// and redo restore the state saved at recording time.
			if (changes.MvwF())
			{
				if (isRecording)
				{
					changes.ClientState = this.CaptureState();
				}
				else
				{
					this.RestoreState(changes.ClientState);
				}
			}
			if (changes.UCYA())
			{
				this.UCAX();
			}
			// Only these design kinds add the edited outer objects and the active diagram's Vmsi()
			// to TiK; JxG(true) still runs for every target.
			if (targetDesign is AXa.EXu || targetDesign is QKn.LKf || G2e.a2K.AviT(((AXq.IX7)targetDesign).FCMQ()))
			{
				this.TiK.Add((IEnumerable<gzw.qzn>)Wgh.zgc.mTq7<gzw.qzn>(changes.EditedOuterObjects));
				this.TiK.Add(this.Editor.GetActiveDiagram().Vmsi());
			}
			this.JxG(true);
		}

		/// <summary>
		/// Marks the active diagram's package as edited and the document as modified, as after a move
		/// that joined an open edit batch and so recorded no edit of its own.
		/// </summary>
		public void kRF()
		{
			this.TiK.Add(this.Editor.GetActiveDiagram().Vmsi());
			this.JxG(true);
		}

		public fcl.Dcr CaptureState()
		{
			Guid selectedId = this.ux6();
			Guid activeDiagramId = this.ActiveDiagramId;
			Guid activeLayerId = this.ActiveLayerId;
			Guid currentAdaptiveViewId = WwO.Gw0.BinId(this.rCA5().CurrentAdaptiveView);
			bool editAllAdaptive = this.rCA5().EditAllAdaptive;
			Quaratia.DocumentModel.Objects.DynamicPanel editingPanel = this.Editor.zMzx();
			Guid? panelId;
			// The panel id stays null when no dynamic panel is being edited.
			if (editingPanel == null)
			{
				panelId = default(Guid?);
			}
			else
			{
				panelId = new Guid?(editingPanel.EmsJ());
			}
			// Argument order sets the slots RestoreState reads: First is the selection, Second the
			// diagram, Third the layer, Fourth the adaptive view, Flag the edit-all flag and Extra
			// the panel.
			return new fcl.Dcr(selectedId, activeDiagramId, activeLayerId, currentAdaptiveViewId, editAllAdaptive, panelId);
		}

		private Guid ActiveDiagramId
		{
			get
			{
				return this.Editor.GetActiveDiagram().EmsJ();
			}
		}

		private Guid ActiveLayerId
		{
			get
			{
				// Returns Guid.Empty when there is no active diagram or o0ti() is null.
				pJE.tJh activeDiagram = this.Editor.GetActiveDiagram();
				if (activeDiagram == null)
				{
					return Guid.Empty;
				}
				if (activeDiagram.o0ti() == null)
				{
					return Guid.Empty;
				}
				return activeDiagram.o0ti().EmsJ();
			}
		}

		public void RestoreState(fcl.Dcr info)
		{
			// Restores the selection first, then the adaptive view and the edit-all flag, and
			// finally the active diagram and layer.
			this.DCAH(info.First, default(Guid), false);
			this.rCA5().om00(info.Fourth, null);
			this.rCA5().EditAllAdaptive = info.Flag;
			this.RestoreActiveDiagram(info);
		}

		private void RestoreActiveDiagram(fcl.Dcr info)
		{
			pJE.tJh diagram = this.ICAd();
			if (diagram == null)
			{
				return;
			}
			// If the saved diagram id cannot be found as a tJh, the diagram from ICAd() stays
			// active and only the layer lookup changes.
			if (diagram.EmsJ() != info.Second)
			{
				pJE.tJh activeDiagram = diagram.DiagramObjects.T0WV(info.Second) as pJE.tJh;
				if (activeDiagram != null)
				{
					diagram = activeDiagram;
					Quaratia.DocumentModel.Objects.DynamicPanel masterPanel = Xdn.wxg(activeDiagram as OYs.oFz, info.Extra);
					if (masterPanel != null)
					{
						masterPanel.InAllStatesMode = true;
					}
				}
			}
			// Casting with as leaves activeLayer null when the saved id is not a Layer, and that
			// null is still passed to eM6m.
			Quaratia.DocumentModel.Objects.Layer activeLayer = diagram.DiagramObjects.B0WC(info.Third, true, false, false) as Quaratia.DocumentModel.Objects.Layer;
			this.Editor.eM6m(diagram, activeLayer);
		}

		private static IDisposable StartExecutionTimer(object executeTrapSender)
		{
			ci scope = new ci();
			scope.stopwatch = Stopwatch.StartNew();
			return new Disposables.DisposableAction(new Lg5.Ogg(scope.cnt), null);
		}

		public void RecordChanges(Ipz.apm targetDesign, global::MelsaVanLib.Edits.CommandEditBase executedChanges)
		{
			using (this.BeginHistoryChange(true, null))
			{
				this.TrackChanges(executedChanges, targetDesign, true);
				List<global::MelsaVanLib.Edits.CommandEditBase> list = this.GetUndoStack(targetDesign);
				// Add appends new entries, so the newest entry sits at the end of the list; mTqK
				// supplies the entry that Combine merges into.
				global::MelsaVanLib.Edits.CommandEditBase prevChanges = Wgh.zgc.mTqK<global::MelsaVanLib.Edits.CommandEditBase>(list);
				global::MelsaVanLib.Edits.CommandEditBase combinedChanges = (prevChanges == null) ? null : prevChanges.Combine(executedChanges);
				if (combinedChanges != null)
				{
					// A merged entry replaces the stored one in place without going through
					// PushUndoChanges, so that branch neither commits nor clears the redo list.
					list[Wgh.zgc.GT4L(list)] = combinedChanges;
				}
				else
				{
					this.PushUndoChanges(targetDesign, executedChanges, true);
				}
			}
		}

		public void Redo()
		{
			object nextUnit = this.sCAA();
			if (nextUnit == null)
			{
				return;
			}
			hXx.xXs command = nextUnit as hXx.xXs;
			if (command != null)
			{
				command.Redo();
				this.tRn();
				return;
			}
			Ipz.apm targetRedoUnit = nextUnit as Ipz.apm;
			// A design is redone only when HCQe() allows it; ECA2 runs before the entry is
			// checked.
			if (targetRedoUnit == null || !targetRedoUnit.HCQe())
			{
				return;
			}
			this.ECA2();
			List<global::MelsaVanLib.Edits.CommandEditBase> changes = this.GetRedoStack(targetRedoUnit);
			global::MelsaVanLib.Edits.CommandEditBase redoChanges = Wgh.zgc.mTqK<global::MelsaVanLib.Edits.CommandEditBase>(changes);
			// If PTqx fails or BeforeCommit returns false, Redo stops and the entry stays on the
			// redo list.
			if (!Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(changes) || !redoChanges.BeforeCommit())
			{
				return;
			}
			Wgh.zgc.dTqr<global::MelsaVanLib.Edits.CommandEditBase>(changes);
			using (this.BeginHistoryChange(true, null))
			{
				this.TrackChanges(redoChanges, targetRedoUnit, false);
				// Passing false skips a second BeforeCommit, which already ran above, and keeps
				// the remaining redo entries.
				this.PushUndoChanges(targetRedoUnit, redoChanges, false);
			}
		}

		public void Undo()
		{
			object nextUnit = this.sCAA();
			if (nextUnit == null)
			{
				return;
			}
			hXx.xXs command = nextUnit as hXx.xXs;
			if (command != null)
			{
				command.Undo();
				this.tRn();
				return;
			}
			Ipz.apm targetUndoUnit = nextUnit as Ipz.apm;
			if (targetUndoUnit == null || !targetUndoUnit.wCQi())
			{
				return;
			}
			this.ECA2();
			List<global::MelsaVanLib.Edits.CommandEditBase> changes = this.GetUndoStack(targetUndoUnit);
			global::MelsaVanLib.Edits.CommandEditBase undoChanges = Wgh.zgc.mTqK<global::MelsaVanLib.Edits.CommandEditBase>(changes);
			// A false BeforeRollBack aborts the undo and leaves the entry on the undo list.
			if (!Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(changes) || !undoChanges.BeforeRollBack())
			{
				return;
			}
			Wgh.zgc.dTqr<global::MelsaVanLib.Edits.CommandEditBase>(changes);
			using (this.BeginHistoryChange(true, null))
			{
				this.TrackChanges(undoChanges, targetUndoUnit, false);
				this.PushRedoChanges(targetUndoUnit, undoChanges);
			}
		}

		private void PushUndoChanges(Ipz.apm targetDesign, global::MelsaVanLib.Edits.CommandEditBase changes, bool isRecording)
		{
			if (isRecording)
			{
				// Only fresh recordings call BeforeCommit here; redo has already called it before
				// popping.
				changes.BeforeCommit();
			}
			changes.Commit();
			List<global::MelsaVanLib.Edits.CommandEditBase> changesList = this.GetUndoStack(targetDesign);
			changesList.Add(changes);
			// Caps each design's list at 100 entries, oldest first: pushing a 101st entry calls
			// HCYg on index 0 and removes it.
			while (changesList.Count > 100)
			{
				changesList[0].HCYg();
				changesList.RemoveAt(0);
			}
			// Per-list counts are combined by cT4J, and once that figure passes 1000, BTRW is
			// called on the whole undo store.
			if (Wgh.zgc.cT4J<List<global::MelsaVanLib.Edits.CommandEditBase>>(this.da8.cTRa(), cl => cl.Count) > 1000)
			{
				this.da8.BTRW();
			}
			if (isRecording)
			{
				// A new recorded edit drops this design's redo list.
				this.RemoveRedoHistory(targetDesign.ECQn());
			}
			this.tRn();
		}

		private void PushRedoChanges(Ipz.apm targetDesign, global::MelsaVanLib.Edits.CommandEditBase changes)
		{
			// RollBack runs before the entry is stored, mirroring Commit in PushUndoChanges; the
			// same 100-entry and 1000-entry limits apply to the redo store.
			changes.RollBack();
			List<global::MelsaVanLib.Edits.CommandEditBase> list = this.GetRedoStack(targetDesign);
			list.Add(changes);
			while (list.Count > 100)
			{
				list[0].HCYg();
				list.RemoveAt(0);
			}
			if (Wgh.zgc.cT4J<List<global::MelsaVanLib.Edits.CommandEditBase>>(this.aad.cTRa(), cl => cl.Count) > 1000)
			{
				this.aad.BTRW();
			}
			this.tRn();
		}

		private List<global::MelsaVanLib.Edits.CommandEditBase> GetUndoStack(Ipz.apm targetDesign)
		{
			// The indexer yields null for an unknown key, so the list is created and stored on
			// first use; undo and redo stores for one design share the ECQn() key.
			List<global::MelsaVanLib.Edits.CommandEditBase> changesList = this.da8[targetDesign.ECQn()];
			if (changesList == null)
			{
				changesList = new List<global::MelsaVanLib.Edits.CommandEditBase>();
				this.da8[targetDesign.ECQn()] = changesList;
			}
			return changesList;
		}

		private List<global::MelsaVanLib.Edits.CommandEditBase> GetRedoStack(Ipz.apm targetDesign)
		{
			List<global::MelsaVanLib.Edits.CommandEditBase> changeslist = this.aad[targetDesign.ECQn()];
			if (changeslist == null)
			{
				changeslist = new List<global::MelsaVanLib.Edits.CommandEditBase>();
				this.aad[targetDesign.ECQn()] = changeslist;
			}
			return changeslist;
		}

		private void RemoveHistory(Guid uiId)
		{
			this.da8.Remove(uiId);
			this.RemoveRedoHistory(uiId);
		}

		private void RemoveRedoHistory(Guid uiId)
		{
			this.aad.Remove(uiId);
		}

		/// <summary>
		/// Calls HCYg on every entry of the given list, matching how entries trimmed from the
		/// stacks are handled.
		/// </summary>
		private static void DiscardChanges(object sender, Nlc.glY<Guid, List<global::MelsaVanLib.Edits.CommandEditBase>> value)
		{
			foreach (global::MelsaVanLib.Edits.CommandEditBase changes in value.Value)
			{
				changes.HCYg();
			}
		}

		public void NotifyHistoryChanged()
		{
			// HistoryChanged is raised between the editor's YMSX and SMns calls.
			this.Editor.YMSX();
			this.aiP.Raise(this, EventArgs.Empty);
			this.Editor.SMns();
		}

		public event EventHandler HistoryChanged
		{
			add
			{
				this.aiP.Add(value, true);
			}
			remove
			{
				this.aiP.Remove(value);
			}
		}

		public bool IsEditMode
		{
			get
			{
				return this.XiQ;
			}
		}

		public void SetEditMode(bool value)
		{
			this.XiQ = value;
		}
	}
}
