/*
 * Wraps a Screenshot document object in the Lp base, adding nothing.
 */
using Ax1 = Quaratia.DocumentModel.Objects.Screenshot;

namespace SxA
{
    public class vxH : pX.Lp
    {
        internal vxH(Ax1 a) : base(a)
        {
        }
    }
}
