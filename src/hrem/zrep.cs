using Quaratia.Constants;

namespace hrem
{
    /// <summary>
    /// Build B's setting that holds the styles of a style's interaction states (mouse over,
    /// mouse down, selected and the others). Build C holds the same class as QxdS.ExdM.
    /// </summary>
    public class zrep : Trex.GreV<nlR.StateStyleCollection>
    {
        internal zrep(nlR.StateStyleCollection value, PName name, bool overridden = true)
            : base(value, name, overridden)
        {
        }
    }
}
