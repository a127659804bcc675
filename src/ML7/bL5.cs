/*
 * Base for state snapshots whose object is an sR1.
 */
using FRF;
using Lraj;
using qLL;

namespace ML7
{
    public abstract class bL5 : yLD<sR1>
    {
        protected bL5(sR1 a) : base(a) => eraw.uYtZJ6();
    }
}
