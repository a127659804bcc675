/*
 * Snapshots an object's state when the edit is created. Rolling back restores that snapshot, and
 * committing afterwards reapplies the state captured just before the rollback, unless SFsj()
 * returns true.
 */
using CL3;
using Lraj;
using MryA;
using tLR;

namespace dLC
{
    public abstract class zLO : EditBase
    {
        protected readonly pryg QqrF;
        protected readonly hLY MqrS;
        private hLY redoState;
        public abstract hLY GetState(pryg obj);
        protected zLO(pryg a) : base(true) { eraw.uYtZJ6(); QqrF = a; MqrS = GetState(a); }

        public override void Commit()
        {
            if (!SFsj()) redoState.Apply();
            base.Commit();
        }

        public override void RollBack()
        {
            // Skipped when IsRolledBack is already true, so a repeated rollback keeps the redo
            // state captured the first time.
            if (!IsRolledBack) redoState = GetState(QqrF);
            MqrS.Apply();
            base.RollBack();
        }
    }
}
