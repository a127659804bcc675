/*
 * Generic class over wfO items that adds nothing to k0l.
 */
using Eff;
using e0V;

namespace Gfm
{
    public class Hfn<TItem> : k0l<TItem> where TItem : wfO
    {
        public Hfn()
        {
        }
    }
}
