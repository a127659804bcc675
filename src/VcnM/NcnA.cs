/*
 * Defines an abstract base whose virtual FL0X runs three Editor and Mc1u calls in a fixed order,
 * unless either of two Editor checks returns true.
 */
using Quaratia.Platform;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace VcnM
{
    public abstract class NcnA : xcSS.tcSZ
    {
        public virtual void FL0X()
        {
            if (Editor.Tcs9())
            {
                return;
            }
            if (Editor.IcsV())
            {
                return;
            }
            Editor.qcsI(true);
            Lc1K.Mc1u.bcsN(new dAPE(-30.0, -30.0));
            Editor.XcAQ();
        }
        protected NcnA(Lc1K.Mc1u a)
            : base(a, true)
        {
        }
    }
}
