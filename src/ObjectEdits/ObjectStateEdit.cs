/*
 * Records each object's old state when its id is added and captures the new state later, then
 * switches between the two on commit, rollback, pause and continue. States come from the abstract
 * GetState. Snapshotters are extra rollbackable changes, applied after the states in the same
 * direction. Old states are read when an id is added, so ids must be added before the objects
 * change.
 */
using System;
using System.Collections.Generic;
using YJv;
using global::MelsaVanLib.Edits;
using Jr9;
using Prototyping.Changes;
using OcY;
using Wgh;

namespace ObjectEdits
{
	public abstract class ObjectStateEdit : CommandEditBase
	{
		public readonly brh<oJ2> ObjectIds;
		protected readonly Dictionary<oJ2, acF> oldStates;
		private readonly Dictionary<oJ2, acF> newStates;
		private readonly Dictionary<oJ2, IRollbackableChange> oldSnapshotters;
		private readonly Dictionary<oJ2, IRollbackableChange> newSnapshotters;
		public bool CaptureOnRollBack;
		private readonly bool isJustAuxiliaryEdits;
		private bool isPaused;

		public abstract acF GetState(oJ2 id);

		protected ObjectStateEdit(IEnumerable<oJ2> ids, bool isJustAuxiliaryEdits = false)
			: base(true)
		{
			ObjectIds = new brh<oJ2>();
			oldStates = new Dictionary<oJ2, acF>();
			newStates = new Dictionary<oJ2, acF>();
			oldSnapshotters = new Dictionary<oJ2, IRollbackableChange>();
			newSnapshotters = new Dictionary<oJ2, IRollbackableChange>();
			CaptureOnRollBack = true;
			if (ids != null)
			{
				using (IEnumerator<oJ2> enumerator = ids.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						oJ2 xID = enumerator.Current;
						Add(xID);
					}
				}
			}
			this.isJustAuxiliaryEdits = isJustAuxiliaryEdits;
		}

		public void Add(oJ2 id)
		{
			if (!ObjectIds.Contains(id))
			{
				ObjectIds.Add(id);
				// The state is read now; a repeated id is skipped, so the first state read is
				// kept.
				oldStates[id] = GetState(id);
			}
		}

		/// <summary>
		/// Like Add, but with an old state the caller made; an id already held keeps its state.
		/// </summary>
		public void Hvt5(oJ2 id, acF state)
		{
			if (!ObjectIds.Contains(id))
			{
				ObjectIds.Add(id);
				oldStates[id] = state;
			}
		}

		public void Add(ObjectStateEdit edits)
		{
			// edits.oldStates is indexed for each id yielded, so the other edit must hold an entry
			// for each; only oldStates is written here.
			foreach (oJ2 current in zgc.YTu6<oJ2, acF>(edits.ObjectIds, oldStates))
			{
				oldStates[current] = edits.oldStates[current];
			}
		}

		public void AddSnapshotter(oJ2 id, IRollbackableChange snapshotter)
		{
			// A second snapshotter for the same id replaces the first.
			oldSnapshotters[id] = snapshotter;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override bool vCYT()
		{
			return zgc.PTqx<KeyValuePair<oJ2, acF>>(oldStates);
		}

		public override void Commit()
		{
			// When current, the new states captured earlier are applied again; otherwise, with
			// CaptureOnRollBack off, the new states are taken now instead of at rollback.
			if (IsCurrentState)
			{
				ApplyNewStates();
			}
			else if (!CaptureOnRollBack)
			{
				CaptureNewStates();
			}
			base.Commit();
		}

		private void ApplyNewStates()
		{
			foreach (KeyValuePair<oJ2, acF> item in newStates)
			{
				item.Value.Apply();
			}
			foreach (KeyValuePair<oJ2, IRollbackableChange> item2 in newSnapshotters)
			{
				item2.Value.Apply();
			}
		}

		public override void RollBack()
		{
			if (CaptureOnRollBack && !CanRollBack)
			{
				// Capturing must come before ApplyOldStates, or the restored old states would be
				// recorded as the new ones.
				CaptureNewStates();
			}
			ApplyOldStates();
			base.RollBack();
		}

		public void ApplyOldStates()
		{
			foreach (KeyValuePair<oJ2, acF> item in oldStates)
			{
				item.Value.Apply();
			}
			foreach (KeyValuePair<oJ2, IRollbackableChange> item2 in oldSnapshotters)
			{
				item2.Value.Apply();
			}
		}

		private void CaptureNewStates()
		{
			using IEnumerator<oJ2> enumerator = ObjectIds.GetEnumerator();
			while (enumerator.MoveNext())
			{
				oJ2 current = enumerator.Current;
				newStates[current] = GetState(current);
			}
			foreach (KeyValuePair<oJ2, IRollbackableChange> item in oldSnapshotters)
			{
				// Each new snapshotter comes from GetForRollback on the old one under the same
				// key.
				newSnapshotters[item.Key] = item.Value.GetForRollback();
			}
		}

		public void Pause()
		{
			if (!isPaused)
			{
				// Capture first so Continue can reapply the changed states; a second Pause does
				// nothing.
				CaptureNewStates();
				ApplyOldStates();
				isPaused = true;
			}
		}

		public void Continue()
		{
			if (isPaused)
			{
				ApplyNewStates();
				isPaused = false;
			}
		}

		public override IEnumerable<oJ2> GetObjectsToSelect(bool recursive = false)
		{
			// Null is returned only when uCYv() is true and the edit is not marked auxiliary-only.
			if (!uCYv() || isJustAuxiliaryEdits)
			{
				return ObjectIds;
			}
			return null;
		}
	}
}
