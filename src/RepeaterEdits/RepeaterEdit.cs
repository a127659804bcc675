/*
 * An undoable edit for one repeater object that absorbs later edits on the same object while
 * merging is still allowed. CanCombineWith acts as the gate, and it clears canCombine the first
 * time it refuses, so a single refusal ends merging. EL59 reports a change only after
 * EnableChangeTracking has been called. It then defers to I1lt on N1tf, cast to G1lw.
 */
using Quaratia.DocumentModel.Objects;

namespace RepeaterEdits
{
    public partial class RepeaterEdit : u1te.d1tn
    {
        private bool canCombine;

        private bool trackChanges;

        public RepeaterEdit(eI6b.FI6j diagramObject) : base(diagramObject)
        {
            canCombine = Y1pD.T1p7.f1zR;
        }

        /// <summary>
        /// A merge just returns this and takes nothing from the other edit. It needs the other
        /// edit's canCombine as well as the checks in CanCombineWith.
        /// </summary>
        public override R1w1.D1wy Combine(R1w1.D1wy edit)
        {
            var editAssignEventToRepeaterCmdEdit = edit as RepeaterEdit;
            if (editAssignEventToRepeaterCmdEdit != null && editAssignEventToRepeaterCmdEdit.canCombine)
            {
                if (CanCombineWith(editAssignEventToRepeaterCmdEdit.B1t0))
                {
                    return this;
                }
            }

            return base.Combine(edit);
        }

        public bool CanCombineWith(eI6b.FI6j diagramObject)
        {
            // Requires this edit's flag, a false Y1pD.T1p7.P1zs(), and a B1t0 that is == to the
            // given object.
            if (canCombine && !Y1pD.T1p7.P1zs() && B1t0 == diagramObject)
            {
                return true;
            }

            canCombine = false;
            return false;
        }

        public override void Commit()
        {
            Y1pD.T1p7.e1z9(false);
            base.Commit();
        }

        public override void vLCy()
        {
            canCombine = false;
            base.vLCy();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool EL59()
        {
            if (!trackChanges)
            {
                return false;
            }

            return ((G1lw) N1tf).I1lt((Repeater) B1t0);
        }

        public void EnableChangeTracking()
        {
            trackChanges = true;
        }

        /// <summary>
        /// The target must be a Repeater, or the cast throws InvalidCastException.
        /// </summary>
        public override X1tj.t1tT WLkz(wORE.RORG diagramObject)
        {
            return new G1lw((Repeater) diagramObject);
        }
    }
}
