/*
 * Maps points and control points into absolute coordinates using the cached internal sizing
 * rectangle, and keeps one static VectorShape reference with accessors.
 */
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        private global::Geometry.Vector2D MapPointToCachedSizingRect(global::Geometry.Vector2D a) => ToAbsolute(a, _CachedInternalSizingRect);
        private global::Geometry.Vector2D MapPointToCachedSizingRectAlternate(global::Geometry.Vector2D a) => ToAbsolute(a, _CachedInternalSizingRect);
        /// <summary>
        /// Each point goes through CopyControlPoint, so the result holds newly built, mapped
        /// points.
        /// </summary>
        private List<CxA6.lxAZ> CopyControlPoints(List<CxA6.lxAZ> a) => Wgh.zgc.ITqD(Wgh.zgc.Select<CxA6.lxAZ, CxA6.lxAZ>(a, CopyControlPoint));
        /// <summary>
        /// Builds a new point from zABy and HigherSegmentExists only, then maps it through the sizing rectangle (TransformSegment).
        /// </summary>
        private CxA6.lxAZ CopyControlPoint(CxA6.lxAZ a) => TransformSegment(new CxA6.lxAZ(a.Mm7B, a.HigherSegmentExists));
        internal static VectorShape lsJK;
        /// <summary>
        /// The cast to object makes this a plain reference check that bypasses any == overload.
        /// </summary>
        internal static bool IsCurrentInstanceNull() => (object)lsJK == null;
        internal static VectorShape GetCurrentInstance() => lsJK;
    }
}
