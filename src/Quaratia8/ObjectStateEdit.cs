/*
 * Keeps a snapshot of each tracked object, taken when the object is added, plus optional extra
 * rollback states, and re-applies them on rollback. After-states come from the objects' current
 * state, captured on the first rollback by default, or on the first commit when
 * CaptureAfterStatesOnRollBack is false. Committing an already committed edit re-applies those
 * after-states. Pause captures after-states and restores before-states, and Continue re-applies
 * the after-states. Subclasses supply GetState, which the constructor calls through AddObject
 * before the derived constructor body has run.
 */
using System.Collections.Generic;

namespace Quaratia8
{
    public abstract class ObjectStateEdit : CL3.EditBase
    {
        public readonly BGc.IGt<FRF.sR1> Objects;
        protected readonly Dictionary<FRF.sR1, tLR.hLY> BeforeStates;
        private readonly Dictionary<FRF.sR1, tLR.hLY> afterStates;
        /// <summary>
        /// Filled only by AddRollbackState, so these keys need not appear in Objects.
        /// </summary>
        private readonly Dictionary<FRF.sR1, DLI.zL9> extraBeforeStates;
        private readonly Dictionary<FRF.sR1, DLI.zL9> extraAfterStates;
        /// <summary>
        /// Defaults to true in the constructor and decides whether after-states are captured during
        /// RollBack or during the first Commit.
        /// </summary>
        public bool CaptureAfterStatesOnRollBack;
        private readonly bool alwaysSelectObjects;
        private bool paused;

        public abstract tLR.hLY GetState(FRF.sR1 obj);

        protected ObjectStateEdit(IEnumerable<FRF.sR1> objects, bool alwaysSelectObjects = false) : base(true)
        {
            Objects = new BGc.IGt<FRF.sR1>();
            BeforeStates = new Dictionary<FRF.sR1, tLR.hLY>();
            afterStates = new Dictionary<FRF.sR1, tLR.hLY>();
            extraBeforeStates = new Dictionary<FRF.sR1, DLI.zL9>();
            extraAfterStates = new Dictionary<FRF.sR1, DLI.zL9>();
            CaptureAfterStatesOnRollBack = true;
            if (objects != null)
            {
                foreach (FRF.sR1 obj in objects)
                {
                    AddObject(obj);
                }
            }
            this.alwaysSelectObjects = alwaysSelectObjects;
        }

        #region public methods
        public void AddObject(FRF.sR1 obj)
        {
            // A duplicate is ignored, so the first snapshot of an object is kept and not
            // overwritten by a later state.
            if (Objects.Contains(obj))
            {
                return;
            }
            Objects.Add(obj);
            BeforeStates[obj] = GetState(obj);
        }

        public void CopyBeforeStatesFrom(ObjectStateEdit other)
        {
            foreach (FRF.sR1 obj in FHt.jHD.o2Ew<FRF.sR1, tLR.hLY>(other.Objects, BeforeStates))
            {
                // Only entries in BeforeStates are overwritten; Objects is not extended by this
                // copy.
                BeforeStates[obj] = other.BeforeStates[obj];
            }
        }

        public void AddRollbackState(FRF.sR1 obj, DLI.zL9 state)
        {
            extraBeforeStates[obj] = state;
        }

        public override bool SFsd()
        {
            return FHt.jHD.F2en<KeyValuePair<FRF.sR1, tLR.hLY>>(BeforeStates);
        }

        public override void Commit()
        {
            // Here the edit is being reapplied after an earlier commit, so the stored after-states
            // are applied.
            if (IsCommitted)
            {
                ApplyAfterStates();
            }
            else if (!CaptureAfterStatesOnRollBack)
            {
                CaptureAfterStates();
            }
            base.Commit();
        }

        public override void RollBack()
        {
            // Capturing only on the first rollback keeps a repeated rollback from overwriting the
            // after-states with the restored before-states.
            if (CaptureAfterStatesOnRollBack && !IsRolledBack)
            {
                CaptureAfterStates();
            }
            RestoreBeforeStates();
            base.RollBack();
        }

        public void RestoreBeforeStates()
        {
            foreach (KeyValuePair<FRF.sR1, tLR.hLY> pair in BeforeStates)
            {
                pair.Value.Apply();
            }
            foreach (KeyValuePair<FRF.sR1, DLI.zL9> pair in extraBeforeStates)
            {
                // The extras are applied after the per-object snapshots, so for an object that has
                // both, the extra state takes effect last.
                pair.Value.Apply();
            }
        }

        public void Pause()
        {
            if (paused)
            {
                return;
            }
            // This must come before RestoreBeforeStates, or the captured values would already be
            // the before-states.
            CaptureAfterStates();
            RestoreBeforeStates();
            paused = true;
        }

        public void Continue()
        {
            if (!paused)
            {
                return;
            }
            ApplyAfterStates();
            paused = false;
        }

        public override IEnumerable<FRF.sR1> GetObjectsToSelect(bool a = false)
        {
            // Null tells the caller there is nothing to select.
            if (!SFsj() || alwaysSelectObjects)
            {
                return Objects;
            }
            return null;
        }
        #endregion

        #region private methods
        private void ApplyAfterStates()
        {
            foreach (KeyValuePair<FRF.sR1, tLR.hLY> pair in afterStates)
            {
                pair.Value.Apply();
            }
            foreach (KeyValuePair<FRF.sR1, DLI.zL9> pair in extraAfterStates)
            {
                pair.Value.Apply();
            }
        }

        private void CaptureAfterStates()
        {
            foreach (FRF.sR1 obj in Objects)
            {
                afterStates[obj] = GetState(obj);
            }
            foreach (KeyValuePair<FRF.sR1, DLI.zL9> pair in extraBeforeStates)
            {
                // The extra after-state is derived from the extra before-state object, not from
                // GetState.
                extraAfterStates[pair.Key] = pair.Value.GetForRollback();
            }
        }
        #endregion
    }
}
