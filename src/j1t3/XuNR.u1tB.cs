/*
 * Generic base for t1tT states that keeps its target typed as TTarget, leaving Apply to
 * subclasses.
 */
using wORE;

namespace j1t3
{
    public abstract class u1tB<TTarget> : X1tj.t1tT where TTarget : RORG
    {
        protected readonly TTarget p1tt;
        protected u1tB(TTarget target)
        {
            p1tt = target;
        }
        public abstract void Apply();
    }
}
