using System.Collections.Generic;
using Quaratia.Platform;
using oMML;
using pA5n = global::Geometry.Rect;
using YAuI;
using zAia;

namespace xAlO
{
    public abstract class lAlU : BAuV
    {
        protected lAlU(pA5n bounds, double strokeWidth, kMMq stroke, double[] dashes, kMMq fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
            : base(strokeWidth, stroke, dashes, fill, fillRule)
        {
            this.wAux = bounds;
        }

        /// <summary>
        /// Bounds grow by the full stroke width when the stroke is outwards and by half of it when
        /// centered; inwards strokes leave them unchanged.
        /// </summary>
        public IEnumerable<PathAdjuster> MAlA(bool includeStroke = true)
        {
            pA5n bounds = this.wAux;
            if (includeStroke)
            {
                StrokeAlignment strokeAlignment = this.bAuo;
                if (strokeAlignment != StrokeAlignment.Centered)
                {
                    if (strokeAlignment == StrokeAlignment.Outwards)
                    {
                        bounds += this.EAuY;
                    }
                }
                else
                {
                    bounds += this.EAuY * 0.5;
                }
            }
            IEnumerable<PathAdjuster> enumerable = this.jFNo(bounds);
            // The transform is applied after the outline is built, so the outline is made in
            // untransformed bounds.
            if (this.DAS6() != null)
            {
                return this.DAS6().VMAB(enumerable);
            }
            return enumerable;
        }

        protected abstract IEnumerable<PathAdjuster> jFNo(pA5n p0);
    }
}
