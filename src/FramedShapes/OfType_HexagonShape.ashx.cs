/*
 * Sets a framed shape's outer and inner bounds and corner size after base initialization, then
 * builds outline, optional inner outline, hit and per-run stroke geometry from its segment lists.
 * Init must run before XChs, which reads the bounds Init assigns.
 */
using lxqe;
using NxqP;
using rxAc;
using System;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;

namespace FramedShapes
{
    internal class FramedShape : jxqo.yxqY
    {
        protected double cornerSize;
        protected nxqb.IPointQuad outerBounds;
        protected nxqb.IPointQuad innerBounds;
        protected List<CxA6.lxAZ> hitSegments;
        protected List<CxA6.lxAZ> outlineSegments;
        protected IEnumerable<CxA6.lxAZ> innerSegments;
        protected IEnumerable<List<CxA6.lxAZ>> strokeRuns;


        protected override void Init(global::Overrides.OverridableValue<Sxxh.ixxc> glyph, Quaratia.Platform.Shape shape, gxqi.Qxqy parentInfo, double parentObjectScale, Quaratia.Platform.BoxModel boxModel, double drawingOffset, bool isInteractive, qxu8.vxua identGenerator)
        {

            base.Init(glyph, shape, parentInfo, parentObjectScale, boxModel, drawingOffset, isInteractive, identGenerator);

            bool isUnitHeight = global::Shared.Numerics.NumberExtensions.IsNear(this.rWmt, 0.0, 1e-05);
            // The single | always evaluates TvRF. If rWmt is near zero, the inner bounds are
            // UWsD() itself; otherwise the outer and inner bounds are UWsD() passed through Minus
            // with HWmw and rWmt.
            if (G2e.a2K.TvRF(boxModel) | isUnitHeight)
            {
                this.outerBounds = this.UWsD().Minus(this.HWmw);
                this.innerBounds = isUnitHeight ? ((nxqb.IPointQuad)this.UWsD()) : this.UWsD().Minus(this.rWmt);
            }
            else if (G2e.a2K.evRV(boxModel))
            {
                this.outerBounds = (nxqb.IPointQuad)this.UWsD();
                // Outer bounds stay at UWsD(); GWs7 gets UWsD() plus half of BorderWidth.
                this.GWs7(this.UWsD() + BorderWidth * 0.5);
            }

            this.cornerSize = GetCornerSize(this.UWsD());
        }

        public override void XChs()
        {
            if (this.wWmy)
            {
                // Hit geometry is built only when wWmy is set.
                this.BWvZ(jxqo.yxqY.xWvx(this.hitSegments, this.outerBounds.RChr(), false));
            }
            lWsr.Add(jxqo.yxqY.GWvQ(PWmM, outlineSegments));
            if (this.WCh6())
            {
                lWsr.Add(jxqo.yxqY.GWvQ(innerBounds.RChr(), innerSegments));
            }
            CWsX.Add(Wgh.zgc.ITqD<mxqK>(jxqo.yxqY.xWvx(outlineSegments, PWmM, false)));
            // Each run goes through ToStrokeRun on its own, so the runs stay separate lists.
            iWsA = Wgh.zgc.ITqD<List<mxqK>>(Wgh.zgc.Select<List<CxA6.lxAZ>, List<mxqK>>(strokeRuns, ToStrokeRun));
        }

        internal static double GetCornerSize(object bounds)
        {
            double num2 = Math.Min(((nxqb.IPointQuad)bounds).Width, ((nxqb.IPointQuad)bounds).Height);
            // This is ten percent of the smaller side, capped at 5. A 30 by 80 box gives 3, and a
            // 200 by 100 box gives min(5, 10) = 5.
            return Math.Min(5.0, num2 * 0.1);
        }

        private List<mxqK> ToStrokeRun(List<CxA6.lxAZ> segments)
        {
            // Same conversion as the outline in XChs, applied to one run.
            return Wgh.zgc.ITqD<mxqK>(jxqo.yxqY.xWvx(segments, this.PWmM, false));
        }
    }
}
