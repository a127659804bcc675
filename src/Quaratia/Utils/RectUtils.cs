using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Utils
{
    /// <summary>
    /// Rect helpers over build C's rect (gxqi.Qxqy).
    /// </summary>
    public static class RectUtils
    {
        /// <summary>
        /// True when the rect meets at least one of the rects (touching edges count, as in
        /// Qxqy.MChw); false for none.
        /// </summary>
        public static bool IntersectsAny(IEnumerable<global::gxqi.Qxqy> rects, global::gxqi.Qxqy rect)
        {
            return rects.Any(r => r.MChw(rect));
        }
    }
}
