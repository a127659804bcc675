/*
 * Serves as the base for shapes whose outline is generated from a bounds rectangle. MAlA first
 * optionally grows the bounds by the stroke, depending on stroke alignment. It then asks the
 * subclass's jFNo for paths and finally applies the shape's Transform if one is set. Subclasses
 * therefore build geometry in untransformed coordinates.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using oMML;
using pA5n = global::Geometry.Rect;
using SvgShapes;
using zAia;

namespace xAlO
{
    public abstract class lAlU : SvgShape
    {
        protected lAlU(pA5n bounds, double strokeWidth, kMMq stroke, double[] dashes, kMMq fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
            : base(strokeWidth, stroke, dashes, fill, fillRule)
        {
            // Bounds is assigned after the base constructor has set the stroke and fill settings.
            this.Bounds = bounds;
        }

        /// <summary>
        /// The shape's bounds start at location (the top-left corner) and have the given size.
        /// </summary>
        protected lAlU(global::Quaratia.Geometry.Vector2D location, global::Geometry.Size2D size, double strokeWidth, kMMq stroke, double[] dashes, kMMq fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
            : this(new pA5n(location, size), strokeWidth, stroke, dashes, fill, fillRule)
        {
        }

        /// <summary>
        /// Bounds grow by the full ScaledStrokeWidth for Outwards and by half of it for Centered,
        /// using Rect's + operator. For example, a Centered scaled width of 4 adds 2. Other
        /// alignments, or passing false, use the bare bounds.
        /// </summary>
        public IEnumerable<PathAdjuster> MAlA(bool includeStroke = true)
        {
            pA5n bounds = this.Bounds;
            if (includeStroke)
            {
                StrokeAlignment strokeAlignment = this.StrokeAlignment;
                if (strokeAlignment != StrokeAlignment.Centered)
                {
                    if (strokeAlignment == StrokeAlignment.Outwards)
                    {
                        bounds += this.ScaledStrokeWidth;
                    }
                }
                else
                {
                    bounds += this.ScaledStrokeWidth * 0.5;
                }
            }
            IEnumerable<PathAdjuster> enumerable = this.jFNo(bounds);
            if (this.Transform != null)
            {
                // The transform is applied after jFNo, so subclasses never see it.
                return this.Transform.TransformPolygons(enumerable);
            }
            return enumerable;
        }

        protected abstract IEnumerable<PathAdjuster> jFNo(pA5n p0);
    }
}
