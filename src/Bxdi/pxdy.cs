using Quaratia.Constants;

namespace Bxdi
{
    /// <summary>
    /// A three-state toggle property (bold, italic, placed): its value is a BoolOverride, and it
    /// counts as on only when that value is TRUE.
    /// </summary>
    public class pxdy : yxda.Cxdq<BoolOverride>
    {
        public pxdy(BoolOverride value, PName name, bool overridden = true) : base(value, name, overridden)
        {
        }

        /// <summary>True when the toggle is set to TRUE; FALSE and IGNORE read as off.</summary>
        public bool tm3X()
        {
            return Value == BoolOverride.TRUE;
        }

        public bool Placed => tm3X();
    }
}
