using Quaratia.Constants;

namespace vreM
{
    /// <summary>
    /// Build B's three-state toggle setting (bold, italic, placed): its value is a BoolOverride,
    /// and it counts as on only when that value is TRUE. Build C holds the same class as
    /// Bxdi.pxdy, build A as Quaratia.DataModel.Properties.BoolProperty.
    /// </summary>
    public class Ores : Trex.GreV<BoolOverride>
    {
        internal Ores(BoolOverride value, PName name, bool overridden = true)
            : base(value, name, overridden)
        {
        }

        /// <summary>True when the toggle is set to TRUE; FALSE and IGNORE read as off.</summary>
        public bool Mnyl()
        {
            return Value == BoolOverride.TRUE;
        }

        public bool Placed
        {
            get { return Mnyl(); }
        }
    }
}
