using System.Collections.Generic;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Maps against the cached sizing rectangle, so the result is only as current as
        /// _CachedInternalSizingRect; refresh that cache before mapping after the shape resizes.
        /// </summary>
        private xAPw.dAPE MapPointToCachedSizingRect(xAPw.dAPE a) => eI6b.FI6j.bI6e(a, _CachedInternalSizingRect);
        /// <summary>
        /// Same mapping as MapPointToCachedSizingRect.
        /// </summary>
        private xAPw.dAPE MapPointToCachedSizingRectAlternate(xAPw.dAPE a) => eI6b.FI6j.bI6e(a, _CachedInternalSizingRect);
        private List<zAia.HAil> CopyControlPoints(List<zAia.HAil> a) => eVaz.mVap.lVD1<zAia.HAil>(eVaz.mVap.Select<zAia.HAil, zAia.HAil>((IEnumerable<zAia.HAil>)a, CopyControlPoint));
        /// <summary>
        /// Builds a new point from zABy and HigherSegmentExists only, then passes it through eyzc.
        /// </summary>
        private zAia.HAil CopyControlPoint(zAia.HAil a) => eyzc(new zAia.HAil(a.zABy, a.HigherSegmentExists));
        internal static bool IsCurrentInstanceNull() => (object)lsJK == null;
        internal static VectorShape GetCurrentInstance() => lsJK;
    }
}
