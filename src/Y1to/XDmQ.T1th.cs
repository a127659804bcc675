/*
 * Base for operations that reapply state snapshots of a target: WLkz's snapshot from construction
 * is applied in vLCy, and Commit applies the snapshot vLCy took when h1wM() holds.
 */
using Quaratia.DocumentModel.Objects;
using wORE;
using j1t3;

namespace Y1to
{
    public abstract class T1th : R1w1.D1wy
    {
        protected readonly RORG M1tQ;
        protected readonly X1tj.t1tT N1tf;
        private X1tj.t1tT capturedState;
        protected T1th(RORG target) : base(true)
        {
            M1tQ = target;
            N1tf = WLkz(target);
        }
        public override void Commit()
        {
            if (h1wM())
            {
                capturedState.Apply();
            }
            base.Commit();
        }

        public override void vLCy()
        {
            if (!v1wF())
            {
                // Taken before N1tf is applied, so it holds the state that vLCy then overwrites.
                capturedState = WLkz(M1tQ);
            }
            N1tf.Apply();
            base.vLCy();
        }

        public abstract X1tj.t1tT WLkz(RORG target);
    }
}
