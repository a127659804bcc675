/*
 * Provides a rectangle shape whose outline is built from a fixed starting path list and then
 * mapped into the shape's bounds. The constructors only forward to lAlU, which stores the bounds
 * and stroke and fill settings. When the base class requests geometry, jFNo derives a matrix from
 * the given bounds and applies it to every point of each starting path.
 */
using System.Collections.Generic;
using System.Globalization;
using oMML;
using pA5n = global::Geometry.Rect;
using xAlO;
using dAPE = global::Quaratia.Geometry.Vector2D;
using zAia;
using Size2D = global::Geometry.Size2D;

namespace VAlq
{
    public class LAlM : lAlU
    {
        public LAlM(pA5n bounds, double strokeWidth, kMMq stroke, double[] dashes, kMMq fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
            : base(bounds, strokeWidth, stroke, dashes, fill, fillRule)
        {
        }

        /// <summary>
        /// When optional arguments are left out, stroke width is NaN, stroke, dashes and fill are
        /// null, and the fill rule is Unspecified.
        /// </summary>
        public LAlM(dAPE location, Size2D extent, double strokeWidth = double.NaN, kMMq stroke = null, double[] dashes = null, kMMq fill = null)
            : base(location, extent, strokeWidth, stroke, dashes, fill, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
        {
        }

        public LAlM(dAPE location, double value)
            : base(location, value)
        {
        }

        public LAlM(double value)
            : base(value)
        {
        }

        public override string ToString()
        {
            // The invariant culture is passed as the format provider, so the output does not
            // depend on the current thread culture wherever Bounds honours that provider.
            return string.Format(CultureInfo.InvariantCulture, "Rectangle normal to transform ({0})", this.Bounds);
        }

        protected override IEnumerable<PathAdjuster> jFNo(pA5n bounds)
        {
            // The matrix is computed once per call and captured by the lambda below, so every
            // point of every path shares the same mapping.
            global::Geometry.Matrix matrix = bounds.VFcL();
            // The lambda maps each adjuster from the starting list to a copy whose points are each
            // multiplied by the matrix.
            return eVaz.mVap.Select<PathAdjuster, PathAdjuster>(PathAdjuster.CreateForStartingList(CAed.aAet.gA00), axBezierPoint => axBezierPoint.Transform(point => matrix * point));
        }
    }
}
