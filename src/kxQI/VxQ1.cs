/*
 * Serves as the base for shapes with rectangular bounds whose outline points come from a
 * subclass's XCxi. Every constructor chains down to the first, which stores the bounds in
 * Geometry. tmXX can grow the bounds by the stroke according to StrokeAlignment, asks the subclass
 * for points, and passes them through Transform when one is set.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using CxA6;
using FxQy;

namespace kxQI
{
	public abstract partial class VxQ1 : CPathDataCommon
	{
        protected VxQ1(gxqi.Qxqy bounds, double strokeWidth, SxaK.txaS stroke, double[] dashes, SxaK.txaS fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule) : base(strokeWidth, stroke, dashes, fill, fillRule)
        {
            // All other constructors reach this one, so Geometry is always set, possibly to NaN
            // bounds.
            this.Geometry = bounds;
        }

        protected VxQ1(global::Geometry.Vector2D location, global::Quaratia.SizeD size, double strokeWidth, SxaK.txaS stroke, double[] dashes, SxaK.txaS fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule) : this(new gxqi.Qxqy(location, size), strokeWidth, stroke, dashes, fill, fillRule)
        {
        }

        /// <summary>
        /// A shape placed at a point, with no size yet.
        /// </summary>
        protected VxQ1(global::Geometry.Vector2D location, double strokeWidth) : this(new gxqi.Qxqy(location, 0.0, 0.0), strokeWidth, null, null, null, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
        {
        }

        /// <summary>
        /// A shape with no bounds yet (every component NaN) until its geometry is read.
        /// </summary>
        protected VxQ1(double strokeWidth) : this(gxqi.Qxqy.BWy2, strokeWidth, null, null, null, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
        {
        }

        /// <summary>
        /// Receives bounds that tmXX may already have grown for the stroke, so implementations
        /// should use r rather than Geometry.
        /// </summary>
        protected abstract IEnumerable<lxAZ> XCxi(gxqi.Qxqy r);

        public IEnumerable<lxAZ> tmXX(bool includeStroke = true)
        {
            var r = this.Geometry;
            if(includeStroke)
            {
                switch(this.StrokeAlignment)
                {
                    case StrokeAlignment.Centered:
                        // Centered adds half the rendered stroke width through the + operator, for
                        // example 2 for a width of 4; Outwards adds the full width, and any other
                        // alignment keeps the bounds unchanged.
                        r = this.Geometry + this.RenderedStrokeWidth*0.5;
                        break;
                    case StrokeAlignment.Outwards:
                        r = this.Geometry + this.RenderedStrokeWidth;
                        break;
                    default:
                        break;
                }
            }
            var enumerable = this.XCxi(r);
            // When a transform is set, it transforms the outline points before they are
            // returned.
            if(this.Transform != null)
            {
                // Points are transformed only after XCxi has produced them in untransformed
                // bounds.
                var emrp = this.Transform.tWaI(enumerable);
                return emrp;
            }
            return enumerable;
        }
    }
}
