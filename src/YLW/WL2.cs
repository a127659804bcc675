/*
 * Edit base over an sR1 that offers that object for selection unless SFsj() returns true.
 */
using System.Collections.Generic;
using dLC;
using FRF;
using Lraj;

namespace YLW
{
    public abstract class WL2 : zLO
    {
        protected readonly sR1 cqry;
        protected WL2(sR1 a) : base(a) { eraw.uYtZJ6(); cqry = a; }
        public override IEnumerable<sR1> GetObjectsToSelect(bool a = false)
        {
            if (!SFsj()) yield return cqry;
        }
    }
}
