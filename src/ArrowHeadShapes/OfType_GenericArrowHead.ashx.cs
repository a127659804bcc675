/*
 * Builds unit-square geometry for an arrow head shape whose corner near (1, 0) is cut by a
 * diagonal tip edge. Init derives the tip size after the base is set up. XChs then reuses
 * BuildOutlinePath for the fill outline, an optional inner outline and an optional hit area, each
 * with its own inset, and BuildStrokePath for one stroke. Every pixel width is divided by the
 * bounds width or height, keeping coordinates in the 0–1 range the builders expect.
 */
using lxqe;
using NxqP;
using rxAc;
using System.Collections.Generic;
using System.Linq;
using vxqL = global::Geometry.Vector2D;

namespace ArrowHeadShapes
{
    internal class GenericArrowHeadShape : jxqo.yxqY
    {
        /// <summary>
        /// Tip size as fractions of the bounds; every builder call in XChs reads both.
        /// </summary>
        private double tipWidth;
        private double tipHeight;

        protected override void Init(global::Overrides.OverridableValue<Sxxh.ixxc> glyph, Quaratia.Platform.Shape shape, gxqi.Qxqy parentInfo, double parentObjectScale, Quaratia.Platform.BoxModel boxModel, double drawingOffset, bool isInteractive, qxu8.vxua identGenerator)
        {
            base.Init(glyph, shape, parentInfo, parentObjectScale, boxModel, drawingOffset, isInteractive, identGenerator);

            // Runs after base.Init so UWsD() is read from the initialized base; both fractions use
            // the factor 0.2.
            this.tipWidth = jxqo.yxqY.bWvp(this.UWsD(), 0.2);
            this.tipHeight = jxqo.yxqY.vWvX(this.UWsD(), 0.2);
        }

        public override void XChs()
        {
            // Segment to simple path
            double outlineX = this.XWsz / this.UWsD().Width;
            // Separate x and y fractions are needed because the bounds need not be square: XWsz 2
            // on a 100 by 50 box gives 0.02 and 0.04.
            double outlineY = this.XWsz / this.UWsD().Height;
            this.CWsX.Add(this.XWvl(BuildOutlinePath(this.tipWidth, this.tipHeight, outlineX, outlineY)));
            // Each segment path in CWsX is turned into path data items through HCxc and appended
            // to lWsr.
            this.lWsr.AddRange(Wgh.zgc.Select<List<mxqK>, List<PathData.PathDataItem>>(this.CWsX, (List<mxqK> simpleSegmentPath) => Wgh.zgc.ITqD<PathData.PathDataItem>(Wgh.zgc.Select<mxqK, PathData.PathDataItem>(simpleSegmentPath, (mxqK segment) => segment.HCxc()))));

            // The inner outline uses the rWmt width and is built only when WCh6() is true; its
            // points pass through MWvg before segmenting.
            if (this.WCh6())
            {
                double innerX = this.rWmt / this.UWsD().Width;
                double innerY = this.rWmt / this.UWsD().Height;
                List<mxqK> innerPath = this.XWvl(Wgh.zgc.ITqD<vxqL>(jxqo.yxqY.MWvg(BuildOutlinePath(this.tipWidth, this.tipHeight, innerX, innerY))));
                this.lWsr.Add(Wgh.zgc.ITqD<PathData.PathDataItem>(Wgh.zgc.Select<mxqK, PathData.PathDataItem>(innerPath, (mxqK segment) => segment.HCxc())));
            }

            // Create strokes
            double strokeX = 0.5 * this.BorderWidth / this.UWsD().Width;
            // Half the border width is used, again split per axis.
            double strokeY = 0.5 * this.BorderWidth / this.UWsD().Height;
            // iWsA holds the single stroke run from BWva, and gWsp mirrors it as path data items.
            this.iWsA = Wgh.zgc.WTqS<List<mxqK>>(this.BWva(BuildStrokePath(this.tipWidth, this.tipHeight, strokeX, strokeY)));
            this.gWsp = Wgh.zgc.ITqD<List<PathData.PathDataItem>>(Wgh.zgc.Select<List<mxqK>, List<PathData.PathDataItem>>(this.iWsA, (List<mxqK> strokeRun) => Wgh.zgc.ITqD<PathData.PathDataItem>(Wgh.zgc.Select<mxqK, PathData.PathDataItem>(strokeRun, (mxqK segment) => segment.HCxc()))));

            double hitX = this.HWmw / this.UWsD().Width;
            double hitY = this.HWmw / this.UWsD().Height;
            // hitX and hitY are computed regardless, but the hit outline reaches BWvZ only when
            // wWmy is true.
            if (!this.wWmy)
            {
                return;
            }
            this.BWvZ(this.XWvl(Wgh.zgc.ITqD<vxqL>(jxqo.yxqY.MWvg(BuildOutlinePath(this.tipWidth, this.tipHeight, hitX, hitY)))));
        }

        /// <summary>
        /// Returns three points forming an L beside the tip: with tip 0.2 by 0.2 and offsets 0.01
        /// they are (0.79, 0), (0.79, 0.21), (1, 0.21).
        /// </summary>
        internal static List<vxqL> BuildStrokePath(double tipWidth, double tipHeight, double offsetX, double offsetY)
        {
            List<vxqL> points = new List<vxqL>();
            points.Add(new vxqL(1.0 - tipWidth - offsetX, 0.0));
            points.Add(new vxqL(1.0 - tipWidth - offsetX, tipHeight + offsetY));
            points.Add(new vxqL(1.0, tipHeight + offsetY));
            return points;
        }

        /// <summary>
        /// Returns five points: a rectangle inset by insetX and insetY, with its corner replaced by
        /// a cut along tipEdge from (1, tipHeight) to (1 - tipWidth, 0).
        /// </summary>
        internal static List<vxqL> BuildOutlinePath(double tipWidth, double tipHeight, double insetX, double insetY)
        {
            txql tipEdge = new txql(new vxqL(1.0, tipHeight), new vxqL(1.0 - tipWidth, 0.0));
            // Only insetX is tested; when it is within 1e-05 of zero, the full-size outline uses
            // tipEdge's own end points and insetY is ignored.
            if (global::Shared.Numerics.NumberExtensions.IsZero(insetX, 1e-05))
            {
                List<vxqL> list = new List<vxqL>();
                list.Add(new vxqL(0.0, 1.0));
                list.Add(new vxqL(1.0, 1.0));
                list.Add(tipEdge.kWTe);
                list.Add(tipEdge.VWT5);
                list.Add(new vxqL(0.0, 0.0));
                return list;
            }
            double right = 1.0 - insetX;
            double bottom = 1.0 - insetY;
            vxqL edgeStart;
            vxqL edgeEnd;
            // SWv5 derives edgeStart and edgeEnd from tipEdge and the insets. topX is the x paired
            // with y = insetY, and rightY is the y paired with x = right, both taken from that
            // derived edge.
            jxqo.yxqY.SWv5(tipEdge, insetX, insetY, out edgeStart, out edgeEnd, false);
            double topX = jxqo.yxqY.aWvc(edgeStart, edgeEnd, insetY);
            double rightY = jxqo.yxqY.rWve(edgeStart, edgeEnd, right);
            List<vxqL> result = new List<vxqL>();
            // Point order matches the zero-inset branch so both branches trace the outline the
            // same way.
            result.Add(new vxqL(insetX, bottom));
            result.Add(new vxqL(right, bottom));
            result.Add(new vxqL(right, rightY));
            result.Add(new vxqL(topX, insetY));
            result.Add(new vxqL(insetX, insetY));
            return result;
        }
    }
}
