using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace lrnn
{
    /// <summary>
    /// Build B's smart-point data of a shape (build A's twin: NMgO.IMgU): the shape it belongs to
    /// and the positions of its draggable handles, as fractions of the shape's bounds. The pie
    /// (frnk.lrnA) and the speech bubble (Qrng.QrnS) derive from it.
    /// </summary>
    public class xrnx
    {
        private readonly Shape shape;

        public readonly Dictionary<SmartPoint, irxv.srxh> icnw;

        protected xrnx(Shape a)
        {
            Lraj.eraw.uYtZJ6();
            icnw = new Dictionary<SmartPoint, irxv.srxh>();
            shape = a;
        }

        /// <summary>
        /// Equal only when the shape matches and every handle here exists in a at the same
        /// position (build A's IMgU.VMgM). Extra handles in a are not checked.
        /// </summary>
        protected bool zcnm(xrnx a)
        {
            if (a.shape != shape)
            {
                return false;
            }
            return !icnw.Keys.Any(smartPoint => !a.icnw.ContainsKey(smartPoint) || a.icnw[smartPoint] != icnw[smartPoint]);
        }
    }
}
