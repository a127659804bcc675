using System.Collections.Generic;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Maps against the cached sizing rectangle, so the result is only as current as
        /// _CachedInternalSizingRect; refresh that cache before mapping after the shape resizes.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D MapPointToCachedSizingRect(global::Quaratia.Geometry.Vector2D a) => eAZd.PAZt.HAZ8(_CachedInternalSizingRect, a);
        /// <summary>
        /// Same mapping as MapPointToCachedSizingRect.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D MapPointToCachedSizingRectAlternate(global::Quaratia.Geometry.Vector2D a) => eAZd.PAZt.HAZ8(_CachedInternalSizingRect, a);
        private List<zAia.PathAdjuster> CopyControlPoints(List<zAia.PathAdjuster> a) => eVaz.mVap.lVD1<zAia.PathAdjuster>(eVaz.mVap.Select<zAia.PathAdjuster, zAia.PathAdjuster>((IEnumerable<zAia.PathAdjuster>)a, CopyControlPoint));
        /// <summary>
        /// Builds a new point from zABy and HigherSegmentExists only, then passes it through eyzc.
        /// </summary>
        private zAia.PathAdjuster CopyControlPoint(zAia.PathAdjuster a) => eyzc(new zAia.PathAdjuster(a.Start, a.HigherSegmentExists));
        internal static VectorShape lsJK;
        internal static bool IsCurrentInstanceNull() => (object)lsJK == null;
        internal static VectorShape GetCurrentInstance() => lsJK;
    }
}
